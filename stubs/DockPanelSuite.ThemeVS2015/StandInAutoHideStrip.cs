// Stand-in for a DockPanelSuite theme (DockPanelSuite.ThemeVS2015), which no registry serves: the
// strips along the edges of the DockPanel that hold the tabs of auto-hidden panes, and the window
// an auto-hidden pane slides into. Hovering or clicking a tab shows it (AutoHideStripBase's own).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    internal sealed class StandInAutoHideStrip : AutoHideStripBase
    {
        private readonly Dictionary<Tab, Rectangle> _tabRects = new Dictionary<Tab, Rectangle>();

        public StandInAutoHideStrip(DockPanel panel) : base(panel)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Font = StandInPaint.Font;
            BackColor = StandInPaint.Back;
        }

        protected override int MeasureHeight() => StandInPaint.BarHeight;

        /// <summary>The strip of one edge, in client coordinates (empty when that edge holds no pane).</summary>
        private Rectangle StripRectangle(DockState state)
        {
            int h = MeasureHeight();
            int top = PanesTop.Count > 0 ? h : 0, bottom = PanesBottom.Count > 0 ? h : 0;
            int left = PanesLeft.Count > 0 ? h : 0, right = PanesRight.Count > 0 ? h : 0;
            switch (state)
            {
                case DockState.DockLeftAutoHide: return left == 0 ? Rectangle.Empty : new Rectangle(0, top, h, Height - top - bottom);
                case DockState.DockRightAutoHide: return right == 0 ? Rectangle.Empty : new Rectangle(Width - h, top, h, Height - top - bottom);
                case DockState.DockTopAutoHide: return top == 0 ? Rectangle.Empty : new Rectangle(left, 0, Width - left - right, h);
                case DockState.DockBottomAutoHide: return bottom == 0 ? Rectangle.Empty : new Rectangle(left, Height - h, Width - left - right, h);
            }
            return Rectangle.Empty;
        }

        private PaneCollection Panes(DockState state)
        {
            switch (state)
            {
                case DockState.DockLeftAutoHide: return PanesLeft;
                case DockState.DockRightAutoHide: return PanesRight;
                case DockState.DockTopAutoHide: return PanesTop;
                default: return PanesBottom;
            }
        }

        private static readonly DockState[] Edges = { DockState.DockLeftAutoHide, DockState.DockRightAutoHide, DockState.DockTopAutoHide, DockState.DockBottomAutoHide };

        private void CalculateTabs(Graphics g)
        {
            _tabRects.Clear();
            foreach (var state in Edges)
            {
                var strip = StripRectangle(state);
                if (strip.IsEmpty)
                    continue;
                bool vertical = state == DockState.DockLeftAutoHide || state == DockState.DockRightAutoHide;
                int pos = 2;
                foreach (Pane pane in Panes(state))
                {
                    foreach (Tab tab in pane.AutoHideTabs)
                    {
                        int len = TextRenderer.MeasureText(g, tab.Content.DockHandler.TabText ?? string.Empty, Font).Width + 16;
                        _tabRects[tab] = vertical ? new Rectangle(strip.X + 1, strip.Y + pos, strip.Width - 2, len)
                                                  : new Rectangle(strip.X + pos, strip.Y + 1, len, strip.Height - 2);
                        pos += len + 1;
                    }
                    pos += 8;
                }
            }
        }

        private void CalculateTabs()
        {
            using (var g = CreateGraphics())
                CalculateTabs(g);
        }

        protected override IDockContent HitTest(Point point)
        {
            CalculateTabs();
            foreach (var pair in _tabRects)
                if (pair.Value.Contains(point))
                    return pair.Key.Content;
            return null;
        }

        protected override Rectangle GetTabBounds(Tab tab)
        {
            CalculateTabs();
            return _tabRects.TryGetValue(tab, out var r) ? r : Rectangle.Empty;
        }

        protected override void OnRefreshChanges() => Invalidate();

        // The strip spans the whole DockPanel and relies on its Region to leave the middle to the dock
        // windows; where a Region does not clip sibling windows (Mono), it must lie behind them.
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (Parent != null && Parent.Controls.GetChildIndex(this) != Parent.Controls.Count - 1)
                SendToBack();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(StandInPaint.Back);
            CalculateTabs(g);
            using (var border = new Pen(StandInPaint.Border))
            using (var back = new SolidBrush(StandInPaint.TabInactive))
            using (var vertical = new StringFormat(StringFormatFlags.NoWrap) { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
            using (var text = new SolidBrush(SystemColors.ControlText))
                foreach (var pair in _tabRects)
                {
                    var r = pair.Value;
                    g.FillRectangle(back, r);
                    g.DrawRectangle(border, r.X, r.Y, r.Width - 1, r.Height - 1);
                    var state = pair.Key.Content.DockHandler.DockState;
                    string caption = pair.Key.Content.DockHandler.TabText;
                    if (state == DockState.DockLeftAutoHide || state == DockState.DockRightAutoHide)
                    {
                        var saved = g.Save();   // text turned a quarter clockwise, reading down the tab
                        g.TranslateTransform(r.Right, r.Top);
                        g.RotateTransform(90);
                        g.DrawString(caption, Font, text, new RectangleF(8, 0, r.Height - 8, r.Width), vertical);
                        g.Restore(saved);
                    }
                    else
                        TextRenderer.DrawText(g, caption, Font, r, SystemColors.ControlText,
                            TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
                }
        }
    }

    /// <summary>The window an auto-hidden pane slides into, with the splitter on its inner edge.</summary>
    internal sealed class StandInAutoHideWindow : DockPanel.AutoHideWindowControl
    {
        public StandInAutoHideWindow(DockPanel dockPanel) : base(dockPanel) { }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            DockPadding.All = 0;
            int size = DockPanel.Theme.Measures.AutoHideSplitterSize;
            switch (DockState)
            {
                case DockState.DockLeftAutoHide: DockPadding.Right = size; m_splitter.Dock = DockStyle.Right; break;
                case DockState.DockRightAutoHide: DockPadding.Left = size; m_splitter.Dock = DockStyle.Left; break;
                case DockState.DockTopAutoHide: DockPadding.Bottom = size; m_splitter.Dock = DockStyle.Bottom; break;
                case DockState.DockBottomAutoHide: DockPadding.Top = size; m_splitter.Dock = DockStyle.Top; break;
            }
            var shown = DisplayingRectangle;
            var hidden = new Rectangle(-shown.Width, shown.Y, shown.Width, shown.Height);
            foreach (Control c in Controls)
                if (c is DockPane pane)
                    pane.Bounds = pane == ActivePane ? shown : hidden;
            base.OnLayout(levent);
        }
    }
}
