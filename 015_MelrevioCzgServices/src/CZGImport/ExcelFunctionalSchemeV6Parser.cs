/*
 * Reads a version 6 functional scheme workbook through Excel interop and assembles a
 * FunctionalSchemeV6Data from it. ReadFromFile opens the workbook, loads the metadata sheet that
 * maps logical column names to ranges, and runs one parser per named sheet in a fixed order,
 * giving each the shared CzgConfig2 before its Read call. Each parser fills its own properties.
 * ReadFromFile then merges the results: cassette blocks are replaced by matching relay blocks, the
 * indication block is added, and sensor outputs are attached to analog inputs. Only the discrete
 * inputs parser gets the shared log, whose messages are copied into the parser's message list
 * after every read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using Melrevio.CzgServices.Reports;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CzgServices.CZGImport
{
    /// <summary>
    /// Парсер считывает данные из Excel-файла с функциональной схемой версии 6.
    /// </summary>
    public class ExcelFunctionalSchemeV6Parser
    {
        /// <summary>
        /// Считывает данные функциональной схемы версии 6 из файла.
        /// </summary>
        /// <param name="fileName">Имя файла.</param>
        /// <exception cref="ArgumentNullException">Параметр <paramref name="fileName"/> имеет значение <c>null</c>.</exception>
        /// <exception cref="FileNotFoundException">Файл, указанный в параметре <paramref name="fileName"/>, не найден.</exception>
        public FunctionalSchemeV6Data ReadFromFile(string fileName, CzgConfig2 czgConfig)
        {
            // Argument checks run before Excel is started, so a bad path never creates an Excel
            // process.
            if (fileName == null) throw new ArgumentNullException("fileName");

            if (!File.Exists(fileName)) throw new FileNotFoundException("Не найден файл.", fileName);

            // Excel is started here and closed by Quit in the finally block, so it is closed on
            // success and when a sheet parser throws.
            var excelApplication = new Microsoft.Office.Interop.Excel.ApplicationClass();
            // One log is shared by this method and the discrete inputs parser; missing-sheet
            // errors and that parser's errors end up in the same message list.
            var log = new SheetParserLog();
            log.Clear();

            try
            {
                // Link update prompts and alerts are turned off so that opening the workbook does
                // not stop on a modal dialog.
                excelApplication.AskToUpdateLinks = false;
                excelApplication.DisplayAlerts = false;
                var workbook = excelApplication.Workbooks.Open(Path.GetFullPath(fileName), true);
                // The metadata sheet maps each sheet's logical column names to ranges; parsers use
                // it to find columns instead of relying on fixed positions.
                var metadata = MetadataSheet.GetMetadata(workbook, "Служебный");
                // Sheet names are collected once, so a missing sheet can be detected and logged
                // before a parser is asked to read it.
                var sheetNames = workbook.Sheets.Cast<Microsoft.Office.Interop.Excel.Worksheet>().Select(item => item.Name).ToList();
                Action<ExcelFunctionalSchemeSheetParser, string> readExcelSheetAction = (parser, sheetName) =>
                {
                    // When a sheet is absent, Read is never called, so that parser's result
                    // properties keep their initial null; the merge code below checks for null on
                    // several of them.
                    if (!sheetNames.Contains(sheetName))
                    {
                        log.Error(sheetName, "В книге не найден лист.");
                        return;
                    }
                    // The config must be assigned before Read, because the discrete inputs and
                    // indication block parsers read czgConfig2 while parsing.
                    parser.czgConfig2 = czgConfig;
                    parser.Read(workbook.GetSheet(sheetName), metadata);
                };


                var discreteInputsParser = new DiscreteInputsExcelSheetParser_v6(log);
                readExcelSheetAction(discreteInputsParser, "Защиты по объектам");

                var cassetteStructureParser = new CassetteStructureExcelSheetParser_v6();
                readExcelSheetAction(cassetteStructureParser, "Состав кассет");

                var indicationBlockParser = new IndicationBlockExcelSheetParser_v6();
                readExcelSheetAction(indicationBlockParser, "Табл. сигнал.");

                var matrixParser = new MatrixSheetParser_v6();
                readExcelSheetAction(matrixParser, "Матрица");

                var relayBlocksParser = new RelayBlocksSheetParser_v6();
                readExcelSheetAction(relayBlocksParser, "Блок реле");

                var analogInputsParser = new AnalogInputsSheetParser_v6();
                readExcelSheetAction(analogInputsParser, "Табл.анал.сигналов");

                var analogBlocksParser = new AnalogBlocksSheetParser_v6();
                readExcelSheetAction(analogBlocksParser, "Блок анал.сигналов");

                var terminalsParser = new TerminalsSheetParser();
                readExcelSheetAction(terminalsParser, "Исходник для клеммника");


                // This is a working copy of the blocks from the relay block sheet; matched blocks
                // are removed from it during the merge below.
                var relayBlocksFromBlockScheme = new List<BlockData>();
                if (relayBlocksParser.RelayBlocks != null)
                {
                    relayBlocksFromBlockScheme.AddRange(relayBlocksParser.RelayBlocks);
                }

                var relayBlocksFromCassetteScheme = new List<BlockData>();
                if (cassetteStructureParser.Blocks != null)
                {
                    relayBlocksFromCassetteScheme.AddRange(cassetteStructureParser.Blocks);
                }

                // For each cassette entry, a relay block with the same name (ordinal comparison)
                // takes its place in the cassette list and gets the cassette name and index. The
                // matched block is removed from the pool. For example, if two cassette entries
                // share one name, the first takes the relay block and the second keeps its own
                // cassette-sheet block. Unmatched entries stay as the blocks read from the
                // cassette sheet.
                foreach (var blockIndex in Enumerable.Range(0, relayBlocksFromCassetteScheme.Count))
                {
                    var blockInCassette = relayBlocksFromCassetteScheme[blockIndex];
                    var sourceBlock = relayBlocksFromBlockScheme
                        .FirstOrDefault(item => string.CompareOrdinal(item.Name, blockInCassette.Name) == 0);
                    if (sourceBlock == null) continue;
                    relayBlocksFromCassetteScheme[blockIndex] = sourceBlock;
                    sourceBlock.Name = blockInCassette.Name;
                    sourceBlock.CassetteIndex = blockInCassette.CassetteIndex;
                    relayBlocksFromBlockScheme.Remove(sourceBlock);

                }

                // The indication block is appended only when no block with the same library name
                // is in the list. The first block with that library name then gets the library
                // name as its display name if its own name is empty.
                var indicationBlock = indicationBlockParser.IndicationBlock;
                if (indicationBlock != null)
                {
                    var libBlockName = indicationBlock.LibBlockName;
                    if (!relayBlocksFromCassetteScheme.Exists(block => block.LibBlockName == libBlockName))
                        relayBlocksFromCassetteScheme.Add(indicationBlock);
                    var blockData = relayBlocksFromCassetteScheme.First(block => block.LibBlockName == libBlockName);
                    if (string.IsNullOrEmpty(blockData.Name)) blockData.Name = indicationBlock.LibBlockName;
                }


                // Analog block outputs carry 1-based analog input numbers. For example, number 3
                // goes to index 2. Numbers outside 1..Count are skipped without a log entry.
                var analogInputs = analogInputsParser.AnalogInputs ?? new List<ChainData>().ToArray();
                if (analogBlocksParser.SensorOutputs != null)
                {
                    foreach (var output in analogBlocksParser.SensorOutputs)
                    {
                        var analogInputIndex = output.AnalogInputNumber - 1;
                        if (analogInputIndex < 0 || analogInputIndex >= analogInputs.Count) continue;
                        analogInputs[analogInputIndex].SensorOutput = output;
                    }
                }

                // Intersect keeps only the relay-sheet blocks that are also in the merged cassette
                // list. Since matched blocks were placed into that list as the same objects, these
                // are the relay blocks the cassette sheet refers to.
                var relayBlocks = new List<BlockData>();
                if (relayBlocksParser.RelayBlocks != null)
                {
                    relayBlocks.AddRange(relayBlocksParser.RelayBlocks.Intersect(relayBlocksFromCassetteScheme));
                }

                // The indication block and matrix are passed as the parsers produced them, so
                // either can be null if its sheet was missing.
                var data = new FunctionalSchemeV6Data
                {
                    IndicationBlock = indicationBlockParser.IndicationBlock,
                    Matrix = matrixParser.Matrix,
                };
                data.SetBlocks(relayBlocksFromCassetteScheme);
                data.SetShkafInputSignals(discreteInputsParser.DiscreteInputs);
                data.SetProtects(discreteInputsParser.Protects);
                data.SetRelayBlocks(relayBlocks);
                data.SetAnalogInputs(analogInputs);
                data.SetSensorOutputs(analogBlocksParser.SensorOutputs);
                data.SetCabinetAnalogInputs(terminalsParser.CabinetAnalogInputs);
                data.SetCabinetDigitalOutputs(terminalsParser.CabinetDigitalOutputs);

                return data;
            }
            finally
            {
                excelApplication.Quit();

                // Messages are replaced in the finally block, so after a failed read GetMessages
                // still shows that read's log and not the previous one.
                _messages.Clear();
                _messages.AddRange(log.Messages);
            }
        }

        /// <summary>
        /// This list is filled only by ReadFromFile; it holds the messages of the most recent read.
        /// </summary>
        private readonly List<WorkerMessage> _messages = new List<WorkerMessage>();

        /// <summary>
        /// Возвращает список сообщений, которые были сформированы в процессе работы.
        /// Список обновляется каждый раз, когда производится чтение из файла. Чтение очищает список старых сообщений.
        /// </summary>
        /// <returns>Сообщения, сформированные в процессе работы.</returns>
        public IEnumerable<WorkerMessage> GetMessages()
        {
            // AsReadOnly returns a wrapper over the same list, so a result taken earlier will show
            // the messages of a later read.
            return _messages.AsReadOnly();
        }
    }

    #region Sheet parsers

    /// <summary>
    /// Adds the sheet name to each message through the base class format methods, so every entry
    /// shows which sheet it came from.
    /// </summary>
    class SheetParserLog : WorkerLog
    {
        public void Error(string sheetName, string text)
        {
            ErrorFormat("Лист '{0}': {1}.", sheetName, text);
        }

        public void Info(string sheetName, string text)
        {
            InfoFormat("Лист '{0}': {1}.", sheetName, text);
        }
    }

    /// <summary>
    /// Base for all sheet parsers. The caller sets czgConfig2 and then calls Read once per
    /// worksheet. Logging is optional; parsers created without a log drop their LogError and
    /// LogInfo calls.
    /// </summary>
    abstract class ExcelFunctionalSchemeSheetParser
    {
        protected ExcelFunctionalSchemeSheetParser() : this(null)
        {
        }

        protected ExcelFunctionalSchemeSheetParser(SheetParserLog log)
        {
            _log = log;
        }

        private SheetParserLog _log;

        /// <summary>
        /// Messages are dropped when no log was given, so derived parsers can call this without
        /// checking for null.
        /// </summary>
        protected void LogError(Microsoft.Office.Interop.Excel._Worksheet worksheet, string text)
        {
            if (_log != null) _log.Error(worksheet.Name, text);
        }

        protected void LogErrorFormat(Microsoft.Office.Interop.Excel._Worksheet worksheet, string format,
            params object[] args)
        {
            // The current culture is used to format the message arguments, such as numbers, in the
            // text.
            LogError(worksheet, string.Format(CultureInfo.CurrentCulture, format, args));
        }

        protected void LogInfo(Microsoft.Office.Interop.Excel._Worksheet worksheet, string text)
        {
            if (_log != null) _log.Info(worksheet.Name, text);
        }
        
        public abstract void Read(Microsoft.Office.Interop.Excel._Worksheet worksheet, MetadataTable metadata);
        
        /// <summary>
        /// This field is public and set from outside before Read; parsers that use it expect it to
        /// be assigned at that point.
        /// </summary>
        public CzgConfig2 czgConfig2;
    }

    /// <summary>
    /// Парсер для считывания данных дискретных входов из страницы "Защиты по объектам" Excel-файла функциональной схемы.
    /// </summary>
    class DiscreteInputsExcelSheetParser_v6 : ExcelFunctionalSchemeSheetParser
    {
        /// <summary>
        /// Список сигналов.
        /// </summary>
        public IList<ShkafInputSignal> DiscreteInputs { get; private set; }

        /// <summary>
        /// Список защит, считанных из файла.
        /// </summary>
        public IList<ProtectData> Protects { get; private set; }

        #region Column names

        /// <summary>
        /// Every constant here is a required metadata name: GetRequiredMetadataNames finds them by
        /// reflection, so adding a constant makes its column required on this sheet.
        /// </summary>
        private static class ColumnNames
        {
            public const string InputAddress = "Адрес";
            public const string LzgProtectNumber = "ID защиты";
            public const string LzgProtectOutputNumber = "ID сигнала защиты";
            public const string InputNumber = "Вход";
            public const string Registration = "Регистратор";
            public const string Oscillography = "Осциллограф";
            public const string OscillographyStarting = "Пуск осциллографа";
            public const string Asu = "АСУ";
            public const string ProtectName = "Защита";
            public const string ProtectSignalName = "Сигнал защиты";
            public const string WarningSignalizationName = "Предупредительная сигнализация";
            public const string ExternalSignalizationName = "Аварийная сигнализация";
        }

        #endregion

        public DiscreteInputsExcelSheetParser_v6(SheetParserLog log) : base(log)
        {
        }

        /// <summary>
        /// Goes through each used row of the sheet and turns each row with a numeric input number
        /// into a ShkafInputSignal. Rows with protect-type signals are grouped into ProtectData
        /// entries. Rows without a numeric input number are treated as headers and skipped.
        /// </summary>
        public override void Read(Microsoft.Office.Interop.Excel._Worksheet worksheet, MetadataTable metadata)
        {
            DiscreteInputs = new List<ShkafInputSignal>();

            // Each column is looked up as the metadata range registered for this sheet under that
            // name, so the sheet layout can change without changing code.
            var columns = GetRequiredMetadataNames()
                .ToDictionary(item => item, item => worksheet.GetRange(metadata.GetSheetRange(worksheet.Name, item)));

            var fsAddressColumn = columns[ColumnNames.InputAddress];
            var lzgProtectNumberColumn = columns[ColumnNames.LzgProtectNumber];
            var lzgProtectOutputNumberColumn = columns[ColumnNames.LzgProtectOutputNumber];
            var inputNumberColumn = columns[ColumnNames.InputNumber];
            var registrationColumn = columns[ColumnNames.Registration];
            var oscillographyColumn = columns[ColumnNames.Oscillography];
            var oscillographyStartingColumn = columns[ColumnNames.OscillographyStarting];
            var asuColumn = columns[ColumnNames.Asu];
            var protectNameColumn = columns[ColumnNames.ProtectName];
            var protectSignalNameColumn = columns[ColumnNames.ProtectSignalName];
            // The signal type markers are read from the column four to the right of the ASU
            // column, using cells relative to this row-1 cell.
            var signalTypeColumn = worksheet.GetCell(asuColumn.Column + 4, 1);
            var warningSignalizationColumn = columns[ColumnNames.WarningSignalizationName];
            var externalSignalizationColumn = columns[ColumnNames.ExternalSignalizationName];

            Protects = new List<ProtectData>();
            ProtectData protectData = null;
            var signalType = ShkafInputSignalType.Service;

            var lastProtectName = String.Empty;
            var lastGroupName = String.Empty;

            var protectCountLimit =
                czgConfig2.CzgVersion >= (CZGVersion)"4.5.1.1"
                    ? More7111ServiceSignalCount
                    : Less7111ServiceSignalCount;

            
            foreach (var rowNumber in Enumerable.Range(1, worksheet.UsedRange.Rows.Count))
            {
                // The switch happens when the count of added signals reaches the limit exactly and
                // the type is still Service. For example, with a limit of 24, the 25th numeric row
                // gets Protect unless its marker cell sets another type.
                if (signalType == ShkafInputSignalType.Service && DiscreteInputs.Count == protectCountLimit)
                {
                    signalType = ShkafInputSignalType.Protect;
                }
                

                // A marker in the type column changes the type for this row and every following
                // row until the next marker. Unknown or empty markers keep the current type.
                switch (signalTypeColumn.GetCell(1, rowNumber).GetTrimmedText())
                {
                    case "П":
                        signalType = ShkafInputSignalType.ReceptCircuit;
                        break;
                    case "Л":
                        signalType = ShkafInputSignalType.Logical;
                        break;
                    case "Э":
                        signalType = ShkafInputSignalType.Eck;
                        break;
                    case "ИО":
                        signalType = ShkafInputSignalType.MeasuringOrgans;
                        break;
                }

                var inputNumber = inputNumberColumn.GetCell(1, rowNumber).GetTrimmedText();
                // A non-numeric input cell marks a header row. The text after its last comma (for
                // example "X, Group" gives "Group") is stored in lastProtectName and the row is
                // skipped.
                if (!StringRepresentNumber(inputNumber))
                {
                    var aq = Regex.Match(inputNumber, @",(?<protectGroupName>[^,]+)$");
                    lastProtectName = aq.Success ? aq.Groups["protectGroupName"].Value.Trim() : String.Empty;

                    continue;
                }

                ProtectData owningProtect = null;
                // Only protect and measuring organ signals are attached to a ProtectData; other
                // types keep a null owning protect.
                if (signalType.In(ShkafInputSignalType.Protect, ShkafInputSignalType.MeasuringOrgans))
                {
                    // The group name comes from sheet column 16 and carries down: if it is empty,
                    // the previous row's value is used, and if that is empty too, the last
                    // remembered group name is used.
                    var protectGroupName = worksheet.GetCell(16, rowNumber).GetTrimmedText();
                    if(protectGroupName.Equals(String.Empty))
                    {
                        if(worksheet.GetCell(16, rowNumber-1).GetTrimmedText().Equals(String.Empty))
                            protectGroupName = lastGroupName;
                        else
                        {
                            protectGroupName = worksheet.GetCell(16, rowNumber-1).GetTrimmedText();
                            lastGroupName = protectGroupName;
                        }
                    }
                    else
                    {
                        lastGroupName = protectGroupName;
                        
                    }
                    // The library protect number is read from the top-left cell of the merge area,
                    // because one protect spans several merged rows. It is 1-based in the sheet,
                    // so 1 becomes index 0. An empty cell converts to 0 and gives -1.
                    var lzgProtectIndex =
                        Convert.ToInt32(lzgProtectNumberColumn.GetCell(1, rowNumber).MergeArea.GetCell(1, 1).Value2) - 1;
                    var destProtectName =
                        protectNameColumn.GetCell(1, rowNumber).MergeArea.GetCell(1, 1).GetTrimmedText();

                    // A row joins the current protect when its protect name matches the current
                    // one exactly or is empty. Otherwise a new protect is started, but only if it
                    // has a valid library number.
                    if (protectData != null &&
                        (string.CompareOrdinal(protectData.ClientName, destProtectName) == 0 ||
                         string.IsNullOrEmpty(destProtectName))
                        )
                    {
                        owningProtect = protectData;
                    }
                    else if (lzgProtectIndex >= 0)
                    {
                        Protects.Add(
                            owningProtect =
                            protectData =
                            new ProtectData
                            {
                                LzgProtectIndex = lzgProtectIndex,
                                ClientName = destProtectName,
                                ProtectGroupName = protectGroupName
                            });
                    }
                    else
                    {
                        // Without a library number, no protect is created and the signal is added
                        // with a null protect, so it is named from the protect name column below.
                        LogErrorFormat(worksheet, "Для защиты {0} не указан номер библиотечной защиты", destProtectName);
                    }
                }

                int lzgProtectOutputNumber;
                // The output number is parsed from the cell formula text; a formula or any
                // non-integer text gives -1.
                if (!Int32.TryParse(lzgProtectOutputNumberColumn.GetCell(1, rowNumber).Formula.ToString(), out lzgProtectOutputNumber))
                    lzgProtectOutputNumber = -1;

                var inputSignal = new ShkafInputSignal
                {
                    FSAddress = fsAddressColumn.GetCell(1, rowNumber).GetTrimmedText(),
                    Registration = registrationColumn.GetCell(1, rowNumber).GetTrimmedText() == "+",
                    Oscillography = oscillographyColumn.GetCell(1, rowNumber).GetTrimmedText() == "+",
                    OscillographyStarting = oscillographyStartingColumn.GetCell(1, rowNumber).GetTrimmedText() == "+",
                    Protect = owningProtect,
                    SignalType = signalType,
                    LzgProtectOutputNumber = lzgProtectOutputNumber,
                    WarningSignalization = warningSignalizationColumn.GetCell(1, rowNumber).GetTrimmedText() == "+",
                    ExternalSignalization = externalSignalizationColumn.GetCell(1, rowNumber).GetTrimmedText() == "+",
                };

                // An ASU mark of "+" or "п" only transfers the signal. "а" transfers and also
                // fixes it, and is accepted in both its Cyrillic and Latin spelling.
                switch (asuColumn.GetCell(1, rowNumber).GetTrimmedText())
                {
                    case "+":
                    case "п":
                        inputSignal.TransferingToAsu = true;
                        break;
                    case "а":
                    case "a":
                        inputSignal.TransferingToAsu = true;
                        inputSignal.FixingInAsu = true;
                        break;
                }

                // Signals with a protect are named "<protect name> <protect signal name>", with
                // the signal name read from the top-left cell of its merged area. Other signals
                // take their name directly from the protect name column.
                if (inputSignal.Protect != null)
                {
                    inputSignal.ProtectSignalName =
                        protectSignalNameColumn.GetCell(1, rowNumber).MergeArea.GetCell(1, 1).GetTrimmedText();
                    inputSignal.ProtectName = inputSignal.Protect.ClientName;
                    inputSignal.Name = string.Format(CultureInfo.CurrentCulture, "{0} {1}", inputSignal.Protect.ClientName,
                        inputSignal.ProtectSignalName);
                }
                else
                {
                    inputSignal.ProtectSignalName = String.Empty;
                    inputSignal.ProtectName = string.Empty;
                    inputSignal.Name =
                        protectNameColumn.GetCell(1, rowNumber).MergeArea.GetCell(1, 1).GetTrimmedText();
                }

                DiscreteInputs.Add(inputSignal);
            }
        }
        /// <summary>
        /// These counts are the service signal limits chosen by config version in Read.
        /// </summary>
        private const int More7111ServiceSignalCount = 32;
        private const int Less7111ServiceSignalCount = 24;
               

        private static bool StringRepresentNumber(string str)
        {
            // Only a string made entirely of digits counts as a number, so an empty cell or text
            // with spaces or signs is treated as a header.
            return Regex.IsMatch(str, @"^\d+$");
        }

        private static IEnumerable<string> GetRequiredMetadataNames()
        {
          
            return GetConstantsOf(typeof(ColumnNames)).Select(item => (string)item.GetValue(null));
        }

        private static IEnumerable<System.Reflection.FieldInfo> GetConstantsOf(Type type)
        {
            // IsLiteral together with not IsInitOnly selects const fields only, which are the
            // ColumnNames entries.
            return type.GetFields(System.Reflection.BindingFlags.Public |
                                  System.Reflection.BindingFlags.Static |
                                  System.Reflection.BindingFlags.FlattenHierarchy)
                                  .Where(item => item.IsLiteral && !item.IsInitOnly);
        }
    }   
           

    /// <summary>
    /// Reads the cassette list from fixed columns starting at row 3. Each row with a non-empty
    /// cassette cell becomes a block named "&lt;cassette&gt;-&lt;block name&gt;". Empty rows are
    /// skipped and do not end the scan.
    /// </summary>
    class CassetteStructureExcelSheetParser_v6 : ExcelFunctionalSchemeSheetParser
    {
        private const int CassetteColumn = 1;
        private const int BlockNameColumn = 2;
        private const int LibBlockNameColumn = 4;
        private const int StartRow = 3;

        public IList<BlockData> Blocks { get; private set; }

        public override void Read(Microsoft.Office.Interop.Excel._Worksheet worksheet, MetadataTable metadata)
        {
            Blocks = new List<BlockData>();

            var maxRow = worksheet.UsedRange.Rows.Count;
            var row = StartRow;

            while (row <= maxRow)
            {
                var cassetteText = worksheet.GetCell(CassetteColumn, row).GetTrimmedText();
                if (cassetteText.IsEmpty())
                {
                    ++row;
                    continue;
                }

                var block = new BlockData()
                {
                    Name = string.Format(CultureInfo.InvariantCulture, "{0}-{1}",
                                                        cassetteText,
                                                        worksheet.GetCell(BlockNameColumn, row).GetTrimmedText()),
                    LibBlockName = worksheet.GetCell(LibBlockNameColumn, row).GetTrimmedText(),
                };

                var cassetteIndex = 0;
                // The cassette index comes from the trailing digits of the cassette text, 1-based
                // in the sheet. For example, "X3" gives 2. Text without trailing digits gives
                // index 0.
                var cassetteMatch = Regex.Match(cassetteText, @"(\d+)$");
                if (cassetteMatch.Success)
                {
                    cassetteIndex = int.Parse(cassetteMatch.Groups[1].Value, CultureInfo.InvariantCulture) - 1;
                }
                block.CassetteIndex = cassetteIndex;
                Blocks.Add(block);

                ++row;
            }
        }
    }

    /// <summary>
    /// Reads the indication block whose library name is the last whitespace-separated word of the
    /// caption in cell (1,1). The circuits are read only when the config has an indication block
    /// with that name; otherwise the block is returned without changes to its circuits.
    /// </summary>
    class IndicationBlockExcelSheetParser_v6 : ExcelFunctionalSchemeSheetParser
    {
        public BlockData IndicationBlock { get; private set; }

        public override void Read(Microsoft.Office.Interop.Excel._Worksheet worksheet, MetadataTable metadata)
        {
            var caption = worksheet.GetCell(1, 1).GetTrimmedText();
            // The pattern needs whitespace before the last word, so a single-word caption does not
            // match and no block is created.
            var match = System.Text.RegularExpressions.Regex.Match(caption, @"\s(\S+)$");
            if (!match.Success)
                return;

            IndicationBlock = new BlockData() { LibBlockName = match.Groups[1].Value, Name = match.Groups[1].Value };

            var lzgIndicationBlock = czgConfig2.LZGConfig.IndicationBlocks
                .FirstOrDefault(block => block.Name == match.Groups[1].Value);
            if (lzgIndicationBlock == null)
                return;

            IndicationBlock.Circuits.Clear();

            var circuitFsAddressColumnIndex = 1;
            var shkafColumnIndex = 0;
            // The sheet is laid out in groups of 8 columns, one per cabinet column of the
            // configured block. Within a group, offset 0 holds the FS address, +1 the device name
            // in row 2, +2 the fixing mark, +3 the LED color, and +4 and +5 the text.
            while (circuitFsAddressColumnIndex <= worksheet.UsedRange.Columns.Count)
            {
                var row = 2;
                var deviceName = worksheet.GetCell(circuitFsAddressColumnIndex + 1, row).GetTrimmedText();
                ++row;
                // An empty device name, or more column groups than the config describes, ends the
                // read; the circuits gathered up to then are kept.
                if (string.IsNullOrEmpty(deviceName)) return;

                int rowOfffset = 0;
                if (shkafColumnIndex >= lzgIndicationBlock.Columns.Count) return;
                // Rows 3 to LedsCount + 2 are read, one circuit per LED. For example, 32 LEDs give
                // rows 3 to 34, or rows 3 to 35 when a row is skipped below.
                while (row <= lzgIndicationBlock.Columns[shkafColumnIndex].LedsCount + 2 + rowOfffset)
                {
                    //Если колонки 18 и 19 пустые и у шкафа 32 диода =>возможно пропущен цепь под 18 колонк
                    if (row == 19 && lzgIndicationBlock.Columns[shkafColumnIndex].LedsCount == 32)
                    {
                        // When both the color and text cells of row 19 are empty, that row is
                        // skipped. The offset extends the loop bound by one, so the number of
                        // circuits read still equals the LED count.
                        if(worksheet.GetCell(circuitFsAddressColumnIndex + 4, row).GetTrimmedText() == string.Empty && 
                            worksheet.GetCell(circuitFsAddressColumnIndex + 3, row).GetTrimmedText() == string.Empty)
                        {
                            row++;
                            rowOfffset = 1;
                        }
                    }

                    // The first text part is read from the top-left cell of its merged area, so
                    // merged labels repeat on every covered row. Trim removes the separator when
                    // one of the parts is empty.
                    var text =
                        (
                            worksheet.GetCell(circuitFsAddressColumnIndex + 4, row).MergeArea.GetCell(1, 1).GetTrimmedText() + " " +
                            worksheet.GetCell(circuitFsAddressColumnIndex + 5, row).GetTrimmedText()
                        ).Trim();
                    var ledColor = LedColor.None;
                    // "RL" gives red and "GL" gives green; any other value leaves the color as
                    // None.
                    switch (worksheet.GetCell(circuitFsAddressColumnIndex + 3, row).GetTrimmedText())
                    {
                        case "RL":
                            ledColor = LedColor.Red;
                            break;
                        case "GL":
                            ledColor = LedColor.Green;
                            break;
                    }
                    var signalFixing = string.CompareOrdinal(worksheet.GetCell(circuitFsAddressColumnIndex + 2, row).GetTrimmedText(), "S") == 0;
                    var circuit = new BlockCircuitData(text)
                    {
                        FSAddress = worksheet.GetCell(circuitFsAddressColumnIndex, row).GetTrimmedText(),
                        LedColor = ledColor,
                        SignalFixing = signalFixing
                    };
                    IndicationBlock.Circuits.Add(circuit);

                    ++row;
                }

                // Moves to the next 8-column group and the next configured cabinet column
                // together, keeping the two in step.
                circuitFsAddressColumnIndex += 8;
                ++shkafColumnIndex;
            }
        }
    }

    #region matrix parser
    /// <summary>
    /// Парсер для считывания данных матрицы выходных сигналов из страницы «Матрица» Excel-файла функциональной схемы.
    /// </summary>
    class MatrixSheetParser_v6 : ExcelFunctionalSchemeSheetParser
    {
        private const int DataStartRow = 5;
        private const int ImosAddressColumn = 1;
        private const int OffCircuitShortNamesRow = 3;
        private const int OffCircuitNamesRow = 4;

        /// <summary>
        /// Матрица связей выходов с ИО.
        /// </summary>
        public OffMatrixData Matrix { get; private set; }

        /// <summary>
        /// Начальная колонка для матрицы
        /// </summary>
        private int DataStartColumn = 4;  

        /// <summary>
        /// Reads output circuits from the header rows, left to right from the data start column. It
        /// then reads one row of flags per FS address from row 5 onward. A non-empty cell marks a
        /// link between that address and that circuit.
        /// </summary>
        public override void Read(Microsoft.Office.Interop.Excel._Worksheet worksheet, MetadataTable metadata)
        {
            Matrix = new OffMatrixData();

            // The start column comes from the optional metadata entry for this sheet; a missing or
            // non-integer value falls back to column 4.
            var dataStartColumnString = metadata.GetSheetRangeOptional("Матрица", "Данные");
            bool bIsNum = Int32.TryParse(dataStartColumnString, out DataStartColumn);
            if(!bIsNum)
                DataStartColumn = 4;

            var columnIndex = DataStartColumn;
            var circuitColumns = new List<int>();
            while (columnIndex <= worksheet.UsedRange.Columns.Count)
            {
                var column = worksheet.GetColumns(columnIndex, 1);
                // Hidden columns and columns with an empty short name are not added as circuits.
                // The sheet column of each added circuit is remembered, so matrix cells are read
                // from the same column as the circuit they belong to.
                if (!(bool)column.Hidden &&
                    !string.IsNullOrEmpty(worksheet.GetCell(columnIndex, OffCircuitShortNamesRow).GetTrimmedText()))
                {
                    Matrix.OutputCircuits.Add(
                        new OffMatrixOutputCircuitData(
                            worksheet.GetCell(columnIndex, OffCircuitShortNamesRow).GetTrimmedText(),
                            worksheet.GetCell(columnIndex, OffCircuitNamesRow).GetTrimmedText()));
                    circuitColumns.Add(columnIndex);
                }
                ++columnIndex;
            }

            // Rows are read until the first empty FS address cell in column 1, so the matrix ends
            // at the first blank row.
            var rowIndex = DataStartRow;
            var matrixRowIndex = 0;
            while (true)
            {
                var fsAddress = worksheet.GetCell(ImosAddressColumn, rowIndex).GetTrimmedText();
                if (string.IsNullOrEmpty(fsAddress)) return;

                Matrix.UsedImosFsAddresses.Add(fsAddress);
                // Matrix column indexes follow OutputCircuits, while sheet columns come from
                // circuitColumns. The two differ wherever hidden or unnamed columns were skipped.
                foreach (var circuitIndex in Enumerable.Range(0, Matrix.OutputCircuits.Count))
                {
                    Matrix[matrixRowIndex, circuitIndex] =
                        !string.IsNullOrEmpty(
                            worksheet.GetCell(circuitColumns[circuitIndex], rowIndex).GetTrimmedText());
                }

                ++matrixRowIndex;
                ++rowIndex;
            }
        }
    }
    #endregion
    #endregion
}
