using System;
using System.Data;
using System.Linq;
using TorvoVo.Database;
using TorvoVo.DataModel;

namespace TorvoVo.DataUtils
{
    /// <summary>
    /// Lookups and derived values of the project's substances.
    /// </summary>
    public static class ComponentUtil
    {
        /// <summary>
        /// pH of the receiving water before a release.
        /// </summary>
        private const double NeutraalPh = 7.0;

        /// <summary>
        /// The substance or mixture with this name from the project's Components table, or null
        /// when there is none.
        /// </summary>
        public static Components GetComponent(string name)
        {
            DataRow row = DataProvider.ComponentsDt.Rows.Cast<DataRow>()
                .FirstOrDefault(r => r.RowState != DataRowState.Deleted && r["Name"].ToString() == name);
            return row == null ? null : ManageComponentHelper.ToComponent(row);
        }

        /// <summary>
        /// Concentrations of an acid or base (ZbFlag 1 or 2) in neutral water at which the pH
        /// changes by ZbChgIC50 (bacteria) and ZbChgEC50 (daphnia), in mg/l. The acid (base) is
        /// taken as fully dissociated with ZbNumber H+ (OH-) per molecule of Molmassa g/mol, and
        /// as ZbConcentration percent of the substance: a pH change d needs 10^-(7-d) - 10^-7
        /// mol/l of H+ (OH-). False when the substance is no acid or base or misses one of these
        /// values.
        /// </summary>
        public static bool CalculatePH(TStof stof, out double phIc50, out double phEc50)
        {
            phIc50 = 0;
            phEc50 = 0;
            if (stof.ZbFlag != (int)TzbType.ZuurReactie && stof.ZbFlag != (int)TzbType.BaseReactie)
            {
                return false;
            }
            if (!(stof.ZbNumber > 0) || !(stof.ZbConcentration > 0) || !(stof.Molmassa > 0)
                || !(stof.ZbChgIC50 > 0) || !(stof.ZbChgEC50 > 0))
            {
                return false;
            }
            phIc50 = ConcentrationForPhChange(stof, stof.ZbChgIC50);
            phEc50 = ConcentrationForPhChange(stof, stof.ZbChgEC50);
            return true;
        }

        /// <summary>
        /// The remark for a result worked out with acid/base values the user changed from the
        /// defaults.
        /// </summary>
        public static string GetZbChangedMessage(TStof stof)
        {
            string soort = stof.ZbFlag == (int)TzbType.BaseReactie ? PhConstant.ZB_FLAG_BASE_TEXT : PhConstant.ZB_FLAG_ZUUR_TEXT;
            return string.Format("Let op: voor stof {0} ({1}) zijn de standaard pH-veranderingen gewijzigd: IC50 = {2}, EC50 = {3}",
                stof.Naam, soort, stof.ZbChgIC50, stof.ZbChgEC50);
        }

        private static double ConcentrationForPhChange(TStof stof, double phChange)
        {
            double ionen = Math.Pow(10, -(NeutraalPh - phChange)) - Math.Pow(10, -NeutraalPh); // mol/l
            double zuiverGramPerLiter = ionen / stof.ZbNumber * stof.Molmassa;
            return zuiverGramPerLiter / (stof.ZbConcentration / 100.0) * 1000.0;
        }
    }
}
