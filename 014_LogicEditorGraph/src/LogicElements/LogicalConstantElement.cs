/*
 * Represents a constant source block whose single output is 1 for Logical_1 and 0 otherwise. Draw
 * prints the value centred in the border with the caption above it, and Emulate pushes the value
 * to Outputs[0]. Load and Save keep ConstantType in a ConstantType XML attribute, so a saved
 * element reloads with the same value. Copy and ParamsEqual also carry and compare the constant.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Xml.Linq;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// логический константный элемент
    /// </summary>
    [Serializable]
    public class LogicalConstantElement : LogicalFunction
    {
        private const string XmlAttrName_ConstantType = @"ConstantType";

        public LogicalConstantType ConstantType
        {
            get { return m_ConstantType; }
            set { m_ConstantType = value; }
        }

        /// <summary>
        /// Defaults to Logical_0, which is also what Load uses for an empty attribute.
        /// </summary>
        private LogicalConstantType m_ConstantType = LogicalConstantType.Logical_0;

        /// <summary>
        /// конструктор по умолчанию
        /// </summary>
        public LogicalConstantElement()
            : base(new Point(0, 0), new Size(0, 0))
        {
        }

        public override void Draw(Rectangle rectangle)
        {
            if (Canvas == null)
                return;
            var coord = Border.GetAbsoluteLocation();
            int X = coord.X;
            int Y = coord.Y;
            int w = (int)Math.Round(Border.Width * ScaleX);  //ширина
            int h = (int)Math.Round(Border.Height * ScaleY);  //высота
            // A 10-point copy of the element font is created for each draw and disposed when the
            // block ends.
            using (var CommonFont = new Font(Font.Name, 10f, Font.Style, Font.Unit))
            {
                // '0' is shown only for Logical_0 and every other value shows '1'. Centring
                // subtracts the font size in points from the box width and height and halves the
                // remainder, which approximates the glyph extent.
                string text = m_ConstantType == LogicalConstantType.Logical_0
                                  ? "'0'" : "'1'";
                Canvas.DrawString(text, CommonFont, Pen.Brush, (int)(X + (w - CommonFont.SizeInPoints) / 2.0), (int)(Y + (h - CommonFont.SizeInPoints) / 2.0));

                // Primitives are drawn over the value text, and the caption goes last, above the
                // border.
                foreach (var prim in Primitives)
                    prim.Draw(rectangle);

                var textSz = Canvas.MeasureString(Name, CaptionFont);
                Canvas.DrawString(Name, CaptionFont, Pen.Brush, (int)Math.Round(X + 0.5 * w - textSz.Width / 2), Y - CommonFont.Height - 1);
            }
        }

        /// <summary>
        /// emulate
        /// </summary>
        public override void Emulate()
        {
            // Emits 1 only for Logical_1 and 0 for every other value.
            int signal = ConstantType == LogicalConstantType.Logical_1
                             ? 1 : 0;
            Outputs[0].SetSignalAndPropagate(signal);
        }

        public override LogicSchemeObject Copy()
        {
            var res = new LogicalConstantElement();
            base.CopyPropertiesTo(res);

            res.CommonElementType = CommonElementType;
            res.Border = (PrimRectangle)(res.Primitives[0]);
            // The constant is copied through the field after the shared properties, so the copy
            // emits the same value.
            res.m_ConstantType = m_ConstantType;
            return res;
        }

        /// <summary>
        /// проверка на равенство параметров ТУ
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public override bool ParamsEqual(LogicalElement element)
        {
            if ((element is LogicalConstantElement == false))
                return false;
            var logicalConstantElement = (LogicalConstantElement)(element);
            // Elements with different constants never count as equal, whatever the base comparison
            // would say.
            if (logicalConstantElement.m_ConstantType != m_ConstantType)
                return false;
            return base.ParamsEqual(element);
        }

        /// <summary>
        /// Загрузить настройки из XML объекта
        /// </summary>
        /// <param name="xmlNode"></param>
        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);
            // The attribute must be present, because its Value is read without a null check. An
            // empty value gives Logical_0. Anything else goes through Enum.Parse, which accepts a
            // member name or a number and throws ArgumentException for text matching neither.
            ConstantType = (LogicalConstantType)(xmlNode.Attributes[XmlAttrName_ConstantType].Value != string.Empty
                                ? (LogicalConstantType)Enum.Parse(typeof(LogicalConstantType), xmlNode.Attributes[XmlAttrName_ConstantType].Value)
                                : LogicalConstantType.Logical_0);
        }

        /// <summary>
        /// Сохранить настройки в XML объект
        /// </summary>
        /// <param name="parentElement"></param>
        public override XElement Save(XElement parentElement)
        {
            var element = base.Save(parentElement);
            // The enum is written as its member name, e.g. Logical_1, which Enum.Parse in Load
            // reads back.
            element.SetAttributeValue(XName.Get(XmlAttrName_ConstantType), ConstantType);
            return element;
        }
    }
}
