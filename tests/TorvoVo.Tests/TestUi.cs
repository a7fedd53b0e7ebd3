using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Northwoods.Go;
using TorvoVo.DataModel;
using TorvoVo.nodes;
using TorvoVo.Resources;
using TorvoVo.subgraphing;

namespace TorvoVo.Tests
{
    /// <summary>
    /// What the tests do as a user does: mouse gestures on a diagram view, typing into a property
    /// grid, answering the modal dialogs a command opens; and reaching a form's private parts.
    /// </summary>
    internal static class TestUi
    {
        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        public static IEnumerable<Control> AllControls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }

        /// <summary>
        /// Runs body; each modal dialog opened meanwhile is given to answer and then accepted with
        /// its accept button, if it has one.
        /// </summary>
        public static void Answering(Action<Form> answer, Action body)
        {
            List<Form> answered = new List<Form>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !answered.Contains(f)).ToList())
                {
                    answered.Add(dialog);
                    answer(dialog);
                    (dialog.AcceptButton as Button)?.PerformClick();
                }
            };
            timer.Start();
            try
            {
                body();
            }
            finally
            {
                timer.Dispose();
            }
        }

        /// <summary>Starts a new project as the File menu does, the changes of the last one not saved.</summary>
        public static void NewProject(MainForm form)
        {
            form.SetCurrentDocModified(false);
            Call(form, "NewToolStripMenuItem_Click", null, EventArgs.Empty);
        }

        /// <summary>Chooses a unit button and clicks the diagram at x, y; returns the unit placed.</summary>
        public static APUNode Place(MainForm form, string button, float x, float y)
        {
            GoView view = Get<GoView>(form, "myView");
            APUNode[] before = view.Document.OfType<APUNode>().ToArray();
            Get<ToolStripButton>(form, button).PerformClick();
            Click(view, new PointF(x, y));
            return view.Document.OfType<APUNode>().Except(before).Single();
        }

        /// <summary>Runs the message loop until done or a minute has passed; returns done.</summary>
        public static bool Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddMinutes(1);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>The text a dialog shows; Mono's message box paints its text: it is in a field, not in a control.</summary>
        public static string DialogText(Form dialog)
        {
            return dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog) as string
                ?? string.Join(" ", AllControls(dialog).Select(c => c.Text));
        }

        /// <summary>A left-button drag between two document points.</summary>
        public static void Drag(GoView view, PointF from, PointF to)
        {
            Mouse(view, "OnMouseDown", from, MouseButtons.Left);
            Mouse(view, "OnMouseMove", new PointF((from.X + to.X) / 2, (from.Y + to.Y) / 2), MouseButtons.Left);
            Mouse(view, "OnMouseMove", to, MouseButtons.Left);
            Mouse(view, "OnMouseUp", to, MouseButtons.Left);
        }

        /// <summary>A left click at a document point.</summary>
        public static void Click(GoView view, PointF p)
        {
            Mouse(view, "OnMouseDown", p, MouseButtons.Left);
            Mouse(view, "OnMouseUp", p, MouseButtons.Left);
        }

        /// <summary>A mouse event of the view at a document point, shown where the view shows that point.</summary>
        public static void Mouse(GoView view, string method, PointF p, MouseButtons button, int clicks = 1)
        {
            PointF v = new PointF((p.X - view.DocPosition.X) * view.DocScale, (p.Y - view.DocPosition.Y) * view.DocScale);
            MouseEventArgs e = new MouseEventArgs(button, clicks, (int)Math.Round(v.X), (int)Math.Round(v.Y), 0);
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { e });
        }

        public static void Key(Control control, Keys keys)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new KeyEventArgs(keys) });
        }

        /// <summary>Starts editing a cell of the one-row grid of a property.</summary>
        public static void Edit(DataGridView grid, int column)
        {
            grid.Focus();
            grid.CurrentCell = grid.Rows[0].Cells[column];
            if (!grid.IsCurrentCellInEditMode)
            {
                grid.BeginEdit(true);
            }
        }

        /// <summary>Types a property's value and commits it; false when it was refused.</summary>
        public static bool Type(DataGridView grid, string text)
        {
            Edit(grid, 2);
            grid.EditingControl.Text = text;
            return grid.EndEdit();
        }

        /// <summary>Chooses an entry of a property's unit (column 1) or selection list (column 2).</summary>
        public static void Choose(DataGridView grid, int column, string text)
        {
            Edit(grid, column);
            ComboBox combo = (ComboBox)grid.EditingControl;
            combo.SelectedIndex = combo.Items.IndexOf(text);
        }

        /// <summary>
        /// Gives every shown property still "not filled" a value, as a user does in the property
        /// panel: the first choice after "not filled" of its selection, or 1.
        /// </summary>
        public static void Fill(APUData data)
        {
            foreach (PropertyDataStruct property in data.GetType().GetProperties().Select(p => p.GetValue(data)).OfType<PropertyDataStruct>())
            {
                if (property.propertyVisible && (strings.NoData == property.propertyValue || strings.NoData == property.PropertyValueDescription))
                {
                    property.propertyValue = property.typeNamesSource?.Count > 1 ? property.typeNamesSource.Keys.ElementAt(1)
                        : property.enumType == null ? "1" : Enum.GetName(property.enumType, 1);
                }
            }
            if (data is ProteusUnitData unitData)
            {
                // Shown drains are set to no drain, so that their ports need no link.
                foreach (PropertyDataStruct drain in new[] { unitData.afsluiterBufferen, unitData.afsluiterDoorstromen }.Where(d => d.propertyVisible))
                {
                    drain.propertyValue = ((int)TAfsluiterSet.GeenAfvoer).ToString();
                }
            }
        }
    }
}
