/*
 * Defines the elements of a logic scheme that an editor draws on a canvas, stores as XML
 * attributes and emulates by reading input connector signals and writing output connector signals.
 * The signal elements bind to an external CzgImos2 object and show its name as their nick. On load
 * they only read a stored index into LoadedSignalIndex, so the object has to be found and assigned
 * later, and NeedToInit reports that it is still pending. The timer element passes its input to
 * the output after Ustavka seconds on one chosen edge, and the common element computes a gate or
 * arithmetic result selected by CommonElementType. The triggers and the counter keep state across
 * Emulate calls, and SetEmulation clears it. In the timer and the counter, GetRegion repeats the
 * caption geometry of Draw so that the text below the box falls inside the element's region.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.Common;

namespace LogicEditor.Graph.LogicElements
{
    #region Signal - state in CZG (matrix)

    #region Signals (abstract)
    /// <summary>
    /// Base of the three signal elements, which differ only in Name and CommonElementType. Its
    /// Emulate is empty, so a signal element does not set any output during emulation itself.
    /// </summary>
    [Serializable]
    public abstract class SignalElement : LogicalFunction
    {
        #region CZG
        /// <summary>
        /// Bound object. While it is null, SignalIndex reports -1 and the setter gives the nick
        /// "none".
        /// </summary>
        private CzgImos2 signal = null;
        public CzgImos2 Signal
        {
            get { return signal; }
            set
            {
                // Assigning the object already held returns before the nick is formatted again.
                // Assigning null after a non-null object still passes this check and resets the
                // nick to "none".
                if (signal == value)
                    return;
                signal = value;

                // The nick follows the bound object's Name. A null object and a null Name both
                // yield "none".
                ElementNick = String.Format("{0}", signal?.Name ?? "none");
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// The drawn nick is cut to 70% of the scaled width: Width 100 with ScaleX 1.5 gives a
        /// limit of 105 pixels. Any exception while measuring, such as one caused by a missing
        /// canvas, falls back to the full nick.
        /// </summary>
        public override string DrawingElementNick
        {
            get
            {
                try
                {
                    return Melrevio.Common.Common.CutTextByWidth(ElementNick,
                          Canvas,
                            Font,
                            (int)(((Width * ScaleX) * 0.7)));

                }
                catch
                {
                    return ElementNick;
                }
            }
        }
        #endregion

        #region Loaded signal index
        /// <summary>
        /// Filled by Load with the value AsInt32 returns, with -1 passed as the fallback. A value
        /// of 0 or more while no object is bound makes NeedToInit true.
        /// </summary>
        public int LoadedSignalIndex { get; set; }
        #endregion

        #region Props
        private const string XmlAttributeSignalIndex = "SignalIndex";
        /// <summary>
        /// Ratio of nick width to element width that ResizeBySignalName aims for. The target width
        /// is the measured text width divided by 0.68, so the text takes up about 68% of the
        /// element.
        /// </summary>
        private const double ElementNickRate = 0.68;
        /// <summary>
        /// Written as the SignalIndex attribute. A value of -1 means that no object is bound.
        /// </summary>
        public int SignalIndex => signal?.Index ?? -1;

        /// <summary>
        /// Сигнал помечен на инициализацию и он еще не был найден и установлен.
        /// </summary>
        public bool NeedToInit => signal == null && !(LoadedSignalIndex < 0);
        #endregion

        protected SignalElement(Point loc, Size size)
            : base(loc, size)
        {
            // The field already starts as null, so this assignment returns early and leaves
            // ElementNick as the base constructor set it.
            Signal = null;
        }
        protected SignalElement()
            : this(new Point(0, 0), new Size(0, 0))
        { }

        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);

            // Only the index is read here, and Signal keeps whatever it held. The bound object is
            // found and assigned elsewhere, which is why NeedToInit exists.
            LoadedSignalIndex = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeSignalIndex).AsInt32(-1);
        }
        public override XElement Save(XElement parentElement)
        {
            var xml = base.Save(parentElement);

            // Writes the index of the live bound object, not LoadedSignalIndex. An element that
            // was loaded but never bound therefore saves -1.
            xml.SetAttributeValue(XmlAttributeSignalIndex, SignalIndex);

            return xml;
        }

        #region Overrides
        public override void Emulate() { }
        protected override void CopyPropertiesTo(LogicSchemeObject prim)
        {
            base.CopyPropertiesTo(prim);

            // The copy gets a reference to the same bound object, which also sets its nick through
            // the setter. LoadedSignalIndex is not carried over here.
            if (prim is SignalElement)
                (prim as SignalElement).Signal = signal;
        }
        #endregion //Overrides

        /// <summary>
        /// Изменение размера в соответствии с именем сигнала
        /// </summary>
        public void ResizeBySignalName()
        {
            if (Canvas == null)
                return;

            // Measures at a fixed size of 10 in the element font's face, style and unit, whatever
            // the element's current font size is.
            using (var f = new Font(Font.Name, 10f, Font.Style, Font.Unit))
            {
                var sz = Canvas.MeasureString(ElementNick, f);

                // Example: a text width of 68 gives 68 / 0.68 = 100. With Width 80 and ScaleX 1
                // the difference is 20, which goes to Resize as the horizontal amount. A wider
                // element gives a negative amount.
                int resizeValue = (int)Math.Round((sz.Width / ElementNickRate) - (Width * ScaleX), MidpointRounding.AwayFromZero);

                Resize(resizeValue, 0);
            }
        }
    }
    #endregion Signals (abstract)

    #region bool
    public class BoolSignalElement : SignalElement
    {
        public BoolSignalElement()
        {
            Name = "Signal";
            CommonElementType = CommonElementType.BoolSignal;
        }

        /// <summary>
        /// A new instance is made through the parameterless constructor, and CopyPropertiesTo then
        /// carries over the base properties and the bound object.
        /// </summary>
        public override LogicSchemeObject Copy()
        {
            var result = new BoolSignalElement();
            CopyPropertiesTo(result);
            return result;
        }
    }

    #endregion bool

    #region dq
    /// <summary>
    /// Дискретный.
    /// </summary>
    public class DPSignalElement : SignalElement
    {
        /// <summary>
        /// Same as BoolSignalElement apart from CommonElementType. The Copy below follows the same
        /// pattern.
        /// </summary>
        public DPSignalElement() : base()
        {
            Name = "Signal";
            CommonElementType = CommonElementType.DPSignal;
        }

        public override LogicSchemeObject Copy()
        {
            var result = new DPSignalElement();
            CopyPropertiesTo(result);
            return result;
        }
    }
    #endregion Digital

    #region analog
    public class AnalogSignalElement : SignalElement
    {
        /// <summary>
        /// Same as BoolSignalElement apart from CommonElementType. The Copy below follows the same
        /// pattern.
        /// </summary>
        public AnalogSignalElement() : base()
        {
            Name = "Signal";
            CommonElementType = CommonElementType.AnalogSignal;
        }

        public override LogicSchemeObject Copy()
        {
            var result = new AnalogSignalElement();
            CopyPropertiesTo(result);
            return result;
        }
    }
    #endregion Analog
    #endregion  //Signal in CZG (matrix)

    #region DT
    /// <summary>
    /// Таймер на вставку/вывод 
    /// </summary>
    [Serializable]
    public class DTElement : LogicalFunction
    {
        #region xml
        /// <summary>
        /// Attribute names shared by Save and Load. Changing them breaks the reading of files that
        /// were already saved.
        /// </summary>
        private const string XmlAttributeNameTypeTimeWait = "TypeTimeWait";
        private const string XmlAttrUstavkaValue = "UstavkaValue";
        private const string XmlAttrLogicElementIndex = "LogicElementIndex";
        #endregion

        /// <summary>
        /// True while an edge has started the delay and the output has not yet taken the input. An
        /// opposite edge, firing and SetEmulation all clear it.
        /// </summary>
        private bool _waiting;
        /// <summary>
        /// Input value from the previous Emulate call, and any difference from it counts as an
        /// edge. It starts at 0 and SetEmulation resets it to 0, so a non-zero first input counts
        /// as an edge.
        /// </summary>
        private float _previousInputSignal;

        public bool SettingChangeable { get; set; }
        public WordAddress UstavkaAddress { get; set; }
        public WordAddress TempVariableAddress { get; set; }

        /// <summary>
        /// Selects the delayed edge. Work delays a change to a positive input and Back delays a
        /// change to 0, while every other change passes through at once.
        /// </summary>
        public DTType DTType { get; set; }
        /// <summary>
        /// Delay in seconds. Emulate scales it by TimeScaleEmulation, and Draw prints it under the
        /// box.
        /// </summary>
        public double Ustavka { get; set; }

        public BlockConnector Input => Inputs[0];

        public BlockConnector Output => Outputs[0];
        /// <summary>
        /// Момент времени срабатывания
        /// </summary>
        private DateTime _startTime = DateTime.Now;

        public DTElement(Point loc, Size size)
            : base(loc, size)
        {
            Name = "DTElement";
            CommonElementType = CommonElementType.DT;
            ElementNick = string.Empty;
            DTType = DTType.Work;
            SettingChangeable = true;

            AddInput("", ConnectLineMode.Direct);
            AddOutput("", ConnectLineMode.Direct);

            // The marks are placed from the scaled border size in local coordinates. A horizontal
            // line runs from 15% to 85% of the width at half the height, with a vertical tick at
            // each end from 40% to 60% of the height. Example: w = 100 and h = 50 give x from
            // SpaceValue + 15 to SpaceValue + 85 at y 25, and ticks from y 20 to 30.
            var w = (int)Math.Round(Border.Width * ScaleX);
            var h = (int)Math.Round(Border.Height * ScaleY);
            var xa = (int)Math.Round((BoxBorderLogicalElement.SpaceValue + (0.15 * w)));
            var xf = (int)Math.Round((BoxBorderLogicalElement.SpaceValue + (0.85 * w)));

            AddPrimitive(new SimpleLine(
                new Point(xa, (int)Math.Round(0.5 * h)),
                new Point(xf, (int)Math.Round(0.5 * h))) { Parent = this });

            AddPrimitive(new SimpleLine(
                new Point(xa, (int)Math.Round(0.4 * h)),
                new Point(xa, (int)Math.Round(0.6 * h))) { Parent = this });

            AddPrimitive(new SimpleLine(
                new Point(xf, (int)Math.Round(0.4 * h)),
                new Point(xf, (int)Math.Round(0.6 * h))) { Parent = this });
        }
        public DTElement()
            : this(new Point(0, 0), new Size(0, 0))
        { }

        /// <summary>
        /// Two timers match only when both are DTElement with the same Name and DTType and the base
        /// comparison holds. Ustavka is not compared.
        /// </summary>
        public override bool ParamsEqual(LogicalElement element)
        {
            var dtElement = element as DTElement;
            if (dtElement == null)
                return false;

            return Name == dtElement.Name &&
                   DTType == dtElement.DTType &&
                   base.ParamsEqual(element);
        }

        #region Overrides
        public override void Emulate()
        {
            // Emulate has to be called repeatedly, because the delay is only checked on calls
            // where the input has not changed since the previous call.
            var input = Inputs[0].Signal;

            // On an edge, Work with a positive input or Back with 0 restarts the timing. Any other
            // change, such as Work falling to 0, cancels a pending wait and sends the input
            // straight to every output.
            if (_previousInputSignal != input) // если фронт
            {
                if ((input > 0 && DTType == DTType.Work) || (input == 0 && DTType == DTType.Back))
                {
                    _waiting = true;
                    _startTime = DateTime.Now;
                }
                else
                {
                    _waiting = false;
                    foreach (var output in Outputs)
                        output.SetSignalAndPropagate(input);
                }
            }
            else
            {
                // The delay is built as an offset from year 1, whose Ticks are 0, so timer.Ticks
                // equals the delay itself. Example: Ustavka 2 with TimeScaleEmulation 1 gives 2000
                // ms, which is 20,000,000 ticks.
                var timer = new DateTime(1, 1, 1);
                timer = timer.AddMilliseconds(Ustavka * 1000 * TimeScaleEmulation);

                // Fires once the ticks elapsed since _startTime reach the delay. The input is
                // unchanged since the edge that started the wait, because any change goes through
                // the edge branch, so the outputs receive the value that started it.
                if (_waiting && !(DateTime.Now.Ticks - _startTime.Ticks - timer.Ticks < 0))
                {
                    _waiting = false;
                    foreach (var output in Outputs)
                        output.SetSignalAndPropagate(input);
                }
            }

            // Stored after both branches so that the next call compares against the input of this
            // call.
            _previousInputSignal = input;
        }
        /// <summary>
        /// Starting or stopping emulation clears the edge memory and any pending wait, so a wait
        /// from an earlier run never fires in a new one.
        /// </summary>
        public override void SetEmulation(bool value)
        {
            base.SetEmulation(value);

            _previousInputSignal = 0;
            _waiting = false;
        }

        /// <summary>
        /// On top of CopyPropertiesTo, this assigns the canvas, type, delay and element type
        /// directly. The cast requires the copy's first primitive to be a PrimRectangle.
        /// </summary>
        public override LogicSchemeObject Copy()
        {
            var result = new DTElement();
            CopyPropertiesTo(result);
            result.CommonElementType = CommonElementType;
            result.Canvas = Canvas;
            result.Border = (PrimRectangle)result.Primitives[0];
            result.DTType = DTType;
            result.Ustavka = Ustavka;
            return result;
        }
        protected override void CopyPropertiesTo(LogicSchemeObject prim)
        {
            base.CopyPropertiesTo(prim);

            if (prim is DTElement)
            {
                (prim as DTElement).SettingChangeable = SettingChangeable;
            }
        }

        /// <summary>
        /// Draws the base element first. When the bound CzgLogicalElement marks its setting as
        /// changeable, it adds a diagonal arrow with a filled head, and it always adds the Ustavka
        /// value centred under the box. This element's own SettingChangeable is not consulted here.
        /// </summary>
        public override void Draw(Rectangle rectangle)
        {
            base.Draw(rectangle);

            if (Canvas == null)
                return;

            var absoluteLocation = Border.GetAbsoluteLocation();
            var x = absoluteLocation.X;
            var y = absoluteLocation.Y;
            var w = (int)Math.Round(Border.Width * ScaleX);
            var h = (int)Math.Round(Border.Height * ScaleY);

            // стрелочка-дифиринициатор
            if (CzgLogicalElement != null && CzgLogicalElement.SettingChangeable)
            {
                // dy is 8% of the height. The tip sits 16% from the top, and the other two corners
                // of the head sit at 24% and 32%. Example: h = 50 gives offsets of 8, 12 and 16.
                var dy = h * 0.08;
                var yy = dy + dy;

                var xa = x + (int)Math.Round(w * 0.78);
                var ya = y + (int)Math.Round(yy);

                Canvas.DrawLine(Pen,
                    x + (int)Math.Round(w * 0.23),
                    y + (int)Math.Round(h * 0.82),
                    xa,
                    ya);

                using (var solidBrush = new SolidBrush(Pen.Color))
                {
                    Canvas.FillPolygon(solidBrush,
                        new[]
                        {
                            new Point(xa, ya),
                            new Point(x + (int)Math.Round(w * 0.61), y + (int)Math.Round(yy + dy)),
                            new Point(x + (int)Math.Round(w * 0.71), y + (int)Math.Round(yy + yy)),
                        });
                }
            }

            // The font of size 7 in the element's family matches the one in GetRegion, so the
            // region covers the text that is drawn.
            using (var captionFont = new Font(Font.FontFamily, 7))
            {
                var ustavkaStr = Ustavka.ToString();
                var ustavkaSize = Canvas.MeasureString(ustavkaStr, captionFont);
                // Centred at x + w/2 minus half the text width, one pixel below the bottom of the
                // box.
                Canvas.DrawString(ustavkaStr, captionFont, Pen.Brush,
                    (float)(int)Math.Round(x + 0.5 * w - ustavkaSize.Width / 2), (float)(y + h + 1));
            }
        }
        /// <summary>
        /// Adds the rectangle of the Ustavka caption to the base region. In emulation it takes the
        /// emulation location, while Draw always uses GetAbsoluteLocation.
        /// </summary>
        public override SimpleRegion GetRegion(bool emulation)
        {
            var result = base.GetRegion(emulation);

            if (Canvas == null)
                return result;

            var absoluteLocation = emulation ? Border.GetAbsoluteEmulationLocation() : Border.GetAbsoluteLocation();
            var x = absoluteLocation.X;
            var y = absoluteLocation.Y;
            var w = (int)Math.Round(Border.Width * ScaleX);
            var h = (int)Math.Round(Border.Height * ScaleY);

            var ustavkaStr = Ustavka.ToString();

            using (var captionFont = new Font(Font.FontFamily, 7))
            {
                var ustavkaSize = Canvas.MeasureString(ustavkaStr, captionFont);
                // Size.Ceiling rounds the fractional text size up so that the whole caption is
                // covered.
                result.Union(new Rectangle(
                    new Point((int)Math.Round(x + 0.5 * w - ustavkaSize.Width / 2), y + h + 1),
                    Size.Ceiling(ustavkaSize)));
            }

            return result;
        }

        #region Save/Load
        public override XElement Save(XElement parentElement)
        {
            var xml = base.Save(parentElement);

            // DTType is written by its enum name, which Load reads back with Enum.Parse.
            xml.SetAttributeValue(XmlAttributeNameTypeTimeWait, DTType);
            // Ustavka is written through LogicPersistingHelper.Convert, and Load accepts either a
            // comma or a dot as the decimal separator.
            xml.SetAttributeValue(XmlAttrUstavkaValue, LogicPersistingHelper.Convert.ToString(Ustavka));
            xml.SetAttributeValue(XmlAttrLogicElementIndex, LogicElementIndex);

            return xml;
        }
        public override void Load(XmlNode xmlNode)
        {
            // Clears the primitives, including the marks the constructor added, before base.Load
            // runs.
            RemoveAllPrimitives();
            base.Load(xmlNode);

            // A missing attribute keeps the current type, which is Work from the constructor.
            // Enum.Parse throws on a name that is not a DTType member.
            if (xmlNode.Attributes.GetNamedItem(XmlAttributeNameTypeTimeWait) != null)
            {
                DTType = (DTType)Enum.Parse(typeof(DTType),
                    xmlNode.Attributes.GetNamedItem(XmlAttributeNameTypeTimeWait).Value);
            }
            if (xmlNode.Attributes[XmlAttrUstavkaValue] != null)
            {
                var val = xmlNode.Attributes[XmlAttrUstavkaValue].Value;
                // Both comma and dot are replaced with the current culture's decimal separator
                // before double.Parse, which uses the same culture. This way "0.5" and "0,5" both
                // read as 0.5 in any culture.
                var dsep = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                val = val.Replace(",", dsep).Replace(".", dsep);
                Ustavka = double.Parse(val);
            }
            // The index falls back to -1 when the attribute is missing.
            LogicElementIndex = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttrLogicElementIndex).AsInt32(-1);
        }
        #endregion save/load
        #endregion //Overrides
    }
    #endregion DT

    #region Common
    [Serializable]
    public class CommonElement : LogicalFunction
    {
        #region .ctor
        /// <summary>
        /// Starts with two direct inputs and one direct output, and the parameterless constructor
        /// gives it a 40 by 40 box.
        /// </summary>
        public CommonElement(Point location, Size boxSize)
            : base(location, boxSize)
        {
            ElementType = ElementType.Common;
            Name = "CommonElement";
            AddInput("", ConnectLineMode.Direct);
            AddInput("", ConnectLineMode.Direct);
            AddOutput("", ConnectLineMode.Direct);
        }
        public CommonElement()
            : this(new Point(0, 0), new Size(40, 40))
        { }
        #endregion //.ctor

        #region Overrides
        /// <summary>
        /// The cast throws if prim is not a CommonElement. Border is pointed at the copy's own
        /// first primitive, which has to be a PrimRectangle.
        /// </summary>
        protected override void CopyPropertiesTo(LogicSchemeObject prim)
        {
            base.CopyPropertiesTo(prim);

            var commonElement = (CommonElement)prim;
            commonElement.CommonElementType = CommonElementType;
            commonElement.ElementNick = ElementNick;
            commonElement.Border = (PrimRectangle)commonElement.Primitives[0];
        }

        /// <summary>
        /// Any subclass of CommonElement passes this type test, and the subclasses add their own
        /// checks on top.
        /// </summary>
        public override bool ParamsEqual(LogicalElement element)
        {
            return element is CommonElement && base.ParamsEqual(element);
        }

        /// <summary>
        /// Computes one value according to CommonElementType and writes it to Outputs[0]. SplitDP
        /// returns early after writing every output itself. A type with an empty case, or with no
        /// case at all, writes 0.
        /// </summary>
        public override void Emulate()
        {
            float value = 0;

            switch (CommonElementType)
            {
                // Bitwise AND of the integer running value with each InternalSignal, starting from
                // 1, so only bit 0 counts. Inputs 1 and 3 give 1, while inputs 1 and 2 give 0.
                case CommonElementType.And:
                    value = 1;
                    foreach (var conn in Inputs)
                        value = (int)value & conn.InternalSignal;
                    break;

                case CommonElementType.AndNot:
                    value = 1;
                    foreach (var conn in Inputs)
                        value = (int)value & conn.InternalSignal;

                    // Inverts the result: exactly 1 becomes 0, and anything else becomes 1.
                    value = Math.Abs(value - 1) < float.Epsilon ? 0 : 1;
                    break;

                case CommonElementType.Or:
                    value = 0;
                    foreach (var conn in Inputs)
                        value = (int)value | conn.InternalSignal;
                    break;

                case CommonElementType.OrNot:
                    value = 0;
                    foreach (var conn in Inputs)
                        value = (int)value | conn.InternalSignal;
                    // The same inversion follows a bitwise OR. Inputs 0 and 2 OR to 2, which is
                    // not 1, so the result is 1.
                    value = Math.Abs(value - 1) < float.Epsilon ? 0 : 1;
                    break;

                // Packs two inputs into a two-bit code, with a non-zero input 0 setting bit 0 and
                // a non-zero input 1 setting bit 1. Inputs 0 and 5 give 2. The casts truncate, so
                // 0.5 counts as 0.
                case CommonElementType.UniteDP:
                    value = (int)Inputs[0].Signal == 0 ? 0 : 1;
                    value = (int)value | ((int)Inputs[1].Signal != 0 ? 2 : 0);
                    break;

                // разделение КУ
                case CommonElementType.SplitDP:
                    // The integer part of input 0 is spread over the outputs one bit each, with
                    // output i taking bit i. A value of 2 on two outputs gives 0 and 1.
                    var val = (int)Inputs[0].Signal;
                    for (var i = 0; i < Outputs.Count; i++)
                        Outputs[i].SetSignalAndPropagate((val & (1 << i)) == 0 ? 0 : 1);
                    return;

                case CommonElementType.Add:
                    value = 0;
                    foreach (var conn in Inputs)
                        value += conn.Signal;
                    break;

                case CommonElementType.BConv:
                    value = Inputs[0].Signal;
                    break;

                case CommonElementType.Round:
                    // The cast truncates toward zero, so 2.7 gives 2 and -2.7 gives -2.
                    value = (int)Inputs[0].Signal;
                    break;

                case CommonElementType.Multiply:
                    value = 1;
                    foreach (var conn in Inputs)
                        value *= conn.Signal;
                    break;
                case CommonElementType.Sub:
                    value = Inputs[0].Signal - Inputs[1].Signal;
                    break;
                case CommonElementType.Equal:
                    // The tolerance is float.Epsilon, so in practice only equal values give 1.
                    value = Math.Abs(Inputs[0].Signal - Inputs[1].Signal) < float.Epsilon ? 1 : 0;
                    break;
                case CommonElementType.Div:
                    var val1 = Inputs[0].Signal;
                    var val2 = Inputs[1].Signal;
                    // A divisor within the tolerance yields float.MinValue for a negative dividend
                    // and float.MaxValue otherwise, including 0 / 0.
                    if (Math.Abs(val2) <= double.Epsilon)
                        value = val1 < 0 ? float.MinValue : float.MaxValue;
                    else
                        value = val1 / val2;
                    break;
                case CommonElementType.Abs:
                    value = Math.Abs(Inputs[0].Signal);
                    break;

                case CommonElementType.Great:
                    value = Inputs[0].Signal > Inputs[1].Signal ? 1 : 0;
                    break;
                case CommonElementType.Less:
                    value = Inputs[0].Signal < Inputs[1].Signal ? 1 : 0;
                    break;
                // The value that ends up on the output is 1 when input 0 is greater than input 1
                // or within float.Epsilon of it.
                case CommonElementType.GoE:
                    value = Inputs[0].Signal >= Inputs[1].Signal ? 1 : 0;
                    value = Inputs[0].Signal > Inputs[1].Signal || Math.Abs(Inputs[0].Signal - Inputs[1].Signal) < float.Epsilon ? 1 : 0;
                    break;
                case CommonElementType.LoE:
                    value = Inputs[0].Signal < Inputs[1].Signal || Math.Abs(Inputs[0].Signal - Inputs[1].Signal) < float.Epsilon ? 1 : 0;
                    break;

                // Starts from input 0 and folds over all inputs, input 0 included, so at least one
                // input is needed. Min below works the same way.
                case CommonElementType.Max:
                    value = Inputs[0].Signal;
                    foreach (var conn in Inputs)
                        value = Math.Max(value, conn.Signal);
                    break;

                case CommonElementType.Min:
                    value = Inputs[0].Signal;
                    foreach (var conn in Inputs)
                        value = Math.Min(value, conn.Signal);
                    break;

                case CommonElementType.Avr:
                    value = 0;
                    foreach (var conn in Inputs)
                        value += conn.Signal;
                    // With no inputs the float division is 0 / 0 and yields NaN.
                    value /= Inputs.Count;
                    break;

                // Inputs 0 and 1 are multiplied by the cosine of input 2 minus input 3 in radians.
                // Inputs 10, 5, 1.0472 and 0 give about 25. This case needs four inputs, while the
                // constructor adds two.
                case CommonElementType.ActPower:
                    value = (float)(Inputs[0].Signal * Inputs[1].Signal *
                        Math.Cos(Inputs[2].Signal - Inputs[3].Signal));
                    break;

                // These types compute nothing here, so output 0 receives 0.
                case CommonElementType.AConv:
                    break;
                case CommonElementType.AConst:
                    break;
                case CommonElementType.InputSwitchAnalog:
                    break;
                case CommonElementType.BoolSignal:
                    break;
                case CommonElementType.DPSignal:
                    break;
                case CommonElementType.AnalogSignal:
                    break;

            }

            // Requires at least one output.
            Outputs[0].SetSignalAndPropagate(value);
        }
        #endregion //Overrides
    }
    #endregion

    #region Триггеры
    [Serializable]
    public class RSTriggerElement : CommonElement
    {
        /// <summary>
        /// Held across Emulate calls and written to output 0 on each call. SetEmulation resets it
        /// to 0.
        /// </summary>
        protected int TriggerState { get; set; }
        public RSTriggerElement(Point location, Size boxSize)
            : base(location, boxSize)
        {
            Name = "RSTriggerElement";
            CommonElementType = CommonElementType.RSTrigger;
        }
        public RSTriggerElement()
            : this(new Point(), new Size())
        { }

        public override bool ParamsEqual(LogicalElement element)
        {
            var equal = element as RSTriggerElement;
            return !(equal == null)
                   &&
                   Name == equal.Name
                   &&
                   base.ParamsEqual(element);
        }

        #region Overrides
        /// <summary>
        /// Set wins: a positive input 0 gives 1 even when input 1 is also positive. When both
        /// inputs are 0 the state is kept.
        /// </summary>
        public override void Emulate()
        {
            var input1 = Inputs[0].InternalSignal;
            var input2 = Inputs[1].InternalSignal;

            if (input1 > 0)
                TriggerState = 1;
            else if (input2 > 0)
                TriggerState = 0;

            // The output is set through InternalSignal, not through SetSignalAndPropagate as in
            // CommonElement.
            Outputs[0].InternalSignal = TriggerState;
        }
        public override void SetEmulation(bool value)
        {
            base.SetEmulation(value);
            TriggerState = 0;
        }

        #region Save/Load
        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);
            // SimpleLine primitives are removed after loading, since Draw paints its own dividing
            // lines.
            RemoveAllPrimitives(x => x is SimpleLine);
        }
        #endregion save/load

        /// <summary>
        /// Does not call base.Draw. It paints the S and R labels in the left half, a label right of
        /// the vertical centre line, the Name above the box and then each primitive.
        /// </summary>
        public override void Draw(Rectangle rectangle)
        {
            if (Canvas == null)
                return;

            var loc = Border.GetAbsoluteLocation();
            var x = loc.X;
            var y = loc.Y;
            var w = (int)Math.Round(Border.Width * ScaleX);
            var h = (int)Math.Round(Border.Height * ScaleY);

            const float fontSize = 10;
            using (var testFont = new Font(Font.Name, fontSize, Font.Style, Font.Unit))
            {
                var brush = Pen.Brush;
                // x12 and y12 mark the centre of the box. Example: x = 10 and w = 40 give x12 =
                // 30.
                double xx = x + 0.5 * w;
                int x12 = (int)Math.Round(xx);
                int y12 = (int)Math.Round(y + 0.5 * h);
                Canvas.DrawString("S", testFont, brush, x + 1, y + 1);
                Canvas.DrawString("R", testFont, brush, x + 1, y12 + 1);
                Canvas.DrawString("T", testFont, brush, x12 + 1, y12 - 5);

                Canvas.DrawLine(Pen, x12, y, x12, y + h);
                Canvas.DrawLine(Pen, x, y12, x12, y12);

                var captionSize = Canvas.MeasureString(Name, CaptionFont);
                // The caption sits above the box by the test font's height plus one pixel.
                Canvas.DrawString(Name, CaptionFont, brush,
                    (float)(int)Math.Round(xx - captionSize.Width / 2),
                    (float)(y - testFont.Height - 1));
            }

            foreach (var prim in Primitives)
                prim.Draw(rectangle);
        }
        #endregion //Overrides
    }

    [Serializable]
    public class RSTriggerByRElement : RSTriggerElement
    {
        public RSTriggerByRElement(Point location, Size boxSize) :
            base(location, boxSize)
        {
            Name = "RSTriggerByRElement";
            CommonElementType = CommonElementType.RSTriggerByR;
        }
        public RSTriggerByRElement()
            : this(new Point(), new Size())
        { }

        /// <summary>
        /// Reset wins: a positive input 1 gives 0 even when input 0 is also positive.
        /// </summary>
        public override void Emulate()
        {
            var input1 = Inputs[0].InternalSignal;
            var input2 = Inputs[1].InternalSignal;

            if (input2 > 0)
                TriggerState = 0;
            else if (input1 > 0)
                TriggerState = 1;

            Outputs[0].InternalSignal = TriggerState;
        }

        /// <summary>
        /// Also runs the RSTriggerElement check, which requires an equal Name.
        /// </summary>
        public override bool ParamsEqual(LogicalElement element)
        {
            return (element is RSTriggerByRElement && base.ParamsEqual(element));
        }

        /// <summary>
        /// Same layout as RSTriggerElement.Draw apart from the "Tr" label.
        /// </summary>
        public override void Draw(Rectangle rectangle)
        {
            if (Canvas == null)
                return;

            var loc = Border.GetAbsoluteLocation();
            var x = loc.X;
            var y = loc.Y;
            var w = (int)Math.Round(Border.Width * ScaleX);
            var h = (int)Math.Round(Border.Height * ScaleY);

            const float fontSize = 10;
            using (var testFont = new Font(Font.Name, fontSize, Font.Style, Font.Unit))
            {
                var brush = Pen.Brush;
                double xx = x + 0.5 * w;
                int x12 = (int)Math.Round(xx);
                int y12 = (int)Math.Round(y + 0.5 * h);
                Canvas.DrawString("S", testFont, brush, x + 1, y + 1);
                Canvas.DrawString("R", testFont, brush, x + 1, y12 + 1);
                Canvas.DrawString("Tr", testFont, brush, x12 + 1, y12 - 5);

                Canvas.DrawLine(Pen, x12, y, x12, y + h);
                Canvas.DrawLine(Pen, x, y12, x12, y12);

                var captionSize = Canvas.MeasureString(Name, CaptionFont);
                Canvas.DrawString(Name, CaptionFont, brush,
                    (float)(int)Math.Round(xx - captionSize.Width / 2),
                    (float)(y - testFont.Height - 1));
            }

            foreach (var prim in Primitives)
                prim.Draw(rectangle);
        }
    }
    #endregion

    #region Counter
    [Serializable]
    public class CounterElement : CommonElement
    {
        #region xml
        private const string XmlAttributeNameCounterValue = "CounterValue";
        private const string XmlAttrLogicElementIndex = "LogicElementIndex";
        #endregion

        #region private fields
        /// <summary>
        /// Input 0 value from the previous tick. A count happens only when it goes from 0 to a
        /// positive value.
        /// </summary>
        private int _oldC;
        /// <summary>
        /// Preset count, which Load, Copy and the reset input restore.
        /// </summary>
        private int _countValue = 1;
        /// <summary>
        /// Remaining count. Each rising edge of input 0 takes one off it until it reaches 0.
        /// </summary>
        private int _currentCountValue = 1;
        private bool _disposed;
        #endregion

        #region Props
        public bool SettingChangeable { get; set; }
        public int CountValue
        {
            get { return _countValue; }
            set
            {
                // Setting the same value leaves the remaining count alone, while a new value
                // restarts it from the new preset.
                if (_countValue == value)
                    return;

                _countValue = value;
                _currentCountValue = _countValue;
            }
        }

        public int CurrentCountValue
        {
            get { return _currentCountValue; }
            set { _currentCountValue = value; }
        }
        public WordAddress SettingValueAddress { get; set; }
        public WordAddress TempVariableAddress { get; set; }

        public int OldCAddress = -1;
        public int OldCMask = -1;

        public BlockConnector OldCAddrConn { get; set; }

        /// <summary>
        /// Output state held across ticks and cleared by SetEmulation.
        /// </summary>
        protected int TriggerState { get; set; }


        #endregion

        public CounterElement(Point location, Size boxSize)
            : base(location, boxSize)
        {
            Name = "CounterElement";
            CommonElementType = CommonElementType.Counter;
            // The extra connector is built with a null first argument, an empty rectangle, -1
            // indexes and an empty name, and gets this element as its parent. Dispose releases it.
            OldCAddrConn = new BlockConnector(null, Rectangle.Empty, -1, string.Empty, -1);
            OldCAddrConn.Parent = this;
            SettingChangeable = true;
        }
        public CounterElement()
            : this(new Point(), new Size())
        { }

        /// <summary>
        /// Collects every digit of the trimmed Name from right to left, prepending each one so the
        /// order is kept and other characters are skipped. "CounterElement12" gives 12, "C1x2"
        /// gives 12, and a name without digits gives 0. Convert.ToInt32 throws when the digits
        /// exceed the int range.
        /// </summary>
        public int GetAbsNumber()
        {
            var str = Name.Trim();
            var res = "";
            if (str != string.Empty)
            {
                for (var i = str.Length - 1; i >= 0; i--)
                    if (Char.IsDigit(str[i]))
                        res = str[i] + res;
            }
            if (res != string.Empty)
                return Convert.ToInt32(res);
            return 0;
        }

        protected override void CopyPropertiesTo(LogicSchemeObject prim)
        {
            base.CopyPropertiesTo(prim);

            var elem = prim as CounterElement;
            if (elem != null)
            {
                // The value goes through the setter, so the copy's remaining count restarts from
                // the preset and is not copied.
                elem.CountValue = CountValue;
                elem.SettingChangeable = SettingChangeable;
            }
        }

        /// <summary>
        /// Requires an equal Name and the base check. CountValue is not compared.
        /// </summary>
        public override bool ParamsEqual(LogicalElement element)
        {
            var equal = element as CounterElement;
            if (equal == null)
                return false;

            return Name == equal.Name &&
                   base.ParamsEqual(element);
        }

        #region Overrides
        /// <summary>
        /// Example with CountValue 2: rising edges on ticks 1 and 3 bring the remaining count to 1
        /// and then 0, so the output turns 1 on tick 3 and stays 1. The reset input clears it and
        /// reloads 2.
        /// </summary>
        public override void Emulate()
        {
            var input1 = Inputs[0].InternalSignal;
            var input2 = Inputs[1].InternalSignal;
            // Counts only on a rise of input 0 and only while something remains, so the count
            // never goes below 0.
            if (input1 > 0 && _oldC == 0 && _currentCountValue > 0)
                _currentCountValue--;
            _oldC = input1;
            // A preset of 0 sets the output on the first tick unless reset is active.
            if (_currentCountValue == 0)
                TriggerState = 1;
            // The reset is checked after the count, so it wins when it arrives in the same tick as
            // the last count.
            if (input2 > 0)
            {
                TriggerState = 0;
                _currentCountValue = CountValue;
            }
            // Every output receives the state through InternalSignal.
            foreach (var output in Outputs)
                output.InternalSignal = TriggerState;
        }

        /// <summary>
        /// Only the output state is cleared. The remaining count and _oldC carry over into the next
        /// run.
        /// </summary>
        public override void SetEmulation(bool value)
        {
            base.SetEmulation(value);
            TriggerState = 0;
        }

        /// <summary>
        /// Uses the trigger layout with the labels C, R and CT. Under the box it draws the preset,
        /// with the remaining count in parentheses during emulation, such as "5 (3)".
        /// </summary>
        public override void Draw(Rectangle rectangle)
        {
            if (Canvas == null)
                return;

            var loc = Border.GetAbsoluteLocation();
            var x = loc.X;
            var y = loc.Y;
            var w = (int)Math.Round(Border.Width * ScaleX);
            var h = (int)Math.Round(Border.Height * ScaleY);

            using (var testFont = new Font(Font.Name, 10f, Font.Style, Font.Unit))
            {
                int x12 = (int)Math.Round(x + 0.5 * w);
                int y12 = (int)Math.Round(y + 0.5 * h);

                var brush = Pen.Brush;
                Canvas.DrawString("C", testFont, brush, x + 1, y + 1);
                Canvas.DrawString("R", testFont, brush, x + 1, y12 + 1);
                Canvas.DrawString("CT", testFont, brush, x12 + 1, y12 - 5);

                Canvas.DrawLine(Pen, x12, y, x12, y + h);
                Canvas.DrawLine(Pen, x, y12, x12, y12);

                var captionSize = Canvas.MeasureString(Name, CaptionFont);
                Canvas.DrawString(Name, CaptionFont, brush,
                    x12 - (int)captionSize.Width / 2, y - testFont.Height - 1);

                foreach (var prim in Primitives)
                    prim.Draw(rectangle);

                using (var captionFont = new Font(Font.FontFamily, 7))
                {
                    var valueStr = CountValue.ToString();
                    if (Emulation)
                        valueStr = string.Format("{0} ({1})", valueStr, _currentCountValue);
                    captionSize = Canvas.MeasureString(valueStr, captionFont);
                    Canvas.DrawString(valueStr, captionFont, brush, x12 - (int)captionSize.Width / 2, y + h + 1);
                }
            }
        }

        /// <summary>
        /// The caption text is built the same way as in Draw, so the region grows with the "(n)"
        /// suffix during emulation. The text follows the Emulation property, while the location
        /// follows the emulation argument.
        /// </summary>
        public override SimpleRegion GetRegion(bool emulation)
        {
            var result = base.GetRegion(emulation);

            if (Canvas == null)
                return result;

            var loc = emulation ? Border.GetAbsoluteEmulationLocation() : Border.GetAbsoluteLocation();
            var x = loc.X;
            var y = loc.Y;
            var w = (int)Math.Round(Border.Width * ScaleX);
            var h = (int)Math.Round(Border.Height * ScaleY);

            int x12 = (int)Math.Round(x + 0.5 * w);

            using (var captionFont = new Font(Font.FontFamily, 7))
            {
                var valueStr = CountValue.ToString();
                if (Emulation)
                    valueStr = string.Format("{0} ({1})", valueStr, _currentCountValue);
                var captionSize = Canvas.MeasureString(valueStr, captionFont);
                var rect = new Rectangle(
                    x12 - (int)captionSize.Width / 2, y + h + 1,
                    (int)Math.Ceiling(captionSize.Width),
                    (int)Math.Ceiling(captionSize.Height));
                result.Union(rect);
            }

            return result;
        }

        #region Save/Load
        public override XElement Save(XElement parentElement)
        {
            var xml = base.Save(parentElement);

            // Both values are written as strings. Load reads CounterValue back with
            // Convert.ToInt32 and no fallback.
            xml.SetAttributeValue(XmlAttributeNameCounterValue, CountValue.ToString());
            xml.SetAttributeValue(XmlAttrLogicElementIndex, LogicElementIndex.ToString());
            return xml;
        }
        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);

            // The CounterValue attribute must be present: GetNamedItem returns null otherwise, and
            // reading .Value then throws. Setting it also resets the remaining count.
            CountValue = Convert.ToInt32(xmlNode.Attributes.GetNamedItem(XmlAttributeNameCounterValue).Value);
            LogicElementIndex = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttrLogicElementIndex).AsInt32(-1);
            // The dividing lines are dropped because Draw paints them itself.
            RemoveAllPrimitives(x => x is SimpleLine);
        }
        #endregion save/load

        /// <summary>
        /// The _disposed flag limits disposal of the extra connector to the first call, and
        /// base.Dispose runs on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                OldCAddrConn?.Dispose();
                _disposed = true;
            }
            base.Dispose(disposing);
        }
        #endregion //Overrides
    }
    #endregion Counter
}
