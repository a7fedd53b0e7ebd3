/*
 * Simulates how a spilled BZV load spreads through a two-dimensional grid of water cells and
 * lowers dissolved O2, then turns the result into an affected water volume. The constructor picks
 * a time step from spill mass and duration, sizes square cells from the load and builds the grid
 * in plug, with an edge cell at each end in both directions. Reken injects the load into a column
 * that moves one place along X per step, then keeps stepping until no cell is below the O2
 * threshold. Each cell holds two value slots: every step reads oldIndex, writes newIndex,
 * refreshes the edge cells and swaps the two. The times of widest spread and of decline feed a
 * trapezoid volume estimate that is capped at a theoretical maximum.
 */
using TorvoVo.nodes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using System.Runtime.ConstrainedExecution;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;

namespace TorvoVo.nodes
{
    /// <summary>
    /// All calculation state lives in instance fields, and Reken does not reset t1, t2 or
    /// maximumBreadthPercentageAffected, so a second Reken call on the same instance starts with
    /// the previous run's values.
    /// </summary>
    public  class T2DCascade
    {

        /// <summary>
        /// Grid indexed plug[x][y], where each inner list is one column across the water. Index 0
        /// and the last index in both directions are edge cells that UpdateBorderCell copies from
        /// their neighbours; only the inner cells are computed.
        /// </summary>
        public List<List<T2DCel>> plug = new List<List<T2DCel>>();
        private List<TCel> cCel = new List<TCel>();
        /// <summary>
        /// Selects the formulas: 0 or 1 uses the current-driven reaeration constant and the river
        /// volume in Reken, and any other value uses the minimum reaeration and the lake area.
        /// Initialize2DIteration sets it to 0.
        /// </summary>
        private byte typecascade;
        /// <summary>
        /// Slot indices inside each cell: steps read oldIndex and write newIndex, and Nieuw2oud
        /// swaps them, so the pair is always 0 and 1 in some order.
        /// </summary>
        byte newIndex = 1;
        public double reaeration_constantPerSecond;
        /// <summary>
        /// Time step in seconds. The constructor first sets it from mass, the duration and
        /// small-spill corrections may then replace it, and it drives the cell size, the k factors
        /// and the load added per step.
        /// </summary>
        public double deltaT;
        /// <summary>
        /// Exchange factors per step along X and Y from CalculateKx and CalculateKy; CalcDispersion
        /// limits their effect to 0.1 of a difference.
        /// </summary>
        double kX;
        double kY;
        byte oldIndex = 0;
        int nrCellsX;
        int nrCellsY;
        /// <summary>
        /// Mass times BZV divided by conc_O2_5_5 and by conc_O2_20_0. The 20_0 value caps
        /// Veffectmax and is the reference for the remark percentage, while the 5_0 value is only
        /// logged.
        /// </summary>
        double initialContaminatedVolume_5_0;
        double initialContaminatedVolume_20_0;
        double lengthCell;
        double breadthCell;
        double volumeCell;

        double oplosbaarheidStof = 0.0;


        /// <summary>
        /// O2 level below which a cell counts as contaminated; every contamination count and
        /// breadth measure compares against it.
        /// </summary>
        public const double Bzv_conc_O2_lc50 = 0.0035;
        public const double conc_O2_5_5 = 0.005;
        public const double conc_O2_20_0 = 0.020;
        public const double Bzv_conc_O2 = 0.007;
        public const double Bzv_conc_O2_verz = 0.009;
        public const double Bzv_D_O2_H2O = 2.0833333333333334E-09;
        public const double BZV_afbraakcoef = 0.25;
        /// <summary>
        /// min_conc_o2 and Bzv_conc_O2_verz bound every new O2 value in
        /// CalculateNewO2ForCurrentCell.
        /// </summary>
        public const double min_conc_o2 = 0.001;
        public const int nrcel_bzv_1r = 50;

        /// <summary>
        /// 7200 seconds; the upper limit in BerekenTijdstap_1r and CalculateDeltaT_2D.
        /// </summary>
        private const int maximumTimeInterval = 120 * 60; /// maximumTimeInterval (second) for 2D 

        /// <summary>
        /// Simulated seconds. Reken resets it, and both the injection loop and the spreading loop
        /// advance it by deltaT.
        /// </summary>
        double timeInSimulation;
        /// <summary>
        /// BZV added per injection step, from BzvSpillPerInterval.
        /// </summary>
        double dMlozdt;

        /// <summary>
        /// Steps since the cell count last stood at its peak; more than
        /// maximumNumberOfStepsAfterDecreasingCellYes of them fixes t2.
        /// </summary>
        int nrAfterDecreasingCelYes;
        int maximumNumberOfStepsAfterDecreasingCellYes = 20;
        int nrCellsContaminated;
        int maximumNumberOfCellsContaminated;

        /// <summary>
        /// Phase times of the contaminated stretch. t0 stays 0, t1 is the time of the latest
        /// widening, t2 is when the count has stayed below its peak for more than 20 steps and t3
        /// is the end of the run; -1 means not yet set.
        /// </summary>
        double t0;
        double t1 = -1;
        double t2 = -1;
        double t3 = -1;

        /// <summary>
        /// Largest fraction of the inner width found contaminated so far; CalculateConcentration
        /// only ever raises it.
        /// </summary>
        double breadthPercentageAffected;
        double maximumBreadthPercentageAffected;

        double mass;

        double bzvOfSpill;

        double breadthWater;
        double depthWater;
        double speedFlow;
        double spillDuration;

