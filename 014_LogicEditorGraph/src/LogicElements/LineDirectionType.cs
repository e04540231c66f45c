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
    RightHorizontalDown // named by 031's CZGLogicImporter
  }
}
