using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TorvoVo.Database;
using TorvoVo.DataModel;

namespace TorvoVo.DataUtils
{
    /// <summary>
    /// Substance list helpers: the mixing rule for mixtures and the lookups the substance editors
    /// make on the project's Components table (DataProvider.ComponentsDt).
    /// </summary>
    public static class ManageComponentHelper
    {
        // The added water the substance registers use (Tstofregister): 1000 kg/m3, fully soluble,
        // toxicity values of 10000, no oxygen demand, vapour pressure 1, 18 g/mol.
        private const double WaterDichtheid = 1000;
        private const double WaterOplosbaarheid = 1000;
        private const double WaterToxiciteit = 10000;
        private const double WaterDampdruk = 1;
        private const double WaterMolmassa = 18;

        /// <summary>
        /// Mass fractions may add up to a little over 1 through rounding of the percentages.
        /// </summary>
        private const double FractionTolerance = 1e-6;

        /// <summary>
        /// The properties of a mixture of the given components with the given mass fractions. The
        /// fractions are shares of the whole mixture; what they leave up to 1 is water (so 60 kg
        /// of a substance with 40 kg of added water is passed as [0.6]). Components that are null
        /// or have no positive fraction take no part. Values are combined in standard units and
        /// returned in the unit of the first component that names one for that property, which
        /// the mixture names as its own.
        /// Rules: volumes add up (1/density = sum of w/density); toxicity values add up as
        /// toxic units (1/LC50 = sum of w/LC50, over the parts that have one); BZV and
        /// solubility are mass-weighted; the molar mass is the number average and the vapour
        /// pressure follows Raoult's law; the flash point is the most flammable class; the acid
        /// or base of the largest share gives the acid/base data, its concentration scaled by
        /// that share. Returns null when the fractions add up to nothing or to more than 1, or
        /// when the mixture has no finite positive volume (e.g. a part without density).
        /// </summary>
        public static Components CalculateMixture(Components[] components, double[] massFractions)
        {
            var parts = new List<KeyValuePair<Components, double>>();
            for (int i = 0; i < components.Length && i < massFractions.Length; i++)
            {
                if (components[i] != null && massFractions[i] > 0)
                {
                    parts.Add(new KeyValuePair<Components, double>(components[i], massFractions[i]));
                }
            }
            double total = parts.Sum(p => p.Value);
            if (!(total > 0) || total > 1 + FractionTolerance)
            {
                return null;
            }
            double water = Math.Max(0, 1 - total);
            double all = total + water;

            double? dichtheid = Harmonic(parts, water, all, c => c.Dichtheid, c => c.DichtheidGuiUnit, WaterDichtheid, false);
            if (!dichtheid.HasValue || double.IsInfinity(dichtheid.Value) || !(dichtheid.Value > 0))
            {
                return null;
            }

            var mixture = new Components();
            mixture.Name = string.Join(" + ", parts.Select(p => p.Key.Name));
            mixture.Dichtheid = dichtheid;
            mixture.LC50Vis = Harmonic(parts, water, all, c => c.LC50Vis, c => c.LC50VisGuiUnit, WaterToxiciteit, true);
            mixture.EC50Daphnia = Harmonic(parts, water, all, c => c.EC50Daphnia, c => c.EC50DaphniaGuiUnit, WaterToxiciteit, true);
            mixture.IC50Algae = Harmonic(parts, water, all, c => c.IC50Algae, c => c.IC50AlgaeGuiUnit, WaterToxiciteit, true);
            mixture.IC50Bacterie = Harmonic(parts, water, all, c => c.IC50Bacterie, c => c.IC50BacterieGuiUnit, WaterToxiciteit, true);
            mixture.MolecuulMassa = Harmonic(parts, water, all, c => c.MolecuulMassa, c => c.MolMassaGuiUnit, WaterMolmassa, true);
            mixture.BZV = Weighted(parts, 0, all, c => c.BZV, c => null);
            mixture.Oplosbaarheid = Weighted(parts, water * WaterOplosbaarheid, all, c => c.Oplosbaarheid, c => c.OplosbaarheidGuiUnit);
            mixture.DampDruk = VapourPressure(parts, water);
            mixture.BlootstellingsduurLC50Vis = ExposureOfMostToxicForFish(parts);
            mixture.Vlampunt = MostFlammable(parts);
            SetAcidBase(mixture, parts, all);
            mixture.DichtheidGuiUnit = FirstUnit(parts, c => c.DichtheidGuiUnit);
            mixture.LC50VisGuiUnit = FirstUnit(parts, c => c.LC50VisGuiUnit);
            mixture.EC50DaphniaGuiUnit = FirstUnit(parts, c => c.EC50DaphniaGuiUnit);
            mixture.IC50AlgaeGuiUnit = FirstUnit(parts, c => c.IC50AlgaeGuiUnit);
            mixture.IC50BacterieGuiUnit = FirstUnit(parts, c => c.IC50BacterieGuiUnit);
            mixture.MolMassaGuiUnit = FirstUnit(parts, c => c.MolMassaGuiUnit);
            mixture.OplosbaarheidGuiUnit = FirstUnit(parts, c => c.OplosbaarheidGuiUnit);
            mixture.DampDrukGuiUnit = FirstUnit(parts, c => c.DampDrukGuiUnit);
            mixture.ExposureLC50FishGuiUnit = FirstUnit(parts, c => c.ExposureLC50FishGuiUnit);
            return mixture;
        }