        /// <summary>
        /// Constructor van een eindig aantal cellen met een specifieke diepte per cascade
        /// </summary>
        public T2DCascade(double spillMass, double spillDuration, double BZV, 
            double breadthWater, double depthWater, double speedFlow, double dispersionX, 
            double dispersionY, double deOplosbaarheidStof, int nrCellsX =101, int nrCellsY = 10, 
            int minTimeStep = 60   /// 60 seconds default for 2D
            )
        {
            // These counts are used only by CorrectDelta_ForSmallSpillsAndManyCells;
            // Initialize2DIteration replaces both with the final grid size.
            this.nrCellsX = nrCellsX;
            this.nrCellsY = nrCellsY;

            // Starting step: 100 s up to mass 1, 200 s up to 10 and 300 s above that.
            // Initialize2DIteration may still replace it.
            if (spillMass <= 1)
            {
                deltaT = 100;
            }
            else if (spillMass <= 10)
            {
                deltaT = 200;
            }
            else if  (spillMass <= 100)
            {
                deltaT = 300;
            }
            else
            {
                deltaT = 300;
            }


            mass = spillMass;
            bzvOfSpill = BZV;

            this.breadthWater = breadthWater;
            this.depthWater = depthWater;
            this.speedFlow = speedFlow;

            this.spillDuration = spillDuration;

            oplosbaarheidStof = deOplosbaarheidStof; /// cg/liter

            // Example: mass 10 and BZV 2 give 10 * 2 / 0.005 = 4000 here and 10 * 2 / 0.020 = 1000
            // for the 20_0 value.
            initialContaminatedVolume_5_0 = CalculateInitialContaminatedVolume(mass, BZV, conc_O2_5_5);
            DataUtils.CalculationLog.Add("Theoretical initialContaminatedVolume M * BZV / {0} = {1}", conc_O2_5_5, initialContaminatedVolume_5_0);

            initialContaminatedVolume_20_0 = CalculateInitialContaminatedVolume(mass, BZV, conc_O2_20_0);
            DataUtils.CalculationLog.Add("Theoretical initialContaminatedVolume M * BZV / {0} = {1}", conc_O2_20_0, initialContaminatedVolume_20_0);
            // Computed while typecascade still has its default of 0, so the current-driven formula
            // applies when speedFlow is above 0.
            reaeration_constantPerSecond = CalculateReaerationConstantPerSecond(speedFlow, depthWater);
            DataUtils.CalculationLog.Add("Initialize 2D iteration");
            // Must come last, because it needs mass, bzvOfSpill, speedFlow, spillDuration and
            // oplosbaarheidStof set above; it also builds the grid.
            Initialize2DIteration(breadthWater, depthWater, dispersionX, dispersionY);
        }



        /// <summary>
        /// Calcultae the maximum contaminated volume at t=0 based on the total increase of bzv by the spill divided by the 
        /// amount of decay of O2 after complete mixing
        /// </summary>
        /// <param name="M"></param>
        /// <param name="BZV"></param>
        /// <returns></returns>
        public double CalculateInitialContaminatedVolume(double M, double BZV, double conc_o2_consumption)
        {
            // No guard here: a conc_o2_consumption of 0 gives infinity, or NaN when M * BZV is
            // also 0, under double arithmetic.
            return M * BZV / (conc_o2_consumption);
        }

        /// <summary>
        /// Calcultae the maximum contaminated volume at t=0 based on the total increase of bzv by the spill divided by the 
        /// amount of decay of O2 after complete mixing
        /// </summary>
        /// <param name="M"></param>
        /// <param name="BZV"></param>
        /// <returns></returns>
        public double CalculateInitialContaminatedVolume_5_5(double M, double BZV)
        {
            return M * BZV / (conc_O2_5_5);
        }


        public double CalculateInitialContaminatedVolume_22_0(double M, double BZV)
        {
            // Same as CalculateInitialContaminatedVolume with conc_O2_20_0 as the divisor.
            return M * BZV / (conc_O2_20_0);
        }

        private double CalculateReaerationConstantPerSecond(double u_stroom, double diepte)
        {
            double result;
            // Per-day rate 3.93 * sqrt(u) / d^1.5, divided by 86400 to get a per-second rate.
            // Example: u = 1 and d = 1 give 3.93 / 86400 ≈ 4.55e-5, which is above the floor and
            // is returned.
            double reaeratieconst = 3.93 * Math.Sqrt(u_stroom) / (diepte * Math.Sqrt(diepte));
            // Floor per second. The result is never below it, and zero or negative flow, or a
            // typecascade other than 0 or 1, returns it directly.
            double vminreaeratieconst_tempinternal = 9.37e-06;

            reaeratieconst /= 86400f;

            if (u_stroom > 0.0 )
            {
                if (typecascade == 1 || typecascade == 0) result = reaeratieconst; else  result = vminreaeratieconst_tempinternal;
            }
            else
            {
                result = vminreaeratieconst_tempinternal;
            }
            return Math.Max(result, vminreaeratieconst_tempinternal);

        }


