/* @file ModCascade.cs
 */
using System;
using System.Collections.Generic;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;

namespace TorvoVo.nodes
{
    /// <summary>
    /// Replacement of the original classes TQMFTloz and Tcascade
    /// to merge the calcualtion of the cascade, TCascade being the 
    /// class joining everything together into a working model.
    /// 
    /// Class is from Proteus (TMQMF) source with some additional textual
    /// comments added for understanding of the code.
    /// </summary>
    public class TCascade
    {
        /// <summary>
        /// Index pair handed to every cell call in input_bzv and CalcCon; the constructor starts
        /// them at 0 and 1, and Reken passes them through nieuw2oud before each CalcCon.
        /// </summary>
        public byte oud, nieuw;
        /// <summary>
        /// The constructor sets this before BerekenC_rearatie runs, so the reaeration choice sees 1
        /// for any width above 0.01 and 2 otherwise; Reken also reads it to pick the
        /// affected-volume formula.
        /// </summary>
        public byte typecascade; // 1=1D, 2=1R; alleen bij 1D en 1R worden respectievelijk VSOMcells, VSOMcellswelriemI2 en Vsom2cells uitgerekend 
        /// <summary>
        /// Cell count fixed in the constructor from the water width; it sizes cCel, bounds the
        /// CalcCon walk and is the celno value at which Reken_eind stops.
        /// </summary>
        public int icellen;
        /// <summary>
        /// Cell that takes the first slice of the load; only the 1D sizing methods set it, so the
        /// 1R path leaves it at 0.
        /// </summary>
        public int icel_uit;
        /// <summary>
        /// Step length used by the time loop, the exchange factors and the load split; the
        /// constructor makes it final before computing the cell factors, which scale with it.
        /// </summary>
        public double tijdstap;
        /// <summary>
        /// Shared by the sizing, time-step and loop methods; Lcel must be set before the time step
        /// is computed, and both before any exchange factor.
        /// </summary>
        public double Lcel, Vcel, rearatie_const;
        /// <summary>
        /// One TCel per cell, walked by CalcCon from index 0 upward; free empties the list and sets
        /// it to null.
        /// </summary>
        public List<TCel> cCel;

        /// <summary>
        /// Counts Reken_eind checks; Reken sets it back to 0 when a run ends.
        /// </summary>
        public int nrRekenEindChecks;
        public bool celYesDecreasing;        
        /// <summary>
        /// Consecutive Reken_eind checks in which celYes stayed below its running peak; any check
        /// at the peak resets it to 0.
        /// </summary>
        public int nrAfterDecreasingCelYes;

        /// <summary>
        /// Procedure: TCascade.BerekenC_rearatie<para/>
        /// U_stroom: stroomsnelheid<para/>
        /// Diepte: waterdiepte<para/>
        /// reaeratie van Owens en Gibbs<para/>
        ///   </summary>
        public void BerekenC_rearatie(double u_stroom, double diepte)
        {
            // Ca is the flow-based rate and Cc a fixed floor; Cb ends up as one of the two.
            double Ca, Cb, Cc;
            Cc = 9.37e-06;
            // Rate per day from 3.93·√u/d^1.5: u 0.25 and d 1 give 3.93·0.5/1 = 1.965 per day
            // before the conversion below. A zero depth with positive speed makes it infinite.
            Ca = 3.93 * System.Math.Sqrt(u_stroom) / (diepte * System.Math.Sqrt(diepte));
            Ca = Ca / Constant.secondsperday; //omrekenen naar s-1 (is originele formule voor riviercel)
            // Only a type 0 or 1 cascade with positive speed uses the flow rate. Still water, type
            // 2 and negative speed fall back to Cc, which also keeps the NaN that Math.Sqrt gives
            // for a negative speed out of the result.
            if (u_stroom > 0 && (typecascade == 1 || typecascade == 0))
            {
                Cb = Ca;
            }
            else
            {
                Cb = Cc;
            }
            CalculationLog.Add("Reaeration constant = {0}", Math.Max(Cb, Cc));
            // The result is never below Cc: the flow branch is raised to Cc whenever Ca is
            // smaller.
            rearatie_const = Math.Max(Cb, Cc); //conservatieve schatting als Ca of Cb erg laag uitvallen
        }

