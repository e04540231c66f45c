namespace LogicEditor.Graph.LogicElements
{
  /// <summary>
  /// Типы логических констант
  /// </summary>
  public enum LogicalConstantType
  {
    /// <summary>
    /// Each numeric value equals the constant's logical value.
    /// </summary>
    Logical_0 = 0,
    Logical_1 = 1
  }
}
