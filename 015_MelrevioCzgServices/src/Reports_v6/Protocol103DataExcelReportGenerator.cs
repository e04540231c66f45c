/*
 * Fills an Excel workbook template with the IEC 60870-5-103 address map of a configuration. It
 * writes a common header, discrete signals, analog measurements, group data, switch commands and
 * oscillography channels, each on its own sheet. GenerateExcelReport first derives the static
 * isSkipInfZeros flag from the 103 serial protocol, then calls the sheet generators in a fixed
 * order and reports progress between them. The discrete and analog generators turn a running
 * position into a function number and an information number. They use either a plain counter that
 * wraps at 256 (GenFunAndInf) or, for newer cores, GenFun and GenInf with a base address read from
 * the protocol's additional parameters. The sheet generators find named ranges or fixed cells in
 * the template, write or insert rows next to a template row and draw borders over the filled area;
 * several then delete the template row or unused sections.
 */
namespace Melrevio.CzgServices.Reports_v6
{
    using System;
    using System.ComponentModel;
    using Melrevio.CZGLib;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.CZG2.Chains;
    using Melrevio.CZGLib.CZG2.Measurings;
    using Melrevio.CZGLib.CZG2.Protects;
    using Melrevio.CzgServices.Properties;
    using Melrevio.CzgServices.Reports;
    using Microsoft.Office.Interop.Excel;
    using System.Globalization;
    using System.Linq;
    using System.Collections.Generic;

    /// <summary>
    /// Формирование отчета "Заполненный бланк с информаццией по МЭК 60870-5-103"
    /// </summary>
    public class Protocol103DataExcelReportGenerator : ExcelReportGenerator
    {
        /// <summary>
        /// Whether zero information numbers are skipped when addresses are generated.
        /// </summary>
        public static bool isSkipInfZeros = false;
        /// <summary>
        /// Gets the name of the excel template file.
        /// </summary>
        protected override string TemplateFileName
        {
            get
            {
                return Resources.ReportFileName_ProtocolData103;
            }
        }

        /// <summary>
        /// Fills the workbook sheets of the report.
        /// </summary>
        protected override void GenerateExcelReport(Workbook workbook, CzgConfig2 czgConfig, AsyncOperation asyncOperation)
        {
            // The first serial protocol flagged as IEC 103 supplies the setting; without such a
            // protocol the flag stays false.
            var w103Protocol = czgConfig.SerialProtocols.FirstOrDefault(p => p.LzgProgramProtocol.IsIec103);
            isSkipInfZeros = czgConfig.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.7"
                             && w103Protocol != null
                             && w103Protocol.AdditionalParameters.Count >= 10
                             && (bool)w103Protocol.AdditionalParameters[9].Value;

            // The common sheet is looked up by the literal name "Common"; the other sheets use
            // names from resources.
            GenerateCommonSheet((Worksheet)workbook.Worksheets["Common"], czgConfig);
            // Progress is reported as 60, 80, 80, 80, 90, so the three middle steps show the same
            // percentage, and the commands and channel steps share one message.
            NotifyProgress(60, Resources.Protocol103DataExcelReportGenerator_DiscreteSignalGeneration, asyncOperation);
            GenerateDiscreteSignalsSheet((Worksheet)workbook.Worksheets[Resources.ProtocolData103_104SheetName_BinarySignals], czgConfig);
            NotifyProgress(80, Resources.Protocol103DataExcelReportGenerator_AnalogSignalGeneration, asyncOperation);
            GenerateAnalogSignalsSheet((Worksheet)workbook.Worksheets[Resources.ProtocolData103_104SheetName_AnalogMeasurements], czgConfig);
            NotifyProgress(80, Resources.Protocol103DataExcelReportGenerator_GroupDataGeneration, asyncOperation);
            GenerateGroupsSheet((Worksheet)workbook.Worksheets[Resources.ProtocolData103SheetName_GroupData], czgConfig);
            NotifyProgress(80, Resources.Protocol103DataExcelReportGenerator_TeamGeneration, asyncOperation);
            GenerateCommands((Worksheet)workbook.Worksheets[Resources.ProtocolData103_104SheetName_Commands], czgConfig);
            NotifyProgress(90, Resources.Protocol103DataExcelReportGenerator_TeamGeneration, asyncOperation);
            GenerateAnalogChannels((Worksheet)workbook.Worksheets[Resources.ModbusSheetName_AnalogChannels], czgConfig);
        }

        /// <summary>
        /// Generates the common sheet.
        /// </summary>
        private static void GenerateCommonSheet(Worksheet worksheet, CzgConfig2 czgConfig)
        {
            // The configuration name cell receives the delivery name and the client name, joined
            // by one space and formatted with the invariant culture.
            ExcelHelper.GetRange(worksheet, "Configuration_name").Value2
                = string.Format(CultureInfo.InvariantCulture, "{0} {1}", czgConfig.Client.DeliveryName, czgConfig.Client.Name);
        }

