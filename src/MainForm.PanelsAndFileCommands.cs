/*
 * Sets the localized labels on the form and wires its docked panels, then carries out the file
 * commands: new, open, save, save as, save as image and print. LoadDockPanel must run first,
 * because it restores the panel layout (or builds the default one) and fills the shared fields
 * myView, myLagen, myLegenda and myUnitProperties that every later method uses. The layer list is
 * rebuilt from the document's layers after a new, an open, or an undo or redo of a layer step. The
 * new, open and save commands share the state in DataSourceFilePath and IsNewProject, and each
 * asks to save first when the document is modified. The layout file written on close is the one
 * read back at startup.
 */
using TorvoVo.Database;
using TorvoVo.DataUtils;
using TorvoVo.Forms;
using TorvoVo.nodes;
using TorvoVo.Utils;
using TorvoVo;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Convert = System.Convert;
using System.Data.SqlServerCe;
using System.Transactions;
using Northwoods.Go;
using WeifenLuo.WinFormsUI.Docking;
using Color = System.Drawing.Color;

namespace TorvoVo
{
    public partial class MainForm : Form, IAppStatus
    {
        /// <summary>
        /// Overwrites the Text or ToolTipText of each menu item, toolbar button and label with its
        /// resource string; no other property of the controls is touched, so the method can run
        /// again without side effects on layout or state.
        /// </summary>
        private void i18nPage()
        {
            this.L_Message.Text = TorvoVo.Resources.MainForm.L_Message_Text;
            this.L_Zoom.Text = TorvoVo.Resources.MainForm.L_Zoom_Text;
            this.Tsb_Calculate.ToolTipText = TorvoVo.Resources.MainForm.Tsb_Calculate_ToolTipText;
            this.Tsb_Copy.ToolTipText = TorvoVo.Resources.MainForm.Tsb_Copy_ToolTipText;
            this.Tsb_Cut.ToolTipText = TorvoVo.Resources.MainForm.Tsb_Cut_ToolTipText;
            this.Tsb_Help.ToolTipText = TorvoVo.Resources.MainForm.Tsb_Help_ToolTipText;
            this.Tsb_New.ToolTipText = TorvoVo.Resources.MainForm.Tsb_New_ToolTipText;
            this.Tsb_Open.ToolTipText = TorvoVo.Resources.MainForm.Tsb_Open_ToolTipText;
            this.Tsb_Paste.ToolTipText = TorvoVo.Resources.MainForm.Tsb_Paste_ToolTipText;
            this.Tsb_Print.ToolTipText = TorvoVo.Resources.MainForm.Tsb_Print_ToolTipText;
            this.Tsb_Rapport.ToolTipText = TorvoVo.Resources.MainForm.Tsb_Rapport_ToolTipText;
            this.Tsb_RekenResultaat.ToolTipText = TorvoVo.Resources.MainForm.Tsb_RekenResultaat_ToolTipText;
            this.Tsb_Save.ToolTipText = TorvoVo.Resources.MainForm.Tsb_Save_ToolTipText;
            this.tsbStoffen.ToolTipText = TorvoVo.Resources.MainForm.tsbStoffen_tooltip;
            this.Tsl_DoorstroomUnits.Text = TorvoVo.Resources.MainForm.Tsl_DoorstroomUnits_Text;
            this.Tsl_RiskUnits.Text = TorvoVo.Resources.MainForm.Tsl_RiskUnits_Text;
            this.Tsl_WaterSystemen.Text = TorvoVo.Resources.MainForm.Tsl_WaterSystemen_Text;
            this.Tsmi_Aan.Text = TorvoVo.Resources.MainForm.Tsmi_Aan_Text;
            this.Tsmi_Align.Text = TorvoVo.Resources.MainForm.Tsmi_Align_Text;
            this.Tsmi_AlignBovenzijde.Text = TorvoVo.Resources.MainForm.Tsmi_AlignBovenzijde_Text;
            this.Tsmi_AlignHorizontaalCenter.Text = TorvoVo.Resources.MainForm.Tsmi_AlignHorizontaalCenter_Text;
            this.Tsmi_AlignLinkerzijde.Text = TorvoVo.Resources.MainForm.Tsmi_AlignLinkerzijde_Text;
            this.Tsmi_AlignMenu.Text = TorvoVo.Resources.MainForm.Tsmi_AlignMenu_Text;
            this.Tsmi_AlignOnderzijde.Text = TorvoVo.Resources.MainForm.Tsmi_AlignOnderzijde_Text;
            this.Tsmi_AlignRechterzijde.Text = TorvoVo.Resources.MainForm.Tsmi_AlignRechterzijde_Text;
            this.Tsmi_AlignVerticaalMidden.Text = TorvoVo.Resources.MainForm.Tsmi_AlignVerticaalMidden_Text;
            this.Tsmi_Analyse.Text = TorvoVo.Resources.MainForm.Tsmi_Analyse_Text;
            this.Tsmi_BerekenRisicos.Text = TorvoVo.Resources.MainForm.Tsmi_BerekenRisicos_Text;
            this.Tsmi_BerekenRisWithoutQ.Text = TorvoVo.Resources.MainForm.Tsmi_BerekenRisicosWithoutQ_Text;
            this.Tsmi_BerekenGeselecteerde.Text = TorvoVo.Resources.MainForm.Tsmi_BerekenGeselecteerde_Text;
            this.Tsmi_CalculateHighlightPath.Text = TorvoVo.Resources.MainForm.Tsmi_CalculateHighlightPath_Text;
            this.Tsmi_Bestand.Text = TorvoVo.Resources.MainForm.Tsmi_Bestand_Text;
            this.Tsmi_Bewaar.Text = TorvoVo.Resources.MainForm.Tsmi_Bewaar_Text;
            this.Tsmi_BewaarAls.Text = TorvoVo.Resources.MainForm.Tsmi_BewaarAls_Text;
            this.Tsmi_CollapseNodes.Text = TorvoVo.Resources.MainForm.Tsmi_CollapseNodes_Text;
            this.Tsmi_CompanyData.Text = TorvoVo.Resources.MainForm.Tsmi_CompanyData_Text;
            this.Tsmi_CompanyData.ToolTipText = TorvoVo.Resources.MainForm.Tsmi_CompanyData_ToolTipText;
            this.Tsmi_Copy.Text = TorvoVo.Resources.MainForm.Tsmi_Copy_Text;
            this.Tsmi_Cut.Text = TorvoVo.Resources.MainForm.Tsmi_Cut_Text;
            this.Tsmi_DataExplorer.Text = TorvoVo.Resources.MainForm.Tsmi_DataExplorer_Text;
            this.Tsmi_Delete.Text = TorvoVo.Resources.MainForm.Tsmi_Delete_Text;
            this.Tsmi_Disclaimer.Text = TorvoVo.Resources.MainForm.Tsmi_Disclaimer_Text;
            this.Tsmi_DockAllePanelen.Text = TorvoVo.Resources.MainForm.Tsmi_DockAllePanelen_Text;
            this.Tsmi_Edit.Text = TorvoVo.Resources.MainForm.Tsmi_Edit_Text;
            this.Tsmi_Exit.Text = TorvoVo.Resources.MainForm.Tsmi_Exit_Text;
            this.Tsmi_ExpandNodes.Text = TorvoVo.Resources.MainForm.Tsmi_ExpandNodes_Text;
            this.Tsmi_GridAan.Text = TorvoVo.Resources.MainForm.Tsmi_GridAan_Text;
            this.Tsmi_Groepeer.Text = TorvoVo.Resources.MainForm.Tsmi_Groepeer_Text;
            this.Tsmi_Help.Text = TorvoVo.Resources.MainForm.Tsmi_Help_Text;
            this.Tsmi_Help1.Text = TorvoVo.Resources.MainForm.Tsmi_Help1_Text;
            this.Tsmi_HuidigeLaagVerwijderen.Text = TorvoVo.Resources.MainForm.Tsmi_HuidigeLaagVerwijderen_Text;
            this.Tsmi_KiesAchtergrond.Text = TorvoVo.Resources.MainForm.Tsmi_KiesAchtergrond_Text;
            this.Tsmi_removeBackground.Text = TorvoVo.Resources.MainForm.Tsmi_RemoveBackground;
            this.Tsmi_LagenOverview.Text = TorvoVo.Resources.MainForm.Tsmi_LagenOverview_Text;
            this.Tsmi_Lay.Text = TorvoVo.Resources.MainForm.Tsmi_Lay_Text;
            this.Tsmi_Legenda.Text = TorvoVo.Resources.MainForm.Tsmi_Legenda_Text;
            this.Tsmi_NewProject.Text = TorvoVo.Resources.MainForm.Tsmi_NewProject_Text;
            this.Tsmi_NieuweLaag.Text = TorvoVo.Resources.MainForm.Tsmi_NieuweLaag_Text;
            this.Tsmi_Ongroepeer.Text = TorvoVo.Resources.MainForm.Tsmi_Ongroepeer_Text;
            this.Tsmi_OpenProject.Text = TorvoVo.Resources.MainForm.Tsmi_OpenProject_Text;
            this.Tsmi_Overview.Text = TorvoVo.Resources.MainForm.Tsmi_Overview_Text;
            this.Tsmi_Paste.Text = TorvoVo.Resources.MainForm.Tsmi_Paste_Text;
            this.Tsmi_Print.Text = TorvoVo.Resources.MainForm.Tsmi_Print_Text;
            this.Tsmi_PrintPreview.Text = TorvoVo.Resources.MainForm.Tsmi_PrintPreview_Text;
            this.Tsmi_Rapportage.Text = TorvoVo.Resources.MainForm.Tsmi_Rapportage_Text;
            this.Tsmi_Redo.Text = TorvoVo.Resources.MainForm.Tsmi_Redo_Text;
            this.Tsmi_RekenResultaat.Text = TorvoVo.Resources.MainForm.Tsmi_RekenResultaat_Text;
            this.Tsmi_SelectAll.Text = TorvoVo.Resources.MainForm.Tsmi_SelectAll_Text;
            this.Tsmi_Stoffen.Text = TorvoVo.Resources.MainForm.Tsmi_Stoffen_Text;
            this.Tsmi_ToggleOnvolledigeUnitsIndicator.Text = TorvoVo.Resources.MainForm.Tsmi_ToggleOnvolledigeUnitsIndicator_Text;
            this.Tsmi_ToggleSnap.Text = TorvoVo.Resources.MainForm.Tsmi_ToggleSnap_Text;
            this.Tsmi_Tools.Text = TorvoVo.Resources.MainForm.Tsmi_Tools_Text;
            this.Tsmi_ToonAchterwaartsPas.Text = TorvoVo.Resources.MainForm.Tsmi_ToonAchterwaartsPas_Text;
            this.Tsmi_ToonVoorwaartsPad.Text = TorvoVo.Resources.MainForm.Tsmi_ToonVoorwaartsPad_Text;
            this.Tsmi_Uit.Text = TorvoVo.Resources.MainForm.Tsmi_Uit_Text;
            this.Tsmi_Undo.Text = TorvoVo.Resources.MainForm.Tsmi_Undo_Text;
            this.Tsmi_View.Text = TorvoVo.Resources.MainForm.Tsmi_View_Text;
            this.Tsmi_ZoomIn.Text = TorvoVo.Resources.MainForm.Tsmi_ZoomIn_Text;
            this.Tsmi_ZoomNormaal.Text = TorvoVo.Resources.MainForm.Tsmi_ZoomNormaal_Text;
            this.Tsmi_ZoomPassend.Text = TorvoVo.Resources.MainForm.Tsmi_ZoomPassend_Text;
            this.Tsmi_ZoomUit.Text = TorvoVo.Resources.MainForm.Tsmi_ZoomUit_Text;
            this.Tsmi_About.Text = TorvoVo.Resources.MainForm.Tsmi_About_Text;
            this.Tsmi_Languagechoice.Text = TorvoVo.Resources.MainForm.Tsmi_Languagechoice_Text;
            this.Tsmi_SaveAsImage.Text = TorvoVo.Resources.MainForm.Tsmi_SaveAsImage_Text;
            this.tsmi_Recent.Text = TorvoVo.Resources.MainForm.Tsmi_Recent_Text;
            this.tsmi_ShowLabel.Text = TorvoVo.Resources.MainForm.Tsmi_ShowLabel_Text;
            this.Tsmi_ToggleName.Text = TorvoVo.Resources.MainForm.Tsmi_ToggleName;
            // The toolbar buttons that create units take their tooltips from the GeneralForm
            // resource set rather than from the MainForm one.
            this.Tsb_Bulkopslag.ToolTipText = TorvoVo.Resources.GeneralForm.Node_BulkStorage;
            this.Tsb_StukgoedOpslag.ToolTipText = TorvoVo.Resources.GeneralForm.Node_ParcelStorage;
            this.Tsb_ProductieUnit.ToolTipText = TorvoVo.Resources.GeneralForm.Node_ProductionUnit;
            this.Tsb_Leiding.ToolTipText = TorvoVo.Resources.GeneralForm.Node_Pipeline;
            this.Tsb_OverslagBulkschip.ToolTipText = TorvoVo.Resources.GeneralForm.Node_TransferShipBulkcargo;
            this.Tsb_OverslagSchipStukgoed.ToolTipText = TorvoVo.Resources.GeneralForm.Node_TransferShipParcelcargo;
            this.Tsb_OverslagSpoor.ToolTipText = TorvoVo.Resources.GeneralForm.Node_TransferTrain;
            this.Tsb_OverslagWeg.ToolTipText = TorvoVo.Resources.GeneralForm.Node_TransferRoad;
            this.Tsb_UserDefined.ToolTipText = TorvoVo.Resources.GeneralForm.Node_UserDefined;
            this.Tsb_Put.ToolTipText = TorvoVo.Resources.GeneralForm.Node_StandardWell;
            this.Tsb_PompPut.ToolTipText = TorvoVo.Resources.GeneralForm.Node_PumpWell;
            this.Tsb_Riool.ToolTipText = TorvoVo.Resources.GeneralForm.Node_SewageSystem;
            this.Tsb_Skimmer.ToolTipText = TorvoVo.Resources.GeneralForm.Node_Skimmer;
            this.Tsb_Bwzi.ToolTipText = TorvoVo.Resources.GeneralForm.Node_BWZI_ToolTip;
            this.Tsb_PSplitter.ToolTipText = TorvoVo.Resources.GeneralForm.Node_PSplitter_ToolTip;
            this.Tsb_QSplitter.ToolTipText = TorvoVo.Resources.GeneralForm.Node_QSplitter_ToolTip;
            this.Tsb_Rwzi.ToolTipText = TorvoVo.Resources.GeneralForm.Node_RWZI_ToolTip;
            this.Tsb_Kanaal.ToolTipText = TorvoVo.Resources.GeneralForm.Node_Channel;
            this.Tsb_Rivier.ToolTipText = TorvoVo.Resources.GeneralForm.Node_River;
            this.Tsb_Estuarium.ToolTipText = TorvoVo.Resources.GeneralForm.Node_Estuary;
            this.Tsb_Meer.ToolTipText = TorvoVo.Resources.GeneralForm.Node_Lake;
            this.Tsb_Sloot.ToolTipText = TorvoVo.Resources.GeneralForm.Node_Ditch;
            this.Tsb_StagnantWater.ToolTipText = TorvoVo.Resources.GeneralForm.Node_StagnantWater;
            // The search label reads from the shared strings resource.
            this.toolStripLabel1.Text = TorvoVo.Resources.strings.lblSearchUnit;
        }

