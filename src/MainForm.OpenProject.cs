/*
 * Opens a project file into the main form's diagram, and prints a preview of that diagram. OpenSDF
 * checks the file and its database version, then points the shared DataProvider at the file. It
 * then rebuilds the graph document from the stored network bytes and runs InitializeView.
 * InitializeView calls the toxicity checks, which read DataProvider.ProteusEntities and
 * DataProvider.FilePath, so those must already be set. The checks replace zero toxicity values on
 * components and on the mixtures that contain them, write the new values back to the file, and
 * warn the user. After that, node names are registered with ValidateHelper and tooltips are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Northwoods.Go;
using TorvoVo.Utils;
using System.Linq.Expressions;
using TorvoVo.nodes;
using TorvoVo.DataModel;
using TorvoVo.Database;
using System.Xml;
using System.Drawing.Printing;
using System.Xml.Serialization;
using TorvoVo.DataUtils;
using WeifenLuo.WinFormsUI.Docking;
using Control = System.Windows.Forms.Control;

namespace TorvoVo
{
    public partial class MainForm : Form, DataUtils.IAppStatus
    {
        #region Events Handle

        #region Draging from tree view methods

        /// <summary>
        /// Previews a copy of the diagram, so port names can be blanked without touching the live
        /// document. The scale is the smaller of the width and height ratios, times 0.8. For
        /// example, with a printable area of 800x1000 and a document of 1600x1000, the ratios are
        /// 0.5 and 1.0, so PrintScale becomes 0.4.
        /// </summary>
        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Does nothing while a background job reported by CheckBackgroundAlreadyRun is still
            // running.
            if (CheckBackgroundAlreadyRun())
                return;
            using (GraphView over = new GraphView())
            {
                over.Document = this.myView.Document.Copy();
                foreach (GoObject goObject in over.Document)
                {
                    APUNode node = goObject as APUNode;
                    if (node != null)
                    {
                        foreach (IGoPort port in node.Ports)
                        {
                            // Only GoGeneralNodePort ports have their Name cleared, so port labels
                            // stay off the printout.
                            if (port is GoGeneralNodePort)
                                ((GoGeneralNodePort)port).Name = "";
                        }
                    }
                }
                PrintDocument PrintDoc = new PrintDocument();
                float width = PrintDoc.DefaultPageSettings.PrintableArea.Width;
                float height = PrintDoc.DefaultPageSettings.PrintableArea.Height;

                float prefer = width / over.DocumentSize.Width;
                // Takes the smaller ratio so the whole document fits both dimensions of the page.
                if (prefer > height / over.DocumentSize.Height) prefer = height / over.DocumentSize.Height;
                over.PrintScale = prefer * 0.8f;

                over.PrintPreview();
            }
        }

        private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        #endregion

        #endregion

        #region Functions

        #region Open SDF file

        /// <summary>
        /// The steps run in a fixed order: check the network table, check and upgrade the database
        /// version, set DataProvider, and handle compatibility. Then it clears units, loads the
        /// graph and initializes the view, which depends on DataProvider already pointing at this
        /// file. It returns false when the file has no network table or the version check fails. In
        /// those cases isError is set, so the finally block skips reloading data.
        /// </summary>
        public bool OpenSDF(string filePath)
        {
            // Only set on the two early-exit paths. A thrown exception leaves it false, so the
            // finally block still reloads provider data after the error dialog.
            bool isError = false;
            try
            {
                // remove all old errors
                Calculation.ClearPropertyErrorMessages();

                //Get Data from file
                string dataSource = SqlCeHelper.GetDataSource(filePath);
                // A file without the network table is treated as not being a project, and nothing
                // else is touched.
                if (!SqlCeHelper.IsNetWorkTableExists(dataSource))
                {
                    isError = true;
                    CommonDialogs.ShowErrorDialog(Resources.MainForm.Invalid_Project_File);
                    return false;
                }
                // Builds the Entity Framework connection from EFConnectionTemplate and the file
                // path. The version check receives both this connection and the raw data source.
                var efCon = new ProteusEntities(SqlCeHelper.GetDataSource(EFConnectionTemplate, filePath));
                if (!VersionUpgrade.CheckDbUpdate(dataSource, efCon))
                {
                    isError = true;
                    return false;
                }

                //Set curerent database of this sdf file
                DataProvider.ProteusEntities = efCon;

                // Must be set before InitializeView, because the toxicity checks open the file
                // database through DataProvider.FilePath.
                DataProvider.FilePath = filePath;

                HandleDatabaseCompatibility(dataSource);

                // Clears the registered unit names so InitializeNodes can register the ones from
                // this document.
                ValidateHelper.DeleteAllUnit();

                byte[] buffer = SqlCeHelper.ReadNetwork(dataSource);

                myView.Document = GraphDoc.ToGraphDoc(buffer);
                InitializeView(myView);

                HandleVersionCompatibility(myView, dataSource);

                DisposeForm(typeof(Questionnaire));

                // int.Parse throws on a non-numeric stored value, and that exception is caught
                // below and shown as an error.
                int _bottomLabelType  = int.Parse( SqlCeHelper.GetBottomNameType());
                this.NodeBottomLabelType = (UnitBottomLabelType)_bottomLabelType;
                myView.SetBottomLabelText(this.NodeBottomLabelType);
                return true;
            }
            catch (Exception ex)
            {
                string message = "";
                // Walks the InnerException chain so every nested message is shown. For example, an
                // outer "A" wrapping an inner "B" yields "A\r\nB\r\n".
                Exception innerEx = ex;
                while (innerEx != null)
                {
                    message += innerEx.Message + "\r\n";
                    innerEx = innerEx.InnerException;
                }
                CommonDialogs.ShowErrorDialog(message);
                return true;
            }
            finally
            {
                if (!isError)
                {
                    DataProvider.ReloadData();
                    Mod2DCascade.ReloadMod2dCascadeParameters();                    
                    RefreshTwinkleNodeList();
                }
                // Runs on every exit path, including early returns and exceptions.
                this.listUnit.Clear();

            }
        }

        /// <summary>
        /// Returns at once for an empty document, so the toxicity checks, value formatting and node
        /// setup all run only when the document has objects.
        /// </summary>
        private void InitializeView(GraphView myView)
        {
            if (myView.Document.Count <= 0) return;
            // All four checks run before the if, so each check fixes its own data and shows its
            // own warning even when an earlier check already found errors.
            bool isLC50 = CheckStofLC50();
            bool isEC50Daphnia = CheckStofEC50Daphnia();
            bool isIC50a = CheckStofIC50Algae();
            bool isIC50B = CheckStofIC50Bacterie();
            if (isLC50 || isEC50Daphnia || isIC50a || isIC50B)
            {
                // Hides and reshows the view only when a check changed component data.
                myView.Hide();
                myView.Show();
            }

            //Format PropertyValue
            string decimalSeparator = this.GetProjectDecimalSeparator(myView);

            // Formatting and the unit sub-graph reset are skipped when no decimal separator is
            // found for the project.
            if (!string.IsNullOrEmpty(decimalSeparator))
            {
                FormatPropertyValue(myView, decimalSeparator);
                //Reset unit sub graph view 
                this.ResetUnitSubGraphView(decimalSeparator);
            }

            InitializeNodes(myView.Document);                  
        }

        /// <summary>
        /// Registers every top-level APUNode in ValidateHelper with an empty parent id. Nodes that
        /// hold a graphDocBuffer also have their sub nodes registered under the parent's UniqueId.
        /// Each node's tooltip text is built last.
        /// </summary>
        private void InitializeNodes(GoDocument document)
        {
            APUNode node = null;
            List<APUNode> subNodes = new List<APUNode>();
            foreach (GoObject obj in document)
            {
                node = obj as APUNode;

                if (node != null)
                {
                    ValidateHelper.InsertUnitName(node, "");
                    if (node.graphDocBuffer != null)
                    {
                        // The list is reused across nodes, so it is cleared to keep the previous
                        // node's sub nodes from being registered again under this parent.
                        subNodes.Clear();
                        Calculation.GetSubNode(node, subNodes);
                        foreach (var _subNode in subNodes)
                        {
                            ValidateHelper.InsertUnitName(_subNode, node.UniqueId);
                        }
                    }

                    node.InitTooltipText();
                }
            }
        }
        

        /// <summary>
        /// Finds non-mixture components whose LC50Vis is exactly zero and replaces each value with
        /// Constant.LC50Vis times the FromSIUnit factor of the component's GUI unit. Any mixture
        /// containing such a component has its value recomputed from its parts. Every changed row
        /// is written to the file and one warning lists all the names. Returns true when at least
        /// one non-mixture component was found.
        /// </summary>
        private bool CheckStofLC50()
        {
            bool hasLC50Error = false;
            string InvalidStofs = "";
            List<Components> List_InvalidStofs = new List<Components>();
            List<Int32> List_InvalidMixtureId = new List<int>();
            // A null LC50Vis is not treated as zero, so only stored zeros are replaced.
            DataProvider.ProteusEntities.Components.Where(v =>
                                        v.LC50Vis != null &&
                                        v.LC50Vis == 0 &&
                                        v.isMixture == 0).ToList().ForEach(v =>
                                        {
                                            if (!hasLC50Error) { hasLC50Error = true; }
                                            var item = ManageComponentHelper.GetMeasurementUnit(v.LC50VisGuiUnit, DataProvider.MeasurementUnits.ToList());
                                            // When the GUI unit is not found among the measurement
                                            // units, the value stays zero but the component is
                                            // still listed and written back.
                                            if (item != null)
                                            {
                                                v.LC50Vis = Constant.LC50Vis * item.FromSIUnit;
                                            }
                                            List_InvalidStofs.Add(v);
                                            InvalidStofs += "Stof '" + v.Name + "',";
                                            // Collects the ids of mixtures that use this
                                            // component. A mixture can be added more than once
                                            // here, but the Contains filter below visits each
                                            // mixture row only once.
                                            DataProvider.ProteusEntities.MixtureComponents.Where(m =>
                                                m.MixComponentID == v.ComponentID).ToList()
                                                .ForEach(m => { List_InvalidMixtureId.Add(m.ComponentID); });
                                        });
            // Runs after the first pass, so mixtures are computed from components whose values are
            // already replaced.
            DataProvider.ProteusEntities.Components.Where(v => List_InvalidMixtureId.Contains(v.ComponentID)).ToList().ForEach(v =>
            {
                var Targets = new List<Components>();
                var Percents = new List<double>();
                InvalidStofs += "Mengsel '" + v.Name + "',";
                DataProvider.ProteusEntities.MixtureComponents.Where(m => m.ComponentID == v.ComponentID).ToList().ForEach(m =>
                {
                    Targets.Add(DataProvider.ProteusEntities.Components.Where(s => s.ComponentID == m.MixComponentID).FirstOrDefault());
                    // Massafractie is stored as a percentage, so it is turned into a fraction; for
                    // example, 25 becomes 0.25.
                    Percents.Add(Convert.ToDouble(m.Massafractie) / 100);
                });
                var mixture = ManageComponentHelper.CalculateMixture(Targets.ToArray(), Percents.ToArray());
                v.LC50Vis = mixture.LC50Vis;
                List_InvalidStofs.Add(v);
            });
            if (hasLC50Error)
            {

                var conFileDatabase = SqlCeHelper.GetDataSource(DataProvider.FilePath);
                List_InvalidStofs.ForEach(v =>
                {
                    var cmd = "Update Components Set LC50Vis = {0} where ComponentID = {1}";
                    // ToString follows the current culture, so a comma decimal separator is
                    // replaced with a dot to keep the SQL number valid; for example, "0,5" is sent
                    // as "0.5". The update goes straight to the file database, next to the entity
                    // changes made in memory.
                    SqlCeHelper.ExecuteNonQuery(string.Format(cmd, v.LC50Vis.ToString().Replace(",", "."), v.ComponentID), conFileDatabase);
                });

                CommonDialogs.ShowWarningDialog(Resources.MainForm.Warning_LC50, Constant.LC50Vis, InvalidStofs);
            }
            return hasLC50Error;
        }

        /// <summary>
        /// Follows the same steps as CheckStofLC50, but for EC50Daphnia, its GUI unit and
        /// Constant.EC50Daphnia. It recomputes affected mixtures, writes each changed row with a
        /// dot decimal separator, and shows the EC50 warning.
        /// </summary>
        private bool CheckStofEC50Daphnia()
        {
            bool hasError = false;
            string InvalidStofs = "";
            List<Components> List_InvalidStofs = new List<Components>();
            List<Int32> List_InvalidMixtureId = new List<int>();
            DataProvider.ProteusEntities.Components.Where(v =>
                                        v.EC50Daphnia != null &&
                                        v.EC50Daphnia == 0 &&
                                        v.isMixture == 0).ToList().ForEach(v =>
                                        {
                                            if (!hasError) { hasError = true; }
                                            var item = ManageComponentHelper.GetMeasurementUnit(v.EC50DaphniaGuiUnit, DataProvider.MeasurementUnits.ToList());
                                            if (item != null)
                                            {
                                                // If no matching unit is found, the zero value is
                                                // kept but still written back and listed.
                                                v.EC50Daphnia = Constant.EC50Daphnia * item.FromSIUnit;
                                            }
                                            List_InvalidStofs.Add(v);
                                            InvalidStofs += "Stof '" + v.Name + "',";
                                            DataProvider.ProteusEntities.MixtureComponents.Where(m =>
                                                m.MixComponentID == v.ComponentID).ToList()
                                                .ForEach(m => { List_InvalidMixtureId.Add(m.ComponentID); });
                                        });
            // Mixtures are recomputed only after their zero-valued parts have been replaced in
            // memory.
            DataProvider.ProteusEntities.Components.Where(v => List_InvalidMixtureId.Contains(v.ComponentID)).ToList().ForEach(v =>
            {
                var Targets = new List<Components>();
                var Percents = new List<double>();
                InvalidStofs += "Mengsel '" + v.Name + "',";
                DataProvider.ProteusEntities.MixtureComponents.Where(m => m.ComponentID == v.ComponentID).ToList().ForEach(m =>
                {
                    Targets.Add(DataProvider.ProteusEntities.Components.Where(s => s.ComponentID == m.MixComponentID).FirstOrDefault());
                    Percents.Add(Convert.ToDouble(m.Massafractie) / 100);
                });
                var mixture = ManageComponentHelper.CalculateMixture(Targets.ToArray(), Percents.ToArray());
                v.EC50Daphnia = mixture.EC50Daphnia;
                List_InvalidStofs.Add(v);
            });
            if (hasError)
            {
                var conFileDatabase = SqlCeHelper.GetDataSource(DataProvider.FilePath);
                List_InvalidStofs.ForEach(v =>
                {
                    var cmd = "Update Components Set EC50Daphnia = {0} where ComponentID = {1}";
                    // The comma is swapped for a dot so the culture-formatted double is valid in
                    // the SQL text.
                    SqlCeHelper.ExecuteNonQuery(string.Format(cmd, v.EC50Daphnia.ToString().Replace(",", "."), v.ComponentID), conFileDatabase);
                });
                CommonDialogs.ShowWarningDialog(Resources.MainForm.Warning_EC50, Constant.EC50Daphnia, InvalidStofs);
            }
            return hasError;
        }

        /// <summary>
        /// Follows the same steps as CheckStofLC50, but for IC50Algae, its GUI unit and
        /// Constant.IC50Alg. It returns true when any non-mixture component had a stored zero.
        /// </summary>
        private bool CheckStofIC50Algae()
        {
            bool hasError = false;
            string InvalidStofs = "";
            List<Components> List_InvalidStofs = new List<Components>();
            List<Int32> List_InvalidMixtureId = new List<int>();
            DataProvider.ProteusEntities.Components.Where(v =>
                                        v.IC50Algae != null &&
                                        v.IC50Algae == 0 &&
                                        v.isMixture == 0).ToList().ForEach(v =>
                                        {
                                            if (!hasError) { hasError = true; }
                                            var item = ManageComponentHelper.GetMeasurementUnit(v.IC50AlgaeGuiUnit, DataProvider.MeasurementUnits.ToList());
                                            if (item != null)
                                            {
                                                v.IC50Algae = Constant.IC50Alg * item.FromSIUnit;
                                            }
                                            List_InvalidStofs.Add(v);
                                            InvalidStofs += "Stof '" + v.Name + "',";
                                            DataProvider.ProteusEntities.MixtureComponents.Where(m =>
                                                m.MixComponentID == v.ComponentID).ToList()
                                                .ForEach(m => { List_InvalidMixtureId.Add(m.ComponentID); });
                                        });
            DataProvider.ProteusEntities.Components.Where(v => List_InvalidMixtureId.Contains(v.ComponentID)).ToList().ForEach(v =>
            {
                var Targets = new List<Components>();
                var Percents = new List<double>();
                InvalidStofs += "Mengsel '" + v.Name + "',";
                DataProvider.ProteusEntities.MixtureComponents.Where(m => m.ComponentID == v.ComponentID).ToList().ForEach(m =>
                {
                    Targets.Add(DataProvider.ProteusEntities.Components.Where(s => s.ComponentID == m.MixComponentID).FirstOrDefault());
                    // The percentage is converted to a fraction before CalculateMixture weights
                    // the parts.
                    Percents.Add(Convert.ToDouble(m.Massafractie) / 100);
                });
                var mixture = ManageComponentHelper.CalculateMixture(Targets.ToArray(), Percents.ToArray());
                v.IC50Algae = mixture.IC50Algae;
                List_InvalidStofs.Add(v);
            });
            if (hasError)
            {
                var conFileDatabase = SqlCeHelper.GetDataSource(DataProvider.FilePath);
                List_InvalidStofs.ForEach(v =>
                {
                    var cmd = "Update Components Set IC50Algae = {0} where ComponentID = {1}";
                    // Writes the replaced value straight to the file database, using a dot as the
                    // decimal separator whatever the current culture is.
                    SqlCeHelper.ExecuteNonQuery(string.Format(cmd, v.IC50Algae.ToString().Replace(",", "."), v.ComponentID), conFileDatabase);
                });
                CommonDialogs.ShowWarningDialog(Resources.MainForm.Warning_IC50a, Constant.IC50Alg, InvalidStofs);
            }
            return hasError;
        }        

        #endregion

        #endregion
    }
}
