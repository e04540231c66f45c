/*
 * Defines a one-input pulse block that draws a rectangular pulse symbol inside its border and
 * stores two name strings, DTRetName and DTSrabName. The constructor removes the connector at
 * Inputs[1] from those CommonElement creates. Copy, Save and Load each carry both name strings, so
 * they survive cloning and reloading. Load also strips SimpleLine primitives, leaving the pulse to
 * be drawn directly by Draw.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Xml.Linq;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// "One Vibration"
    /// </summary>
    [Serializable]
    public class OneVibrElement : CommonElement
    {
        private const string XmlAttributeNameDTSrabName = "DTSrabName";
        private const string XmlAttributeNameDTRetName = "DTRetName";

        /// <summary>
        /// address of the internal variable 
        /// </summary>
        public WordAddress TempVariableAddress { get; set; }

        /// <summary>
        /// temp ctor storage fro ustavka address
        /// </summary>
        public WordAddress UstavkaAddress { get; set; }

        /// <summary>
        /// Both names start as "DT" and are replaced in Load from attributes that must exist.
        /// </summary>
        public string DTSrabName = @"DT";

        public string DTRetName = @"DT";

        public OneVibrElement()
            : base()
        {
            ElementNick = string.Empty;
            Name = @"OneVibrElement";
            CommonElementType = CommonElementType.OneVibr;
            RemoveConnector(Inputs[1]);
        }

        /// <summary>
        /// Получить порядковый номер датчика из имени
        /// </summary>
        /// <returns></returns>
        public int GetAbsNumber()
        {
            // Collects every digit and minus sign in the trimmed name, in their original order
            // wherever they occur: e.g. "OneVibr12" gives 12 and "A1B2" gives 12. An empty name
            // returns 0. A name with no digits leaves RetVal empty, which Convert.ToInt32 rejects
            // with FormatException, as it also rejects text like "1-2".
            string Temp = Name.Trim();
            string RetVal = string.Empty;
            if (Temp.Equals(string.Empty))
                return 0;

            for (int i = Temp.Length - 1; i >= 0; i--)
                if (char.IsDigit(Temp[i]) || (Temp[i].CompareTo('-') == 0))
                    RetVal = Temp[i] + RetVal;

            return Convert.ToInt32(RetVal);
        }

        /// <summary>
        /// Создание копии элемента функциональной схемы
        /// </summary>
        public override LogicSchemeObject Copy()
        {
            var retElement = new OneVibrElement();
            CopyPropertiesTo(retElement);

            retElement.CommonElementType = CommonElementType;
            // The canvas is shared with the source here, so the clone passes Draw's null-canvas
            // check at once.
            retElement.Canvas = Canvas;
            // The as cast leaves Border null, rather than throwing, if the first primitive is not
            // a PrimRectangle.
            retElement.Border = retElement.Primitives[0] as PrimRectangle;

            retElement.DTRetName = DTRetName;
            retElement.DTSrabName = DTSrabName;

            return retElement;
        }

        /// <summary>
        /// Проверка равенства параметров ТУ с заданным
        /// </summary>
        public override bool ParamsEqual(LogicalElement element)
        {
            var oneVibrElement = element as OneVibrElement;
            if (oneVibrElement == null) return false;
            // Two pulse elements with different names are never equal.
            if (Name != oneVibrElement.Name) return false;
            return base.ParamsEqual(element);
        }

        public override void Draw(Rectangle rectangle)
        {
            if (Canvas == null)
                return;
            var Coord = Border.GetAbsoluteLocation();
            int X = Coord.X;
            int Y = Coord.Y;
            int w = (int)Math.Round(Border.Width * ScaleX);
            int h = (int)Math.Round(Border.Height * ScaleY);

            var textSz = Canvas.MeasureString(Name, CaptionFont);
            Canvas.DrawString(Name, CaptionFont, Pen.Brush, (int)Math.Round(X + 0.5 * w - textSz.Width / 2), Y - CaptionFont.Height - 1);

            // Pulse geometry uses 4 px margins on each side, a baseline at half height, a top at a
            // quarter of the height, and rise and fall at the thirds. e.g. w 48 and h 40 give wv
            // 40, v0y Y+20, v1y Y+10, v1x X+17 and v2x X+31, with the trace ending at X+44.
            int wv = w - 8;
            double d1 = h * 0.25;
            int v0y = (int)(Math.Round(Y + d1 + d1));
            int v1y = (int)Math.Round(Y + d1);
            double d2 = wv / 3.0;
            int v1x = (int)Math.Round(X + 4 + d2);
            int v2x = (int)Math.Round(X + 4 + d2 + d2);
            Canvas.DrawLine(Pen, X + 4, v0y, v1x, v0y);
            Canvas.DrawLine(Pen, v1x, v0y, v1x, v1y);
            Canvas.DrawLine(Pen, v1x, v1y, v2x, v1y);
            Canvas.DrawLine(Pen, v2x, v1y, v2x, v0y);
            Canvas.DrawLine(Pen, v2x, v0y, X + 4 + wv, v0y);

            foreach (var prim in Primitives)
                prim.Draw(rectangle);
        }

        public override XElement Save(XElement parentElement)
        {
            var element = base.Save(parentElement);
            element.SetAttributeValue(XName.Get(XmlAttributeNameDTRetName), DTRetName);
            element.SetAttributeValue(XName.Get(XmlAttributeNameDTSrabName), DTSrabName);
            return element;
        }

        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);
            // GetNamedItem returns null for an absent attribute, so both attributes must be in the
            // node.
            DTRetName = xmlNode.Attributes.GetNamedItem(XmlAttributeNameDTRetName).Value;
            DTSrabName = xmlNode.Attributes.GetNamedItem(XmlAttributeNameDTSrabName).Value;
            // Lines loaded with the element are dropped; the pulse shape comes only from Draw.
            RemoveAllPrimitives(x => x is SimpleLine);
        }
    }
}