        /// <summary>
        /// Generates the discrete signal sheet.
        /// </summary>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="czgConfig">The build config.</param>
        private static void GenerateDiscreteSignalsSheet(Worksheet worksheet, CzgConfig2 czgConfig)
        {
            if (worksheet == null)
            {
                throw new ArgumentNullException("worksheet");
            }

            if (czgConfig == null)
            {
                throw new ArgumentNullException("czgConfig");
            }

            // Columns are placed relative to the signal-name column: the running number is one
            // column to its left, the function number one to its right and the information number
            // two to its right. The description column has its own named range.
            var templateRow = ExcelHelper.GetRange(worksheet, "Discrete_signals.Template_row" );
            var discreteSignalNameColumn = ExcelHelper.GetRange(worksheet, "Discrete_signals.Signal_name").Column;
            var functionNumberColumn = discreteSignalNameColumn + 1;
            var numberColumn = discreteSignalNameColumn - 1;
            var discreteSignalInformationNumberColumn = discreteSignalNameColumn + 2;
          Int32  discreteSignalDescriptionColumn = ExcelHelper.GetRange(worksheet, "Discrete_signals.Signal_description").Column;

            // infNumber and functionNumber are the current address pair. index is the row offset
            // below the template row; it starts at 1 so the first signal lands on the row after
            // the template. gi is the sequential position passed to GenFun/GenInf in newer-core
            // mode, and baseAddr is that mode's base address.
            int infNumber = 0;
            int functionNumber = 1;
            int index = 1;
            int gi = 0;
            int baseAddr = 0;

            // generalSignalEventLastIndex is the running number shown in the first column. It also
            // counts transferred signals that get no row, so those leave gaps in the numbering.
            int generalSignalEventLastIndex = index;
            int firstInputNumber = generalSignalEventLastIndex;
            var w103Protocol = czgConfig.SerialProtocols.FirstOrDefault(p => p.LzgProgramProtocol.IsIec103);
            bool isVersionLess710 = czgConfig.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.3";
            Boolean verCore7100 = czgConfig.LZGConfig.VerCore >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"7.1.0.0" && w103Protocol != null && w103Protocol.AdditionalParameters.Count > 6;
            if (verCore7100)
                Int32.TryParse(w103Protocol.AdditionalParameters[5].Value.ToString(), out baseAddr);

            // диск. входные с ИМОС
            foreach (var imos in czgConfig.Matrix.ImosList)
            {
                // The address advances before the TransferingToAsu check, so every IMOS takes an
                // address slot whether it is transferred or not. A non-transferred IMOS leaves a
                // gap in the function/information numbers of the listed signals.
                GenFunAndInf(verCore7100, baseAddr, ref gi, ref infNumber, ref functionNumber);
              
                // Non-transferred signals get neither a row nor a running number.
                if (imos.TransferingToAsu == false)
                {
                    continue;
                }

                var currentRow = templateRow.Row + index;
                // A transferred signal whose event is skipped still uses up a running number and
                // an address. It gets no row and index does not move, so the next signal reuses
                // the same row.
                if (isVersionLess710 && CzgConfigExtension.SkipEventFor103And104Reports(czgConfig, imos))
                {
                    generalSignalEventLastIndex++;
                    continue;
                }
                // The leading apostrophe makes Excel store the name as text instead of reading it
                // as a number or formula.
                WriteSignalRow(currentRow, "'" + imos.Name);

                string blockImosDescription;
                bool VersionIsMore4505 =  czgConfig.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.0";
                switch (imos.ImosSignalSeriousness)
                {
                    case Melrevio.CZGLib.CZG2.Matrix.ImosSignalSeriousness.Abnormal:
                        blockImosDescription = VersionIsMore4505 ? "+" : Resources.Report103_IMOS_discreteSignalDescription_abnormal;
                        break;
                    case Melrevio.CZGLib.CZG2.Matrix.ImosSignalSeriousness.Warning:
                        blockImosDescription = VersionIsMore4505 ? " " : Resources.Report103_IMOS_discreteSignalDescription_warning;
                        break;
                    default:
                        blockImosDescription = string.Empty;
                        break;
                }

                ExcelHelper.GetCell(worksheet, discreteSignalDescriptionColumn, currentRow).Value2 = blockImosDescription;
                index++;
                generalSignalEventLastIndex++;
            }

          
            // Recomputed as 1 plus the number of transferred IMOS signals. This equals the value
            // the loop reached, because both skipped and written transferred signals incremented
            // it. Output signals continue numbering from here.
            generalSignalEventLastIndex = firstInputNumber +
                                          czgConfig.Matrix.ImosList.Count(i => i.TransferingToAsu);

            // The output-section header is copied from the Discrete_group2 template to the first
            // free row and merged across five columns. The template's own rows are then deleted so
            // they do not stay in the report.
            Range templateGroup = ExcelHelper.GetRange(worksheet, "Discrete_group2");
            Range destination = ExcelHelper.GetRange(worksheet, 1, templateRow.Row + index, 1, 1);
            templateGroup.Copy(destination);

            Range mergeArea = ExcelHelper.GetRange(worksheet, 1, templateRow.Row + index, 5, 1);
            mergeArea.Merge();

            templateGroup.EntireRow.Delete();

            // index moves past the header row. The counters restart, so in counter mode the first
            // output signal gets function 4 and information 1. In newer-core mode gi restarts at
            // 0, and the base address comes from parameter index 6.
            index++;
            infNumber = 0;
            functionNumber = 4;
            gi = 0;
            // Digital output block
            if (verCore7100)
                Int32.TryParse(w103Protocol.AdditionalParameters[6].Value.ToString(), out baseAddr);

            foreach (var block in czgConfig.Matrix.OutputBlocks)
            {
                // When event filtering is on, this list holds the block's output circuits with
                // registration enabled, and blockOutputEventsCount holds their count. Both decide
                // later how many rows the description merge spans.
                List<CzgDigitalOutputBlockCircuit> outputBlockCircuitsFilteredByGroups = new List<CzgDigitalOutputBlockCircuit>();
                int currentRow = 0;
                int blockOutputEventsCount = 0;

                if (isVersionLess710)
                {
                    outputBlockCircuitsFilteredByGroups = block
                        .Circuits
                        .OfType<CzgDigitalOutputBlockCircuit>()
                        .Where(c => c.RegistratratorEvent.RegistrationState.GetRegistration())
                        .ToList();
                    blockOutputEventsCount += outputBlockCircuitsFilteredByGroups.Count();
                }
                
                // startingIndex is the sheet row of the block's first written signal. Skipped
                // circuits do not advance index, so it stays correct even when leading circuits
                // are skipped.
                var startingIndex = templateRow.Row + index;
                foreach (var circuit in block.Circuits)
                {
                    // Input circuits are neither listed nor given addresses.
                    if (circuit is CzgDigitalInputBlockCircuit)
                    {
                        continue;
                    }

                    // Each non-input circuit takes an address slot before the registration check,
                    // so unregistered output circuits leave gaps, as IMOS signals do.
                    GenFunAndInf(verCore7100, baseAddr, ref gi, ref infNumber, ref functionNumber);
                    
                    currentRow = templateRow.Row + index;
                    if (isVersionLess710 && circuit is CzgDigitalOutputBlockCircuit && !((CzgDigitalOutputBlockCircuit)circuit).RegistratratorEvent.RegistrationState.GetRegistration())
                    {
                        generalSignalEventLastIndex++;
                        continue;
                    }

                    WriteSignalRow(currentRow, circuit.Name);
                    
                    // Each indication-module signal gets the same indication text. Other blocks
                    // write "name(LzgName)" only on their first row, and the merge below spreads
                    // that cell over the whole block.
                    if (block.BlockType == Melrevio.CZGLib.LZG2.Blocks.LzgBlockType2.Module_Indication)
                    {
                        ExcelHelper.GetCell(worksheet,
                            discreteSignalDescriptionColumn,
                            currentRow).Value2 = Resources.ProtocolData103_104Field_ind;
                    }
                    else if (currentRow == startingIndex)
                    {
                        ExcelHelper.GetCell(worksheet,
                                            discreteSignalDescriptionColumn,
                                            currentRow).Value2 = string.Format("{0}({1})", block.Name, block.LzgName);
                    }

                    index++;
                    generalSignalEventLastIndex++;
                }
                // Объединение ячеек выходного б.д.
                if (block.BlockType != Melrevio.CZGLib.LZG2.Blocks.LzgBlockType2.Module_Indication)
                {
                    // The merge height is currentRow - startingIndex + markerEOFMerge, where
                    // currentRow is the row computed for the last non-input circuit visited. If
                    // that circuit was written, its row is included (+1); if it was skipped,
                    // currentRow already points one past the last written row (+0). Example: three
                    // output circuits from row S with only the first two registered give
                    // currentRow S+2, marker 0 and a two-row merge. With all three registered, the
                    // marker is 1 and the merge covers three rows.
                    int markerEOFMerge = 1;

                    // With filtering on and no registered output circuit, the block wrote no rows
                    // and no merge is made. The positive count also means Last below has an output
                    // circuit to find.
                    if (isVersionLess710 && blockOutputEventsCount > 0)
                    {
                        markerEOFMerge = blockOutputEventsCount !=  
                                       block.Circuits.Count(c => c is CzgDigitalOutputBlockCircuit) ? 0 : 1;
                        // A registered last output circuit was written, so its row is counted even
                        // when earlier circuits were skipped.
                        if (outputBlockCircuitsFilteredByGroups.Contains(block.Circuits.Last(c => c is CzgDigitalOutputBlockCircuit)))
                            markerEOFMerge = 1;
                        
                        var mergeDigOutArea = ExcelHelper.GetRange(worksheet,
                            discreteSignalDescriptionColumn,
                            startingIndex,
                            1,
                            currentRow - startingIndex + markerEOFMerge);
                        
                        mergeDigOutArea.Merge();
                    }
                    else if (!isVersionLess710)
                    {
                        var mergeDigOutArea = ExcelHelper.GetRange(worksheet,
                            discreteSignalDescriptionColumn,
                            startingIndex,
                            1,
                            currentRow - startingIndex + markerEOFMerge);
                        
                        mergeDigOutArea.Merge();
                    }
                }
            }

            // Borders cover five columns and index rows from the template row. That count is the
            // template row, every written signal and the section header. Deleting the template row
            // afterwards moves the whole list up by one row.
            var templateRange = ExcelHelper.GetRange(worksheet, 1, templateRow.Row, 5, index);
            templateRange.Cells.Borders.LineStyle = XlLineStyle.xlContinuous;
            templateRow.EntireRow.Delete();

            // This local function reads the enclosing counters at the moment it is called. The
            // address must therefore already be advanced, and the running number is incremented by
            // the caller after the write.
            void WriteSignalRow(int rowIndex, string name)
            {
                ExcelHelper.GetCell(worksheet, numberColumn, rowIndex).Value2 = generalSignalEventLastIndex;
                ExcelHelper.GetCell(worksheet, discreteSignalNameColumn, rowIndex).Value2 = name;
                ExcelHelper.GetCell(worksheet, functionNumberColumn, rowIndex).Value2 = functionNumber;
                ExcelHelper.GetCell(worksheet, discreteSignalInformationNumberColumn, rowIndex).Value2 = infNumber;
            }
        }

