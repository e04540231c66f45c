/*
 * Models a three-input selector. Emulate copies the integer signal of input A or input B to output
 * C, depending on whether selector D is zero. Draw renders the block with letter labels, a caption
 * and a switch glyph whose blade follows D. Connector roles are fixed by index: Inputs[0] is A,
 * Inputs[1] is B, Inputs[2] is D and Outputs[0] is C. Draw and Emulate use those indices directly
 * rather than these properties, so the inputs must exist in that order. Copy and ParamsEqual tie
 * clones and comparisons to this type.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// Логический переключатель (2хВВОД-2хВыхВключ)
    /// </summary>
    [Serializable]
    public class InputSwitchElement : CommonElement
    {
        /// <summary>
        /// Вход А
        /// </summary>
        public BlockConnector InputA
        {
            get { return Inputs[0]; }
        }

        /// <summary>
        /// Вход В
        /// </summary>
        public BlockConnector InputB
        {
            get { return Inputs[1]; }
        }

        /// <summary>
        /// Вход выбора состояния (Если на вход подачт +, то InputB отображается на выходе, если - то входи А!)
        /// </summary>
        public BlockConnector InputD
        {
            // Selector: Emulate treats zero as choosing A and any nonzero value, negative
            // included, as choosing B.
            get { return Inputs[2]; }
        }

        /// <summary>
        /// Выход
        /// </summary>
        public BlockConnector OutputC
        {
            get { return Outputs[0]; }
        }

        /// <summary>
        /// InputSwitchElement
        /// </summary>
        public InputSwitchElement()
            : base()
        {
            ElementNick = string.Empty;
            // Name doubles as the caption that Draw centres above the border.
            Name = @"InputSwitchElement";
            CommonElementType = CommonElementType.InputSwitch;
        }

        /// <summary>
        /// Вывод на экран
        /// </summary>
        /// <param name="rectangle"></param>
        public override void Draw(Rectangle rectangle)
        {
            // Nothing is drawn until a Canvas has been assigned.
            if (Canvas == null)
                return;

            var coord = Border.GetAbsoluteLocation();
            int X = coord.X; //координата X
            int Y = coord.Y; //координата Y
            // Width is scaled to screen pixels: e.g. Border.Width 60 at ScaleX 1.5 gives w 90, so
            // xw is X+90.
            int w = (int)Math.Round(Border.Width * ScaleX);  //ширина
            var xw = X + w; //координата X + ширину. В общем координата крайней правой грани

            // Port letters use a 10-point copy of the element font, disposed at the end of the
            // block. Each letter is raised by the font size in points above its connector's scaled
            // top so it sits just over the port, and C is inset 15 px from the right edge.
            using (var CommonFont = new Font(Font.Name, 10f, Font.Style, Font.Unit))
            {
                var penBrush = Pen.Brush;
                //подписываем A в первой половине левой грани
                Canvas.DrawString("A", CommonFont, penBrush, X + 1, (int)(Y + Inputs[0].Location.Y * ScaleY - CommonFont.SizeInPoints)); //"A"
                //подписываем B в первой половине левой грани
                Canvas.DrawString("B", CommonFont, penBrush, X + 1, (int)(Y + Inputs[1].Location.Y * ScaleY - CommonFont.SizeInPoints)); //"B"
                //подписываем D в первой половине левой грани
                Canvas.DrawString("D", CommonFont, penBrush, X + 1, (int)(Y + Inputs[2].Location.Y * ScaleY - CommonFont.SizeInPoints)); //"D"
                //подписываем C в второй половине правой грани
                Canvas.DrawString("C", CommonFont, penBrush, (int)Math.Round(X + w - 15.0), (int)(Y + Outputs[0].Location.Y * ScaleY - CommonFont.SizeInPoints)); //"C"

                // The caption is centred on the border by subtracting half its MeasureString width
                // from the midpoint, and is lifted one font height plus a pixel above the top
                // edge.
                var textSz = Canvas.MeasureString(Name, CaptionFont);
                Canvas.DrawString(Name, CaptionFont, penBrush, (int)Math.Round(X + 0.5 * w - textSz.Width / 2), Y - CommonFont.Height - 1);
            }


            //пунктирная линия
            using (var pen = new Pen(Pen.Brush) { DashStyle = DashStyle.Dot })
            {
                //это координаты входов и выходов по Y
                int y1 = (int)(Y + (Inputs[0].Location.Y + Inputs[0].Rect.Height / 2.0) * ScaleY + 1); //0 вход
                // This and y1 above are connector centres in screen pixels plus one: e.g.
                // Location.Y 10, Rect.Height 6, ScaleY 2 gives Y+27. y3 is output C and y4 is
                // selector D.
                int y2 = (int)(Y + (Inputs[1].Location.Y + Inputs[1].Rect.Height / 2.0) * ScaleY + 1); //1 вход
                int y3 = (int)(Y + (Outputs[0].Location.Y + Outputs[0].Rect.Height / 2.0) * ScaleY + 1); //2 выход
                int y4 = (int)(Y + (Inputs[2].Location.Y + Inputs[2].Rect.Height / 2.0) * ScaleY + 1); //3 вход

                // HalfWidth is the absolute x of the border's centre, where the selector's dotted
                // path turns up toward B's level.
                int HalfWidth = (int)(X + Border.Width / 2.0 * ScaleX); //половина ширины

                //массив линий
                var lines = new[]
                                {
                                    //вход 0, вход 1 и выход 0
                                    new
                                        {
                                            // All three entries must share one anonymous type, so
                                            // each has members named Pen and Lines of identical
                                            // types. The first and third entries use the element's
                                            // Pen and the second uses the dotted pen. In this
                                            // first entry the segments draw A's stub with a short
                                            // downward hook at X+15, B's stub, C's stub, and then
                                            // the switch blade from C's stub toward A at (X+12,
                                            // y1+5).
                                            Pen, Lines = new[]
                                                             {
                                                                 new[] {new Point(X, y1), new Point(X + 15, y1)},
                                                                 new[] {new Point(X + 15, y1), new Point(X + 15, y1 + 8)},
                                                                 new[] {new Point(X, y2), new Point(X + 15, y2)},
                                                                 new[] {new Point(xw, y3), new Point(xw - 15, y3)},
                                                                 new[] {new Point(xw - 15, y3), new Point(X + 12, y1 + 5)}
                                                             }
                                        },
                                    //вход выбора состояния
                                    new
                                        {
                                            Pen = pen, Lines = new[]
                                                                   {
                                                                       new[] {new Point(X, y4), new Point(HalfWidth, y4)},
                                                                       new[] {new Point(HalfWidth, y4), new Point(HalfWidth, y2)}
                                                                   }
                                        },
                                    //стрелка
                                    new
                                        {
                                            Pen, Lines = new[]
                                                             {
                                                                 new[]
                                                                     {
                                                                         new Point(HalfWidth, y2),
                                                                         new Point((int) (X + (Border.Width / 2.0 - 3) * ScaleX), (int) (Y + (Inputs[1].Location.Y + Inputs[1].Rect.Height / 2.0 + 3) * ScaleY + 1))
                                                                     },
                                                                 new[]
                                                                     {
                                                                         new Point(HalfWidth, y2),
                                                                         new Point((int) (X + (Border.Width / 2.0 + 3) * ScaleX), (int) (Y + (Inputs[1].Location.Y + Inputs[1].Rect.Height / 2.0 + 3) * ScaleY + 1))
                                                                     }
                                                             }
                                        }
                                };

                // When D is nonzero, the blade's far end moves to (X+12, y3), which makes the
                // blade horizontal at C's level. The anonymous type's properties are read-only but
                // the arrays they hold are not, which is what lets this point be replaced in
                // place. Lines[4] must remain the blade for this to work.
                if (Inputs[2].InternalSignal != 0)
                {
                    lines[0].Lines[4][1] = new Point(X + 12, y3);
                }

                //отрисовка линий
                foreach (var line in lines)
                {
                    foreach (var l in line.Lines)
                    {
                        // Segments are drawn in array order; the primitives are drawn on top
                        // afterwards.
                        Canvas.DrawLine(line.Pen, l[0].X, l[0].Y, l[1].X, l[1].Y);
                    }
                }
            }

            //отрисовка всех примитивов
            foreach (var prim in Primitives)
                prim.Draw(rectangle);
        }

        /// <summary>
        /// эмуляция
        /// </summary>
        public override void Emulate()
        {
            // Uses the integer InternalSignal of every port: e.g. A=1, B=0, D=1 gives C=0, while
            // D=0 gives C=1.
            int In1Signal = Inputs[0].InternalSignal;
            int In2Signal = Inputs[1].InternalSignal;
            int D = Inputs[2].InternalSignal;

            int Cval = (D == 0)
                ? In1Signal
                : In2Signal;

            Outputs[0].SetSignalAndPropagate(Cval);
        }

        /// <summary>
        /// Создание копии элемента функциональной схемы
        /// </summary>
        public override LogicSchemeObject Copy()
        {
            // The fresh element gets its connectors from the constructor, and CopyPropertiesTo
            // then carries over shared properties. Border is re-pointed at the copy's own first
            // primitive, and the cast throws unless that primitive is a PrimRectangle.
            var retElement = new InputSwitchElement();
            CopyPropertiesTo(retElement);

            retElement.CommonElementType = CommonElementType;
            retElement.Border = (PrimRectangle)retElement.Primitives[0];

            return retElement;
        }

        /// <summary>
        /// Проверка равенства параметров ТУ с заданным
        /// </summary>
        /// <param name="element"></param>
        public override bool ParamsEqual(LogicalElement element)
        {
            // The is test also accepts subclasses such as InputSwitchElementAnalog. All remaining
            // comparison is left to the base class.
            if (!(element is InputSwitchElement)) return false;
            return base.ParamsEqual(element);
        }
    }
}
