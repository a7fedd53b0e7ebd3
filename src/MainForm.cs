/*
 * Builds and runs the application's main window: a docked diagram view with menus, tool bars, a
 * search box and an error table, plus the calls that connect the data, node and form libraries to
 * this window. The constructor has to call InitializeComponent first, because every later step
 * uses the designer's controls. It then applies the theme, prepares the calculation worker,
 * registers callbacks and binds the error table. MainForm_Load then resolves and opens the
 * database file, hooks the document events, starts an empty project and arranges the tool bars
 * before showing the window maximized. The fields hold the state that the handlers share: the
 * current view, the project name, the modified flag, the dock panels and the worker.
 */
using TorvoVo.BaseModel;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.Database;
using TorvoVo.nodes;
using TorvoVo.Resources;
using TorvoVo.subgraphing;
using TorvoVo.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TorvoVo.Forms;
using Northwoods.Go;
using CustomSearchTextbox;
using TorvoVo.Properties;
using System.Data;
using System.Configuration;

namespace TorvoVo
{
    public partial class MainForm : Form, DataUtils.IAppStatus
    {
        /// <summary>
        /// Token that an ADO.NET data source may contain; MainForm_Load replaces it with the user
        /// application path to get a real file path.
        /// </summary>
        private const string DataDirectory = "|DataDirectory|";
        private GraphView myView;
        private string bgFileName = "";
        private Northwoods.Go.GoImage backGroundImage = new Northwoods.Go.GoImage();
        private CheckedListBox myLagen;
        private CheckedListBox myLegenda;
        private ProteusPropertyBrowser myUnitProperties;
        private Form myOverviewForm;
        private GoOverview myOverview;
        /// <summary>
        /// Holds one NodeInfo for each diagram node key; readonly fixes the dictionary instance,
        /// while its entries can still be added and removed.
        /// </summary>
        private readonly Dictionary<Northwoods.Go.GoNode, NodeInfo> listUnit = new Dictionary<Northwoods.Go.GoNode, NodeInfo>();
        /// <summary>
        /// A HashSet, so adding the same key twice still leaves one entry.
        /// </summary>
        private readonly HashSet<string> listTwinkleNode = new HashSet<string>();

        /// <summary>
        /// Declared as the interface; InitCalculateWorker gives it an AbortableBackgroundWorker and
        /// attaches the three calculation handlers.
        /// </summary>
        private IBackgroundWorker calculateWorker;
        private const int defaultFontSize = 10;
        private CalculationResultForm resultForm = null;
        private bool IsNewProject = true;
        public string CurrentProjectName { get; private set; } = "";
        public bool IsShowLabel { get; private set; } = true;

        /// <summary>
        /// Read while the form is being constructed, so the key must exist in the app settings: the
        /// indexer returns null for a missing key, and ToString on that throws before the window
        /// exists.
        /// </summary>
        private readonly string EFConnectionTemplate = ConfigurationManager.AppSettings["EFConnectionTemplate"].ToString();
        public UnitBottomLabelType NodeBottomLabelType { get; private set; } = UnitBottomLabelType.ShortName;

        private Northwoods.Go.GoObject selectedNodeInToolbar = null;

        private LagenPanelForm lagenPanel;
        private LegendaPanelForm legendaDockPanel;
        private UnitPropertiesPanelForm unitPropertiesPanel;
        private DiagramViewPanelForm viewPanel;
        /// <summary>
        /// Created in MainForm_Load, so it is null until the form has loaded.
        /// </summary>
        private Dictionary<string, Form> dicForms;
        private CalculationProgressForm progressForm = null;
        private WaitingForm waitingForm = null;

        /// <summary>
        /// Path of the database file after the DataDirectory token has been resolved; OpenSDF is
        /// given this path.
        /// </summary>
        private string DataSourceFilePath;
        /// <summary>
        /// Keeps the path resolved at startup, so it can still be recovered after
        /// DataSourceFilePath is changed.
        /// </summary>
        private string OriginalDataSource;
        // the actual document modification flag
        private bool isModified = false;
        internal const string _proteusVersion = "Proteus 5.3";

