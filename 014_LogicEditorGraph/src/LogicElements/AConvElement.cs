/*
 * Models a converter element with one input and a set of binary outputs. The configured maximum
 * input value fixes how many output connectors exist, and emulation writes the input signal's bits
 * to them. Setting MaxInputValue, whether from code, Load or CopyPropertiesTo, rebuilds the output
 * list through UpdateElement. Save and Load persist the value as an attribute, and Draw and
 * GetRegion show and hit-test a small caption under the body.
 */
namespace LogicEditor.Graph.LogicElements
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;

    using Melrevio.Common;

    [Serializable]
    public class AConvElement : LogicalFunction
    {
        #region Fields
        private const string inputMaxValue = "InputMaxValue";

        /// <summary>
        /// An equal value returns early, so connectors are not rebuilt for nothing. Otherwise the
        /// outputs are resized and the nick becomes "A" plus the new output count: a value of 7
        /// gives three outputs and the nick A3.
        /// </summary>
        public int MaxInputValue
        {
            get => maxInputValue;
            set
            {
                if (maxInputValue == value) return;
                maxInputValue = value;
                UpdateElement();
                ElementNick = $"A{Outputs.Count}";
            }
        }
        /// <summary>
        /// With the default of 3, a new element starts with two outputs.
        /// </summary>
        int maxInputValue = 3;


        #endregion

        #region Constructors
        public AConvElement()
            : base(new Point(0, 0), new Size(50, 30))
        {
            CommonElementType = CommonElementType.AConv;
            UpdateElement();
        }

        #endregion

        #region Public methods
        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);
            // Assigning through the property resizes the outputs to match the loaded value.
            MaxInputValue = xmlNode.ReadAttribute(inputMaxValue).AsInt32(3);
        }

        /// <summary>
        /// Adds or removes trailing outputs until the count matches GetOutCountByValue. A positive
        /// difference appends direct-mode outputs and a negative one removes the last connector
        /// that many times; inputs are then repositioned.
        /// </summary>
        private void UpdateElement()
        {
            var toCreate = (GetOutCountByValue(maxInputValue) - Outputs.Count);
            for (var i = 0; i < toCreate; i++)
                AddOutput("", ConnectLineMode.Direct);

            for (var i = 0; i < -toCreate; i++)
                RemoveConnector(Outputs.LastOrDefault());

            RelocateInputs();
        }

        /// <summary>
        /// Gives the number of bits needed for values 0..maxValue, with a minimum of one: 3 gives
        /// log2(4)=2, 4 gives ceil(2.32)=3, and 0 gives 0, which is raised to 1.
        /// </summary>
        public static int GetOutCountByValue(int maxValue)
        {
            return Math.Max(1, (int)Math.Ceiling(Math.Log(maxValue + 1, 2)));
        }

        public override XElement Save(XElement parentElement)
        {
            XElement xnewElement = base.Save(parentElement);
            xnewElement.SetAttributeValue(inputMaxValue, MaxInputValue);
            return xnewElement;
        }

        public override void Draw(Rectangle rectangle)
        {
            base.Draw(rectangle);
            if (Canvas == null)
                return;

            var absoluteLocation = Border.GetAbsoluteLocation();
            var x = absoluteLocation.X;
            var y = absoluteLocation.Y;
            var width = (int)Math.Round(Border.Width * ScaleX);
            var height = (int)Math.Round(Border.Height * ScaleY);

            using (var font = new Font(Font.FontFamily, 7))
            {

                var size = Canvas.MeasureString($"{maxInputValue}", font);
                // Centers the maximum value horizontally, one pixel below the border.
                Canvas.DrawString($"{maxInputValue}", font, Pen.Brush, (int)Math.Round(x + 0.5 * width - size.Width / 2), y + height + 1);
            }
        }

        public override SimpleRegion GetRegion(bool emulation)
        {
            var region = base.GetRegion(emulation);
            if (Border == null)
                return region;

            var absoluteLocation = emulation ? Border.GetAbsoluteEmulationLocation() : Border.GetAbsoluteLocation();
            var x = absoluteLocation.X;
            var y = absoluteLocation.Y;
            var width = (int)Math.Round(Border.Width * ScaleX);
            var height = (int)Math.Round(Border.Height * ScaleY);
            try
            {
                using (var font = new Font(Font.FontFamily, 7))
                {
                    var stringWidth = DpiScale.GetStringSizeWithoutScale(Canvas, Name, font);
                    // Adds the caption area below the body, with its width measured from Name. Any
                    // exception from creating the font or measuring leaves the base region
                    // unchanged.
                    region.Union(new Rectangle(new Point((int)Math.Round(x + width / 2.0 - stringWidth.Width / 2.0), y + height + 1), Size.Ceiling(stringWidth)));
                }
            }
            catch { }
            return region;
        }

        protected override void CopyPropertiesTo(LogicSchemeObject prim)
        {
            base.CopyPropertiesTo(prim);
            if (prim is AConvElement element)
                element.MaxInputValue = MaxInputValue;
        }

        public override void Emulate()
        {
            var signal = Inputs[0].Signal;
            // maxValue is 2^n−1 for n outputs. A signal at or above it drives every output to 1;
            // otherwise output i carries bit i. With two outputs, signal 2 gives 0,1 and signal 5
            // gives 1,1.
            var maxValue = 0;
            for (int i = 0; i < Outputs.Count; i++)
                maxValue += 1 << i;

            var overFlow = signal >= maxValue;
            for (int i = 0; i < Outputs.Count; i++)
                Outputs[i].SetSignalAndPropagate(((int)signal & (1 << i)) != 0 || overFlow ? 1 : 0);
        }

        #endregion
    }
}
