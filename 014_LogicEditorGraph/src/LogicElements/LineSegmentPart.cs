namespace LogicEditor.Graph.LogicElements
{
  /// <summary>
  /// Часть линии отрезка
  /// </summary>
  public enum LineSegmentPart
  {
    /// <summary>
    /// None is 0; parts are numbered 1 to 4 in declaration order.
    /// </summary>
    None = 0,
    ParentStart,
    ParentEnd,
    ChildStart,
    ChildEnd,
  }
}