        /// <summary>
        /// Procedure: TCascade.Berekenceldim_1r <para/>
        /// Tuit: afbreektijd <para/>
        /// U: stroomsnelheid <para/>   
        /// B: breedte watersysteem <para/>
        /// D: waterdiepte <para/>
        ///  DX (longitudinale dispersiecoefficient [m2/s]<para/>
        /// bcel: breedtecel<para/>
        ///   </summary>
        public void Berekenceldim_1r(double tuit, double u, double b, double d, double dx, ref double bcel)
        {
        }

        /// <summary>
        /// Procedure: TCascade.BerekenVcel_1d<para/>
        /// U: stroomsnelheid<para/>
        /// Tuit: afbreektijd<para/>
        ///   </summary>
        public void BerekenVcel_1d(double u, double mbzv, double tuit)
        {
            CalculationLog.LogMethodName("Initial volume cel calculated with nrCells: " + ModCascade.nrcel_bzv_1d.ToString());
            // First estimate of the volume that dilutes the whole load mbzv to Bzv_conc_O2 when
            // spread over nrcel_bzv_1d cells. With the literals 0.007 and 100, a load of 700 gives
            // 700 / 0.7 = 1000. The sizing call that follows may replace it.
            Vcel = mbzv / (ModCascade.Bzv_conc_O2 * ModCascade.nrcel_bzv_1d);
            CalculationLog.LogMethodName("Volume cel kanalen en rivieren, eerste schatting: " + Vcel.ToString());
            CalculationLog.LogMethodName("Totaal initieel contaminated volume would be: " + (Vcel * ModCascade.nrcel_bzv_1d).ToString());
        }

        /// <summary>
        /// Sizes a 1R cascade as a half-disc of depth d that holds the whole load at Bzv_conc_O2.
        /// Its radius is split into nrcel_bzv_1r steps, with mincelribbe as the floor.
        /// </summary>
        public void BerekenVcel_1r(double d, double mbzv)
        {
            double VSOM1Een;
            VSOM1Een = mbzv / ModCascade.Bzv_conc_O2;
            // Load 7 at 0.007 gives 1000; with d 1 the radius is √(1000/1.571) ≈ 25.2, and divided
            // by 50 that is about 0.5, so the floor 25 applies.
            Lcel = Math.Max(Math.Sqrt(VSOM1Een / (Math.PI / 2 * d)) / ModCascade.nrcel_bzv_1r, ModCascade.mincelribbe);
            // Half-disc of radius Lcel and depth d: Lcel 25 and d 1 give about 981.7.
            Vcel = (Math.PI / 2) * Lcel * Lcel * d;
        }

        /// <summary>
        /// Exchange factor shared by all 1D cells; it reads tijdstap, so the step must be final
        /// first. With the uncapped step 0.5·L²/D it is always 0.25: D 1 and L 100 give step 5000
        /// and 0.5·1/10000·5000 = 0.25.
        /// </summary>
        public double BerekenKx(double disp_x, double l_cel)
        {
            double result;
            result = 0.5 * disp_x / (l_cel * l_cel) * tijdstap;
            CalculationLog.Add("kX = 0.5 * disp_x / (l_cel * l_cel) * deltaT = {0}", result);
            CalculationLog.LogMethodName("Kx = " + result.ToString());
            return result;
        }

        /// <summary>
        /// Per-cell radial factor; the ushort parameter is a copy, so the increment does not touch
        /// the caller's loop counter.
        /// </summary>
        public double BerekenKr(ushort icel, double disp_r, double dr_cel)
        {
            // After the increment the weight (icel+1)/(icel+0.5) is computed in floating point.
            // Caller index 0 gives 2/1.5 ≈ 1.33 and index 9 gives 11/10.5 ≈ 1.05, so the weight
            // approaches 1 for outer cells.
            icel++;
            //in versie 35 telt icel niet vanaf 0 maar vanaf 1
            //daarom dit stukje code
            //===================================================
            return disp_r / (dr_cel * dr_cel) * ((icel + 1) / (0.5 + icel)) * tijdstap;
        }

