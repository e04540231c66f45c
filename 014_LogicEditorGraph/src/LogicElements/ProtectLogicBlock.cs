/*
 * Groups logic elements inside a dashed frame that carries its name in a tab at the top right. Its
 * inputs and outputs are Repeater elements held both in their own ordered lists and in the shared
 * Elements collection, and AddElement makes the block their parent. After each add or resize, the
 * repeaters are spaced evenly along the left and right edges, and their connected lines are moved
 * to follow. Save writes nested Inputs and Outputs nodes plus the linked protect group's index,
 * and Load rebuilds the repeaters from those nodes and keeps the index in LinkedProtectGroupIdx.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protects;

namespace LogicEditor.Graph.LogicElements
{
    [Serializable]
    public class ProtectLogicBlock : RealLogicSchemeElement
    {
        /// <summary>
        /// Makes Dispose release the border pen only once, even if it is called repeatedly.
        /// </summary>
        private bool _disposed;
        private const string XmlAttributeProtectGroupIndex = "ProtectGroupIndex";
        /// <summary>
        /// The group index read by Load, with -1 when the attribute is absent; Save instead takes
        /// the index from LinkedProtectGroup.
        /// </summary>
        public int LinkedProtectGroupIdx = -1;

        /// <summary>
        /// A read-only view over _elements, set once in the constructor, so it shows every element
        /// added later through AddElement.
        /// </summary>
        public ReadOnlyCollection<LogicSchemeElement> Elements { get; private set; }

        List<LogicSchemeElement> _elements = new List<LogicSchemeElement>();

        /// <summary>
        /// A dashed pen of 10 drawn and 5 blank units; its colour is reset from Color on each Draw.
        /// </summary>
        Pen _borderPen = new Pen(Color.Black) { DashPattern = new float[2] { 10f, 5f } };

        List<Repeater> _inputs = new List<Repeater>();
        List<Repeater> _outputs = new List<Repeater>();

        public CzgProtectGroup LinkedProtectGroup = null;

        /// <summary>
        /// The block's rectangle in local coordinates, with its origin at (0,0); Draw offsets it by
        /// the absolute location, while the Relocate methods use it as is because repeater
        /// positions are relative to the block.
        /// </summary>
        Rectangle Border
        {
            get
            {
                var rectangle = new Rectangle(new Point(0, 0), Size);
                return rectangle;
            }
        }

        public ProtectLogicBlock()
        {
            Elements = _elements.AsReadOnly();
            Size = new Size(100, 50);
        }

        public void AddInput()
        {
            // A new repeater is added both to the input list and to Elements, and then every input
            // is re-spaced.
            var repeater = new Repeater();
            _inputs.Add(repeater);
            AddElement(repeater);
            RelocateInputs();
        }

        public void AddOutput()
        {
            var repeater = new Repeater();
            _outputs.Add(repeater);
            AddElement(repeater);
            RelocateOutputs();
        }

        public override void Draw(Rectangle rectangle)
        {
            base.Draw(rectangle);
            if (Canvas == null)
                return;
            _borderPen.Color = Color;

            var border = Border;
            var absLocation = GetAbsoluteLocation();
            border.Offset(absLocation);

            Canvas.DrawRectangle(_borderPen, border);

            // Подпись с именем блока в правом верхнем углу рамки
            SizeF nameSize = Canvas.MeasureString(Name, CaptionFont);
            // The text sits 10 pixels in from the right edge; if the name is too wide for that, it
            // starts 2 pixels in from the left edge.
            float x = border.Left + Math.Max(border.Width - nameSize.Width - 10, 2);
            int y = border.Top;
            Canvas.DrawString(Name, CaptionFont, Pen.Brush, x, y);
            float bottom = y + Math.Min(nameSize.Height, border.Height);
            Canvas.DrawLines(_borderPen, new PointF[]
            {
                new PointF(x - 2, border.Top),
                new PointF(x - 2, bottom),
                new PointF(border.Right, bottom)
            });

            foreach (var element in Elements)
                element.Draw(rectangle);
        }

        /// <summary>
        /// Adds the block's rectangle and its title box to the base region, using the emulation
        /// location and size when emulation is true. The title box repeats Draw's x formula so
        /// repaints cover the caption.
        /// </summary>
        public override SimpleRegion GetRegion(bool emulation)
        {
            var result = base.GetRegion(emulation);
            var rectangle = emulation ?
                new Rectangle(GetAbsoluteEmulationLocation(), EmulationSize) :
                new Rectangle(GetAbsoluteLocation(), ScaledSize);
            result.Union(rectangle);

            if (Canvas == null)
                return result;

            var absoluteLocation = emulation ? GetAbsoluteEmulationLocation() : GetAbsoluteLocation();
            var width = emulation ? EmulationSize.Width : Size.Width;
            var nameSize = Canvas.MeasureString(Name, CaptionFont);
            var x = absoluteLocation.X + Math.Max(width - nameSize.Width - 10, 2);
            var y = absoluteLocation.Y;
            var titleRectangle = new Rectangle((int)Math.Floor(x), y, (int)Math.Ceiling(nameSize.Width) + 1, (int)Math.Ceiling(nameSize.Height) + 1);
            result.Union(titleRectangle);
            return result;
        }

        public override void SetCanvas(Graphics g)
        {
            base.SetCanvas(g);
            foreach (var el in _elements)
                el.SetCanvas(g);
        }

        /// <summary>
        /// Bounds are captured before the base resize, and region-changed is raised for both the
        /// old and the new bounds, so the previously drawn area is cleared and the new one painted.
        /// </summary>
        internal override void EndResize()
        {
            var rectanglesBeforeEnd = GetAllBounds();

            base.EndResize();
            RelocateInputs();
            RelocateOutputs();
            rectanglesBeforeEnd.Each(OnRegionChanged);
            GetAllBounds().Each(OnRegionChanged);
        }

        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);

            // The group index is optional, so older files without it keep the default of -1.
            if (xmlNode.Attributes[XmlAttributeProtectGroupIndex] != null)
            {
                LinkedProtectGroupIdx = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeProtectGroupIndex).AsInt32(-1);
            }

            // Inputs
            var inputsNode = xmlNode["Inputs"];
            if (inputsNode != null)
            {
                // Each child node is loaded by its element-type attribute and cast to Repeater;
                // null results are skipped.
                foreach (
                    var input in
                        inputsNode.ChildNodes.Cast<XmlNode>()
                                  .Select(inputXmlElement => (Repeater)Commons.LoadElement(inputXmlElement, XmlAttributeElementType))
                                  .Where(input => input != null))
                {
                    _inputs.Add(input);
                    AddElement(input);
                }
            }

            // Outputs
            var outputsNode = xmlNode["Outputs"];
            if (outputsNode != null)
            {
                foreach (
                    var output in
                        outputsNode.ChildNodes.Cast<XmlNode>()
                                  .Select(outputXmlElement => (Repeater)Commons.LoadElement(outputXmlElement, XmlAttributeElementType))
                                  .Where(output => output != null))
                {
                    _outputs.Add(output);
                    AddElement(output);
                }
            }
        }

        public override XElement Save(XElement parentElement)
        {
            var result = base.Save(parentElement);

            if (LinkedProtectGroup != null)
            {
                // The group is cast to CZGElement<CzgProtectGroupList> to read its Index, and the
                // attribute is written only when a group is linked.
                result.SetAttributeValue(XmlAttributeProtectGroupIndex, ((CZGElement<CzgProtectGroupList>)LinkedProtectGroup).Index);
            }

            // Inputs
            if (_inputs.Any())
            {
                // Empty lists write no node, and Load accepts a missing Inputs or Outputs node.
                var inputsNode = new XElement("Inputs");
                result.Add(inputsNode);
                foreach (var input in _inputs)
                    input.Save(inputsNode);
            }

            // Outputs
            if (_outputs.Any())
            {
                var outputsNode = new XElement("Outputs");
                result.Add(outputsNode);
                foreach (var output in _outputs)
                    output.Save(outputsNode);
            }

            return result;
        }

        protected override void CopyPropertiesTo(LogicSchemeObject p)
        {
            base.CopyPropertiesTo(p);
            // The target must be a ProtectLogicBlock, or the cast throws; repeaters are
            // deep-copied, while the linked group object is shared.
            var protect = (ProtectLogicBlock)p;
            protect.LinkedProtectGroup = LinkedProtectGroup;

            // Inputs
            foreach (var input in _inputs)
            {
                var repeater = (Repeater)input.Copy();
                protect._inputs.Add(repeater);
                protect.AddElement(repeater);
            }

            // Outputs
            foreach (var output in _outputs)
            {
                var repeater = (Repeater)output.Copy();
                protect._outputs.Add(repeater);
                protect.AddElement(repeater);
            }
        }

        private void AddElement(LogicSchemeElement element)
        {
            // Sets the parent so the child's absolute location is measured from this block.
            element.Parent = this;
            _elements.Add(element);
        }

        private void RelocateInputs()
        {
            var border = Border;
            int inputIndex = 1;
            // Centres are spaced height/(n+1) apart; for example, a height of 50 with 2 inputs
            // gives round(16.67)=17, so centres fall at 17 and 34, with each repeater centred
            // horizontally on the left edge.
            int height = (int)Math.Round(border.Height / (double)(_inputs.Count + 1));
            foreach (var input in _inputs)
            {
                input.X = (int)Math.Round(border.Left - input.Width / 2.0);
                input.Y = (int)Math.Round(border.Top + height * inputIndex++ - input.Height / 2.0);
            }

            // Moves every line attached to the inputs' connectors so wires stay joined after the
            // repeaters move.
            foreach (var point in _inputs.SelectMany(item => item.Inputs.Union(item.Outputs)))
            {
                point.RelocateConnectedLine();
            }
        }

        private void RelocateOutputs()
        {
            var border = Border;
            int height = (int)Math.Round(border.Height / (double)(_outputs.Count + 1));
            int outputIndex = 1;
            foreach (var output in _outputs)
            {
                // Outputs are centred on the right edge using the same even spacing as the inputs.
                output.X = (int)Math.Round(border.Right - output.Width / 2.0);
                output.Y = (int)Math.Round(border.Top + height * outputIndex++ - output.Height / 2.0);
            }

            foreach (var point in _outputs.SelectMany(item => item.Inputs.Union(item.Outputs)))
            {
                point.RelocateConnectedLine();
            }
        }


        /// <summary>
        /// The pen is released regardless of disposing, and the base dispose always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _borderPen.Dispose();
                _disposed = true;
            }

            base.Dispose(disposing);
        }
    }
}