        /// <summary>
        /// Restores the dock layout saved by MainForm_FormClosing, builds any panel the layout did
        /// not supply, and then binds the form to the controls inside those panels.
        /// </summary>
        private void LoadDockPanel()
        {
            // The file name comes from the app config key and is resolved in the user's app
            // folder; MainForm_FormClosing writes to this same path, so the layout survives from
            // one run to the next.
            string userAppPath = Utils.CommonPath.GetUserAppPath(AppConfigHelper.GetValue("ProteusLayoutFileName"));
            if (System.IO.File.Exists(userAppPath))
            {
                // LoadFromXml calls GetContentFromPersistString once for each panel stored in the
                // file, and that callback assigns the panel fields as a side effect; this is how
                // the null checks below know which panels already exist.
                DeserializeDockContent m_deserializeDockContent = new DeserializeDockContent(GetContentFromPersistString);
                try
                {
                    DP_MainPanel.LoadFromXml(userAppPath, m_deserializeDockContent);
                }
                catch (Exception ex)
                {
                    // An unreadable layout file fails before any panel is made, so every panel
                    // gets its default place below.
                    LogHelper.LogError("Load layout error:" + ex.Message);
                }
            }
            // A field that is still null means there was no layout file, the load failed, or the
            // file did not name that panel; the view then opens as the document and the other
            // three panels dock on the right.
            if (viewPanel == null)
            {
                viewPanel = new DiagramViewPanelForm();
                viewPanel.Show(DP_MainPanel, DockState.Document);
            }

            if (lagenPanel == null)
            {
                lagenPanel = new LagenPanelForm();
                lagenPanel.Show(DP_MainPanel, DockState.DockRight);
            }

            if (legendaDockPanel == null)
            {
                legendaDockPanel = new LegendaPanelForm();
                legendaDockPanel.Show(DP_MainPanel, DockState.DockRight);
            }

            if (unitPropertiesPanel == null)
            {
                unitPropertiesPanel = new UnitPropertiesPanelForm();
                unitPropertiesPanel.Show(DP_MainPanel, DockState.DockRight);
            }

            // With their close buttons turned off, the panels cannot be closed from their tabs;
            // LoadAllPanels still rebuilds any panel that is no longer Visible.
            viewPanel.CloseButton = false;
            lagenPanel.CloseButton = false;
            legendaDockPanel.CloseButton = false;
            unitPropertiesPanel.CloseButton = false;

            // These fields can be read only once the panels exist, and the handlers and
            // InitializeLagen below depend on them.
            myView = viewPanel.getView();
            // Replaces the view's stock GoToolDragging with a SubGraphDraggingTool bound to this
            // view.
            myView.ReplaceMouseTool(typeof(GoToolDragging), new SubGraphDraggingTool(myView));
            myLagen = lagenPanel.getLagen();
            myLegenda = legendaDockPanel.getLegenda();
            myUnitProperties = unitPropertiesPanel.getUnitProperties();

            // These handlers attach to the view and its panel controls, not to the document, so
            // replacing the document does not remove them; Doc_Changed is attached separately each
            // time a document is loaded or created.
            myView.ObjectSingleClicked += new GoObjectEventHandler(goProteusDiagramView_ObjectSingleClicked);
            myView.BackgroundSingleClicked += new GoInputEventHandler(goProteusDiagramView_BackgroundSingleClicked);
            myView.ObjectDoubleClicked += new GoObjectEventHandler(goProteusDiagramView_ObjectDoubleClicked);
            myView.SelectionDeleting += new System.ComponentModel.CancelEventHandler(goProteusDiagramView_SelectionDeleting);
            myView.ObjectLostSelection += new GoSelectionEventHandler(myView_ObjectLostSelection);
            myView.DocumentChanged += new GoChangedEventHandler(myView_DocumentChanged);
            myLagen.SelectedIndexChanged += new System.EventHandler(Clb_Lagen_SelectedIndexChanged);
            myLagen.ItemCheck += new ItemCheckEventHandler(Clb_Lagen_ItemCheck);
            myLegenda.ItemCheck += new ItemCheckEventHandler(myLegenda_ItemCheck);

            // Runs last because it reads both myView.Doc.Layers and myLagen.
            InitializeLagen();
        }