        /// <summary>
        /// calculation for version 35<para/>
        /// Procedure: TCascade.Berekenceldim_1d<para/>
        /// Tuit: afbreektijd<para/>
        /// U: stroomsnelheid <para/>
        /// B: breedte watersysteem<para/>
        /// D: diepte watersysteem<para/>
        /// dx: breedte cel<para/>
        /// bcel: breedte cellen<para/>
        ///   </summary>
        public void Berekenceldim_1d_Version35(double tuit, double u, double b, double d, double dx, ref double bcel)
        {
            double Linstroomouder = 0.0;
            // Volume that flows past during the discharge time: b 10, d 2, u 0.5 and tuit 100 give
            // 1000.
            Linstroomouder = b * d * u * tuit;
            CalculationLog.Add("Initial volume = B * D * U * Tlozing = ");

            bcel = b;
            // Dividing by the cross-section leaves Lcel = u·tuit, which is 50 in the example, so
            // Vcel below equals that volume again; a zero width or depth yields NaN.
            Lcel = Linstroomouder / (b * d);
            Vcel = bcel * Lcel * d;

            CalculationLog.LogMethodName("Volume of cell (all cells equal volume) B * L * d = " + Vcel.ToString());
        }

        /// <summary>
        /// Tuit: afbreektijd<para/>
        /// U: stroomsnelheid <para/>   
        /// B: breedte watersysteem<para/>
        /// D: diepte watersysteem<para/>
        /// dx: breedte cel<para/>
        /// bcel: breedte cellen<para/>
        /// </summary>
        public void Berekenceldim_1d(double tuit, double u, double b, double d, double dx, ref double bcel)
        { 
            double l, l_casc, icelreceivingSpill, vcelorig = 0.0;
            bcel = b;
            // Keeps the incoming volume for the branch at the end.
            vcelorig = Vcel;
            // Search for the smallest cell length over candidate widths 1, 2, 3 and so on; a first
            // candidate above 100000 is never recorded.
            double smallestValidLcel = 100000.0;
            double bwaterOfLargestValidLcel = 0.0;
            double counter = 0.0;
            double validLcel = 1.0;
            // Each candidate is max(mincelribbe, V/d/w, w), which falls and then rises with w; the
            // loop stops at the first rise. With V/d 10000 it reaches 100 at w 100 and stops at w
            // 101. Equal values keep updating, so on a plateau at mincelribbe the last width wins:
            // V/d 400 records 25 and stops at 26. If V/d exceeds 100000 already at w 1, the
            // recorded width stays 0.
            while (validLcel <= smallestValidLcel)  { 
                counter += 1.0; 
                validLcel = Math.Max(((double)ModCascade.mincelribbe), (Math.Max((Vcel / d / counter), counter)));
                if (validLcel <= smallestValidLcel)   { 
                    smallestValidLcel = validLcel; 
                    bwaterOfLargestValidLcel = counter;
                } 
            }
            CalculationLog.LogMethodName("Minimal length cel = " + smallestValidLcel.ToString());
            CalculationLog.LogMethodName("Width watersystem at minimal length cel = " + bwaterOfLargestValidLcel.ToString());
            // With Vcel 1000, d 2 and b 10 this is max(25, max(50, 10)) = 50.
            Lcel = Math.Max(((double)ModCascade.mincelribbe), (Math.Max((Vcel / d / bcel), bcel)));                       //Min. : Bcel >= 25 (geen mindere nauwkeurigheid), Max: maak canvas niet groter dan het max van Vcel/(d*bwater) en bwater
            CalculationLog.LogMethodName("Vóór definitieve bepaling Lcel: Lcel = Math.Max(ModCascade.mincelribbe, (Math.Max(Vcel / d / bcel, bcel)))  = " + Lcel.ToString());
            l_casc = icellen * Lcel;
            CalculationLog.LogMethodName("Vóór definitieve bepaling Lcel: l_casc = icellen * Lcel = " + l_casc.ToString());
            l = u * tuit;
            CalculationLog.LogMethodName("Length of river affected = " + l.ToString());
            // l: de toestroomlengte in...           
            if (l_casc < (3 * l))
            {
                // The cascade must span at least three discharge reaches. For example, 350 cells
                // of 25 span 8750, but u 1 and tuit 3600 need 10800, so Lcel becomes 10800/350 ≈
                // 30.86.
                Lcel = (3 * l) / (double)icellen;
                CalculationLog.LogMethodName(" conditie: l_casc < 3 * l_u = true; Lcel = " + Lcel.ToString());
            }
            CalculationLog.LogMethodName("Length cel after determining largest possible value = " + Lcel.ToString());

            // Cells the moving source crosses during the discharge: 3600 / 30.86 ≈ 116.7 in the
            // example.
            icelreceivingSpill = (l) / Lcel;
            CalculationLog.LogMethodName("Number of cells receiving the spill = " + icelreceivingSpill.ToString());
            // Places the source just before the middle: round(175 − 116.7/6) = round(155.6) = 156.
            // For positive u·tuit the stretch above keeps the crossed count at most icellen/3. So
            // this lies between about 4/9 and 1/2 of icellen, and Reken's moving source stays
            // inside the cascade. Math.Round rounds halves to even.
            icel_uit = Convert.ToUInt16(Math.Round(icellen / 2d - icelreceivingSpill / 6d));
            CalculationLog.LogMethodName("First cell receiving the spill = " + icel_uit.ToString());
            // Widths above the best width found by the search keep the incoming volume; narrower
            // ones take the stretched cell's own volume.
            if (bcel > bwaterOfLargestValidLcel)
            {
                Vcel = vcelorig;    // worden anders kostbare rekentijd
                CalculationLog.LogMethodName("Volume of cell (all cells equal volume) set to initial Vcel = " + Vcel.ToString());
            }
            else
            {
                Vcel = bcel * Lcel * d;
                CalculationLog.LogMethodName("Volume of cell (all cells equal volume) B * L * d = " + Vcel.ToString());
            }
            
            CalculationLog.LogMethodName(" END OF BerekenCel dim 1D");
        }