        /// <summary>
        /// The unit with the given name, or null when the list has none.
        /// </summary>
        public static MeasurementUnit GetMeasurementUnit(string unitName, List<MeasurementUnit> units)
        {
            return units.FirstOrDefault(u => u.Unit == unitName);
        }

        /// <summary>
        /// True when a row of the table (deleted rows aside) already has this name.
        /// </summary>
        public static bool CheckDuplicateName(string name, DataTable components)
        {
            return components.Rows.Cast<DataRow>()
                .Any(r => r.RowState != DataRowState.Deleted && string.Equals(r["Name"].ToString(), name, StringComparison.Ordinal));
        }

        /// <summary>
        /// The names of the project's valid substances and mixtures, in table order: those with a
        /// name, at least one toxicity value, all physical properties and valid acid/base data
        /// (the rule the substance list marks "Valide" by).
        /// </summary>
        public static List<string> GetAllValidComponentName()
        {
            return DataProvider.ComponentsDt.Rows.Cast<DataRow>()
                .Where(r => r.RowState != DataRowState.Deleted && IsValid(r))
                .Select(r => r["Name"].ToString())
                .ToList();
        }

        /// <summary>
        /// The project's substances and mixtures as entities, read from DataProvider.ComponentsDt.
        /// </summary>
        public static Components[] GetComponentListFromTable()
        {
            return DataProvider.ComponentsDt.Rows.Cast<DataRow>()
                .Where(r => r.RowState != DataRowState.Deleted)
                .Select(ToComponent)
                .ToArray();
        }

        /// <summary>
        /// The next free ComponentID: one above the highest in the table, deleted rows included so
        /// that an id is not handed out again before the deletion is saved.
        /// </summary>
        public static int GetMaxComponentId(DataTable components)
        {
            return MaxId(components, "ComponentID") + 1;
        }

        /// <summary>
        /// The next free MixtureID of the composition table.
        /// </summary>
        public static int GetMaxMixtureId(DataTable mixtureComponents)
        {
            return MaxId(mixtureComponents, "MixtureID") + 1;
        }

        /// <summary>
        /// A Components table row as entity. A missing acid/base choice becomes -1.
        /// </summary>
        internal static Components ToComponent(DataRow row)
        {
            return new Components
            {
                ComponentID = Convert.ToInt32(row["ComponentID"]),
                Name = Text(row, "Name"),
                Vlampunt = Text(row, "Vlampunt"),
                LC50Vis = Number(row, "LC50Vis"),
                EC50Daphnia = Number(row, "EC50Daphnia"),
                IC50Algae = Number(row, "IC50Algae"),
                IC50Bacterie = Number(row, "IC50Bacterie"),
                BlootstellingsduurLC50Vis = Number(row, "BlootstellingsduurLC50Vis"),
                BZV = Number(row, "BZV"),
                DampDruk = Number(row, "DampDruk"),
                Dichtheid = Number(row, "Dichtheid"),
                MolecuulMassa = Number(row, "MolecuulMassa"),
                Oplosbaarheid = Number(row, "Oplosbaarheid"),
                ZbFlag = row["ZbFlag"] == DBNull.Value ? PhConstant.ZB_FLAG_NONE : Convert.ToInt32(row["ZbFlag"]),
                ZbNumber = Number(row, "ZbNumber"),
                ZbConcentration = Number(row, "ZbConcentration"),
                ZbChgIC50 = Number(row, "ZbChgIC50"),
                ZbChgEC50 = Number(row, "ZbChgEC50"),
                LC50VisGuiUnit = Text(row, "LC50VisGuiUnit"),
                EC50DaphniaGuiUnit = Text(row, "EC50DaphniaGuiUnit"),
                IC50AlgaeGuiUnit = Text(row, "IC50AlgaeGuiUnit"),
                IC50BacterieGuiUnit = Text(row, "IC50BacterieGuiUnit"),
                ExposureLC50FishGuiUnit = Text(row, "ExposureLC50FishGuiUnit"),
                MolMassaGuiUnit = Text(row, "MolMassaGuiUnit"),
                DichtheidGuiUnit = Text(row, "DichtheidGuiUnit"),
                DampDrukGuiUnit = Text(row, "DampDrukGuiUnit"),
                OplosbaarheidGuiUnit = Text(row, "OplosbaarheidGuiUnit"),
            };
        }

