/*
 * A TextBox that paints its prompt string over the client area after the native paint, whenever
 * the box is empty, unfocused and has a non-empty prompt. Text and focus changes invalidate the
 * control, so the prompt appears or disappears at once.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    /// Поле ввода, показывающее подсказку (PromptText), пока оно пустое и не в фокусе.
    /// </summary>
    public class PromptedTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;
        /// <summary>
        /// Never null, because the setter maps null to empty; WndProc therefore reads Length
        /// directly.
        /// </summary>
        private string _promptText = string.Empty;

        public string PromptText
        {
            get { return _promptText; }
            set { _promptText = value ?? string.Empty; Invalidate(); }
        }

        public Font PromptFont { get; set; }

        public Color PromptForeColor { get; set; } = SystemColors.GrayText;

        /// <summary>
        /// Выделять весь текст при получении фокуса.
        /// </summary>
        public bool FocusSelect { get; set; }

        protected override void WndProc(ref Message m)
        {
            // The base handler runs first, so the prompt is drawn on top of what the native paint
            // produced.
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && TextLength == 0 && !Focused && _promptText.Length > 0)
                using (Graphics g = CreateGraphics())
                    TextRenderer.DrawText(g, _promptText, PromptFont ?? Font, ClientRectangle, PromptForeColor,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            // Repaints so the prompt vanishes on the first typed character and returns when the
            // text is cleared.
            Invalidate();
        }

        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            if (FocusSelect) SelectAll();
            Invalidate();
        }

        protected override void OnLostFocus(System.EventArgs e)
        {
            base.OnLostFocus(e);
            // Repaints so the prompt reappears when focus leaves an empty box.
            Invalidate();
        }
    }
}