        private WeifenLuo.WinFormsUI.Docking.VisualStudioToolStripExtender toolStripExtender;

        private const string ADD_LAYER = "Add Layer";
        private const string REMOVE_LAYER = "Remove Layer";

        /// <summary>
        /// Designer container; InitTheme creates one when it is null, because the tool strip
        /// extender must be constructed with a container.
        /// </summary>
        private IContainer components;
        private MenuStrip menuBar;
        private ToolStripMenuItem Tsmi_Bestand;
        private ToolStripMenuItem Tsmi_NewProject;
        private ToolStripMenuItem Tsmi_OpenProject;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem Tsmi_Bewaar;
        private ToolStripMenuItem Tsmi_BewaarAls;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem Tsmi_Exit;
        private ToolStripMenuItem Tsmi_Edit;
        private ToolStripMenuItem Tsmi_Undo;
        private ToolStripMenuItem Tsmi_Redo;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem Tsmi_Cut;
        private ToolStripMenuItem Tsmi_Copy;
        private ToolStripMenuItem Tsmi_Paste;
        private ToolStripMenuItem Tsmi_Delete;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem Tsmi_SelectAll;
        private ToolStripMenuItem Tsmi_Lay;
        private ToolStripMenuItem Tsmi_Analyse;
        private ToolStripMenuItem Tsmi_Rapportage;
        private ToolStripMenuItem Tsmi_BerekenRisicos;
        private ToolStripMenuItem Tsmi_Stoffen;
        private ToolStripMenuItem Tsmi_Help;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStrip waterSysToolBar;
        private ToolStripButton Tsb_Kanaal;
        private ToolStripButton Tsb_Rivier;
        private ToolStripMenuItem Tsmi_View;
        private ToolStripMenuItem Tsmi_Aan;
        private ToolStripMenuItem Tsmi_Uit;
        private StatusStrip statusMessagePanel;
        private ToolStripMenuItem Tsmi_Print;
        private ToolStripMenuItem Tsmi_PrintPreview;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem Tsmi_ZoomIn;
        private ToolStripMenuItem Tsmi_ZoomUit;
        private ToolStripMenuItem Tsmi_ZoomNormaal;
        private ToolStripMenuItem Tsmi_ZoomPassend;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem Tsmi_Overview;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton Tsb_Meer;
        private ToolStripLabel Tsl_WaterSystemen;
        private ToolStripStatusLabel L_Zoom;
        private ToolStripStatusLabel L_Message;
        private BindingSource kanaalNodeBindingSource;
        private ToolStripMenuItem Tsmi_GridAan;
        private ToolStripMenuItem Tsmi_KiesAchtergrond;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem Tsmi_ToggleSnap;
        private OpenFileDialog openFileDialog1;
        private ToolStripMenuItem Tsmi_ExpandNodes;
        private ToolStripMenuItem Tsmi_CollapseNodes;
        private ToolStrip sideToolBar;
        private ToolStripButton Tsb_New;
        private ToolStripButton Tsb_Open;
        private ToolStripButton Tsb_Save;
        private ToolStripButton Tsb_Print;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripButton Tsb_Cut;
        private ToolStripButton Tsb_Copy;
        private ToolStripButton Tsb_Paste;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripButton Tsb_Help;
        private ToolStripContainer toolStripContainer1;
        private ToolStrip flowUnitToolBar;
        private ToolStripLabel Tsl_DoorstroomUnits;
        private ToolStripButton Tsb_Put;
        private ToolStripButton Tsb_Skimmer;
        private ToolStripButton Tsb_PSplitter;
        private ToolStrip riskUnitToolBar;
        private ToolStripLabel Tsl_RiskUnits;
        private ToolStripButton Tsb_Leiding;
        private ToolStripButton Tsb_OverslagSpoor;
        private ToolStripButton Tsb_Bulkopslag;
        private ToolStripButton Tsb_StukgoedOpslag;
        private ToolStripButton Tsb_ProductieUnit;
        private ToolStripMenuItem Tsmi_NieuweLaag;
        private ToolStripMenuItem Tsmi_Align;
        private ToolStripMenuItem Tsmi_AlignLinkerzijde;
        private ToolStripMenuItem Tsmi_AlignHorizontaalCenter;
        private ToolStripMenuItem Tsmi_AlignRechterzijde;
        private ToolStripMenuItem Tsmi_AlignBovenzijde;
        private ToolStripMenuItem Tsmi_AlignVerticaalMidden;
        private ToolStripMenuItem Tsmi_AlignOnderzijde;
        private System.Windows.Forms.Timer twinkleTimer;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem Tsmi_Groepeer;
        private ToolStripMenuItem Tsmi_Ongroepeer;
        private ToolStripMenuItem Tsmi_ToggleOnvolledigeUnitsIndicator;
        private ToolStripMenuItem Tsmi_ToonVoorwaartsPad;
        private ToolStripMenuItem Tsmi_ToonAchterwaartsPas;
        private ToolStripButton Tsb_Estuarium;
        private ToolStripButton Tsb_Sloot;
        private ToolStripButton Tsb_StagnantWater;
        private ToolStripButton Tsb_OverslagBulkschip;
        private ToolStripButton Tsb_OverslagSchipStukgoed;
        private ToolStripButton Tsb_OverslagWeg;
        private ToolStripButton Tsb_UserDefined;
        private ToolStripButton Tsb_PompPut;
        private ToolStripButton Tsb_Riool;
        private ToolStripButton Tsb_Bwzi;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripButton Tsb_QSplitter;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripButton Tsb_Calculate;
        private ToolStripButton Tsb_RekenResultaat;
        private ToolStripButton Tsb_Rapport;
        private ToolStripMenuItem Tsmi_RekenResultaat;
        private ToolStripMenuItem Tsmi_Tools;
        private ToolStripMenuItem Tsmi_AlignMenu;
        private ToolStripMenuItem Tsmi_AlignLeftMenu;
        private ToolStripMenuItem Tsmi_AlignCenterMenu;
        private ToolStripMenuItem Tsmi_AlignRightMenu;
        private ToolStripMenuItem Tsmi_AlignTopMenu;
        private ToolStripMenuItem Tsmi_AlignVerticalCenterMenu;
        private ToolStripMenuItem Tsmi_AlignBottomMenu;
        private ToolStripMenuItem Tsmi_Disclaimer;
        private ToolStripMenuItem Tsmi_Help1;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem Tsmi_LagenOverview;
        private ToolStripMenuItem Tsmi_DataExplorer;
        private ToolStripMenuItem Tsmi_Legenda;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripMenuItem Tsmi_DockAllePanelen;
        private HelpProvider helpProvider1;
        private ToolStripMenuItem Tsmi_CompanyData;
        private ToolStripMenuItem Tsmi_About;
        private ToolStripMenuItem Tsmi_HuidigeLaagVerwijderen;
        private ToolStripMenuItem Tsmi_Languagechoice;
        private ToolStripButton Tsb_SaveAs;
        private ToolStripMenuItem Tsmi_BerekenRisWithoutQ;
        private ToolStripMenuItem Tsmi_SaveAsImage;
        private ToolStripMenuItem tsmi_Recent;
        private ToolStripButton tsbStoffen;
        private ToolStripMenuItem tsmi_ShowLabel;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripMenuItem Tsmi_ToggleName;
        private ToolStripSeparator toolStripSeparator20;
        private BackgroundWorker backgroundWaiting;
        private ToolStripMenuItem Tsmi_removeBackground;
        private ToolStripMenuItem Tsmi_BerekenGeselecteerde;
        private ToolStripMenuItem Tsmi_CalculateHighlightPath;
        private ToolStripButton Tsb_Rwzi;
        private DataGridView ErrorListTable;
        private SplitContainer splitContainer;
        private WeifenLuo.WinFormsUI.Docking.DockPanel DP_MainPanel;
        private ToolStrip toolStrip1;
        private ToolStripLabel toolStripLabel1;
        private CustomSearchTextBox SearchTextBox;

