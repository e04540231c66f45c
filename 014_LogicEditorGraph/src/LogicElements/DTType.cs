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
    Back = 1,
    Repeating = 2, // named by 031's logic views
    Single = 3,
    DT = 4,
    CT = 5
  }
}
