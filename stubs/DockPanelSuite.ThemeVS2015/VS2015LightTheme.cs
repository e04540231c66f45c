// Stand-in for a DockPanelSuite theme (the DockPanelSuite.ThemeVS2015 package), which no registry
// serves. DockPanel.Theme = new VS2015LightTheme() configures every factory DockPanelSuite 3.1.1
// asks for; panes, splitters, dock windows and float windows are the library's own, only the pane
// strips, captions, auto-hide strips, drag outline and dock indicators are drawn here, plainly.
using System.Drawing;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class VS2015LightTheme : ThemeBase
    {
        /// <summary>
        /// Only the Extender factories are set here; the VS2015 theme's own constructor also sets
        /// its colour palette, images and painting service, none of which this stub supplies.
        /// </summary>
        public VS2015LightTheme()
        {
            var factory = new StandInFactory();
            Extender.DockPaneStripFactory = factory;
            Extender.DockPaneCaptionFactory = factory;
            Extender.AutoHideStripFactory = factory;
            Extender.AutoHideWindowFactory = factory;
            Extender.DockWindowFactory = factory;
            Extender.DockPaneSplitterControlFactory = factory;
            Extender.WindowSplitterControlFactory = factory;
            Extender.DockIndicatorFactory = factory;
            Extender.DockOutlineFactory = factory;
            Extender.PaneIndicatorFactory = factory;
            Extender.PanelIndicatorFactory = factory;
        }

        private sealed class StandInFactory :
            DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IDockPaneCaptionFactory,
            DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory,
            DockPanelExtender.IDockWindowFactory, DockPanelExtender.IDockPaneSplitterControlFactory,
            DockPanelExtender.IWindowSplitterControlFactory, DockPanelExtender.IDockIndicatorFactory,
            DockPanelExtender.IDockOutlineFactory, DockPanelExtender.IPaneIndicatorFactory,
            DockPanelExtender.IPanelIndicatorFactory
        {
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane) => new StandInDockPaneStrip(pane);
            public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) => new StandInDockPaneCaption(pane);
            public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) => new StandInAutoHideStrip(panel);
            public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) => new StandInAutoHideWindow(panel);
            public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) => new StandInDockWindow(dockPanel, dockState);
            /// <summary>
            /// Both splitters are the library's bare base classes, whereas the VS2015 theme
            /// supplies its own splitter controls painted in theme colours.
            /// </summary>
            public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) => new DockPane.SplitterControlBase(pane);
            public SplitterBase CreateSplitterControl(ISplitterHost host) => new SplitterBase();
            public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler) => new DockPanel.DockDragHandler.DockIndicator(dockDragHandler);
            public DockOutlineBase CreateDockOutline() => new StandInDockOutline();
            public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) => new StandInPaneIndicator();
            public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) => new StandInPanelIndicator(style);
        }

        private sealed class StandInDockWindow : DockWindow
        {
            public StandInDockWindow(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
        }
    }

    /// <summary>Plain colours and sizes the stand-in theme draws with.</summary>
    internal static class StandInPaint
    {
        public static readonly Font Font = SystemFonts.MenuFont ?? Control.DefaultFont;
        public static readonly Font BoldFont = new Font(Font, FontStyle.Bold);
        public static int BarHeight => Font.Height + 8;
        public static readonly Color Back = SystemColors.Control;
        public static readonly Color TabActive = SystemColors.Window;
        public static readonly Color TabInactive = SystemColors.ControlLight;
        public static readonly Color Border = SystemColors.ControlDark;

        public static void DrawCross(Graphics g, Rectangle r, Color color)
        {
            using (var pen = new Pen(color, 1.6f))
            {
                r.Inflate(-4, -4);
                g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
                g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Top);
            }
        }
    }
}