        /// <summary>
        /// Gives other code the diagram view under its library base type, GoView.
        /// </summary>
        public GoView CurrentView
        {
            get { return myView; }
        }

        public MainForm()
        {
            // Must run first: every later call reads or changes controls that this creates.
            InitializeComponent();
            InitTheme();
            InitCalculateWorker();
            twinkleTimer.Enabled = true;
            Tsb_Save.Click += Tsb_Save_Click;
            Tsb_Open.Click += Tsb_Open_Click;
            Tsb_SaveAs.Click += Tsb_SaveAs_Click;
            // AppStatus receives this form and the SQL CE helper receives its connection string
            // before Registers hands AppStatus.SetCurrentDocModified to the property browser.
            InitConfig();
            Registers();
            InitSearchTextBox();
            ErrorListTable.AutoGenerateColumns = true;
            // The table is bound before ShowErrorsTable, which hides the ID and Stof columns by
            // name; those columns exist only once they have been generated from the bound list.
            ErrorListTable.DataSource = Calculation.ErrorList;
            ShowErrorsTable(false);
        }

        /// <summary>
        /// Sets the search box's matching rule, which ignores case. For the item "Pump A": the text
        /// "pump" sets MatchResult only, and the text "PUMP a" sets both MatchResult and
        /// EqualResult. Items are cast with as string, so an item that is not a string becomes null
        /// and throws on ToLower.
        /// </summary>
        private void InitSearchTextBox()
        {
            SearchTextBox.Items.Clear();
            SearchTextBox.DropHeight = 120;
            SearchTextBox.Match += (o, eve) =>
            {
                var item = eve.Item as string;
                if (item.ToLower().Contains(eve.MatchText.ToLower()))
                    eve.MatchResult = true;
                if (item.ToLower() == eve.MatchText.ToLower())
                    eve.EqualResult = true;
            };
        }

