/*
 * Serializers for operational control settings: groups, matrices, virtual keys and variables. Each
 * writes one element per list entry as numbered parameters. Group references are stored as group
 * index plus one, with 0 for no group. Legacy slots that are no longer used get
 * Features.CzgReserve so the old layout stays in place. The matrix saver keeps the legacy
 * per-element layout and adds two component parts, one for row and column names and one for row
 * bit words.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    /// <summary>
    /// One element per group: its name and two reserved slots.
    /// </summary>
    internal class OperationalControlSettingsGroupsSaveAlgorithm : CzgElementListComponentSaveAlgorithm<OcsGroupList, OcsGroup>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, OcsGroup element)
        {
            elementWriter
                .WriteParameter(0, element.GroupName) // Name of group
                .WriteParameter(1, Features.CzgReserve) // $37 group column size (unused)
                .WriteParameter(2, Features.CzgReserve); // $42 group row size (unused)
        }
    }

    /// <summary>
    /// Matrices are saved three times over: the legacy element list, then names, then bits, each in
    /// its own component part.
    /// </summary>
    internal class OperationalControlSettingsMatrixSaveAlgorithm : CzgElementListComponentSaveAlgorithm<MatrixOcsItemList, MatrixOcsItem>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, MatrixOcsItemList component)
        {
            // Для обратной совместимости с более старым ЦЗГ, где не поддерживались матрицы, сохраняем как раньше
            base.SaveComponentData(componentWriter, component);
            // Имена строк и столбцов матриц
            SaveMatrixNames(componentWriter, component);
            // Биты строк матриц
            SaveMatrixBits(componentWriter, component);
        }

        protected override void SaveElementData(IETALElementWriter elementWriter, MatrixOcsItem element)
        {
            // The group is written as Index + 1, e.g. Index 2 gives 3. A null Group makes the sum
            // null, which gives 0. Slots 4 and 5 now hold ColumnCnt and RowCnt where older readers
            // expected group type and visibility.
            elementWriter
                .WriteParameter(0, element.Name) // name
                .WriteParameter(1, Features.CzgReserve) // rowsCount (unused)
                .WriteParameter(2, Features.CzgReserve) // columnsCount (unused)
                .WriteParameter(3, element.Group?.Index + 1 ?? 0) // group
                .WriteParameter(4, element.ColumnCnt) // в старом ЦЗГ - группа: тип: 0 - столбец 1 - строка
                .WriteParameter(5, element.RowCnt); // в старом ЦЗГ - группа: видимость: 0 - не видимо 1 - видимо
        }

        /// <summary>
        /// Writes two keyed records per matrix, rows (type 0) and then columns (type 1). Each
        /// record holds type, matrix Index, count and then the names. Keys run 1 and 2 for the
        /// first matrix, 3 and 4 for the second. Example: a matrix at Index 0 with rows "R1" and
        /// "R2" gives key "1" = 0, 0, 2, "R1", "R2".
        /// </summary>
        protected virtual void SaveMatrixNames(IETALSectionWriter componentWriter, MatrixOcsItemList component)
        {
            var czgSaver = componentWriter.DocumentWriter;
            var componentName = $"OperationalControlNames";

            czgSaver.NewComponentPart(componentName);

            var key = 1;

            for (var i = 0; i < component.Count; i++)
            {
                var matrix = component[i];
                var keyStr = key.ToString();
                var subKey = 0;

                // Строки: тип 0
                czgSaver.WriteElementParameter(componentName, keyStr, subKey++, 0);
                czgSaver.WriteElementParameter(componentName, keyStr, subKey++, matrix.Index);
                czgSaver.WriteElementParameter(componentName, keyStr, subKey++, matrix.RowCnt);
                // The lambda captures subKey and increments it, so names land at subkeys 3, 4 and
                // so on after the three header values.
                matrix.Rows.ToList().ForEach(row => czgSaver.WriteElementParameter(componentName, keyStr, subKey++, row.Name));

                key++;
                // The key and subkey must be advanced before the column record, or it would
                // overwrite the row record.
                keyStr = key.ToString();
                subKey = 0;

                // Столбцы: тип 1
                czgSaver.WriteElementParameter(componentName, keyStr, subKey++, 1);
                czgSaver.WriteElementParameter(componentName, keyStr, subKey++, matrix.Index);
                czgSaver.WriteElementParameter(componentName, keyStr, subKey++, matrix.ColumnCnt);
                matrix.ColumnNames.ToList().ForEach(col => czgSaver.WriteElementParameter(componentName, keyStr, subKey++, col.Name));

                key++;
            }
        }

        /// <summary>
        /// Writes one record per row across all matrices: matrix Index, row Index, word count, then
        /// each word formatted with "X" as uppercase hexadecimal (255 becomes "FF").
        /// </summary>
        protected virtual void SaveMatrixBits(IETALSectionWriter componentWriter, MatrixOcsItemList component)
        {
            var czgSaver = componentWriter.DocumentWriter;
            var componentName = $"OperationalControlMatrixBits";

            czgSaver.NewComponentPart(componentName);

            // A single counter is shared by every matrix through the closures, so keys are
            // consecutive over the whole list rather than restarting per matrix.
            var key = 1;

            component.ToList().ForEach(matrix =>
            {
                matrix.Rows.ToList().ForEach(row =>
                {
                    var keyStr = key.ToString();
                    var subKey = 0;

                    czgSaver.WriteElementParameter(componentName, keyStr, subKey++, matrix.Index);
                    czgSaver.WriteElementParameter(componentName, keyStr, subKey++, row.Index);
                    czgSaver.WriteElementParameter(componentName, keyStr, subKey++, row.Bits.Count);
                    row.Bits.ToList().ForEach(bits => czgSaver.WriteElementParameter(componentName, keyStr, subKey++, bits.ToString("X")));

                    key++;
                });
            });
        }
    }


    internal class OperationalControlSettingsVKeysSaveAlgorithm : CzgElementListComponentSaveAlgorithm<VirtualKeyOcsItemList, VirtualKeyOcsItem>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, VirtualKeyOcsItem element)
        {
            // sk runs through the fixed header, so output names follow at subkeys 6, 7 and so on,
            // after OutputsCount.
            int sk = 0;
            elementWriter
                .WriteParameter(sk++, element.Name) // Name
                .WriteParameter(sk++, Features.CzgReserve) // Invisible. Deprecated
                .WriteParameter(sk++, Features.CzgReserve) // LogSummary. Deprecated
                .WriteParameter(sk++, element.Group?.Index + 1 ?? 0) // GroupeIndex
                .WriteParameter(sk++, element.DefaultActiveOutput?.Index ?? 0) // DefaultActiveOutput
                .WriteParameter(sk++, element.Outputs.Count); // OutputsCount
            element.Outputs.ToList().ForEach(x => elementWriter.WriteParameter(sk++, x.Name));
        }
    }

    internal class OperationalControlSettingsVariablesSaveAlgorithm : CzgElementListComponentSaveAlgorithm<VariableOcsItemList, VariableOcsItem>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, VariableOcsItem element)
        {
            // The group again uses Index + 1 with 0 for none. The numeric values are written as
            // double.
            elementWriter
                .WriteParameter(0, element.Name) // n1 name
                .WriteParameter(1, Features.CzgReserve) // count1
                .WriteParameter(2, Features.CzgReserve) // order
                .WriteParameter(3, element.Group?.Index + 1 ?? 0) // nGroup
                .WriteParameter(4, (double)element.DefaultValue, 0) // default value
                .WriteParameter(5, (double)element.Min, 0) // min
                .WriteParameter(6, (double)element.Max, 0) // max
                .WriteParameter(7, element.Unit); // unit
        }
    }
}