        /// <summary>
        /// Same sizing as Berekenceldim_1d without the width search; the volume always becomes
        /// b·Lcel·d after the length has been stretched.
        /// </summary>
        public void Berekenceldim_1d_oud(double tuit, double u, double b, double d, double dx, ref double bcel)
        {            
            double l, l_casc, icelreceivingSpill;
            bcel = b;
            Lcel = Math.Max(((double)ModCascade.mincelribbe), (Math.Max((Vcel / d / bcel), bcel)));                       //Min. : Bcel >= 25 (geen mindere nauwkeurigheid), Max: maak canvas niet groter dan het max van Vcel/(d*bwater) en bwater
            CalculationLog.LogMethodName("Vóór definitieve bepaling Lcel: Lcel = Math.Max(ModCascade.mincelribbe, (Math.Max(Vcel / d / bcel, bcel)))  = " + Lcel.ToString());
            l_casc = icellen * Lcel;
            CalculationLog.LogMethodName("Vóór definitieve bepaling Lcel: l_casc = icellen * Lcel = " + l_casc.ToString());
            l = u * tuit;
            CalculationLog.LogMethodName("Length of river affected = " + l.ToString());
            // l: de toestroomlengte in...           
            if (l_casc < (3 * l))
            {
                Lcel = (3 * l) / (double)icellen;
                CalculationLog.LogMethodName(" conditie: l_casc < 3 * l_u = true; Lcel = " + Lcel.ToString());
            }
            CalculationLog.LogMethodName("Length cel after determining largest possible value = " + Lcel.ToString());

            icelreceivingSpill = (l) / Lcel;
            CalculationLog.LogMethodName("Number of cells receiving the spill = " + icelreceivingSpill.ToString());
            icel_uit = Convert.ToUInt16(Math.Round(icellen / 2d - icelreceivingSpill / 6d));
            CalculationLog.LogMethodName("First cell receiving the spill = " + icel_uit.ToString());
            Vcel = bcel * Lcel * d;
            CalculationLog.LogMethodName(" END OF BerekenCel dim 1D");
        }

        public void nieuw2oud(ref byte oud, ref byte nieuw)
        {
            oud = nieuw;
            nieuw = Convert.ToByte(2 - oud);
        }

        public void BerekenTijdstap_1r(double disp_r, double dr_cel)
        {
           // Step 0.4·dr²/(π·D), capped at max_reken_stap: dr 25 and D 1 give 0.4·625/π ≈ 79.6. A
           // zero D gives infinity, so the cap is used.
           tijdstap = Math.Min(0.4 * dr_cel * dr_cel / (disp_r * Math.PI), ModCascade.max_reken_stap);
        }

