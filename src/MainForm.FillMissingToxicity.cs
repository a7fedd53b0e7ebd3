/*
 * Fills in missing aquatic toxicity values on the shared DataProvider.ProteusEntities context, one
 * handler each for LC50Vis, EC50Daphnia, IC50Algae and IC50Bacterie. Each handler runs two passes
 * over the same field. First it gives every plain component (isMixture == 0) whose value is null a
 * default constant converted into that component's display unit. Then it recalculates the field
 * for each mixture that lists one of those components, using the members' mass fractions. The
 * values are set on the context's entity objects, and the four handlers share no state with each
 * other.
 */
using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Database;
using TorvoVo.Forms;
using TorvoVo.Properties;
using TorvoVo.Resources;
using TorvoVo.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Image = System.Drawing.Image;
using Size = System.Drawing.Size;

namespace TorvoVo
{
    public partial class MainForm : Form, IAppStatus
    {
        #region Bereken LC50

        /// <summary>
        /// Every value set in this region goes into List_InvalidStofs, and the mixture pass reads
        /// the mixture ids collected from those substances, so the substances must be handled
        /// before the mixtures.
        /// </summary>
        private void FillMissingLc50Values(object sender, EventArgs e)
        {
            List<Components> List_InvalidStofs = new List<Components>();

            bool hasLC50Error = false;

            string InvalidStofs = string.Empty;

            List<int> List_InvalidMixtureId = new List<int>();

            // Update Stofs
            DataProvider.ProteusEntities.Components.Where(v => v.LC50Vis == null && v.isMixture == 0).ToList().ForEach(v =>
            {
                if (!hasLC50Error)
                {
                    hasLC50Error = true;
                }

                // The unit is looked up from the component's display unit among all known
                // measurement units. If no unit matches, the field stays null, but the component
                // is still collected and its mixtures are still recalculated.
                var unit = ManageComponentHelper.GetMeasurementUnit(v.LC50VisGuiUnit, DataProvider.MeasurementUnits.ToList());

                //Set default LC50Vis value
                if (unit!=null)
                {
                    // The constant is multiplied by the unit's FromSIUnit factor to express it in
                    // the display unit; a factor of 1000 turns a constant of 10 into 10000.
                    v.LC50Vis = Constant.LC50Vis * unit.FromSIUnit;
                }

                List_InvalidStofs.Add(v);

                //Invalid Stof
                InvalidStofs += "Stof '" + v.Name + "',";

                // Detect related mixture
                DataProvider.ProteusEntities.MixtureComponents.Where(m => m.MixComponentID == v.ComponentID).ToList().ForEach(m => List_InvalidMixtureId.Add(m.ComponentID));
            });

            // A mixture that contains two updated components has its id added twice, but this
            // filter still returns it once, so it is recalculated once. Only mixtures that list an
            // updated component directly are collected.
            DataProvider.ProteusEntities.Components.Where(v => List_InvalidMixtureId.Contains(v.ComponentID)).ToList().ForEach(v =>
            {
                var Targets = new List<Components>();
                var Percents = new List<double>();

                InvalidStofs += "Mengsel '" + v.Name + "',";
                // Every member row of the mixture is read, not just the updated ones, so the
                // calculation sees the full composition.
                DataProvider.ProteusEntities.MixtureComponents.Where(m => m.ComponentID == v.ComponentID).ToList().ForEach(m =>
                {
                    // The same context returns its tracked objects, so members updated in the
                    // first pass already carry their new default here.
                    Targets.Add(DataProvider.ProteusEntities.Components.Where(s => s.ComponentID == m.MixComponentID).FirstOrDefault());
                    // Massafractie is a percentage turned into a fraction, so 25 becomes 0.25.
                    // Targets and Percents are filled in the same order, so index i of each
                    // belongs to the same member.
                    Percents.Add(Convert.ToDouble(m.Massafractie) / 100);
                });

                // Only the LC50Vis of the calculated mixture is copied back. Any other fields stay
                // as they are.
                var mixture = ManageComponentHelper.CalculateMixture(Targets.ToArray(), Percents.ToArray());
                v.LC50Vis = mixture.LC50Vis;

                List_InvalidStofs.Add(v);
            });

        }