        /// <summary>
        /// Maps a persisted content string to a new panel instance. The string is compared with the
        /// panel type's full name from typeof(...).ToString(). Each match replaces the matching
        /// field, so if a layout lists a type twice, the last instance is the one kept. Any other
        /// string returns null.
        /// </summary>
        private IDockContent GetContentFromPersistString(String persistString)
        {
            if (persistString == typeof(DiagramViewPanelForm).ToString())
            {
                viewPanel = new DiagramViewPanelForm();
                return viewPanel;
            }
            else if (persistString == typeof(LagenPanelForm).ToString())
            {
                lagenPanel = new LagenPanelForm();
                return lagenPanel;
            }
            else if (persistString == typeof(LegendaPanelForm).ToString())
            {
                legendaDockPanel = new LegendaPanelForm();
                return legendaDockPanel;
            }
            else if (persistString == typeof(UnitPropertiesPanelForm).ToString())
            {
                unitPropertiesPanel = new UnitPropertiesPanelForm();
                return unitPropertiesPanel;
            }
            return null;
        }

        /// <summary>
        /// Re-shows the panels after a project opens. The view is shown again as the document. Any
        /// side panel that is no longer Visible is closed and replaced by a fresh one, and the
        /// fresh control gets new handlers, because the handlers set in LoadDockPanel belong to the
        /// old control. The layer list and legend are then refilled from the current document, and
        /// the three side panels are docked on the right.
        /// </summary>
        private void LoadAllPanels()
        {

            viewPanel.Show(DP_MainPanel, DockState.Document);
            // Attaches Doc_Changed to whichever document the view holds at this moment.
            myView.Doc.Changed += new GoChangedEventHandler(Doc_Changed);

            // The replacement panel needs its close button turned off and myLagen pointed at its
            // new list, or the form would keep driving the closed control.
            if (!lagenPanel.Visible)
            {
                lagenPanel.Close();
                lagenPanel = new LagenPanelForm();            
                lagenPanel.CloseButton = false;
                myLagen = lagenPanel.getLagen();
                myLagen.SelectedIndexChanged += new System.EventHandler(Clb_Lagen_SelectedIndexChanged);
                myLagen.ItemCheck += new ItemCheckEventHandler(Clb_Lagen_ItemCheck);                
            }
            // Runs whether or not the panel was replaced, so the list always matches the layers of
            // the document just loaded.
            InitializeLagen();

            if (!legendaDockPanel.Visible)
            {
                legendaDockPanel.Close();
                legendaDockPanel = new LegendaPanelForm();
                legendaDockPanel.CloseButton = false;
                myLegenda = legendaDockPanel.getLegenda();
                myLegenda.ItemCheck += new ItemCheckEventHandler(myLegenda_ItemCheck);
            }
            // Fills the legend from the document only after myLegenda has possibly been swapped,
            // so the items land in the panel that is shown.
            AddDocItemsToLegenda(myView.Doc);
            
            if (!unitPropertiesPanel.Visible)
            {
                // The new panel is built before the old one is closed, so the old grid's
                // SelectedObject can still be read and carried over.
                UnitPropertiesPanelForm newPanel = new UnitPropertiesPanelForm();
                newPanel.CloseButton = false;
                myUnitProperties = newPanel.getUnitProperties();
                myUnitProperties.SelectedObject = unitPropertiesPanel.getUnitProperties().SelectedObject;
                unitPropertiesPanel.Close();
                unitPropertiesPanel = newPanel;
            }
            
            // Show is called even for panels that were already visible, which docks all three on
            // the right again.
            lagenPanel.Show(DP_MainPanel, DockState.DockRight);
            legendaDockPanel.Show(DP_MainPanel, DockState.DockRight);
            unitPropertiesPanel.Show(DP_MainPanel, DockState.DockRight);
        }