        public void BerekenTijdstap_1d(double disp_x, double l_cel)
        {
            // Step 0.5·L²/D, capped at max_reken_stap. L 100 and D 1 give 5000, while L 200 gives
            // 20000, so the cap 7200 from its literal is used. A zero D also falls to the cap.
            tijdstap = Math.Min((0.5 * (l_cel * l_cel) / disp_x), ModCascade.max_reken_stap);
            
        }

        /// <summary>
        /// Constructor for TCascade<para/>
        /// qmftin: Question/Molest(stofid) Form/Triggerstof combination<para/>
        /// Bwater: breedte watersysteem<para/>
        /// Dwater: diepte watersysteem<para/>
        /// Ustroom: stroomsnelheid<para/>
        /// Dx: afstand tot bodemval<para/>
        /// </summary>
        public TCascade(DataModel.QMFT qmftin, double bwater, double dwater, double ustroom, double dx)
        {
            // Receives the cell width from the sizing call; nothing later in the constructor reads
            // it.
            double bcel = 0.0;
            oud = 0;
            nieuw = 1; // dit is index tijdreeks
            //HET AANTAL CELLEN BEPAALT EEN CATEGORIE VERDERE BEREKENINGEN //////
            if (bwater < 75)
            {
                // Widths under 75 get 100 cells, 75 up to 300 get 200, 300 up to 500 get
                // icellen_BZV_calculation, and 500 and up get 200. A width of exactly 300 thus
                // gets icellen_BZV_calculation cells but the sizing without search below, whose
                // split is at 300 inclusive.
                icellen = 100;  //100 bij BZV, 200 bij NH4, C2H3Cl.
            }
            else if (bwater < 300)
            {
                icellen = 200;  //control berekening BZV veranderd van 100 naar 200 icellen
            }
            else if (bwater < 500)
            {
                icellen = ModCascade.icellen_BZV_calculation;
            }
            else
            {
                icellen = 200;
            }
            CalculationLog.LogMethodName("Nieuwe berekening in TCascade. " + qmftin.M.ToString() + ";" + qmftin.T.ToString() + ";" + qmftin.scenarioID);
            CalculationLog.LogMethodName("Number of cells in iteration: " + icellen.ToString());
            cCel = new List<TCel>();

            UInt16 icelcount;
            TCel tmpCel;
            double kx;
            // Any width above 0.01 uses the 1D layout with one shared exchange factor; smaller
            // widths use the 1R layout with per-cell factors.
            if (bwater > 0.01)
            {
                typecascade = 1;
                // The load is M times the substance's BZV; this first volume estimate feeds the
                // sizing call that follows.
                BerekenVcel_1d(ustroom, (qmftin.M * qmftin.Stof.BZV), qmftin.T);
                // Widths up to 300 use the sizing without width search, and wider water uses the
                // search version.
                if (bwater < 75)
                {
                    Berekenceldim_1d_oud(qmftin.T, ustroom, bwater, dwater, dx, ref bcel);
                }
                else if (bwater <= 300)
                {
                    Berekenceldim_1d_oud(qmftin.T, ustroom, bwater, dwater, dx, ref bcel);
                }
                else
                {
                    Berekenceldim_1d(qmftin.T, ustroom, bwater, dwater, dx, ref bcel);
                }
                // dx is passed as the dispersion coefficient here and to BerekenKx.
                BerekenTijdstap_1d(dx, Lcel);
                CalculationLog.LogMethodName("tijdstap iteration = " + tijdstap.ToString()); 
                // Long discharges override the capped step: T above 100000 sets 50000, and T above
                // 1000000 sets 100000 because the second check wins. This runs before BerekenKx,
                // so kx scales with the larger step: D 1, L 100 and step 50000 give 2.5.
                if (qmftin.T > 100000.0)
                {
                    tijdstap = 50000.0;
                }
                if (qmftin.T > 1000000.0)
                {
                    tijdstap = 100000.0;
                }
                // Computed once, so every 1D cell gets the same factor.
                kx = BerekenKx(dx, Lcel);
                for (icelcount = 0; icelcount < icellen; icelcount++)
                {
                    tmpCel = new TCel(kx);
                    cCel.Add(tmpCel);
                }
            }
            else
            {
                typecascade = 2;
                BerekenVcel_1r(dwater, (qmftin.M * qmftin.Stof.BZV));
                // The step is set before the loop because BerekenKr reads tijdstap; each cell then
                // gets its own factor from its index.
                BerekenTijdstap_1r(dx, Lcel);
                for (icelcount = 0; icelcount < icellen; icelcount++)
                {
                    kx = BerekenKr(icelcount, dx, Lcel);
                    tmpCel = new TCel(kx);
                    cCel.Add(tmpCel);
                }
                CalculationLog.LogMethodName("Cells for iteration intialized. Number of cells = " + icellen.ToString());
            }
            // Runs last so it sees the final typecascade.
            BerekenC_rearatie(ustroom, dwater);
        }
        public void CalcCon(int index_t, double t, ref int celYes, ref int celno)
        {
            // Sliding window of three cells: previous, current and next.
            TCel tempcell0, tempcell1, tempcell2;
            UInt16 icell;
            // Cell 0 is updated with only its right neighbour, which needs at least two cells.
            tempcell1 = cCel[0];
            tempcell2 = cCel[1];
            tempcell1.make_newconc_next(
                tempcell2, tijdstap, rearatie_const, oud, nieuw, ref celYes, ref celno);
            // Covers cells 1 to icellen−2: with 100 cells that is 98 passes, leaving cell 99 for
            // the final call. celYes and celno go by ref to every call, and Reken zeroes them
            // beforehand, so they reflect this step only.
            for (icell = 0; icell < icellen - 2; icell++)
            {
                tempcell0 = tempcell1;
                tempcell1 = tempcell2;
                tempcell2 = cCel[icell + 2];
                tempcell1.make_newconc(
                    tempcell2, tempcell0, tijdstap, rearatie_const, oud, nieuw, ref celYes, ref celno);
            }


            // Shift once more so the last cell is current and its left neighbour is previous; the
            // last cell gets only that neighbour.
            tempcell0 = tempcell1;
            tempcell1 = tempcell2;
            tempcell1.make_newconc_prev(
                tempcell0, tijdstap, rearatie_const, oud, nieuw, ref celYes, ref celno);
        }
        public bool Reken_eind(int celno, int celYes, int maxcelYes, double bwater)
        {
            // Widths below 75 and above 300 stop when celno equals the cell count, or when celYes
            // has stayed below its peak for more than 200 consecutive checks. If celYes peaks at
            // 40 and then stays at 39, the 201st such check returns true, and one return to 40
            // resets the count. Reken updates maxcelYes before each check, so celYes never exceeds
            // it here.
            if (bwater < 75)
            {
                nrRekenEindChecks++;
                if (celYes < maxcelYes)
                {
                    nrAfterDecreasingCelYes += 1;
                }
                else
                {
                    nrAfterDecreasingCelYes = 0;
                }
                if (celno == icellen || (celYes < maxcelYes && nrAfterDecreasingCelYes > 200))
                {
                    CalculationLog.LogMethodName("Eindconditie: celno == icellen: " + (celno == icellen).ToString() + "; celYes < maxcelYes: " + (celYes < maxcelYes).ToString() + "; nrAfterDecreasingCelYes = " + nrAfterDecreasingCelYes.ToString());
                }
                return celno == icellen || (celYes < maxcelYes && nrAfterDecreasingCelYes > 200);
            }
            else if (bwater <= 300)
            {
                return Reken_eind_oud(celno, celYes, maxcelYes);
            }
            else
            {
                nrRekenEindChecks++;
                if (celYes < maxcelYes)
                {
                    nrAfterDecreasingCelYes += 1;
                }
                else
                {
                    nrAfterDecreasingCelYes = 0;
                }
                if (celno == icellen || (celYes < maxcelYes && nrAfterDecreasingCelYes > 200))
                {
                    CalculationLog.LogMethodName("Eindconditie: celno == icellen: " + (celno == icellen).ToString() + "; celYes < maxcelYes: " + (celYes < maxcelYes).ToString() + "; nrAfterDecreasingCelYes = " + nrAfterDecreasingCelYes.ToString());
                }
                return celno == icellen || (celYes < maxcelYes && nrAfterDecreasingCelYes > 200);
            }
        }