        #endregion

        #region Bereken EC50

        private void FillMissingEc50Values(object sender, EventArgs e)
        {
            List<Components> List_InvalidStofs = new List<Components>();

            bool hasError = false;

            string InvalidStofs = string.Empty;

            List<int> List_InvalidMixtureId = new List<int>();

            // Update Stofs
            DataProvider.ProteusEntities.Components.Where(v => v.EC50Daphnia == null && v.isMixture == 0).ToList().ForEach(v =>
            {
                if (!hasError)
                {
                    hasError = true;
                }

                // This is the same two-pass scheme as the LC50 handler, keyed on EC50Daphnia and
                // its display unit.
                var unit = ManageComponentHelper.GetMeasurementUnit(v.EC50DaphniaGuiUnit, DataProvider.MeasurementUnits.ToList());

                //Set default EC50Daphnia value
                if (unit!=null)
                {
                    // The default is the SI constant scaled by FromSIUnit. When the unit lookup
                    // fails, EC50Daphnia stays null.
                    v.EC50Daphnia = Constant.EC50Daphnia * unit.FromSIUnit;
                }

                List_InvalidStofs.Add(v);

                //Invalid Stof
                InvalidStofs += "Stof '" + v.Name + "',";

                // Detect related mixture
                DataProvider.ProteusEntities.MixtureComponents.Where(m => m.MixComponentID == v.ComponentID).ToList().ForEach(m => List_InvalidMixtureId.Add(m.ComponentID));
            });

            // Mixtures are gathered from the member rows that point at updated components.
            // Duplicate ids collapse into one recalculation.
            DataProvider.ProteusEntities.Components.Where(v => List_InvalidMixtureId.Contains(v.ComponentID)).ToList().ForEach(v =>
            {
                var Targets = new List<Components>();
                var Percents = new List<double>();

                InvalidStofs += "Mengsel '" + v.Name + "',";
                DataProvider.ProteusEntities.MixtureComponents.Where(m => m.ComponentID == v.ComponentID).ToList().ForEach(m =>
                {
                    Targets.Add(DataProvider.ProteusEntities.Components.Where(s => s.ComponentID == m.MixComponentID).FirstOrDefault());
                    // Each percentage becomes a fraction, for example 40 becomes 0.4, and stays
                    // paired by position with its member in Targets.
                    Percents.Add(Convert.ToDouble(m.Massafractie) / 100);
                });

                var mixture = ManageComponentHelper.CalculateMixture(Targets.ToArray(), Percents.ToArray());
                // Only EC50Daphnia is taken from the calculated mixture.
                v.EC50Daphnia = mixture.EC50Daphnia;

                List_InvalidStofs.Add(v);
            });

        }

        #endregion

        #region Bereken IC50 algen

