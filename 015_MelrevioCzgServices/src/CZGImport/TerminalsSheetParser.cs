/*
 * Parses a terminals worksheet into cabinet analog inputs and digital outputs, using the range the
 * metadata records for the sheet. An ExcelRangeReader walks the rows. Rows whose merge area spans
 * several columns act as group headers, and the header text chooses which loader consumes the
 * following rows. Each loader keeps reading while the current row's first cell starts with a Latin
 * or Cyrillic X, and stops on the first row that does not. Both lists are published to the
 * properties only after the whole range has been read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CzgServices.Reports;

namespace Melrevio.CzgServices.CZGImport
{
    using _Worksheet = Microsoft.Office.Interop.Excel._Worksheet;

    internal class TerminalsSheetParser : ExcelFunctionalSchemeSheetParser
    {
        public IList<AnalogInputData> CabinetAnalogInputs { get; private set; }
        public IList<ShkafDigitalOutputData> CabinetDigitalOutputs { get; private set; }
        
        public override void Read(_Worksheet worksheet, MetadataTable metadata)
        {
            var cabinetAnalogInputs = new List<AnalogInputData>();
            var cabinetDigitalOutputs = new List<ShkafDigitalOutputData>();

            // When the metadata has no matching record, the method returns and leaves both
            // properties unchanged (null on a fresh parser).
            var rangeAddress = metadata.GetSheetRangeOptional(worksheet.Name, string.Empty);

            if (rangeAddress == null)
                return;

            var range = worksheet.Range[rangeAddress];
            var excelRangeReader = new ExcelRangeReader(range);

            // Remembers the last recognised header so that a group with an unrecognised title is
            // loaded the same way as the group before it.
            string prevHeader = null;
            while (true)
            {
                GoToNextShkafTerminalsGroup(excelRangeReader);
                if (excelRangeReader.EndOfRange)
                {
                    break;
                }
                var row = excelRangeReader.ReadRow();
                if (row == null)
                {
                    break;
                }
                var headerStr = row.Text.ToString().Trim();
                bool headerProcessed = false;
                // A first pass with an unknown header swaps in prevHeader and runs the switch
                // again. For example, "Цепи тока" followed by an untitled group loads both groups
                // as analog inputs. If no header was seen yet, prevHeader is null and the group is
                // left unloaded.
                do
                {
                    switch (headerStr)
                    {
                        case "Цепи напряжения":
                        case "Цепи тока":
                            cabinetAnalogInputs.AddRange(LoadCabinetAnalogInputs(excelRangeReader));
                            headerProcessed = true;
                            prevHeader = headerStr;
                            break;
                        case "Выходные цепи":
                        case "Цепи регистратора":
                            cabinetDigitalOutputs.AddRange(LoadCabinetDigitalOutputs(excelRangeReader));
                            prevHeader = headerStr;
                            headerProcessed = true;
                            break;
                        default:
                            headerStr = prevHeader;
                            break;
                    }
                } while (!headerProcessed && prevHeader!=null);
            }

            // Assigned only here, so an exception partway through leaves the earlier values in
            // place.
            CabinetAnalogInputs = cabinetAnalogInputs;
            CabinetDigitalOutputs = cabinetDigitalOutputs;
        }

        /// <summary>
        /// Greek capital and small delta. In names, both are replaced by "тр-к".
        /// </summary>
        private static readonly string UppercaseDeltaChar = ('\u0394').ToString();
        private static readonly string LowercaseDeltaChar = ('\u03B4').ToString();

        /// <summary>
        /// Stops at the first non-terminal row without skipping it, so GoToNextShkafTerminalsGroup
        /// still sees the next header. Rows with an empty name are dropped.
        /// </summary>
        private static IEnumerable<AnalogInputData> LoadCabinetAnalogInputs(ExcelRangeReader excelRangeReader)
        {
            var inputs = new List<AnalogInputData>();

            while (true)
            {
                if (excelRangeReader.EndOfRange)
                {
                    break;
                }
                var row = excelRangeReader.CurrentRow;
                var str  = row.Text.ToString().Trim();
                
                if (!StringIsTerminalName(str))
                {
                    break;
                }

                var input = LoadCabinetAnalogInput(row);

                if (!String.IsNullOrEmpty(input.Name))
                {
                    // A later row with the same name and phase as an earlier input is folded into
                    // that input. For example, a row "X1:1", "Aн", "TV1" creates the input, and a
                    // later row "X1:2", "Aк", "TV1" sets its OutputTerminal to "X1:2".
                    AnalogInputData externalInput =
                        inputs.FirstOrDefault(
                            ai =>
                            string.CompareOrdinal(ai.Name, input.Name) == 0 &&
                            string.CompareOrdinal(ai.Phase, input.Phase) == 0);
                    if (externalInput != null)
                    {
                        externalInput.OutputTerminal = input.OutputTerminal;
                    }
                    else
                    {
                        inputs.Add(input);
                    }
                }

                excelRangeReader.SkipRow();
            }

            return inputs;
        }

        /// <summary>
        /// Compares the first character after upper-casing, so "x1", "X1" and Cyrillic "х1" all
        /// qualify. Empty or null text does not.
        /// </summary>
        private static bool StringIsTerminalName(string str)
        {
            return !String.IsNullOrEmpty(str) &&
            (str.ToUpper(CultureInfo.CurrentCulture)[0] == 'X' || str.ToUpper(CultureInfo.CurrentCulture)[0] == 'Х');
        }

        /// <summary>
        /// Reads cells 1 to 4 of the row as terminal, phase, name and SG slot. The name and slot
        /// are taken from the top-left cell of their merge areas, so every row inside a vertically
        /// merged cell gets the same value.
        /// </summary>
        private static AnalogInputData LoadCabinetAnalogInput(Microsoft.Office.Interop.Excel.Range range)
        {
            var result = new AnalogInputData();

            var terminal = range.GetCell(1, 1).GetText().Trim();
            var phase = range.GetCell(2, 1).GetTextWithLowSubscript().Trim();
            // A trailing "н" marks the input terminal and a trailing "к" marks the output
            // terminal, and the marker is stripped: "Aк" gives phase "A" with an output terminal.
            // Any other phase is kept whole and treated as input.
            var endPhaseSymbol = phase.Length > 0 ? phase.Substring(phase.Length - 1, 1) : string.Empty;
            if (string.CompareOrdinal(endPhaseSymbol, "н") == 0)
            {
                phase = phase.Substring(0, phase.Length - 1);
                result.InputTerminal = terminal;
            }
            else if (string.CompareOrdinal(endPhaseSymbol, "к") == 0)
            {
                phase = phase.Substring(0, phase.Length - 1);
                result.OutputTerminal = terminal;
            }
            else
            {
                result.InputTerminal = terminal;
            }
            result.Phase = phase;
            // Normalises the name: Latin 'y' becomes 'Y' and either delta becomes "тр-к", so "y/Δ"
            // turns into "Y/тр-к".
            result.Name = range.GetCell(3, 1).MergeArea.GetCell(1, 1)
                .GetTextWithLowSubscript().Trim()
                .Replace('y', 'Y')
                .Replace(UppercaseDeltaChar, "тр-к")
                .Replace(LowercaseDeltaChar, "тр-к");
            result.SGSlotName = range.GetCell(4, 1).MergeArea.GetCell(1, 1).GetText().Trim();
            return result;
        }

        /// <summary>
        /// Leaves the reader positioned on a header row, or at the end of the range.
        /// </summary>
        private static void GoToNextShkafTerminalsGroup(ExcelRangeReader excelRangeReader)
        {
            while (true)
            {
                if (excelRangeReader.EndOfRange || RangeIsShkafTerminalsGroupHeader(excelRangeReader.CurrentRow))
                {
                    break;
                }
                excelRangeReader.SkipRow();
            }
        }

        private static bool RangeIsShkafTerminalsGroupHeader(Microsoft.Office.Interop.Excel.Range range)
        {
            // A row counts as a group header when its merge area is wider than one column.
            return range.MergeArea.Columns.Count > 1;
        }

        /// <summary>
        /// Every terminal row becomes its own output. Unlike the analog loader, there is no merging
        /// or filtering by name.
        /// </summary>
        private static IEnumerable<ShkafDigitalOutputData> LoadCabinetDigitalOutputs(ExcelRangeReader excelRangeReader)
        {
            var outputs = new List<ShkafDigitalOutputData>();

            while (true)
            {
                if (excelRangeReader.EndOfRange)
                {
                    break;
                }
                var row = excelRangeReader.CurrentRow;
                var str = row.MergeArea.GetCell(1, 1).Text.ToString().Trim();

                if (!StringIsTerminalName(str))
                {
                    break;
                }

                var output = LoadCabinetDigitalOutput(row);

                outputs.Add(output);

                excelRangeReader.SkipRow();
            }

            return outputs;
        }

        /// <summary>
        /// The input terminal comes from cell 1 and the output terminal from cell 5. The name is
        /// cell 3 followed by a space and cell 2, unless the two texts are identical: "Пуск" and
        /// "K1" give "Пуск K1", while "K1" and "K1" give "K1".
        /// </summary>
        private static ShkafDigitalOutputData LoadCabinetDigitalOutput(Microsoft.Office.Interop.Excel.Range range)
        {
            var result = new ShkafDigitalOutputData
                {
                    InputTerminal = range.GetCell(1, 1).MergeArea.GetCell(1, 1).Text.ToString().Trim(),
                    OutputTerminal = range.GetCell(5, 1).MergeArea.GetCell(1, 1).Text.ToString().Trim(),
                    Name = string.Equals(range.GetCell(3, 1).MergeArea.GetCell(1, 1).Text.ToString().Trim(), range.GetCell(2, 1).MergeArea.GetCell(1, 1).Text.ToString().Trim())
                               ? range.GetCell(3, 1).MergeArea.GetCell(1, 1).Text.ToString().Trim()
                               : range.GetCell(3, 1).MergeArea.GetCell(1, 1).Text.ToString().Trim() + " " + range.GetCell(2, 1).MergeArea.GetCell(1, 1).Text.ToString().Trim()
                              };
            return result;
        }
    }
}