        /// <summary>
        /// Stops when every cell counts in celno, or at the first step whose celYes is below the
        /// peak.
        /// </summary>
        public bool Reken_eind_oud(int celno, int celYes, int maxcelYes)
        {
            return celno == icellen || celYes < maxcelYes; 
        }

        public void Reken(DataModel.QMFT QMFTin, double ustroom, ref double Veffectmax, double bwater)
        {
            // Simulated time, advanced by tijdstap on each pass through both loops.
            double eindtijd;
            double dMlozdt;            
            int icel, maxcelYes;
            int celYes = 0;   
            int celno = 0;   
            int counter = 0;
            eindtijd = 0.0;
            maxcelYes = 0;
            
            // This is the load per step: total demand divided by the number of steps in T, at
            // least 1. For example, M·BZV 1000, T 3600 and step 1800 give 500. A T below one
            // step counts as 0 steps, so the whole load enters at once.
            dMlozdt = (QMFTin.M * QMFTin.Stof.BZV) / (Math.Max(Convert.ToInt64(Math.Floor(QMFTin.T / tijdstap)), 1));
            CalculationLog.LogMethodName("Amount of spill per time dMlozdt: " + dMlozdt.ToString());
            CalculationLog.LogMethodName("Start with introducing the spill in the volume");
            // Discharge phase: runs at least once even if T is shorter than one step, and
            // otherwise about floor(T/step) times, matching the divisor above. T 3600 and step
            // 1800 run at t 0 and 1800, adding 2·500.
            while (eindtijd <= Math.Max((QMFTin.T - tijdstap), 0.0))
            {

                // The receiving cell moves one cell further per Lcel/u of time. With icel_uit 156,
                // u 1, Lcel 30.86 and t 1800, 1800/30.86 ≈ 58.3 rounds to 58, giving cell 214.
                icel = Convert.ToInt32(icel_uit + Convert.ToInt64(((ustroom * eindtijd / Lcel))));
                // Each step's share goes to that cell together with the common cell volume and the
                // current index pair.
                cCel[icel].input_bzv(
                    tijdstap, dMlozdt, Vcel, oud, nieuw);
                nieuw2oud(ref oud, ref nieuw); //swap oud en nieuw
                celYes = 0;                    //aantal cellen met concentraties > triggerstofconcentratie "bij evenwicht tov BZV" (=0.1mg/l)
                celno = 0;                     //aantal cellen met concentraties > afbraakconcentratie 0.2 mg/l, in cascade

                CalcCon(counter, eindtijd, ref celYes, ref celno); //BerekenceltijdpashierAATIJD! : LET OP WANNEER JE DEZE VOLGORDE VERANDERT
                // Running peak of celYes over every step of both phases; it feeds both the stop
                // rule and the result.
                maxcelYes = Math.Max(maxcelYes, celYes);
                eindtijd += tijdstap;
                counter++;
            }
            CalculationLog.LogMethodName("Number of cells contaminated after initially spilling: " + maxcelYes.ToString());
            CalculationLog.LogMethodName("Number of iterations for initial spill: " + counter.ToString());
            CalculationLog.LogMethodName("t after initial spill: " + eindtijd.ToString());

            // Decay phase: continues until Reken_eind, checked with the previous step's counts,
            // says stop, or until time reaches 2e7.
            while (!Reken_eind(celno, celYes, maxcelYes, bwater) && eindtijd < 2e7)
            {
                // Progress is the share of the 2e7 limit, so t 5e6 reports 25.
                Calculation.Worker.ReportProgress(-1, new CustomProgress((Calculation.GetNodeNameById(QMFTin.riskUnitID) + ", BZV\n" + ScenarioHelper.GetScenarioByNumber(int.Parse(QMFTin.scenarioID))) + "\n" + QMFTin.Stof.Naam + "\n t = " + eindtijd.ToString(), (int)(eindtijd / 2e7 * 100)));
                nieuw2oud(ref oud, ref nieuw); //swap oud en nieuw
                celYes = 0;                     //aantal cellen met concentraties > triggerstofconcentratie "bij evenwicht tov BZV" (=0.1mg/l)
                celno = 0;                      //aantal cellen met concentraties > afbraakconcentratie 0.2 mg/l, in cascade

                CalcCon(counter, eindtijd, ref celYes, ref celno);
                maxcelYes = Math.Max(maxcelYes, celYes);

                eindtijd += tijdstap;
                counter++;

            }
            // Resets the check counter only; nrAfterDecreasingCelYes keeps its value.
            nrRekenEindChecks = 0;
            if (typecascade == 1)
            {
                // Peak contaminated cell count times cell volume: 40 cells of 1000 give 40000.
                Veffectmax = maxcelYes * Vcel;   // het maximale volume aangetast door bzv
                CalculationLog.LogMethodName("Rivieren, kanalen: VeffectMax = " + Veffectmax.ToString());
            }
            else
            {
                // π/2 times the square of peak count times Lcel: 4 cells of 25 give π/2·100² ≈
                // 15708.
                Veffectmax = (Math.PI / 2) * Math.Pow(maxcelYes * Lcel, 2);
                CalculationLog.LogMethodName("Meren: VeffectMax = " + Veffectmax.ToString());
            }
        }

