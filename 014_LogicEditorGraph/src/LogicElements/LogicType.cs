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
    // scheme kinds named by 019 LogicEditor and 031 and found under no other name here (the
    // editor's Lgc/Standart/Logic, Slow/FunctionalCircuit and LogicalCircuit are FP, CP and CB)
    Nonbinary = 0x08,
    Sl1135 = 0x10,
    Vls = 0x20,
    DU = 0x40,
    OP = 0x80,
    Control = 0x100,
    // named by 031 (CalculationBlockEditor, LogicViewCP); by the editor's pattern likely CB and CP
    Calculation = 0x200,
    LogicCP = 0x400,
    // named by 031 (CycleSignalViewModel, as LogicSchemeElementBelonging.Out): library output elements
    Out = 0x800
  }
}
