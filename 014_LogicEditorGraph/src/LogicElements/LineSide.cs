namespace LogicEditor.Graph.LogicElements
{
  /// <summary>
  /// Сторона линии
  /// </summary>
  public enum LineSide
  {
    /// <summary>
    /// None is 0; Start and End are 1 and 2.
    /// </summary>
    None = 0,
    Start,
    End
  }
}
