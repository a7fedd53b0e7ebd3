/*
 * Computes an effect value for a BOD-related spill with a cascade model and keeps three model
 * settings in step between the local database's Constants table and the in-memory Constant class.
 * Bereken_BZV uses a two-dimensional T2DCascade when the water breadth is above 0.01 and a
 * one-dimensional TCascade otherwise; it logs the input and the result and appends any remark text
 * from the run to the QMFT. ReloadMod2dCascadeParameters reads the X, Y and minimum-time settings
 * from the table, and UpdateMod2dCascadeParameters writes them. Both then push the values into
 * Constant.
 */
using System;
using System.Data;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Database;

using Object = System.Object;

namespace TorvoVo.nodes
{
    public static class Mod2DCascade
    {
        public static double Bereken_BZV(QMFT qmftin, double breadthWater, double depthWater, double speedFlow,
             int minTimeStep, int cellX, int cellY, double dx, double dy)
        {
            double veffect_max = 0;
            string remark = "";
            CalculationLog.Add("Bereken_BZV: Stofnaam {0}; BZV = {1}", qmftin.Stof.Naam, qmftin.Stof.BZV);
            // A breadth of 0.01 or less takes the one-dimensional branch, which ignores cellX,
            // cellY, minTimeStep and dy; a caller passing breadth 0.0 always ends up there.
            if (breadthWater > 0.01)
            {
                T2DCascade T = new T2DCascade(qmftin.M, qmftin.T, qmftin.Stof.BZV, breadthWater, depthWater, speedFlow, dx, dy,
                    qmftin.Stof.Oplosbaarheid, cellX, cellY, minTimeStep);
                T.setOplosbaarheid(qmftin.Stof.Oplosbaarheid);

                // The effect value and remark come back through the ref arguments, so they must be
                // read before Free is called.
                T.Reken(qmftin, qmftin.M, qmftin.T, qmftin.Stof.BZV, speedFlow, ref veffect_max, breadthWater, ref remark);
                T.Free();
            }
            else
            {
                TCascade T = new TCascade(qmftin, breadthWater, depthWater, speedFlow, dx);
                T.Reken(qmftin, speedFlow, ref veffect_max, depthWater);
                T.free();
            }

            CalculationLog.Add("Bereken_BZV: VeffectMax = {0}", veffect_max);

            // Only the two-dimensional branch can fill remark, so after a one-dimensional run
            // Remark is unchanged.
            qmftin.Remark = qmftin.Remark + remark;

            return veffect_max;
        }

        public static void ReloadMod2dCascadeParameters()
        {
            const string sql = "SELECT ConstantName, ConstantValue FROM Constants WHERE ConstantName in ('{0}', '{1}', '{2}')";

            string query = String.Format(sql,
                "mod2dCascadeX",
                "mod2dCascadeY",
                "mod2dCascadeMinTime");

            DataTable result = SqlCeHelper.ExecuteDataTable(SqlCeHelper.GetDataSource(DataProvider.FilePath), query);

            // Starting from the current Constant values means any setting missing from the table
            // keeps its present value.
            int x = Constant.Mod2dCascadeXValue;
            int y = Constant.Mod2dCascadeYValue;
            int minTime = Constant.Mod2dCascadeMinTime;

            foreach (DataRow row in result.Rows)
            {
                // A value that is not an integer string makes Int32.Parse throw. Negative values
                // are clamped to 0, so -5 becomes 0. If a name appears twice, the last row read
                // wins.
                int newValue = Int32.Parse((string)row["ConstantValue"]);
                switch ((string) row["ConstantName"])
                {
                    case "mod2dCascadeX" :
                        x = Math.Max(newValue, 0);
                        break;
                    case "mod2dCascadeY":
                        y = Math.Max(newValue, 0);
                        break;
                    case "mod2dCascadeMinTime":
                        minTime = Math.Max(newValue, 0);
                        break;
                }
            }

            Constant.UpdateMod2dCascadeParameters(x, y, minTime);
        }

        public static void UpdateMod2dCascadeParameters(int x, int y, int minTime)
        {
            const string sql = "UPDATE Constants SET ConstantValue='{0}' WHERE ConstantName='{1}'";
            const string sql_insert = "INSERT INTO Constants(ConstantValue, ConstantName, ConstantType) VALUES('{0}', '{1}', 'int')";
            
            String connectionString = SqlCeHelper.GetDataSource(DataProvider.FilePath);

            string update_query = String.Format(sql, x, "mod2dCascadeX");
            // A result of zero or less is taken to mean no row exists yet, so the value is
            // inserted instead, with type 'int'.
            if (SqlCeHelper.ExecuteNonQuery(update_query, connectionString) <= 0)
            {
                string insert_query = String.Format(sql_insert, x, "mod2dCascadeX");
                SqlCeHelper.ExecuteNonQuery(insert_query, connectionString);
            }

            update_query = String.Format(sql, y, "mod2dCascadeY");
            if (SqlCeHelper.ExecuteNonQuery(update_query, connectionString) <= 0)
            {
                string insert_query = String.Format(sql_insert, y, "mod2dCascadeY");
                SqlCeHelper.ExecuteNonQuery(insert_query, connectionString);
            }

            update_query = String.Format(sql, minTime, "mod2dCascadeMinTime");
            if (SqlCeHelper.ExecuteNonQuery(update_query, connectionString) <= 0)
            {
                string insert_query = String.Format(sql_insert, minTime, "mod2dCascadeMinTime");
                SqlCeHelper.ExecuteNonQuery(insert_query, connectionString);
            }

            // Unlike the reload path, the values are not clamped here, so a negative argument is
            // stored and applied as given.
            Constant.UpdateMod2dCascadeParameters(x, y, minTime);
        }
    }
}
