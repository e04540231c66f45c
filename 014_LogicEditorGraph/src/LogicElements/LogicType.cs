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
    All = 0x07,
    // scheme kinds named by 019 LogicEditor and 031; only the names are known (flags like the ones above)
    Nonbinary = 0x08,
    Logic = 0x10,
    FunctionalCircuit = 0x20,
    LogicalCircuit = 0x40,
    Sl1135 = 0x80,
    Vls = 0x100,
    Lgc = 0x200,
    DU = 0x400,
    OP = 0x800,
    Standart = 0x1000,
    Slow = 0x2000,
    Control = 0x4000,
    Calculation = 0x8000,
    LogicCP = 0x10000
  }
}
