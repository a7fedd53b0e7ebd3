// Stand-in for DockPanelSuite's VS2013 light theme package, which no registry serves here.
// It supplies every Extender factory DockPanel asks for and paints plain light tabs and captions.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// Light theme in the VS2013 colours: flat tabs, a blue caption on the active pane.
    /// </summary>
    public class VS2013LightTheme : ThemeBase
    {
        private static readonly Color Back = Color.FromArgb(238, 238, 242);
        private static readonly Color Accent = Color.FromArgb(0, 122, 204);
        private static readonly Color Ink = Color.FromArgb(30, 30, 30);

        public VS2013LightTheme()
        {
            Factory f = new Factory();
            Extender.DockPaneSplitterControlFactory = f;
            Extender.WindowSplitterControlFactory = f;
            Extender.DockWindowFactory = f;
            Extender.DockPaneCaptionFactory = f;
            Extender.DockPaneStripFactory = f;
            Extender.AutoHideStripFactory = f;
            Extender.AutoHideWindowFactory = f;
            Extender.PaneIndicatorFactory = f;
            Extender.PanelIndicatorFactory = f;
            Extender.DockOutlineFactory = f;
            Extender.DockIndicatorFactory = f;
        }

        private class Factory : DockPanelExtender.IDockPaneSplitterControlFactory, DockPanelExtender.IWindowSplitterControlFactory,
            DockPanelExtender.IDockWindowFactory, DockPanelExtender.IDockPaneCaptionFactory, DockPanelExtender.IDockPaneStripFactory,
            DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory, DockPanelExtender.IPaneIndicatorFactory,
            DockPanelExtender.IPanelIndicatorFactory, DockPanelExtender.IDockOutlineFactory, DockPanelExtender.IDockIndicatorFactory
        {
            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) => new DockPane.SplitterControlBase(pane);
            public SplitterBase CreateSplitterControl(ISplitterHost host) => new WindowSplitter(host);
            public DockWindow CreateDockWindow(DockPanel panel, DockState state) => new Window(panel, state);
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) => new Caption(pane);
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) => new Strip(pane);
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) => new AutoHideStrip(panel);
            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) => new DockPanel.AutoHideWindowControl(panel);
            public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) => new Indicator();
            public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) => new Indicator();
            public DockOutlineBase CreateDockOutline() => new Outline();
            public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler handler) => new DockPanel.DockDragHandler.DockIndicator(handler);
        }

        private class Window : DockWindow
        {
            public Window(DockPanel panel, DockState state) : base(panel, state) { }
        }

        /// <summary>Resizes its dock window or auto-hide window when dragged.</summary>
        private class WindowSplitter : SplitterBase
        {
            private readonly ISplitterHost host;

            public WindowSplitter(ISplitterHost host)
            {
                this.host = host;
            }

            protected override int SplitterSize => host.IsDockWindow ? host.DockPanel.Theme.Measures.SplitterSize : host.DockPanel.Theme.Measures.AutoHideSplitterSize;

            protected override void StartDrag()
            {
                if (host is ISplitterDragSource source)
                {
                    host.DockPanel.BeginDrag(source, RectangleToScreen(ClientRectangle));
                }
            }
        }

        /// <summary>Tabs side by side; the tab strip of a tool window pane with one content is hidden.</summary>
        private class Strip : DockPaneStripBase
        {
            public Strip(DockPane pane) : base(pane) { }

            private bool IsDocument => Appearance == DockPane.AppearanceStyle.Document;

            protected override int MeasureHeight() => !IsDocument && Tabs.Count <= 1 ? 0 : Font.Height + 8;
            /// <summary>
            /// An empty body: a tab that does not fit the strip is not scrolled into view, whereas
            /// DockPanelSuite's strip moves the given content's tab into sight.
            /// </summary>
            protected override void EnsureTabVisible(IDockContent content) { }
            protected override Rectangle GetTabBounds(Tab tab) => tab.Rectangle ?? Rectangle.Empty;
            protected override void OnRefreshChanges() => Invalidate();

            /// <summary>
            /// Gives the pane's whole screen rectangle for any index, with no tab shape; the
            /// library's strips add the outline of the tab at that index.
            /// </summary>
            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(DockPane.RectangleToScreen(DockPane.ClientRectangle));
                return path;
            }

            protected override int HitTest(Point point)
            {
                LayoutTabs();
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (Tabs[i].Rectangle.Value.Contains(point))
                    {
                        return i;
                    }
                }
                return -1;
            }

            private void LayoutTabs()
            {
                int x = 0;
                foreach (Tab tab in Tabs)
                {
                    int width = TextRenderer.MeasureText(tab.Content.DockHandler.TabText ?? "", Font).Width + 16;
                    tab.Rectangle = new Rectangle(x, 0, width, Height);
                    x += width;
                }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(Back);
                LayoutTabs();
                foreach (Tab tab in Tabs)
                {
                    bool active = DockPane.ActiveContent == tab.Content;
                    Color ink = active ? (IsDocument ? Color.White : Accent) : Ink;
                    if (active)
                    {
                        using (Brush brush = new SolidBrush(IsDocument ? Accent : Color.White))
                        {
                            e.Graphics.FillRectangle(brush, tab.Rectangle.Value);
                        }
                    }
                    TextRenderer.DrawText(e.Graphics, tab.Content.DockHandler.TabText, Font, tab.Rectangle.Value, ink,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }
        }

        /// <summary>The pane's caption text, blue while the pane is active.</summary>
        private class Caption : DockPaneCaptionBase
        {
            public Caption(DockPane pane) : base(pane) { }

            protected override int MeasureHeight() => Font.Height + 8;
            protected override void OnRefreshChanges() => Invalidate();

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(DockPane.IsActivated ? Accent : Back);
                Rectangle text = new Rectangle(4, 0, Width - 8, Height);
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, text, DockPane.IsActivated ? Color.White : Ink,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }

        /// <summary>
        /// Draws no tabs. Mono ignores Control.Region, so the strip would cover the dock windows:
        /// it keeps itself at the back.
        /// </summary>
        private class AutoHideStrip : AutoHideStripBase
        {
            public AutoHideStrip(DockPanel panel) : base(panel) { }

            protected override int MeasureHeight() => Font.Height + 8;
            /// <summary>
            /// Always null, so pointing at or clicking the strip reveals no auto-hidden content,
            /// unlike the library's strip, which returns the content whose tab is under the point.
            /// </summary>
            protected override IDockContent HitTest(Point point) => null;
            protected override Rectangle GetTabBounds(Tab tab) => Rectangle.Empty;

            protected override void OnParentChanged(EventArgs e)
            {
                base.OnParentChanged(e);
                if (Parent != null)
                {
                    Parent.Layout += (s, a) => KeepBack();
                }
            }

            private void KeepBack()
            {
                if (Parent != null && Parent.Controls.IndexOf(this) != Parent.Controls.Count - 1)
                {
                    SendToBack();
                }
            }
        }

        /// <summary>Drag-docking indicator; Mono leaves drag-docking off, so it never shows.</summary>
        private class Indicator : Control, DockPanel.IPaneIndicator, DockPanel.IPanelIndicator
        {
            public DockStyle Status { get; set; }
            public GraphicsPath DisplayingGraphicsPath { get; } = new GraphicsPath();
            public DockStyle HitTest(Point pt) => DockStyle.None;
        }

        private class Outline : DockOutlineBase
        {
            /// <summary>
            /// Empty bodies: nothing is drawn while a pane is dragged, unlike DockPanelSuite, whose
            /// outline shows where the pane would dock.
            /// </summary>
            protected override void OnShow() { }
            protected override void OnClose() { }
        }
    }
}
