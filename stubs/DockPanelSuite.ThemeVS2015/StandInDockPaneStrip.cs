// Stand-in for a DockPanelSuite theme (DockPanelSuite.ThemeVS2015), which no registry serves: the
// tab strip of a pane. Documents get tabs on top and a close button for the active one; tool windows
// get tabs at the bottom when the pane holds more than one. Tabs shrink to fit, so none is hidden.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    internal sealed class StandInDockPaneStrip : DockPaneStripBase
    {
        private readonly List<Rectangle> _tabRects = new List<Rectangle>();
        private Rectangle _closeRect;
        private bool _closePressed;

        public StandInDockPaneStrip(DockPane pane) : base(pane)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Font = StandInPaint.Font;
        }

        private bool IsDocument => Appearance == DockPane.AppearanceStyle.Document;

        protected override int MeasureHeight()
        {
            if (!IsDocument && Tabs.Count <= 1)
                return 0;
            return StandInPaint.BarHeight;
        }

        /// <summary>
        /// No window-list button is placed, unlike the VS2015 document strip, which offers one for
        /// tabs that do not fit.
        /// </summary>
        private void CalculateTabs()
        {
            _tabRects.Clear();
            _closeRect = Rectangle.Empty;
            int height = ClientSize.Height, right = ClientSize.Width;
            if (IsDocument && DockPane.ActiveContent != null && DockPane.ActiveContent.DockHandler.CloseButtonVisible)
            {
                _closeRect = new Rectangle(right - height, 0, height, height);
                right -= height;
            }
            var widths = new int[Tabs.Count];
            int total = 0;
            using (var g = CreateGraphics())
                for (int i = 0; i < Tabs.Count; i++)
                {
                    widths[i] = TextRenderer.MeasureText(g, Tabs[i].Content.DockHandler.TabText ?? string.Empty, Font).Width + 16;
                    total += widths[i];
                }
            double scale = total > right - 2 && total > 0 ? (double)(right - 2) / total : 1.0;
            int x = 2;
            for (int i = 0; i < Tabs.Count; i++)
            {
                int w = Math.Max(24, (int)(widths[i] * scale));
                var r = IsDocument ? new Rectangle(x, 2, w, height - 2) : new Rectangle(x, 0, w, height - 2);
                _tabRects.Add(r);
                Tabs[i].Rectangle = r;
                x += w;
            }
        }

        /// <summary>
        /// Only repaints, unlike the VS2015 strip, which shifts its tab row so that the given
        /// content's tab is shown; tabs here never scroll.
        /// </summary>
        protected override void EnsureTabVisible(IDockContent content) => Invalidate();

        protected override int HitTest(Point point)
        {
            CalculateTabs();
            for (int i = 0; i < _tabRects.Count; i++)
                if (_tabRects[i].Contains(point))
                    return i;
            return -1;
        }

        protected override Rectangle GetTabBounds(Tab tab)
        {
            CalculateTabs();
            for (int i = 0; i < Tabs.Count; i++)
                if (Tabs[i] == tab)
                    return _tabRects[i];
            return Rectangle.Empty;
        }

        public override GraphicsPath GetOutline(int index)
        {
            CalculateTabs();
            var path = new GraphicsPath();
            if (index < 0 || index >= _tabRects.Count)
                return path;
            path.AddRectangle(RectangleToScreen(_tabRects[index]));
            path.AddRectangle(DockPane.RectangleToScreen(DockPane.ClientRectangle));
            return path;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            CalculateTabs();
            _closePressed = e.Button == MouseButtons.Left && _closeRect.Contains(e.Location);
            if (!_closePressed)
                base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            bool close = _closePressed && _closeRect.Contains(e.Location);
            _closePressed = false;
            if (close)
                DockPane.CloseActiveContent();
            else
                base.OnMouseUp(e);
        }

        protected override void OnRefreshChanges() => Invalidate();

        protected override void OnPaint(PaintEventArgs e)
        {
            CalculateTabs();
            var g = e.Graphics;
            // Fixed system colours stand in for the VS2015 theme's own palette colours for the
            // strip and its tabs.
            g.Clear(StandInPaint.Back);
            using (var border = new Pen(StandInPaint.Border))
            {
                int line = IsDocument ? ClientSize.Height - 1 : 0;
                g.DrawLine(border, 0, line, ClientSize.Width, line);
                for (int i = 0; i < _tabRects.Count; i++)
                {
                    var content = Tabs[i].Content;
                    var r = _tabRects[i];
                    bool active = content == DockPane.ActiveContent;
                    using (var back = new SolidBrush(active ? StandInPaint.TabActive : StandInPaint.TabInactive))
                        g.FillRectangle(back, r);
                    g.DrawRectangle(border, r.X, r.Y, r.Width - 1, r.Height - 1);
                    var text = new Rectangle(r.X + 4, r.Y, r.Width - 8, r.Height);
                    TextRenderer.DrawText(g, content.DockHandler.TabText, active && DockPane.IsActivated ? StandInPaint.BoldFont : Font, text,
                        SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
                }
            }
            if (!_closeRect.IsEmpty)
                StandInPaint.DrawCross(g, _closeRect, SystemColors.ControlText);
        }
    }
}