        /// <summary>
        /// In counter mode infNumber runs from 1 to 255, then wraps to 1 and functionNumber is
        /// incremented. Starting from (1, 0), the 255th call gives (1, 255) and the 256th gives (2,
        /// 1). In newer-core mode GenFun and GenInf compute the pair from the sequential position
        /// and the base address, using the static isSkipInfZeros. The position, passed as index
        /// (the callers' gi), then advances by one.
        /// </summary>
        static void GenFunAndInf(bool verCore7100, int baseAddr, ref int index, ref int infNumber, ref int functionNumber)
        {
            if (!verCore7100)
            {
                infNumber++;

                if (infNumber == 256)
                {
                    infNumber = 1;
                    functionNumber++;
                }
            }
            else
            {
                functionNumber = GenFun(isSkipInfZeros, index, baseAddr);
                infNumber = GenInf(isSkipInfZeros, index, baseAddr);
                index++;
            }
        }

        /// <summary>
        /// Generates the analog signal sheet.
        /// </summary>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="czgConfig">The build config.</param>
        private static void GenerateAnalogSignalsSheet(Worksheet worksheet, CzgConfig2 czgConfig)
        {
            if (worksheet == null)
            {
                throw new ArgumentNullException("worksheet");
            }

            if (czgConfig == null)
            {
                throw new ArgumentNullException("czgConfig");
            }

            // The template row's cells are kept as a list, indexed by column number minus one, to
            // copy the template's scale and function-number values. That index matches the sheet
            // column only if the template row starts in column one.
            var templateRow = ExcelHelper.GetRange(worksheet, "Analog_signals.AnalogMeas");
            var currAnSigHInDataCell = templateRow.Cells.Cast<Range>().ToList();
            // The information, function and number columns are three, two and one columns left of
            // the name column. The scale, scale value and group columns are one, two and three
            // columns right of it.
            var analogSignalNameColumn = ExcelHelper.GetRange(worksheet, "Analog_signals.Analog_signal_name").Column;
            var infoNumColumn = analogSignalNameColumn - 3;
            var functionNumberColumn = analogSignalNameColumn - 2;
            var numberColumn = analogSignalNameColumn - 1;
            var scaleColumn = analogSignalNameColumn + 1;
            var scaleValueColumn = analogSignalNameColumn + 2;
            var groupNumberColumn = analogSignalNameColumn + 3;
            // index is the next sheet row to fill, starting just below the template row.
            var index = templateRow.Row + 1;
            IEnumerable<CzgChain2> chains = czgConfig.ChainList;
            // Only chain groups with more than one chain are numbered. IndexOf returns -1 for any
            // other group, so its chains show group number 0.
            var chainGroups = czgConfig.ChainList.ChainGroups.Where(x => x.Chains.Count > 1).ToList();
            var chainIndex = 1;
            int baseAddr =0;
            var w103Protocol = czgConfig.SerialProtocols.FirstOrDefault(p => p.LzgProgramProtocol.IsIec103);
            var w104Protocol = czgConfig.EthernetProtocols.Iec104;
            // Without a 103 protocol the defaults apply: counter addressing, with both the
            // normalized-values section and the measurement-type sections generated.
            bool verCore7100 = false;
            bool isVersionGTE5041 = true;
            bool is103NormalizedValues = true;
            if (w103Protocol != null)
            {
                // Newer-core addressing needs more than seven additional parameters; the analog
                // base address then comes from index 7, or 0 if it does not parse.
                verCore7100 = czgConfig.LZGConfig.VerCore >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"7.1.0.0" && w103Protocol.AdditionalParameters.Count > 7;
                if (verCore7100) Int32.TryParse(w103Protocol.AdditionalParameters[7].Value.ToString(), out baseAddr);

                if (w103Protocol.AdditionalParameters.Count > 2)
                {
                    // The enumerated limit of parameter index 2 selects the layout. The entry at
                    // position 0 keeps only the measurement-type sections, position 1 keeps only
                    // the normalized-values section, and any other position, including a value not
                    // found (-1), disables both. Without such a limit both defaults stay true.
                    var precisetype = w103Protocol.AdditionalParameters[2].Limit as Melrevio.CZGLib.LZG2.LzgLimitEnumWithValue;

                    if (precisetype != null)
                    {
                        var indx = precisetype.Values.FindIndex(l => l.Name == w103Protocol.AdditionalParameters[2].Value.ToString());
                        isVersionGTE5041 = indx == 0;
                        is103NormalizedValues = indx == 1;
                    }
                }
            }
            if (is103NormalizedValues)
            {
                // отчет 2
                var gi = 1;
                // Chains are taken in batches of eight by wrapping the sequence in Skip(8) each
                // time. Each batch becomes one merged function/number block.
                for (; chains.Any(); chains = chains.Skip(8))
                {
                    // currentRowForItemsBlock marks the batch's first row, which is the only row
                    // that gets function and number values.
                    var currentRowForItemsBlock = index;

                    foreach (var chain in chains.Take(8))
                    {
                        // Hidden chains produce no row but still advance chainIndex, so later
                        // chains keep their positions and addresses.
                        if (chain.Visible == false)
                        {
                            chainIndex++;
                            continue;
                        }

                        var range = ExcelHelper.GetRange(worksheet, templateRow.Column, index, templateRow.Columns.Count, 1);
                        // Each filled row takes the height of sheet row 5. A row is then inserted
                        // below, pushing later content down, so the next chain has an empty row.
                        range.EntireRow.RowHeight = ExcelHelper.GetRange(worksheet, 1, 5, 1, 1).EntireRow.RowHeight;

                        ExcelHelper.GetRange(worksheet, templateRow.Column, index + 1, templateRow.Columns.Count, 1).Insert(
                            XlInsertShiftDirection.xlShiftDown,
                            Type.Missing);

                        // gi numbers visible chains only, starting at 1.
                        ExcelHelper.GetCell(worksheet, infoNumColumn, index).Value2 = gi++;
                        ExcelHelper.GetCell(worksheet, analogSignalNameColumn, index).Value2 =
                            string.Format(
                                CultureInfo.InvariantCulture,
                                "{0} {1}",
                                chain.ChainGroup.Name,
                                chain.Name).Trim();
                        ExcelHelper.GetCell(worksheet, scaleColumn, index).Value2 =
                            currAnSigHInDataCell[scaleColumn - 1].Value2;
                        ExcelHelper.GetCell(worksheet, scaleValueColumn, index).Value2 =
                            chain.SensorMaxInputValue;
                        ExcelHelper.GetCell(worksheet, groupNumberColumn, index).Value2 =
                            chainGroups.IndexOf(chain.ChainGroup) + 1;

                        if (currentRowForItemsBlock != index)
                        {
                            ExcelHelper.GetCell(worksheet, functionNumberColumn, index).Value2 = "";
                            ExcelHelper.GetCell(worksheet, numberColumn, index).Value2 = "";
                        }
                        else
                        {
                            // number is the position of the first chain in the batch, computed as
                            // chainIndex / 8 * 8 + 1. Example: if chain 9 is hidden and chain 10
                            // is the first visible one of the second batch, number is 10 / 8 * 8 +
                            // 1 = 9.
                            int number = chainIndex / 8 * 8 + 1;
                            // Counter mode writes that position and copies the template's function
                            // number. Newer-core mode writes the function number of the current
                            // chain's position and the information number of the batch's first
                            // position, both from the analog base address.
                            if (!verCore7100)
                            {
                                ExcelHelper.GetCell(worksheet, numberColumn, index).Value2 = number;
                                ExcelHelper.GetCell(worksheet, functionNumberColumn, index).Value2 =
                                    currAnSigHInDataCell[functionNumberColumn - 1].Value2;
                            }
                            else
                            {
                                ExcelHelper.GetCell(worksheet, functionNumberColumn, index).Value2 = GenFun(isSkipInfZeros, chainIndex - 1, baseAddr);
                                ExcelHelper.GetCell(worksheet, numberColumn, index).Value2 = GenInf(isSkipInfZeros, number - 1, baseAddr);
                            }
                        }

                        index++;
                        chainIndex++;
                    }

                    // The function and number cells are merged over all rows written for the
                    // batch.
                    ExcelHelper.GetRange(
                            worksheet,
                            functionNumberColumn,
                            currentRowForItemsBlock,
                            1,
                            index - currentRowForItemsBlock).Merge();
                    ExcelHelper.GetRange(
                            worksheet,
                            numberColumn,
                            currentRowForItemsBlock,
                            1,
                            index - currentRowForItemsBlock).Merge();
                }

                // Borders span gi rows from the template row, which is the template row plus one
                // per visible chain, across the template's cell count; the template row is then
                // removed.
                ExcelHelper.GetRange(worksheet, 1, templateRow.Row, templateRow.Count, gi).Cells.Borders.LineStyle = XlLineStyle.xlContinuous;
                templateRow.EntireRow.Delete();
            }
            else
            {
                // Without normalized values the whole section is deleted, from five rows above the
                // template row through the template row itself.
                var currentRowForCalcMeas = ExcelHelper.GetRows(worksheet, templateRow.Row - 5, 6);
                currentRowForCalcMeas.Delete();
            }
             
            // These named ranges are read after the section above has inserted or deleted rows, so
            // their Row values match the current sheet.
            var templateRowOfMeasTypes = ExcelHelper.GetRange(worksheet, "Analog_signals.AnalogMeas2"); 
            var templateRowOfCalcMeas = ExcelHelper.GetRange(worksheet, "Analog_signals.CalcMeas");
            var templateRowOfParamString = ExcelHelper.GetRange(worksheet, "Analog_signals.ProtectVector");

            if (isVersionGTE5041)
            {
                var measTypesItemsRow = templateRowOfMeasTypes.Row;
                var measTypesStartingRow = measTypesItemsRow;
                chainIndex = 1;
                int gj = 1;
                // The header row three rows above the measurement-type template gets height 30.
                ExcelHelper.GetRange(worksheet, templateRowOfMeasTypes.Column, templateRowOfMeasTypes.Row - 3, templateRowOfMeasTypes.Columns.Count, 1).EntireRow.RowHeight = 30;

                // Every visible chain gets a row with a sequential number gj, an information
                // address and the group and chain name. The address is GenInf from the analog base
                // in newer-core mode, otherwise the chain's position. Hidden chains only advance
                // chainIndex.
                foreach (var chain in czgConfig.ChainList)
                {
                    if (chain.Visible == false)
                    {
                        chainIndex++;
                        continue;
                    }

                    var range = ExcelHelper.GetRange(worksheet, templateRowOfMeasTypes.Column, measTypesStartingRow, templateRowOfMeasTypes.Columns.Count, 1);
                    range.EntireRow.RowHeight = ExcelHelper.GetRange(worksheet, 1, 5, 1, 1).EntireRow.RowHeight;

                    ExcelHelper.GetRange(worksheet, templateRowOfMeasTypes.Column, measTypesStartingRow + 1, templateRowOfMeasTypes.Columns.Count, 1).Insert(
                        XlInsertShiftDirection.xlShiftDown,
                        Type.Missing);

                    ExcelHelper.GetCell(worksheet, infoNumColumn, measTypesStartingRow).Value2 = gj++;

                    Int32 currAddr = verCore7100 ? GenInf(isSkipInfZeros, chainIndex - 1, baseAddr) : chainIndex;
                    ExcelHelper.GetCell(worksheet, infoNumColumn+2, measTypesStartingRow).Value2 = currAddr;

                    ExcelHelper.GetCell(worksheet, infoNumColumn+3, measTypesStartingRow).Value2 =
                            string.Format(
                                CultureInfo.InvariantCulture,
                                "{0} {1}",
                                chain.ChainGroup.Name,
                                chain.Name).Trim();

                   
                    chainIndex++;
                    measTypesStartingRow++;
                }

                // The function column is merged over all measurement-type rows and given one
                // value, GenFun of chainIndex - 1. After the loop that argument equals the total
                // chain count, hidden chains included. In counter mode baseAddr is 0, so with the
                // flag off the value is count / 256.
                ExcelHelper.GetRange(
                        worksheet,
                        infoNumColumn + 1,
                        measTypesItemsRow,
                        1,
                        measTypesStartingRow - measTypesItemsRow).Merge();
                ExcelHelper.GetCell(worksheet, infoNumColumn + 1, measTypesItemsRow).Value2 =
                           GenFun(isSkipInfZeros, chainIndex - 1, baseAddr);

                // Borders cover four columns and gj - 1 rows, one per visible chain.
                ExcelHelper.GetRange(worksheet, 1, templateRowOfMeasTypes.Row, 4, gj - 1).Cells.Borders.LineStyle = XlLineStyle.xlContinuous;

                var calcMeasStartRow = templateRowOfCalcMeas.Row;
                var calcMeasItemsRow = calcMeasStartRow;
                // The calculated-measurement base defaults to 3072 and is replaced by parameter
                // index 8 when present; a value that does not parse sets it to 0. With the flag
                // off and base 3072, the first item gets function 3072 / 256 = 12 and information
                // 3072 % 256 = 0.
                int groupAddressBase = 3072;
                chainIndex = 1;
                if (w103Protocol != null && (w103Protocol.AdditionalParameters.Count > 8))
                    Int32.TryParse(w103Protocol.AdditionalParameters[8].Value.ToString(), out groupAddressBase);
                ExcelHelper.GetRange(worksheet, templateRowOfCalcMeas.Column, templateRowOfCalcMeas.Row - 3, templateRowOfCalcMeas.Columns.Count, 1).EntireRow.RowHeight = 30;

                // Each calculated measurement is written on the current row and a row is inserted
                // beneath it. Here chainIndex counts calculated measurements, not chains.
                foreach (var calcMeasuring in czgConfig.CalculatedMeasuringList)
                {
                    ExcelHelper.GetRange(worksheet, templateRowOfCalcMeas.Column, calcMeasItemsRow + 1, templateRowOfCalcMeas.Columns.Count, 1).Insert(
                        XlInsertShiftDirection.xlShiftDown,
                        Type.Missing);

                    ExcelHelper.GetCell(worksheet, infoNumColumn, calcMeasItemsRow).Value2 = chainIndex.ToString();
                    Int32 currAddr =  GenInf(isSkipInfZeros, chainIndex - 1, groupAddressBase);
                    ExcelHelper.GetCell(worksheet, infoNumColumn + 2, calcMeasItemsRow).Value2 = currAddr;
                    ExcelHelper.GetCell(worksheet, infoNumColumn + 3, calcMeasItemsRow).Value2 = calcMeasuring.Name;

                    calcMeasItemsRow++;
                    chainIndex++;
                }

                // Merges the function column over the calculated rows and writes GenFun of the
                // item count with the calculated base.
                ExcelHelper.GetRange(
                        worksheet,
                        infoNumColumn + 1,
                        templateRowOfCalcMeas.Row,
                        1,
                        calcMeasItemsRow - calcMeasStartRow).Merge();
                ExcelHelper.GetCell(worksheet, infoNumColumn + 1, templateRowOfCalcMeas.Row).Value2 =
                           GenFun(isSkipInfZeros, chainIndex - 1, groupAddressBase);

                // Borders cover four columns and one row per calculated measurement.
                ExcelHelper.GetRange(worksheet, 1, templateRowOfCalcMeas.Row, 4, chainIndex - 1).Cells.Borders.LineStyle = XlLineStyle.xlContinuous;

                var protectVectItemsRow = templateRowOfParamString.Row;
                var protectVectItemsStartRow = protectVectItemsRow;
                
                // The protection-vector base defaults to 3329 and is read from parameter index 11
                // of the IEC 104 protocol, not the 103 protocol; a value that does not parse sets
                // it to 0.
                int paramStrAddressBase = 3329;
                chainIndex = 1;
                if (w104Protocol != null && (w104Protocol.AdditionalParameters.Count > 11))
                    Int32.TryParse(w104Protocol.AdditionalParameters[11].Value.ToString(), out paramStrAddressBase);

                // Only vectors flagged as protection vectors with a non-empty name are listed,
                // flattened across all protections in list order.
                List<CzgProtectVector> protects = czgConfig.ProtectList
                    .Where(x => x.Vectors.Count > 0).SelectMany(x => x.Vectors).Where(vect => vect.LzgVector.IsProtectVector
                                                                                    && !string.IsNullOrEmpty(vect.Name)).ToList();

                ExcelHelper.GetRange(worksheet, templateRowOfParamString.Column, templateRowOfParamString.Row - 3, templateRowOfParamString.Columns.Count, 1).EntireRow.RowHeight = 30;

              
                // Unlike the two blocks above, this loop inserts no rows, so each vector is
                // written over the row below the previous one.
                foreach (var vectorParam in protects)
                {
                    ExcelHelper.GetCell(worksheet, infoNumColumn, protectVectItemsRow).Value2 = chainIndex.ToString();
                    Int32 currAddr = GenInf(isSkipInfZeros, chainIndex - 1, paramStrAddressBase);
                    ExcelHelper.GetCell(worksheet, infoNumColumn + 2, protectVectItemsRow).Value2 = currAddr;
                    ExcelHelper.GetCell(worksheet, infoNumColumn + 3, protectVectItemsRow).Value2 = vectorParam.Name;

                    protectVectItemsRow++;
                    chainIndex++;
                }

                // Merges the function column over the vector rows and writes GenFun of the vector
                // count with the vector base.
                ExcelHelper.GetRange(
                        worksheet,
                        infoNumColumn + 1,
                        templateRowOfParamString.Row,
                        1,
                        protectVectItemsRow - protectVectItemsStartRow).Merge();
                ExcelHelper.GetCell(worksheet, infoNumColumn + 1, templateRowOfParamString.Row).Value2 =
                           GenFun(isSkipInfZeros, chainIndex - 1, paramStrAddressBase);

                ExcelHelper.GetRange(worksheet, 1, templateRowOfParamString.Row, templateRowOfParamString.Count, chainIndex - 1).Cells.Borders.LineStyle = XlLineStyle.xlContinuous;
            }
            else
            {
                // When the measurement-type sections are disabled, each of the three loses four
                // rows, starting three above its template row. Excel shifts the remaining ranges
                // after each delete, so the later Row reads still point at their own sections.
                ExcelHelper.GetRows(worksheet, templateRowOfMeasTypes.Row - 3, 4).Delete();
                ExcelHelper.GetRows(worksheet, templateRowOfCalcMeas.Row - 3, 4).Delete();
                ExcelHelper.GetRows(worksheet, templateRowOfParamString.Row - 3, 4).Delete();
            }
        }

