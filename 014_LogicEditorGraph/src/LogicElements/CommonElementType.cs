namespace LogicEditor.Graph.LogicElements
{
  /// <summary>
  /// Тип элемента общей логики
  /// </summary>
  public enum CommonElementType
  {
    None = 0,
    Connection = 0x01,
    Or = 0x02,
    And = 0x03,
    OrNot = 0x04,
    AndNot = 0x05,
    RSTrigger = 0x06,
    RSTriggerByR = 0x07,
    DT = 0x08,
    Counter = 0x09,
    InputSwitch = 0x0A,
    LogicalConstant = 0x0B,

    InConn = 0x0C,
    OutConn = 0x0D,
    OneVibr = 0x0E,

    /// <summary>
    /// Decimal values continue the hex run: 0x0E is followed by 15.
    /// </summary>
    ProgramLining = 15,
    MonostableConstant = 16,
    MonostableConstantInterrupted = 17,
    NonvolatileRSTriggerByR = 18,

    F_Trig = 19,
    R_Trig = 20,
    Relay = 21,

    // Аналоговая логика
    SplitDP = 0x64,
    AConv = 0x65,
    UniteDP = 0x66,
    Add = 0x67,
    Multiply = 0x68,
    Sub = 0x69,
    Div = 0x6A,
    Abs = 0x6B,
    Equal = 0x6C,
    Great = 0x6D,
    Less = 0x6E,
    LoE = 0x6F,
    Max = 0x70,
    Min = 0x71,
    Avr = 0x72,
    GoE = 0x73,
    AConst = 0x74,
    ActPower = 0x75,
    InputSwitchAnalog = 0x76,
    BoolSignal = 0x77,
    DPSignal = 0x78,
    AnalogSignal = 0x79,
    BConv = 0x7A,
    /// <summary>Округление</summary>
    Round = 0x7B,
  }
}
