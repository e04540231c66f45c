namespace LogicEditor.Graph.LogicElements
{
  /// <summary>
  /// Типы DT-элементов
  /// </summary>
  public enum DTType
  {
    /// <summary>
    /// Work is 0, so it is the default value.
    /// </summary>
    Work = 0,
    Back = 1
  }
}
