namespace LogicEditor.Graph.LogicElements
{
  // Типы возможного выравнивания порта или надписи
  public enum AlignKind
  {
    /// <summary>
    /// Horizontal and vertical alignments share one enum; None is 0.
    /// </summary>
    None,
    Left,
    Center,
    Right,
    Top,
    Middle,
    Bottom,
    // named by 019 LogicEditor; only a name is known
    Page,
  };
}
