using System;

namespace LogicEditor.Graph.LogicElements
{
  [Flags]
  public enum LogicType
  {
    /// <summary>
    /// Flags: All (0x07) equals FP | CP | CB.
    /// </summary>
    None = 0x00,
    FP = 0x01,
    CP = 0x02,
    CB = 0x04,
    All = 0x07
  }
}
