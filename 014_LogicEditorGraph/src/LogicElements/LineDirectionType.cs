namespace LogicEditor.Graph.LogicElements
{
  /// <summary>
  /// Направление линии
  /// </summary>
  public enum LineDirectionType
  {
    /// <summary>
    /// Unknown is 0, so an unset direction is distinguishable.
    /// </summary>
    Unknown = 0,
    Horizontal,
    Vertical,
    // Right, horizontal then down: the route the configurator's Visio logic import gives its lines (031).
    RightHorizontalDown
  }
}