        /// <summary>
        /// Maps a zero-based position plus a base address to a function number, which GenInf pairs
        /// with an information number. With the flag off, base + index is split into / 256 and %
        /// 256. With the flag on, k = index + base - 1 - base / 256 is split into k / 255 and k %
        /// 255 + 1, so information 0 is skipped. Example with base 257: flag off gives index 255 →
        /// (2, 0); flag on gives index 254 → k = 509 → (1, 255) and index 255 → k = 510 → (2, 1).
        /// </summary>
        private static int GenFun(bool notNullFlag, int index, int baseAddr)
        {
            if (notNullFlag)
                return (index + baseAddr - 1 - baseAddr / 256) / 255;
            return (baseAddr + index) / 256;
        }

        /// <summary>
        /// Uses the same linear position as GenFun, so calling both with the same arguments gives a
        /// matching pair. For a non-negative k the result lies in 1..255 with the flag on, and in
        /// 0..255 with the flag off.
        /// </summary>
        private static int GenInf(bool notNullFlag, int index, int baseAddr )
        {
            if (notNullFlag)
                return ((index + baseAddr -1 - baseAddr / 256) % 255) + 1;
            return  (baseAddr + index)% 256;
        }

        /// <summary>
        /// Generates the groups sheet.
        /// </summary>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="czgConfig">The build config.</param>
        private static void GenerateGroupsSheet(Worksheet worksheet, CzgConfig2 czgConfig)
        {
            if (worksheet == null)
            {
                throw new ArgumentNullException("worksheet");
            }

            if (czgConfig == null)
            {
                throw new ArgumentNullException("czgConfig");
            }

            #region analog

            // Two template rows, Groupdata.Analog and Groupdata.Analog2, supply columns 3–7 for
            // two lists of the same chains. New rows are inserted directly above the empty marker
            // row, so entries appear in order and the marker keeps moving down.
            var templateRow = ExcelHelper.GetRange(worksheet, "Groupdata.Analog");
            var row = templateRow.Cells.Cast<Range>().ToList();
            var row2 = ExcelHelper.GetRange(worksheet, "Groupdata.Analog2").Cells.Cast<Range>().ToList();
            var templateRowEmpty = ExcelHelper.GetRange(worksheet, "Groupdata.empty1").EntireRow;
            // Entries start at 1025 and advance by one per chain, hidden chains included, so each
            // chain keeps a fixed entry number.
            var gi = 1025;
            // startingIndex, two rows above the empty row, is compared with the final empty-row
            // position to get the bordered height.
            var startingIndex = templateRowEmpty.Row - 2;

            foreach (var chain in czgConfig.ChainList)
            {
                if (chain.Visible == false)
                {
                    gi++;
                    continue;
                }

                templateRowEmpty.Insert(Type.Missing, Type.Missing);
                // After Insert the marker row has moved down one, so the row just above it is the
                // new one.
                var currentRow = templateRowEmpty.Row - 1;
                // This list writes bare lowercase hex, for example 1025 becomes "401"; the second
                // list writes "0x401".
                ExcelHelper.GetCell(worksheet, 1, currentRow).Value2 = gi.ToString("x");
                gi++;
                ExcelHelper.GetCell(worksheet, 2, currentRow).Value2 = string.Format(
                    CultureInfo.InvariantCulture,
                    "{0} {1}",
                    chain.ChainGroup.Name,
                    chain.Name).Trim();
                ExcelHelper.GetCell(worksheet, 3, currentRow).Value2 =
                    row[2].Value2;
                ExcelHelper.GetCell(worksheet, 4, currentRow).Value2 =
                    row[3].Value2;
                ExcelHelper.GetCell(worksheet, 5, currentRow).Value2 =
                    row[4].Value2;
                ExcelHelper.GetCell(worksheet, 6, currentRow).Value2 =
                    row[5].Value2;
                ExcelHelper.GetCell(worksheet, 7, currentRow).Value2 =
                    row[6].Value2;
            }

            // The second list restarts at 1025, so both lists give each chain the same number.
            gi = 1025;
            foreach (var chain in czgConfig.ChainList)
            {
                if (chain.Visible == false)
                {
                    gi++;
                    continue;
                }

                templateRowEmpty.Insert(Type.Missing, Type.Missing);
                var currentRow = templateRowEmpty.Row - 1;
                ExcelHelper.GetCell(worksheet, 1, currentRow).Value2 = "0x"+gi.ToString("x");
                gi++;
                ExcelHelper.GetCell(worksheet, 2, currentRow).Value2 = string.Format(
                    CultureInfo.InvariantCulture,
                    "{0} {1}",
                    chain.ChainGroup.Name,
                    chain.Name).Trim();
                ExcelHelper.GetCell(worksheet, 3, currentRow).Value2 =
                    row2[2].Value2;
                ExcelHelper.GetCell(worksheet, 4, currentRow).Value2 =
                    row2[3].Value2;
                ExcelHelper.GetCell(worksheet, 5, currentRow).Value2 =
                    row2[4].Value2;
                ExcelHelper.GetCell(worksheet, 6, currentRow).Value2 =
                    row2[5].Value2;
                ExcelHelper.GetCell(worksheet, 7, currentRow).Value2 =
                    row2[6].Value2;
            }

            // Borders run from the first template row over all inserted rows; both template rows
            // are then deleted.
            ExcelHelper.GetRange(worksheet, 1, templateRow.Row, templateRow.Count, templateRowEmpty.Row - startingIndex).
                Cells.Borders.LineStyle = XlLineStyle.xlContinuous;
            templateRow.EntireRow.Delete();
            row2.First().EntireRow.Delete();

            #endregion

            #region calculated

            var templateRow2 = ExcelHelper.GetRange(worksheet, "Groupdata.CalcMeasures");
            var row3 = templateRow2.Cells.Cast<Range>().ToList();
            var templateRowEmpty2 = ExcelHelper.GetRange(worksheet, "Groupdata.empty4").EntireRow;
            // Calculated measurements are numbered from 1281, written as "0x501".
            gi = 1281;
            startingIndex = templateRowEmpty2.Row - 1;
            foreach (var chain in czgConfig.CalculatedMeasuringList)
            {
                templateRowEmpty2.Insert(Type.Missing, Type.Missing);
                var currentRow = templateRowEmpty2.Row - 1;
                ExcelHelper.GetCell(worksheet, 1, currentRow).Value2 = "0x"+gi.ToString("x");
                gi++;
                ExcelHelper.GetCell(worksheet, 2, currentRow).Value2 = chain.Name;
                ExcelHelper.GetCell(worksheet, 3, currentRow).Value2 =
                    row3[2].Value2;
                ExcelHelper.GetCell(worksheet, 4, currentRow).Value2 =
                    row3[3].Value2;
                ExcelHelper.GetCell(worksheet, 5, currentRow).Value2 =
                    row3[4].Value2;
                ExcelHelper.GetCell(worksheet, 6, currentRow).Value2 =
                    row3[5].Value2;
                ExcelHelper.GetCell(worksheet, 7, currentRow).Value2 =
                    row3[6].Value2;
            }

            ExcelHelper.GetRange(
                worksheet,
                1,
                templateRow2.Row,
                templateRow2.Count,
                templateRowEmpty2.Row - startingIndex).Cells.Borders.LineStyle = XlLineStyle.xlContinuous;
            templateRow2.EntireRow.Delete();

            #endregion

            #region protects

            var templateRow3 = ExcelHelper.GetRange(worksheet, "Groupdata.protects");
            var row4 = templateRow3.Cells.Cast<Range>().ToList();
            var templateRowEmpty3 = ExcelHelper.GetRange(worksheet, "Groupdata.empty2").EntireRow;
            // Protections with calculated measurands are numbered from 1537 ("0x601"). Protections
            // without any are skipped and do not take a number.
            gi = 1537;
            startingIndex = templateRowEmpty3.Row - 1;
            foreach (var protect in czgConfig.ProtectList)
            {
                if (protect.CalculatedMeasurands.Count() == 0)
                    continue;

                templateRowEmpty3.Insert(Type.Missing, Type.Missing);
                var currentRow = templateRowEmpty3.Row - 1;
                Range tempRange = ExcelHelper.GetRange(worksheet, templateRow3.Column, currentRow, templateRow3.Columns.Count, 1);

                ExcelHelper.GetCell(worksheet, 1, currentRow).Value2 = "0x" + gi.ToString("x");
                gi++;
                ExcelHelper.GetCell(worksheet, 2, currentRow).Value2 = protect.Name;
                ExcelHelper.GetCell(worksheet, 3, currentRow).Value2 =
                    row4[2].Value2;
                ExcelHelper.GetCell(worksheet, 4, currentRow).Value2 =
                    row4[3].Value2;
                ExcelHelper.GetCell(worksheet, 5, currentRow).Value2 =
                    row4[4].Value2;
                // Column 6 holds the measurand count. Column 7 holds one "{name, value}" line per
                // measurand, with the doubled braces giving literal braces, and the row is
                // auto-fitted to the multi-line text.
                ExcelHelper.GetCell(worksheet, 6, currentRow).Value2 = protect.CalculatedMeasurands.Count();
                ExcelHelper.GetCell(worksheet, 7, currentRow).Value2 =
                    string.Join(Environment.NewLine, protect.CalculatedMeasurands.Select(v => string.Format("{{{0}, {1}}}", v.Name, Resources.ProtocolData103Field_Value)));
                tempRange.EntireRow.AutoFit();
            }

            ExcelHelper.GetRange(
                worksheet,
                1,
                templateRow3.Row,
                templateRow3.Count,
                templateRowEmpty3.Row - startingIndex).Cells.Borders.LineStyle = XlLineStyle.xlContinuous;
            templateRow3.EntireRow.Delete();

            #endregion

            #region Vectors

            var templateRow4 = ExcelHelper.GetRange(worksheet, "Groupdata.Vectors");
            var row5 = templateRow4.Cells.Cast<Range>().ToList();
            var templateRowEmpty4 = ExcelHelper.GetRange(worksheet, "Groupdata.empty3").EntireRow;
            // Protections with vectors are numbered from 1793 ("0x701"), and each line reads
            // "{protection vector, value}".
            gi = 1793;
            startingIndex = templateRowEmpty4.Row - 1;
            foreach (var protect in czgConfig.ProtectList)
            {
                if (protect.Vectors.Count() == 0)
                    continue;

                templateRowEmpty4.Insert(Type.Missing, Type.Missing);
                var currentRow = templateRowEmpty4.Row - 1;
                Range tempRange = ExcelHelper.GetRange(worksheet, templateRow4.Column, currentRow, templateRow4.Columns.Count, 1);

                ExcelHelper.GetCell(worksheet, 1, currentRow).Value2 = "0x" + gi.ToString("x");
                gi++;
                ExcelHelper.GetCell(worksheet, 2, currentRow).Value2 = protect.Name;
                ExcelHelper.GetCell(worksheet, 3, currentRow).Value2 =
                    row5[2].Value2;
                ExcelHelper.GetCell(worksheet, 4, currentRow).Value2 =
                    row5[3].Value2;
                ExcelHelper.GetCell(worksheet, 5, currentRow).Value2 =
                    row5[4].Value2;
                ExcelHelper.GetCell(worksheet, 6, currentRow).Value2 = protect.Vectors.Count();
                var protect1 = protect;
                ExcelHelper.GetCell(worksheet, 7, currentRow).Value2 =
                    string.Join(Environment.NewLine, protect.Vectors.Select(v => string.Format("{{{0} {1}, {2}}}", protect1.Name, v.Name, Resources.ProtocolData103Field_Value)));
                tempRange.EntireRow.AutoFit();
            }

            ExcelHelper.GetRange(
                worksheet,
                1,
                templateRow4.Row,
                templateRow4.Count,
                templateRowEmpty4.Row - startingIndex).Cells.Borders.LineStyle = XlLineStyle.xlContinuous;
            templateRow4.EntireRow.Delete();

            #endregion
        }

