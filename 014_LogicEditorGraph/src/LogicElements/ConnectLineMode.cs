namespace LogicEditor.Graph.LogicElements
{
  public enum ConnectLineMode
  {
    /// <summary>
    /// -1 means no mode; Inverse and Direct are 0 and 1.
    /// </summary>
    None = -1,
    Inverse = 0,
    Direct = 1,
  }
}
