/*
 * Loads matrices from the main section and then fills them from two further sections.
 * LoadElementData reads the name, the column and row counts and a one-based group index, and
 * resolves the group through the groups already loaded into the owning config. The names section
 * and the bits section address matrices by zero-based index. Any entry whose indexes or counts are
 * out of range is skipped.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.OperationalControlSettings
{
    class OperationalControlSettingsMatrixLoadAlgorithm : CzgElementListComponentLoadAlgorithm2
                <MatrixOcsItemList, MatrixOcsItem>
    {
        protected override void CreateElements(IETALSectionReader componentReader, MatrixOcsItemList component)
        {
            var n = componentReader.GetElementsCount();
            for (var i = 0; i < n; i++)
                component.Add(new MatrixOcsItem(component));
        }

        protected override void LoadElementData(IETALElementReader elementReader, MatrixOcsItem element)
        {
            element.Name = elementReader.ParameterAsString(0);
            element.ColumnCnt = elementReader.ParameterAsInt(4);
            element.RowCnt = elementReader.ParameterAsInt(5);
            // The stored index is one-based, so 0 means no group and 3 selects groups[2].
            var groupIndex = elementReader.ParameterAsInt(3) - 1;   
            if (groupIndex < 0)         // если нет группы или группа удалена
                element.Group = OcsGroupList.NoneGroup;
            else
            {
                var groups = element.Owner?.Owner?.OperationalControlSettings?.Groups;
                // With a null group list, comparing against a null count is false, so the group
                // stays as it was.
                if (groupIndex < groups?.Count)
                    element.Group = groups[groupIndex];
            }
        }

        protected override void LoadElementsFromAdditionalComponents(ETAL.IETALReader czgLoader, MatrixOcsItemList component)
        {
            LoadRowColumnNames(czgLoader.Section("OperationalControlNames"), component);
            LoadBits(czgLoader.Section("OperationalControlMatrixBits"), component);
        }

        protected virtual void LoadRowColumnNames(IETALSectionReader componentReader, MatrixOcsItemList component)
        {
            var n = componentReader.GetElementsCount();
            // Elements are read with one-based numbers here, while the matrix index inside each
            // entry is zero-based.
            for(var i = 1; i <= n; i++)
            {
                var elemReader = componentReader.Element(i);
                // Parameter 0 picks rows (0) or columns (1), parameter 1 is the matrix index,
                // parameter 2 is the name count, and the names start at parameter 3. Any other
                // line type is ignored.
                var lineType = elemReader.ParameterAsInt(0, -1);
                var matrixIndex = elemReader.ParameterAsInt(1, -1);
                var nameCnt = elemReader.ParameterAsInt(2, 0);
                if (matrixIndex < 0 || matrixIndex >= component.Count || nameCnt < 1)
                    continue;
                var matrix = component[matrixIndex];
                switch (lineType)
                {
                    case 0:     // строки
                        // Counts larger than the matrix are clipped, so 5 names for a 3-row matrix
                        // set only rows 0 to 2.
                        nameCnt = System.Math.Min(nameCnt, matrix.RowCnt);
                        for (var row = 0; row < nameCnt; row++)
                            matrix.Rows[row].Name = elemReader.ParameterAsString(3 + row);
                        break;
                    case 1:     // столбцы
                        nameCnt = System.Math.Min(nameCnt, matrix.ColumnCnt);
                        for (var column = 0; column < nameCnt; column++)
                            matrix.ColumnNames[column].Name = elemReader.ParameterAsString(3 + column);
                        break;
                }                
            }
        }
        protected virtual void LoadBits(IETALSectionReader componentReader, MatrixOcsItemList component)
        {
            var n = componentReader.GetElementsCount();
            for (var i = 1; i <= n; i++)
            {
                var elemReader = componentReader.Element(i);
                var matrixIndex = elemReader.ParameterAsInt(0, -1);
                var rowIndex = elemReader.ParameterAsInt(1, -1);
                var bitCnt = elemReader.ParameterAsInt(2, 0);
                // Each entry holds the matrix index, the row index and the word count, followed by
                // the words as hexadecimal strings from parameter 3.
                if (matrixIndex < 0 || matrixIndex >= component.Count || rowIndex < 0 || bitCnt < 1)
                    continue;
                var matrix = component[matrixIndex];
                if (rowIndex >= matrix.RowCnt)
                    continue;
                var row = matrix.Rows[rowIndex];
                // The word count is capped at the row's current word list, so extra words in the
                // data are dropped. A missing parameter reads as "0".
                bitCnt = System.Math.Min(bitCnt, row.Bits.Count);
                for (var i2 = 0; i2 < bitCnt; i2++)
                {
                    var bitStr = elemReader.ParameterAsString(3 + i2, "0");
                    // The string is parsed as base 16, so "FF" stores 255 in that word.
                    row.Bits[i2] = System.Convert.ToUInt64(bitStr, 16);
                }                
            }
        }
    }
}
