// Stand-in for a DockPanelSuite theme (DockPanelSuite.ThemeVS2015), which no registry serves: the
// caption of a tool window pane, with its text, a close button and an auto-hide (pin) button.
// Dragging the caption is the library's own (DockPaneCaptionBase).
using System.Drawing;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    internal sealed class StandInDockPaneCaption : DockPaneCaptionBase
    {
        private Rectangle _closeRect, _pinRect;
        private Rectangle _pressed;

        public StandInDockPaneCaption(DockPane pane) : base(pane)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Font = StandInPaint.Font;
        }

        protected override int MeasureHeight() => StandInPaint.BarHeight;

        private void CalculateButtons()
        {
            int h = ClientSize.Height, x = ClientSize.Width;
            var content = DockPane.ActiveContent;
            _closeRect = _pinRect = Rectangle.Empty;
            if (content != null && content.DockHandler.CloseButtonVisible)
            {
                _closeRect = new Rectangle(x - h, 0, h, h);
                x -= h;
            }
            if (!DockPane.IsFloat && DockPane.DockState != DockState.Document)
                _pinRect = new Rectangle(x - h, 0, h, h);
        }

        /// <summary>
        /// Only the close and auto-hide buttons are laid out here, whereas the VS2015 theme's own
        /// caption also shows an options button that opens the pane's menu; this stub has nothing
        /// in its place.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            CalculateButtons();
            _pressed = Rectangle.Empty;
            if (e.Button == MouseButtons.Left && _closeRect.Contains(e.Location))
                _pressed = _closeRect;
            else if (e.Button == MouseButtons.Left && _pinRect.Contains(e.Location))
                _pressed = _pinRect;
            else
                base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            var pressed = _pressed;
            _pressed = Rectangle.Empty;
            if (pressed.IsEmpty || !pressed.Contains(e.Location))
            {
                base.OnMouseUp(e);
                return;
            }
            if (pressed == _closeRect)
                DockPane.CloseActiveContent();
            else
            {
                DockPane.DockState = DockHelper.ToggleAutoHideState(DockPane.DockState);
                if (DockHelper.IsDockStateAutoHide(DockPane.DockState))
                    DockPane.DockPanel.ActiveAutoHideContent = null;
            }
        }

        protected override void OnRefreshChanges() => Invalidate();

        protected override void OnPaint(PaintEventArgs e)
        {
            CalculateButtons();
            var g = e.Graphics;
            bool active = DockPane.IsActivated;
            // Colours here are fixed system colours, whereas the VS2015 theme takes its caption
            // colours from its own light palette.
            g.Clear(active ? SystemColors.ActiveCaption : StandInPaint.TabInactive);
            var fore = active ? SystemColors.ActiveCaptionText : SystemColors.ControlText;
            int textRight = (_pinRect.IsEmpty ? _closeRect.IsEmpty ? ClientSize.Width : _closeRect.Left : _pinRect.Left) - 2;
            TextRenderer.DrawText(g, DockPane.CaptionText, Font, new Rectangle(4, 0, textRight - 4, ClientSize.Height), fore,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
            if (!_closeRect.IsEmpty)
                StandInPaint.DrawCross(g, _closeRect, fore);
            if (!_pinRect.IsEmpty)
                using (var pen = new Pen(fore, 1.4f))
                {
                    var r = Rectangle.Inflate(_pinRect, -5, -5);
                    if (DockPane.IsAutoHide)   // pin lying: auto-hidden
                    {
                        g.DrawRectangle(pen, r.X + r.Width / 3, r.Y + r.Height / 4, r.Width * 2 / 3, r.Height / 2);
                        g.DrawLine(pen, r.X, r.Y + r.Height / 2, r.X + r.Width / 3, r.Y + r.Height / 2);
                    }
                    else                       // pin standing: docked
                    {
                        g.DrawRectangle(pen, r.X + r.Width / 4, r.Y, r.Width / 2, r.Height * 2 / 3);
                        g.DrawLine(pen, r.X + r.Width / 2, r.Y + r.Height * 2 / 3, r.X + r.Width / 2, r.Bottom);
                    }
                }
        }
    }
}