        /// <summary>
        /// It is read only by the zero check during construction, so setting it afterwards changes
        /// neither the grid nor any later result.
        /// </summary>
        public void setOplosbaarheid(double deOplosbaarheidStof)
        {
             oplosbaarheidStof = deOplosbaarheidStof; /// cg/liter
        }
        private double calculateMinimumVolumeCell(double massSpill, double oplosbaarheidStof)
        {
            // A solubility of 0 throws, because the division below would have no meaning.
            if (oplosbaarheidStof == 0) 
            {
                throw new Exception("T2DCascade.calculateMinimumVolume: Oplosbaarheid cannot be 0");
            }
            return massSpill / oplosbaarheidStof;

        }
        private void Initialize2DIteration(double breadthWater, double depthWater, double dispersionX, double dispersionY)
        {
            typecascade = 0;

            // Only the exception matters here: a solubility of 0 makes the constructor fail.
            calculateMinimumVolumeCell(mass, oplosbaarheidStof);

            double spillVelocity = speedFlow;
            double spillduration = spillDuration;



            // Order matters. The small-spill correction runs second and can overwrite the
            // duration-based step, and it still sees the cell counts passed to the constructor.
            CorrectDeltaT_ForSpillDuration();
            CorrectDelta_ForSmallSpillsAndManyCells();

           breadthCell = Math.Sqrt(deltaT * 0.5 * dispersionY / 0.2);
           lengthCell = Math.Sqrt(deltaT * 0.5 * dispersionX / 0.2);


            // Fraction of BZV decayed in one step at BZV_afbraakcoef per day. A longer step raises
            // this fraction, which lowers Bzv_conc_o2_new and so enlarges the cells.
            double bzvDecayFractionPerStep = 1 - Math.Exp(-1 * BZV_afbraakcoef * (deltaT / Constant.secondsperday));

            double reaerationVersnelling = CalculateReaerationConstantPerSecond(spillVelocity, depthWater);
            // The 0.002 gap between Bzv_conc_O2_verz and Bzv_conc_O2, reduced by one step of
            // reaeration.
            double verschilO2 = (Bzv_conc_O2_verz - Bzv_conc_O2) * Math.Exp(-1 * reaerationVersnelling * deltaT);


            // O2 divisor for the cell size: the lc50 threshold plus the reduced gap, scaled by one
            // over the per-step decay fraction.
            double Bzv_conc_o2_new = ((Bzv_conc_O2_lc50 + (verschilO2)) / (bzvDecayFractionPerStep));



            // Volume that the load would bring down to that divisor; 1 percent of it sets the size
            // of one cell.
            double totalBZVdrained = bzvOfSpill * mass / Bzv_conc_o2_new;
            totalBZVdrained *= 0.01;


            // Cells are square, with the side set to the square root of that volume over the
            // depth. Example: 400 over depth 4 gives a 10 by 10 cell, replacing the sizes computed
            // from dispersion above.
            lengthCell = breadthCell = Math.Sqrt(totalBZVdrained / depthWater);

            // Number of cells across the water, using .NET's default round-half-to-even: width 50
            // with cell 10 gives 5, and 45 / 10 = 4.5 gives 4.
            nrCellsY = Convert.ToInt32(Math.Round(breadthWater / breadthCell,0));

            if (nrCellsY == 0)
            {
                nrCellsY = 1;
                breadthCell = breadthWater;
            }
            // Stretches the cells so the whole count spans breadthWater exactly, e.g. 50 / 5 = 10;
            // a single cell equals breadthWater.
            breadthCell = breadthWater / nrCellsY;


            // Adds the edge cells at index 0 and the last index, which UpdateBorderCell keeps
            // equal to their neighbours.
            nrCellsY += 2; // two side cells

            int minNrCellsSmall = 5;    
            int minNrCellsBig = 10;

            // For masses up to 1000 the row count is fixed at 5 or 10, edges included, replacing
            // the width-derived value; breadthCell keeps the value set above.
            if (mass <= 1)
            {
                nrCellsY = minNrCellsSmall;
            }
            else if (mass <= 1000)
            {
                nrCellsY = minNrCellsBig;
            }




                // The distance covered during the spill sets the grid length. Without flow, the
                // number of time steps is used instead.
                double totalDistanceCovered = spillVelocity* spillduration;

                double nrTimeSteps = 0;
                if (totalDistanceCovered == 0)
                {
                    nrTimeSteps = spillduration / deltaT;

                }
                else
                {
                    nrTimeSteps = totalDistanceCovered / lengthCell;
                }
                // Three cells per step plus the two edges, with at least 102 columns. Example:
                // distance 3000 with cell length 10 gives 300 steps and 902 columns, while 20
                // steps give 62, raised to 102.
                nrCellsX = Math.Max(3 * (int)Math.Round((nrTimeSteps),0) + 2, 102);

               if (nrCellsX > spillduration/ deltaT)
               {
                    if (deltaT < 10)
                    {   /// Try 3 cells per cell...
                        nrCellsX = Convert.ToInt32(Math.Round(3 * (spillduration / deltaT)));
                    }
               }
                
                /// Calculate new volume of cell
                volumeCell = lengthCell * breadthCell * depthWater;

                // Both factors use the final cell sizes and deltaT, so they must come after all
                // the resizing above.
                kX = CalculateKx(dispersionX, lengthCell, deltaT);
                kY = CalculateKy(dispersionY, breadthCell, deltaT);

                // Builds nrCellsX columns of nrCellsY new cells; every cell gets the same sizes
                // and factors.
                InitializeCellsInPlug(lengthCell, breadthCell, depthWater, kX, kY);

        }

        private void  CorrectDeltaT_ForSpillDuration()
        {
            // Longer spills get longer steps: at least 518400 s (6 days) gives 86400, over 86400
            // gives 43200, over 20000 gives 10000 and over 5000 gives 1000. Shorter spills keep
            // the mass-based step.
            if (spillDuration >= 518400)

            {
                deltaT = 86400;

            }
            else if (spillDuration > 86400)
            {
                deltaT = 43200;

            }
            else if (spillDuration > 20000)
            {
                deltaT = 10000;
            }
            else if (spillDuration > 5000)
            {
                deltaT = 1000;
            }
        }

        private void CorrectDelta_ForSmallSpillsAndManyCells()
        {
            // The counts here are the constructor arguments (101 by 10 by default, so 1010 cells),
            // not the final grid. For mass under 1000 this overrides the duration-based step:
            // 86400 for a large grid, or 172800 for spills over 518400 s.
            if (mass < 1000 && nrCellsX * nrCellsY > 10000)
            {
                deltaT = 86400;
            }
            else if (mass < 1000 && spillDuration > 518400)
            {
                deltaT = 2 * 86400;
            }
        }

        public double CalculateKx(double disp_x, double l_cel, double deltaT)
        {
            // Example: disp_x 10, cell 10 and deltaT 300 give 0.5 * 10 / 100 * 300 = 15;
            // CalcDispersion then limits the exchange to a tenth of the difference.
            double kx = 0.5 * disp_x / (l_cel * l_cel) * deltaT;
            DataUtils.CalculationLog.Add("kX = 0.5 * disp_x / (l_cel * l_cel) * deltaT = {0}", kx);
            return kx;
        }