        /// <summary>
        /// Shows the error table when state is true, by expanding the split container's second
        /// panel, and collapses it when state is false. The ID and Stof columns are hidden again on
        /// every call, so they stay hidden whichever way the table is toggled.
        /// </summary>
        private void ShowErrorsTable(bool state = true)
        {
            splitContainer.Panel2Collapsed = !state;
            ErrorListTable.Columns["ID"].Visible = false;
            ErrorListTable.Columns["Stof"].Visible = false;
        }

        /// <summary>
        /// Gives the dock panel the VS2013 light theme, then has the tool strip extender style the
        /// bars with that same theme, so the panels and the bars match.
        /// </summary>
        private void InitTheme()
        {
            this.DP_MainPanel.Theme = new WeifenLuo.WinFormsUI.Docking.VS2013LightTheme();
            if (components == null)
            {
                components = new Container();
            }
            // The extender is added to components, so it is disposed together with the form's
            // other components.
            toolStripExtender = new WeifenLuo.WinFormsUI.Docking.VisualStudioToolStripExtender(components);
            EnableVSRenderer(WeifenLuo.WinFormsUI.Docking.VisualStudioToolStripExtender.VsVersion.Vs2013, DP_MainPanel.Theme);
        }

        /// <summary>
        /// Styles the menu bar, the four tool bars and the status strip with the given version and
        /// theme. It then copies the bars' colours onto the container's top and right panels, so
        /// the space around the bars matches them.
        /// </summary>
        private void EnableVSRenderer(WeifenLuo.WinFormsUI.Docking.VisualStudioToolStripExtender.VsVersion version, WeifenLuo.WinFormsUI.Docking.ThemeBase theme)
        {
            toolStripExtender.SetStyle(menuBar, version, theme);
            toolStripExtender.SetStyle(waterSysToolBar, version, theme);
            toolStripExtender.SetStyle(sideToolBar, version, theme);
            toolStripExtender.SetStyle(flowUnitToolBar, version, theme);
            toolStripExtender.SetStyle(riskUnitToolBar, version, theme);
            toolStripExtender.SetStyle(statusMessagePanel, version, theme);
            toolStripContainer1.TopToolStripPanel.BackColor = Tsl_DoorstroomUnits.BackColor;
            toolStripContainer1.RightToolStripPanel.BackColor = sideToolBar.BackColor;
        }

