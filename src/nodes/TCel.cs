/*
 * One cell of a cascade model, tracking BOD and dissolved-oxygen concentrations. Each is stored in
 * a two-slot array indexed by the oud and nieuw arguments, so a step reads slot oud and writes
 * slot nieuw. An interior cell steps with make_newconc: dispersion with both neighbours, then BOD
 * decay limited by the oxygen available, then reaeration. Edge cells use the _next or _prev
 * variant with a single neighbour. Each variant then updates the celYes and celno counters.
 * input_bzv adds a discharged load to the new slot.
 */
using System;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;

namespace TorvoVo.nodes
{
    public class TCel
    {
        public double kbuiten;
        public double[] conc_bzv = new double[2];
        public double[] conc_O2 = new double[2];

        /// <summary>
        /// Both slots start with zero BOD and oxygen at ModCascade.Bzv_conc_O2.
        /// </summary>
        public TCel(double k)
        {
            kbuiten = k;
            for (ushort t = 0; t <= 1; t++)
            {
                conc_bzv[t] = 0;
                conc_O2[t] = ModCascade.Bzv_conc_O2;
            }
        }

        public void rearatie(double tijdstap, double rearatie_const, ushort oud, ushort nieuw)
        {
            // Reaeration adds the constant times the old deficit from saturation. Example:
            // saturation 10, old 6, constant 0.1 gives +0.4.
            conc_O2[nieuw] = conc_O2[nieuw] +
                rearatie_const * (ModCascade.Bzv_conc_O2_verz - conc_O2[oud]);
        }

        public void dispersie_double(TCel nextcel, TCel prevcel, double tijdstap, ushort oud, ushort nieuw)
        {
            // This call assigns slot nieuw from oud using the previous cell's kbuiten, and only
            // then is the exchange with the next cell added using this cell's kbuiten.
            dispersie_prev(prevcel, tijdstap, oud, nieuw);
            // hier dispersie van positieve x - o2
            conc_O2[nieuw] = conc_O2[nieuw] + kbuiten * (nextcel.conc_O2[oud] - conc_O2[oud]);
            // hier dispersie positieve x - bzv
            conc_bzv[nieuw] = conc_bzv[nieuw] + kbuiten * (nextcel.conc_bzv[oud] - conc_bzv[oud]);
        }
        /// <summary>
        /// This assigns rather than adds, so it resets slot nieuw and must run before the decay,
        /// reaeration and input terms.
        /// </summary>
        public void dispersie_prev(TCel othercel, double tijdstap, ushort oud, ushort nieuw)
        {
            // hier dispersie negatieve x O2
            conc_O2[nieuw] = conc_O2[oud] + othercel.kbuiten * (othercel.conc_O2[oud] - conc_O2[oud]);
            // hier dispersie negatieve x- bzv
            conc_bzv[nieuw] = conc_bzv[oud] + othercel.kbuiten * (othercel.conc_bzv[oud] - conc_bzv[oud]);
        }
        public void dispersie_next(TCel othercel, double tijdstap, ushort oud, ushort nieuw)
        {
            conc_O2[nieuw] = conc_O2[oud] + kbuiten * (othercel.conc_O2[oud] - conc_O2[oud]);
            conc_bzv[nieuw] = conc_bzv[oud] + kbuiten * (othercel.conc_bzv[oud] - conc_bzv[oud]);
        }
        public void afbraak_bzv(double tijdstap, ushort oud, ushort nieuw)
        {
            double bzv_afbraak;

            // First-order decay at 0.25 per day, with tijdstap divided by Constant.secondsperday.
            // A tijdstap equal to secondsperday removes about 22.1% of the old BOD.
            bzv_afbraak = conc_bzv[oud] * (1 - Math.Exp(-0.25 * (tijdstap / Constant.secondsperday)));
            // Decay is limited to the oxygen above min_conc_o2 and never goes below 0. Example:
            // BOD 10 gives 2.21, but old oxygen 3 with a minimum of 2 limits it to 1.
            bzv_afbraak = Math.Max(Math.Min(conc_O2[oud] - ModCascade.min_conc_o2, bzv_afbraak), 0);
            conc_bzv[nieuw] = Math.Max(conc_bzv[nieuw] - bzv_afbraak, 0);
            conc_O2[nieuw] = Math.Max(conc_O2[nieuw] - bzv_afbraak, 0);
        }
        public void make_newconc(TCel nextcel, TCel prevcel, double tijdstap, double rearatie_const, ushort oud, ushort nieuw, ref int celYes, ref int celno)
        {
            dispersie_double(nextcel, prevcel, tijdstap, oud, nieuw);
            afbraak_bzv(tijdstap, oud, nieuw);
            rearatie(tijdstap, rearatie_const, oud, nieuw);
            // celYes counts cells whose oxygen is at or below the LC50 level. celno counts cells
            // whose oxygen covers the remaining BOD plus that level.
            if (conc_O2[nieuw] <= ModCascade.Bzv_conc_O2_lc50) celYes = celYes + 1;
            if (conc_O2[nieuw] >= conc_bzv[nieuw] + ModCascade.Bzv_conc_O2_lc50) celno = celno + 1; ;
        }
        public void make_newconc_next(TCel othercel, double tijdstap, double rearatie_const, ushort oud, ushort nieuw, ref int celYes, ref int celno)
        {
            dispersie_next(othercel, tijdstap, oud, nieuw);
            afbraak_bzv(tijdstap, oud, nieuw);
            rearatie(tijdstap, rearatie_const, oud, nieuw);
            if (conc_O2[nieuw] <= ModCascade.Bzv_conc_O2_lc50) celYes = celYes + 1;
            if (conc_O2[nieuw] >= conc_bzv[nieuw] + ModCascade.Bzv_conc_O2_lc50) celno = celno + 1; ;
        }
        public void make_newconc_prev(TCel othercel, double tijdstap, double rearatie_const, ushort oud, ushort nieuw, ref int celYes, ref int celno)
        {
            dispersie_prev(othercel, tijdstap, oud, nieuw);
            afbraak_bzv(tijdstap, oud, nieuw);
            rearatie(tijdstap, rearatie_const, oud, nieuw);
            if (conc_O2[nieuw] <= ModCascade.Bzv_conc_O2_lc50) celYes = celYes + 1;
            if (conc_O2[nieuw] >= conc_bzv[nieuw] + ModCascade.Bzv_conc_O2_lc50) celno = celno + 1; ;
        }

        /// <summary>
        /// Because the dispersion step overwrites slot nieuw, this load must be added after the
        /// make_newconc call for the step, or it would be lost.
        /// </summary>
        public void input_bzv(double tijdstap, double dMlozdt, double Vcel, ushort oud, ushort nieuw)
        {
            conc_bzv[nieuw] = conc_bzv[nieuw] + dMlozdt / Vcel;
        }
    }
}
