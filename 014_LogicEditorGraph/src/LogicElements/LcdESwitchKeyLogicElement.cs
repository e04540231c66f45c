/*
 * Draws a reception-chain block for electronic switch keys: the frame, a vertical divider at 90%
 * of the width, a number column and one row per visible key or output, plus the Tag caption above.
 * Which source fills the rows depends on Config: with no indicator key block, rows come from the
 * LCD block's buttons paired by index with the electronic key list; otherwise rows are counted
 * across the indicator block's sections and named from Outputs. DrawReceptionChainBuffer runs
 * first in Draw and limits connector redraw to the rows that meet the redraw rectangle. Config
 * must be set before Draw reaches a row.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.ElectronicKeys;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// Логический блок электронного ключа
    /// </summary>
    public class LcdESwitchKeyLogicElement : ReceptionChain
    {
        /// <summary>
        /// Доля ширины блока до вертикальной линии
        /// </summary>
         private const double LinesPerCent = 0.90;

        /// <summary>
        /// Процент для столбца один
        /// </summary>
        private const double Column1Percent = 0.15;
        
        /// <summary>
        /// Процент для столбца два
        /// </summary>
        private const double Column2Percent = 0.30;

        #region Properties
        /// <summary>
        /// конфигурация 2 версии ЦЗГ
        /// </summary>
        public CzgConfig2 Config { get; set; }
        #endregion

        /// <summary>
        /// Флаг первоначальной загрузки блока
        /// </summary>
        public bool IsFirstLoad = true;
        /// <summary>
        /// Создание объекта класса
        /// </summary>
        /// <param name="location">расположение блока</param>
        /// <param name="boxSize">размер блока</param>
        public LcdESwitchKeyLogicElement(Point location, Size boxSize)
            : base(location, Size.Add(boxSize, new Size((BoxBorderLogicalElement.SpaceValue*2),0)),true)
        {
            // The base constructor received the box widened by twice
            // BoxBorderLogicalElement.SpaceValue horizontally, with the height unchanged.
            Name = "LcdESwitchKey";
            ElementType = ElementType.ESwitchKeyBlock;
        }

        /// <summary>
        /// Отрисовка элементов в прямоугольнике
        /// </summary>
        /// <param name="rectangle">прямоугольник</param>
        public override void Draw(Rectangle rectangle)
        {
            if (Canvas == null) return;

            // Frame and connectors go first so the lines and text drawn below end up on top of
            // them.
            DrawReceptionChainBuffer(rectangle);
            foreach (LogicSchemePrimitive obj in Primitives)
                obj.Draw(rectangle);
            
            var loc = Border.GetAbsoluteLocation();
            var x = loc.X;
            var y = loc.Y;
            // Border dimensions are scaled to screen units; every coordinate below is built from
            // these and the absolute location.
            var w = (int)Math.Round(Border.Width * ScaleX);
            var h = (int)Math.Round(Border.Height * ScaleY);
            // The divider sits at 90% of the scaled width, e.g. w = 200 puts it at x + 180; dxA
            // below is the same point and is where every row line ends.
            var with = w*LinesPerCent;
            Canvas.DrawLine(Pen, (int)Math.Round(x + with), y, (int)Math.Round(x + with), y + (h - 1));
            var brush = Pen.Brush;

            var outputCount = Outputs.Count;
            var dxA = (int)Math.Round(x + with, MidpointRounding.AwayFromZero);

            if (outputCount > 0)
            {
                // Rows share the height evenly: h = 120 with 4 outputs gives stepY = 30, and yc
                // starts at y + 30, the bottom edge of the first row.
                var stepY = (float)h / (float)outputCount;
                var yc = y + stepY;
                var countString = 4;
                var sizeA = Canvas.MeasureString("A", Font);
                // The width of "A" is the unit for the number column, whose right edge is drawn at
                // x + 2 * dx.
                var dx = sizeA.Width;
                var x2 = countString * dx;
                {
                    Canvas.DrawLine(Pen, (int)Math.Round(x + dx * 2), y, (int)Math.Round(x + dx * 2), y + h);
                }

                #region Если сфера ЭК
                
                // No indicator key block means the LCD branch below; otherwise the indicator
                // branch numbers the rows itself.
                var electronicKeysBlock = Config.BlockList.ESwitchKeysBlocksInd.FirstOrDefault();
                if (electronicKeysBlock == null)
                { 
                    // Задаём кнопки
                    var buttons = Config.BlockList.ESwitchKeysBlocksLcd.FirstOrDefault()?.GetButtons(true, false);
                    // Задаём ЭК
                    var electronicKeys = Config.ElectronicKeysSettings.ElectronicKeyList;
                    // Отрисовываем линии Слева
                    if (buttons != null)
                        for (int i = 0; i < buttons.Count; i++)
                        {
                            // Buttons without InpOutPosition are skipped without advancing yc, so
                            // only positioned buttons take a row; the key list is read at the same
                            // index i as the button list.
                            if (!buttons[i].InpOutPosition) continue;
                            Canvas.DrawLine(Pen, x, yc, dxA, yc);
                            // Text is centred in the row above the line just drawn: yc - stepY is
                            // that row's top, plus half of the spare height.
                            Canvas.DrawString((electronicKeys[i].Index + 1).ToString(), Font, Pen.Brush, x + dx / 2, yc - stepY + ((stepY - sizeA.Height) / 2));
                            // A blank key name falls back to the owning section's button key name,
                            // placed 5 px right of the number column.
                            Canvas.DrawString(string.IsNullOrWhiteSpace(electronicKeys[i].Name) ? buttons[i].Owner.SectionButtonKeyName : electronicKeys[i].Name, Font, Pen.Brush, (int)Math.Round(x + dx * 2) + 5, yc - stepY + ((stepY - sizeA.Height) / 2));
                            yc += stepY;
                        }
                }
                #endregion
                #region Если сфера сигналов и событий 
                else
                {
                    
                    // One counter runs across all sections and keys, so numbering continues from 1
                    // upwards without restarting per section.
                    var number = 1; // Пользовательский счётчик
                    foreach (var sec in electronicKeysBlock.Section)
                    {
                        foreach (var electronicKey in sec.ESwitchKeysButton)
                        {
                            var b = electronicKey.Buttons
                                .Where(button => button.InpOutPosition);
                            foreach (var _ in b)
                                {
                                Canvas.DrawLine(Pen, x, yc, dxA, yc);
                                Canvas.DrawString((number++).ToString(), Font, Pen.Brush, x + dx / 2, yc - stepY + ((stepY - sizeA.Height) / 2));
                                yc += stepY;
                            }
                        }
                    }
                    // h1 centres the font in each row; names come from Outputs in list order, so
                    // row n's name is the n-th output whatever the button count.
                    var h1 = (stepY - Font.Height) * 0.5f;
                    var yn = y + h1;
                    foreach (BlockConnector output in Outputs)
                    {
                        Canvas.DrawString(output.InOutName, Font, brush, x + dx * 2 + 5, yn);
                        yn += stepY;
                    }
                }
                #endregion
            }
            
            // A null Tag measures and draws as empty, and the caption sits centred just above the
            // top edge.
            var size = Canvas.MeasureString(Tag?.ToString(), CaptionFont);

            Canvas.DrawString(Tag?.ToString() ?? "", CaptionFont, brush, x + 0.5f * w - size.Width / 2,
                              y - CaptionFont.Height - 1);
        }

        /// <summary>
        /// Отрисовка рамки и видимых выходов блока
        /// </summary>
        public void DrawReceptionChainBuffer(Rectangle rectangle)
        {
            // Works out which output rows meet the redraw rectangle and redraws the border plus
            // only those rows' connectors.
            if (Canvas != null)
            {
                var loc = Border.GetAbsoluteLocation();
                var yline = loc.Y;
                var h = (int)Math.Round(Border.Height * ScaleY);
                var sizeMaxSite = Canvas.MeasureString("000", Font);

                // Example: h = 100 with 5 outputs gives 20 per row.
                var outputsHeight = 1d * (float)h / Outputs.Count;
                var outputIndexStart = 0;
                if (rectangle.Y >= yline)
                {
                    // With the rectangle top 45 below the block, floor(44 / 20) = 2, clamped into
                    // 0..Count-1.
                    outputIndexStart = (int)Math.Floor((rectangle.Y - yline - 1) / outputsHeight);
                    if (outputIndexStart < 0)
                        outputIndexStart = 0;
                    else if (outputIndexStart >= Outputs.Count)
                        outputIndexStart = Outputs.Count - 1;
                }
                var outputIndexEnd = Outputs.Count - 1;
                if (rectangle.Bottom <= yline + h)
                {
                    // With the rectangle bottom 70 below the block, ceil(70 / 20) = 4; when the
                    // rectangle reaches past the block, the end stays at the last index.
                    outputIndexEnd = (int)Math.Ceiling((rectangle.Bottom - yline) / outputsHeight);
                    if (outputIndexEnd > Outputs.Count)
                        outputIndexEnd = Outputs.Count - 1;
                }
                if (outputIndexEnd < outputIndexStart)
                    outputIndexEnd = outputIndexStart;
                Border.Draw(rectangle);

                // The filter's upper bound is end + 1, so in the example connectors numbered 2
                // through 5 are redrawn.
                foreach (var obj in Primitives.OfType<BlockConnector>().Where(x => x.InOutNumber >= outputIndexStart && x.InOutNumber <= outputIndexEnd + 1))
                    obj.Draw(rectangle);
            }
        }
        /// <summary>
        /// Добавление сформированного и заполненного пустым кусочком выхода.
        /// </summary>
        public BlockConnector AddEmptyOutput()
        {
            // The new output goes after all existing ones.
            var newInput = InsertOutput(_outputs.Count, false, null);
            newInput.InOutName = newInput.Label = string.Empty;
            // A number of -1 never falls in the 0-based range filtered in
            // DrawReceptionChainBuffer, so this output's connector is not redrawn there.
            newInput.InOutNumber = newInput.BitNumber = -1;            
            return newInput;
        }
        /// <summary>
        /// Копирует объект
        /// </summary>
        public override LogicSchemeObject Copy()
        {
            // Config is assigned to the copy as is; the position and size come from
            // CopyPropertiesTo.
            var result = new LcdESwitchKeyLogicElement(Point.Empty, Size.Empty)
            {
                Config = this.Config,
            };
            CopyPropertiesTo(result);
            result.ReceptionChainElement = ReceptionChainElement;
            result.Word = Word;
            result.RecChainStructString = RecChainStructString;
            // The structure is rebuilt by parsing only when there is a string; otherwise the copy
            // keeps whatever its constructor left.
            if (!string.IsNullOrEmpty(RecChainStructString))
                result.RecChainStruct = ParseRecChainStruct(RecChainStructString);
            return result;
        }
    }
}
