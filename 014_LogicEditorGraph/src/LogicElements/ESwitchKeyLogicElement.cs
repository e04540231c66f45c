/*
 * Draws an ESwitch key block as a reception-chain element laid out in output rows. On the left it
 * shows key names and button numbers for each section, below them the key names of the
 * section-button groups, and the output names on the right. Draw first paints the border and the
 * visible connectors through DrawReceptionChainBuffer, then every primitive, then the grid and
 * text, all scaled from Border and the output count. AddEmptyOutput appends a placeholder output,
 * and Copy carries over the configuration, the block and the reception-chain structure.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;

namespace LogicEditor.Graph.LogicElements
{
    public class ESwitchKeyLogicElement : ReceptionChain
    {
        private const double LinesPerCent = 0.9;
        private const double Column1Percent = 0.15;
        private const double Column2Percent = 0.3;

        public CzgConfig2 Config { get; set; }

        public CzgESwitchKeysBlock ESwitchKeysBlock { get; set; }

        public bool IsFirstLoad = true;

        /// <summary>
        /// The box is widened by twice SpaceValue; its height is unchanged.
        /// </summary>
        public ESwitchKeyLogicElement(Point location, Size boxSize)
            : base(location, Size.Add(boxSize, new Size(SpaceValue << 1, 0)), true)
        {
            Name = "ESwitchKey";
            ElementType = ElementType.ESwitchKeyBlock;
        }

        public override void Draw(Rectangle rectangle)
        {
            if (Canvas == null || ESwitchKeysBlock == null)
                return;
           
            DrawReceptionChainBuffer(rectangle);

            foreach (var item in Primitives) item.Draw(rectangle);
        
            var absLocation = Border.GetAbsoluteLocation();
            var x = absLocation.X;
            var y = absLocation.Y;
            var w = (int)Math.Round(Border.Width * ScaleX);
            var h = (int)Math.Round(Border.Height * ScaleY);

            // The main divider sits at LinesPerCent, 90 percent of the width, and every row line
            // ends there.
            var firstColWidth = w*LinesPerCent;

            Canvas.DrawLine(Pen, (int)Math.Round(x + firstColWidth), y, (int)Math.Round(x + firstColWidth), y + (h - 1));

            var brush = Pen.Brush;
            var outputCount = Outputs.Count;

            var lineStartX = (int)Math.Round(x + firstColWidth, MidpointRounding.AwayFromZero);
            if (outputCount > 0)
            {
                var outputStepY = (float)h / outputCount;
                var startCella2 = y + outputStepY;

                const int width2 = 4;
                var sizea = Canvas.MeasureString("A", Font);
                var a = sizea.Width;
                // dp, four widths of the letter A, is the width of the key-name column; the
                // button-number column after it is two A widths wide.
                float dp = width2 * a;
                // This divider stops above the bottom rows: one row for each section-button key
                // that has any button with InpOutPosition set.
                Canvas.DrawLine(Pen, (float)(int)Math.Round(x + dp), y, (float)(int)Math.Round(x + dp), y + (h - outputStepY * ESwitchKeysBlock.SectionButton.Sum(item => item.ESwitchKeysButton.Count(item2 => item2.Buttons.Any(button => button.InpOutPosition)))));
                Canvas.DrawLine(Pen, (int)Math.Round(x + dp + a * 2), y, (int)Math.Round(x + dp + a * 2), y + h);

                foreach (var item in ESwitchKeysBlock.Section)
                {
                    foreach (var item2 in item.ESwitchKeysButton)
                    {
                        var startCella = startCella2 - outputStepY;
                        var secondLine = item2.Buttons.Where(button => button.InpOutPosition);
                        foreach (var item3 in secondLine)
                        {
                            // Only the last such button of a key draws its bottom line from the
                            // left edge, which closes the key-name cell; the other buttons start
                            // at dp.
                            var firstVertical = secondLine.LastOrDefault()?.ID == item3.ID ? true : false;
                            Canvas.DrawLine(Pen, x + (firstVertical ? 0 : dp), startCella2, lineStartX, startCella2);
                            //номер справа от кнопки
                            Canvas.DrawString(item3.ID.ToString(CultureInfo.CurrentCulture), Font, Pen.Brush, x + dp + a / 2, startCella2 - outputStepY + (outputStepY-sizea.Height)/2);
                            startCella2 += outputStepY;
                        }

                        // The key name is placed over the key's rows. Example: with a step of 10
                        // and two buttons starting at row top 0, startCella2 ends at 30 and the
                        // name is drawn at y 5.
                        if (item2.CountButtonsEnable > 0)
                        {
                            Canvas.DrawString(item2.KeyName, Font, Pen.Brush, x + dp - a * 3,
                                (startCella2 - startCella) / 2 + startCella - outputStepY);
                        }
                    }
                }
                //Слева от кнопок
                var separatedButtons = ESwitchKeysBlock.SectionButton.SelectMany(section => section.ESwitchKeysButton).ToList();
                var separatedCount = separatedButtons.Count;
                for (var i = 0; i < separatedCount; i++)
                {
                    // Indexes the keys of all section button groups in order, matching the
                    // count.
                    if (separatedButtons[i].Buttons[0].InpOutPosition)
                    {
                        // Each such key takes one full-width row, and its first button must exist.
                        // The name drops a quarter step below the row top when the rest of the row
                        // still fits the text. Example: step 40 and text height 13 give 40 - 10 =
                        // 30 > 13, so the offset is 10.
                        var firstDrawlineepsilon = startCella2 - outputStepY;
                        var firstDrawline = outputStepY / 4;
                        Canvas.DrawLine(Pen, x, startCella2, lineStartX, startCella2);
                        Canvas.DrawString(separatedButtons[i].KeyName, Font, Pen.Brush,
                            x + dp / 2, firstDrawlineepsilon + ((startCella2 - firstDrawlineepsilon - firstDrawline > sizea.Height) ? firstDrawline : 0));
                        startCella2 += outputStepY;
                    }
                }
                //отрисовка выходов
                var endSize = (float) (outputStepY - Font.Height)*0.5f;

                // Output names start half the spare space down each row, which centres the text
                // vertically.
                var startCell = y + endSize;
                foreach (var output in Outputs)
                {
                    Canvas.DrawString(output.InOutName, Font, brush, x + dp + a * 2 + 5, startCell);
                    startCell += outputStepY;
                }
            }

            // The Tag text, or nothing when Tag is null, is centred above the box.
            var sizeTag = Canvas.MeasureString(Tag?.ToString(), CaptionFont);
            Canvas.DrawString(Tag?.ToString() ?? "", CaptionFont, brush, x + 0.5f*w - sizeTag.Width/2,
                y - CaptionFont.Height - 1);
        }

        //Отрисовка минимизированной логики
        public void DrawReceptionChainBuffer(Rectangle rectangle)
        {
            // Paints only the border and the connectors whose numbers fall in the rows touched by
            // rectangle, or one past them; unlike the first row, the end row is rounded up.
            if (Canvas == null) 
                return;

            var absLocation = Border.GetAbsoluteLocation();
            var y = absLocation.Y;
            var h = (int)Math.Round(Border.Height * ScaleY);

            var sizeOfBlock = Canvas.MeasureString("000", Font);
            var outputStar = 1d*h/Outputs.Count;

            var outputIndexStart = 0;
            if (rectangle.Y >= y)
            {
                // Example: y 0, row height 20 and rectangle top 45 give first row floor(44 / 20) =
                // 2.
                outputIndexStart = (int)Math.Floor((rectangle.Y - y - 1) / outputStar);
                if (outputIndexStart < 0) outputIndexStart = 0;
                else if (outputIndexStart >= Outputs.Count) outputIndexStart = Outputs.Count - 1;
            }

            var outputIndexEnd = Outputs.Count - 1;
            if (rectangle.Bottom <= y + h)
            {
                outputIndexEnd = (int)Math.Ceiling((rectangle.Bottom - y) / outputStar);
                if (outputIndexEnd > Outputs.Count) outputIndexEnd = Outputs.Count - 1;
            }
            if (outputIndexEnd < outputIndexStart) outputIndexEnd = outputIndexStart;


            Border.Draw(rectangle);

            foreach (BlockConnector primitive in  Primitives.OfType<BlockConnector>()
                .Where(x => x.InOutNumber >= outputIndexStart && x.InOutNumber <= outputIndexEnd + 1)) primitive.Draw(rectangle);
        }

        /// <summary>
        /// Appends a placeholder output with an empty name and label and -1 for both its number and
        /// its bit number.
        /// </summary>
        public BlockConnector AddEmptyOutput()
        {
            var output = InsertOutput(_outputs.Count, false, null);

            output.InOutName = output.Label = string.Empty;
            output.InOutNumber = output.BitNumber = -1;

            return output;
        }

        /// <summary>
        /// Config and block are handed to the copy as they are; the structure is rebuilt by parsing
        /// the string, and only when that string is non-empty.
        /// </summary>
        public override LogicSchemeObject Copy()
        {
            var result = new ESwitchKeyLogicElement(Point.Empty, Size.Empty)
            {
                Config = Config,
                ESwitchKeysBlock = ESwitchKeysBlock
            };
            CopyPropertiesTo(result);
            result.ReceptionChainElement = ReceptionChainElement;
            result.Word = Word;
            result.RecChainStructString = RecChainStructString;
            if (!string.IsNullOrEmpty(RecChainStructString))
                result.RecChainStruct = ParseRecChainStruct(RecChainStructString);
            return result;
        }
    }
}