        /// <summary>
        /// Rebuilds the layer list so it matches the document. All non-default layers are added in
        /// the order the collection enumerates them, the default layer is added last, and the
        /// default layer is then selected. For example, if enumeration yields Default, A, B, the
        /// list becomes A, B, Default and SelectedIndex is 2. Entries are layer Identifiers, and
        /// the selection is found by comparing Identifiers.
        /// </summary>
        public void InitializeLagen()
        {
            myLagen.Items.Clear();
            foreach (GoLayer layer in myView.Doc.Layers)
            {
                if (layer != myView.Doc.Layers.Default)
                {
                    addLayerToMyLagen(layer);
                }
            }
            addLayerToMyLagen(myView.Doc.Layers.Default);
            myLagen.SelectedIndex = myLagen.Items.IndexOf(myView.Doc.Layers.Default.Identifier);
        }

        /// <summary>
        /// The entry's check state mirrors layer.AllowView: a layer hidden from view is added
        /// unchecked.
        /// </summary>
        void addLayerToMyLagen(GoLayer layer)
        {
            if (layer.AllowView)
            {
                myLagen.Items.Add(layer.Identifier, true);
            }
            else
            {
                myLagen.Items.Add(layer.Identifier, false);
            }
        }

        /// <summary>
        /// Only empties the legend; it is refilled through AddDocItemsToLegenda in LoadAllPanels.
        /// </summary>
        public void InitializeLegenda()
        {
            myLegenda.Items.Clear();
        }
        #region Key Down

