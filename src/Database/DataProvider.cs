using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace TorvoVo.Database
{
    /// <summary>
    /// The database of the open project (ProteusEntities, FilePath) and what the program keeps of
    /// it in memory. The substance tables (ComponentsDt, MixtureDt) are the working copies that the
    /// substance editor changes and that saving a project writes back.
    /// </summary>
    public static class DataProvider
    {
        public static ProteusEntities ProteusEntities { get; set; }

        /// <summary>
        /// Full path of the open project's database file.
        /// </summary>
        public static string FilePath { get; set; }

        public static DataTable ComponentsDt { get; set; }

        public static DataTable MixtureDt { get; set; }

        public static Components[] Components { get; set; }

        /// <summary>
        /// Null until ReloadData has run.
        /// </summary>
        public static MeasurementUnit[] MeasurementUnits { get; private set; }

        public static List<LimitRange> LimitRanges { get; private set; }

        public static List<Questions> Questions { get; private set; }

        /// <summary>
        /// The Components table of the given database, or of ProteusEntities when it is null.
        /// </summary>
        public static DataTable FindAllComponents(ProteusEntities entities)
        {
            return (entities ?? ProteusEntities).ReadTable("Components");
        }

        /// <summary>
        /// The MixtureComponents table of the given database, or of ProteusEntities when it is null.
        /// </summary>
        public static DataTable FindAllMixtureComponents(ProteusEntities entities)
        {
            return (entities ?? ProteusEntities).ReadTable("MixtureComponents");
        }

        /// <summary>
        /// Reads everything above again from ProteusEntities, e.g. after another project was opened.
        /// </summary>
        public static void ReloadData()
        {
            ProteusEntities.Connection.Open();
            try
            {
                ComponentsDt = FindAllComponents(null);
                MixtureDt = FindAllMixtureComponents(null);
                Components = ProteusEntities.Components.ToArray();
                MeasurementUnits = ProteusEntities.MeasurementUnit.ToArray();
                LimitRanges = ProteusEntities.Load<LimitRange>("LimitRange");
                Questions = ProteusEntities.Load<Questions>("Questions");
            }
            finally
            {
                ProteusEntities.Connection.Close();
            }
        }
    }
}
