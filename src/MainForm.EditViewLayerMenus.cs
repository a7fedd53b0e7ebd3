/*
 * Part of the main form that repairs project data on load, normalises decimal separators in node
 * property values, and handles the Edit, View and layer menus of the diagram view myView.
 * CheckStofIC50Bacterie finds components with an IC50Bacterie of zero, replaces the value with a
 * default, recalculates the mixtures that contain them, writes the results back with SQL updates
 * and warns the user. GetAllFloatProperty uses reflection to gather numeric PropertyDataStruct
 * values, and the separator methods detect and rewrite separators in those values, including
 * values stored in serialized sub-graphs. Document change events update the twinkle node list.
 * Adding or removing a layer runs inside a named undo transaction, so the undo and redo handlers
 * can rebuild the layer list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Database;
using TorvoVo.Forms;
using TorvoVo.nodes;
using WeifenLuo.WinFormsUI.Docking;

namespace TorvoVo
{
    public partial class MainForm : Form, TorvoVo.DataUtils.IAppStatus
    {
        /// <summary>
        /// Returns true only when at least one non-mixture component has IC50Bacterie exactly 0;
        /// components with a null value are skipped. The steps run in a fixed order. Plain
        /// components are corrected first and the ids of their mixtures are collected. The mixtures
        /// are then recalculated from the already corrected components. Finally every changed row
        /// is written in a single pass.
        /// </summary>
        private bool CheckStofIC50Bacterie()
        {
            bool hasError = false;
            string InvalidStofs = "";
            List<Components> List_InvalidStofs = new List<Components>();
            List<int> List_InvalidMixtureId = new List<int>();

            // isMixture == 0 limits this first pass to plain components; mixtures are handled in
            // the second pass below.
            DataProvider.ProteusEntities.Components.Where(v => v.IC50Bacterie != null && v.IC50Bacterie == 0 && v.isMixture == 0)
                                                   .ToList()
                                                   .ForEach(v =>
                                                    {
                                                        if (!hasError)
                                                        {
                                                            hasError = true;
                                                        }

                                                        // The default Constant.IC50Bacterie is scaled by
                                                        // FromSIUnit of the component's GUI unit; with a
                                                        // default of 2 and FromSIUnit 1000 the stored value
                                                        // becomes 2000. If no unit is found, the value stays
                                                        // 0, but the component is still added to the update
                                                        // list.
                                                        MeasurementUnit srcMu = ManageComponentHelper.GetMeasurementUnit(v.IC50BacterieGuiUnit, DataProvider.MeasurementUnits.ToList());
                                                        if (srcMu != null)
                                                        {
                                                            v.IC50Bacterie = Constant.IC50Bacterie * srcMu.FromSIUnit;
                                                        }

                                                        List_InvalidStofs.Add(v);

                                                        // Each name is appended with a trailing comma, and
                                                        // the combined text is shown in the warning dialog.
                                                        InvalidStofs += "Stof '" + v.Name + "',";

                                                        //record the mixture id
                                                        DataProvider.ProteusEntities.MixtureComponents.Where(m => m.MixComponentID == v.ComponentID).ToList().ForEach(m =>
                                                            List_InvalidMixtureId.Add(m.ComponentID));
                                                    });

            // A mixture that contains two corrected components has its id recorded twice, but this
            // Contains filter still visits each mixture only once.
            DataProvider.ProteusEntities.Components.Where(v => List_InvalidMixtureId.Contains(v.ComponentID)).ToList().ForEach(v =>
            {
                List<Components> Targets = new List<Components>();
                List<double> Percents = new List<double>();

                InvalidStofs += "Mengsel '" + v.Name + "',";

                DataProvider.ProteusEntities.MixtureComponents.Where(m => m.ComponentID == v.ComponentID).ToList().ForEach(m =>
                {
                    // Targets and Percents are appended together so their indexes stay aligned.
                    // Massafractie is a percentage, so dividing by 100 gives the fraction
                    // CalculateMixture expects; for example 25 becomes 0.25.
                    Targets.Add(DataProvider.ProteusEntities.Components.Where(s => s.ComponentID == m.MixComponentID).FirstOrDefault());
                    Percents.Add(Convert.ToDouble(m.Massafractie) / 100);
                });

                // Only IC50Bacterie is taken from the computed composite; its other values are not
                // used.
                Components c = ManageComponentHelper.CalculateMixture(Targets.ToArray(), Percents.ToArray());
                v.IC50Bacterie = c.IC50Bacterie;

                List_InvalidStofs.Add(v);
            });

            // Mixtures are written only inside this branch, which runs only when a plain component
            // was found; mixture ids are collected only from such components anyway.
            if (hasError)
            {
                string connectionString = SqlCeHelper.GetDataSource(DataProvider.FilePath);

                foreach (Components v in List_InvalidStofs)
                {
                    string query = "Update Components Set IC50Bacterie = {0} where ComponentID = {1}";
                    // ToString follows the current culture, so a comma decimal separator is
                    // replaced to keep the SQL literal numeric; for example "0,5" becomes "0.5".
                    query = String.Format(query, v.IC50Bacterie.ToString().Replace(",", "."), v.ComponentID);

                    SqlCeHelper.ExecuteNonQuery(query, connectionString);
                }

                Utils.CommonDialogs.ShowWarningDialog(Resources.MainForm.Warning_IC50b, Constant.IC50Bacterie, InvalidStofs);
            }

            return hasError;
        }

        /// <summary>
        /// Lets VersionUpgrade adapt the database to the project's version number. Any returned
        /// messages are shown one per line in a scrollable warning box; an empty list shows
        /// nothing.
        /// </summary>
        private void HandleDatabaseCompatibility(string connectionString)
        {
            List<string> messages = VersionUpgrade.HandleDatabaseCompatibilty(SqlCeHelper.GetProjectVersionNo(), connectionString);

            if (messages.Count > 0)
            {
                StringBuilder stb = new StringBuilder();
                messages.ForEach(v => { stb.Append(v).AppendLine(); });

                ScrollableMsgBox.Show(this, stb.ToString(), Resources.GeneralForm.MSG_WarningCaption);
            }
        }

        /// <summary>
        /// Same pattern as HandleDatabaseCompatibility, except that the upgrade also receives the
        /// graph view so it can adjust the diagram content.
        /// </summary>
        private void HandleVersionCompatibility(GraphView gView, string connectionString)
        {
            List<string> messages = VersionUpgrade.HandleVersionCompatibilty(SqlCeHelper.GetProjectVersionNo(), gView, connectionString);

            if (messages.Count > 0)
            {
                StringBuilder stb = new StringBuilder();
                messages.ForEach(v => { stb.Append(v).AppendLine(); });

                ScrollableMsgBox.Show(this, stb.ToString(), Resources.GeneralForm.MSG_WarningCaption);
            }
        }

        /// <summary>
        /// Replaces the given separator with the current culture's decimal separator in every
        /// numeric property value of the top-level units in gView. For example, with separator "."
        /// under a culture that uses a comma, "1.5" becomes "1,5". Units inside sub-graphs are not
        /// reached here; ResetUnitSubGraphView handles them.
        /// </summary>
        public void FormatPropertyValue(GoView gView, string separator)
        {
            var AllUnit = Calculation.GetAllUnitsNotIncludeSubNodes(gView);

            var AllPropertyValues = GetAllFloatProperty(AllUnit);
            foreach (var APD in AllPropertyValues)
            {
                APD.propertyValue = APD.propertyValue.Replace(separator, System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            }
        }

        /// <summary>
        /// 获取所有的float型属性
        /// 　NodeData的属性包括：PropertyDataStruct和其他类型，只提取PropertyDataStruct
        /// 　PropertyDataStruct中包括了name、voorkeursunit、unit、stdv和index，我们只关心这几个属性的值
        /// </summary>
        /// <param name="allUnit">所有单元，但是不包括子图中的单元</param>
        /// <returns></returns>
        public List<subgraphing.PropertyDataStruct> GetAllFloatProperty(List<nodes.APUNode> allUnit)
        {
            //将所有的float型属性放到AllPropertyValues中
            List<subgraphing.PropertyDataStruct> AllPropertyValues = new List<subgraphing.PropertyDataStruct>();
            // The public instance properties of each unit's data object are scanned one by one;
            // GetPropertyValue decides which of them count as numeric values.
            allUnit.ForEach(node =>
            {
                APUData NodeData = node.data;
                //获取NodeData中的所有属性
                PropertyInfo[] PIs = NodeData.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

                if (PIs == null)
                {
                    return;
                }

                foreach (PropertyInfo pi in PIs)
                {
                    subgraphing.PropertyDataStruct pdStruct = GetPropertyValue(NodeData, pi);
                    if (pdStruct != null)
                    {
                        AllPropertyValues.Add(pdStruct);
                    }
                }
            });
            return AllPropertyValues;
        }

        /// <summary>
        /// 判断当前属性是否为PropertyDataStruct类型（属性值没有任何意义），并且PropertyValue是数值类型
        /// </summary>
        /// <param name="pi">当前属性</param>
        /// <returns></returns>
        private subgraphing.PropertyDataStruct GetPropertyValue(APUData nodeData,
            PropertyInfo pi)
        {
            // A property qualifies only if its runtime type is exactly PropertyDataStruct;
            // subclasses fail the GetType comparison.
            object tempobj = pi.GetValue(nodeData, null);
            if (tempobj != null)
            {
                //当前属性的类型为PropertyDataStruct，提取pvalue,punit
                if (tempobj.GetType() == typeof(subgraphing.PropertyDataStruct))
                {
                    subgraphing.PropertyDataStruct tempStruct = tempobj as subgraphing.PropertyDataStruct;
                    // A value counts as numeric when it has a unit, or when its property name is
                    // one of the dispersion names, which carry no unit. Empty values and the
                    // NoData marker are excluded so they cannot affect separator handling.
                    if (!string.IsNullOrEmpty(tempStruct.propertyUnit) || this.isdispersieXY(tempStruct.propertyName))
                    {
                        if (!string.IsNullOrEmpty(tempStruct.propertyValue) && (tempStruct.propertyValue != Resources.strings.NoData))
                        {
                            return tempStruct;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Scans values including those of units inside sub-graphs and stops at the first value for
        /// which GetDecimalPoint returns a one-character result. If no value produces such a
        /// result, whatever the last call returned is passed back. With no values at all, the
        /// result is an empty string.
        /// </summary>
        public string GetProjectDecimalSeparator(GraphView gView)
        {
            List<nodes.APUNode> listNode = nodes.Calculation.GetAllUnitsIncludeSubNodes(gView);
            List<subgraphing.PropertyDataStruct> allValues = GetAllFloatProperty(listNode);

            string strDecimal = string.Empty;

            foreach (subgraphing.PropertyDataStruct PDS in allValues)
            {
                strDecimal = VersionUpgrade.GetDecimalPoint(PDS.propertyValue);
                if (!string.IsNullOrEmpty(strDecimal) && strDecimal.Length == 1)
                {
                    break;
                }
            }

            return strDecimal;
        }

        /// <summary>
        /// An exact, case-sensitive match against six property names.
        /// </summary>
        private bool isdispersieXY(string name)
        {
            if (name == "Dispersie x" || name == "Dispersie y"
                        || name == "Dispersie X" || name == "Dispersie Y"
                        || name == "Getijgemiddelde Dispersie x" || name == "Getijgemiddelde Dispersie y")
                return true;
            return false;
        }

        /// <summary>
        /// 采用顶层的decimal separator更新子图中的property的Value
        /// </summary>
        public void ResetUnitSubGraphView(string separator)
        {
            // Only top-level units are visited. Each unit that holds a serialized sub-graph gets a
            // fresh GraphView built from its buffer. The values in that view are reformatted and
            // the document is serialized back into graphDocBuffer, so the change is kept in the
            // stored bytes.
            List<nodes.APUNode> listNode = nodes.Calculation.GetAllUnitsNotIncludeSubNodes(myView);
            if (listNode == null)
            {
                return;
            }

            foreach (nodes.APUNode node in listNode)
            {
                if (node.graphDocBuffer != null)
                {
                    node.subGraphView = new GraphView();
                    node.subGraphView.Document = GraphDoc.ToGraphDoc(node);
                    this.FormatPropertyValue(node.subGraphView, separator);
                    node.graphDocBuffer = GraphDoc.ToBytes(node.subGraphView.Document);
                }
            }
        }

        private void undoToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // The presentation name must be read before Undo, because afterwards it describes the
            // next step. When the step is a layer add or remove, InitializeLagen rebuilds the
            // layer list control, which is filled outside the document and would otherwise show
            // stale layers.
            if (myView.Document.UndoManager.UndoPresentationName == ADD_LAYER ||
                myView.Document.UndoManager.UndoPresentationName == REMOVE_LAYER)
            {
                myView.Document.Undo();
                InitializeLagen();
            }
            else
            {
                myView.Document.Undo();
            }
        }

        private void redoToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Mirrors the undo handler. The redo name is checked first so the layer list is
            // rebuilt only after a layer transaction is redone.
            if (myView.Document.UndoManager.RedoPresentationName == ADD_LAYER ||
                myView.Document.UndoManager.RedoPresentationName == REMOVE_LAYER)
            {
                myView.Document.Redo();
                InitializeLagen();
            }
            else
            {
                myView.Document.Redo();
            }
        }

        private void cutToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // The Edit menu items delegate directly to the view's clipboard and selection
            // commands.
            myView.EditCut();
        }

        private void copyToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            myView.EditCopy();
        }

        private void pasteToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            myView.EditPaste();
        }

        private void deleteToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            myView.EditDelete();
        }

        private void selectAllToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            myView.SelectAll();
        }

        /// <summary>
        /// Sends document changes to the twinkle list updates. Each matching branch returns, so a
        /// link event with sub-hint 1302 or 1303 never reaches the hint checks below. Hint 1501
        /// matches on either Hint or SubHint and is acted on only when GoObject is set. All other
        /// hints are ignored.
        /// </summary>
        private void myView_DocumentChanged(System.Object sender, GoChangedEventArgs evt)
        {
            if (evt.Object is IGoLink &&
                (evt.SubHint == 1302 ||
                evt.SubHint == 1303))
            {
                // Called without arguments, this rebuilds the whole twinkle list.
                RefreshTwinkleNodeList();
                return;
            }

            if (evt.Hint == 902)
            {
                this.GenerateTwinkleNodeListForInsertedObject(evt);

                // After an insert or a removal, data validation and the node combo box are also
                // refreshed; the other branches skip this.
                this.DataValidate(false);
                this.UpdateNodeComboBox();
                return;
            }

            if (evt.Hint == 903)
            {
                this.GenerateTwinkleNodeListForRemovedObject(evt);

                this.DataValidate(false);
                this.UpdateNodeComboBox();

                return;
            }

            if (evt.Hint == 201 ||
                evt.Hint == 100 ||
                evt.Hint == 108 ||
                evt.Hint == 110)
            {
                // evt.Object is cast to APUNode; any other object type yields null.
                this.RefreshTwinkleNodeList(evt.Object as APUNode, false);
                return;
            }

            if (evt.Hint == 1501 ||
                  evt.SubHint == 1501)
            {
                if (evt.GoObject != null)
                {
                    this.GenerateTwinkleNodeListForChangedText(evt);
                }
            }
        }

        /// <summary>
        /// 当开启节点闪烁功能时，查询改变节点所属links上的node，生成待闪烁节点集合
        /// </summary>
        /// <param name="evt">graphic model发生改变的事件</param>
        private void GenerateTwinkleNodeListForInsertedObject(GoChangedEventArgs evt)
        {
            //重置闪烁节点列表
            if (evt.Object is IGoLink)
            {
                this.RefreshTwinkleNodeList();
            }
        }

        /// <summary>
        /// 当开启节点闪烁功能时，查询改变节点所属links上的node，生成待闪烁节点集合
        /// </summary>
        /// <param name="evt">graphic model发生改变的事件</param>
        private void GenerateTwinkleNodeListForRemovedObject(GoChangedEventArgs evt)
        {
            //当去除Link时，闪烁link前后的node
            if (evt.Object is IGoLink)
            {
                IGoLink link = evt.Object as IGoLink;
                // An endpoint is refreshed with the flag set to true only when its port reports
                // exactly one link.
                if (link.FromPort.LinksCount == 1)
                {
                    this.RefreshTwinkleNodeList(link.FromNode as GoObject, true);
                }

                if (link.ToPort.LinksCount == 1)
                {
                    this.RefreshTwinkleNodeList(link.ToNode as GoObject, true);
                }
            }

            //当去除Node时，闪烁node相关的link连接的其他node
            if (evt.Object is APUNode)
            {
                APUNode node = evt.Object as APUNode;
                // For a removed unit, the node at the far end of each of its links is refreshed
                // with the flag false; the unit itself is skipped by the inequality checks.
                foreach (IGoLink link in node.Links)
                {
                    if (link.FromNode != node)
                    {
                        this.RefreshTwinkleNodeList(link.FromNode as APUNode, false);
                    }

                    if (link.ToNode != node)
                    {
                        this.RefreshTwinkleNodeList(link.ToNode as APUNode, false);
                    }
                }
            }
        }

        /// <summary>
        /// 当开启节点闪烁功能时，查询改变节点所属links上的node，生成待闪烁节点集合
        /// </summary>
        /// <param name="evt">graphic model发生改变的事件</param>
        private void GenerateTwinkleNodeListForChangedText(GoChangedEventArgs evt)
        {
            // A text change in a unit's label refreshes only that unit; any other text change
            // rebuilds the whole list.
            if ((evt.Object is GoText)
                && ((evt.Object as GoText).ParentNode is APUNode))
            {
                this.RefreshTwinkleNodeList((evt.Object as GoText).ParentNode as APUNode, false);
                return;
            }

            this.RefreshTwinkleNodeList();
        }

        /// <summary>
        /// View菜单中的checkbox状态显示，根据graphview的属性判断
        /// </summary>
        private void Tsmi_View_DropDownOpening(object sender, EventArgs e)
        {
            //!Indicatie onvolledige eenheden
            if (myView.showDefaultValuesIndication)
            {
                // The checkmarks are synced each time the menu opens, so they also reflect changes
                // made from toolbar buttons or code.
                Tsmi_ToggleOnvolledigeUnitsIndicator.Checked = true;
            }
            else
            {
                Tsmi_ToggleOnvolledigeUnitsIndicator.Checked = false;
            }

            //!Magnetisch raster
            if (myView.GridSnapDrag == GoViewSnapStyle.Jump)
            {
                Tsmi_ToggleSnap.Checked = true;
            }
            else
            {
                Tsmi_ToggleSnap.Checked = false;
            }

            //!In een keer bepalen of achtergrond-raster zichtbaar is
            if (myView.GridStyle == GoViewGridStyle.Line)
            {
                Tsmi_GridAan.Checked = true;
            }
            else
            {
                Tsmi_GridAan.Checked = false;
            }
        }

        private void kiesAchtergrondToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            DialogResult dialogresult;
            dialogresult = openFileDialog1.ShowDialog();
            if (dialogresult == DialogResult.OK)
            {
                // The chosen path is stored in bgFileName and set as the Name of the shared
                // backGroundImage object, which the on and off handlers reuse.
                bgFileName = openFileDialog1.FileName;
                try
                {
                    backGroundImage.Name = bgFileName;
                    Console.WriteLine(bgFileName);
                    Console.WriteLine(dialogresult);
                    myView.BackgroundLayer.Add(backGroundImage);

                    //Extend the document bounds to include the whole picture
                    GoDocument doc = myView.Document;
                    // The document bounds are widened to include the picture so the view can
                    // scroll over all of it. Only an IOException is caught, and it is written to
                    // the console.
                    doc.Bounds = RectangleF.Union(doc.Bounds, backGroundImage.Bounds);
                }
                catch (IOException ex)
                {
                    Console.WriteLine(ex.StackTrace);
                }
            }
        }

        private void switchBackgroundOn(System.Object sender, System.EventArgs e)
        {
            // The on and off handlers add and remove the same backGroundImage instance rather than
            // creating a new one.
            myView.BackgroundLayer.Add(backGroundImage);
        }

        private void switchBackgroundOff(System.Object sender, System.EventArgs e)
        {
            myView.BackgroundLayer.Remove(backGroundImage);
        }

        private void gridAanToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // The grid and snap toggles are called with a null sender; the view decides the new
            // state itself.
            myView.GridStyleOn(null, new EventArgs());
        }

        private void toggleSnapToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            myView.SnapStyleOn(null, new EventArgs());
        }

        private void zoomInToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            myView.ZoomIn();
        }

        private void zoomUitToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            myView.ZoomOut();
        }

        private void zoomNormaalToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            myView.ZoomNormal();
        }

        private void zoomPassendToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            myView.ZoomToFit();
        }

        /// <summary>
        /// Overview
        ///
        /// This is modeless.
        /// </summary>
        public GoOverview ShowOverview(GoView view)
        {
            // The overview window is created once and reused until it is closed; overview_Closed
            // clears both fields, so the next call builds a new window. The window is owned by the
            // main form and does not appear in the taskbar.
            if (myOverviewForm == null)
            {
                //setup the overview dialog
                GoOverview overview = new GoOverview();
                overview.BackColor = view.BackColor;

                Form f = new Form();
                f.Text = "Overview";
                overview.Dock = DockStyle.Fill;
                f.Controls.Add(overview);
                f.Size = new Size(320, 200);
                f.ShowInTaskbar = false;
                f.Owner = this;

                myOverviewForm = f;
                myOverview = overview;
                myOverviewForm.Closed += new EventHandler(overview_Closed);
            }

            //设置overview的显示
            setOverview(view);
            myOverview.Observed = view;
            myOverviewForm.Show();
            myOverview.ShowHorizontalScrollBar = GoViewScrollBarVisibility.Show;
            myOverview.ShowVerticalScrollBar = GoViewScrollBarVisibility.Show;
            return myOverview;
        }

        /// <summary>
        /// 修正myOverview的显示比例
        /// </summary>
        /// <param name="view"></param>
        protected void setOverview(GoView view)
        {
            // Each dimension that is at least as large as the overview gets a fitted scale with a
            // 3% margin; a dimension that fits keeps the current DocScale. For example, an
            // overview of 300×150 and a document of 1000×400 give width 300/1000/1.03 ≈ 0.291 and
            // height 150/400/1.03 ≈ 0.364. The smaller value, 0.291, is used.
            myOverview.ShowHorizontalScrollBar = GoViewScrollBarVisibility.Hide;
            myOverview.ShowVerticalScrollBar = GoViewScrollBarVisibility.Hide;

            //根据doc和myOverview的大小比例来动态调整myOverview的显示比例，保证文件在主界面显示部分能完整显示
            //如果文件小于myOverview的大小，则按照原来的比例显示，即DocScale = 1；否则按照比例缩小；
            float widthScale = myOverview.DocScale;
            float heightScale = myOverview.DocScale;
            if (view.Document.Size.Width >= myOverview.Width)
            {
                widthScale = myOverview.Size.Width / view.Document.Size.Width / 1.03f;
            }

            if (view.Document.Size.Height >= myOverview.Height)
            {
                heightScale = myOverview.Size.Height / view.Document.Size.Height / 1.03f;
            }

            float Final_DocScale;
            if (widthScale <= heightScale)
            {
                Final_DocScale = widthScale;
            }
            else
            {
                Final_DocScale = heightScale;
            }

            // The result is capped at the current DocScale, so each call either keeps the scale or
            // shrinks it.
            if (Final_DocScale >= myOverview.DocScale)
            {
                Final_DocScale = myOverview.DocScale;
            }

            myOverview.DocScale = Final_DocScale;
        }

        protected void overview_Closed(object sender, EventArgs evt)
        {
            // Comparing the sender means only the current overview window clears the shared
            // fields.
            if (sender == myOverviewForm)
            {
                myOverviewForm = null;
                myOverview = null;
            }
        }

        private void overviewToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            ShowOverview(myView);
        }

        private void expandNodesToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Positions are scaled by 1.2 relative to the document origin, for every object the
            // document enumerates. Links switch to scaling adjustment and recalculate their stroke
            // so they follow the moved nodes.
            foreach (GoObject obj in myView.Document)
            {
                GoNode node = obj as GoNode;
                if (node != null)
                {
                    double x = node.Position.X * 1.2;
                    double y = node.Position.Y * 1.2;
                    node.Position = new PointF((float)x, (float)y);
                }

                GraphLink link = obj as GraphLink;
                if (link != null)
                {
                    link.AdjustingStyle = GoLinkAdjustingStyle.Scale;
                    link.CalculateStroke();
                }
            }
        }

        private void collapseNodesToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Divides positions by 1.2, undoing an expand apart from float rounding; links are not
            // touched here.
            foreach (GoObject obj in myView.Document)
            {
                GoNode node = obj as GoNode;
                if (node != null)
                {
                    double x = node.Position.X / 1.2;
                    double y = node.Position.Y / 1.2;
                    node.Position = new PointF((float)x, (float)y);
                }
            }
        }

        private void toggleOnvolledigeUnitsIndicatorToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // The view reads this flag to mark units that still use default values; the View menu
            // checkmark reads it when the menu opens.
            myView.showDefaultValuesIndication = !myView.showDefaultValuesIndication;
        }

        private void toonVoorwaartsPadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myView.ShowForwardPathFromNode();
        }

        private void toonAchterwaartsPasToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myView.ShowBackwardPathFromNode();
        }

        /// <summary>
        /// A new layer name must differ from the ToString form of every existing layer identifier;
        /// a duplicate name shows an error, and no layer is added.
        /// </summary>
        private void Tsmi_NieuweLaag_Click(System.Object sender, System.EventArgs e)
        {
            AddLayerForm form = new AddLayerForm();

            if (form.ShowDialog() == DialogResult.OK)
            {
                string layerName = form.getLayerName();

                if (myView.Document.Layers.FirstOrDefault(v => v.Identifier.ToString() == layerName) == null)
                {
                    addLayer(layerName);
                }
                else
                {
                    Utils.CommonDialogs.ShowErrorDialog(Resources.MainForm.Layer_Exists, layerName);
                }
            }
        }

        /// <summary>
        /// Runs inside a transaction named ADD_LAYER, which the undo and redo handlers recognise.
        /// The new layer is inserted before the top layer and becomes the default layer, so new
        /// objects go into it. Its name is added to myLagen as checked and selected.
        /// </summary>
        public void addLayer(string layerName)
        {
            myView.Document.StartTransaction();

            GoLayer newLayer = myView.Document.Layers.CreateNewLayerBefore(myView.Document.Layers.Top);
            newLayer.Identifier = layerName;
            myView.Document.Layers.Default = newLayer;
            myLagen.Items.Add(layerName, true);
            myLagen.SelectedIndex = myLagen.Items.Count - 1;

            myView.Document.FinishTransaction(ADD_LAYER);
        }

        private void Tsmi_HuidigeLaagVerwijderen_Click(System.Object sender, System.EventArgs e)
        {
            // A layer must be selected. Removal also waits for confirmation in MessagesForm.
            if (myLagen.SelectedIndex < 0)
            {
                Utils.CommonDialogs.ShowWarningDialog(Resources.GeneralForm.Wrn_Select_Layer);
                return;
            }

            MessagesForm frm = new MessagesForm(Resources.GeneralForm.Wrn_Remove_Layer, Resources.GeneralForm.Wrn_Remove_Layer_Title);

            if (frm.ShowDialog() == DialogResult.OK)
            {
                myView.Document.StartTransaction();

                // The item and its index are captured before RemoveAt, because afterwards
                // SelectedItem would refer to a different entry.
                object selectedItem = myLagen.SelectedItem;
                int indx = myLagen.SelectedIndex;
                myLagen.Items.RemoveAt(myLagen.SelectedIndex);

                // The selection moves to the previous item. If the first item was removed, it
                // moves to the new first item, or to -1 when the list is empty.
                if (indx < 1)
                {
                    myLagen.SelectedIndex = myLagen.Items.Count > 0 ? 0 : -1;
                }
                else
                {
                    myLagen.SelectedIndex = indx - 1;
                }

                // The layer is found by the selected list item, which holds the name given to the
                // layer when it was created.
                GoLayer layerToRemove = myView.Document.Layers.Find(selectedItem);

                foreach (GoObject obj in layerToRemove.GetEnumerator())
                {
                    nodes.ProteusUnitNode node = obj as nodes.ProteusUnitNode;

                    if (node != null)
                    {
                        // The legend entry matching each ProteusUnitNode's text on the layer is
                        // removed before the layer itself.
                        int indx1 = myLegenda.Items.IndexOf(node.Text);

                        if (indx1 > -1)
                        {
                            myLegenda.Items.RemoveAt(indx1);
                        }
                    }
                }

                myView.Document.Layers.Remove(layerToRemove);
                // The transaction is finished with REMOVE_LAYER so undo and redo can rebuild the
                // layer list.
                myView.FinishTransaction(REMOVE_LAYER);
            }
        }

        public void groepeerUnitsMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Grouping wraps the selected units in a TreeSubGraph; ungrouping is left to the view.
            myView.MakeSubGraph(typeof(TreeSubGraph));
        }

        public void ongroepeerUnitsMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            myView.UnGroupUnits();
        }

        /// <summary>
        /// Two sets of menu items, these and the Tsmi_Align ones below, call the same view
        /// alignment methods.
        /// </summary>
        private void alignHorizontaalCenterToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            myView.AlignHorizontalCenters();
        }

        private void alignLinkerzijdeToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            myView.AlignLeftSides();
        }

        private void alignRechterzijdeToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            myView.AlignRightSides();
        }

        private void alignBovenzijdeToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            myView.AlignTops();
        }

        private void alignVerticaalMiddenToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            myView.AlignVerticalCenters();
        }

        private void alignOnderzijdeToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            myView.AlignBottoms();
        }

        private void Tsmi_AlignLeftMenu_Click(System.Object sender, System.EventArgs e)
        {
            myView.AlignLeftSides();
        }

        private void Tsmi_AlignCenterMenu_Click(System.Object sender, System.EventArgs e)
        {
            myView.AlignHorizontalCenters();
        }

        private void Tsmi_AlignRightMenu_Click(System.Object sender, System.EventArgs e)
        {
            myView.AlignRightSides();
        }

        private void Tsmi_AlignTopMenu_Click(System.Object sender, System.EventArgs e)
        {
            myView.AlignTops();
        }

        private void Tsmi_AlignVerticalCenterMenu_Click(System.Object sender, System.EventArgs e)
        {
            myView.AlignVerticalCenters();
        }

        private void Tsmi_AlignBottomMenu_Click(System.Object sender, System.EventArgs e)
        {
            myView.AlignBottoms();
        }

        private void Tsmi_DockAllePanelen_Click(System.Object sender, System.EventArgs e)
        {
            // The properties panel is docked to the right of DP_MainPanel first, because the other
            // two panels dock into its pane.
            this.unitPropertiesPanel.Show(this.DP_MainPanel, DockState.DockRight);
            // A panel hidden from the Tools menu is shown again: docking a hidden panel throws.
            this.lagenPanel.IsHidden = false;
            this.legendaDockPanel.IsHidden = false;

            // The layer and legend panels become tabs in the properties pane at positions 1 and 2.
            this.lagenPanel.DockTo(this.unitPropertiesPanel.PanelPane, DockStyle.Fill, 1);
            this.legendaDockPanel.DockTo(this.unitPropertiesPanel.PanelPane, DockStyle.Fill, 2);

            // The properties panel is activated last so its tab ends up in front.
            this.lagenPanel.Activate();
            this.legendaDockPanel.Activate();
            this.unitPropertiesPanel.Activate();
        }
    }
}
