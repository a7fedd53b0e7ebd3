// Stand-in for the CustomSearchTextbox search-box control, which no registry serves here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CustomSearchTextbox
{
    /// <summary>
    /// A text box for a tool strip that drops down the items the Match handler accepts for the
    /// typed text. Choosing an item puts its text in the box.
    /// </summary>
    public class CustomSearchTextBox : ToolStripControlHost
    {
        // The drop-down is a list laid over the form, under the box: a ToolStripDropDown would take
        // the arrow and Enter keys from the box under Mono.
        private readonly ListBox list = new ListBox { IntegralHeight = false, TabStop = false, Visible = false };
        private object selectedItem;
        private bool choosing;

        public CustomSearchTextBox() : base(new TextBox())
        {
            list.MouseClick += (s, e) => ChooseAt(list.IndexFromPoint(e.Location));
            Box.KeyDown += Box_KeyDown;
            Box.TextChanged += Box_TextChanged;
            // Deferred, so that a click into the list can take the focus first.
            Box.LostFocus += (s, e) => Box.BeginInvoke((Action)HideWhenUnfocused);
            list.LostFocus += (s, e) => list.BeginInvoke((Action)HideWhenUnfocused);
        }

        private TextBox Box => (TextBox)Control;

        /// <summary>All items the box searches in.</summary>
        public List<object> Items { get; } = new List<object>();

        /// <summary>Greatest height of the drop-down list in pixels.</summary>
        public int DropHeight { get; set; } = 100;

        /// <summary>With true the drop-down is as wide as its widest item (never narrower than the box).</summary>
        public bool AutoDropWidth { get; set; }

        /// <summary>Property of an item shown as its text; empty: the item's ToString().</summary>
        public string DisplayMember
        {
            get { return list.DisplayMember; }
            set { list.DisplayMember = value; }
        }

        /// <summary>Property of an item that is its value.</summary>
        public string ValueMember
        {
            get { return list.ValueMember; }
            set { list.ValueMember = value; }
        }

        /// <summary>Fewest typed characters before the list drops down.</summary>
        public int DropDownMinCharLength { get; set; } = 1;

        /// <summary>With true the list drops down as soon as the box gets the focus.</summary>
        public bool DropDownOnEnter { get; set; }

        /// <summary>The item the text stands for: the chosen one, or the one the Match handler called equal.</summary>
        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (value != null)
                {
                    choosing = true;
                    try
                    {
                        Text = list.GetItemText(value);
                    }
                    finally
                    {
                        choosing = false;
                    }
                    Box.SelectionStart = Box.TextLength;
                }
                selectedItem = value;
            }
        }

        /// <summary>Raised for each item when the text changes.</summary>
        public event EventHandler<MatchEventArgs> Match;

        /// <summary>
        /// Raised when the text changes, after the drop-down list has followed it. Raised from
        /// the text box itself, since not every ToolStripControlHost passes its TextChanged on.
        /// </summary>
        public new event EventHandler TextChanged;

        /// <summary>Drops down the list of all items.</summary>
        public void DropList()
        {
            ShowList(Items);
        }

        /// <summary>Keeps the width given in Size; the text box alone would ask for a few pixels.</summary>
        public override Size GetPreferredSize(Size constrainingSize)
        {
            return new Size(Width, base.GetPreferredSize(constrainingSize).Height);
        }

        private void Box_TextChanged(object sender, EventArgs e)
        {
            List<object> matches = new List<object>();
            object equal = null;
            if (Text.Length >= DropDownMinCharLength)
            {
                foreach (object item in Items)
                {
                    MatchEventArgs args = new MatchEventArgs(item, Text);
                    Match?.Invoke(this, args);
                    if (args.MatchResult)
                    {
                        matches.Add(item);
                    }
                    if (args.EqualResult && equal == null)
                    {
                        equal = item;
                    }
                }
            }
            selectedItem = equal;
            if (choosing || equal != null)
            {
                matches.Clear();
            }
            ShowList(matches);
            TextChanged?.Invoke(this, e);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (DropDownOnEnter)
            {
                DropList();
            }
        }

        private void ShowList(List<object> items)
        {
            Form form = Owner?.FindForm();
            if (items.Count == 0 || form == null)
            {
                list.Visible = false;
                return;
            }
            list.Font = Box.Font;
            list.BeginUpdate();
            list.Items.Clear();
            list.Items.AddRange(items.ToArray());
            list.EndUpdate();
            int width = Box.Width;
            if (AutoDropWidth)
            {
                foreach (object item in items)
                {
                    int itemWidth = TextRenderer.MeasureText(list.GetItemText(item), list.Font).Width + SystemInformation.VerticalScrollBarWidth + 8;
                    width = Math.Max(width, itemWidth);
                }
            }
            if (list.Parent != form)
            {
                form.Controls.Add(list);
            }
            Point at = form.PointToClient(Box.PointToScreen(new Point(0, Box.Height)));
            list.Bounds = new Rectangle(at, new Size(width, Math.Min(DropHeight, list.ItemHeight * items.Count + 4)));
            list.Visible = true;
            list.BringToFront();
        }

        private void ChooseAt(int index)
        {
            if (index < 0)
            {
                return;
            }
            object item = list.Items[index];
            list.Visible = false;
            Box.Focus();
            SelectedItem = item;
        }

        private void HideWhenUnfocused()
        {
            if (!Box.Focused && !list.Focused)
            {
                list.Visible = false;
            }
        }

        private void Box_KeyDown(object sender, KeyEventArgs e)
        {
            if (!list.Visible)
            {
                return;
            }
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                int step = e.KeyCode == Keys.Down ? 1 : -1;
                list.SelectedIndex = Math.Max(0, Math.Min(list.Items.Count - 1, list.SelectedIndex + step));
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Enter)
            {
                ChooseAt(list.SelectedIndex);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                list.Visible = false;
                e.Handled = true;
            }
        }
    }
}