        private static bool IsValid(DataRow row)
        {
            Func<string, bool> has = column => row[column] != DBNull.Value && row[column].ToString() != "";
            if (!has("Name"))
            {
                return false;
            }
            if (!has("LC50Vis") && !has("EC50Daphnia") && !has("IC50Algae") && !has("IC50Bacterie"))
            {
                return false;
            }
            if (!new[] { "BZV", "MolecuulMassa", "Dichtheid", "Oplosbaarheid", "DampDruk", "Vlampunt" }.All(has))
            {
                return false;
            }
            if (!has("ZbFlag"))
            {
                return false;
            }
            int flag = Convert.ToInt32(row["ZbFlag"]);
            return flag == 0 || (flag > 0 && new[] { "ZbNumber", "ZbConcentration", "ZbChgIC50", "ZbChgEC50" }.All(has));
        }

        private static int MaxId(DataTable table, string column)
        {
            int max = 0;
            foreach (DataRow row in table.Rows)
            {
                object id = row.RowState == DataRowState.Deleted ? row[column, DataRowVersion.Original] : row[column];
                if (id != DBNull.Value)
                {
                    max = Math.Max(max, Convert.ToInt32(id));
                }
            }
            return max;
        }

        private static double? Number(DataRow row, string column)
        {
            return row[column] == DBNull.Value ? (double?)null : Convert.ToDouble(row[column]);
        }

        private static string Text(DataRow row, string column)
        {
            return row[column] == DBNull.Value ? null : row[column].ToString();
        }

        private static double ToStandard(double value, string unit)
        {
            return string.IsNullOrEmpty(unit) ? value : UnitHelper.GetToStandardValue(value, unit);
        }

        private static double FromStandard(double value, string unit)
        {
            return string.IsNullOrEmpty(unit) ? value : UnitHelper.GetFromStandardValue(value, unit);
        }

        private static string FirstUnit(List<KeyValuePair<Components, double>> parts, Func<Components, string> unit)
        {
            return parts.Select(p => unit(p.Key)).FirstOrDefault(u => !string.IsNullOrEmpty(u));
        }

        /// <summary>
        /// all / (sum of w/value + water/waterValue) over the parts with a positive value. With
        /// onlyWithValues the result is null when no part has one; otherwise a part without a
        /// value makes the sum infinite.
        /// </summary>
        private static double? Harmonic(List<KeyValuePair<Components, double>> parts, double water, double all,
            Func<Components, double?> value, Func<Components, string> unit, double waterValue, bool onlyWithValues)
        {
            double sum = water / waterValue;
            bool any = false;
            foreach (var part in parts)
            {
                double? v = value(part.Key);
                if (v.HasValue && v.Value > 0)
                {
                    sum += part.Value / ToStandard(v.Value, unit(part.Key));
                    any = true;
                }
                else if (!onlyWithValues)
                {
                    return double.PositiveInfinity;
                }
            }
            if (onlyWithValues && !any)
            {
                return null;
            }
            return FromStandard(all / sum, FirstUnit(parts, unit));
        }