        public void free()
        {
            // Removes from the end so no elements shift; after the null, any later CalcCon or
            // Reken on this cascade throws.
            for (int icel = icellen - 1; icel >= 0; icel--)
            {
                cCel.RemoveAt(icel);
            }
            cCel = null;
        }

    }

    /// <summary>
    /// module for calculating based on the 35th version<para/>
    /// Replaced this subroutine with 'OLD CODE' to a function for 
    /// readability and ease of understanding of the whole piece of code
    /// </summary>
    public class ModCascade
    {
        /// <summary>
        /// Shared settings looked up by key through Constant.GetConstant when the class is first
        /// used; the worked numbers in this file use the literal given with each key.
        /// </summary>
        public static double Bzv_conc_O2 = Constant.GetConstant<double>("Bzv_conc_O2", 0.007);
        public static double Bzv_conc_O2_verz = Constant.GetConstant<double>("Bzv_conc_O2_verz", 0.009);
        public static double Bzv_conc_O2_lc50 = Constant.GetConstant<double>("Bzv_conc_O2_lc50", 0.0035);
        public static int nrcel_bzv_1d = Constant.GetConstant<int>("nrcel_bzv_1d", 100);
        public static int nrcel_bzv_1r = Constant.GetConstant<int>("nrcel_bzv_1r", 50);
        public static int icellen_BZV_calculation = Constant.GetConstant<int>("icellen_BZV_calculation", 350);
        /// <summary>
        /// Smallest cell length, the floor in the 1R and 1D sizing.
        /// </summary>
        public static int mincelribbe = Constant.GetConstant<int>("mincelribbe", 25);
        /// <summary>
        /// Upper bound for both time-step formulas; the constructor's long-discharge override can
        /// exceed it.
        /// </summary>
        public static int max_reken_stap = Constant.GetConstant<int>("max_reken_stap", 7200);
        public static double Bzv_D_O2_H2O = Constant.GetConstant<double>("Bzv_D_O2_H2O", 0.000000002083333333333333);
        public static double BZV_afbraakcoef = Constant.GetConstant<double>("BZV_afbraakcoef", 0.000002893518518518518);
        public static double min_conc_o2 = Constant.GetConstant<double>("min_conc_o2", 0.0001);

        /// <summary>
        /// The main function doing the actual calculation from address coordinated through
        /// the 'calculation of effect' function.
        /// </summary>
        public static double Bereken_BZV(DataModel.QMFT qmftin, double bwater, double dwater, double ustroom, double dx)
        {
            double locatiebreedte;
            TCascade newCascade;
            double VeffectmaxOpen = 0;
            CalculationLog.Add("Bereken_BZV: Stofnaam {0}; BZV = {1}", qmftin.Stof.Naam, qmftin.Stof.BZV);

            // The constructor does the sizing, time step, cell creation and reaeration. Reken then
            // runs the discharge and decay phases and writes the affected volume or area into
            // VeffectmaxOpen.
            newCascade = new TCascade(qmftin, bwater, dwater, ustroom, dx);
            newCascade.Reken(qmftin, ustroom, ref VeffectmaxOpen, bwater);
            locatiebreedte = VeffectmaxOpen;
            CalculationLog.Add("Bereken_BZV: VeffectMax = {0}", VeffectmaxOpen);
            // Cells are released before returning, so this cascade is not used again.
            newCascade.free();
            return locatiebreedte;
        }
    }
}
