/*
 * Defines a generic function block for the protection simulator whose Draw lists its connector
 * names inside the border. Inputs go down the left side and outputs are right-aligned on the
 * right, with the font sized to fit. The location-and-size constructor gives one input, one output
 * and ElementType Common. The parameterless constructor builds a 40 by 40 block and then changes
 * ElementType to ProtectLogicSim, because its body runs after the chained constructor. Emulation
 * is left entirely to LogicalFunction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// Внутренний элемент симулятора защит, используемый для заполнения базы (как логическая функция)
    /// </summary>
    [Serializable]
    public class ProtectLogicSim : LogicalFunction
    {
        public List<string> InputNames = new List<string>();

        public List<string> OutputNames = new List<string>();

        public ProtectLogicSim(Point location, Size boxSize)
            : base(location, boxSize)
        {
            ElementType = ElementType.Common;
            Name = @"ProtectLogicSim";
            AddInput("", ConnectLineMode.Direct);
            AddOutput("", ConnectLineMode.Direct);
        }

        /// <summary>
        /// конструктор
        /// </summary>
        public ProtectLogicSim()
            : this(new Point(0, 0), new Size(40, 40))
        {
            ElementType = ElementType.ProtectLogicSim;
        }

        /// <summary>
        /// скопировать свойства
        /// </summary>
        /// <param name="prim"></param>
        protected override void CopyPropertiesTo(LogicSchemeObject prim)
        {
            base.CopyPropertiesTo(prim);
            // Hard cast: this throws InvalidCastException unless the target is a ProtectLogicSim.
            // Border is re-pointed at the target's own first primitive.
            var dstPrim = (ProtectLogicSim)(prim);
            dstPrim.CommonElementType = CommonElementType;
            dstPrim.ElementNick = ElementNick;
            dstPrim.Border = (PrimRectangle)dstPrim.Primitives[0];
        }

        /// <summary>
        /// параметры совпадают
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public override bool ParamsEqual(LogicalElement element)
        {
            if (!(element is ProtectLogicSim)) return false;
            return base.ParamsEqual(element);
        }

        public override void Emulate()
        {
            base.Emulate();
        }

        public override void Draw(Rectangle rectangle)
        {
            // The base block is drawn first, and the names are written over it.
            base.Draw(rectangle);
            if (Canvas == null)
                return;

            //количество пар вход/выход нам понадобится
            int connectorsCount = Inputs.Count > Outputs.Count ? Inputs.Count : Outputs.Count;
            // connectorsCount is the larger of the input and output counts; with no connectors
            // there is nothing to label.
            if (connectorsCount == 0) return;

            var coord = Border.GetAbsoluteLocation();
            int X = coord.X; //координата X
            int Y = coord.Y; //координата Y
            int w = (int)Math.Round(Border.Width * ScaleX);  //ширина
            int h = (int)Math.Round(Border.Height * ScaleY);  //высота

            //определяем размер шрифта по ширине на блок. Ширину делим на количество входов плюс выходов
            float size = (float)Math.Min((1.0 * w) / (connectorsCount), 10.0);

            //создаем шрифт
            using (var newFont = new Font(Font.Name, size, Font.Style, Font.Unit))
            {
                // Font size is the width per connector, capped at 10: e.g. w 40 with 5 connectors
                // gives 8, and with 2 connectors gives 10. Names start 2 px in from the top-left
                // corner.
                int x_start = X + 2;
                int y_start = Y + 2;
                // Rows step by (h - 2) divided by the count: e.g. h 40 with 4 inputs gives 9 px. A
                // zero count yields 0 rather than dividing by zero.
                int d_h = (Inputs.Count == 0) ? 0 : (int)(h - 2 * 1) / Inputs.Count;  //высота блока

                //сначала входы рисуем
                if (Inputs.Count > 0)
                {
                    List<string> inputNames = Inputs.Select(inp => inp.InOutName).ToList();
                    foreach (string s in inputNames)
                    {
                        Canvas.DrawString(s, newFont, Pen.Brush, x_start, y_start);
                        y_start += d_h;
                    }
                }

                //а теперь со смещением выходы
                if (Outputs.Count > 0)
                {
                    // Outputs form a right-aligned column: the widest name, truncated to whole
                    // pixels, ends at the right border edge, and the other names start at the same
                    // x.
                    x_start = X + w - (int)Outputs.Max((on) => Canvas.MeasureString(on.InOutName, newFont).Width);
                    y_start = Y + 2;
                    d_h = (int)(h - 2 * 1) / Outputs.Count;  //высота блока
                    List<string> outputNames = Outputs.Select(outp => outp.InOutName).ToList();
                    foreach (string s in outputNames)
                    {
                        Canvas.DrawString(s, newFont, Pen.Brush, x_start, y_start);
                        y_start += d_h;
                    }
                }
            }
        }
    }
}
