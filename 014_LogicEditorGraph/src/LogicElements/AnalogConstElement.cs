/*
 * Holds a fixed numeric value, shows it as the element's caption, stores it as an XML attribute
 * and sends it to the first output during emulation. Load and Save add the value and an element
 * index to the base element's XML. Copy relies on the base copy and then restores the value and
 * the border.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Melrevio.CZGLib;

namespace LogicEditor.Graph.LogicElements
{
    [Serializable]
    public class AnalogConstElement : LogicalFunction
    {
        private Double _value = 3;
        public Double Value
        {
            get => _value;
            set
            {
                // Math.Abs(...) < Double.Epsilon holds only for an exact match. Setting 3 when the
                // value is already 3 returns early and leaves ElementNick unchanged; any other
                // value rewrites the caption, so 2.5 gives "2.5".
                if (Math.Abs(_value - value) < Double.Epsilon) return;
                _value = value;
                ElementNick = String.Format("{0}", _value);
            }
        }
        private const String XmlAttributeNameConstValue = "ConstValue";
        private const String XmlAttrLogicElementIndex = "LogicElementIndex";

        public AnalogConstElement(Point loc, Size size) : base(loc, size)
        {
            Name = "VAL";
            CommonElementType = CommonElementType.AConst;
        }
        public AnalogConstElement() : this(new Point(0, 0), new Size(0, 0))
        {

        }
        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);
            // This runs after base.Load has read ElementNick, so the caption is replaced whenever
            // the stored value differs from the current one. The value passes through Single on
            // the way in.
            Value = (Single)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeNameConstValue).AsDouble();
            LogicElementIndex = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttrLogicElementIndex).AsInt32(-1);
        }

        public override XElement Save(XElement parentElement)
        {
            var element = base.Save(parentElement);
            element.SetAttributeValue(XmlAttributeNameConstValue, Value);
            element.SetAttributeValue(XmlAttrLogicElementIndex, LogicElementIndex);
            return element;
        }

        public override void Emulate()
        {
            // Nothing is sent when there are no outputs; otherwise only the first output receives
            // the value.
            Outputs.FirstOrDefault()?.SetSignalAndPropagate((Single)Value);
        }

        public override LogicSchemeObject Copy()
        {
            var newAnalogConstElement = new AnalogConstElement();
            CopyPropertiesTo(newAnalogConstElement);
            newAnalogConstElement.Value = Value;
            newAnalogConstElement.CommonElementType = CommonElementType;
            newAnalogConstElement.Canvas = Canvas;
            // After CopyPropertiesTo, the first primitive is the first non-connector primitive
            // copied from this element, so this cast expects the border rectangle to lead that
            // list.
            newAnalogConstElement.Border = (PrimRectangle)newAnalogConstElement.Primitives[0];
            return newAnalogConstElement;
        }
    }
}