        /// <summary>
        /// (sum of w * value + waterPart) / all; a part without a value counts as 0. Null when no
        /// part has a value.
        /// </summary>
        private static double? Weighted(List<KeyValuePair<Components, double>> parts, double waterPart, double all,
            Func<Components, double?> value, Func<Components, string> unit)
        {
            if (!parts.Any(p => value(p.Key).HasValue))
            {
                return null;
            }
            double sum = waterPart + parts.Sum(p => p.Value * ToStandard(value(p.Key) ?? 0, unit(p.Key)));
            return FromStandard(sum / all, FirstUnit(parts, unit));
        }

        /// <summary>
        /// Raoult's law: the vapour pressures weighted by mole fraction (w / molar mass), over the
        /// parts with both values and the water.
        /// </summary>
        private static double? VapourPressure(List<KeyValuePair<Components, double>> parts, double water)
        {
            if (!parts.Any(p => p.Key.DampDruk.HasValue))
            {
                return null;
            }
            double moles = water / WaterMolmassa;
            double sum = moles * WaterDampdruk;
            foreach (var part in parts)
            {
                if (part.Key.DampDruk.HasValue && part.Key.MolecuulMassa.HasValue && part.Key.MolecuulMassa.Value > 0)
                {
                    double n = part.Value / ToStandard(part.Key.MolecuulMassa.Value, part.Key.MolMassaGuiUnit);
                    moles += n;
                    sum += n * ToStandard(part.Key.DampDruk.Value, part.Key.DampDrukGuiUnit);
                }
            }
            if (!(moles > 0))
            {
                return null;
            }
            return FromStandard(sum / moles, FirstUnit(parts, c => c.DampDrukGuiUnit));
        }

        /// <summary>
        /// The fish-test exposure time of the part that adds most to the fish toxicity.
        /// </summary>
        private static double? ExposureOfMostToxicForFish(List<KeyValuePair<Components, double>> parts)
        {
            var fishToxic = parts
                .Where(p => p.Key.LC50Vis.HasValue && p.Key.LC50Vis.Value > 0 && p.Key.BlootstellingsduurLC50Vis.HasValue)
                .OrderByDescending(p => p.Value / ToStandard(p.Key.LC50Vis.Value, p.Key.LC50VisGuiUnit))
                .FirstOrDefault();
            if (fishToxic.Key == null)
            {
                return null;
            }
            double exposure = ToStandard(fishToxic.Key.BlootstellingsduurLC50Vis.Value, fishToxic.Key.ExposureLC50FishGuiUnit);
            return FromStandard(exposure, FirstUnit(parts, c => c.ExposureLC50FishGuiUnit));
        }

        /// <summary>
        /// The lowest flash point class (K1 before K2 ...) of the parts; "Knietingevuld" comes
        /// first, as the fire scenarios also count it as flammable.
        /// </summary>
        private static string MostFlammable(List<KeyValuePair<Components, double>> parts)
        {
            TVlamPunt? lowest = null;
            foreach (var part in parts)
            {
                TVlamPunt klasse;
                if (Enum.TryParse(part.Key.Vlampunt, out klasse) && (!lowest.HasValue || klasse < lowest.Value))
                {
                    lowest = klasse;
                }
            }
            return lowest.HasValue ? lowest.Value.ToString() : parts.Select(p => p.Key.Vlampunt).FirstOrDefault(v => !string.IsNullOrEmpty(v));
        }

        /// <summary>
        /// A part without an acid/base choice (ZbFlag below 0) leaves the mixture without one. Else
        /// the acid or base with the largest share gives flag, number and pH changes, and its
        /// concentration times its share is the mixture's; without acid or base the flag is 0.
        /// </summary>
        private static void SetAcidBase(Components mixture, List<KeyValuePair<Components, double>> parts, double all)
        {
            if (parts.Any(p => p.Key.ZbFlag < 0))
            {
                mixture.ZbFlag = PhConstant.ZB_FLAG_NONE;
                return;
            }
            var acidBase = parts.Where(p => p.Key.ZbFlag > 0).OrderByDescending(p => p.Value).FirstOrDefault();
            if (acidBase.Key == null)
            {
                mixture.ZbFlag = PhConstant.ZB_FLAG_GVB;
                return;
            }
            mixture.ZbFlag = acidBase.Key.ZbFlag;
            mixture.ZbNumber = acidBase.Key.ZbNumber;
            mixture.ZbChgIC50 = acidBase.Key.ZbChgIC50;
            mixture.ZbChgEC50 = acidBase.Key.ZbChgEC50;
            mixture.ZbConcentration = acidBase.Key.ZbConcentration * acidBase.Value / all;
        }
    }
}
