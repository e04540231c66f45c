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
    Dinamic = 2, // named by 031's CZGLogicImporter: dynamic (edge) and static inputs of an imported element
    Static = 3,
  }
}