        private static void GenerateCommands(Worksheet worksheet, CzgConfig2 czgConfig)
        {
            if (worksheet == null)
                {
                    throw new ArgumentNullException("worksheet");
                }

            if (czgConfig == null)
            {
                throw new ArgumentNullException("czgConfig");
            }

            // The template row is row 6, columns 1–5; command cells are written directly, without
            // inserting rows.
            var templateRow = ExcelHelper.GetRange(worksheet, 1, 6, 5, 1);
            Int32 n = 1;
            if (czgConfig.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"7.1.0.7")
            {
                for (int i = 0; i < czgConfig.SwitchControls.Count; i++)
                {
                    // For switch i the control row is 6 + n and its number is n after the
                    // increment, so the first switch lands on row 7 numbered 2. The matching
                    // selection row sits SwitchControls.Count rows lower, numbered n + Count.
                    // Column 3 holds 8 for control and 9 for selection.
                    var fromTempToCommandRow = ExcelHelper.GetRange(worksheet, 1, templateRow.Row + n, 4, 1);
                    n++;
                    worksheet.Cells[fromTempToCommandRow.Row, 1] = n;
                    worksheet.Cells[fromTempToCommandRow.Row, 2] =
                        Resources.Protocol103DataExcelReportControlAddressSW + " " + "\"" + czgConfig.SwitchControls[i].SwitchName + "\"";
                    worksheet.Cells[fromTempToCommandRow.Row, 3] = 8;
                    worksheet.Cells[fromTempToCommandRow.Row, 4] = i + 1;
                    worksheet.Cells[fromTempToCommandRow.Row, 5] = czgConfig.SwitchControls[i].SwitchName;

                    worksheet.Cells[fromTempToCommandRow.Row + czgConfig.SwitchControls.Count, 1] = (n + czgConfig.SwitchControls.Count);
                    worksheet.Cells[fromTempToCommandRow.Row + czgConfig.SwitchControls.Count, 2] =
                        Resources.Protocol103DataExcelReportSelectionAddressSW + " " + "\"" + czgConfig.SwitchControls[i].SwitchName + "\"";
                    worksheet.Cells[fromTempToCommandRow.Row + czgConfig.SwitchControls.Count, 3] = 9;
                    worksheet.Cells[fromTempToCommandRow.Row + czgConfig.SwitchControls.Count, 4] = i + 1;
                    worksheet.Cells[fromTempToCommandRow.Row + czgConfig.SwitchControls.Count, 5] = czgConfig.SwitchControls[i].SwitchName;
                }

                // Borders cover 2n - 1 rows from row 6. With two switches n ends at 3, giving rows
                // 6–10: the template, two control rows and two selection rows. With no switches
                // only the template row is bordered.
                var templateRange = ExcelHelper.GetRange(worksheet, 1, templateRow.Row, 5, 2 * n - 1);
                templateRange.Cells.Borders.LineStyle = XlLineStyle.xlContinuous;
            }
        }

