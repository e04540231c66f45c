/*
 * Writes a fixed-width plain-text report of a CZGConfig to a TextWriter, one section after
 * another. The first sections are always written: the two COM ports, hardware and software
 * synchronization, and the oscillography parameters. Each table after them is written only when
 * its source list is non-empty, and each one builds its border string from measured column widths
 * so that borders line up with the padded rows. The relay route matrix section fills sortedBlocks
 * and maxLength, and the per-block circuit matrices read them afterwards, so those two sections
 * must stay in this order. Labels come from Resources, and most values come from each parameter's
 * OldValue; SwitchResReport and DTReport add the final sections.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.Reports
{
    public partial class CzgConfigUstavkaTxtReportGenerator
    {
        /// <summary>
        /// Writes every section straight to textWriter with no buffering, so a writer exception
        /// leaves a partial report. useBlocks only turns on the per-block circuit matrices; every
        /// other section depends on config contents alone.
        /// </summary>
        public void GenerateReport(TextWriter textWriter, CZGConfig config, bool useBlocks)
        {
            // The argument starts with a newline and is right-aligned to width 40, so the padding
            // spaces go before the newline. They end the preceding line, and the title itself
            // starts at column 0 (a 6-char title gives 33 spaces, a newline, then the title).
            textWriter.WriteLine(string.Format("{0,40:s}", Environment.NewLine + Resources.Melrevio_ARM_ReportStr6));
            // Two fixed passes cast i to COMPortIndex (0 and 1) and print the labels COM1 and
            // COM2; the same terminal address is repeated in both blocks.
            for (int i = 0; i < 2; i++)
            {
                textWriter.WriteLine(string.Format("{0,-40:s}  COM{1:D}", Resources.Melrevio_ARM_ReportStr7, i + 1));
                textWriter.WriteLine(string.Format("{0,-40:s}  {1:D}", Resources.Melrevio_ARM_ReportStr8, config.Soft.TerminalAddress));
                // Port speed is the only value here that differs between the two passes; the ":D"
                // format needs Speed to be an integral type.
                textWriter.WriteLine(string.Format("{0,-40:s}  {1:D}", Resources.Melrevio_ARM_ReportStr9, config.Soft.GetComPort((COMPortIndex)i).Speed));
                textWriter.WriteLine("");
            }

            textWriter.WriteLine(
                string.Format("{0,40:s}",
                    Environment.NewLine + Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Параметры_синхронизации));
            textWriter.WriteLine(string.Format("{0,-40:s}  {1}", "Аппаратная синхронизация ",
                config.Soft.HardwareSynchronization.SyncEnable
                    ? Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_разрешена
                    : Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_запрещена));
            // Details are written only when sync is enabled and a source circuit is set; if the
            // circuit is null, only the enabled/disabled line appears.
            if (config.Soft.HardwareSynchronization.SyncEnable)
                if (config.Soft.HardwareSynchronization.SyncSignalSourceReceptCircuit != null)
                {
                    textWriter.WriteLine(string.Format("{0,-40:s}  {1}",
                        Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Номер_приемной_цепи_,
                        config.Soft.HardwareSynchronization.SyncSignalSourceReceptCircuit.Name));
                    // The switch has no default, so any edge value other than Negative or Positive
                    // writes no reaction line.
                    switch (config.Soft.HardwareSynchronization.FixSyncSignalEdge)
                    {
                        case HardwareSyncSignalEdge.Negative:
                            textWriter.WriteLine(string.Format("{0,-40:s}  {1}",
                                Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Реакция_,
                                Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_на_спад));
                            break;
                        case HardwareSyncSignalEdge.Positive:
                            textWriter.WriteLine(string.Format("{0,-40:s}  {1}",
                                Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Реакция_,
                                Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_на_фронт));
                            break;
                    }

                    textWriter.WriteLine(string.Format("{0,-40:s}  {1}",
                        Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Значение_выдержки_времени_,
                        config.Soft.HardwareSynchronization.TimeDelay));
                    textWriter.WriteLine(string.Format("{0,-40:s}  {1}",
                        Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Калибровочное_значение_,
                        config.Soft.HardwareSynchronization.Calibration));
                }

            // WriteLine of Environment.NewLine emits two line breaks, which leaves one blank line
            // before the software-sync block.
            textWriter.WriteLine(Environment.NewLine);
            // Software sync counts as enabled when an interface is assigned; no separate flag is
            // read.
            if (config.InterfaceList.SyncInterface != null)
            {
                textWriter.WriteLine(string.Format("{0,-40:s}  {1}",
                    Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Программная_синхронизация,
                    Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_разрешена));
                textWriter.WriteLine(string.Format("{0,-40:s}  {1}",
                    Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Синхронизация_через_,
                    config.InterfaceList.SyncInterface.Name));
                textWriter.WriteLine(string.Format("{0,-40:s}  {1}",
                    Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Корректировка__в_мс__,
                    config.Soft.SoftwareSynchronization.TimeCorrection));
            }
            else
            {
                textWriter.WriteLine(string.Format("{0,-40:s}  {1}",
                    Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Программная_синхронизация,
                    Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_запрещена));
            }

            textWriter.WriteLine(string.Format("{0,40:s}", Environment.NewLine + Resources.Melrevio_ARM_ReportStr61 + ":"));

            string value;
            value = config.Soft.OscillographParameters.OscillographyTime_Param.OldValue.ToString("F2");
            // The value column is left-aligned to 8 characters before the unit text, so a time of
            // 1.5 prints as "1.50" followed by 4 spaces.
            textWriter.WriteLine(string.Format("{0,-40:s}  {1,-8} {2}", Resources.Melrevio_ARM_ReportStr62 + ":", value,
                Resources.Melrevio_ARM_ReportStr65));
            value = config.Soft.OscillographParameters.PreModeOscillographyTime_Param.OldValue.ToString("F2");
            textWriter.WriteLine(string.Format("{0,-40:s}  {1,-8} {2}", Resources.Melrevio_ARM_ReportStr63 + ":", value,
                Resources.Melrevio_ARM_ReportStr65));
            value = config.Soft.OscillographParameters.MaxOscillogramCount_Param.ToString();
            textWriter.WriteLine(string.Format("{0,-40:s}  {1,-8}", Resources.Melrevio_ARM_ReportStr64 + ":", value));

            // sp is reused as the border string for every table below, and each table rebuilds it
            // before its first use.
            string sp = "+";
            int index = 0;

            // список ДТ
            if (config.DTList.Any())
            {
                textWriter.WriteLine(string.Format("{0,-35:s}", Environment.NewLine + Resources.Melrevio_ARM_ReportStr10));
                // "+" padded to 34 with dashes, then "+", gives 35 characters. This matches a row
                // of 1+5+1+10+1+16+1 = 35 characters.
                sp = sp.PadRight(34, '-') + "+";
                textWriter.WriteLine(sp);
                textWriter.WriteLine(string.Format("|{0,-5:s}|{1,-10:s}|{2,-16:s}|", "DT",
                    Resources.Melrevio_ARM_ReportStr11, Resources.Melrevio_ARM_ReportStr12));
                textWriter.WriteLine(sp);
                foreach (var dt in config.DTList)
                {
                    // Rows are numbered DT1, DT2, ... in list order; the type column shows one
                    // resource text for CZGDTType.Work and the other for every other type.
                    textWriter.WriteLine(string.Format("|{0,-5:s}|{1,-10:s}|{2,-16:s}|", "DT" + (index + 1),
                        dt.DTValue_Param.OldValue.ToString("F3"),
                        dt.DTType_Param.OldValue == CZGDTType.Work
                            ? Resources.Melrevio_ARM_ReportStr13
                            : Resources.Melrevio_ARM_ReportStr14));
                    ++index;
                }
                textWriter.WriteLine(sp);
            }

             // Коэффициенты пересчета
            
            var adcBlockChannels = config.ADCBlockChannelList.GetAdcChannels(CZGADCBlockIndex.First);
             
            // Only the first ADC block's channel list gates this table, but each row also reads
            // the second block's channel with the same index.
            if (adcBlockChannels != null && adcBlockChannels.Any())
            {
                textWriter.WriteLine(string.Format("{0,50:s}", Environment.NewLine + Resources.Melrevio_ARM_ReportStr15));
                sp = "+";
                // Both PadRight calls run on sp while it is still "+", so the border is two
                // 25-char segments plus a closing "+": 51 characters, the same as a row of
                // 1+13+1+10+1+13+1+10+1.
                sp = sp.PadRight(25, '-') + sp.PadRight(25, '-') + "+";
                textWriter.WriteLine(sp);
                textWriter.WriteLine(string.Format("|{0,-13:s}|{1,-10:s}|{2,-13:s}|{3,-10:s}|",
                    Resources.Melrevio_ARM_ReportStr16, Resources.Melrevio_ARM_ReportStr17,
                    Resources.Melrevio_ARM_ReportStr16, Resources.Melrevio_ARM_ReportStr17));
                textWriter.WriteLine(sp);
                index = 0;
                // The table always has 48 rows, whatever the channel lists hold. Row i pairs
                // channel i of block 1 ("1 - i+1") with channel i of block 2 ("2 - i+1"), both
                // coefficients printed with 4 decimals.
                for (int i = 0; i < 48; i++)
                {
                    textWriter.WriteLine(string.Format("|{0,-13:s}|{1,-10:s}|{2,-13:s}|{3,-10:s}|",
                        "1 - " + (i + 1),
                        config.ADCBlockChannelList.GetADCChannel(CZGADCBlockIndex.First, i).Coeff_Param.OldValue.ToString("F4"),
                        "2 - " + (i + 1),
                        config.ADCBlockChannelList.GetADCChannel(CZGADCBlockIndex.Second, i).Coeff_Param.OldValue.ToString("F4")));
                    ++index;
                }
                textWriter.WriteLine(sp);
            }

            // список цепей
            if (config.ChainList.Any())
            {
                // The name column width is the longest chain name plus 6, which leaves room for a
                // "NN. " number prefix. With a 10-char longest name it is 16, the border is
                // 10+16+1 = 27 characters, and the name column in the rows is 15 wide.
                int maxNameLen = 0;
                foreach (var ch in config.ChainList)
                    if (ch.Name_Param.OldValue.Length + 6 > maxNameLen)
                        maxNameLen = ch.Name_Param.OldValue.Length + 6;
                textWriter.WriteLine(string.Format("{0,-50:s}", Environment.NewLine + Resources.Melrevio_ARM_ReportStr18));
                sp = "+";
                sp = sp.PadRight(10, '-') + sp.PadRight(maxNameLen, '-') + "+";
                textWriter.WriteLine(sp);
                // The alignment width goes into the format string by concatenation because
                // composite formatting does not accept a runtime width argument.
                textWriter.WriteLine(string.Format("|{0,-9:s}|{1,-" + (maxNameLen - 1) + ":s}|",
                    Resources.Melrevio_ARM_ReportStr19, Resources.Melrevio_ARM_ReportStr20));
                textWriter.WriteLine(sp);
                for (int ch = 0; ch < config.ChainList.Count; ch++)
                {
                    textWriter.WriteLine(string.Format("|{0,-9:s}|{1,-" + (maxNameLen - 1) + ":s}|",
                        config.ChainList[ch].Oscillography_Param.OldValue ? "    +" : "",
                        (ch + 1) + ". " + config.ChainList[ch].Name_Param.OldValue));
                }
                textWriter.WriteLine(sp);
            }

            // список векторов
            if (config.VectorList.Any())
            {
                // Each width is the larger of the header text and the widest value. Names get +6
                // for the "N. " prefix and nominals get +6 padding; the transformation column has
                // no extra space.
                var vct1Len = Math.Max(Resources.Melrevio_ARM_ReportStr22.Length,
                    config.VectorList.Max(x => x.Name_Param.OldValue.Length)) + 6;
                var vct2Len = Math.Max(Resources.Melrevio_ARM_ReportStr23.Length,
                    config.VectorList.Max(x => x.Nominal_Param.OldValue.ToString("F4").Length)) + 6;
                var vct3Len = Math.Max(Resources.Melrevio_ARM_ReportStr24.Length,
                    config.VectorList.Max(x => x.Transformation_Param.OldValue.ToString("F2").Length));

                textWriter.WriteLine(string.Format("{0,40:s}", Environment.NewLine + Resources.Melrevio_ARM_ReportStr21));
                sp = "+";
                // Each PadRight(len + 1) on "+" yields "+" followed by len dashes, so each segment
                // matches "|" plus a len-wide cell.
                sp = sp.PadRight(vct1Len + 1, '-') + sp.PadRight(vct2Len + 1, '-') + sp.PadRight(vct3Len + 1, '-') + "+";
                textWriter.WriteLine(sp);
                textWriter.WriteLine(string.Format("|{0,-" + vct1Len + ":s}|{1,-" + vct2Len +
                                                   ":s}|{2,-" + vct3Len + ":s}|",
                    Resources.Melrevio_ARM_ReportStr22, Resources.Melrevio_ARM_ReportStr23, Resources.Melrevio_ARM_ReportStr24));
                textWriter.WriteLine(sp);
                for (int vc = 0; vc < config.VectorList.Count; vc++)
                {
                    textWriter.WriteLine(string.Format("|{0,-" + vct1Len + ":s}|{1,-" + vct2Len +
                                                       ":s}|{2,-" + vct3Len + ":s}|",
                        (vc + 1) + ". " + config.VectorList[vc].Name_Param.OldValue,
                        config.VectorList[vc].Nominal_Param.OldValue.ToString("F4"),
                        config.VectorList[vc].Transformation_Param.OldValue.ToString("F2")));
                }
                textWriter.WriteLine(sp);
            }
            
            // матрица реле
            int maxLength = 0;
            // These three values are declared outside the matrix branch because the per-block
            // section below reads them. If that branch is skipped, they stay empty, 0 and empty.
            var sortedBlocks = new List<CZGBlock>();
            var routeMatrixHeader = string.Empty;
            if (config.Matrix.Any() && config.BlockList.Any())
            {
                sortedBlocks.AddRange(config.BlockList.GetBlocksSortedByName());
                // The name column is one character wider than the longer of its header and the
                // longest matrix row name.
                maxLength = Math.Max(Resources.Melrevio_ARM_ReportStr29.Length,
                    config.Matrix.Max(x => x.Name_Param.OldValue.Length)) + 1;
                // len is the width of the left-hand columns: the "| N" column, the name column and
                // the flag header text. It sets the left border segment and the padding of the
                // footer labels.
                int len = 7 + maxLength + Resources.Melrevio_ARM_ReportStr30.Length;
                textWriter.WriteLine(string.Format("{0,50:s}", Environment.NewLine + Resources.Melrevio_ARM_ReportStr25));
                // Each block cell is 11 characters plus "|", so the block area is 12 per block,
                // minus the last bar, which becomes "+". Three blocks give 35 dashes and a "+".
                routeMatrixHeader = "+" + "-".PadLeft(len, '-') + "+" + "-".PadLeft(12 * sortedBlocks.Count - 1, '-') +
                                    "+";
                textWriter.WriteLine(routeMatrixHeader);
                sp = "|" + Resources.Melrevio_ARM_ReportStr26.PadRight(maxLength + 8, ' ') +
                    Resources.Melrevio_ARM_ReportStr27 +
                    Resources.Melrevio_ARM_ReportStr28.PadRight(12 * sortedBlocks.Count - 1, ' ') + "|";
                textWriter.WriteLine(sp);
                textWriter.WriteLine(routeMatrixHeader);
                sp = "| N".PadRight(8, ' ') + "|" + Resources.Melrevio_ARM_ReportStr29.PadRight(maxLength,
                    ' ') + Resources.Melrevio_ARM_ReportStr30;
                // Each block header is the resource prefix plus the block name, trimmed and padded
                // to 11. A longer name is not cut, so that column grows and no longer lines up
                // with the border.
                sp = sortedBlocks.Aggregate(sp, (current, t) =>
                    current + (Resources.Melrevio_ARM_ReportStr31 + t.Name_Param.OldValue).Trim().PadRight(11, ' ') +
                    "|");
                textWriter.WriteLine(sp);
                textWriter.WriteLine(routeMatrixHeader);
                for (int i = 0; i < config.Matrix.Count; i++)
                {
                    // The row label is "| I" plus the 1-based position padded to 8. Five flag
                    // cells follow (registration, oscillography enable, oscillography start, ASU
                    // enable, ASU fixing), each "+ " when set and "  " when not.
                    string row = ("| I" + (i + 1))
                        .PadRight(8, ' ') + "|" + config.Matrix[i].Name_Param.OldValue.PadRight(
                            maxLength, ' ') +
                        (config.Matrix[i].RegistrationState.GetRegistration() ? "|+ |" : "|  |") +
                        (config.Matrix[i].OscillographyEnable_Param.OldValue ? "+ |" : "  |") +
                        (config.Matrix[i].OscillographyStart_Param.OldValue ? "+ |" : "  |") +
                        (config.Matrix[i].ASUEnable_Param.OldValue ? "+ |" : "  |") +
                        (config.Matrix[i].ASUFixing_Param.OldValue ? "+ " : "  ") + "|  |";
                    // Each block cell is "0x" plus 8 hex digits plus " |", which is 12 characters.
                    // OutputBits of 5 prints "0x00000005 |", and a row with no entry for the block
                    // prints all zeros.
                    foreach (var block in sortedBlocks)
                        row = config.Matrix[i].MatrixRow[block] != null
                            ? row + "0x" + config.Matrix[i].MatrixRow[block].OutputBits_Param.OldValue.ToString("X8") + " |"
                            : row + "0x00000000 |";
                    textWriter.WriteLine(row);
                }
                textWriter.WriteLine(routeMatrixHeader);
                // The three footer rows list each block's OutputFixMask, OutputEnableMask and
                // RelayMask in the same 12-char hex cells, under labels padded to 1 + len.
                sp = Resources.Melrevio_ARM_ReportStr32.PadRight(1 + len, ' ') + "|";
                sp = sortedBlocks.Aggregate(sp,
                    (current, t) => current + "0x" + t.OutputFixMask.ToString("X8") + " |");
                textWriter.WriteLine(sp);
                textWriter.WriteLine(routeMatrixHeader);
                sp = Resources.Melrevio_ARM_ReportStr33.PadRight(1 + len, ' ') + "|";
                sp = sortedBlocks.Aggregate(sp,
                    (current, t) => current + "0x" + t.OutputEnableMask.ToString("X8") + " |");
                textWriter.WriteLine(sp);
                textWriter.WriteLine(routeMatrixHeader);
                sp = Resources.Melrevio_ARM_ReportStr34.PadRight(1 + len, ' ') + "|";
                sp = sortedBlocks.Aggregate(sp, (current, t) => current + "0x" + t.RelayMask.ToString("X8") + " |");
                textWriter.WriteLine(sp);
                textWriter.WriteLine(routeMatrixHeader);
                // The legend lines are written once after the relay matrix, and only when the
                // matrix was written.
                textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr35);
                textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr36);
                textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr37 + Environment.NewLine);
                textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr38);
                textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr39);
                textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr40 + Environment.NewLine);
            }

            // формирование матриц цепей по каждому присоединению
            if (useBlocks && config.BlockList.Any())
            {
                // sortedBlocks was filled only in the relay-matrix branch. If config.Matrix is
                // empty, the loop does nothing, but the legend after it is still written. Blocks
                // with Address of 0 or less are skipped.
                foreach (var block in sortedBlocks)
                    if (block.Address > 0)
                    {
                        textWriter.WriteLine(string.Format("{0,50:s}",
                            Environment.NewLine + Resources.Melrevio_ARM_ReportStr41 + block.Name + Environment.NewLine));
                        // Each circuit adds a 2-char cell plus "+". The left segment reuses
                        // maxLength from the relay matrix, so names line up with that table.
                        routeMatrixHeader = "+" + "-".PadLeft(maxLength + 7 + 1, '-') + "+--+--+--+--------+";
                        routeMatrixHeader = block.Circuits.Aggregate(routeMatrixHeader,
                            (current, t) => current + "--+");
                        textWriter.WriteLine(routeMatrixHeader);
                        string rowNames = "|" +
                                          Resources.Melrevio_ARM_ReportStr42.PadRight(maxLength + 7 + 1, ' ')
                                          + Resources.Melrevio_ARM_ReportStr27;
                        // Circuit numbers are right-aligned in 2 characters (" 1|" ... "12|"); a
                        // number above 99 widens its cell past the border.
                        for (int i = 0; i < block.Circuits.Count; i++)
                            rowNames += (i + 1).ToString().PadLeft(2, ' ') + "|";
                        textWriter.WriteLine(rowNames);
                        textWriter.WriteLine(routeMatrixHeader);
                        sp = "| N".PadRight(8, ' ') + "|" + Resources.Melrevio_ARM_ReportStr43.PadRight(maxLength,
                            ' ') + Resources.Melrevio_ARM_ReportStr30;
                        // Bit r of the block masks sets the circuit letter: S when both enable and
                        // fix are set, R when only enable is set, and X when enable is clear. With
                        // enable 0b101 and fix 0b001, circuits 1..3 print S, X, R.
                        for (int r = 0; r < block.Circuits.Count; r++)
                            if ((block.OutputEnableMask & (1 << r)) > 0)
                                if ((block.OutputFixMask & (1 << r)) > 0)
                                    sp += " S|";
                                else
                                    sp += " R|";
                            else
                                sp += " X|";
                        textWriter.WriteLine(sp);
                        textWriter.WriteLine(routeMatrixHeader);
                        for (int i = 0; i < config.Matrix.Count; i++)
                        {
                            // The left part matches the relay-matrix row, but the name here comes
                            // from Name and not Name_Param.OldValue.
                            string row = ("| I" + (i + 1))
                                .PadRight(8, ' ') + "|" +
                                         config.Matrix[i].Name.PadRight(maxLength, ' ') +
                                         (config.Matrix[i].RegistrationState.GetRegistration() ? "|+ |" : "|  |") +
                                         (config.Matrix[i].OscillographyEnable_Param.OldValue ? "+ |" : "  |") +
                                         (config.Matrix[i].OscillographyStart_Param.OldValue ? "+ |" : "  |") +
                                         (config.Matrix[i].ASUEnable_Param.OldValue ? "+ |" : "  |") +
                                         (config.Matrix[i].ASUFixing_Param.OldValue ? "+ " : "  ") + "|  |";
                            // A circuit cell is "_+|" when bit r is set in this input's OutputBits
                            // for this block. It is "__|" when the bit is clear or the input has
                            // no row for the block.
                            for (int r = 0; r < block.Circuits.Count; r++)
                                if (config.Matrix[i].MatrixRow[block] != null &&
                                    (config.Matrix[i].MatrixRow[block].OutputBits_Param.OldValue & (1 << r)) > 0)
                                    row += "_+|";
                                else
                                    row += "__|";
                            textWriter.WriteLine(row);
                        }
                        textWriter.WriteLine(routeMatrixHeader);
                        // The circuit-number row is repeated under the table so the numbers can be
                        // read at both ends.
                        textWriter.WriteLine(rowNames);
                        textWriter.WriteLine(routeMatrixHeader);
                    }
                // This legend is written once after all blocks, including when no block qualified.
                textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr35);
                textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr36);
                textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr37 + Environment.NewLine);
                textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr44);
                textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr45);
                textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr46 + Environment.NewLine);
                textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr38);
                textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr39);
                textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr40 + Environment.NewLine);
            }

            // список защит
            if (config.ProtectList.Any())
            {
                // The on/off and protection-name columns have floors of 9 and 39. The other three
                // columns are sized from every ustavka of every protection.
                var wsablLen = Math.Max(Resources.Melrevio_ARM_ReportStr48.Length, 9);
                var nameLen =
                    Math.Max(Resources.Melrevio_ARM_ReportStr49.Length, 39);
                // Max over the flattened ustavka lists throws InvalidOperationException when
                // protections exist but none of them has an ustavka.
                var ustValLen =
                    Math.Max(Resources.Melrevio_ARM_ReportStr50.Length,
                        config.ProtectList.SelectMany(x => x.UstavkaList).Max(x => x.Name.Length));
                var unitLen =
                    Math.Max(Resources.Melrevio_ARM_ReportStr51.Length,
                        config.ProtectList.SelectMany(x => x.UstavkaList).Max(x => x.Value_Param.OldValue.ToString("F4").Length));
                var unitTypeLen =
                    Math.Max(Resources.Melrevio_ARM_ReportStr52.Length,
                        config.ProtectList.SelectMany(x => x.UstavkaList).Max(u => u.Unit.Name.Length));

                textWriter.WriteLine(string.Format("{0,50:s}", Environment.NewLine + Resources.Melrevio_ARM_ReportStr47));
                sp = "+";
                sp = sp.PadRight(wsablLen + 1, '-') + sp.PadRight(nameLen + 1, '-') + sp.PadRight(ustValLen + 1, '-') +
                     sp.PadRight(unitLen + 1, '-') + sp.PadRight(unitTypeLen + 1, '-') + "+";
                textWriter.WriteLine(sp);
                textWriter.WriteLine(string.Format("|{0,-" + wsablLen + ":s}|{1,-" + nameLen + ":s}|{2,-" + ustValLen +
                                                   ":s}|{3,-" + unitLen + ":s}|{4,-" + unitTypeLen + ":s}|",
                    Resources.Melrevio_ARM_ReportStr48, Resources.Melrevio_ARM_ReportStr49, Resources.Melrevio_ARM_ReportStr50,
                    Resources.Melrevio_ARM_ReportStr51, Resources.Melrevio_ARM_ReportStr52));
                textWriter.WriteLine(sp);
                foreach (var protect in config.ProtectList)
                {
                    // The header row of each protection shows " +" when WorkState is On and " -"
                    // otherwise, with the three ustavka columns left empty.
                    textWriter.WriteLine(string.Format("|{0,-" + wsablLen + ":s}|{1,-" + nameLen + ":s}|{2,-" + ustValLen +
                                                       ":s}|{3,-" + unitLen + ":s}|{4,-" + unitTypeLen + ":s}|",
                        protect.WorkState_Param.OldValue == CZGProtectWorkState.On ? " +" : " -", protect.Name_Param.OldValue,
                        "", "", ""));
                    foreach (var input in protect.InputList)
                    {
                        // Inputs without a binding are skipped. A bound input prints its name
                        // padded to 25 and its nominal, in F4 and left-padded to 10, in
                        // parentheses: 37 characters, which fits the minimum name width of 39.
                        if (input.Binding != null)
                            textWriter.WriteLine(string.Format("|{0,-" + wsablLen + ":s}|{1,-" + nameLen +
                                                               ":s}|{2,-" + ustValLen + ":s}|{3,-" + unitLen +
                                                               ":s}|{4,-" + unitTypeLen + ":s}|", "",
                                input.Binding.Name_Param.OldValue.PadRight(25, ' ') +
                                "(" + input.Binding.Nominal_Param.OldValue.ToString("F4").PadLeft(10, ' ') + ")",
                                "", "", ""));
                    }
                    int iMinIndex = 0, uMinIndex = 0, iCount = 0;
                    if (CZGProtect.IsIntegralProtect(protect))
                    {
                        // The two indexes are filled through ref; iCount is taken only when
                        // iMinIndex > 0. Convert.ToInt32 rounds the Max of that ustavka to the
                        // nearest integer.
                        CZGProtect.GetIntegralProtectIndexes(protect, ref iMinIndex, ref uMinIndex);
                        if (iMinIndex > 0)
                            iCount =
                                Convert.ToInt32(
                                    protect.UstavkaList[iMinIndex].Max);
                    }

                    int ustavkaIndex = 0;
                    foreach (var ustavka in protect.UstavkaList)
                    {
                        var unitName = ustavka.Unit.Name;
                        // For nominal-based units, protections of type Protect use the linked
                        // unit's nominal name. Other types use "In" or "Un" based on the measurand
                        // of their first input's binding, and if the object is not a
                        // CZGReactingBody, the ?. makes both tests false and the unit name stays
                        // unchanged.
                        if (ustavka.UnitType_Param.OldValue == ProtectUstavkaUnitType.Nominal)
                        {
                            if (protect.ProtectType == CZGProtectType.Protect)
                                unitName = ustavka.LZGUstavka.Unit.NominalName;
                            else if ((protect as CZGReactingBody)?.InputList[0].Binding.MeasurandType == VectorMeasurandType.Current)
                                unitName = "In";
                            else if ((protect as CZGReactingBody)?.InputList[0].Binding.MeasurandType == VectorMeasurandType.Voltage)
                                unitName = "Un";
                        }

                        // For integral protections, ustavki with index from uMinIndex +
                        // 2*iMinIndex through uMinIndex + 2*iCount are not printed. With uMinIndex
                        // 2, iMinIndex 3 and iCount 5, indexes 8 to 12 are hidden.
                        if (iMinIndex <= 0 || (ustavkaIndex < (uMinIndex + iMinIndex * 2)) ||
                            (ustavkaIndex > (uMinIndex + iCount * 2)))
                            textWriter.WriteLine(string.Format("|{0,-" + wsablLen + ":s}|{1,-" + nameLen +
                                                               ":s}|{2,-" + ustValLen + ":s}|{3,-" + unitLen +
                                                               ":s}|{4,-" + unitTypeLen + ":s}|",
                                "", "", ustavka.Name, ustavka.Value_Param.OldValue.ToString("F4"), unitName));

                        ++ustavkaIndex;
                    }
                    // A border follows each protection, which separates one protection's block of
                    // rows from the next.
                    textWriter.WriteLine(sp);
                }
            }

            // Матрица выходных реле для параметров и задач АСУ 

            var refImosList = config.Matrix.GetImosUsedByOffMatrix();



            // The table is written only when an off-matrix exists, has entries, and at least one
            // matrix input is referenced by it.
            if (config.OffMatrix != null && config.OffMatrix.Any() && refImosList.Any())
            {
                // Each off-circuit becomes a pair of short name and full name, and
                // AppendOffCircuits receives these pairs before the matrix title is written.
                List<IList<string>> offList =
                    config.OffMatrix.Select(
                        offCircuit => new[] {offCircuit.ShortName, offCircuit.Name}).Cast<IList<string>>().ToList();

                AppendOffCircuits(textWriter, offList);

                textWriter.WriteLine(Resources.Melrevio_ARM_MatrixOff);

                List<ICzgImos> imosList = new List<ICzgImos>();
                imosList.Clear();
                imosList.AddRange(refImosList);

                int maxRowLength = Math.Max(Resources.Melrevio_ARM_ReportStr16.Length,
                    imosList.Max(i => i.Name.Length));

                // Cells are as wide as the larger of the header text and the longest short name.
                // prefix holds cellWidth/2 underscores, which place a marker in the middle of its
                // cell.
                int cellWidth = Math.Max(Resources.Melrevio_ARM_ReportStr16.Length,
                    config.OffMatrix.Max(i => i.ShortName.Length));
                string prefix = "".PadLeft(cellWidth/2, '_');

                string sp1 = "+-----+" + "-".PadLeft(maxRowLength, '-') + "+";
                string tempRow = "|  #  |" + Resources.Melrevio_ARM_ReportStr16.PadRight(maxRowLength, ' ') + "|";


                foreach (var currentClrOut in config.OffMatrix)
                {
                    // Each short name is centred by left-padding it with (cellWidth - length)/2
                    // spaces and then right-padding to cellWidth. For cellWidth 8 and "Q1", that
                    // is 3 spaces, "Q1", then 3 spaces.
                    tempRow = tempRow +
                              ("".PadLeft((cellWidth - currentClrOut.ShortName.Length)/2) + currentClrOut.ShortName).PadRight(
                                  cellWidth, ' ') + "|";
                    sp1 = sp1 + "-".PadLeft(cellWidth, '-') + "+";
                }
                textWriter.WriteLine(sp1);
                textWriter.WriteLine(tempRow);
                textWriter.WriteLine(sp1);
                foreach (var imos in imosList)
                {
                    // "| I" plus the 1-based Index padded to 3, plus "|", gives 7 characters, the
                    // width of "|  #  |". The number comes from imos.Index, not from the row's
                    // position in the list.
                    string row = "| I" + (imos.Index + 1).ToString().PadRight(3, ' ') + "|";
                    row += imos.Name.PadRight(maxRowLength) + "|";
                    foreach (var currentClrOut in config.OffMatrix)
                    {
                        // True fills the cell with underscores, False puts "+" after the prefix,
                        // and ThirdState puts "?" there. With cellWidth 8, False gives "____+___".
                        // Any other value writes no cell, so that row comes out shorter.
                        switch (config.OffMatrix.GetValue(imos, currentClrOut))
                        {
                            case CZGOffMatrixValue.True:
                                row = row + prefix.PadRight(cellWidth, '_') + "|";
                                break;
                            case CZGOffMatrixValue.False:
                                row = row + (prefix + "+").PadRight(cellWidth, '_') + "|";
                                break;
                            case CZGOffMatrixValue.ThirdState:
                                row = row + (prefix + "?").PadRight(cellWidth, '_') + "|";
                                break;
                        }

                    }
                    textWriter.WriteLine(row);
                }
                textWriter.WriteLine(sp1);
            }



            // The two further sections are appended after everything above, and SwitchResReport
            // always comes before DTReport.
            SwitchResReport(textWriter, config);
            DTReport(textWriter, config);
        }
    }
}