        private void InitConfig()
        {
            AppStatus.Initialize(this);
            // Connects the SQL CE helper through the "DbConnectString" setting; the EF connection,
            // read later in MainForm_Load, is a separate connection.
            SqlCeHelper.Initialize(AppConfigHelper.GetValue("DbConnectString"));
        }

        /// <summary>
        /// Hands callbacks to lower-level classes, so that they can convert values, serialize
        /// documents, create views and open editors without referring to the form types themselves.
        /// Each lambda builds a new object every time it is called, so every editor that is opened
        /// gets its own instance.
        /// </summary>
        private void Registers()
        {
            PropertyDataStruct.Register(UnitHelper.GetToStandardValue);
            PropertyDataStruct.Register(EnumHelper.GetEnumDescriptionByValue);
            // Pairs of converters: a whole document to bytes, and a single APUNode to a GraphDoc.
            // The node lambda casts, so it only accepts APUNode instances.
            GoUtils.Register(doc => { return GraphDoc.ToBytes(doc); });
            GoUtils.Register(node => { return GraphDoc.ToGraphDoc((APUNode)node); });
            GoUtils.Register(() => { return new GraphView(); });

            // Each unit data type gets the factory for its own substance editor; only the two
            // reactor types also get a recipe editor.
            UserDefinedData.RegisterStoffenEditor(() => { return new StoffenEditorUserDefine(); });
            AfvulUnitData.RegisterStoffenEditor(() => { return new StoffenEditorAfvul(); });
            BatchReactorData.RegisterStoffenEditor(() => { return new StoffenEditorBatchReactor(); });
            BatchReactorData.RegisterReceptenEditor(() => { return new ReceptenEditForBatchReactor(); });
            ContinuReactorData.RegisterStoffenEditor(() => { return new StoffenEditorContinualReactor(); });
            ContinuReactorData.RegisterReceptenEditor(() => { return new ReceptenEditForContinualReactor(); });
            LeidingData.RegisterStoffenEditor(() => { return new StoffenEditorLeiding(); });
            OpslagsectieData.RegisterStoffenEditor(() => { return new StoffenEditorStukopslag(); });
            OpslagTankData.RegisterStoffenEditor(() => { return new StoffenEditorTankopslag(); });

            Tstofregister.Register(ManageComponentHelper.CalculateMixture);
            QMFT.Register(Calculation.GetNodeShortNameById);
            TStof.Register(ComponentUtil.CalculatePH);
            // Edits made in the property browser mark the current document as modified through
            // AppStatus.
            ProteusPropertyBrowser.Register(AppStatus.SetCurrentDocModified);
            // The component manager receives three version-upgrade checks, for the database, for
            // imported components and for version comparison.
            Forms.ManageComponents.Register(VersionUpgrade.CheckDbUpdate);
            Forms.ManageComponents.Register(VersionUpgrade.HandleDatabaseForImportComponents);
            Forms.ManageComponents.Register(VersionUpgrade.VersionComparison);
        }