        /// <summary>
        /// Формирование листа аналоговых каналов осциллографирования.
        /// </summary>
        private static void GenerateAnalogChannels(Worksheet worksheet, CzgConfig2 czgConfig)
        {
            if (worksheet == null)
            {
                throw new ArgumentNullException("worksheet");
            }

            if (czgConfig == null)
            {
                throw new ArgumentNullException("czgConfig");
            }
            bool czgProgramVer810_3 = czgConfig.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"7.1.0.9" && czgConfig.CzgVersion != (Melrevio.CZGLib.CZG.Version.CZGVersion)"8.0.0.0";
            worksheet.Visible = czgProgramVer810_3 ? XlSheetVisibility.xlSheetVisible : XlSheetVisibility.xlSheetHidden;
            Range templateRow = ExcelHelper.GetRange(worksheet, "AnalogChannels.channels"); 
            // fromTempToAddr is the row below the template. Each Insert pushes it down, so the row
            // just above it is the newly inserted one and entries follow the template in order.
            Range fromTempToAddr = ExcelHelper.GetRange(worksheet, templateRow.Column, templateRow.Row + 1, templateRow.Columns.Count, 1);
            if (czgProgramVer810_3)
            {
                // Oscillographed chains (by full name) come first, then oscillographed calculated
                // measurements, numbered 1..Count across both.
                List<String> names = czgConfig.ChainList.Where(chain => chain.Oscillography).Select(ch => ch.FullName).Concat(
                                       czgConfig.CalculatedMeasuringList.Where(calc => calc.Oscillography).Select(clc => clc.Name)).ToList();

                for (int j = 0; j < names.Count; j++)
                {
                    fromTempToAddr.Insert(Type.Missing, Type.Missing);
                    int row = fromTempToAddr.Row - 1;
                    worksheet.Cells[row, 1] = j + 1;
                    worksheet.Cells[row, 2] = names[j];
                }

                // Borders span two columns over the template row plus one row per name; the
                // template row is then deleted.
                var templateRange = ExcelHelper.GetRange(worksheet, 1, templateRow.Row, 2, names.Count + 1);
                templateRange.Cells.Borders.LineStyle = XlLineStyle.xlContinuous;
                templateRow.EntireRow.Delete();
            }
        }
    }
}
