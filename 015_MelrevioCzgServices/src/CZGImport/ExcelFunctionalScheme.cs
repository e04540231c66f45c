/*
 * Reads a functional-scheme Excel workbook through Office Interop and exposes its contents as
 * lists and objects behind IFunctionalSchemeData. The constructor opens the file in a hidden Excel
 * instance and gives up early, leaving every collection empty, when the metadata sheet is missing.
 * Otherwise it runs one loader per named worksheet and skips any sheet that is absent. The
 * metadata loader is paired first because every later loader looks up cell ranges by sheet name
 * and key in _metadata. All loaders fill the shared private fields, which the interface properties
 * then return as they are.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Syrotec.AltFXtension;
using Melrevio.CzgServices.Properties;
using Melrevio.CzgServices.Reports;
using Melrevio.CzgServices.Utils;
using Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.CZGImport
{
	public class ExcelFunctionalScheme : IFunctionalSchemeData
	{
		#region Constants
		/// <summary>
		/// Delta letters in chain names are replaced with a fixed text when chain names are built;
		/// the uppercase and lowercase forms are both handled.
		/// </summary>
		private static readonly string UppercaseDeltaChar = 'Δ'.ToString();
		private static readonly string LowercaseDeltaChar = 'δ'.ToString();

		private const string WShtName_ShkafInputSignals = "Защиты по объектам";
		private const string	WShtName_Metadata = "Служебный";
		private const string WShtName_OffMatrix = "Матрица";
		private const string WShtName_ADC = "АЦП";
		private const string WShtName_Ustavka = "Уставки";
		private const string WShtName_SignalBlocks = "Блок сигн";
		private const string WShtName_RelayBlocks = "Блок реле";
		private const string WShtName_ReceptCircuits = "Прием цепи";
		private const string WShtName_Terminals = "Исходник для клеммника";

		/// <summary>
		/// Header rows of the matrix sheet: row 2 holds the output circuit suffix, row 3 its
		/// prefix, row 4 its title, and board rows begin at row 5.
		/// </summary>
		private const int RowIndex_MatrixTableDataStart = 5;
		private const int RowIndex_MatrixOuputCircuitSelecting = 1;
		private const int RowIndex_MatrixOuputCircuitSuffix = 2;
		private const int RowIndex_MatrixOuputCircuitPrefix = 3;
		private const int RowIndex_MatrixOuputCircuitTitle = 4;

		/// <summary>
		/// On the matrix sheet, column 1 must be non-empty for a row to count, and column 2 holds
		/// the 1-based board number; output circuit columns begin at column 5.
		/// </summary>
		private const int ColIndex_MatirxInputPrifix = 1;
		private const int ColIndex_MatirxInputNumber = 2;
		private const int ColIndex_MatrixTableDataStart = 5;

		/// <summary>
		/// Column offsets inside each chain range on the ADC sheet, relative to the range taken
		/// from metadata.
		/// </summary>
		private const int ColIndex_ChainNominal = 1;
		private const int ColIndex_ChainName = 2;
		private const int ColIndex_ChainPhase = 4;
		private const int ColIndex_ChainADCChannels = 5;
		private const int ColIndex_AnalogInputNumber = 6;
		private const int ColIndex_ChainOscillography = 7;

		/// <summary>
		/// The DT table on the settings sheet starts at the top-left cell and is read in pairs of
		/// rows.
		/// </summary>
		private const int ColIndex_DTTable = 1;
		private const int RowIndex_DTTable = 1;
		#endregion

		/// <summary>
		/// Each collection is filled by one loader and is handed out as the same instance by the
		/// matching property, so it stays empty when its sheet is absent.
		/// </summary>
		private readonly IList<ShkafInputSignal> _shkafInputSignalList = new List<ShkafInputSignal>();
		private readonly OffMatrixData _offMatrixData = new OffMatrixData();
		private readonly IList<BlockData> _blockList = new List<BlockData>();
		private readonly List<ChainData> _adc1RealChainList = new List<ChainData>();
		private readonly List<ChainData> _adc2RealChainList = new List<ChainData>();
		private readonly List<ChainData> _calculatedChainList = new List<ChainData>();
		private readonly List<DTData> _dtList = new List<DTData>();
		private readonly ClientData _clientData = new ClientData();
		private readonly List<AnalogInputData> _analogInputList = new List<AnalogInputData>();
		private readonly List<ShkafDigitalOutputData> _shkafDigitalOutputList = new List<ShkafDigitalOutputData>();

		/// <summary>
		/// Not readonly because LoadMetadata replaces the empty initial table with the one parsed
		/// from the metadata sheet.
		/// </summary>
		private MetadataTable _metadata = new MetadataTable();

		/// <summary>
		/// The whole workbook is read here, so the object is fully loaded or the constructor has
		/// thrown.
		/// </summary>
		public ExcelFunctionalScheme(string documentFilePath)
		{
			Open(documentFilePath);
		}

		/// <summary>
		/// Throws for a null or missing path before Excel is started; the finally block quits Excel
		/// even on an early return or a loader exception.
		/// </summary>
		private void Open(string fileName)
		{
			if (fileName == null) throw new ArgumentNullException("fileName");
			if (!File.Exists(fileName)) throw new FileNotFoundException(string.Format(Melrevio.CzgServices.Properties.Resources.Melrevio_Main_FileNotFound, fileName));

            var app = new ApplicationClass();
            try
            {
                // Turning off link prompts and alerts keeps the hidden Excel instance from
                // blocking on a dialog while the workbook opens.
                app.AskToUpdateLinks = false;
                app.DisplayAlerts = false;
                var workbook = app.Workbooks.Open(Path.GetFullPath(fileName), true, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                // Without the metadata sheet no range can be located, so nothing is loaded.
                if (ExcelHelper.GetWorksheetByName(workbook, WShtName_Metadata) == null)
                    return;

                // Order matters: metadata must come before every loader that calls _metadata,
                // which relies on the pairs being visited in the order listed.
                EnumerableExtension.Each(
                    PairCollection.From<string, Action<Worksheet>>(
                        e =>
                        {
                            e.Pair(WShtName_Metadata, LoadMetadata);
                            // The same sheet name appears twice so both the client header fields
                            // and the input signal rows are read from it.
                            e.Pair(WShtName_ShkafInputSignals, LoadClientData);
                            e.Pair(WShtName_ShkafInputSignals, LoadShkafInputSignals);
                            e.Pair(WShtName_OffMatrix, LoadOffMatrixData);
                            e.Pair(WShtName_ADC, LoadChainListData);
                            e.Pair(WShtName_Ustavka, LoadDTListData);
                            e.Pair(WShtName_SignalBlocks, LoadSignalBlockListData);
                            e.Pair(WShtName_RelayBlocks, LoadRelayBlockListData);
                            e.Pair(WShtName_ReceptCircuits, LoadReceptBlockListData);
                            e.Pair(WShtName_Terminals, LoadTerminalsData);
                        }),
                    item =>
                    {
                        // A sheet that is not in the workbook is skipped silently, and its
                        // collection stays empty.
                        var worksheet = ExcelHelper.GetWorksheetByName(workbook, item.Value1);
                        if (worksheet != null)
                            item.Value2(worksheet);
                    });
            }
            finally
            {
                app.Quit();
            }
		}

		private void LoadMetadata(Worksheet worksheet)
		{
			var metadataSheet = new MetadataSheet(worksheet);
			_metadata = metadataSheet.Metadata;
		}

		/// <summary>
		/// Walks every used row of the cabinet input sheet. Rows whose input column is exactly "I"
		/// become signals, and any other row acts as a group header that sets or clears the
		/// protection name for the signals below it.
		/// </summary>
		private void LoadShkafInputSignals(Worksheet shkafInputSignalsSheet)
		{
			var worksheetName = shkafInputSignalsSheet.Name;
			var rngAddress = ExcelHelper.GetRange(shkafInputSignalsSheet, _metadata.GetSheetRange(worksheetName, "Адрес"));
			var rngInput = ExcelHelper.GetRange(shkafInputSignalsSheet, _metadata.GetSheetRange(worksheetName, "Вход"));

            // The ANSI code column is optional; when metadata has no range for it, protection
            // signals get an empty code.
            var ansiCodeAddress = _metadata.GetSheetRangeOptional(worksheetName, "Код ANSI");
            var rngAnsiCode = ansiCodeAddress != null
                ? ExcelHelper.GetRange(shkafInputSignalsSheet, ansiCodeAddress)
                : null;

			var rngSignal = shkafInputSignalsSheet.get_Range(_metadata.GetSheetRange(worksheetName, "Сигнал"), Type.Missing);
			var rngRegisterer = ExcelHelper.GetRange(shkafInputSignalsSheet, _metadata.GetSheetRange(worksheetName, "Регистратор"));
			var rngOscillograph = ExcelHelper.GetRange(shkafInputSignalsSheet, _metadata.GetSheetRange(worksheetName, "Осциллограф"));
			var rngOscillographStarter = ExcelHelper.GetRange(shkafInputSignalsSheet, _metadata.GetSheetRange(worksheetName, "Пуск осциллографа"));
			var rngAsu_All = ExcelHelper.GetRange(shkafInputSignalsSheet, _metadata.GetSheetRange(worksheetName, "АСУ (все)"));
			var rngAsu_S = ExcelHelper.GetRange(shkafInputSignalsSheet, _metadata.GetSheetRange(worksheetName, "АСУ (S)"));

			var protectName = string.Empty;
			var isProtectSignal = false;
			var rowCount = shkafInputSignalsSheet.UsedRange.Rows.Count;
			var i = 1;
			// Skips the leading header rows so that parsing starts at the first input row.
			for (; i <= rowCount; i++)
			{
                // Ищем вход шкафа
				var isInput = string.CompareOrdinal("I", ExcelHelper.GetCell(rngInput, 1, i).Text.ToString().Trim()) == 0;
				if (isInput)
					break;
			}

			for (; i <= rowCount; i++)
			{
				var isInput = string.CompareOrdinal("I", ExcelHelper.GetCell(rngInput, 1, i).Text.ToString().Trim()) == 0;
				if (isInput)
				{
					var shkafInputSignal = new ShkafInputSignal();
					_shkafInputSignalList.Add(shkafInputSignal);

					// The name comes from the top-left cell of the merged area, so a signal name
					// merged over several rows is given to each of those rows.
					var signalCell = ExcelHelper.GetCell(ExcelHelper.GetCell(rngSignal, 1, i).MergeArea, 1, 1);
					shkafInputSignal.IsProtectSignal = isProtectSignal;
					shkafInputSignal.Name = signalCell.Text.ToString().Trim();
					if (isProtectSignal)
					{
						shkafInputSignal.ProtectName = protectName;
						shkafInputSignal.AnsiCode = rngAnsiCode != null
							? ExcelHelper.GetCell(rngAnsiCode, 1, i).Text.ToString().Trim()
							: string.Empty;
					}

					shkafInputSignal.FSAddress = ExcelHelper.GetCell(rngAddress, 1, i).Text.ToString().Trim();
					// Any cell text marks a flag; the text is not trimmed here, so a cell holding
					// only spaces also sets it.
					shkafInputSignal.Registration = !string.IsNullOrEmpty(ExcelHelper.GetCell(rngRegisterer, 1, i).Text.ToString());
					shkafInputSignal.Oscillography = !string.IsNullOrEmpty(ExcelHelper.GetCell(rngOscillograph, 1, i).Text.ToString());
					shkafInputSignal.OscillographyStarting = !string.IsNullOrEmpty(ExcelHelper.GetCell(rngOscillographStarter, 1, i).Text.ToString());
					shkafInputSignal.AsuRegistration_All = !string.IsNullOrEmpty(ExcelHelper.GetCell(rngAsu_All, 1, i).Text.ToString());
					shkafInputSignal.AsuRegistration_Signalization = !string.IsNullOrEmpty(ExcelHelper.GetCell(rngAsu_S, 1, i).Text.ToString());
				}
				else
				{
					var inputName = ExcelHelper.GetCell(rngInput, 1, i).Text.ToString().Trim();
					// Each non-input row, blank ones included, resets the protection state before
					// it may be set again.
					protectName = string.Empty;
					isProtectSignal = false;
					if (!string.IsNullOrEmpty(inputName))
					{
						// Takes everything after the first comma as the protection name, e.g.
						// "Group 3, Overcurrent" gives "Overcurrent" and marks the following "I"
						// rows as protection signals; a header without a comma leaves them plain.
						var match = Regex.Match(inputName, @"[,](?<ProtectName>.+)$");
						if (match.Success)
						{
							protectName = match.Groups["ProtectName"].Value.Trim();
							isProtectSignal = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Fills three parts of the matrix data: the list of used boards, the visible output
		/// circuits, and the on/off cells that connect them.
		/// </summary>
		private void LoadOffMatrixData(Worksheet offMatrixSheet)
		{
			// Читаем использованные платы МСО
			_offMatrixData.UsedIMOSs.Clear();
			// Rows are read from column 1, row 5 downwards until the reader reports the end of the
			// range or returns no row.
			var reader = new ExcelRangeReader(ExcelHelper.GetCell(offMatrixSheet, ColIndex_MatirxInputPrifix, RowIndex_MatrixTableDataStart));
			while (!reader.EndOfRange)
			{
				var row = reader.ReadRow();
				if (row == null)
					break;

				var outputType = ExcelHelper.GetCell(row, ColIndex_MatirxInputPrifix, 1).Text.ToString().Trim();
				if (string.IsNullOrEmpty(outputType))
					continue;

				var isMSO = ExcelHelper.GetCell(row, ColIndex_MatirxInputNumber, 1).Text.ToString().Trim();
				int intIsMSO;
				// A board number of "3" is stored as index 2; text that is not a number, zero or
				// negative values, and repeated numbers are ignored.
				if (!int.TryParse(isMSO, out intIsMSO)) 
					continue;

				{
					var imosIndex = intIsMSO - 1;
					if (imosIndex >= 0 && !_offMatrixData.UsedIMOSs.Contains(imosIndex)) _offMatrixData.UsedIMOSs.Add(imosIndex);
				}
			}

			_offMatrixData.OutputCircuits.Clear();
			var outputCircuitColumns = new List<int>();
			// The loop has no bound and ends only at the first visible column whose prefix cell is
			// empty.
			for (var i = 0;; ++i)
			{
                var outputCircuitColumnIndex = ColIndex_MatrixTableDataStart + i;
				// A hidden column is skipped but still advances i, so later circuits keep their
				// real sheet column.
				if ((bool)ExcelHelper.GetCell(offMatrixSheet, outputCircuitColumnIndex, RowIndex_MatrixOuputCircuitPrefix).EntireColumn.Hidden)
					continue;

				var outputType = ExcelHelper.GetCell(offMatrixSheet, outputCircuitColumnIndex, RowIndex_MatrixOuputCircuitPrefix).Text.ToString().Trim();
				if (string.IsNullOrEmpty(outputType))
					break;

				// Читаем выходную цепь
				var outputSuffix = ExcelHelper.GetCell(offMatrixSheet, outputCircuitColumnIndex, RowIndex_MatrixOuputCircuitSuffix).Text.ToString().Trim();
				// For example, prefix "K" and suffix "12" give the circuit name "K12".
				var outputCircuitName = outputType + outputSuffix;
				var outputCircuitTitle = ExcelHelper.GetCell(offMatrixSheet, outputCircuitColumnIndex, RowIndex_MatrixOuputCircuitTitle).Text.ToString().Trim();
				_offMatrixData.OutputCircuits.Add(new OffMatrixOutputCircuitData(outputCircuitName, outputCircuitTitle));
				// The real column index is kept so the value pass below reads the correct column
				// even when hidden columns lie in between.
				outputCircuitColumns.Add(outputCircuitColumnIndex);
			}

			_offMatrixData.ClearValues();
			var imosCount = _offMatrixData.UsedIMOSs.Count;
			var outCount = _offMatrixData.OutputCircuits.Count;
			// The board at position n in UsedIMOSs is read from sheet row 5 + n, and its cells are
			// stored under the board number and the circuit's position in OutputCircuits.
			for (var iImos = 0; iImos < imosCount; iImos++)
			{
                var imosRowIndex = RowIndex_MatrixTableDataStart + iImos;
				var imosNumber = _offMatrixData.UsedIMOSs[iImos];
				for (var iOut = 0; iOut < outCount; iOut++)
				{
					var outColIndex = outputCircuitColumns[iOut];
					var rngInputSignal = ExcelHelper.GetCell(offMatrixSheet, outColIndex, imosRowIndex);
					// Any text in a matrix cell switches the link on; after ClearValues only
					// non-empty cells are written.
					var isSignalTurnedOn = !string.IsNullOrEmpty(rngInputSignal.Text.ToString());

					if (isSignalTurnedOn) 
						_offMatrixData[imosNumber, iOut] = true;
				}
			}
		}

		/// <summary>
		/// Rebuilds the three chain lists from up to three optional ranges named in metadata. A
		/// range missing from metadata leaves its list empty.
		/// </summary>
		private void LoadChainListData(Worksheet adcSheet)
		{
			_adc1RealChainList.Clear();
			_adc2RealChainList.Clear();
			_calculatedChainList.Clear();

            var adc1Address = _metadata.GetSheetRangeOptional(WShtName_ADC, "АЦП1");
            if (adc1Address != null)
            {
                var rngWorksheetAdc1Chains = adcSheet.get_Range(adc1Address, Type.Missing);
				// Row 1 of each range is skipped, and reading stops at the first row whose analog
				// input number cell is empty; rows with an empty chain name are skipped without
				// stopping.
				for (var i = 2; ; ++i)
				{
					var channelCellValue = ExcelHelper.GetCell(rngWorksheetAdc1Chains, ColIndex_AnalogInputNumber, i).Text.ToString().Trim();
					if (string.IsNullOrEmpty(channelCellValue))
						break;

					var chainData = new ChainData();
					LoadRealChainData(rngWorksheetAdc1Chains, i, chainData);
					if (!string.IsNullOrEmpty(chainData.Name))
						_adc1RealChainList.Add(chainData);
				}
            }

            var adc2Address = _metadata.GetSheetRangeOptional(WShtName_ADC, "АЦП2");
            if (adc2Address != null)
            {
                var rngWorksheetAdc2Chains = adcSheet.get_Range(adc2Address, Type.Missing);

                for (int i = 2; ; i++)
				{
					var channelCellValue = ExcelHelper.GetCell(rngWorksheetAdc2Chains, ColIndex_AnalogInputNumber, i).Text.ToString().Trim();
					if (string.IsNullOrEmpty(channelCellValue))
						break;

					var chainData = new ChainData();
					LoadRealChainData(rngWorksheetAdc2Chains, i, chainData);
					if (!string.IsNullOrEmpty(chainData.Name))
						_adc2RealChainList.Add(chainData);
				}
            }

            var calcAddress = _metadata.GetSheetRangeOptional(WShtName_ADC, "Программно-вычисляемые цепи");
            if (calcAddress != null)
            {
                var rngWorksheetCalcChains = adcSheet.get_Range(calcAddress, Type.Missing);

                for (int i = 2; ; i++)
				{
					var channelCellValue = ExcelHelper.GetCell(rngWorksheetCalcChains, ColIndex_AnalogInputNumber, i).Text.ToString().Trim();
					if (string.IsNullOrEmpty(channelCellValue))
						break;

					var chainData = new ChainData();
					LoadCalcChainData(rngWorksheetCalcChains, i, chainData);
					if (!string.IsNullOrEmpty(chainData.Name))
						_calculatedChainList.Add(chainData);
				}
            }
		}

        /// <summary>
        /// Fills one measured chain from a row of an ADC range; each unreadable value falls back to
        /// a default instead of failing.
        /// </summary>
        private static void LoadRealChainData(Range range, int rowIndex, ChainData chainData)
        {
            var nominalText = ExcelHelper.GetCell(ExcelHelper.GetCell(range, ColIndex_ChainNominal, rowIndex).MergeArea, 1, 1).Text.ToString().Trim();
            double nominal;
            // A nominal value that cannot be parsed becomes 1.
            if (!Parser.TryParseDouble(nominalText, out nominal))
                nominal = 1;
            chainData.Nominal = nominal;

            // Line breaks become spaces, 'y' becomes 'Y', and both delta forms are replaced, so
            // for example "U\nbus" with phase "A" gives the name "U bus A".
            var name = ExcelHelper.GetTextWithLowSubscript(ExcelHelper.GetCell(ExcelHelper.GetCell(range, ColIndex_ChainName, rowIndex).MergeArea, 1, 1)).Replace("\r\n", " ").Replace('\n', ' ').Trim().Replace('y', 'Y').Replace(UppercaseDeltaChar, "тр-к").Replace(LowercaseDeltaChar, "тр-к");
            var phase = ExcelHelper.GetTextWithLowSubscript(ExcelHelper.GetCell(range, ColIndex_ChainPhase, rowIndex)).Trim();
            // An empty name leaves Name empty, and the caller then drops the chain.
            chainData.Name = !string.IsNullOrEmpty(name)
                ? string.Format(CultureInfo.CurrentCulture, "{0} {1}", name, phase)
                : string.Empty;

            // The channel cell holds "precise" or "precise, rough": "3, 7" gives 3 and 7, "3"
            // gives 3 and 0, and an empty or non-numeric part gives 0.
            var channels = ExcelHelper.GetCell(range, ColIndex_ChainADCChannels, rowIndex).Text.ToString().Trim()
                .Split(',');
            int index;
            int roughIndex = 0;
            if (!int.TryParse(channels[0].Trim(), out index))
                index = 0;
            chainData.PreciseADCChannel = index;
            if (channels.Length >= 2 && !int.TryParse(channels[1].Trim(), out roughIndex))
                roughIndex = 0;
            chainData.RoughADCChannel = roughIndex;

            var oscillography = ExcelHelper.GetCell(range, ColIndex_ChainOscillography, rowIndex).Text.ToString().Trim();
            chainData.Oscillography = !string.IsNullOrEmpty(oscillography);
        }

        /// <summary>
        /// Fills a software-calculated chain. It uses the same nominal and name rules as
        /// LoadRealChainData, except that line breaks are not replaced, the phase is read from
        /// column 5 and both ADC channels are fixed at 0.
        /// </summary>
        private static void LoadCalcChainData(Range range, int rowIndex, ChainData chainData)
        {
            var nominalText = ExcelHelper.GetText(ExcelHelper.GetCell(ExcelHelper.GetCell(range, ColIndex_ChainNominal, rowIndex).MergeArea, 1, 1)).Trim();
            double nominal;
            if (!Parser.TryParseDouble(nominalText, out nominal))
                nominal = 1;
            chainData.Nominal = nominal;

            var name = ExcelHelper.GetTextWithLowSubscript(ExcelHelper.GetCell(ExcelHelper.GetCell(range, ColIndex_ChainName, rowIndex).MergeArea, 1, 1)).Trim().Replace('y', 'Y').Replace(UppercaseDeltaChar, "тр-к").Replace(LowercaseDeltaChar, "тр-к");
            var phase = ExcelHelper.GetTextWithLowSubscript(ExcelHelper.GetCell(range, 5, rowIndex)).Trim();
            chainData.Name = !string.IsNullOrEmpty(name)
                ? string.Format(CultureInfo.InvariantCulture, "{0} {1}", name, phase)
                : string.Empty;
            chainData.PreciseADCChannel = 0;
            chainData.RoughADCChannel = 0;

            var oscillography = ExcelHelper.GetCell(range, ColIndex_ChainOscillography, rowIndex).Text.ToString().Trim();
            chainData.Oscillography = !string.IsNullOrEmpty(oscillography);
        }

        /// <summary>
        /// Reads the DT table as pairs of rows starting at row 1 and appends one DTData per filled
        /// column to a single flat list. The column number itself is not stored.
        /// </summary>
        private void LoadDTListData(Worksheet ustavkaSheet)
        {
            _dtList.Clear();

            var row = RowIndex_DTTable;
            while (true)
            {
                // A pair begins only while column 1 of its first row has text; the first empty one
                // ends the table.
                var breakerIndexCellValue = ExcelHelper.GetCell(ustavkaSheet, ColIndex_DTTable, row).Text.ToString().Trim();
                if (string.IsNullOrEmpty(breakerIndexCellValue))
                    break;

                for (int col = 2; true; col++)
                {
                    var outputNumber = ExcelHelper.GetCell(ustavkaSheet, col, row).Text.ToString().Trim();
                    if (string.IsNullOrWhiteSpace(outputNumber))
                        break;

                    // The value lies directly below its output number, and text that cannot be
                    // parsed is stored as 0; e.g. numbers "1","2" over values "0.5","x" add 0.5
                    // and 0.
                    var dtValue = ExcelHelper.GetCell(ustavkaSheet, col, row + 1).Text.ToString().Trim();
                    double dt;
                    if (!Parser.TryParseDouble(dtValue, out dt))
                        dt = 0d;
                    _dtList.Add(new DTData { DTValue = dt });
                }

                row += 2;
            }
        }

        /// <summary>
        /// Builds signal blocks from the metadata records listed for the signal block sheet. Each
        /// record's text is a title such as "LIB1 (B2)", and its range locates the block.
        /// </summary>
        private void LoadSignalBlockListData(Worksheet signalBlockSheet)
        {
            if (signalBlockSheet == null)
                throw new ArgumentNullException("signalBlockSheet");

            foreach (var metadataRecord in _metadata.GetRecordsBySheet(WShtName_SignalBlocks))
            {
                var blockTitle = metadataRecord.Data;
                string libBlockName, blockName;
                SplitBlockTilte(blockTitle, out libBlockName, out blockName);
                // Records whose title does not match the pattern are skipped, and so are titles
                // with a library name outside the four handled below.
                if (string.IsNullOrEmpty(libBlockName))
                {
                    continue;
                }

                var rngBlock = signalBlockSheet.get_Range(metadataRecord.Range, Type.Missing);

                if (IsCommonSignalBlock(libBlockName))
                {
                    var blockData = new BlockData(blockName, libBlockName);
                    LoadSignalBlock(rngBlock, blockData);
                    _blockList.Add(blockData);
                }
                else if (IsProtectInOutSignalBlock(libBlockName))
                {
                    var blockData = new BlockData(blockName, libBlockName);
                    LoadProtectOnOffBlock(rngBlock, blockData);
                    _blockList.Add(blockData);
                }
            }
        }

        static bool IsProtectInOutSignalBlock(string libBlockName)
        {
            return libBlockName == "ЭS2112" || libBlockName == "ЭS2113";
        }
        static bool IsCommonSignalBlock(string libBlockName)
        {
            return libBlockName == "ЭS2111" || libBlockName == "ЭS2114";
        }
        
        /// <summary>
        /// Reads a fixed 32 circuits from range rows 3 to 34, one per row, using columns 1 to 4 for
        /// prefix, suffix, fixing flag and name.
        /// </summary>
        private static void LoadSignalBlock(Range rngBlock, BlockData block)
        {
            if (rngBlock == null)
                throw new ArgumentNullException("rngBlock");
            if (block == null)
                throw new ArgumentNullException("block");

            int rowIndex = 3;
            for (int i = 0; i < 32; i++)
            {
                var bc = block.GetBlockCircuit(i);
                bc.FunctionTypePrefix = ExcelHelper.GetCell(rngBlock, 1, rowIndex).Text.ToString().Trim();
                bc.FunctionTypeSuffix = ExcelHelper.GetCell(rngBlock, 2, rowIndex).Text.ToString().Trim();
                // Only a cell that is exactly "S" after trimming turns on signal fixing.
                bc.SignalFixing = ExcelHelper.GetCell(rngBlock, 3, rowIndex).Text.ToString().Trim() == "S";
                bc.Name = ExcelHelper.GetCell(rngBlock, 4, rowIndex).Text.ToString().Trim();
                rowIndex += 1;
            }
        }

        /// <summary>
        /// Reads 32 circuits from range rows 4 to 35, taking the prefix from column 2 and the name
        /// from column 6; the suffix is always "0" and fixing is always off.
        /// </summary>
        private static void LoadProtectOnOffBlock(Range rngBlock, BlockData block)
        {
            int rowIndex = 4;
            for (int i = 0; i < 32; i++)
            {
                var bc = block.GetBlockCircuit(i);
                bc.FunctionTypePrefix = ExcelHelper.GetCell(rngBlock, 2, rowIndex).Text.ToString().Trim();
                bc.FunctionTypeSuffix = "0";
                bc.SignalFixing = false;
                bc.Name = ExcelHelper.GetCell(rngBlock, 6, rowIndex).Text.ToString().Trim();
                rowIndex += 1;
            }
        }

        /// <summary>
        /// Matches a run of non-space characters, optional spaces, then a parenthesised name
        /// without spaces: "LIB1 (B2)" gives "LIB1" and "B2". When there is no match, both outputs
        /// are empty.
        /// </summary>
        private static void SplitBlockTilte(string blockTitle, out string libBlockName, out string blockName)
        {
            var rx = new Regex(@"(?<LibBlockName>\S+)\s*[(](?<BlockName>\S+)[)]",
                RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
            var match = rx.Match(blockTitle);
            if (match.Success)
            {
                libBlockName = match.Groups["LibBlockName"].Value;
                blockName = match.Groups["BlockName"].Value;
            }
            else
            {
                libBlockName = string.Empty;
                blockName = string.Empty;
            }
        }

        /// <summary>
        /// True only when both parts of a title are non-empty.
        /// </summary>
        private static bool StringIsBlockTitle(string testString)
        {
            string libBlockName, blockName;
            SplitBlockTilte(testString, out libBlockName, out blockName);
            return !string.IsNullOrEmpty(libBlockName) && !string.IsNullOrEmpty(blockName);
        }

        /// <summary>
        /// Adds one relay block for each metadata record of the relay sheet, even when the block's
        /// own title cannot be parsed.
        /// </summary>
        private void LoadRelayBlockListData(Worksheet relayBlockSheet)
        {
            foreach (var metadataRecord in _metadata.GetRecordsBySheet(WShtName_RelayBlocks))
            {
                var rngBlock = relayBlockSheet.get_Range(metadataRecord.Range, Type.Missing);

                var block = new BlockData(string.Empty, string.Empty);
                LoadRelayBlock(rngBlock, block);
				_blockList.Add(block);
            }
        }

        /// <summary>
        /// Unlike signal blocks, names come from the top-left cell of the range, not from the
        /// metadata text.
        /// </summary>
        private static void LoadRelayBlock(Range rngBlock, BlockData block)
        {
            var title = ExcelHelper.GetCell(rngBlock, 1, 1).Text.ToString().Trim();
            string libBlockName, blockName;
            SplitBlockTilte(title, out libBlockName, out blockName);
            block.LibBlockName = libBlockName;
            block.Name = blockName;

            int rowIndex = 3;
            for (int i = 0; i < 32; i++)
            {
                // Two extra rows separate the halves: circuits 0 to 15 come from rows 3 to 18 and
                // circuits 16 to 31 from rows 21 to 36.
                if (i == 16)
                    rowIndex += 2;

                var bc = block.GetBlockCircuit(i);
                bc.FunctionTypePrefix = ExcelHelper.GetCell(rngBlock, 1, rowIndex).Text.ToString().Trim();
                bc.FunctionTypeSuffix = ExcelHelper.GetCell(rngBlock, 2, rowIndex).Text.ToString().Trim();
                bc.SignalFixing = ExcelHelper.GetCell(rngBlock, 3, rowIndex).Text.ToString().Trim() == "S";
                bc.Name = ExcelHelper.GetCell(rngBlock, 4, rowIndex).Text.ToString().Trim();
                rowIndex += 1;
            }
        }

        /// <summary>
        /// Only records with a complete title are read. The first such block gets extra handling
        /// for circuits 0 to 4, and the rest are read by the general reader alone.
        /// </summary>
        private void LoadReceptBlockListData(_Worksheet receptBlockSheet)
        {
            bool isFirstBlock = true;
            foreach (var metadataRecord in _metadata.GetRecordsBySheet(WShtName_ReceptCircuits))
            {
                if (!StringIsBlockTitle(metadataRecord.Data))
                    continue;
                var rngBlock = receptBlockSheet.get_Range(metadataRecord.Range, Type.Missing);

                var block = new BlockData(string.Empty, string.Empty);
                if (isFirstBlock)
                {
                    LoadFirstReceptCircuitBlock(rngBlock, block);
                    isFirstBlock = false;
                }
                else
                {
                    LoadReceptBlock(rngBlock, block);
                }
				_blockList.Add(block);
            }
        }

        /// <summary>
        /// Runs the general reader, which fills circuits from index 5 up, and then fills circuits 0
        /// to 4 from column 1, starting at the first non-empty row at or below row 2.
        /// </summary>
        private static void LoadFirstReceptCircuitBlock(Range rngBlock, BlockData block)
        {
            LoadReceptBlock(rngBlock, block);

            int rowCount = rngBlock.Worksheet.UsedRange.Rows.Count;
            int rowIndex = 2;
            while (rowIndex <= rowCount)
            {
                var lpzSignalNumberCellValue = ExcelHelper.GetCell(rngBlock, 1, rowIndex).Text.ToString().Trim();
                if (!string.IsNullOrEmpty(lpzSignalNumberCellValue))
                    break;

                rowIndex += 1;
            }

            for(int i = 0; i < 5; ++i)
            {
                var cell = ExcelHelper.GetCell(rngBlock, 1, rowIndex);
                block.GetBlockCircuit(i).Name = cell.Text.ToString().Trim();
                // Advancing by the height of the merged area makes a name merged over two rows
                // count as one circuit.
                rowIndex += cell.MergeArea.Rows.Count;
            }
        }

        /// <summary>
        /// Sets the block names from the range's first cell, skips to the first row with text in
        /// column 4, and fills circuit names from column 1 until column 4 is empty, the worksheet's
        /// used row count is passed, or index 32 is reached.
        /// </summary>
        private static void LoadReceptBlock(Range rngBlock, BlockData block)
        {
            var title = ExcelHelper.GetCell(rngBlock, 1, 1).Text.ToString().Trim();
            string libBlockName, blockName;
            SplitBlockTilte(title, out libBlockName, out blockName);
            block.LibBlockName = libBlockName;
            block.Name = blockName;

            int rowCount = rngBlock.Worksheet.UsedRange.Rows.Count;
            int rowIndex = 2;
            while(rowIndex <= rowCount)
            {
                var signalCommentValue = ExcelHelper.GetCell(rngBlock, 4, rowIndex).Text.ToString().Trim();
                if (!string.IsNullOrEmpty(signalCommentValue))
                    break;

                rowIndex += 1;
            }

            // Filling starts at circuit 5, leaving 0 to 4 for LoadFirstReceptCircuitBlock.
            int blockCircuitIndex = 5;
            while (rowIndex <= rowCount && blockCircuitIndex < 32)
            {
                var signalCommentValue = ExcelHelper.GetCell(rngBlock, 4, rowIndex).Text.ToString().Trim();
                if (string.IsNullOrEmpty(signalCommentValue))
                    return;

                var circuitNameCell = ExcelHelper.GetCell(rngBlock, 1, rowIndex);
                block.GetBlockCircuit(blockCircuitIndex).Name = circuitNameCell.Text.ToString().Trim();
                blockCircuitIndex += 1;
                // Every index with remainder 7 is stepped over, so the filled circuits run 5, 6, 8
                // to 14, 16 to 22, 24 to 30, and 7, 15, 23 and 31 stay untouched.
                if (blockCircuitIndex % 8 == 7)
                    blockCircuitIndex += 1;
                rowIndex += circuitNameCell.MergeArea.Rows.Count;
            }
        }

		/// <summary>
		/// Each field is optional and becomes empty when metadata has no range for it.
		/// </summary>
		private void LoadClientData(_Worksheet shkafInputSignalsSheet)
		{
			_clientData.Caption = ReadWorksheetNamedRangeValueOrDefault(shkafInputSignalsSheet, "Client.Caption");
			_clientData.Name = ReadWorksheetNamedRangeValueOrDefault(shkafInputSignalsSheet, "Client.Name");
			_clientData.ProtectObject = ReadWorksheetNamedRangeValueOrDefault(shkafInputSignalsSheet, "Client.ProtectObject");
		}

        /// <summary>
        /// Delegates to the terminal sheet parser and appends what it found, so a second call would
        /// add to the lists rather than replace them.
        /// </summary>
        private void LoadTerminalsData(_Worksheet shtTerminals)
        {
            var parser = new TerminalsSheetParser();
            parser.Read(shtTerminals, _metadata);
            _analogInputList.AddRange(parser.CabinetAnalogInputs);
            _shkafDigitalOutputList.AddRange(parser.CabinetDigitalOutputs);
        }

		/// <summary>
		/// Looks up the range address under the worksheet's own name and returns its displayed text
		/// trimmed, or an empty string when metadata has no such entry.
		/// </summary>
		private string ReadWorksheetNamedRangeValueOrDefault(_Worksheet worksheet, string rangeName)
		{
			var rngPath = _metadata.GetSheetRangeOptional(worksheet.Name, rangeName);
            if (rngPath == null)
                return string.Empty;
            return worksheet.get_Range(rngPath, Type.Missing).Text.ToString().Trim();
		}

		#region IFunctionalSchemeData Members

        /// <summary>
        /// Each property below returns the live collection or object that the loaders filled, so
        /// changes made by a caller are seen by every other reader.
        /// </summary>
        public IEnumerable<ShkafInputSignal> ShkafInputSignals
		{
			get
			{
				return _shkafInputSignalList;
			}
		}

		public OffMatrixData OffMatrixData
		{
			get
			{
				return _offMatrixData;
			}
		}

        public IList<BlockData> Blocks
		{
			get
			{
				return _blockList;
			}
		}

		public IList<ChainData> ADC1RealChains
		{
			get
			{
				return _adc1RealChainList;
			}
		}

		public IList<ChainData> ADC2RealChains
		{
			get
			{
				return _adc2RealChainList;
			}
		}

		public IList<ChainData> CalculatedChains
		{
			get
			{
				return _calculatedChainList;
			}
		}

		public IList<DTData> DTList
		{
			get
			{
				return _dtList;
			}
		}

		public ClientData ClientData
		{
			get
			{
				return _clientData;
			}
		}

		public IList<AnalogInputData> AnalogInputs
		{
			get
			{
				return _analogInputList;
			}
		}

		public IList<ShkafDigitalOutputData> ShkafDigitalOutputs
		{
			get
			{
				return _shkafDigitalOutputList;
			}
		}
		#endregion
	}
}