        /// <summary>
        /// Attaches the work, progress and completion handlers once, so that each calculation run
        /// reuses this same worker.
        /// </summary>
        private void InitCalculateWorker()
        {
            calculateWorker = new AbortableBackgroundWorker();
            calculateWorker.DoWork += backgroundCalculationWorker_DoWork;
            calculateWorker.ProgressChanged += backgroundCalculationWorker_ProgressChanged;
            calculateWorker.RunWorkerCompleted += backgroundCalculationWorker_RunWorkerCompleted;            
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Keeps the window hidden while it is being built; the finally block shows it again
            // even when a step throws, and the exception still propagates afterwards.
            Visible = false;
            try
            {
                // Context actions on nodes call the same handlers as the matching menu items,
                // through these static delegates.
                APUNode.CalculateSelectedUnits = Tsmi_BerekenGeselecteerde_Click;
                APUNode.CalculateHighLightPath = Tsmi_CalculateHighlightPath_Click;

                ValidateHelper.DeleteAllUnit();
                // myView has to be set by this point: the help setup and the document calls below
                // all use it.
                LoadDockPanel();

                i18nPage();
                helpProvider1.HelpNamespace = HelpKeywords.HelpFile_Path;
                helpProvider1.SetShowHelp(this, true);

                helpProvider1.SetShowHelp(myView, true);
                helpProvider1.SetHelpNavigator(myView, HelpNavigator.KeywordIndex);
                // F1 over the diagram opens the help file's keyword index at the diagram keyword.
                helpProvider1.SetHelpKeyword(myView, HelpKeywords.MainForm_GraphView);

                dicForms = new Dictionary<string, Form>();

                // Leaves the document empty and fitted to the view before the database is opened
                // and a project is created.
                myView.Doc.addCopyGoObject(new Northwoods.Go.GoNode(), new PointF(0, 0));
                myView.Doc.Clear();
                myView.ZoomToFit();

                selectedNodeInToolbar = new BulkOpslagNode();
                selectedNodeInToolbar = null;

                DataSourceFilePath = Database.DataProvider.ProteusEntities.Connection.DataSource;
                if (DataSourceFilePath.Contains(DataDirectory))
                {
                    DataSourceFilePath = DataSourceFilePath.Replace(DataDirectory, CommonPath.GetUserAppPath(null));
                }
                OriginalDataSource = DataSourceFilePath;
                OpenSDF(DataSourceFilePath);

                // Attached once the database has been opened, so the project that is created below
                // already runs with both handlers attached.
                myView.Doc.Changed += new Northwoods.Go.GoChangedEventHandler(Doc_Changed);

                myView.ObjectEdited += new GoSelectionEventHandler(myView_ObjectEdited);

                LoadRecentprojectMenu();

                // Called with null sender and args, so the handler must not depend on them;
                // startup therefore takes the same path as File, New.
                NewToolStripMenuItem_Click(null, null);

                // Places the three bars left to right, 2 pixels below the menu bar with 5-pixel
                // gaps. For example, the risk bar at X=3 with width 300 puts the flow bar at
                // X=308.
                riskUnitToolBar.Location = new Point(riskUnitToolBar.Location.X, menuBar.Location.Y + menuBar.Height + 2);
                flowUnitToolBar.Location = new Point(riskUnitToolBar.Width + riskUnitToolBar.Location.X + 5, riskUnitToolBar.Location.Y);
                waterSysToolBar.Location = new Point(flowUnitToolBar.Width + flowUnitToolBar.Location.X + 5, riskUnitToolBar.Location.Y);
                // Mono ignores these locations: its tool strip panel fills its rows once, in
                // TabIndex order, appends strips added later and takes a height that cuts the
                // last row off, so the bars are added again in this order and the panel keeps at
                // least the height of its rows. Mono also lays the side bar out flat when the
                // designer sets its Dock after adding it to the upright left panel.
                sideToolBar.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
                // toolStrip1 comes last, so its Bottom after the re-add gives the height of all
                // rows, which is used as the panel's minimum height.
                ToolStrip[] bars = { riskUnitToolBar, flowUnitToolBar, waterSysToolBar, toolStrip1 };
                Array.ForEach(bars, toolStripContainer1.TopToolStripPanel.Controls.Remove);
                toolStripContainer1.TopToolStripPanel.Controls.AddRange(bars);
                toolStripContainer1.TopToolStripPanel.MinimumSize = new Size(0, toolStrip1.Bottom);
                // Sets the split to half the height, for example 300 for a height of 600; the
                // error panel stays collapsed until ShowErrorsTable(true) is called, and it then
                // opens at this split.
                splitContainer.SplitterDistance = splitContainer.Height / 2;
            }
            finally
            {
                Visible = true;
                // Maximized once shown: Mono waits forever to map a hidden window maximized when
                // no window manager runs.
                WindowState = FormWindowState.Maximized;
                // Without a window manager nothing maximizes the window: it takes the screen itself.
                if (WindowState != FormWindowState.Maximized)
                {
                    // Fills the working area of the screen that holds the form, which excludes
                    // task bars, with the client area rather than the outer bounds.
                    Location = Screen.FromControl(this).WorkingArea.Location;
                    ClientSize = Screen.FromControl(this).WorkingArea.Size;
                }
            }
        }
    }
}
