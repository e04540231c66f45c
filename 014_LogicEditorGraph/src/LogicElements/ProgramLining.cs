/*
 * Models a settable lining switch whose state lives in the signal of its single output connector.
 * LiningState reads and writes Outputs[0].Signal, and Emulate republishes that value unchanged.
 * Draw adds the caption and, when the state is nonzero and there are exactly two PrimCircle
 * primitives, a bar joining them. GetRegion widens the outline to include the caption. Load and
 * Save persist the state and LogicElementIndex, and CopyPropertiesTo carries the state and
 * SettingChangeable into clones.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Melrevio.Common;
using Melrevio.CZGLib;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// Program lining
    /// </summary>
    [Serializable]
    public class ProgramLining : LogicalFunction
    {
        private const string XmlAttr_State = @"LiningState";
        private const string XmlAttrLogicElementIndex = @"LogicElementIndex";

        public bool SettingChangeable { get; set; }

        public int LiningState
        {
            // The signal is truncated to int when read, e.g. 1.7 reads as 1.
            get { return (int)Outputs[0].Signal; }
            set { Outputs[0].Signal = value; }
        }

        public ProgramLining()
            : base(new Point(0, 0), new Size(0, 0))
        {
            // Adds the output that LiningState stores its value in.
            AddOutput("", ConnectLineMode.Direct);
            SettingChangeable = true;
        }

        public int GetAbsNumberFromName()
        {
            // Only a trailing VXN followed by digits counts: "VXN12" gives 12, while "VXN12a" or a
            // name without VXN gives 0. A digit run too long for int makes int.Parse throw
            // OverflowException.
            var r = new Regex(@"VXN(?<AbsNumber>[\d]+)$");
            var match = r.Match(Name);
            return match.Success ? int.Parse(match.Groups["AbsNumber"].Value) : 0;
        }

        public override bool ParamsEqual(LogicalElement element)
        {
            if (!(element is ProgramLining)) return false;
            return base.ParamsEqual(element);
        }

        public override void Emulate()
        {
            Outputs[0].SetSignalAndPropagate(LiningState);
        }

        public override void Draw(Rectangle rectangle)
        {
            if (Canvas == null)
                return;

            var coords = Border.GetAbsoluteLocation();
            int X = coords.X; //координата X
            int Y = coords.Y; //координата Y
            int w = (int)Math.Round(Border.Width * ScaleX);  //ширина

            using (var CommonFont = new Font(Font.Name, 10f, Font.Style, Font.Unit))
            {
                foreach (var prim in Primitives)
                    prim.Draw(rectangle);

                var textSz = Canvas.MeasureString(Name, CaptionFont);
                Canvas.DrawString(Name, CaptionFont, Pen.Brush, (int)Math.Round(X + 0.5 * w - textSz.Width / 2), Y - CommonFont.Height - 1);
            }

            // рисуем черту для линии 
            if (LiningState != 0)
            {
                var circles = Primitives.OfType<PrimCircle>().ToList();
                if (circles.Count == 2)
                {
                    // Sorting by X makes circles[0] the left circle regardless of primitive order.
                    circles.Sort((c1, c2) => c1.Location.X - c2.Location.X);
                    int lineY = circles[0].GetAbsoluteLocation().Y + (int)Math.Round(circles[0].Height * circles[0].ScaleY / 2);
                    // The bar runs at the left circle's vertical centre, from its right edge
                    // (width scaled by the smaller of ScaleX and ScaleY) to the right circle's
                    // left edge. e.g. a left circle at X 10 with width 8 and k 1, and a right
                    // circle at X 40, give a bar from 18 to 40.
                    double k = (ScaleX < ScaleY) ? ScaleX : ScaleY;
                    int lineStartX = circles[0].GetAbsoluteLocation().X + (int)Math.Round(circles[0].Width * k);
                    int lineEndX = circles[1].GetAbsoluteLocation().X;

                    Canvas.DrawLine(Pen, lineStartX, lineY, lineEndX, lineY);
                }
            }
        }

        /// <summary>
        /// Получить очертание ТУ на экране
        /// </summary>
        /// <param name="emulation"></param>
        /// <returns></returns>
        public override SimpleRegion GetRegion(bool emulation)
        {
            SimpleRegion mResult = base.GetRegion(emulation);
            if (Canvas != null)
            {
                // The base outline is extended by the caption rectangle, placed as Draw places it,
                // using the emulation location when emulation is true. Sizes are rounded up so the
                // rectangle covers the whole measured text.
                var coord = emulation ? Border.GetAbsoluteEmulationLocation() : Border.GetAbsoluteLocation();
                int X = coord.X; //координата X
                int Y = coord.Y; //координата Y
                int w = (int)Math.Round(Border.Width * ScaleX);  //ширина

                var size = Canvas.MeasureString(Name, CaptionFont);
                var textRect = new Rectangle
                    ((int)Math.Round(X + 0.5 * w - size.Width / 2), Y - CaptionFont.Height - 1, (int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));

                mResult.Union(textRect);
            }
            return mResult;
        }

        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);
            // The state attribute value is unboxed as long before narrowing to int.
            // LogicElementIndex is read through AsInt32 with the argument -1.
            LiningState = (int)(long)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttr_State);
            LogicElementIndex = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttrLogicElementIndex).AsInt32(-1);
        }

        public override XElement Save(XElement parentElement)
        {
            var element = base.Save(parentElement);
            element.SetAttributeValue(XName.Get(XmlAttr_State), LiningState);
            element.SetAttributeValue(XName.Get(XmlAttrLogicElementIndex), LogicElementIndex);
            return element;
        }

        public override LogicSchemeObject Copy()
        {
            var retElement = new ProgramLining();
            // Copy builds the clone, and the CopyPropertiesTo override below carries the state
            // across. Border must then point at the clone's own first primitive.
            CopyPropertiesTo(retElement);

            retElement.CommonElementType = CommonElementType;
            retElement.Border = (PrimRectangle)retElement.Primitives[0];

            return retElement;
        }

        protected override void CopyPropertiesTo(LogicSchemeObject prim)
        {
            base.CopyPropertiesTo(prim);
            ProgramLining programLiningPrim;
            if ((programLiningPrim = prim as ProgramLining) != null)
            {
                programLiningPrim.SettingChangeable = SettingChangeable;
                // Writing LiningState stores into the copy's Outputs[0].Signal, which exists
                // because the ProgramLining constructor adds it.
                programLiningPrim.LiningState = LiningState;
            }
        }
    }
}