        public double CalculateKy(double disp_y, double b_cel, double deltaT)
        {
            // Same form across the water; halving the cell breadth multiplies kY by four.
            double ky = 0.5 * disp_y / (b_cel * b_cel) * deltaT;
            DataUtils.CalculationLog.Add("kY = 0.5 * disp_y / (b_cel * b_cel) * deltaT = {0}", ky);
            return ky;
        }


        /// <summary>
        /// Initializeerd de plug met cellen met de opgegeven data
        /// </summary>
        /// <param name="lengthCell"></param>
        /// <param name="breadthCell"></param>
        /// <param name="depthCell"></param>
        /// <param name="kX"></param>
        /// <param name="kY"></param>
        private void InitializeCellsInPlug(double lengthCell, double breadthCell, double depthCell, double kX, double kY)
        {
            // The outer index is X (column) and the inner is Y, matching the plug[x][y] access
            // used everywhere else.
            for (int k = 0; k < nrCellsX; k++)
            {
                List<T2DCel> list = new List<T2DCel>();


                for (int i = 0; i < nrCellsY; i++)
                {
                    T2DCel cel = new T2DCel(lengthCell, breadthCell, depthCell, kX, kY);
                    list.Add(cel);
                }
                plug.Add(list);
            }
        }

        public void Free()
        {
            // After Free, plug is null, so any later call that touches plug, including Reken's
            // Count check, throws NullReferenceException.
            plug.Clear();
            plug = null;
        }


        public void Reken (
            DataModel.QMFT QMFTin, 
            double M, double T, double spillBZV, double ustroom, ref double Veffectmax, double bwater, ref string remarkText)
        {

            DataUtils.CalculationLog.Add("Starting method Reken");
            // An empty grid ends the run without assigning Veffectmax, so the caller's value
            // stays.
            if (plug.Count == 0)
            {
                DataUtils.CalculationLog.Add("End method Reken. No cells in the plug.");
                return;
            }


            // Floating or sinking substances with T above 500 skip the simulation and get the
            // theoretical maximum volume.
            if (QMFTin.Stof.oploskenmerk == DataModel.TOplosKenmerk.okDrijver || QMFTin.Stof.oploskenmerk == DataModel.TOplosKenmerk.okZinker)
            {
                if (T > 500) // alleen maximale waarden
                {
                    Veffectmax = SetMaximumEffectToVolumeFor20(ref remarkText);

                    return;
                }
            }


            // An F of at most 1e-7 also returns the theoretical maximum without simulating.
            if (QMFTin.F <= .0000001)
            {
                Veffectmax = SetMaximumEffectToVolumeFor20(ref remarkText);

                return;
            }




            // Resets this run's counters; t1, t2 and the breadth maxima are not reset here.
            timeInSimulation = 0;
            maximumNumberOfCellsContaminated = 0;
            nrCellsContaminated = 0;

            nrAfterDecreasingCelYes = 0;

            // Example: M 100, BZV 2, T 3000 and deltaT 300 give 200 / 10 = 20 per step.
            dMlozdt = BzvSpillPerInterval(M, T, spillBZV, deltaT);

            int index_t = 0;
            int celno = 0;

            bool t1finished=false;
            bool t2VCfinished = false;

            DataUtils.CalculationLog.LogMethodName(string.Format(">>>> method Reken: introduce BZV")) ;


            /// Introduceer bzv totdat proces start
            IntroduceBZVInPlug(T, ref index_t, ref nrCellsContaminated, ref celno);

            // nrCellsContaminated was passed by ref and now holds the last injection step's count.
            // If that count is 0, the spreading loop below does not run.
            maximumNumberOfCellsContaminated = Math.Max(nrCellsContaminated, maximumNumberOfCellsContaminated);

            int itelForReport = 0;
            // Progress target set ten steps ahead. It moves ten more steps each time it is
            // reached, so percentageDone stays below 100; at step 10 the target becomes 20, which
            // gives 50 percent.
            int actualTime = (int)(10 * deltaT);
            int percentageDone=-1;


            // Runs until a step finds no inner cell below Bzv_conc_O2_lc50; no step or time limit
            // is applied here.
            while (nrCellsContaminated > 0)             /// End condition       
            {
                itelForReport++;

                /// First calculate new concentrations based on old concnetrations
                nrCellsContaminated = celno = 0;

                // Reads the old slot and writes the new one for every scanned inner cell, counting
                // contaminated cells into nrCellsContaminated.
                CalculateConcentration(index_t, timeInSimulation, kX, kY, ref nrCellsContaminated, ref celno, deltaT);

                // breadthPercentageAffected only grows, so this fires on steps where the
                // contaminated width reached a new maximum, moving t1 to that time.
                if (breadthPercentageAffected > maximumBreadthPercentageAffected)
                {
                    t1 = timeInSimulation;
                    t1finished = true;

                    maximumBreadthPercentageAffected = breadthPercentageAffected;
                }

                maximumNumberOfCellsContaminated = Math.Max(nrCellsContaminated, maximumNumberOfCellsContaminated);
                // Counts steps below the peak count since the last step at the peak; it is not
                // reset when the count rises again but stays under the peak. Example: a peak at
                // step 40 followed by lower counts sets t2 at step 61, once 21 steps exceed the
                // limit of 20, provided t1 was set.
                if (nrCellsContaminated < maximumNumberOfCellsContaminated)
                {
                    nrAfterDecreasingCelYes++;
                    if (t1finished && !t2VCfinished && nrAfterDecreasingCelYes > maximumNumberOfStepsAfterDecreasingCellYes)
                    {
                        t2 = timeInSimulation;
                        t2VCfinished = true;
                    }
                }
                else
                {
                    nrAfterDecreasingCelYes = 0;    /// Reset to zero in case of increase
                }



                ///find border cells and update
                UpdateBorderCell(newIndex);

                // The edges were refreshed in the new slot first, so after the swap the next step
                // reads complete old values.
                Nieuw2oud(ref oldIndex, ref newIndex);

                timeInSimulation += deltaT;

                if (timeInSimulation >= actualTime)
                {	/// update calulation time
                    actualTime += (int)(10 * deltaT);
                }
                

                percentageDone = (int)(timeInSimulation / actualTime * 100);

                // Reports progress only on every tenth iteration.
                if (itelForReport % 10 == 0)
                {
                     Calculation.Worker.ReportProgress(-1, new CustomProgress(Calculation.GetNodeNameById(QMFTin.riskUnitID) + 
                         ", TZV\n" + DataUtils.ScenarioHelper.GetScenarioByNumber(int.Parse(QMFTin.scenarioID)) + 
                         "\n" + QMFTin.Stof.Naam + "\n t = " + timeInSimulation.ToString() + "\nIn iteration step: " + itelForReport.ToString() + "\n(might take some time...)", percentageDone));

                }
 
                index_t++;

            }



            // t3 marks the end of the run. If the count never stayed low long enough, t2 falls
            // back to it and the closing segment becomes zero.
            t3 = timeInSimulation;


            if (t2 < 0)
            {
                t2 = timeInSimulation;
            }


            DataUtils.CalculationLog.Add("Breadth percantage effected after correction = {0}", breadthPercentageAffected);
             

            // typecascade is 0 after construction, so this branch computes the volume.
            if (typecascade == 0 || typecascade == 1)
            {
                // Trapezoid over time: the affected cross-section times the flow speed, counted at
                // half during the rise t0..t1 and the fall t2..t3 and in full in between. Example:
                // fraction 0.5, width 20, depth 2 and speed 0.5 give 10 per second; t1 600, t2
                // 1800 and t3 3000 give 3000 + 12000 + 6000 = 21000.
                double initialVolume = 0.5 * breadthPercentageAffected * breadthWater * depthWater * (t1 - t0) * speedFlow;
                double middleVolume = breadthPercentageAffected * breadthWater * depthWater * (t2 - t1) * speedFlow;
                double endVolume = 0.5 * breadthPercentageAffected * breadthWater * depthWater * (t3 - t2) * speedFlow;

                Veffectmax = initialVolume + middleVolume + endVolume;
                DataUtils.CalculationLog.LogMethodName(string.Format("Rivieren, kanalen, sloten:  = " + Veffectmax.ToString()));
                DataUtils.CalculationLog.LogMethodName(string.Format("Rivieren, kanalen, sloten: Theoretical maximum Volume based upn 5.5 mg/l O2 consumption = " + initialContaminatedVolume_5_0.ToString()));

                // Without flow every term is 0, so the peak cell count times the cell volume is
                // used instead.
                if (Veffectmax == 0 && maximumNumberOfCellsContaminated > 0)
                {
                    DataUtils.CalculationLog.LogMethodName(string.Format("Rivieren, kanalen, sloten: Volume movement equals to 0, contaminated volume determined by number of contaminated cells"));
                    Veffectmax = maximumNumberOfCellsContaminated * volumeCell;
                }

                // The result never exceeds the volume computed with conc_O2_20_0.
                if (Veffectmax > initialContaminatedVolume_20_0)
                {
                    Veffectmax = initialContaminatedVolume_20_0;
                    DataUtils.CalculationLog.LogMethodName(string.Format("Rivieren, kanalen, sloten: effect maximised on theoretical maximum  volume"));
                }

                DataUtils.CalculationLog.LogMethodName(string.Format("Rivieren, kanalen, sloten: Resulting contaminated volume = " + Veffectmax.ToString()));
            }
            else
            {
                /// Meer gehele gebied meetellen. 
                Veffectmax = Math.PI/2 * Math.Pow(maximumNumberOfCellsContaminated * lengthCell ,2);
                DataUtils.CalculationLog.LogMethodName(string.Format("Meren: Resulting contaminated volume = " + Veffectmax.ToString() )) ; 
            }     


            // Appends the theoretical maximum and the result as a percentage of it, each with one
            // decimal, ending with a bar; e.g. 500 against 1000 adds "(50.0%)|".
            remarkText = remarkText + "VeffectTheoretischMax 20.0 mg/l = " + String.Format("{0:0.0}", initialContaminatedVolume_20_0) + " ";
            remarkText = remarkText + "(" + String.Format("{0:0.0}", Veffectmax / initialContaminatedVolume_20_0 * 100) +  "%)|";
        }


