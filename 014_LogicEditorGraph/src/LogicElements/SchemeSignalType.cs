namespace LogicEditor.Graph.LogicElements
{
  /// <summary>
  /// Тип сигнала
  /// </summary>
  public enum SchemeSignalType
  {
    /// <summary>
    /// Any (-1) lies outside the concrete types, which are numbered 0 to 2.
    /// </summary>
    Any = -1,
    @bool = 0,
    dp = 1,
    @float = 2,
    /// <summary>
    /// No restriction on the signal type (031 CalculationBlockEditor output check).
    /// </summary>
    Undefined,
    // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
    AfterRange,
    React,
    Telealarm,
    Telemeasurement,
    Plain, // named by 031's logic views
    Digital
  }
}
