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
    // Input kinds the configurator's Visio logic import sets (031): dynamic (added) and static inputs.
    Dinamic,
    Static,
  }
}
