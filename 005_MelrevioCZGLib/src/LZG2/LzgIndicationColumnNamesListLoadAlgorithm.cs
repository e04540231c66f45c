using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
  internal class LzgIndicationColumnNamesListLoadAlgorithm : ILZGComponentLoadAlgorithm
  {
    #region ILZGComponentLoadAlgorithm Members

    public void Load(IETALReader lzgReader, LzgComponent component)
    {
      Load(lzgReader, (LzgIndicationColumnNamesList)component);
    }

    protected virtual void Load(IETALReader lzgReader, LzgIndicationColumnNamesList columnNameList)
    {
      string componentName = columnNameList.ComponentName;
      // Число наборов имен столбцов индикации
      int namesCount = lzgReader.GetElementsCount(componentName);
      foreach (int namesIndex in Enumerable.Range(1, namesCount))
      {
        // A count of 0 yields an empty set that is still added. A negative count makes
        // Enumerable.Range throw ArgumentOutOfRangeException.
        int columnCount = lzgReader.ReadElementParameterAsInt(componentName, namesIndex, 0);
        LzgIndicationColumnNames columnNames = new LzgIndicationColumnNames();
        // Odd numbers from 1 to 2*columnCount select the Russian slot of each pair. For
        // columnCount 3 this gives 1, 3 and 5, so Russian names come from 1, 3, 5 and English
        // names from 2, 4, 6.
        var indexColWithOdd = Enumerable.Range(1, columnCount*2).Where(column => column%2 != 0);
        foreach (int columnIndex in indexColWithOdd)
        {
          string name_en = lzgReader.ReadElementParameterAsString(componentName, namesIndex, columnIndex + 1);
          string name_ru = lzgReader.ReadElementParameterAsString(componentName, namesIndex, columnIndex);
          columnNames.NamesColumns.Add(new LZGLangStringParameter(name_ru, name_en, ""));
        }
        columnNameList.Add(columnNames);
      }
    }
    #endregion
  }
  internal class LzgIndicationColumnNamesListLoadAlgorithm_5_0_0_2 : LzgIndicationColumnNamesListLoadAlgorithm
  {
    protected override void Load(IETALReader lzgReader, LzgIndicationColumnNamesList columnNameList)
    {
      base.Load(lzgReader, columnNameList);
      string componentName = columnNameList.ComponentName;
      // Число наборов имен столбцов индикации
      int namesCount = lzgReader.GetElementsCount(componentName);
      foreach (int namesIndex in Enumerable.Range(1, namesCount))
      {
        int columnCount = lzgReader.ReadElementParameterAsInt(componentName, namesIndex, 0);
        // namesIndex - 1 maps the 1-based element to its list position, which is valid only if the
        // list held nothing before base.Load.
        LzgIndicationColumnNames columnNames = columnNameList[namesIndex - 1];
        // Column c (1-based) reads resource parameter c into NamesColumns[c - 1]. Resource
        // parameters are therefore numbered by column, not by the paired positions used in the
        // base load.
        foreach(int columnIndex in Enumerable.Range(1, columnCount))lzgReader.ReadElementNamedParameterFromResource(componentName, namesIndex, columnIndex, string.Empty, columnNames.NamesColumns[columnIndex - 1]);
      }
    }
  }
}
