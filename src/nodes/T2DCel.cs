/*
 * Holds one cell with its size and two stored slots of BZV and oxygen concentration. For each time
 * step it computes how much BZV breaks down, the oxygen deficit after reaeration, and the
 * concentration a spill adds. Callers choose the slots through their old and new index arguments,
 * and Input_bzv is the one method here that writes from one slot into the other.
 */
using System;

namespace TorvoVo.nodes
{
    public class T2DCel
    {
        /// <summary>
        /// The starting oxygen concentration that both constructors put in both slots.
        /// </summary>
        public static double bzv_conc_O2 = 0.007;
        private double kXaxis;
        private double kYaxis;
        public double length;
        public double breadth;
        public double depth;
        private double volume;
        /// <summary>
        /// Each array has two slots, addressed by the old and new indices the callers pass.
        /// </summary>
        public double[] conc_bzv = new double[2] { 0, 0 };
        public double[] conc_O2 = new double[2] { 0, 0 };

        public T2DCel(double lengthCell, double breadthCell, double depthCell, double kX, double kY)
        {
            length = lengthCell;
            breadth = breadthCell;
            depth = depthCell;
            volume = lengthCell * breadthCell * depthCell;
            kXaxis = kX;
            kYaxis = kY;
            for (var i = 0; i <= 1; i++)
            {
                conc_bzv[i] = 0.0;
                conc_O2[i] = bzv_conc_O2;
            }
        }

        /// <summary>
        /// Leaves size and volume at zero, so the mass getters return 0 for cells made this way.
        /// </summary>
        public T2DCel(double kX, double kY)
        {
            kXaxis = kX;
            kYaxis = kY;
            for (ushort i = 0; i <= 1; i++)
            {
                conc_bzv[i] = 0.0;
                conc_O2[i] = bzv_conc_O2;
            }
        }

        /// <summary>
        /// Every accessor throws IndexOutOfRangeException for an index other than 0 or 1; mass
        /// values are concentration times volume.
        /// </summary>
        public double GetBzvConcAt(int idx) { return (conc_bzv[idx]); }
        public double SetBzvConcAt(int idx, double value) { return conc_bzv[idx] = value; }
        public double GetMassBzvAt(int idx) { return (conc_bzv[idx] * volume); }
        public double GetO2ConcAt(int idx) { return conc_O2[idx]; }
        public double SetO2ConcAt(int idx, double value) { return conc_O2[idx] = value; }
        public double GetMassO2At(int idx) { return (conc_O2[idx] * volume); }
        public double Volume { get { return volume; } }

        public string GetFormatedO2At(byte index) { return $"{GetMassO2At(index):F5}"; }
        public string GetFormatedBzvAt(byte index) { return $"{GetMassBzvAt(index):F5}"; }

        /// <summary>
        /// Returns the BZV concentration decrease for the step without changing state; nothing
        /// breaks down once oxygen in the old slot is at or below 0.001.
        /// </summary>
        public double Afbraak_bzv(double delta_time, ushort old, ushort nieuw)
        {
            double bzv_down, O2_aanwezig, O2_residu;
            const double o2_lower = 0.001;
            const double bzv_down_const = 0.25;

            if (conc_O2[old] > o2_lower)
            {
                // First-order decay at 0.25 per day; e.g. a one-day step removes 1 - e^-0.25,
                // about 22%, so a concentration of 0.01 drops by about 0.0022.
                bzv_down = conc_bzv[old] * (1.0 - Math.Exp(-bzv_down_const * (delta_time / DataModel.Constant.secondsperday)));

                O2_aanwezig = GetMassO2At(old);
                O2_residu = O2_aanwezig - o2_lower * volume;

                // If the oxygen above the 0.001 floor cannot cover the breakdown, the decrease is
                // limited to the oxygen concentration above that floor.
                if (bzv_down * volume > O2_residu)
                {
                    bzv_down = conc_O2[old] - o2_lower;
                }

                return Math.Max(bzv_down, 0.0);
            }
            return 0.0;
        }
        
        /// <summary>
        /// Zuurstoftekort ten opzichte van verzadiging na reaeratie over de tijdstap.
        /// </summary>
        /// <param name="reaeratie_const"></param>
        /// <param name="timeInSimulation"></param>
        /// <param name="deltaT"></param>
        /// <param name="oud"></param>
        /// <param name="nieuw"></param>
        /// <returns></returns>
        public double Reaeratie(double reaeratie_const, double timeInSimulation, double deltaT, ushort oud, ushort nieuw) 
        {
            const double o2_saturation = 0.009;
            var koud = conc_O2[oud];
            // The deficit from 0.009 shrinks exponentially with the rate times the step; e.g. with
            // oxygen at 0.007 and a product of 0, the result is 0.002.
            var tekort = (o2_saturation - koud) * Math.Exp(-1 * reaeratie_const * deltaT);
            return tekort;
        }

        public void Input_bzv(double tijdstap, double dM_Spill_dt, double Vcell, int oud, int nieuw)
        {
            // Adds the spilled mass rate divided by the cell volume to the old slot, then copies
            // the result into the new slot.
            conc_bzv[oud] = conc_bzv[oud] + dM_Spill_dt / Vcell;
            conc_bzv[nieuw] = conc_bzv[oud];
        }
    }
}