        private double SetMaximumEffectToVolumeFor20(ref string remarkText)
        {
            // Returns the cap itself, so the remark shows 100.0% whenever the cap is nonzero.
            double result = initialContaminatedVolume_20_0;

            DataUtils.CalculationLog.LogMethodName(string.Format("Rivieren, kanalen, sloten: effect maximised on theoretical maximum  volume"));
            
            remarkText = remarkText + "VeffectTheoretischMax 20.0 mg/l = " + String.Format("{0:0.0}", initialContaminatedVolume_20_0) + " ";
            remarkText = remarkText + "(" + String.Format("{0:0.0}", result / initialContaminatedVolume_20_0 * 100) + "%)|";

            return result;

        }

        private void IntroduceBZVInPlug(double T, ref int index_t, ref int celYes, ref int celno)
        {
            double localDeltaT = deltaT;
            // Injection starts one third of the way into the grid: 102 columns give round(101 / 3)
            // = 34.
            int startIndex = Convert.ToInt32(Math.Round((nrCellsX-1)/ 3.0));

            // One step per column. The loop stops at the grid end or once time passes T, so T 3000
            // with deltaT 300 injects at times 0 to 3000 (11 steps) if the grid is long enough.
            while (startIndex < plug.Count && timeInSimulation <= Math.Max(T, 0))
            {
                List<T2DCel> cellsAtPosition = plug[startIndex];
                // The load goes into inner row 1 and edge row 0 of this column; the edge cell is
                // the one checked below.
                cellsAtPosition[1].Input_bzv(localDeltaT, dMlozdt, volumeCell, oldIndex, newIndex);

                T2DCel cellCenter = cellsAtPosition[0];
                cellCenter.Input_bzv(localDeltaT, dMlozdt, volumeCell, oldIndex, newIndex);

                /// Update cells with new value when not iterating
                nrCellsContaminated = celno = 0;
                // Spreads the whole grid once per injection step, using the same scheme as the
                // main loop.
                CalculateConcentration(index_t, timeInSimulation, kX, kY, ref nrCellsContaminated, ref celno, localDeltaT);

                timeInSimulation += localDeltaT;

                        // celYes aliases nrCellsContaminated, so a contaminated row-0 cell adds
                        // one to the count CalculateConcentration just produced, which skips edge
                        // rows.
                        if (cellCenter.GetO2ConcAt(newIndex) < Bzv_conc_O2_lc50)
                        {
                               celYes++;
                        }
                        else
                        {
                            celno++;
                        }
                        maximumNumberOfCellsContaminated = Math.Max(nrCellsContaminated, maximumNumberOfCellsContaminated);

                        // Swaps before moving on so the next step reads what this one wrote; the
                        // injection column then advances one place along X.
                        Nieuw2oud(ref oldIndex, ref newIndex);

                        startIndex++;
                        index_t++;



                // Share of the spill duration simulated so far; it can pass 100 on the last step,
                // e.g. 3300 / 3000 gives 110.
                int percentageDone = (int)(timeInSimulation / T * 100);
                    Calculation.Worker.ReportProgress(-1, new CustomProgress("Introducing spill TZV.\n\n spill duration = " + T.ToString() +
                    "\n time in simulation = " + timeInSimulation.ToString(),percentageDone));

            }
        }
                    

