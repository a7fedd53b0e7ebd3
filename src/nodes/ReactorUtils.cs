using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.subgraphing;

namespace TorvoVo.nodes
{
    /// <summary>
    /// Recipe steps shared by the batch and the continuous reactor.
    /// </summary>
    public static class ReactorUtils
    {
        /// <summary>
        /// Density of the water added to a recipe, as Tstofregister counts it (kg/m3).
        /// </summary>
        private const double WaterDichtheid = 1000.0;

        /// <summary>
        /// The substance table a recipe row points to with its StofNo, or null when there is none.
        /// </summary>
        public static DataTable GetStofTableByNo(string stofNo, List<KeyValuePair<string, DataTable>> stofRegisters)
        {
            return stofRegisters.Where(r => r.Key == stofNo).Select(r => r.Value).FirstOrDefault();
        }

        /// <summary>
        /// The time until the outflow of a batch reactor is stopped, by its supervision level
        /// (BPVC reaction times); 0 when the supervision is not filled in.
        /// </summary>
        public static double GetReageertijd(BatchReactorData data)
        {
            return GetReageertijd(data.Toezicht, Constant.BPVC.trmin, Constant.BPVC.trmed, Constant.BPVC.trgroot, Constant.BPVC.trmax);
        }

        /// <summary>
        /// The same for a continuous reactor, with the CPVC reaction times.
        /// </summary>
        public static double GetReageertijd(ContinuReactorData data)
        {
            return GetReageertijd(data.Toezicht, Constant.CPVC.trmin, Constant.CPVC.trmed, Constant.CPVC.trgroot, Constant.CPVC.trmax);
        }

        /// <summary>
        /// Checks that the substances of every recipe fit in the reactor at the recipe's permitted
        /// filling degree: the sum of mass / density may not exceed volume * vullingsgraad.
        /// Throws with the recipe named when one does not fit.
        /// </summary>
        public static void ValidateVolumeForAllRecipes(IReactorData data, List<KeyValuePair<string, DataTable>> stofRegisters)
        {
            DataTable recepten = data.ReceptenSubData;
            if (recepten == null || recepten.Rows.Count < 2)
            {
                return;
            }
            double reactorVolume = data.Volume.ToDouble();
            // Row 0 holds the units of the recipe columns; col04 is the filling degree.
            string[] receptUnits = recepten.Rows[0]["extraInfo"].ToString().Split(';');
            for (int i = 1; i < recepten.Rows.Count; i++)
            {
                DataRow recept = recepten.Rows[i];
                if (recept.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                double vullingsGraad = UnitHelper.GetToStandardValue(Convert.ToDouble(recept["col04"].ToString()), receptUnits[2]);
                double volume = GetStofVolume(GetStofTableByNo(recept["StofNo"].ToString(), stofRegisters));
                double maximum = reactorVolume * vullingsGraad;
                CalculationLog.Add("Recept {0}: volume stoffen = {1} m3; reactorvolume * vullingsgraad = {2} m3", recept["col01"], volume, maximum);
                if (volume > maximum)
                {
                    throw new InvalidOperationException(string.Format(
                        "Recept '{0}' van unit {1}: het volume van de stoffen ({2} m³) is groter dan reactorvolume * vergunde vullingsgraad ({3} m³).",
                        recept["col01"], data.naam.propertyValue, volume, maximum));
                }
            }
        }

        /// <summary>
        /// Adds water to the recipe until its content reaches the permitted filling degree of the
        /// reactor (volume * VullingsGraad); a recipe that already reaches it gets none.
        /// </summary>
        public static void AddWaterToReachVergundeVullingsgraad(TRecept recept, double reactorVolume)
        {
            double stofVolume = recept.sr.TotaalVolume - recept.sr.AddedWater / WaterDichtheid;
            double missing = reactorVolume * recept.VullingsGraad - stofVolume;
            recept.sr.AddedWater = missing > 0 ? missing * WaterDichtheid : 0;
            CalculationLog.Add("Recept {0}: volume stoffen = {1} m3; toegevoegd water = {2} kg", recept.Naam, stofVolume, recept.sr.AddedWater);
        }

        private static double GetReageertijd(PropertyDataStruct toezicht, double trmin, double trmed, double trgroot, double trmax)
        {
            switch (EnumHelper.Parse<TToezicht>(toezicht.propertyStandardValue, TToezicht.tzNietINgevuld))
            {
                case TToezicht.toezicht_backup:
                    return trmin;
                case TToezicht.Gegarandeerd:
                    return trmed;
                case TToezicht.Beperkt:
                    return trgroot;
                case TToezicht.GeenToezicht:
                    return trmax;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Sum of mass / density over the substance rows of a recipe table (row 0 holds the
        /// units, col02 the mass); the densities come from the project's substances.
        /// </summary>
        private static double GetStofVolume(DataTable stoffen)
        {
            if (stoffen == null || stoffen.Rows.Count < 2)
            {
                return 0;
            }
            string[] units = stoffen.Rows[0]["extraInfo"].ToString().Split(';');
            double volume = 0;
            for (int i = 1; i < stoffen.Rows.Count; i++)
            {
                DataRow row = stoffen.Rows[i];
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                var stof = new TStofstRoomData { stof = new TStof() };
                stof.Opslag = UnitHelper.GetToStandardValue(Convert.ToDouble(row["col02"].ToString()), units[0]);
                var component = ComponentUtil.GetComponent(row["col01"].ToString());
                if (component != null)
                {
                    APUData.BindStofFromDB(stof.stof, component);
                    volume += stof.Volume();
                }
            }
            return volume;
        }
    }
}
