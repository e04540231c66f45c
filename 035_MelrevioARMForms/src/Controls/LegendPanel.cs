using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Melrevio.ARMForms.Properties;

namespace Melrevio.ARMForms.Controls
{
    /// <summary>
    /// One-row legend above the block panels: a lit lamp and a dark lamp (the colours of BlockPanel)
    /// with their captions. Its height follows the font, so after each draw AfterDrawEventHandler
    /// lets the form move the block panels below it.
    /// </summary>
    public class LegendPanel : UserControl
    {
        public event EventHandler AfterDrawEventHandler;

        public LegendPanel()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        protected virtual string OnCaption { get { return Resources.StateOn; } }
        protected virtual string OffCaption { get { return Resources.StateOff; } }
        protected virtual Color OnColor { get { return Color.Red; } }
        protected virtual Color OffColor { get { return Color.Maroon; } }

        public virtual void Draw(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int textHeight = (int)g.MeasureString("0", Font).Height;
            int led = textHeight - 4;
            int x = 10;
            foreach (var item in new[] { Tuple.Create(OnColor, OnCaption), Tuple.Create(OffColor, OffCaption) })
            {
                using (var brush = new SolidBrush(item.Item1))
                    g.FillEllipse(brush, x, 7, led, led);
                g.DrawEllipse(Pens.Black, x, 7, led, led);
                string text = "- " + item.Item2;
                g.DrawString(text, Font, Brushes.Black, x + led + 5, 5);
                x += led + 25 + (int)g.MeasureString(text, Font).Width;
            }
            Height = textHeight + 10;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics);
            if (AfterDrawEventHandler != null)
                AfterDrawEventHandler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Legend of the diagnostic block panels: a lit lamp marks a faulty item.
    /// </summary>
    public class DiagnosticLegendPanel : LegendPanel
    {
        protected override string OnCaption { get { return Resources.DiagnosticLegendPanel_StateFaulty; } }
        protected override string OffCaption { get { return Resources.DiagnosticLegendPanel_StateServiceable; } }
    }
}