                /// <summary>
                /// Explicit step over the inner cells. For each cell, BZV and then O2 are computed
                /// from its four neighbours, and cells whose new O2 is below Bzv_conc_O2_lc50 are
                /// counted.
                /// </summary>
                public void CalculateConcentration(int index_t, double t, double kXaxis, double kYaxis, ref int celYes, ref int celno, double localDeltaT)
        {


            // j limits the scanned rows to those below j + 3 and below the last inner row. It
            // starts at 5 each call and rises to the highest contaminated row, so with 10 rows the
            // scan covers rows 1 to 7 until row 7 is hit, then rows 1 to 8.
            int j = 5;


            // Columns 0 and nrCellsX - 1 are edges and are set only by UpdateBorderCell.
            for (int itel_x = 1; itel_x < nrCellsX - 1; itel_x++)
            {
                var xCellM = plug.ElementAt(itel_x - 1);
                var xCellOK = plug.ElementAt(itel_x);
                var xCellP1 = plug.ElementAt(itel_x + 1);
                /// j adjusts the performance when the plug is moving so iteration can start at that index and +3
                for (int itel_y = 1; itel_y < Math.Min(nrCellsY - 1, j + 3); itel_y++)
                {
                    var cellXM = xCellM.ElementAt(itel_y);
                    var cellYM = xCellOK.ElementAt(itel_y - 1);

                    var cell = xCellOK.ElementAt(itel_y);

                    var cellXP = xCellP1.ElementAt(itel_y);
                    var cellYP = xCellOK.ElementAt(itel_y + 1);


                    // Both updates take neighbour values from the old slot, so cells already
                    // updated in this pass do not affect later ones.
                    CalculateNewBZVForCurrentCell(cellXM, cellYM, cell, cellXP, cellYP,  localDeltaT);

						 CalculateNewO2ForCurrentCell(cellXM, cellYM, cell, cellXP, cellYP, localDeltaT, t);


						if (cell.GetO2ConcAt(newIndex) <Bzv_conc_O2_lc50)
                        {
                            celYes++;
                            if (itel_y > j)
                            {
                                j = itel_y;
                            }

                            // Fraction of the inner width reached, counted from row 1: with 12
                            // rows (10 inner), a hit in row 5 gives 0.5.
                            double breadthPercentageInCurrentCalculationStep = Convert.ToDouble((float)itel_y / ((float)nrCellsY - 2d));

                            // A new widest row moves t1 to the current time.
                            if (breadthPercentageInCurrentCalculationStep > breadthPercentageAffected)
                            {
                                t1 = timeInSimulation;
                            }

                            breadthPercentageAffected = Math.Max(breadthPercentageAffected,breadthPercentageInCurrentCalculationStep);
                        }
                        else
                        {
                            celno++;
                        }
                    }
            }
        }


        private void CalculateNewO2ForCurrentCell( T2DCel previousXCell, T2DCel previousYCell, T2DCel currentCell, T2DCel nextXCell, T2DCel nextYCell,
            double localDeltaT, double timeInSimulation)
        {
            // The new value is the old one plus four neighbour exchanges from the old slot, minus
            // BZV decay, plus reaeration.
            double currentO2Conc = currentCell.GetO2ConcAt(oldIndex) ;
            double dispX_l = CalcDispersion(previousXCell.GetO2ConcAt(oldIndex), currentO2Conc, kX);
            double dispX_r = CalcDispersion(nextXCell.GetO2ConcAt(oldIndex), currentO2Conc, kX);
            double dispY_l = CalcDispersion(previousYCell.GetO2ConcAt(oldIndex), currentO2Conc, kX);
            double dispY_r = CalcDispersion(nextYCell.GetO2ConcAt(oldIndex), currentO2Conc, kX);
            double verval_bzv = currentCell.Afbraak_bzv(localDeltaT, oldIndex, newIndex);

            double toevoeg_reaer = currentCell.Reaeratie(reaeration_constantPerSecond, timeInSimulation, localDeltaT, oldIndex, newIndex);

            double O2Conc = currentO2Conc + dispX_l + dispX_r + dispY_l + dispY_r - verval_bzv + toevoeg_reaer;

            // Keeps O2 between min_conc_o2 and Bzv_conc_O2_verz: 0.0005 becomes 0.001 and 0.012
            // becomes 0.009.
            O2Conc = Math.Min(Math.Max(O2Conc, min_conc_o2), Bzv_conc_O2_verz);

            currentCell.SetO2ConcAt(newIndex, O2Conc);


            return;
        }



