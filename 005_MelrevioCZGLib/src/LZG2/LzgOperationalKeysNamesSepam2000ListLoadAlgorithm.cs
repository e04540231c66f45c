/*
 * Mirrors the operational key names loader for LzgOperationalKeysNamesSepam2000List. It creates
 * one entry per 1-based element, with names from parameters 0 and 1 and an empty third value.
 */
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using System.Linq;

namespace Melrevio.CZGLib.LZG2
{
  internal class LzgOperationalKeysNamesSepam2000ListLoadAlgorithm : ILZGComponentLoadAlgorithm
  {
    #region ILZGComponentLoadAlgorithm Members

    public void Load(IETALReader lzgReader, LzgComponent component)
    {
      Load(lzgReader, (LzgOperationalKeysNamesSepam2000List)component);
    }

    protected virtual void Load(IETALReader lzgReader, LzgOperationalKeysNamesSepam2000List keyNameList)
    {
      string componentName = keyNameList.ComponentName;
      int count = lzgReader.GetElementsCount(componentName);
      // A count of 0 adds nothing. Otherwise entries are appended in element order after any
      // entries already in the list.
      foreach (int keyNameIndex in Enumerable.Range(1, count))
      {
        LzgOperationalKeysNamesSepam2000 lzgOperationalKeysNames = new LzgOperationalKeysNamesSepam2000
        {
          NameKey = new LZGLangStringParameter(lzgReader.ReadElementParameterAsString(componentName, keyNameIndex, 0, string.Empty),
                                               lzgReader.ReadElementParameterAsString(componentName, keyNameIndex, 1, string.Empty),
                                               "")
        };   
        keyNameList.Add(lzgOperationalKeysNames);
      }
    }
    #endregion
  }
}
