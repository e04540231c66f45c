/*
 * Builds the cell rows of three Word report tables: a list of off-matrix outputs, per-page tables
 * of which blocks drive which outputs in one settings group, and per-page parameter tables across
 * settings columns. Each method yields rows lazily as sequences of strings, header row first. The
 * first two read the shared _config, and the third reads only the model passed in. The matrix and
 * settings data are cut into pages so that no table has more value columns than a set limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;

namespace Melrevio.CzgServices.Reports
{
    using System.Text;

    using Melrevio.CzgServices.DocxGenerator;
    using Melrevio.CzgServices.Utils;
    using Melrevio.CZGLib;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG.Matrix;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.CZG2.Matrix;

    public partial class DocxSettingReportCreator : DocxCreator
    {
        /// <summary>
        /// Формирует таблицу выходных цепей матрицы отключений.
        /// </summary>
        private IEnumerable<IEnumerable<string>> GetDetectorSettings()
        {
            // When the off matrix is empty, no rows are yielded at all, not even the header.
            if (_config.OffMatrix.IsEmpty()) yield break;

            yield return new[] {
                                   Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Label,
                                   Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_LabelName
                               };

            // строки аварийных выходов
            foreach (var row in _config.OffMatrix.Select(
                offCircuit => new[]
                {
                    offCircuit.ShortName,
                    offCircuit.Name
                }))
            {
                // Null short names or names become empty cells, so every row has two non-null
                // cells.
                yield return row.Select(x => x ?? string.Empty);
            }
        }

        /// <summary>
        /// Группирует выходные цепи постранично, чтобы сформировать правильную таблицу в docx.
        /// </summary>
        /// <param name="groupIndex">Номер группы уставок.</param>
        /// <param name="columnsPerTable">Максимальное количество столбцов в таблице в word.</param>
        private IEnumerable<IEnumerable<IEnumerable<string>>> GetOutputCircuits(int groupIndex, int columnsPerTable)
        {
            var imosList = _config.Matrix.GetImosUsedByOffMatrix();
            var offMatrix = _config.OffMatrix;
            // When no blocks are used by the off matrix, nothing is yielded, even if output
            // circuits exist.
            if (imosList.IsEmpty()) yield break;
            // Outputs are numbered and grouped by integer division of their index. With
            // columnsPerTable 3 and 7 outputs, indexes 0–2, 3–5 and 6 give pages of 3, 3 and 1
            // outputs. The limit counts output columns only, and the two label columns come on top
            // of it.
            var groups = offMatrix
                .Select((x, index) => new { Index = index, Output = x })
                .GroupBy(x => x.Index / columnsPerTable)
                .Select(x => x.Select(y => y.Output).ToList())
                .ToList();

            foreach (var offMatrixOutputsGroup in groups)
            {
                var outputCircuitDescriptions = new List<IEnumerable<string>>();
                outputCircuitDescriptions.Add(
                    new[]{
                            "#",
                            Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_LabelName
                        }.Concat(
                            offMatrixOutputsGroup.Select(
                                out_circuit => out_circuit.Name)));
                foreach (var block in imosList)
                {
                    // The row label is one-based, so a block with Index 0 is shown as I1. Its name
                    // is converted from the terminal encoding stored in the config versions.
                    var blockRowData = new List<string>() {
                                                                 "I" + (block.Index + 1),
                                                                 block.Name.ConvertTerminalEncodingToUnicode(this._config.Versions.CzgEncoding)
                                                             };

                    foreach (var offMatrixOutput in offMatrixOutputsGroup)
                    {
                        // Each output gives one cell: On gives "+", Off gives an empty cell, and
                        // ThirdState gives "?". Any other value adds no cell, which leaves that
                        // row shorter than the header.
                        switch (offMatrix.GetValue(block, offMatrixOutput, groupIndex))
                        {
                            case CZGOffMatrixValue.On:
                                blockRowData.Add("+");
                                break;
                            case CZGOffMatrixValue.Off:
                                blockRowData.Add(string.Empty);
                                break;
                            case CZGOffMatrixValue.ThirdState:
                                blockRowData.Add("?");
                                break;
                        }
                    }
                    outputCircuitDescriptions.Add(blockRowData);
                }
                // Each page is a complete table: a header plus one row per used block, in the same
                // block order on every page.
                yield return outputCircuitDescriptions;
            }
        }

        /// <summary>
        /// Собирает таблицу настроек. Названия групп и подгрупп выводятся отдельными строками в первом столбце.
        /// </summary>
        private IEnumerable<IEnumerable<string>> GetSettingsList(DifferenceSettingsViewModel model, Encoding encoding)
        {
            if (model.Parameters.IsEmpty()) yield break;
            var columnsPerTable = Features.MaxPageSettingsCount;
            // The page count rounds up. For example, 25 columns with a limit of 10 gives ceil(2.5)
            // = 3 pages showing 10, 10 and 5 columns.
            int pagesCount = (int)Math.Ceiling((double)model.ColumnNames.Count / columnsPerTable);
            for (int i = 0; i < pagesCount; ++i)
            {
                var columnNames = model.ColumnNames.Skip(columnsPerTable * i).Take(columnsPerTable).ToList();
                var headRow = new List<string>() {
                                Properties.Resources.DifferenceSettingsView_Parameter};
                headRow.AddRange(columnNames);
                headRow.Add(Properties.Resources.DifferenceSettingsView_Units);
                headRow.Add(Properties.Resources.DifferenceSettingsView_Description);
                yield return headRow;
                // Group and subgroup are reset for each page, so every page repeats the headings
                // for its first parameters.
                var group = string.Empty;
                var subGroup = string.Empty;
                foreach (var param in model.Parameters)
                {
                    // A one-cell heading row is emitted whenever the group differs from the
                    // previous parameter's. If the groups are interleaved, the heading repeats. A
                    // leading empty group gets no heading because it matches the initial empty
                    // string.
                    if (param.Group != group)
                    {
                        group = param.Group;
                        yield return new List<string>() { group };
                    }
                    var subGroupName = param.GetSubGroupName();
                    // The subgroup is not reset when the group changes, so the same subgroup name
                    // in two consecutive groups gets only one heading.
                    if (param.SubGroupObject != null && subGroupName != subGroup)
                    {
                        subGroup = subGroupName;
                        yield return new List<string>() { subGroup };
                    }
                    var paramGroup = new List<string> {param.Name.ConvertTerminalEncodingToUnicode(encoding)};
                    paramGroup.AddRange(columnNames.Select((a, index) =>
                                                               {
                                                                   // Values are read by their position in the full
                                                                   // column list. For example, on page 1 with a limit
                                                                   // of 10, the third column reads index 12. Booleans
                                                                   // become "1" or "0", and null becomes empty.
                                                                   var val = param.GetValue(columnsPerTable * i + index);
                                                                   return val is bool
                                                                              ? ((bool)val ? "1" : "0")
                                                                              : val?.ToString() ?? string.Empty;
                                                               }));
                    // Units and description close the row, matching the last two header cells.
                    paramGroup.Add(param.Unit);
                    paramGroup.Add(param.Description);
                    yield return paramGroup;
                }
            }
        }
    }
}
