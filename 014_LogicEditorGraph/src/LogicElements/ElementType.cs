namespace LogicEditor.Graph.LogicElements
{
  /// <summary>
  /// Тип элемента в схеме
  /// </summary>
  public enum ElementType
  {
    None = 0,
    /// <summary>
    /// Элемент общей части
    /// </summary>
    Common = 0x01,
    Protect = 0x02,
    RO = 0x03, // Без использования
    /// <summary>
    /// Элемент цепочки приема
    /// </summary>
    ReceptionChain = 0x04,
    /// <summary>
    /// Values are explicit, so unused kinds keep their numbers and later members are not shifted.
    /// </summary>
    MatrixInputs = 0x05, // Without instantiation
    /// <summary>
    /// Элемент, который в случае перестановки коннекторов сам меняет свою геометрию
    /// </summary>
    ComplexLine = 0x06,
    /// <summary>
    /// Элемент, с дополнительными свойствами, временно замещающий существующий элемент
    /// </summary>
    XorElement = 0X07,
    ProtectLogicBlock = 0x08,
    /// <summary>
    /// Ретранслятор
    /// </summary>
    Repeater = 0x09,
    FlexMatrixInputs = 0x0A,
    ProtectLogicSim = 0x0B,

    FunctionalBlock = 0x0C,
    SlowLogicInputs = 0x0D,
    SlowLogicOutputs = 0x0E,
    ESwitchKeyBlock = 0x0F,
    LcdESwitchKeyBlock = 0x10,
    SlowLogicSignals = 0x11,
    CalculationBlock = 0x12,
    InputDetector = 0x13,
    OperationalControl = 0x14,
    HiddenBlock = 0x15,
    // named by 019 LogicEditor's key-signal rows of a reception chain; only the name is known
    EventFpCp = 0x16,
    // named by 035 ARMStructureDataService (elements whose inputs the ARM lists as logic points); next free values
    Coincidence = 0x17,
    Counter = 0x18,
    // named by 011 LogicTestForm2 (monostable with constant time, not interrupted / interrupted); next free values
    MonostableConstant = 0x19,
    MonostableConstantInterrupted = 0x1A,
  };
}
