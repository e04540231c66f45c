/*
 * A two-connector box that pulses its output on a wall-clock schedule while its first input is
 * high; Emulate is expected to be called repeatedly and tracks the input's previous level and the
 * start of the current period. Period and PulseWidth are persisted as attributes, and Draw shows a
 * two-pulse waveform icon.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.Common;
using System.Drawing;

namespace LogicEditor.Graph.LogicElements
{
    [Serializable]
    public class PulseGenerator : BoxBorderLogicalElement
    {
        private const string XmlAttrLogicElementIndex = "LogicElementIndex";
        /// <summary>
        /// Only Load sets this to true.
        /// </summary>
        public bool IsNewElement = false;
        public bool SettingChangeable { get; set; }

        public TimeSpan Period { get; set; } //период
        public TimeSpan PulseWidth { get; set; }//ширина импульса

        public BlockConnector OnOffInput //ON \ OFF
        {
            get { return Inputs.FirstOrDefault(); }
        }

        public BlockConnector Output //выход
        {
            get { return Outputs.FirstOrDefault(); }
        }

        public WordAddress PeriodAddress { get; set; } //адресс переменной периода
        public WordAddress PulseWidthAddress { get; set; } //адресс переменной ширины импульса
        public WordAddress TempVariableAddress { get; set; } //адресс переменной для эмуляции

        /// <summary>
        /// Emulate stamps this on the input's rising edge and again at the end of each period.
        /// </summary>
        private DateTime periodStartTime;
        /// <summary>
        /// The input level seen on the previous Emulate call, used to detect rising and falling
        /// edges.
        /// </summary>
        private int prevOnOf = 0;

        public PulseGenerator()
            : base(new Point(0, 0), new Size(50, 30))
        {
            AddInput();
            AddOutput();
            Name = "Gen";
            ConfigVersion = (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.1.0.0"; // Данные элемента появился в конфигах начиная с версии 4.1.0.0
            SettingChangeable = true;
        }

        #region FORM DRAW FUNCTIONS

        public override void Draw(Rectangle rectangle)
        {
            base.Draw(rectangle);
            if (Canvas == null)
                return;

            var borderLocation = Border.GetAbsoluteLocation();
            int absX = borderLocation.X;
            int absY = borderLocation.Y;
            int absWidth = (int)Math.Round(Border.Width * ScaleX);
            int absHeight = (int)Math.Round(Border.Height * ScaleY);

            // Six unit points tracing one step of the waveform, from x=-2.5 to x=+0.5.
            var pPrev = new PointF[]{new PointF(-2.5f, +0.5f), 
                                    new PointF(-1.5f, +0.5f), 
                                    new PointF(-1.5f, -0.5f),
                                    new PointF(-0.5f, -0.5f), 
                                    new PointF(-0.5f, +0.5f), 
                                    new PointF(+0.5f, +0.5f)};
            // A copy shifted 2 units right, minus its first point, is appended; its first point
            // (0.5,0.5) equals the original last point, so Union drops it and the path continues
            // into a second pulse ending at x=2.5.
            var pLines = pPrev.Union(pPrev.Skip(1).Select(item => new PointF(item.X + 2, item.Y))).ToArray();
            // The 5-unit-wide shape is scaled to the smaller of 80% of the width and a 1-unit
            // height of 30% of the box height, then centred on the box.
            var scaleFactor = Math.Min(absHeight * 0.3f, (absWidth / 5f) * 0.8f);
            var xDelta = absX + (absWidth * 0.5f);
            var yDelta = absY + (absHeight * 0.5f);
            Canvas.DrawLines(Pen, pLines.Select(item => new PointF(item.X * scaleFactor + xDelta, item.Y * scaleFactor + yDelta)).ToArray());
        }

        #endregion

        public override void Load(XmlNode xmlNode)
        {
            const string xmlAttrPeriod = "Period";
            const string xmlAttrPulseWidth = "PulseWidth";

            base.Load(xmlNode);
            IsNewElement = true;
            // Missing timings load as TimeSpan.Zero, and a missing element index loads as -1.
            Period = LogicPersistingHelper.ReadAttribute(xmlNode, xmlAttrPeriod).ByDefault(TimeSpan.Zero);
            PulseWidth = LogicPersistingHelper.ReadAttribute(xmlNode, xmlAttrPulseWidth).ByDefault(TimeSpan.Zero);
            LogicElementIndex = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttrLogicElementIndex).AsInt32(-1);
        }

        public override XElement Save(XElement parentElement)
        {
            const string xmlAttrPeriod = "Period";
            const string xmlAttrPulseWidth = "PulseWidth";

            var result = base.Save(parentElement);

            result.SetAttributeValue(xmlAttrPeriod, LogicPersistingHelper.Convert.ToString(Period));
            result.SetAttributeValue(xmlAttrPulseWidth, LogicPersistingHelper.Convert.ToString(PulseWidth));
            result.SetAttributeValue(XmlAttrLogicElementIndex, LogicElementIndex);
            return result;
        }

        /// <summary>
        /// The persisted type name is the class name.
        /// </summary>
        protected override string GetElementTypeForPersisting()
        {
            return GetType().Name;
        }

        public override void Emulate()
        {
            // On a rising edge, the output is cleared and a new period starts; on a falling edge,
            // the output is simply cleared.
            if (prevOnOf == 0 && OnOffInput.InternalSignal == 1)
            {
                prevOnOf = OnOffInput.InternalSignal;
                Output.InternalSignal = 0;
                periodStartTime = DateTime.Now;
            }
            else if (prevOnOf == 1 && OnOffInput.InternalSignal == 0)
            {
                prevOnOf = OnOffInput.InternalSignal;
                Output.InternalSignal = 0;
            }
            else if (OnOffInput.InternalSignal == 1)
            {
                DateTime dt = DateTime.Now;
                TimeSpan ts = dt - periodStartTime;
                // The output goes high for the last PulseWidth of each period, scaled by
                // TimeScaleEmulation; for example, Period 1 s, PulseWidth 0.2 s and scale 1 give a
                // low output until 0.8 s and a high output from 0.8 s to 1.0 s.
                if (ts.TotalSeconds >= ((Period - PulseWidth).TotalSeconds * TimeScaleEmulation) && Output.InternalSignal == 0)
                {
                    Output.InternalSignal = 1;
                }
                // The end of the period is scaled the same way, and when it is reached the period restarts
                // with the output low.
                if (ts.TotalSeconds >= (Period.TotalSeconds * TimeScaleEmulation))
                {
                    periodStartTime = dt;
                    Output.InternalSignal = 0;
                }
            }
        }

        protected override void CopyPropertiesTo(LogicSchemeObject prim)
        {
            // The timing and editability settings are copied onto a PulseGenerator target; other
            // target types get only the base copy.
            base.CopyPropertiesTo(prim);
            var temp2 = prim as PulseGenerator;
            if (temp2 != null)
            {
                temp2.SettingChangeable = SettingChangeable;
                temp2.Period = Period;
                temp2.PulseWidth = PulseWidth;
            }
        }
    }
}