        private void FillMissingIc50AlgaeValues(object sender, EventArgs e)
        {
            List<Components> List_InvalidStofs = new List<Components>();

            bool hasError = false;

            string InvalidStofs = string.Empty;

            List<int> List_InvalidMixtureId = new List<int>();

            // Update Stofs
            DataProvider.ProteusEntities.Components.Where(v => v.IC50Algae == null && v.isMixture == 0).ToList().ForEach(v =>
            {
                if (!hasError)
                {
                    hasError = true;
                }

                // The IC50Algae display unit picks the conversion factor. A missing unit leaves
                // the value null, and the component is still collected.
                var unit = ManageComponentHelper.GetMeasurementUnit(v.IC50AlgaeGuiUnit, DataProvider.MeasurementUnits.ToList());

                //Set default IC50Algae value
                if (unit!=null)
                {
                    // The default comes from Constant.IC50Alg, scaled into the display unit.
                    v.IC50Algae = Constant.IC50Alg * unit.FromSIUnit;
                }
                List_InvalidStofs.Add(v);

                //Invalid Stof
                InvalidStofs += "Stof '" + v.Name + "',";

                // Detect related mixture
                DataProvider.ProteusEntities.MixtureComponents.Where(m => m.MixComponentID == v.ComponentID).ToList().ForEach(m => List_InvalidMixtureId.Add(m.ComponentID));
            });

            // This selects each mixture, once, that lists an updated algae value among its
            // members.
            DataProvider.ProteusEntities.Components.Where(v => List_InvalidMixtureId.Contains(v.ComponentID)).ToList().ForEach(v =>
            {
                var Targets = new List<Components>();
                var Percents = new List<double>();

                InvalidStofs += "Mengsel '" + v.Name + "',";
                DataProvider.ProteusEntities.MixtureComponents.Where(m => m.ComponentID == v.ComponentID).ToList().ForEach(m =>
                {
                    // The member is fetched from the same context, so it carries the value just
                    // set in the first pass.
                    Targets.Add(DataProvider.ProteusEntities.Components.Where(s => s.ComponentID == m.MixComponentID).FirstOrDefault());
                    Percents.Add(Convert.ToDouble(m.Massafractie) / 100);
                });

                var mixture = ManageComponentHelper.CalculateMixture(Targets.ToArray(), Percents.ToArray());
                // Only IC50Algae is copied from the calculated mixture.
                v.IC50Algae = mixture.IC50Algae;

                List_InvalidStofs.Add(v);
            });

        }

        #endregion

        #region Bereken IC50 bacterie

        private void FillMissingIc50BacterieValues(object sender, EventArgs e)
        {
            List<Components> List_InvalidStofs = new List<Components>();

            bool hasError = false;

            string InvalidStofs = string.Empty;

            List<int> List_InvalidMixtureId = new List<int>();

            // Update Stofs
            DataProvider.ProteusEntities.Components.Where(v => v.IC50Bacterie == null && v.isMixture == 0).ToList().ForEach(v =>
            {
                if (!hasError)
                {
                    hasError = true;
                }

                // The IC50Bacterie display unit supplies the conversion factor for the bacteria
                // default.
                var unit = ManageComponentHelper.GetMeasurementUnit(v.IC50BacterieGuiUnit, DataProvider.MeasurementUnits.ToList());

                //Set default IC50Bacterie value
                if (unit!=null)
                {
                    // The SI constant times FromSIUnit gives the value in the display unit.
                    v.IC50Bacterie = Constant.IC50Bacterie * unit.FromSIUnit;
                }

                List_InvalidStofs.Add(v);

                //Invalid Stof
                InvalidStofs += "Stof '" + v.Name + "',";

                // Detect related mixture
                DataProvider.ProteusEntities.MixtureComponents.Where(m => m.MixComponentID == v.ComponentID).ToList().ForEach(m => List_InvalidMixtureId.Add(m.ComponentID));
            });

            // Each mixture that directly lists an updated component is recalculated once.
            DataProvider.ProteusEntities.Components.Where(v => List_InvalidMixtureId.Contains(v.ComponentID)).ToList().ForEach(v =>
            {
                var Targets = new List<Components>();
                var Percents = new List<double>();

                InvalidStofs += "Mengsel '" + v.Name + "',";
                DataProvider.ProteusEntities.MixtureComponents.Where(m => m.ComponentID == v.ComponentID).ToList().ForEach(m =>
                {
                    Targets.Add(DataProvider.ProteusEntities.Components.Where(s => s.ComponentID == m.MixComponentID).FirstOrDefault());
                    // Percentages become fractions in member order, for example 10 becomes 0.1.
                    Percents.Add(Convert.ToDouble(m.Massafractie) / 100);
                });

                var mixture = ManageComponentHelper.CalculateMixture(Targets.ToArray(), Percents.ToArray());
                // Only IC50Bacterie is copied back from the calculated mixture.
                v.IC50Bacterie = mixture.IC50Bacterie;

                List_InvalidStofs.Add(v);
            });

        }
        #endregion

    }
}
