/*
 * Writes plain-text tables to a TextWriter for a settings report. One table lists parameters whose
 * values differ between setting groups, and a series of per-block tables lists pickup and return
 * delay times of receive circuits and output relay circuits. Every table is drawn from '+', '-'
 * and '|' characters, with column widths taken from the longest name or header. DrawTxtTable and
 * its row and border helpers compute widths from the data itself, and a small converter replaces a
 * few math symbols with ASCII letters for non-UTF-8 encodings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.Reports
{
    /// <summary>
    /// Генератор отчета по уставкам.
    /// </summary>
    public partial class CzgConfigUstavkaTxtReportGenerator
    {
        private void DifferenceSettings(TextWriter textWriter, CzgConfigBase cfg)
        {
            if (cfg == null || cfg.CzgVersion < "4.5.0.7"
                || ((cfg as CzgConfig2).SettingsGroupCount < 2))
                return;
            var viewModel = new DifferenceSettingsViewModel((cfg as CzgConfig2));
            viewModel.UpdateProperties();
            var parameters = viewModel.Parameters;
            // An empty parameter list returns before the heading is written, and it also keeps the
            // Max calls below from running on an empty sequence.
            if (!parameters.Any())
                return;
            textWriter.WriteLine(
                $"{Environment.NewLine}{Resources.DifferenceSettingsView_DifferencesInSettingGroups}");
            // The width is the longest name or header plus one, because each border segment starts
            // with '+'. Example: a longest name of 10 and a header of 8 give 11, a segment of "+"
            // and 10 dashes, and a field width of 10.
            var parameterWidth = Math.Max((viewModel.Parameters).Max(i => i.Name.Length),
                Resources.DifferenceSettingsView_Parameter.Length) + 1;
            var descriptionWidth = Math.Max(Resources.DifferenceSettingsView_Description.Length,
                (viewModel.Parameters).Max(i => i.Description.Length)) + 1;
            // Each value column is as wide as its column name. For example, names "Group 1" and
            // "Group 2" give "+-------+-------".
            var splitLine = $"+{string.Join("+", viewModel.ColumnNames.Select(c => "".PadRight(c.Length, '-')).ToList())}";
            var horLine = "+";
            // On the right-hand side horLine is still "+", so every PadRight pads from a single
            // '+'. The units column is fixed at 17 dashes.
            horLine = horLine.PadRight(parameterWidth, '-') + splitLine + horLine.PadRight(18, '-')
                      + horLine.PadRight(descriptionWidth, '-') + "+";
            textWriter.WriteLine(horLine);
            var header = string.Join("|", viewModel.ColumnNames);
            // The doubled braces survive interpolation as literal braces, giving a composite
            // format such as "|{0,-10:s}|{1}|{2,-17:s}|{3,-25:s}|". The header list fills slot 1
            // already joined.
            textWriter.WriteLine($"|{{0,-{parameterWidth - 1}:s}}|{{1}}|{{2,-17:s}}|{{3,-{descriptionWidth-1}:s}}|",
                Resources.DifferenceSettingsView_Parameter, header, Resources.DifferenceSettingsView_Units,
                Resources.DifferenceSettingsView_Description
            );
            textWriter.WriteLine(horLine);
            // A parameter whose Group is empty matches this initial value, so no group line is
            // written for it.
            var lastGroup = string.Empty;
            var lastSubGroup = string.Empty;
            for (int i = 0; i < parameters.Count; i++)
            {
                if (parameters[i].Group != lastGroup)
                {
                    // The first group follows the header border directly. Later groups need their
                    // own separator above the title.
                    if (i != 0)
                        textWriter.WriteLine(horLine);
                    // The title is left-aligned across the whole table: the line length minus the
                    // two outer bars.
                    textWriter.WriteLine($"|{{0,-{horLine.Length - 2}:s}}|", parameters[i].Group);
                    textWriter.WriteLine(horLine);
                    lastGroup = parameters[i].Group;
                }
                // lastSubGroup is not reset when the group changes, so a subgroup with the same
                // name as the previous one gets no new title line even in a new group.
                if (parameters[i].SubGroupObject != null && parameters[i].GetSubGroupName() != lastSubGroup)
                {
                    lastSubGroup = parameters[i].GetSubGroupName();
                    textWriter.WriteLine($"|{{0,-{horLine.Length - 2}:s}}|", lastSubGroup);
                }
                // The select index picks the setting group column passed to GetValue. Each value
                // is left-padded to that column name's length.
                var valuesLines = string.Join("|", viewModel.ColumnNames.Select((c, index) =>
                    string.Format($"{{0,-{c.Length}:s}}", GetParameter(parameters[i], index))));
                textWriter.WriteLine($"|{{0,-{parameterWidth-1}:s}}|{{1}}|{{2,-17:s}}|{{3,-{descriptionWidth-1}:s}}|",
                    parameters[i].Name, valuesLines, parameters[i].Unit, parameters[i].Description);
            }
            textWriter.WriteLine(horLine);
        }

        /// <summary>
        /// Turns one cell value into text. Booleans become "1" or "0", the ThirdState of
        /// CZGOffMatrixValue becomes an empty cell, and anything else uses ToString.
        /// </summary>
        private string GetParameter(ParameterViewModelBase parameter, int index)
        {
            if (parameter.GetValue(index) is bool)
                return (bool)parameter.GetValue(index) ? "1" : "0";
            if (parameter.GetValue(index) is CZGOffMatrixValue && ((CZGOffMatrixValue)parameter.GetValue(index)).Equals(CZGOffMatrixValue.ThirdState))
                return string.Empty;
            return parameter.GetValue(index).ToString();
        }

        /// <summary>
        /// Составляет текстовый отчет о временах задержки блоков.
        /// </summary>
        private void DTReport(TextWriter textWriter, CzgConfigBase cfg)
        {
            // A null writer or config produces no output at all.
            if (textWriter == null || cfg == null)
                return;
            // The newline and title are right-aligned into a 50-character field and then framed by
            // dash runs.
            textWriter.WriteLine($"{string.Format("{0,50:s}", Environment.NewLine + "---------------------------" + Resources.BlocksDelayTimes)}---------------------------");
            // The two configuration models are handled separately. CZGConfig groups circuits by
            // Block and stores times in milliseconds, while CzgConfig2 groups them by Owner and
            // stores TimeSpan values.
            if (cfg is CZGConfig)
            {
                var czgConfig = cfg as CZGConfig;
                // This return comes after the section heading is written. It keeps Max from
                // running on an empty list.
                if (!czgConfig.BlockList.ReceptCircuits.Any())
                    return;
                CZGBlock b = null;
                CZGBlock bPrev = null;
                int n = 1;
                string HorLine = "";
                // The name column is the longest circuit name plus one, with a minimum of 33.
                // Example: a longest name of 40 gives 41 and a 40-character field, while short
                // names give 33 and a 32-character field.
                int maxLengthReceptCircLength = Math.Max(czgConfig.BlockList.ReceptCircuits.Max(i => i.Name.Length) + 1, 33);
                for (int i = 0; i < czgConfig.BlockList.ReceptCircuits.Count; i++)
                {
                    b = czgConfig.BlockList.ReceptCircuits[i].Block;
                    // Only consecutive circuits of the same block share a table. If a block's
                    // circuits are not adjacent, that block gets a second table and its numbering
                    // starts again at 1.
                    if ((b != bPrev))
                    {
                        n = 1;
                        // This closes the previous block's table. The first block has nothing to
                        // close.
                        if (bPrev != null)
                        {
                            HorLine = "+";
                            // The segments produce fields of 5, name width minus one, 11 and 13
                            // characters, which match the row format below.
                            HorLine = HorLine.PadRight(6, '-') + HorLine.PadRight(maxLengthReceptCircLength, '-') +
                                      HorLine.PadRight(12, '-') + HorLine.PadRight(14, '-') + "+";
                            textWriter.WriteLine(HorLine);
                        }
                        bPrev = b;
                        // With a null block, b?.Name passes null, and string.Format renders it as
                        // empty text.
                        textWriter.WriteLine(Environment.NewLine + string.Format(Resources.InputBlockDelayTimes, b?.Name, b?.LzgName));
                        HorLine = "+";
                        HorLine = HorLine.PadRight(6, '-') + HorLine.PadRight(maxLengthReceptCircLength, '-') +
                                  HorLine.PadRight(12, '-') + HorLine.PadRight(14, '-') + "+";
                        textWriter.WriteLine(HorLine);
                        textWriter.WriteLine(string.Format($"|{{0,-5:s}}|{{1,-{(maxLengthReceptCircLength - 1)}:s}}|{{2,-11:s}}|{{3,-13:s}}|",
                            "N", Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Имя, Resources.DTOper,
                            Resources.DTReturn));
                        HorLine = "+";
                        HorLine = HorLine.PadRight(6, '-') + HorLine.PadRight(maxLengthReceptCircLength, '-') +
                                  HorLine.PadRight(12, '-') + HorLine.PadRight(14, '-') + "+";
                        textWriter.WriteLine(HorLine);
                    }
                    // The row label is the DT resource followed by a running number. The number
                    // starts at 1 for each block, and the times are printed in milliseconds.
                    textWriter.WriteLine(string.Format($"|{{0,-5:s}}|{{1,-{(maxLengthReceptCircLength - 1)}:s}}|{{2,-11:s}}|{{3,-13:s}}|", Resources.DT + (n++),
                        czgConfig.BlockList.ReceptCircuits[i].Name, czgConfig.BlockList.ReceptCircuits[i].WorkDtValueInMs.ToString(),
                        czgConfig.BlockList.ReceptCircuits[i].ReturnDtValueInMs.ToString()));
                }
                // Inside the loop a table is closed only when the next block begins, so the last
                // table is closed here.
                HorLine = "+";
                HorLine = HorLine.PadRight(6, '-') + HorLine.PadRight(maxLengthReceptCircLength, '-') +
                          HorLine.PadRight(12, '-') + HorLine.PadRight(14, '-') + "+";
                textWriter.WriteLine(HorLine);
            }
            else if (cfg is CzgConfig2)
            {
                var czgConfig = cfg as CzgConfig2;
                // An empty list must return before Max below, which throws on an empty sequence.
                if (czgConfig.BlockList.ReceptCircuits.Count == 0)
                    return;
                ICzgBlock bParent = null;
                ICzgBlock bParentPrev = null;
                int n = 1;
                string HorLine = "";
                int maxLengthReceptCircLength = Math.Max(czgConfig.BlockList.ReceptCircuits.Max(i => i.Name.Length) + 1, 33);
                for (int i = 0; i < czgConfig.BlockList.ReceptCircuits.Count; i++)
                {
                    // Here grouping uses the circuit's Owner. The reference is compared with the
                    // previous one just as in the branch above.
                    bParent = (czgConfig.BlockList.ReceptCircuits[i]).Owner;
                    if ((bParent != bParentPrev))
                    {
                        n = 1;
                        if (bParentPrev != null)
                        {
                            HorLine = "+";
                            HorLine = HorLine.PadRight(6, '-') + HorLine.PadRight(maxLengthReceptCircLength, '-') +
                                      HorLine.PadRight(12, '-') + HorLine.PadRight(14, '-') + "+";
                            textWriter.WriteLine(HorLine);
                        }
                        bParentPrev = bParent;
                        textWriter.WriteLine(Environment.NewLine +
                                             string.Format(Resources.InputBlockDelayTimes, bParent.Name, bParent.LzgName));
                        HorLine = "+";
                        HorLine = HorLine.PadRight(6, '-') + HorLine.PadRight(maxLengthReceptCircLength, '-') +
                                  HorLine.PadRight(12, '-') + HorLine.PadRight(14, '-') + "+";
                        textWriter.WriteLine(HorLine);
                        textWriter.WriteLine(string.Format($"|{{0,-5:s}}|{{1,-{(maxLengthReceptCircLength - 1)}:s}}|{{2,-11:s}}|{{3,-13:s}}|",
                            "N", Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Имя, Resources.DTOper,
                            Resources.DTReturn));
                        HorLine = "+";
                        HorLine = HorLine.PadRight(6, '-') + HorLine.PadRight(maxLengthReceptCircLength, '-') +
                                  HorLine.PadRight(12, '-') + HorLine.PadRight(14, '-') + "+";
                        textWriter.WriteLine(HorLine);
                    }
                    // TimeSpan values are shown as total milliseconds. For example, a 20 ms delay
                    // prints as "20".
                    textWriter.WriteLine(string.Format($"|{{0,-5:s}}|{{1,-{(maxLengthReceptCircLength - 1)}:s}}|{{2,-11:s}}|{{3,-13:s}}|", Resources.DT + (n++),
                        czgConfig.BlockList.ReceptCircuits[i].Name, czgConfig.BlockList.ReceptCircuits[i].WorkDt.TotalMilliseconds.ToString(),
                        czgConfig.BlockList.ReceptCircuits[i].ReturnDt.TotalMilliseconds.ToString()));
                }
                HorLine = "+";
                HorLine = HorLine.PadRight(6, '-') + HorLine.PadRight(maxLengthReceptCircLength, '-') +
                          HorLine.PadRight(12, '-') + HorLine.PadRight(14, '-') + "+";
                textWriter.WriteLine(HorLine);

                // After the receive circuits, each real digital output block gets its own table.
                // That table has only a return-delay column and reuses the name width computed
                // from the receive circuits.
                var lDigitalOut = czgConfig.BlockList.GetRealDigitalOutputsBlocks;
                foreach (var dOut in lDigitalOut)
                {
                    textWriter.WriteLine(Environment.NewLine + string.Format(Resources.OutputBlockDelayTimes, dOut.Name, dOut.LzgName));
                    HorLine = "+";
                    HorLine = HorLine.PadRight(6, '-') + HorLine.PadRight(maxLengthReceptCircLength, '-') +
                              HorLine.PadRight(14, '-') + "+";
                    textWriter.WriteLine(HorLine);
                    textWriter.WriteLine(string.Format($"|{{0,-5:s}}|{{1,-{(maxLengthReceptCircLength - 1)}:s}}|{{2,-13:s}}|", "N",
                        Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Имя, Resources.DTReturn));
                    HorLine = "+";
                    HorLine = HorLine.PadRight(6, '-') + HorLine.PadRight(maxLengthReceptCircLength, '-') +
                              HorLine.PadRight(14, '-') + "+";
                    textWriter.WriteLine(HorLine);
                    // Numbering restarts for each output block. Only circuits of type
                    // CzgRelayBlockCircuit are listed.
                    n = 1;
                    foreach (var r in dOut.Circuits.OfType<CzgRelayBlockCircuit>())
                        textWriter.WriteLine(
                            string.Format($"|{{0,-5:s}}|{{1,-{(maxLengthReceptCircLength - 1)}:s}}|{{2,-13:s}}|",
                                Resources.DT + (n++),
                                r.Name, r.ReturnDt.TotalMilliseconds.ToString()));
                    HorLine = "+";
                    HorLine = HorLine.PadRight(6, '-') + HorLine.PadRight(maxLengthReceptCircLength, '-') +
                              HorLine.PadRight(14, '-') + "+";
                    textWriter.WriteLine(HorLine);
                }
            }
        } 

        /// <summary>
        /// Draws a generic table whose widths come from the data. The sign of each
        /// columnAlignedWidths value sets the alignment: negative means left and positive means
        /// right. Its absolute value is a minimum width.
        /// </summary>
        private static void DrawTxtTable(TextWriter textWriter,
            IList<string> columnsHeaders,
            IList<int> columnAlignedWidths,
            IList<IList<string>> dataTableRows)
        {
            var lineCount = dataTableRows.Count;
            // With no rows nothing is drawn, not even the header. This also keeps Max from running
            // on an empty sequence.
            if (lineCount == 0)
                return;
            var columnCount = columnsHeaders.Count;
            // A column's width is the largest of its longest cell, its header length, and the
            // absolute aligned width. Rows shorter than the column count contribute 0. Example:
            // header "Name", cells "A" and "Longer", and an aligned width of -3 give a width of 6.
            var columnsWidths = Enumerable.Range(0, columnCount)
                .Select(column => Math.Max(dataTableRows.Max(row => (column < row.Count)
                    ? GetStringLength(row[column])
                    : 0), Math.Max(GetStringLength(columnsHeaders[column]), Math.Abs(columnAlignedWidths[column]))))
                .ToList();
            DrawTxtTableHorizontLine(textWriter, columnsWidths);
            // An alignment of 1 for every column right-aligns all header cells, whatever the
            // column alignments are.
            DrawTxtTableRow(textWriter, columnsHeaders, columnsWidths, Enumerable.Repeat(1, columnCount).ToArray());
            DrawTxtTableHorizontLine(textWriter, columnsWidths);
            for (var row = 0; row < lineCount; ++row)
            {
                DrawTxtTableRow(textWriter, dataTableRows[row], columnsWidths, columnAlignedWidths);
            }
            DrawTxtTableHorizontLine(textWriter, columnsWidths);
        }

        private static int GetStringLength(string str)
        {
            // Null and empty strings both count as length 0.
            return !string.IsNullOrEmpty(str) ? str.Length : 0;
        }

        private static void DrawTxtTableHorizontLine(TextWriter textWriter, IEnumerable<int> colsWidths)
        {
            // Example: widths [3, 5] produce "+---+-----+".
            textWriter.Write("+");
            foreach (int colWidth in colsWidths)
            {
                textWriter.Write(string.Empty.PadRight(colWidth, '-'));
                textWriter.Write("+");
            }
            textWriter.WriteLine();
        }

        private static void DrawTxtTableRow(TextWriter textWriter, IEnumerable<string> rowData, IList<int> columnWidths, IList<int> columnAlignments)
        {
            textWriter.Write("|");
            int cellCount = 0;
            foreach (var cell in rowData)
            {
                // The width times the sign of the alignment value becomes the composite-format
                // alignment. Example: a width of 6 with an alignment of -3 gives "{0,-6}|", a
                // left-aligned cell. An alignment of 0 gives "{0,0}|", which adds no padding.
                int alignment = columnWidths.ItemAtOrDefault(cellCount, 1) * Math.Sign(columnAlignments.ItemAtOrDefault(cellCount, 1));
                string format = "{0," + alignment + "}|";
                // A null cell is written as an empty cell padded to the column width.
                textWriter.Write(format, cell ?? string.Empty);
                ++cellCount;
            }
            textWriter.WriteLine();

        }

        private static string ConvertTerminalEncodingToUnicode(string s, Encoding encoding)
        {
            // Code page 65001 is UTF-8, so strings pass through unchanged. Other encodings get ∑
            // replaced by E, ≡ by =, and both ∆ and Δ by d.
            return encoding.CodePage == 65001 ? s : s.Replace('∑', 'E').Replace('≡', '=').Replace('∆', 'd').Replace('Δ', 'd');
        }
    }
}
