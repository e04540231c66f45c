/*
 * Abstract base for clock-edge trigger elements, drawn as a 90 by 60 box with a "CLK" input label
 * and a "Q" output label. The constructor removes the first input connector that CommonElement
 * creates. Load strips SimpleLine primitives that come back from XML. Subclasses share
 * _prevCLKState and _timer in their Emulate overrides: they set the output to 1 on the chosen edge
 * and start a one-shot timer. TimerMethod, run by that timer, clears the output, then disposes and
 * nulls the timer so the next edge can start a new one.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Xml;
using Melrevio.CZGLib.CZG.Version;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// Áàçîâûé êëàññ îáðàáîòêà èìïóëüñîâ ïîëîæèòåëüíîé è îòðèöàòåëüíîé ïîëÿðíîñòè
    /// </summary>
    [Serializable]
    public abstract class BaseOutImpulseTrigger : CommonElement
    {
        /// <summary>
        /// CLK signal seen on the previous Emulate call; subclasses compare it with the current
        /// signal to detect an edge.
        /// </summary>
        protected int _prevCLKState;
        /// <summary>
        /// One-shot timer that is pending while the pulse output is held at 1; it is null when no
        /// reset is scheduled.
        /// </summary>
        protected Timer _timer;

        public WordAddress CLKPrevAddress { get; set; }

        public BaseOutImpulseTrigger() : base(new Point(0, 0), new Size(90, 60)) 
        {
            ElementNick = "Trig";
            Name = "Trig";
            RemoveConnector(Inputs[0]);
            ConfigVersion = (CZGVersion)"4.4.0.0";
        }

        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);
            // Only SimpleLine primitives are dropped; connectors and the border remain.
            RemoveAllPrimitives(prim => prim is SimpleLine);
        }

        public override void Draw(Rectangle rectangle)
        {   
            // Nothing is drawn, not even primitives, until a canvas is attached.
            if (Canvas != null)
            {
                var pt = Border.GetAbsoluteLocation();
                var left = pt.X;
                var top = pt.Y;
                var width = (int) Math.Round(Border.Width * ScaleX);
                var height = (int) Math.Round(Border.Height * ScaleY);

                const float smallFontSize = 10f;
                using (var font = new Font(Font.Name, smallFontSize, Font.Style, Font.Unit))
                {
                    var brush = Pen.Brush;

                    var elementNick = ElementNick.ToLower();
                    var size = Canvas.MeasureString(elementNick, font);

                    var xx = left + 0.5*width;
                    // Vertical centre for the CLK and Q labels, 12.5 scaled units above the bottom
                    // edge of the border.
                    var yy = top + height - (int)Math.Round(12.5*ScaleY);
                    
                    // The nick is lower-cased and centred horizontally, two scaled units below the
                    // top of the border.
                    Canvas.DrawString(elementNick, font, brush, (float) Math.Round(xx - 0.5* size.Width), top + (int)(ScaleY + ScaleY));
                    size = Canvas.MeasureString("CLK", font);
                    Canvas.DrawString("CLK", font, brush, left + 1, yy - 0.5f * size.Height);
                    size = Canvas.MeasureString("Q", CaptionFont);
                    Canvas.DrawString("Q", font, brush, (float)Math.Round(left + width - 1 - size.Width), 
                                                    yy - 0.5f * size.Height);
                    size = Canvas.MeasureString(Name, CaptionFont);
                    // The element name is drawn above the box, one pixel higher than the small
                    // font's height.
                    Canvas.DrawString(Name, CaptionFont, brush, (float)Math.Round(xx - 0.5 * size.Width),
                                      top - font.Height - 1);
                }

                // Primitives are painted after the labels, so connectors and lines are drawn over
                // them.
                foreach (var prim in Primitives)
                    prim.Draw(rectangle);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread when the System.Threading.Timer fires, not on the emulation
        /// caller's thread.
        /// </summary>
        protected void TimerMethod(Object state)
        {
            Outputs[0].InternalSignal = 0;
            _timer.Dispose();
            // Nulling the field lets the next detected edge in Emulate create a fresh timer.
            _timer = null;
        }
    }
}
