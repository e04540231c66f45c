/*
 * Reads the OperationalKeysNames section into its list. It makes one entry per 1-based element,
 * with parameter 0 as the Russian name, parameter 1 as the English name, and an empty third value.
 */
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using System.Linq;

namespace Melrevio.CZGLib.LZG2
{
  internal class LzgOperationalKeysNamesListLoadAlgorithm : ILZGComponentLoadAlgorithm
  {
    #region ILZGComponentLoadAlgorithm Members

    public void Load(IETALReader lzgReader, LzgComponent component)
    {
      Load(lzgReader, (LzgOperationalKeysNamesList)component);
    }

    protected virtual void Load(IETALReader lzgReader, LzgOperationalKeysNamesList keyNameList)
    {
      string componentName = keyNameList.ComponentName;
      int count = lzgReader.GetElementsCount(componentName);
      // An empty section adds nothing. Elements 1..count are appended in order, so with an
      // initially empty list, position i holds element i + 1.
      foreach (int keyNameIndex in Enumerable.Range(1, count))
      {
        LzgOperationalKeysNames lzgOperationalKeysNames = new LzgOperationalKeysNames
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