        private void CalculateNewBZVForCurrentCell(T2DCel previousXCell, T2DCel previousYCell,T2DCel currentCell, T2DCel nextXCell, T2DCel nextYCell,  double localDeltaT)
        {

            double currentBzvConc = currentCell.GetBzvConcAt(oldIndex);
            double verval_bzv = currentCell.Afbraak_bzv(localDeltaT, oldIndex, newIndex);

            // Decay is taken off first, so each gradient compares the cell's reduced value with
            // the neighbours' old values.
            currentBzvConc -= verval_bzv;

            double dispX_l = CalcDispersion(previousXCell.GetBzvConcAt(oldIndex), currentBzvConc, kX);

            double dispX_r = CalcDispersion(nextXCell.GetBzvConcAt(oldIndex), currentBzvConc, kX);


            double dispY_l = CalcDispersion(previousYCell.GetBzvConcAt(oldIndex), currentBzvConc, kY);

            double dispY_r = CalcDispersion(nextYCell.GetBzvConcAt(oldIndex), currentBzvConc, kY);

            double BZV = currentBzvConc + dispX_l + dispX_r + dispY_l + dispY_r;

            // Negative results from decay and outflow are cut to 0.
            BZV = Math.Max(BZV, 0);

            currentCell.SetBzvConcAt(newIndex, BZV);


            return;
        }


        /// <summary>
        /// The exchange toward toCellVal is the difference times dn, limited to a tenth of the
        /// difference. Example: 0.02 and 0.01 with dn 0.05 give 0.0005, while dn 15 hits the limit
        /// and gives 0.001.
        /// </summary>
        private static double CalcDispersion(double fromCellVal, double toCellVal, double dn)
        {

            double disp = fromCellVal - toCellVal;
            double dispDelta = disp * dn;

            if (Math.Abs(dispDelta) > Math.Abs(disp)/10)
            {
                dispDelta = disp / 10;
            }


            return dispDelta;
        }

		
        /// <summary>
        /// Copies the concentrations of the neighbouring calculation cells into the edge cells.
        /// </summary>
        /// <param name="idx"></param>

        
        private void UpdateBorderCell(byte idx)	/// Actiual timemoment 
        {
            // Uses the height of column 0, so all columns must have the same count, which
            // InitializeCellsInPlug ensures.
            int lastSideCellIndex = plug[0].Count - 1;
            int lastCalcCellIndex = plug[0].Count - 2;

            // In inner columns, the edge rows copy the first and last inner rows, which gives zero
            // gradient at the sides.
            for (int itel = 1; itel < plug.Count - 1; itel++)
            {
                List<T2DCel> aktuelelijst = plug[itel];

                aktuelelijst[0].SetBzvConcAt(idx, aktuelelijst[1].GetBzvConcAt(idx));
                aktuelelijst[0].SetO2ConcAt(idx, aktuelelijst[1].GetO2ConcAt(idx));

                aktuelelijst[lastSideCellIndex].SetBzvConcAt(idx, aktuelelijst[lastCalcCellIndex].GetBzvConcAt(idx));
                aktuelelijst[lastSideCellIndex].SetO2ConcAt(idx, aktuelelijst[lastCalcCellIndex].GetO2ConcAt(idx));
            }


            List<T2DCel> firstList = plug[0];
            List<T2DCel> secondList = plug[1];
            List<T2DCel> lastList = plug[plug.Count - 1];
            List<T2DCel> secondToLastList = plug[plug.Count - 2];

            // The first and last columns copy the second and second-to-last columns for inner rows
            // only; the four corner cells are left unchanged.
            for (int itel = 1; itel < firstList.Count - 1; itel++)
            {
                firstList[itel].SetBzvConcAt(idx, secondList[itel].GetBzvConcAt(idx));
                firstList[itel].SetO2ConcAt(idx, secondList[itel].GetO2ConcAt(idx));

                lastList[itel].SetBzvConcAt(idx, secondToLastList[itel].GetBzvConcAt(idx));
                lastList[itel].SetO2ConcAt(idx, secondToLastList[itel].GetO2ConcAt(idx));
            }
        }


        private void Nieuw2oud(ref byte oud, ref byte nieuw)
        {
            // Only the roles change and no values are copied: old 0 and new 1 become old 1 and new
            // 0.
            oud = nieuw;
            nieuw = Convert.ToByte(1 - oud);
        }



        /// 
        /// <summary>
        /// Determines whether the iteration is finished based on the nr of cells contaminated, time and if 20 percent is also exceeded.
        /// </summary>     
        public bool RekenEndCondition(int stepInIteration, double Tspill)
        {
            // True when time reaches the limit, when no cell was ever contaminated and the step
            // number is above 40, or when the count has stayed below its peak for more than 20
            // steps.
            int maxNumberOfCellsContaminated = 40;
            int maxTime = Constant.endOfTZVSimulationInSeconds;

            // Spills longer than seven days get five times the simulation limit.
            if (Tspill > 7 * Constant.secondsperday)
            {
                maxTime = 5 * maxTime;
            }
            else
            {
                maxTime = Constant.endOfTZVSimulationInSeconds;
            }

            return (timeInSimulation >= maxTime || (maximumNumberOfCellsContaminated == 0 && stepInIteration > maxNumberOfCellsContaminated)
                || (nrAfterDecreasingCelYes > maximumNumberOfStepsAfterDecreasingCellYes));
        }

        /// <summary>
        /// Bereken de hoeveelheid BZV di moet worden toegevoegd bij elk rekenstap van 5 minuten
        /// </summary>
        /// <param name="M"></param>
        /// <param name="T"></param>
        /// <param name="spillBZV"></param>
        /// <param name="theDeltaT"></param>
        /// <returns></returns>
        public double BzvSpillPerInterval(double M, double T, double spillBZV, double theDeltaT)
        {
            // The total M * spillBZV is split evenly over T / theDeltaT steps, never fewer than
            // one, so a T below the step puts everything in one step.
            double BZV = (M * spillBZV);

            double S = Math.Max(T / theDeltaT, 1);

            double result = BZV / S;

            return result;
        }


