using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.DataUtils;
using TorvoVo.nodes;
using TorvoVo.Resources;
using TorvoVo.subgraphing;
using TorvoVo.Utils;

namespace TorvoVo.Forms
{
    /// <summary>
    /// Editor of the inside of a unit that holds inner units (tanks, reactors and filling units,
    /// storage sections): the sub-diagram kept in the unit's graphDocBuffer, a toolbar that adds
    /// the unit's own kinds of inner units, and the properties of the inner unit clicked. OK
    /// writes the sub-diagram back into the unit and sets acceptFlg; Cancel leaves the unit as it
    /// was.
    /// </summary>
    public abstract class ContainerUnitForm<TNode, TUnit> : Form
        where TNode : TanksProteusUnitNode<TUnit>
        where TUnit : RisicoUnitNode
    {
        private ToolStrip unitToolBar;
        private GraphView view;
        private ProteusPropertyBrowser properties;

        /// <summary>The unit whose inside is edited; set before the form is shown.</summary>
        public TNode parentNode { get; set; }

        /// <summary>True when the form was closed with OK and the sub-diagram was written back.</summary>
        public bool acceptFlg { get; private set; }

        protected ContainerUnitForm()
        {
            InitializeComponent();
        }

        /// <summary>Adds a toolbar button that places a new inner unit made by create.</summary>
        protected void AddUnitButton(string text, Image image, Func<TUnit> create)
        {
            unitToolBar.Items.Add(new ToolStripButton(text, image, (sender, e) => AddUnit(create())));
            // Mono sizes a button added to a docked tool strip without its image, which cuts its
            // text, until the strip is laid out again.
            unitToolBar.PerformLayout();
        }

        /// <summary>
        /// Gives the inner unit's data its editor buttons (substances, recipes) in the properties
        /// panel; each data class has its own showButton.
        /// </summary>
        protected abstract void ShowButtons(APUData data);

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (parentNode.graphDocBuffer != null)
            {
                view.Document = GoUtils.ToGraphDoc(parentNode);
            }
            view.SetBottomLabelText(AppStatus.NodeBottomLabelType);
        }

        /// <summary>
        /// The inner units are registered under this unit as they stand in its stored sub-diagram:
        /// the edited one after OK, the unchanged one after Cancel.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            ValidateHelper.DeleteUnitByParentUniqueID(parentNode.UniqueId);
            List<APUNode> units = new List<APUNode>();
            Calculation.GetSubNode(parentNode, units);
            units.ForEach(unit => ValidateHelper.InsertUnitName(unit, parentNode.UniqueId));
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Places a copy of unit 20 right of the units already there (a unit's location is the
        /// centre of its 40 wide icon) and shows its properties.
        /// </summary>
        private void AddUnit(TUnit unit)
        {
            float x = 40;
            foreach (GoObject obj in view.Document)
            {
                x = Math.Max(x, obj.Right + 40);
            }
            APUNode added = view.Doc.addCopyGoObject(unit, new PointF(x, 40)) as APUNode;
            view.SetBottomLabelText(AppStatus.NodeBottomLabelType);
            if (added != null)
            {
                ShowProperties(added);
            }
        }

        /// <summary>
        /// Shows the unit's data as the main form's panel does; the browser drops the handlers of
        /// the data shown before, so they are attached each time.
        /// </summary>
        private void ShowProperties(APUNode unit)
        {
            ShowButtons(unit.data);
            properties.SelectedObject = unit.data;
            properties.validating += unit.data.PropertyValueValidating;
            properties.validated += unit.data.PropertyValueValidated;
            properties.UnitSelectedIndexChanged += unit.data.UnitSelectedIndexChanged;
            properties.PropertySelectedIndexChanged += unit.data.PropertySelectedIndexChanged;
            properties.Document = view.Document;
            properties.ParentNode = parentNode;
            properties.SelectedNode = unit;
            // A change made through a button's editor (substances, recipes) is shown at once.
            unit.data.PropertyChangedEvent = (name, data) => properties.SelectedObject = data;
        }

        private void View_ObjectSingleClicked(object sender, GoObjectEventArgs e)
        {
            if (e.GoObject.ParentNode is APUNode unit)
            {
                ShowProperties(unit);
            }
        }

        private void View_ObjectLostSelection(object sender, GoSelectionEventArgs e)
        {
            if (view.Selection.Primary == null || !(view.Selection.Primary.ParentNode is APUNode))
            {
                properties.SelectedObject = null;
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // Edits still open in the properties panel are taken along.
            properties.myGrids.ForEach(grid => grid.EndEdit());
            parentNode.graphDocBuffer = GoUtils.ToBytes(view.Document);
            parentNode.subGraphView = GoUtils.CreateView();
            parentNode.subGraphView.Document = GoUtils.ToGraphDoc(parentNode);
            parentNode.RefreshTankList();
            acceptFlg = true;
            // The buffer is no part of the main diagram's changes, so the project is marked here.
            AppStatus.SetCurrentDocModified(true);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            unitToolBar = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            view = new GraphView { Dock = DockStyle.Fill };
            view.ObjectSingleClicked += View_ObjectSingleClicked;
            view.ObjectLostSelection += View_ObjectLostSelection;
            view.ObjectEdited += (sender, e) => ValidateHelper.myView_ObjectEdited(properties, sender, e);
            properties = new ProteusPropertyBrowser { Dock = DockStyle.Right, Width = 340 };
            Button okButton = new Button { Text = GeneralForm.Btn_OK };
            okButton.Click += OkButton_Click;
            Button cancelButton = new Button { Text = GeneralForm.Btn_Cancle, DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttonPanel = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                Height = 40,
                FlowDirection = FlowDirection.RightToLeft,
                Padding = new Padding(8, 6, 8, 6)
            };
            buttonPanel.Controls.Add(cancelButton);
            buttonPanel.Controls.Add(okButton);
            // The view sits in a panel: a view placed directly on a form writes its document's
            // name into the form's title, which here is the unit's name.
            Panel diagramPanel = new Panel { Dock = DockStyle.Fill };
            diagramPanel.Controls.Add(view);
            // The last control added is docked first, so the diagram fills what the others leave.
            Controls.Add(diagramPanel);
            Controls.Add(properties);
            Controls.Add(unitToolBar);
            Controls.Add(buttonPanel);
            ClientSize = new Size(960, 600);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
        }
    }
}