        /// <summary>
        /// Takes over Ctrl+Z and Ctrl+Y only when the next undo or redo step is named ADD_LAYER or
        /// REMOVE_LAYER. In that case it runs the step on the document itself and then rebuilds the
        /// layer list, so the list does not keep showing a layer the step removed or miss one it
        /// restored. For any other key or step, e.Handled stays false and the event passes on
        /// unchanged.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Z && e.Control)
            {
                if (myView.Document.UndoManager.UndoPresentationName == MainForm.ADD_LAYER || myView.Document.UndoManager.UndoPresentationName == MainForm.REMOVE_LAYER)
                {
                    e.Handled = true;
                    myView.Document.Undo();
                    InitializeLagen();
                    return;
                }
            }
            else if (e.KeyCode == Keys.Y && e.Control)
            {
                if (myView.Document.UndoManager.RedoPresentationName == MainForm.ADD_LAYER || myView.Document.UndoManager.RedoPresentationName == MainForm.REMOVE_LAYER)
                {
                    e.Handled = true;
                    myView.Document.Redo();
                    InitializeLagen();
                    return;
                }
            }
        }

        #endregion Key Down

        #region Form Closing - Save Changes?

        /// <summary>
        /// Asks on every close, whether or not the document was modified. Yes saves and then
        /// closes, No closes without saving, and Cancel keeps the form open. The dock layout is
        /// written only when the close goes ahead.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            MessagesForm saveDialog = new MessagesForm(TorvoVo.Resources.GeneralForm.Info_Open, TorvoVo.Resources.GeneralForm.Info_Save_Title, MessageBoxButtons.YesNoCancel);
            DialogResult result = saveDialog.ShowDialog();

