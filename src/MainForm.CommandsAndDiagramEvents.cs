/*
 * Handles menu and toolbar commands and the diagram view's events for the main window, and keeps
 * the docked tool panels, the legend, the layer list and the property browser in step with the
 * diagram. The menu toggles find each tool panel by walking up from a hosted control to its
 * PanelForm. The three calculation commands follow one order: check that no background job is
 * running, validate, commit grid edits, then start calculateWorker behind a progress form. A node
 * button stores a prototype node in selectedNodeInToolbar, and the next click on empty background
 * copies that prototype into the document. The blink timer shares listUnit, which holds each
 * node's original image size, and listTwinkleNode with the click and edit handlers.
 */
using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Forms;
using TorvoVo.nodes;
using TorvoVo.Properties;
using TorvoVo.Resources;
using TorvoVo.subgraphing;
using TorvoVo.Utils;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace TorvoVo
{
    public partial class MainForm : Form, IAppStatus
    {
        /// <summary>
        /// Shows the language picker centred on the main form. On OK this handler changes nothing
        /// in the open UI; it only tells the user that the choice needs a restart.
        /// </summary>
        private void Tsmi_Languagechoice_Click(object sender, EventArgs e)
        {
            LanguageChoice languageChoice = new LanguageChoice()
            {
                StartPosition = FormStartPosition.CenterParent
            };

            if (languageChoice.ShowDialog() == DialogResult.OK)
            {
                CommonDialogs.ShowInfoDialog(strings.Restart_Let_Setting_Effect);
            }
        }

        /// <summary>
        /// Walks up the Parent chain until it reaches a PanelForm. It returns null for a null
        /// control, for a control with no parent, or when the walk reaches this MainForm first, so
        /// a control placed straight on the main window has no panel. Example: myLegenda inside a
        /// container inside a PanelForm takes one recursive step and returns that PanelForm.
        /// </summary>
        private PanelForm GetPanelForm(Control c)
        {
            if (c == null || c.Parent == null || c.Parent == this)
            {
                return null;
            }

            if (c.Parent is PanelForm)  
            {
                return c.Parent as PanelForm;
            }

            return GetPanelForm(c.Parent);
        }

        /// <summary>
        /// A null form means the control is not hosted in a panel, so the menu toggle does nothing
        /// and does not throw.
        /// </summary>
        private void HideOrActivateDockPanel(PanelForm form, bool flg)
        {
            if (form == null)
            {
                return;
            }
            if (flg)
            {
                // DockState is set before Activate, so a panel that is shown again always goes
                // back to the right edge, even if the user had moved it somewhere else.
                form.DockState = WeifenLuo.WinFormsUI.Docking.DockState.DockRight;
                form.Activate();
            }
            else
            {
                form.Hide();
            }
        }

        private void Tsmi_DataExplorer_CheckedChanged(object sender, EventArgs e)
        {
            // The three CheckedChanged handlers copy a menu item's check state to the panel that
            // hosts the given control. If the sender is not a ToolStripMenuItem, the cast yields
            // null and reading Checked throws.
            HideOrActivateDockPanel(GetPanelForm(myUnitProperties), (sender as ToolStripMenuItem).Checked);
        }

        private void Tsmi_LagenOverview_CheckedChanged(object sender, EventArgs e)
        {
            HideOrActivateDockPanel(GetPanelForm(myLagen), (sender as ToolStripMenuItem).Checked);
        }

        private void Tsmi_Legenda_CheckedChanged(object sender, EventArgs e)
        {
            HideOrActivateDockPanel(GetPanelForm(myLegenda), (sender as ToolStripMenuItem).Checked);
        }

        /// <summary>
        /// Copies panel visibility into a menu check mark: unchecked when the control has no
        /// hosting panel or the panel is hidden. When Checked actually changes, CheckedChanged
        /// fires, so the toggle handlers above run again with the state just read.
        /// </summary>
        private void SetMenuToolsStatus(PanelForm panelForm, ToolStripMenuItem toolMenuItem)
        {
            if (panelForm == null || panelForm.IsHidden)
            {
                toolMenuItem.Checked = false;
            }
            else
            {
                toolMenuItem.Checked = true;
            }
        }

        /// <summary>
        /// Refreshes all three check marks each time the Tools menu is clicked, because a panel can
        /// be hidden through its own window controls without going through these menu items.
        /// </summary>
        private void Tsmi_Tools_Click(object sender, EventArgs e)
        {
            SetMenuToolsStatus(GetPanelForm(myUnitProperties), Tsmi_DataExplorer);
            SetMenuToolsStatus(GetPanelForm(myLagen), Tsmi_LagenOverview);
            SetMenuToolsStatus(GetPanelForm(myLegenda), Tsmi_Legenda);
        }

        private void Tsmi_Stoffen_Click(object sender, EventArgs e)
        {
            OpenStoffenEditor();
        }

        /// <summary>
        /// AutoOpened is true exactly when a component name is passed. Tsmi_Stoffen_Click passes
        /// none and gets the default empty string. The FormClosed handler is attached before
        /// ShowDialog so that it runs when the modal editor closes.
        /// </summary>
        private void OpenStoffenEditor(string Stof = "")
        {
            ManageComponents mc = new ManageComponents()
            {
                Owner = this,
                AutoOpened = Stof != "",
                Stof = Stof,
                StartPosition = FormStartPosition.CenterParent
            };
            mc.FormClosed += new FormClosedEventHandler(Mc_FormClosed);
            mc.ShowDialog();
        }

        private void Mc_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The result of DataValidate is ignored here. The calculation handlers pass true and
            // stop on failure; this call passes false.
            DataValidate(false); // update stof combo box
        }

        /// <summary>
        /// Starts the calculation with the questionnaire. First it refuses if a background job is
        /// running. Then it resets the selection flag and old property error messages before
        /// validating, so errors from an earlier run are not shown again. Unlike the two handlers
        /// below, it neither checks for loops nor asks for a calculation name.
        /// </summary>
        private void berekenRisicosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CheckBackgroundAlreadyRun())
            {
                return;
            }
            Calculation.CalculationSelection = false;
            Calculation.ClearPropertyErrorMessages();
            if (!DataValidate(true))
            {
                return;
            }
            // Commits any grid cell still in edit mode, so a value the user typed but has not yet
            // committed is part of the data the worker reads.
            myUnitProperties.myGrids.ForEach(item => item.EndEdit());
            Calculation.CalculationWithQuestionnaire = true;

            // A new progress form is created for every run and bound to the same calculateWorker.
            // RunWorkerAsync comes last, after all flags are set, because the worker reads them.
            progressForm = new CalculationProgressForm(calculateWorker);
            progressForm.Show();
            calculateWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs the calculation without the questionnaire, in the same order as the handler above,
        /// with two extra steps after validation: a loop check and a modal name dialog. The name
        /// dialog's result is not inspected, so the calculation starts however that dialog is
        /// closed.
        /// </summary>
        private void Tsmi_BerekenRisWithoutQ_Click(object sender, EventArgs e)
        {
            if (CheckBackgroundAlreadyRun())
            {
                return;
            }
            Calculation.CalculationSelection = false;
            Calculation.ClearPropertyErrorMessages();
            if (!DataValidate(true))
            {
                return;
            }

            // A non-null result from GetLoopPath is a description of a loop in the flow graph. It
            // is shown in the error dialog and the calculation is abandoned.
            var loopPath = Calculation.GetLoopPath(myView);
            if (loopPath != null)
            {
                CommonDialogs.ShowErrorDialog(CalculationMSG.PathIsLoop, loopPath);
                return;
            }

            new CalculationName().ShowDialog();
            myUnitProperties.myGrids.ForEach(item => item.EndEdit());
            Calculation.CalculationWithQuestionnaire = false;

            progressForm = new CalculationProgressForm(calculateWorker);
            progressForm.Show();
            calculateWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Identical to Tsmi_BerekenRisWithoutQ_Click except that CalculationSelection is true. It
        /// is set before DataValidate and before the worker starts, so both run in selection mode.
        /// </summary>
        private void Tsmi_BerekenGeselecteerde_Click(object sender, EventArgs e)
        {
            if (CheckBackgroundAlreadyRun())
            {
                return;
            }
            Calculation.CalculationSelection = true;
            Calculation.ClearPropertyErrorMessages();
            if (!DataValidate(true))
            {
                return;
            }

            var loopPath = Calculation.GetLoopPath(myView);
            if (loopPath != null)
            {
                CommonDialogs.ShowErrorDialog(CalculationMSG.PathIsLoop, loopPath);
                return;
            }

            new CalculationName().ShowDialog();
            myUnitProperties.myGrids.ForEach(item => item.EndEdit());
            Calculation.CalculationWithQuestionnaire = false;

            progressForm = new CalculationProgressForm(calculateWorker);
            progressForm.Show();
            calculateWorker.RunWorkerAsync();
        }

        /// <summary>
        /// The selected-units calculation runs only when SelectHighlightNodes returns true. This
        /// handler does no checks of its own; the background-job check, validation and loop check
        /// all happen in the handler it calls.
        /// </summary>
        private void Tsmi_CalculateHighlightPath_Click(object sender, EventArgs e)
        {
            if (Calculation.SelectHighlightNodes(myView))
            {
                Tsmi_BerekenGeselecteerde_Click(sender, e);
            }
        }

        /// <summary>
        /// Opens the calculation results through backgroundWaiting and a WaitingForm instead of
        /// calculateWorker. It resets CalculationSelection but does no validation and clears no
        /// error messages.
        /// </summary>
        private void RekenResultaatMenu_Click(object sender, EventArgs e)
        {
            if (CheckBackgroundAlreadyRun())
            {
                return;
            }
            Calculation.CalculationSelection = false;
            waitingForm = new WaitingForm();
            waitingForm.Show();
            this.backgroundWaiting.RunWorkerAsync();
        }

        /// <summary>
        /// A report is built only when the section dialog returns OK. ReportMain is shown without a
        /// modal loop, so the main window stays usable while it is open.
        /// </summary>
        private void rapportageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var ReportSectionChoice = new ReportSectionChoice();

            if (ReportSectionChoice.ShowDialog() == DialogResult.OK)
            {
                var rm = new ReportMain(myView, ReportSectionChoice.Result);
                rm.Show();
            }
        }

        /// <summary>
        /// Builds the hh.exe argument as the full CHM path, then "::/", then a page name. "::/" is
        /// the CHM syntax for addressing a page inside the compiled help file.
        /// </summary>
        private void helpToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            string path = "hh.exe ";
            string chmPath = Path.Combine(Application.StartupPath, HelpKeywords.HelpFile_Path);
            string helpPath = "::/";

            // A node-specific page is used only when the primary selection is an APUNode. An empty
            // selection, or a selection whose primary object is not an APUNode, falls through to
            // the general graph-view page.
            if (myView.Selection.Count > 0)
            {
                APUNode node = myView.Selection.Primary as APUNode;
                if (node != null)
                {
                    helpPath += HelpHelper.GetHelpHtmlForMainform(node);
                    Process.Start(path, chmPath + helpPath);
                    return;
                }
            }
            helpPath += HelpKeywords.MainForm_GraphViewHtm;
            Process.Start(path, chmPath + helpPath);
        }

        private void Tsmi_About_Click(object sender, EventArgs e)
        {
            About about = new About();
            about.ShowDialog();
        }

        private void Tsmi_Disclaimer_Click(object sender, EventArgs e)
        {
            Disclaimer disclaimer = new Disclaimer();
            disclaimer.ShowDialog();
        }

        /// <summary>
        /// Each node button stores a new prototype in selectedNodeInToolbar and places nothing
        /// itself. Pressing another button before clicking the canvas replaces the pending
        /// prototype. Some buttons create the same type: toolStripButton1 and bulkopslagButton,
        /// toolStripButton6 and overslagSpoorButton, standaardPutButton and putButton.
        /// </summary>
        private void toolStripButton1_Click_1(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new BulkOpslagNode();
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new StukgoedOpslagNode();
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new ProductieUnitNode();
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new LeidingNode();
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new OverslagSpoorNode();
        }

        private void estuariumButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new EstuariumNode();
        }

        private void slootButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new SlootNode();
        }

        private void stagnantWaterButton_Click_1(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new StagnantWaterNode();
        }

        private void overslagBulkschipButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new OverslagSchipBulkschipNode();
        }

        private void overslagSchipStukgoedButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new OverslagSchipStukgoedNode();
        }

        private void overslagWegButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new OverslagWegNode();
        }

        private void userDefinedButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new UserDefinedNode();
        }

        private void standaardPutButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new PutNode();
        }

        private void pompPutButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new PompPutNode();
        }

        private void rioolButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new RioolNode();
        }

        private void bwziButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new BedrijfsZuiveringNode();
        }

        private void QSplitterButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new QSplitterNode();
        }

        private void rivierButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new RivierNode();
        }

        private void meerButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new MeerNode();
        }

        private void rwziButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new RWZINode();
        }

        private void putButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new PutNode();
        }

        private void skimmerButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new SkimmerNode();
        }

        private void pSplitterButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new PSplitterNode();
        }

        private void bulkopslagButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new BulkOpslagNode();
        }
        /// <summary>
        /// Besides storing the prototype, this handler paints its own button yellow. The cast
        /// assumes the sender is a ToolStripButton.
        /// </summary>
        private void overslagSpoorButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new OverslagSpoorNode();
            ((ToolStripButton)sender).BackColor = System.Drawing.Color.Yellow;
        }
        private void kanaalButton_Click(object sender, EventArgs e)
        {
            this.selectedNodeInToolbar = new KanaalNode();
        }

        /// <summary>
        /// The toolbar buttons forward to the menu handlers so that both paths run the same code.
        /// Tsb_New passes null for both arguments, so NewToolStripMenuItem_Click must not use
        /// sender or e.
        /// </summary>
        private void Tsb_New_Click(object sender, EventArgs e)
        {
            NewToolStripMenuItem_Click(null, null);
        }

        private void Tsb_Print_Click(object sender, EventArgs e)
        {
            printToolStripMenuItem_Click(sender, e);
        }

        private void Tsb_Cut_Click(object sender, EventArgs e)
        {
            cutToolStripMenuItem_Click(sender, e);
        }

        private void Tsb_Copy_Click(object sender, EventArgs e)
        {
            copyToolStripMenuItem_Click(sender, e);
        }

        private void Tsb_Paste_Click(object sender, EventArgs e)
        {
            pasteToolStripMenuItem_Click(sender, e);
        }

        private void Tsb_Help_Click(object sender, EventArgs e)
        {
            helpToolStripMenuItem1_Click(sender, e);
        }

        /// <summary>
        /// The toolbar calculate button runs the variant without the questionnaire, with its loop
        /// check and name dialog.
        /// </summary>
        private void Tsb_Calculate_Click(object sender, EventArgs e)
        {
            Tsmi_BerekenRisWithoutQ_Click(sender, e);
        }

        private void Tsb_RekenResultaat_Click(object sender, EventArgs e)
        {
            RekenResultaatMenu_Click(sender, e);
        }

        private void Tsb_Rapport_Click(object sender, EventArgs e)
        {
            rapportageToolStripMenuItem_Click(sender, e);
        }

        private void tsbStoffen_Click(object sender, EventArgs e)
        {
            Tsmi_Stoffen_Click(sender, e);
        }
        #region Graph Events
        /// <summary>
        /// The legend is rescanned only after a change, not before it. Changes made while
        /// SkipsUndoManager is set are ignored; twinkerTimer_Tick sets that flag, so node blinking
        /// does not trigger a rescan. The flag is read from myView.Document, not from the sender.
        /// </summary>
        private void Doc_Changed(object sender, GoChangedEventArgs e)
        {
            if (!e.IsBeforeChanging && !myView.Document.SkipsUndoManager)
            {
                AddDocItemsToLegenda(sender as GraphDoc);
            }
        }
        /// <summary>
        /// The order matters. The edit is validated first. Then the blink state for the node
        /// selected in the property browser is refreshed. The node combo box is updated last, so it
        /// shows the edited name.
        /// </summary>
        private void myView_ObjectEdited(object sender, GoSelectionEventArgs e)
        {
            ValidateHelper.myView_ObjectEdited(myUnitProperties, sender, e);

            RefreshTwinkleNodeList(myUnitProperties.SelectedNode, false);
            UpdateNodeComboBox();
        }

        /// <summary>
        /// Asks for confirmation once if any selected object is a GoSubGraph group. Cancel, No or
        /// Abort stops the whole deletion; any other result lets it go ahead. The loop returns
        /// after the first group, so several groups still give a single dialog, and a selection
        /// without groups shows none.
        /// </summary>
        private void goProteusDiagramView_SelectionDeleting(object sender, CancelEventArgs e)
        {
            foreach (GoObject n in myView.Selection)
            {
                if (n is GoSubGraph)
                {
                    MessagesForm mf = new MessagesForm(GeneralForm.Wrn_Delete_Group, GeneralForm.Wrn_Delete_Group_Title);
                    DialogResult d = mf.ShowDialog();
                    if (d == DialogResult.Cancel || d == DialogResult.No || d == DialogResult.Abort)
                    {
                        e.Cancel = true;
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Opens a modal detail editor for bulk storage, production unit or piece-goods storage
        /// nodes. The type comes from the ParentNode of the clicked part, so a double-click on a
        /// node's label or image both work. The clipboard is cleared before each editor opens. The
        /// blink state is refreshed only if the editor's acceptFlg is set. A double-clicked node of
        /// any other type does nothing.
        /// </summary>
        private void goProteusDiagramView_ObjectDoubleClicked(object sender, GoObjectEventArgs e)
        {
            GoObject selectedObj = e.GoObject;
            BulkOpslagNode bulkOpSlagChild = selectedObj.ParentNode as BulkOpslagNode;
            if (bulkOpSlagChild != null)
            {
                var BulkopslagForm = new BulkopslagForm
                {
                    Text = bulkOpSlagChild.Text,
                    parentNode = bulkOpSlagChild
                };
                DataUtil.ClipboardClear();
                BulkopslagForm.ShowDialog();

                if (BulkopslagForm.acceptFlg)
                {
                    RefreshTwinkleNodeList(selectedObj.ParentNode, false);
                }
            }

            ProductieUnitNode productieChild = selectedObj.ParentNode as ProductieUnitNode;
            if (productieChild != null)
            {
                var ProductieUnitForm = new ProductieUnitForm()
                {
                    Text = productieChild.Text,
                    parentNode = productieChild
                };
                DataUtil.ClipboardClear();
                ProductieUnitForm.ShowDialog();

                if (ProductieUnitForm.acceptFlg)
                {
                    RefreshTwinkleNodeList(selectedObj.ParentNode, false);
                }
            }

            StukgoedOpslagNode stukgoedChild = selectedObj.ParentNode as StukgoedOpslagNode;
            if (stukgoedChild != null)
            {
                var StukgoedopslagForm = new StukgoedopslagForm
                {
                    Text = stukgoedChild.Text,
                    parentNode = stukgoedChild
                };
                DataUtil.ClipboardClear();
                StukgoedopslagForm.ShowDialog();

                if (StukgoedopslagForm.acceptFlg)
                {
                    RefreshTwinkleNodeList(selectedObj.ParentNode, false);
                }
            }
        }

        /// <summary>
        /// Places the pending prototype at the clicked point in document coordinates, but only
        /// while the default layer is visible. The early return while a background job runs also
        /// skips the help-keyword reset at the end.
        /// </summary>
        private void goProteusDiagramView_BackgroundSingleClicked(object sender, GoInputEventArgs e)
        {
            if (CheckBackgroundAlreadyRun())
            {
                return;
            }
            // add a node at this location
            if (selectedNodeInToolbar != null && myView.Doc.DefaultLayer.AllowView)
            {
                // A copy that is not a GoGeneralNode gets no bookkeeping, but the prototype is
                // still cleared below. So each button press places at most one node.
                GoGeneralNode newNode = myView.Doc.addCopyGoObject(this.selectedNodeInToolbar, e.DocPoint) as GoGeneralNode;
                if (newNode != null)
                {
                    // Records the new node's image size as its normal size. ResizeForTwinkleNode
                    // grows the image from this size and restores it.
                    NodeInfo info = new NodeInfo
                    {
                        Width = new decimal(newNode.Image.Width),
                        Height = new decimal(newNode.Image.Height)
                    };
                    listUnit.Add(newNode, info);

                    myView.SetBottomLabelText(NodeBottomLabelType);
                    ValidateHelper.InsertUnitName((APUNode)newNode);
                }
                this.selectedNodeInToolbar = null;
            }

            helpProvider1.SetHelpKeyword(myView, HelpKeywords.MainForm_GraphView);
            helpProvider1.SetHelpNavigator(myView, HelpNavigator.KeywordIndex);
        }

        /// <summary>
        /// Binds the property browser to the clicked node's data. For six transfer and user-defined
        /// node types, the data's showButton is called first. PropertyChangedEvent is assigned with
        /// "=", which replaces any earlier subscriber on that data object. Then the help keyword is
        /// set to the node-specific entry.
        /// </summary>
        private void goProteusDiagramView_ObjectSingleClicked(object sender, GoObjectEventArgs e)
        {
            GoObject selectedObj = e.GoObject;

            if (selectedObj.ParentNode is APUNode)
            {
                APUNode selectedNode = (APUNode)selectedObj.ParentNode;
                if (selectedNode is LeidingNode)
                {
                    ((LeidingData)selectedNode.data).showButton();
                }
                else if (selectedNode is OverslagSchipStukgoedNode)
                {
                    ((OverslagSchipStukgoedData)selectedNode.data).showButton();
                }
                else if (selectedNode is OverslagSchipBulkschipNode)
                {
                    ((OverslagSchipBulkschipData)selectedNode.data).showButton();
                }
                else if (selectedNode is OverslagSpoorNode)
                {
                    ((OverslagSpoorData)selectedNode.data).showButton();
                }
                else if (selectedNode is OverslagWegNode)
                {
                    ((OverslagWegData)selectedNode.data).showButton();
                }
                else if (selectedNode is UserDefinedNode)
                {
                    ((UserDefinedData)selectedNode.data).showButton();
                }

                SetUnitProperties(selectedNode.data);
                myUnitProperties.Document = myView.Document;
                myUnitProperties.ParentNode = null;
                myUnitProperties.SelectedNode = selectedNode;
                selectedNode.data.PropertyChangedEvent = new PropertyChanged(PropertyChanged);

                helpProvider1.SetHelpKeyword(myView, HelpHelper.GetHelpKeywordForMainform(selectedNode));
                helpProvider1.SetHelpNavigator(myView, HelpNavigator.KeywordIndex);
            }
        }

        /// <summary>
        /// Callback from the node data. It rebinds the browser to the same data object;
        /// propertyName is not used.
        /// </summary>
        private void PropertyChanged(string propertyName, APUData data)
        {
            SetUnitProperties(data);
        }

        /// <summary>
        /// Sets the browser's object and subscribes its events with "+=". The validating event gets
        /// two handlers: the data's own check runs first, then the form's PropertyValueValidating.
        /// </summary>
        public void SetUnitProperties(APUData data)
        {
            myUnitProperties.SelectedObject = data;
            myUnitProperties.validating += new ProteusPropertyBrowser.PropertyValueValidatingDelegate(data.PropertyValueValidating);
            myUnitProperties.validating += new ProteusPropertyBrowser.PropertyValueValidatingDelegate(PropertyValueValidating);
            myUnitProperties.validated += new ProteusPropertyBrowser.PropertyValueValidatedDelegate(data.PropertyValueValidated);
            myUnitProperties.UnitSelectedIndexChanged += data.UnitSelectedIndexChanged;
            myUnitProperties.PropertySelectedIndexChanged += data.PropertySelectedIndexChanged;
            myUnitProperties.ValueLeave += this.PropertyValueLeave;
            myUnitProperties.CellValueChanged += this.PropertyValueChanged;
        }

        /// <summary>
        /// The browser is cleared only when, after the change, the primary selection is missing or
        /// is not part of an APUNode. When selection moves from one node to another, the browser
        /// keeps its content, and the new node's click handler rebinds it.
        /// </summary>
        private void myView_ObjectLostSelection(object sender, GoSelectionEventArgs e)
        {
            if (myView.Selection == null || myView.Selection.Primary == null ||
                !(myView.Selection.Primary.ParentNode is APUNode))
            {
                myUnitProperties.SelectedObject = null;
            }
        }
        #endregion //Graph Events

        #region Legenda
        /// <summary>
        /// Only adds entries. A node type already in the legend is never added twice, and types
        /// that disappear from the document are not removed here.
        /// </summary>
        public void AddDocItemsToLegenda(GraphDoc doc)
        {
            foreach (GoObject obj in doc)
            {
                AddItemToLegenda(obj);
            }
        }

        /// <summary>
        /// Descends into TreeSubGraph members first, then lists an APUNode by its class name, not
        /// its display text. The check box starts from the Visible state of the first node of that
        /// type found. A node whose type is already listed returns early, so its subGraphView is
        /// not scanned.
        /// </summary>
        private void AddItemToLegenda(GoObject obj)
        {
            if (obj is TreeSubGraph)
            {
                foreach (GoObject subObj in obj as TreeSubGraph)
                {
                    AddItemToLegenda(subObj);
                }
            }

            APUNode node = obj as APUNode;

            if (node == null)
            {
                return;
            }

            string nodeType = node.GetType().Name;
            if (myLegenda.Items.IndexOf(nodeType) > -1)
            {
                return;
            }

            if (node.Visible)
            {
                myLegenda.Items.Add(nodeType, true);
            }
            else
            {
                myLegenda.Items.Add(nodeType, false);
            }

            //go throught subGraph
            if (node.subGraphView != null && node.subGraphView.Document != null)
            {
                foreach (GoObject obj1 in node.subGraphView.Document)
                {
                    // The "as APUNode" cast passes null for other objects, and null ends the call
                    // at the null check. So a TreeSubGraph inside a subGraphView document is not
                    // descended into.
                    AddItemToLegenda(obj1 as APUNode);
                }
            }
        }

        /// <summary>
        /// ItemCheck fires before the list updates its check state, so e.NewValue is used rather
        /// than the list's own state. An Indeterminate value counts as hidden. Only the top-level
        /// document and its TreeSubGraph members are changed; subGraphView documents are left as
        /// they are.
        /// </summary>
        protected void myLegenda_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            string legItem = myLegenda.Items[e.Index].ToString();
            bool isChecked = (e.NewValue == CheckState.Checked);
            if (e.NewValue == CheckState.Unchecked)
            {
                isChecked = false;
            }
            else if (CheckState.Checked == e.NewValue)
            {
                isChecked = true;
            }

            //  Toggle the visibility of all GoObjects that have this name
            foreach (GoObject obj in myView.Document)
            {
                setUnitVisible(obj, isChecked, legItem);
            }

            myLegenda.SelectedIndex = e.Index;
        }

        /// <summary>
        /// Matches on the exact runtime class name, so a subclass with a different name is not
        /// affected. A group is never hidden itself; only its members that match are.
        /// </summary>
        private void setUnitVisible(GoObject obj, bool visibleFlg, string unitType)
        {
            if (obj is TreeSubGraph)
            {
                foreach (GoObject subObj in obj as TreeSubGraph)
                {
                    setUnitVisible(subObj, visibleFlg, unitType);
                }
            }

            APUNode node = obj as APUNode;

            if (node == null)
            {
                return;
            }

            if (unitType != node.GetType().Name)
            {
                return;
            }

            node.Visible = visibleFlg;

            return;
        }
        #endregion Legenda

        #region Lagen
        /// <summary>
        /// Enables items when the menu opens. Delete-layer needs more than one listed layer, so at
        /// least one layer always remains. Group needs First != Last: with an empty selection both
        /// are null, and with one object both are that object, so both cases disable it. Ungroup
        /// needs at least one selected GoSubGraph.
        /// </summary>
        private void Tsmi_Lay_DropDownOpening(object sender, EventArgs e)
        {
            if (myLagen.Items.Count <= 1)
            {
                Tsmi_HuidigeLaagVerwijderen.Enabled = false;
            }
            else
            {
                this.Tsmi_HuidigeLaagVerwijderen.Enabled = true;
            }

            if (myView != null && myView.Selection != null && myView.Selection.First != myView.Selection.Last)
            {
                Tsmi_Groepeer.Enabled = true;
            }
            else
            {
                Tsmi_Groepeer.Enabled = false;
            }

            Tsmi_Ongroepeer.Enabled = false;
            if (myView != null && myView.Selection != null)
            {
                foreach (GoObject n in myView.Selection)
                {
                    if (n is GoSubGraph)
                    {
                        Tsmi_Ongroepeer.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Uses e.NewValue because the check state has not changed yet when ItemCheck fires. The
        /// layer is found by the list item itself. UpdateViews repaints so the shown or hidden
        /// layer appears at once.
        /// </summary>
        private void Clb_Lagen_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            object item = myLagen.Items[e.Index];
            if (item != null)
            {
                if (e.NewValue == CheckState.Checked)
                {
                    myView.Document.Layers.Find(item).AllowView = true;
                    myView.Document.UpdateViews();
                }
                else
                {
                    myView.Document.Layers.Find(item).AllowView = false;
                    myView.Document.UpdateViews();
                }
            }
        }

        /// <summary>
        /// The selected layer becomes the document's default layer. Its AllowView is then set again
        /// from its check box, so the default layer's visibility always matches what the list
        /// shows.
        /// </summary>
        private void Clb_Lagen_SelectedIndexChanged(object sender, EventArgs e)
        {
            object item = myLagen.SelectedItem;
            if (item == null || string.IsNullOrEmpty(item.ToString()))
            {
                return;
            }
            myView.Document.Layers.Default = myView.Document.Layers.Find(item);
            if (myLagen.GetItemChecked(myLagen.SelectedIndex))
            {
                myView.Document.Layers.Find(item).AllowView = true;
            }
            else
            {
                myView.Document.Layers.Find(item).AllowView = false;
            }
        }
        #endregion Lagen

        #region IAppStatus
        public void SetStatusMessage(string s)
        {
            this.L_Message.Text = s;
        }

        /// <summary>
        /// Example: scale 0.8333333 becomes 83.33333 and rounds to 83.333, shown as "83.333%".
        /// ToString uses the current culture, so the decimal separator can be a comma.
        /// </summary>
        public void SetStatusZoom(float scale)
        {
            // the scale will have a lot of decimal places, since it came from a division
            string str = Math.Round(scale * 100, 3).ToString();
            this.L_Zoom.Text = str + "%";
        }

        public void SetCurrentDocument(GoDocument doc)
        {
            this.CurrentView.Document = doc;
        }
        #endregion IAppStatus

        #region TwinkleNode
        /// <summary>
        /// Blinks only while the default-values indication is on. SkipsUndoManager is set so the
        /// resizing is not recorded for undo and is ignored by Doc_Changed. The finally block
        /// clears the flag even after an exception. An exception ends the pass over the document;
        /// the next tick starts again from the top.
        /// </summary>
        private void twinkerTimer_Tick(object sender, EventArgs e)
        {
            if (myView.showDefaultValuesIndication)
            {
                myView.Document.SkipsUndoManager = true;
                try
                {
                    foreach (GoObject obj in myView.Document)
                    {
                        twinkleNode(obj);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    myView.Document.SkipsUndoManager = false;
                }
            }
        }

        /// <summary>
        /// Descends into TreeSubGraph members, then handles an APUNode. A node with no listUnit
        /// entry, because it reached the document without BackgroundSingleClicked, gets its current
        /// image size recorded as its normal size. It returns the resize result for an APUNode and
        /// true for anything else; results from nested members are discarded.
        /// </summary>
        private bool twinkleNode(GoObject obj)
        {
            if (obj is TreeSubGraph)
            {
                foreach (GoObject subObj in obj as TreeSubGraph)
                {
                    twinkleNode(subObj);
                }
            }

            APUNode node = obj as APUNode;
            if (node != null)
            {
                NodeInfo info;
                if (!listUnit.TryGetValue(node, out info))
                {
                    info = new NodeInfo
                    {
                        Width = new decimal(node.Image.Width),
                        Height = new decimal(node.Image.Height)
                    };
                    listUnit.Add(node, info);
                }
                return ResizeForTwinkleNode(node, info);
            }
            return true;
        }

        /// <summary>
        /// The label font size marks the blink phase. Nodes not in listTwinkleNode are put back to
        /// normal size if they are enlarged, and return false. Listed nodes switch state on every
        /// tick. Example: with a normal size of 40×30, one tick sets the font to defaultFontSize+1,
        /// adds a shadow and sets the image to 45×35; the next tick goes back to 40×30.
        /// </summary>
        private bool ResizeForTwinkleNode(APUNode n, NodeInfo info)
        {
            if (!listTwinkleNode.Contains(n.UniqueId))
            {
                if (n.Label.FontSize != defaultFontSize)
                {
                    n.Label.FontSize = defaultFontSize;

                    n.Image.Width = (float)info.Width;
                    n.Image.Height = (float)info.Height;
                }

                n.Label.Shadowed = false;
                return false;
            }

            if (n.Label.FontSize == defaultFontSize)
            {
                n.Label.FontSize = defaultFontSize + 1;
                n.Label.Shadowed = true;

                n.Image.Width = (float)info.Width + 5;
                n.Image.Height = (float)info.Height + 5;
            }
            else
            {
                n.Label.FontSize = defaultFontSize;
                n.Label.Shadowed = false;

                n.Image.Width = (float)info.Width;
                n.Image.Height = (float)info.Height;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds listTwinkleNode from empty, but only while the indication is on; otherwise the
        /// list is left as it is. Each top-level object is passed to the two-argument overload with
        /// false. Each call has its own try block, so an exception on one object is logged and the
        /// remaining objects are still processed.
        /// </summary>
        public void RefreshTwinkleNodeList()
        {
            if (myView.showDefaultValuesIndication)
            {
                listTwinkleNode.Clear();
                foreach (GoObject obj in myView.Document)
                {
                    try
                    {
                        RefreshTwinkleNodeList(obj, false);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                    }
                }
            }
        }
        #endregion
    }

}
