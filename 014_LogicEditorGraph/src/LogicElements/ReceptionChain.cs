/*
 * Represents a reception chain box on a logic scheme canvas, with its outputs, drawing, hit region
 * and XML persistence. Assigning Config rebuilds RecChainStruct from the configuration's digital
 * input blocks, sorted into up to two groups whose blocks list their circuit names as bits. Draw
 * picks between two layouts. In the grouped layout, done by DrawReceptionChainBuffer, each bit
 * gets a row, and only the rows inside the given rectangle are drawn. The other layout is a plain
 * two-column box listing the visible outputs. GetRegion mirrors whichever layout applies to build
 * the element's hit area. Save writes RecChainStruct as a JSON attribute for the Reception
 * variant, and Load and Copy parse it back, so RecChainStruct is the state shared by drawing,
 * hit-testing and persistence.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using static Melrevio.CZGLib.CZG2.DigitalProcessUnit.DigitalProcessBlockParams;
using static Melrevio.CZGLib.Features;
using Melrevio.CZGLib.LZG2.Blocks;
using Syrotec.AltFXtension;
using LogicEditor.Properties;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// Box element whose variant is chosen by ReceptionChainElement; only the Reception variant
    /// carries a grouped bit structure that is drawn in columns and saved as JSON.
    /// </summary>
    [System.Serializable]
    public class ReceptionChain : BoxBorderLogicalElement
    {
        /// <summary>
        /// Defaults to Reception, the only value for which Draw and BlockNameRegion use the grouped
        /// layout and Save writes the structure attribute.
        /// </summary>
        public ReceptionChainElementType ReceptionChainElement = ReceptionChainElementType.Reception;

        /// <summary>
        /// Tests ReceptionChainElement against the listed state, signal and DPU buffer variants;
        /// the default Reception value is not among them, so a freshly created element yields
        /// false.
        /// </summary>
        public bool IsReceptionChainUpaskBuffer
        {
            get => ReceptionChainElement.In(ReceptionChainElementType.RecieverStates,
                ReceptionChainElementType.TransmitterStates,
                ReceptionChainElementType.RecieverSignalsBuffer,
                ReceptionChainElementType.TransmitterSignalsBuffer,
                ReceptionChainElementType.DigitalTransmittingSignals,
                ReceptionChainElementType.DigitalReceivingSignals,
                ReceptionChainElementType.LineInterface1States,
                ReceptionChainElementType.LineInterface2States,
                ReceptionChainElementType.ReceiverSignalInterface1Buffer,
                ReceptionChainElementType.ReceiverSignalInterface2Buffer,
                ReceptionChainElementType.TransmitterSignalInterface1Buffer,
                ReceptionChainElementType.TransmitterSignalInterface2Buffer,
                ReceptionChainElementType.DPU_StateLogicBuffer,
                ReceptionChainElementType.DPU_LogicBuffer,
                ReceptionChainElementType.DPU_ReceiverSignalLogicBuffer,
                ReceptionChainElementType.DPU_TransmitterSignalLogicBuffer,
                ReceptionChainElementType.DPU_ReceiverDigSignalLogicBuffer,
                ReceptionChainElementType.DPU_TransmitterDigSignalLogicBuffer,
                ReceptionChainElementType.DPU_RemoteControlBuffer,
                ReceptionChainElementType.DPU_MeasureIndicationBuffer,
                ReceptionChainElementType.DPU_StateAkBuffer,
                ReceptionChainElementType.DPU_StateFlagBuffer,
                ReceptionChainElementType.DPU_StateFlagBufferTwo,
                ReceptionChainElementType.DPU_StateBlockRSZ);
        }

        /// <summary>
        /// Saved only when it differs from the enum default, and read back with the default as
        /// fallback, so an absent attribute and a default value round-trip the same way.
        /// </summary>
        public DPU_LogicSignals DPU_LogicSignal;

        /// <summary>
        /// Position of the column divider in the plain layout, as a fraction of the width; for a
        /// 200 px wide box the divider sits 180 px from the left edge.
        /// </summary>
        private const double LinesPerCent = 0.9;

        /// <summary>
        /// Width of each of the first two columns in the grouped layout, as a fraction of the
        /// width; for 200 px the group-name column spans 0–30 px and the block-name column spans
        /// 30–60 px.
        /// </summary>
        private const double Column1Percent = 0.15;

        /// <summary>
        /// Слово приёмной цепочки.
        /// </summary>
        public int Word
        {
            // Read from the Word attribute, becoming -1 when it cannot be read; GetAddress adds it
            // to a base address, and ParamsEqual compares it.
            get;
            set;
        }

        /// <summary>
        /// Backing field for Config; it is written only through the setter, so every assignment
        /// also rebuilds the structure.
        /// </summary>
        private CzgConfig2 _config;

        /// <summary>
        /// Количество БД.
        /// </summary>
        public int DigitalInputBlocksCount
        {
            // Set at the end of OnChangeConfig to the number of flattened blocks, which includes
            // any block that neither group filter keeps.
            get;
            private set;
        }

        /// <summary>
        /// Attribute names shared by Load and Save; Word and ReceptionElementType are always
        /// written, LogicElementType only when not default, ElementStructure only when JSON was
        /// produced.
        /// </summary>
        private const string XmlAttributeWord = "Word";
        private const string XmlAttributeReceptionElementType = "ReceptionElementType";
        private const string XmlAttributeElementStructure = "ElementStructure";
        private const string XmlAttributeLogicElementType = "LogicElementType";

        /// <summary>
        /// Строка структуры приемной цепочки в формате json.
        /// </summary>
        public string RecChainStructString { get; set; }

        /// <summary>
        /// Starts empty so that Draw and GetRegion can call CircuitsCount before any config is set;
        /// OnChangeConfig clears and refills this instance, while Load and Copy replace it with a
        /// parsed one.
        /// </summary>
        public RecChainStruct RecChainStruct = new RecChainStruct();

        /// <summary>
        /// Создать элемент.
        /// </summary>
        /// <param name="location">Положение.</param>
        /// <param name="boxsize">Размер.</param>
        /// <param name="addOutput">Добавить выход.</param>
        public ReceptionChain(Point location, Size boxsize, bool addOutput = true)
            : base(location, Size.Add(boxsize, new Size(SpaceValue << 1, 0)))
        {
            // The base call widens the requested size by SpaceValue shifted left once, i.e. twice
            // SpaceValue; a SpaceValue of 10 adds 20 px of width.
            Name = "ReceptionChain";
            ElementType = ElementType.ReceptionChain;
            // The initial output gets bit number -1 and in/out number 0, whereas AddOutput's own
            // defaults and AddEmptyOutput use -1 for both.
            if (addOutput)
                AddOutput(string.Empty, -1, string.Empty, 0);
        }

        public CzgConfig2 Config
        {
            get
            {
                return _config;
            }
            set
            {
                // Every assignment, even of the same object, triggers a full rebuild of
                // RecChainStruct.
                _config = value;
                OnChangeConfig();
            }
        }

        private void OnChangeConfig()
        {
            // A null config leaves RecChainStruct and DigitalInputBlocksCount exactly as they
            // were.
            if (_config != null)
            {
                //Заполнение структуры приёмной цепочки.
                //Группы Аппаратных дискретных входов и Цифровых дискретных входов.
                RecChainStruct.Groups.Clear();

                //Ищем все аппаратные дискретные входы.
                List<CzgDigitalBlock> digitalInputsBlocks = new List<CzgDigitalBlock>();
                // Flattens the list: a CzgDigitalInputsBlock is kept as is, any other block
                // contributes its ExtendedBlocks instead, and a block that is neither and has no
                // extended blocks is dropped.
                foreach (CzgDigitalBlock block in Config.BlockList.GetDigitalInputsBlocksWithControlBlock)
                {
                    if (block is CzgDigitalInputsBlock)
                        digitalInputsBlocks.Add(block);
                    else if (block.ExtendedBlocks.Any())
                        digitalInputsBlocks.AddRange(block.ExtendedBlocks);
                }

                // Hardware group: non-DPU blocks whose name does not match the extended-block
                // pattern, or that match it but have an owner with a non-blank name; a non-DPU
                // block matching the pattern without such an owner falls into no group.
                List<CzgDigitalBlock> hardInputsBlocks = digitalInputsBlocks.Where(block => (block.BlockType != LzgBlockType2.Module_DigitalProcessUnit) &&
                    ((!Regex.IsMatch(block.Name, Features.PatternFindExtendedDigitalBlock)) ||
                    (!string.IsNullOrWhiteSpace(block.OwnerBlock?.Name)))).ToList(); //Входы группы "Аппаратные входы".
                // Digital group: exactly the blocks whose type is the digital process unit module.
                List<CzgDigitalBlock> digitalInputsBlocksZ6 = digitalInputsBlocks.Where(block => (block.BlockType == LzgBlockType2.Module_DigitalProcessUnit)).ToList(); //Входы группы "Цифровые входы".

                //Названия групп.
                List<string> groupNames = new List<string>();

                //Входные блоки (по группам).
                List<List<CzgDigitalBlock>> inputBlocksByGroups = new List<List<CzgDigitalBlock>>();
                // Empty groups are not added, so groupNames and inputBlocksByGroups stay parallel
                // and the structure ends with zero, one or two groups, hardware first.
                if (hardInputsBlocks.Count > 0)
                {
                    groupNames.Add(Resources.ReceptionChain_OnChangeConfig_Аппаратные_дискретные_входы);
                    inputBlocksByGroups.Add(hardInputsBlocks);
                }
                if (digitalInputsBlocksZ6.Count > 0)
                {
                    groupNames.Add(Resources.ReceptionChain_OnChangeConfig_Цифровые_дискретные_входы);
                    inputBlocksByGroups.Add(digitalInputsBlocksZ6);
                }

                //Для каждой группа заполняем данными.
                int groupNumber = 0;
                // groupNumber indexes inputBlocksByGroups in step with the names, since both lists
                // were filled in the same order.
                foreach (string groupName in groupNames)
                {
                    var group = new DigitalInputGroup
                    {
                        Name = groupName,
                        Blocks = new List<BlockInDigitalInputGroup>()
                    };

                    //Для каждого блока из этой группы заполняем данными.
                    foreach (CzgDigitalBlock digitalInputBlock in inputBlocksByGroups[groupNumber])
                    {
                        // For an inputs block that has extended input blocks, the list becomes the
                        // block itself followed by its extensions; otherwise the list is null or
                        // empty and only the block's own circuits are used.
                        CzgDigitalInputsBlock digital = digitalInputBlock as CzgDigitalInputsBlock;
                        List<CzgDigitalInputsBlock> czgDigitalInputsBlocks = digital is CzgDigitalInputsBlock ?
                            ((CzgDigitalInputsBlock)digital).ExtendedBlocks.OfType<CzgDigitalInputsBlock>().ToList() : null;
                        // With extensions, bits come from every non-null circuit of each block in
                        // that list, in order; without them, only circuits of type
                        // CzgReceptBlockCircuit2 from the block itself count. Each circuit's name
                        // becomes one bit of the block.
                        if (czgDigitalInputsBlocks != null && czgDigitalInputsBlocks.Any())
                            czgDigitalInputsBlocks.Insert(0, digitalInputBlock as CzgDigitalInputsBlock);

                        // Display name is "Cassette - Name (LzgName)" when a cassette exists, else
                        // "Name (LzgName)"; Name is the block's own name unless it matches the
                        // extended pattern, then the owner's name or empty, and LzgName prefers
                        // the owner's. The description cast requires LzgBlock to be an
                        // LzgDigitalBlock.
                        BlockInDigitalInputGroup block = new BlockInDigitalInputGroup
                        {
                            Name = digitalInputBlock.Cassette != null ? string.Format("{2} - {0} ({1})",
                                !Regex.IsMatch(digitalInputBlock.Name, Features.PatternFindExtendedDigitalBlock) ?
                                digitalInputBlock.Name : digitalInputBlock.OwnerBlock?.Name ?? string.Empty,
                                digitalInputBlock.OwnerBlock?.LzgName ?? digitalInputBlock.LzgName, digitalInputBlock.Cassette.Name) :
                                string.Format("{0} ({1})", !Regex.IsMatch(digitalInputBlock.Name, Features.PatternFindExtendedDigitalBlock) ?
                                digitalInputBlock.Name : digitalInputBlock.OwnerBlock?.Name ?? string.Empty, digitalInputBlock.LzgName),
                            Desc = ((LzgDigitalBlock)digitalInputBlock.LzgBlock).BlockTypeDescription.Title
                        };

                        //Берём все Входы нашего Дискретного входа, заодно проверяем на Null.
                        IEnumerable<CzgDigitalBlockCircuit> circuits = czgDigitalInputsBlocks == null || !czgDigitalInputsBlocks.Any() ? digitalInputBlock.Circuits.Where(circ => circ is CzgReceptBlockCircuit2) :
                            (from x in czgDigitalInputsBlocks from circ in x.Circuits where circ != null select circ);

                        //Для каждого входа из текущего дискр. входа.
                        foreach (CzgDigitalBlockCircuit input in circuits)
                        {
                            //Заполняем данными.
                            block.Bits.Add(input.Name);
                        }

                        //Добавляем в группу.
                        group.Blocks.Add(block);
                    }

                    //Добавим в структуру.
                    RecChainStruct.Groups.Add(group);

                    // Moves to the next block list so it matches the next group name.
                    groupNumber++;
                }

                // Counts the flattened list, not the number of blocks placed in groups.
                DigitalInputBlocksCount = digitalInputsBlocks.Count;
            }
        }

        /// <summary>
        /// Draws nothing without a Canvas; uses the grouped layout only for the Reception variant
        /// with at least one circuit, otherwise draws connectors, frame, one row per visible output
        /// and the caption above.
        /// </summary>
        public override void Draw(Rectangle rectangle)
        {
            //Отрисуем элемент и его выходы.
            if (Canvas == null)
                return;

            if (ReceptionChainElement == ReceptionChainElementType.Reception &&
                RecChainStruct != null && RecChainStruct.CircuitsCount() > 0)
            {
                //Отрисуем блок для двухколоночной структуры.
                DrawReceptionChainBuffer(rectangle);
            }
            else
            {
                //Отрисуем первые примитивы - соединители.
                foreach (LogicSchemePrimitive primitive in Primitives.Where(x => (x as PrimConnector)?.VisibleOutput ?? true))
                {
                    // Connectors are skipped only when they are PrimConnector instances with
                    // VisibleOutput false; any other primitive is always drawn.
                    primitive.Draw(rectangle);
                }

                //Отрисуем рамку.
                Point location = Border.GetAbsoluteLocation();
                int left = location.X;
                int top = location.Y;
                // Border sizes are in model units, so they are scaled to pixels before any layout
                // math.
                int widthPixels = (int)Math.Round(Border.Width * ScaleX);
                int heightPixels = (int)Math.Round(Border.Height * ScaleY);

                //Разделим на 2 колонки.
                double column1Width = widthPixels * LinesPerCent;
                // The single vertical divider at LinesPerCent of the width separates output labels
                // from the connector side.
                Canvas.DrawLine(Pen, (int)Math.Round(left + column1Width), top, (int)Math.Round(left + column1Width), top + heightPixels - 1);

                Brush widthPen = Pen.Brush;

                //Отрисуем названия выходов.
                IEnumerable<BlockConnector> visibledOutputs = Outputs.Where(x => x.VisibleOutput);
                int visibledOutputsCount = visibledOutputs.Count();
                // Horizontal separators run from the left edge to this divider, rounded away from
                // zero so a .5 position lands on the right pixel.
                int column2Left = (int)Math.Round(left + column1Width, MidpointRounding.AwayFromZero);
                if (visibledOutputsCount > 0)
                {
                    //Размер ячейки.
                    float itemHeight = (float)heightPixels / visibledOutputsCount;
                    // Rows share the height equally: 100 px with 4 visible outputs gives 25 px
                    // rows and separators at top+25, +50 and +75; starting the loop at 1 avoids a
                    // line on the bottom edge.
                    float currentHeight = top + itemHeight;

                    //Отрисуем разделяющие линии.
                    for (int i = 1; i < visibledOutputsCount; i++)
                    {
                        Canvas.DrawLine(Pen, left, currentHeight, column2Left, currentHeight);
                        currentHeight += itemHeight;
                    }

                    // Centres the label vertically in its row; a 25 px row and a 13 px font give a
                    // 6 px shift.
                    float labelShift = (itemHeight - Font.Height) * 0.5f; //Небольшой отступ сверху.
                    float currentOutputLabel = top + labelShift; //Положение названия выхода.

                    StringFormat sf = new StringFormat();
                    // NoWrap with ellipsis trimming keeps a long output name on one line inside
                    // the label rectangle.
                    sf.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.LineLimit;
                    sf.Trimming = StringTrimming.EllipsisCharacter;
                    foreach (var item in visibledOutputs)
                    {
                        // Labels are inset 3 px and drawn in the order of visible outputs,
                        // matching the separators above.
                        Canvas.DrawString(item.InOutName, Font, widthPen, new RectangleF(left + 3, currentOutputLabel, (float)column1Width + 3f, itemHeight * 2f), sf);
                        currentOutputLabel += itemHeight;
                    }
                }

                //Отрисуем название элемента.
                SizeF sz = Canvas.MeasureString(Name, CaptionFont);
                // The caption is centred horizontally and placed one pixel plus the caption font
                // height above the frame's top edge.
                Canvas.DrawString(Name, CaptionFont, widthPen, left + 0.5f * widthPixels - (sz.Width / 2f),
                   (float)(top - CaptionFont.Height - 1));
            }
        }

        /// <summary>
        /// Draws the grouped layout in four columns: rotated group names, rotated block names with
        /// descriptions, 1-based bit numbers, and bit names. Every bit gets a row of equal height
        /// across all groups, and only the bit rows intersecting rectangle are drawn; group and
        /// block texts above that range are still drawn.
        /// </summary>
        public void DrawReceptionChainBuffer(Rectangle rectangle)
        {
            if (Canvas != null && RecChainStruct != null && RecChainStruct.CircuitsCount() > 0)
            {
                //Отрисуем рамку.
                Point location = Border.GetAbsoluteLocation();
                int left = location.X;
                int top = location.Y;
                int widthPixels = (int)Math.Round(Border.Width * ScaleX);
                int heightPixels = (int)Math.Round(Border.Height * ScaleY);
                // Right is the last pixel column inside the frame, used as the end of full-width
                // lines.
                int right = left + widthPixels - 1;

                // The width of three digits fixes the bit-number column, so numbers up to 999 fit.
                SizeF countSize = Canvas.MeasureString("000", Font);

                //Разделим на 2 колонки.
                double column1Width = widthPixels * Column1Percent;
                // Despite its name, this is the x coordinate of the number column: left plus two
                // first-column widths. With left 0 and width 200, the dividers fall at 30, 60 and
                // 66 plus the width of "000".
                double column2Width = left + column1Width + column1Width;
                int column1Left = (int)Math.Round(left + column1Width);
                Canvas.DrawLine(Pen, column1Left, top, column1Left, top + heightPixels);
                int column2Left = (int)Math.Round(column2Width);
                Canvas.DrawLine(Pen, column2Left, top, column2Left, top + heightPixels);
                int column3Left = (int)Math.Round(column2Width + 6 + countSize.Width);
                Canvas.DrawLine(Pen, column3Left, top, column3Left, top + heightPixels);

                //Отрисуем название приёмной цепочки.
                SizeF sz = Canvas.MeasureString(Name, CaptionFont);
                Canvas.DrawString(Name, CaptionFont, Pen.Brush, left + 0.5f * widthPixels - (sz.Width / 2f),
                    (float)(top - CaptionFont.Height - 1));

                //Цикл отрисовки групп дискретных входов.
                int inputBlockGroupNumber = 0;

                //Высота 1ого круга.
                double circuitHeight = 1d * heightPixels / RecChainStruct.CircuitsCount();
                List<double> InputBlockGroupHeights = new List<double>();
                RecChainStruct.Groups.ForEach(group => InputBlockGroupHeights.Add(group.CircuitsCount() * circuitHeight));

                double currentHeight = 0;
                Matrix originalMatrix = Canvas.Transform;

                var viewStartIndex = 0;
                // First bit row touched by the rectangle, counted in rows of circuitHeight from
                // the frame top: top 100, row 20 and rectangle.Y 165 give floor(64/20) = 3. The
                // result is clamped into 0 through the last output index.
                if (rectangle.Y >= top)
                {
                    viewStartIndex = (int)Math.Floor((rectangle.Y - top - 1) / circuitHeight);

                    if (viewStartIndex < 0)
                        viewStartIndex = 0;
                    else if (viewStartIndex >= Outputs.Count)
                        viewStartIndex = Outputs.Count - 1;
                }

                // Defaults to the last output; when the rectangle ends inside the frame, bottom
                // 245 with top 100 and 20 px rows gives ceil(145/20) = 8.
                var viewEndIndex = Outputs.Count - 1;
                if (rectangle.Bottom <= top + heightPixels)
                {
                    viewEndIndex = (int)Math.Ceiling((rectangle.Bottom - top) / circuitHeight);

                    if (viewEndIndex > Outputs.Count)
                        viewEndIndex = Outputs.Count - 1;
                }

                // Guarantees at least the starting row is drawn.
                if (viewEndIndex < viewStartIndex)
                    viewEndIndex = viewStartIndex;

                // virtualOutputCounter is the global index of the next bit row to draw; counter is
                // the number of bits in blocks already passed.
                var virtualOutputCounter = viewStartIndex;
                var counter = 0;

                // Frame and all connectors are drawn first and regardless of the visible range, so
                // text is painted on top of them.
                Border.Draw(rectangle);
                foreach (BlockConnector connector in Primitives.OfType<BlockConnector>())
                    connector.Draw(rectangle);

                //Для каждой группы дискретных входов.
                foreach (DigitalInputGroup group in RecChainStruct.Groups)
                {
                    // Empty groups draw nothing; the line below the group spans the full width and
                    // also serves as the last block's separator.
                    if (group.Blocks.Count != 0)
                    {
                        //Отрисуем горизонтальную линию для группы блоков.
                        Canvas.DrawLine(Pen, left, (int)(top + currentHeight + InputBlockGroupHeights[inputBlockGroupNumber]), right, (int)(top + currentHeight + InputBlockGroupHeights[inputBlockGroupNumber]));
                        //Название группы.
                        SizeF size = Canvas.MeasureString(group.Name, BoldFont);
                        // Translating then rotating by 270 degrees makes the text run
                        // bottom-to-top from the translation point, so that point is placed at the
                        // lower end of the text, centred in the first column; the saved matrix is
                        // restored after each string.
                        originalMatrix = Canvas.Transform;
                        Canvas.TranslateTransform((int)Math.Round(left + (column1Width - size.Height) / 2), (int)Math.Round(top + currentHeight + ((int)InputBlockGroupHeights[inputBlockGroupNumber] + size.Width) / 2));
                        Canvas.RotateTransform(270);
                        Canvas.DrawString(group.Name, BoldFont, Pen.Brush, 0, 0);
                        Canvas.Transform = originalMatrix;

                        int currentBlock = 0;
                        double currentBlockHeight = currentHeight;

                        //Для каждого блока в этой группе.
                        foreach (BlockInDigitalInputGroup block in group.Blocks)
                        {
                            double blockHeight = block.Bits.Count * circuitHeight;
                            double blockTopFrom = top + currentBlockHeight;
                            double blockTopTo = blockTopFrom + blockHeight;

                            // The last block in a group gets no separator of its own because the
                            // group line already lies there.
                            if (currentBlock + 1 != group.Blocks.Count)
                                Canvas.DrawLine(Pen, left + (int)column1Width, (int)blockTopTo, right, (int)blockTopTo);

                            //текст - имя блока. В повёрнутом виде.
                            size = Canvas.MeasureString(block.Name, BoldFont);
                            originalMatrix = Canvas.Transform;
                            // Name and description sit side by side in the second column, the
                            // description shifted right by one text height; both are centred
                            // vertically on the block.
                            Canvas.TranslateTransform((int)Math.Round(left + column1Width + (column1Width - (2 * size.Height)) / 2) + 1, (int)Math.Round(blockTopTo - (blockHeight - size.Width) / 2));
                            Canvas.RotateTransform(270);
                            Canvas.DrawString(block.Name, BoldFont, Pen.Brush, 0, 0);
                            Canvas.Transform = originalMatrix;

                            //текст - описание блока. В повёрнутом виде.
                            size = Canvas.MeasureString(block.Desc, BoldFont);
                            // Restores the same matrix that was saved before drawing the name.
                            Canvas.TranslateTransform((int)Math.Round(left + column1Width + (column1Width - (2 * size.Height)) / 2 + size.Height), (int)Math.Round(blockTopTo - (blockHeight - size.Width) / 2));
                            Canvas.RotateTransform(270);
                            Canvas.DrawString(block.Desc, BoldFont, Pen.Brush, 0, 0);
                            Canvas.Transform = originalMatrix;

                            //Цикл отрисовки входов на приёмной цепочке.
                            //Если текущий вход всё ещё выше отображаемой части.
                            if (viewStartIndex >= counter + block.Bits.Count)
                            {
                                //Пропускаем блок целиком.
                                counter += block.Bits.Count;
                                // A block lying entirely above the first visible row only advances
                                // counter and the block offset; its rows are not drawn.
                                currentBlockHeight += blockHeight;
                                ++currentBlock;
                            }
                            else
                            {   //Начинаем отрисовку входов на приёмной цепочке.
                                //Номерной начальный смещаем.
                                int startVirtualCounter = virtualOutputCounter - counter;

                                //Начальная высота от края экрана.
                                double circuitHeightSummCopy = circuitHeight * (startVirtualCounter + 1);

                                // The first row to draw within this block is the global next-row
                                // index minus the bits already passed: with viewStartIndex 3 and a
                                // first block of 8 bits, drawing starts at bit 3. For later blocks
                                // the two counters are equal, so they start at bit 0.
                                int countWidth = (int)column2Width; //Начальная координата Х.

                                //Размер шрифта счётчика скобок.
                                SizeF countNumberSize = Canvas.MeasureString(block.Bits.Count.ToString(), Font8);
                                // Shift from a row's bottom line up to where the number text
                                // starts, centring the number in the row.
                                double textShift = (circuitHeight + countNumberSize.Height) / 2; //Смещение для прикрепления текста к линиям.

                                for (int bitInBlockCounter = startVirtualCounter; bitInBlockCounter < block.Bits.Count; bitInBlockCounter++)
                                {
                                    // Y of the current row's bottom line; it is drawn from the
                                    // number column to the right edge, and the number and name are
                                    // placed above it.
                                    double tmpWidth = blockTopFrom + circuitHeightSummCopy; //Начальная координата Y.

                                    if (bitInBlockCounter != block.Bits.Count)
                                        Canvas.DrawLine(Pen, countWidth, (int)Math.Ceiling(tmpWidth), right, (int)Math.Ceiling(tmpWidth));

                                    //Вывод номерной счётчик скобок.
                                    Canvas.DrawString((bitInBlockCounter + 1).ToString(), Font8, Pen.Brush, countWidth + 3,
                                        (int)(tmpWidth - textShift));

                                    //Вывод названия входа.
                                    size = Canvas.MeasureString(block.Bits[bitInBlockCounter], Font8);
                                    Canvas.DrawString(block.Bits[bitInBlockCounter], Font8, Pen.Brush,
                                        (int)(column2Width + 6 + countSize.Width + 3), (int)(tmpWidth - (circuitHeight + size.Height) / 2));

                                    // Stops the whole drawing once the row index passes
                                    // viewEndIndex; with start 3 and end 8, rows 3 through 8 are
                                    // drawn and later blocks and groups are not touched.
                                    ++virtualOutputCounter;

                                    if (viewEndIndex < virtualOutputCounter)
                                        return;

                                    circuitHeightSummCopy += circuitHeight;
                                }

                                //Корректируем counter, чтобы правильно пометить следующую линию.
                                counter += block.Bits.Count;
                                currentBlockHeight += blockHeight;
                                ++currentBlock;
                            }
                        }
                    }

                    //Для следующей группы.
                    currentHeight += (int)InputBlockGroupHeights[inputBlockGroupNumber];
                    // The group offset advances by the group height truncated to whole pixels.
                    ++inputBlockGroupNumber;
                }
            }
        }

        /// <summary>
        /// Получить формы элемента.
        /// </summary>
        /// <param name="emulation">Форма для эмуляции.</param>
        /// <returns>Регион.</returns>
        public override SimpleRegion GetRegion(bool emulation)
        {
            // The base shape is extended with text areas only when a Canvas exists, since
            // measuring text needs it.
            SimpleRegion region = base.GetRegion(emulation);
            if (Canvas != null)
            {
                SimpleRegion textRegion = BlockNameRegion(emulation);
                region.Union(textRegion);
            }
            return region;
        }

        /// <summary>
        /// Mirrors the drawn layout as rectangles for hit-testing; rotated texts become rectangles
        /// whose width is the text height and whose height is the text width. In emulation mode the
        /// emulation location is used.
        /// </summary>
        private SimpleRegion BlockNameRegion(bool emulation)
        {
            SimpleRegion region = new SimpleRegion();
            region.MakeEmpty();

            //Рамка.
            SizeF captionSize = Canvas.MeasureString(Name, CaptionFont);
            Point location = emulation ? Border.GetAbsoluteEmulationLocation() : Border.GetAbsoluteLocation();
            int left = location.X;
            int top = location.Y;
            int widthPixels = (int)Math.Round(Border.Width * ScaleX);

            if (ReceptionChainElement == ReceptionChainElementType.Reception &&
            RecChainStruct != null && RecChainStruct.CircuitsCount() > 0)
            {
                int heightPixels = (int)Math.Round(Border.Height * ScaleY);

                SizeF countSize = Canvas.MeasureString("000", Font);

                //Разделим на 2 колонки.
                double column1Width = widthPixels * Column1Percent;

                double column2Width = left + column1Width + column1Width;

                //Цикл отрисовки групп дискретных входов.
                int inputBlockGroupNumber = 0;

                //Высота 1ого круга.
                double circuitHeight = 1d * heightPixels / RecChainStruct.CircuitsCount();
                List<double> InputBlockGroupHeights = new List<double>();
                RecChainStruct.Groups.ForEach(group => InputBlockGroupHeights.Add(group.CircuitsCount() * circuitHeight));

                double currentHeight = 0;

                //Для каждой группы дискретных входов.
                foreach (DigitalInputGroup group in RecChainStruct.Groups)
                {
                    if (group.Blocks.Count != 0)
                    {
                        //Название группы.
                        SizeF size = Canvas.MeasureString(group.Name, BoldFont);
                        // Same x as the drawn group name; y places the rotated text's span centred
                        // in the group's height.
                        Rectangle regionBlock = new Rectangle((int)Math.Round(left + (column1Width - size.Height) / 2), (int)Math.Round(top + currentHeight +
                            ((int)InputBlockGroupHeights[inputBlockGroupNumber] - size.Width) / 2), (int)Math.Ceiling(size.Height), (int)Math.Ceiling(size.Width));

                        region.Union(regionBlock);

                        double currentBlockHeight = currentHeight;

                        //Для каждого блока в этой группе.
                        foreach (BlockInDigitalInputGroup block in group.Blocks)
                        {
                            double blockHeight = block.Bits.Count * circuitHeight;
                            double blockTopFrom = top + currentBlockHeight;
                            double blockTopTo = blockTopFrom + blockHeight;

                            //текст - имя блока. В повёрнутом виде.
                            size = Canvas.MeasureString(block.Name, BoldFont);
                            // Top is the block's vertical centre minus half the text width,
                            // matching where the rotated name was drawn.
                            Rectangle regionBlockName = new Rectangle((int)Math.Round(left + column1Width + (column1Width - (2 * size.Height)) / 2) + 1,
                                (int)Math.Round(blockTopTo - (blockHeight + size.Width) / 2), (int)Math.Ceiling(size.Height), (int)Math.Ceiling(size.Width));

                            region.Union(regionBlockName);

                            //текст - описание блока. В повёрнутом виде.
                            size = Canvas.MeasureString(block.Desc, BoldFont);

                            Rectangle regionBlockDesc = new Rectangle((int)Math.Round(left + column1Width + (column1Width - (2 * size.Height)) / 2 + size.Height),
                                (int)Math.Round(blockTopTo - (blockHeight + size.Width) / 2), (int)Math.Ceiling(size.Height), (int)Math.Ceiling(size.Width));

                            region.Union(regionBlockDesc);

                            //Цикл отрисовки входов на приёмной цепочке. Для каждого входа.
                            string bitMax = block.Bits.Aggregate("", (max, cur) => max.Length > cur.Length ? max : cur);

                            //Размер шрифта счётчика скобок.
                            SizeF countNumberSize = Canvas.MeasureString(bitMax, Font8);
                            // Adds a strip one pixel high at the frame top, starting at the
                            // bit-name column and as wide as the longest bit name.
                            Rectangle regionBlockBits = new Rectangle((int)(column2Width + 6 + countSize.Width + 3), top,
                                (int)Math.Ceiling(countNumberSize.Width), 1);

                            region.Union(regionBlockBits);

                            // Advances to the next block exactly as the drawing code does, so the
                            // rectangles line up with the drawn texts.
                            currentBlockHeight += blockHeight;
                        }
                    }

                    //Для следующей группы.
                    currentHeight += (int)InputBlockGroupHeights[inputBlockGroupNumber];
                    ++inputBlockGroupNumber;
                }
            }
            else
            {
                // In the plain layout only the caption above the frame adds to the region.
                region.Union(new Rectangle(new Point((int)Math.Round(left + 0.5 * widthPixels - (captionSize.Width / 2)),
                    (top - CaptionFont.Height - 1)), Size.Ceiling(captionSize)));
            }

            return region;
        }

        /// <summary>
        /// Добавить выход.
        /// </summary>
        /// <param name="label">Подпись к выходу.</param>
        /// <param name="bitnumber">String CZG.</param>
        /// <param name="inoutname">Входы/выхода.</param>
        /// <param name="inoutnumber">номер в строке CZG.</param>
        /// <returns>Новый выход.</returns>
        public BlockConnector AddOutput(string label = "", int bitnumber = -1, string inoutname = "", int inoutnumber = -1)
        {
            // Appends through the base class and then tags the connector; with the defaults, both
            // the bit number and the in/out number become -1.
            BlockConnector connector = base.AddOutput();
            connector.Label = label;
            connector.BitNumber = bitnumber;
            connector.InOutName = inoutname;
            connector.InOutNumber = inoutnumber;
            return connector;
        }

        /// <summary>
        /// Добавить пустой выход.
        /// </summary>
        /// <returns>Новый выход.</returns>
        public BlockConnector AddEmptyOutput()
        {
            // Appends at the end with relocateAndResize false, then clears both texts and sets
            // both numbers to -1.
            BlockConnector connector = base.InsertOutput(_outputs.Count, false);
            connector.InOutName = connector.Label = string.Empty;
            connector.InOutNumber = connector.BitNumber = -1;
            return connector;
        }

        /// <summary>
        /// Добавление выход в указанную позицию.
        /// </summary>
        /// <param name="index">Позиция.</param>
        /// <param name="relocateAndResize">Перерасчитать.</param>
        /// <param name="czgTag">Ссылка на объект из файла CZG.</param>
        /// <returns>Новый выход.</returns>
        public BlockConnector InsertOutput(int index, bool relocateAndResize = true, object czgTag = null)
        {
            // Forwards to the base insertion, which by default relocates and resizes, and can
            // attach a CZG object as a tag.
            return base.InsertOutput(index, relocateAndResize, czgTag);
        }

        /// <summary>
        /// Удаление выхода.
        /// </summary>
        /// <param name="connector">Выход.</param>
        public void RemoveOutput(BlockConnector connector)
        {
            RemoveConnector(connector, true);
        }

        /// <summary>
        /// Удаление выхода по индексу.
        /// </summary>
        /// <param name="outputIndex">Индекс.</param>
        public void RemoveOutputAt(int outputIndex)
        {
            // Indices outside 0 through Outputs.Count-1 raise ArgumentOutOfRangeException before
            // anything is removed.
            if (outputIndex < 0 || outputIndex >= Outputs.Count)
                throw new ArgumentOutOfRangeException("outputIndex");
            RemoveOutput(Outputs[outputIndex]);
        }

        /// <summary>
        /// Удаление выходов.
        /// </summary>
        /// <param name="startIndex">Начальный индекс.</param>
        /// <param name="count">Количество.</param>
        public void RemoveRanageOutputAt(int startIndex, int count)
        {
            // Removes at the same index count times, relying on each removal to move the following
            // output into that index; if the range runs past the end, the exception stops the loop
            // after the earlier removals have been done.
            for (int i = 0; i < count; i++)
            {
                RemoveOutputAt(startIndex);
            }
        }

        /// <summary>
        /// Получить адрес по базовому адресу (номер слова).
        /// </summary>
        /// <param name="baseAddress"></param>
        /// <returns></returns>
        public int GetAddress(int baseAddress)
        {
            // e.g. base address 100 and Word 5 give 105; with Word -1 after a failed load, the
            // result is 99.
            return baseAddress + Word;
        }

        /// <summary>
        /// Создать копию элемента.
        /// </summary>
        /// <returns>Новый элемент.</returns>
        public override LogicSchemeObject Copy()
        {
            // The copy starts at the origin with an empty size and its base properties are copied
            // over; the structure is reparsed from the JSON string, so copies do not share one
            // RecChainStruct, and with an empty string the copy keeps an empty structure.
            ReceptionChain receptionChain = new ReceptionChain(Point.Empty, Size.Empty);
            CopyPropertiesTo(receptionChain);
            receptionChain.ReceptionChainElement = ReceptionChainElement;
            receptionChain.DPU_LogicSignal = DPU_LogicSignal;
            receptionChain.Word = Word;
            receptionChain.RecChainStructString = RecChainStructString;

            if (!string.IsNullOrEmpty(RecChainStructString))
                receptionChain.RecChainStruct = ParseRecChainStruct(RecChainStructString);

            return receptionChain;
        }

        public override bool ParamsEqual(LogicalElement element)
        {
            ReceptionChain el = element as ReceptionChain;
            // Compares only Word and the stored JSON string beyond the base parameters; the
            // variant and DPU signal are not compared.
            return el != null && Word == el.Word  && RecChainStructString == el.RecChainStructString && base.ParamsEqual(element);
        }

        /// <summary>
        /// Загрузить данные по элементу.
        /// </summary>
        /// <param name="xmlNode">XML элемент.</param>
        public override void Load(XmlNode xmlNode)
        {
            // Base data is loaded first; a missing Word yields -1, and a missing element type
            // yields Reception.
            base.Load(xmlNode);

            Word = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeWord).AsInt32(-1);
            //Тип элемента.
            ReceptionChainElement = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeReceptionElementType).AsEnum(ReceptionChainElementType.Reception);
            // The null-conditional call lets a missing LogicElementType attribute fall back to the
            // enum default, matching Save, which omits the default.
            DPU_LogicSignal = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeLogicElementType)?.AsEnum(default(DPU_LogicSignals)) ?? default(DPU_LogicSignals);
            //Может отсутствовать.
            if (xmlNode.Attributes[XmlAttributeElementStructure] != null)
            {
                //Загрузим структуру.
                RecChainStructString = xmlNode.Attributes[XmlAttributeElementStructure].Value;
                // When the attribute is absent, RecChainStructString and RecChainStruct keep
                // whatever values they had before Load.
                RecChainStruct = ParseRecChainStruct(RecChainStructString);
            }
        }

        /// <summary>
        /// Decodes the string as UTF-8 and deserializes it with DataContractJsonSerializer;
        /// malformed JSON throws, and a null string fails in GetBytes, so callers check for
        /// emptiness first.
        /// </summary>
        public RecChainStruct ParseRecChainStruct(string jsonString)
        {
            RecChainStruct receptionChainStructure = null;

            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(RecChainStruct));
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonString)))
            {
                receptionChainStructure = (RecChainStruct)serializer.ReadObject(stream);
            }

            return receptionChainStructure;
        }

        /// <summary>
        /// Сохранить данные по элементу.
        /// </summary>
        /// <param name="parentElement">Элемент разметки.</param>
        /// <returns>Элемент разметки.</returns>
        public override System.Xml.Linq.XElement Save(System.Xml.Linq.XElement parentElement)
        {
            // JSON is produced only for the Reception variant, so other variants never write the
            // structure attribute.
            string jsonString = string.Empty;
            if (ReceptionChainElement == ReceptionChainElementType.Reception)
            {
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(RecChainStruct));
                using (MemoryStream stream = new MemoryStream())
                {
                    serializer.WriteObject(stream, RecChainStruct);

                    // The stream must be rewound after writing, or the reader would start at the
                    // end and return an empty string.
                    stream.Position = 0;
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        jsonString = streamReader.ReadToEnd();
                    }
                }
            }

            // The base creates the element; this element's attributes are added to it afterwards.
            System.Xml.Linq.XElement element = base.Save(parentElement);
            element.SetAttributeValue(XmlAttributeWord, Word);

            // The enum is written as its text, which AsEnum parses back in Load.
            element.SetAttributeValue(XmlAttributeReceptionElementType, ReceptionChainElement);

            if (DPU_LogicSignal != default(DPU_LogicSignals))
                element.SetAttributeValue(XmlAttributeLogicElementType, DPU_LogicSignal);
            // Writes the structure only when serialization produced text, so Load sees the
            // attribute as optional.
            if (!string.IsNullOrEmpty(jsonString))
            {
                element.SetAttributeValue(XmlAttributeElementStructure, jsonString);
            }

            return element;
        }

    }
}