        public void DisplayNewBZV(List<List<T2DCel>> list)
        {
            foreach (var lijstCel in list)
            {
                // Prints one line per column, with the values across the water separated by
                // spaces, to both the console and the log.
                string result = string.Join(" ", lijstCel.ConvertAll(v => v.GetFormatedBzvAt(newIndex)).ToArray());
                Console.WriteLine(result);
                DataUtils.CalculationLog.Add(result);
            }

        }
        public void DisplayNewO2(List<List<T2DCel>> list)
        {
            foreach (var lijstCel in list)
            {
                string result = string.Join(" ", lijstCel.ConvertAll(v => v.GetFormatedO2At(newIndex)).ToArray());
                Console.WriteLine(result);
                DataUtils.CalculationLog.Add(result);
            }

        }

        public void DisplayOldBZV(List<List<T2DCel>> list)
        {
            foreach (var lijstCel in list)
            {
                // Same layout from the old slot, which after Nieuw2oud holds the latest completed
                // step.
                string result = string.Join(" ", lijstCel.ConvertAll(v => v.GetFormatedBzvAt(oldIndex)).ToArray());
                Console.WriteLine(result);
                DataUtils.CalculationLog.Add(result);

            }

        }
        public void DisplayOldO2(List<List<T2DCel>> list)
        {
            foreach (var lijstCel in list)
            {
                string result = string.Join(" ", lijstCel.ConvertAll(v => v.GetFormatedO2At(oldIndex)).ToArray());
                Console.WriteLine(result);
                DataUtils.CalculationLog.Add(result);

            }

        }

		private double BerekenTijdstap_1r(double disp_r, double dr_cel)
        {
            // Step 0.4 * dr² / (disp * π), capped at maximumTimeInterval. Example: dr 10 and disp
            // 1 give 40 / π ≈ 12.7 s.
            return Math.Min(0.4 * dr_cel * dr_cel / (disp_r * Math.PI), maximumTimeInterval);
        }

        private  void BerekenVcel_1r(double d, double mbzv)
        {
            ///Eerst wordt een schatting gemaakt van de Vcel;
            double totalBZVdrained = mbzv / Bzv_conc_O2;

            // Radius of a half-disc of depth d holding mbzv / Bzv_conc_O2, divided by 50 and
            // raised to at least mincelribbe. Example: mbzv 7 and d 2 give 1000 / π ≈ 318, root ≈
            // 17.8, / 50 ≈ 0.36, so mincelribbe is used. It writes the shared lengthCell and
            // volumeCell.
            lengthCell = Math.Max(Math.Sqrt(totalBZVdrained / (Math.PI / 2 * d)) / 50, mincelribbe);

            // Half-disc volume π/2 * l² * d.
            volumeCell = Math.PI / 2 * lengthCell * lengthCell * d;

            DataUtils.CalculationLog.Add("1R Volume cel meren, eerste schatting: {0}", volumeCell);
        }



        public double CalculateDeltaT_2D(double disp_x, double l_cel)
        {
            double TT;

            // Half of l² / disp, then held between 3600 and maximumTimeInterval. Example: l 100
            // and disp 1 give 5000, while l 10 gives 50, which is raised to 3600.
            TT = Math.Min(0.5 *( l_cel *l_cel) / disp_x,maximumTimeInterval) ;

            TT = Math.Max(3600, TT);
            return TT;
        }

		
        /// <summary>
        /// Not used yet. Might be used for updating the list on predecessor location
        /// </summary>
        public void InsertsuccesionNumbersInPlug()
        {
            // Overwrites the BZV values of both slots: the new slot gets the column index and the
            // old slot the row index, then every edge cell gets -99 in both, so any simulated BZV
            // is lost.
            List<T2DCel> lijst;
            for (int itel = 0; itel < plug.Count; itel++)
            {
                lijst = plug.ElementAt(itel);
                for (int itel2 = 0; itel2 < lijst.Count; itel2++)
                {
                    T2DCel cel = lijst.ElementAt(itel2);
                    cel.SetBzvConcAt(newIndex, itel);
                    cel.SetBzvConcAt(oldIndex, itel2);
                }
            }

            lijst = plug.ElementAt(0);
            for (int itel = 0; itel < lijst.Count; itel++)
            {
                T2DCel cel = lijst.ElementAt(itel);
                cel.SetBzvConcAt(newIndex, -99);
                cel.SetBzvConcAt(oldIndex, -99);
            }


            lijst = plug.ElementAt(plug.Count - 1);
            for (int itel = 0; itel < lijst.Count; itel++)
            {
                T2DCel cel = lijst.ElementAt(itel);
                cel.SetBzvConcAt(newIndex, -99);
                cel.SetBzvConcAt(oldIndex, -99);
            }

            for (int itel = 0; itel < plug.Count; itel++)

            {

                lijst = plug.ElementAt(itel);

                T2DCel cel = lijst.ElementAt(0);
                cel.SetBzvConcAt(newIndex, -99);
                cel.SetBzvConcAt(oldIndex, -99);


                cel = lijst.ElementAt(lijst.Count - 1);
                cel.SetBzvConcAt(newIndex, -99);
                cel.SetBzvConcAt(oldIndex, -99);
            }

        }

        public double BerekenKr( int icel, double disp_r, double dr_cel)
		
        {   /// Dispersie in de straal richting.
            // Shifts to a 1-based index: icel 0 gives the factor 2 / 1.5 ≈ 1.33, so disp 1, dr 10
            // and deltaT 300 give 0.01 * 1.33 * 300 = 4.
            icel++;

            return disp_r/ (dr_cel*dr_cel) * ((icel+1)/(0.5+icel)) *  deltaT;
        }




        /// <summary>
        /// Read once, when the type is first used, through Constant.GetConstant with the key
        /// mincelribbe and 5 as its second argument.
        /// </summary>
        private static int mincelribbe = Constant.GetConstant<int>("mincelribbe", 5);
    }
}