            e.Cancel = false;
            if (result == DialogResult.Yes)
            {
                // The sender is null here. For a new project this leads into Save As, and if the
                // user dismisses that file dialog the form still closes.
                Tsb_Save_Click(null, null);
            }
            else if (result == DialogResult.Cancel)
            {
                e.Cancel = true;
                return;
            }

            // Written to the same path LoadDockPanel reads at startup.
            DP_MainPanel.SaveAsXml(Utils.CommonPath.GetUserAppPath(AppConfigHelper.GetValue("ProteusLayoutFileName")));
        }

        #endregion Form Closing - Save Changes?

        #region New Project

        /// <summary>
        /// Shows the company data dialog modally, centred on this form; nothing is read back from
        /// it.
        /// </summary>
        private void Tsmi_CompanyData_Click(object sender, EventArgs e)
        {
            new ManageCompanyData
            {
                StartPosition = FormStartPosition.CenterParent
            }.ShowDialog();
        }
        /// <summary>
        /// Starts a blank project from the OriginalDataSource database. Like the other commands
        /// here, it returns at once when CheckBackgroundAlreadyRun is true. A modified document
        /// triggers the save prompt: Yes saves, No discards the changes, and Cancel stops the
        /// command.
        /// </summary>
        private void NewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CheckBackgroundAlreadyRun()) return;
            if (IsDocModified())
            {
                MessagesForm saveDialog = new MessagesForm(TorvoVo.Resources.GeneralForm.Info_Open, TorvoVo.Resources.GeneralForm.Info_Save_Title, MessageBoxButtons.YesNoCancel);
                DialogResult result = saveDialog.ShowDialog();
                if (result == DialogResult.Yes)
                {
                    Tsb_Save_Click(null, null);
                }
                else if (result == DialogResult.Cancel)
                {
                    return;
                }
            }

            // If the template cannot be opened, the command stops before the path, document or
            // panels change, so the current project stays as it was.
            if (!OpenSDF(OriginalDataSource))
            {
                return;
            }

            Utils.CommonPath.CreateBlankImagetoReport();

            // The path points at the template while IsNewProject is true, so the next Save goes to
            // Save As. Save As copies this file to the chosen name and saves there, and the
            // template itself is not written.
            DataSourceFilePath = OriginalDataSource;
            myView.Document = new GraphDoc();            
            // The node added here is cleared on the next line, so the document starts empty; both
            // steps happen before Doc_Changed is attached, so neither reaches that handler.
            myView.Doc.addCopyGoObject(new GoNode(), new PointF(0f, 0f));
            myView.Doc.Clear();            
            myView.Doc.Changed += new GoChangedEventHandler(Doc_Changed);
            myView.ObjectEdited += new GoSelectionEventHandler(myView_ObjectEdited);

            viewPanel.TabText = myView.Doc.Name;
            InitializeLagen();
            InitializeLegenda();
            // These reloads run only after OpenSDF has returned true for the template.
            DataProvider.ReloadData();
            Mod2DCascade.ReloadMod2dCascadeParameters();

            IsNewProject = true;
            // The new project starts unmodified, the title falls back to the version text, and the
            // project name is empty.
            SetCurrentDocModified(false);
            Text = _proteusVersion;
	        CurrentProjectName = "";
        }

        #endregion New Project

        #region Open Project

        /// <summary>
        /// Opens an .sdf project after the same background check and save prompt as a new project.
        /// After a successful open, the unit id counter is reset from the loaded units, the search
        /// box is refilled and the data is checked. DocScale is set to 1 after RescaleToFit, so the
        /// view ends at scale 1.
        /// </summary>
        private void Tsb_Open_Click(object sender, EventArgs e)
        {
            if (CheckBackgroundAlreadyRun()) return;
            if (IsDocModified())
            {
                MessagesForm saveDialog = new MessagesForm(TorvoVo.Resources.GeneralForm.Info_Open, TorvoVo.Resources.GeneralForm.Info_Save_Title, MessageBoxButtons.YesNoCancel);
                DialogResult result = saveDialog.ShowDialog();
                if (result == DialogResult.Yes)
                {
                    Tsb_Save_Click(null, null);
                }
                else if (result == DialogResult.Cancel)
                {
                    return;
                }
            }

            OpenFileDialog openFile = new OpenFileDialog();
            openFile.Filter = "sdf files (*.sdf)|*.sdf";
            if (openFile.ShowDialog() == DialogResult.OK)
            {
                if (OpenProject(openFile.FileName))
                {
                    Calculation.ResetUnitID(Calculation.GetMaxAvailabelUnitID(myView));
                    myView.RescaleToFit();
                    myView.DocScale = 1;
                    UpdateNodeComboBox();
                    DataValidate(false);
                }
            }
        }
        
        /// <summary>
        /// Refills the search box with one entry per unit (sub nodes excluded), sorted by name.
        /// Each entry is the name, description and UniqueId joined by ", ", so a unit named P1 with
        /// description Tank and id 7 shows as "P1, Tank, 7".
        /// </summary>
        private void UpdateNodeComboBox()
        {
            var unitsNamen = Calculation.GetAllUnitsNotIncludeSubNodes(myView).OrderBy(x => x.data.GetNaam());
            SearchTextBox.Items.Clear();
            SearchTextBox.Items.AddRange(unitsNamen.Select((x) => x.data.GetNaam() + ", " + x.data.GetOmschrijving() + ", " + x.UniqueId).ToArray());
        }

        /// <summary>
        /// Returns false and changes nothing here when OpenSDF fails. On success it records the
        /// path, marks the project as saved and not new, reloads the panels, sets the project name,
        /// adds the path to the recent list and rebuilds that menu, fits the view, and clears
        /// Calculation.ErrorList so errors from the previous project are not shown.
        /// </summary>
        private bool OpenProject(string fileName)
        {
            if (!OpenSDF(fileName))
            {
                return false;
            }

            DataSourceFilePath = fileName;

            IsNewProject = false;
            SetCurrentDocModified(false);
            LoadAllPanels();
            SetProjectName(DataSourceFilePath);
            AddProjectNameToRecent(DataSourceFilePath);
            LoadRecentprojectMenu();
            myView.ZoomToFit();
            myView.ZoomToFit();

            Calculation.ErrorList.Clear();

            return true;
        }

        #endregion Open Project
        
        #region Save project        
        /// <summary>
        /// Each grid's EndEdit runs first, so a value still being typed in a properties grid is
        /// committed and included in the save.
        /// </summary>
        private void Tsb_Save_Click(object sender, EventArgs e)
        {
            if (CheckBackgroundAlreadyRun()) return;
            myUnitProperties.myGrids.ForEach(item => item.EndEdit());
            // A project that has never been saved has no file of its own yet, so it is sent to
            // Save As.
            if (IsNewProject)
            {
                Tsb_SaveAs_Click(sender, e);
            }
            else
            {
                if (myView != null)
                {
                    // Like Save As, which copies a database file to the target before calling
                    // SaveProject, this path only saves into a file that already exists; a missing
                    // file is reported and nothing is written.
                    if (!File.Exists(DataSourceFilePath))
                    {
                        Utils.CommonDialogs.ShowErrorDialog(TorvoVo.Resources.MainForm.FileNotExist, DataSourceFilePath);
                        return;
                    }
                    // Errors from SaveProject are shown in a dialog, and the saved message appears
                    // only when no exception was thrown.
                    try
                    {
                        SaveProject(DataSourceFilePath);
                        Utils.CommonDialogs.ShowInfoDialog(TorvoVo.Resources.MainForm.Project_Saved);
                    }
                    catch (Exception ex)
                    {

                        Utils.CommonDialogs.ShowErrorDialog(ex);
                    }
                }

            }
        }

           
        /// <summary>
        /// Saves the project under a name the user picks. The current database file is first copied
        /// over the chosen file, and SaveProject then writes into the copy. For example, with a.sdf
        /// open and b.sdf chosen, a.sdf is copied onto b.sdf with overwrite, and b.sdf is saved.
        /// Cancelling the dialog does nothing.
        /// </summary>
        private void Tsb_SaveAs_Click(object sender, EventArgs e)
        {
            if (CheckBackgroundAlreadyRun()) return;
            myUnitProperties.myGrids.ForEach(item => item.EndEdit()); 
            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.Filter = "sdf files (*.sdf)|*.sdf";
            if (saveFile.ShowDialog() == DialogResult.OK)
            {
                // If the current file is gone, the template database becomes the copy source.
                if (!File.Exists(DataSourceFilePath))
                {
                    DataSourceFilePath = OriginalDataSource;
                }
                // When the chosen file is the current one, the copy is skipped, since copying a
                // file onto itself throws, and SaveProject writes in place.
                if (DataSourceFilePath != saveFile.FileName)
                {
                    File.Copy(DataSourceFilePath, saveFile.FileName, true);
                }
                try
                {

                    SaveProject(saveFile.FileName);
                }
                catch (Exception ex)
                {

                    Utils.CommonDialogs.ShowErrorDialog(ex);
                }
            }
        }

        /// <summary>
        /// Writes the view's bitmap to the chosen file; the dialog offers only .bmp names.
        /// </summary>
        private void Tsb_SaveAsImage_Click(object sender, EventArgs e)
        {
            if (CheckBackgroundAlreadyRun()) return;
            SaveFileDialog saveImage = new SaveFileDialog();
            saveImage.Filter = "bmp files (*.bmp)|*.bmp";
            if (saveImage.ShowDialog() == DialogResult.OK)
            {
                myView.GetBitmap().Save(saveImage.FileName);
            }
        }
        #endregion Save project

        /// <summary>
        /// Prints through the view's own Print once no background run is active.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CheckBackgroundAlreadyRun()) return;
            myView.Print();
        }

    }
}
