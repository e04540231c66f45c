/*
 * Holds a configuration's internal DSP commands. It names its component section
 * "InternalDspComands", the key its loader passes to the reader.
 */
using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
  [Serializable]
  public class LzgInternalDspCommandList : LzgElementListComponent2<LzgInternalDspCommand>
  {
    #region Конкретные реализации полей

    private const string _componentName = "InternalDspComands";

    public override string ComponentName
    {
      get { return _componentName; }
    }
    #endregion

    #region Конструкторы

    public LzgInternalDspCommandList(LzgConfig2 owner)
      : base(owner)
    {
    }

    #endregion
  }
}
