using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using TorvoVo.Database;
using TorvoVo.nodes;
using TorvoVo.Resources;
using TorvoVo.subgraphing;
using TorvoVo.Utils;

namespace TorvoVo.DataModel
{
    /// <summary>
    /// Brings project files, substance files and unit data of older program versions to the
    /// current version (the "ReleaseNo" setting, which saving writes into a project file). For
    /// files made by this version nothing changes.
    /// </summary>
    public static class VersionUpgrade
    {
        /// <summary>
        /// The version that added the acid/base data of the substances.
        /// </summary>
        private const string AcidBaseVersion = "5.0.0.0";

        /// <summary>
        /// One v.e. (pollution unit) is 0.15 kg/d, as the unit switch of the RWZI design load uses.
        /// </summary>
        private const double KgPerDayPerVe = 0.15;

        /// <summary>
        /// The default aeration volume is 10% of the capacity in v.e., in m3.
        /// </summary>
        private const double BeluchtingsvolumePerVe = 0.1;

        /// <summary>
        /// The acid/base columns of Components and their types; a file without them gets them,
        /// with no acid/base choice (-1) for every substance.
        /// </summary>
        private static readonly KeyValuePair<string, string>[] AcidBaseColumns =
        {
            new KeyValuePair<string, string>("ZbFlag", "int NOT NULL DEFAULT -1"),
            new KeyValuePair<string, string>("ZbNumber", "float"),
            new KeyValuePair<string, string>("ZbConcentration", "float"),
            new KeyValuePair<string, string>("ZbChgIC50", "float"),
            new KeyValuePair<string, string>("ZbChgEC50", "float"),
        };

        private static string CurrentVersion
        {
            get { return AppConfigHelper.GetValue("ReleaseNo"); }
        }

        /// <summary>
        /// Compares two dotted version numbers part by part; a missing or non-numeric part counts
        /// as 0. Negative when first is older, 0 when equal, positive when newer.
        /// </summary>
        public static int VersionComparison(string first, string second)
        {
            int[] a = VersionParts(first);
            int[] b = VersionParts(second);
            for (int i = 0; i < Math.Max(a.Length, b.Length); i++)
            {
                int x = i < a.Length ? a[i] : 0;
                int y = i < b.Length ? b[i] : 0;
                if (x != y)
                {
                    return x.CompareTo(y);
                }
            }
            return 0;
        }

        /// <summary>
        /// Checks a project or substance file before it is read. A file of a newer version is
        /// refused with a message; an older one gets the columns it lacks.
        /// </summary>
        public static bool CheckDbUpdate(string connectionString, ProteusEntities entities)
        {
            string versionNo = SqlCeHelper.GetProjectVersionNo(entities);
            if (VersionComparison(versionNo, CurrentVersion) > 0)
            {
                CommonDialogs.ShowErrorDialog(GeneralForm.MSG_CompatibilityIssue);
                return false;
            }

            DataTable components = SqlCeHelper.ExecuteDataTable(connectionString, "SELECT * FROM Components");
            foreach (var column in AcidBaseColumns)
            {
                if (!components.Columns.Contains(column.Key))
                {
                    SqlCeHelper.ExecuteNonQuery(string.Format("ALTER TABLE Components ADD {0} {1}", column.Key, column.Value), connectionString);
                }
            }
            return true;
        }

        /// <summary>
        /// For a substance file from before the acid/base data: the names of the substances that
        /// still need an acid/base choice. Empty for a current file.
        /// </summary>
        public static List<string> HandleDatabaseForImportComponents(string versionNo, string connectionString)
        {
            if (VersionComparison(versionNo, AcidBaseVersion) >= 0)
            {
                return new List<string>();
            }
            return SqlCeHelper.ExecuteDataTable(connectionString, "SELECT Name, ZbFlag FROM Components").Rows.Cast<DataRow>()
                .Where(r => r["ZbFlag"] == DBNull.Value || Convert.ToInt32(r["ZbFlag"]) < 0)
                .Select(r => r["Name"].ToString())
                .ToList();
        }

        /// <summary>
        /// The messages for a project file from before the acid/base data: a warning followed by
        /// the substances that still need an acid/base choice. Empty for a current file.
        /// </summary>
        public static List<string> HandleDatabaseCompatibilty(string versionNo, string connectionString)
        {
            List<string> messages = HandleDatabaseForImportComponents(versionNo, connectionString);
            if (messages.Count > 0)
            {
                messages.Insert(0, Resources.MainForm.Warning_Acids_Bases);
            }
            return messages;
        }

        /// <summary>
        /// Brings the unit data of an older project to the current version. Nothing is reported.
        /// </summary>
        public static List<string> HandleVersionCompatibilty(string versionNo, GraphView gView, string connectionString)
        {
            if (VersionComparison(versionNo, CurrentVersion) < 0)
            {
                RWZIDataUpgrade(Calculation.GetUnitsNotIncludeSubNodes(gView.Document));
            }
            return new List<string>();
        }

        /// <summary>
        /// Gives RWZI units saved without aeration volume the default one, and converts the units
        /// of the oldest format (one right port, BZV instead of TZV).
        /// </summary>
        public static void RWZIDataUpgrade(List<APUNode> nodes)
        {
            foreach (RWZINode node in nodes.OfType<RWZINode>())
            {
                RWZIData data = node.data as RWZIData;
                if (data == null)
                {
                    continue;
                }
                if (data.Beluchtingsvolume == null)
                {
                    data.Beluchtingsvolume = data.CreateBeluchtingsVolumeInstance();
                }
                if (data.EigenWaarde == null)
                {
                    data.EigenWaarde = data.CreateEigenWaardeInstance();
                }
                node.ConvertToNewVersion();
            }
        }

        /// <summary>
        /// The default aeration volume in m3 for an RWZI design load: 10% of the capacity in v.e.,
        /// e.g. 2600 kg/d is 17333 v.e. and 1733.3 m3. Written in the current culture, like the
        /// other property values; NoData when the load is no number.
        /// </summary>
        public static string ConvertOntwerpbelastingValueToVe(PropertyDataStruct ontwerpbelasting)
        {
            double value;
            if (!double.TryParse(ontwerpbelasting.propertyValue, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                return strings.NoData;
            }
            string unit = ontwerpbelasting.propertyUnit;
            double capacityVe;
            if (unit == WeightUnitEnum.ve)
            {
                capacityVe = value;
            }
            else
            {
                double kgPerDay = unit == WeightUnitEnum.kg_d ? value : UnitHelper.ConvertUnit(value, unit, WeightUnitEnum.kg_d);
                capacityVe = kgPerDay / KgPerDayPerVe;
            }
            return (capacityVe * BeluchtingsvolumePerVe).ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The decimal separators ("." or ",") a number text holds, in the order they first
        /// appear: "1,5" gives ",", "1.000,5" gives ".,", and "15" gives "".
        /// </summary>
        public static string GetDecimalPoint(string value)
        {
            return new string((value ?? "").Where(c => c == '.' || c == ',').Distinct().ToArray());
        }

        private static int[] VersionParts(string version)
        {
            return (version ?? "").Split('.').Select(p =>
            {
                int n;
                return int.TryParse(p.Trim(), out n) ? n : 0;
            }).ToArray();
        }
    }
}
