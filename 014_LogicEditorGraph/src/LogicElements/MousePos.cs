namespace LogicEditor.Graph.LogicElements
{
  /// <summary>
  /// Положение мыши относительно граней и вершин элемента
  /// </summary>
  public enum MousePos
  {
    /// <summary>
    /// The eight edge and corner positions come first; the two special modes follow them.
    /// </summary>
    None = 0,
    Left,
    LeftTop,
    Top,
    RightTop,
    Right,
    RightBottom,
    Bottom,
    LeftBottom,
    LineEndPoint, // Переставление ссылки на выходной сигнал для выхода модуля
    ConnectPoint, // Переставление выключателей присоединения
    // named by 019 LogicEditor; only a name is known
    RESIZE_LOGIC_BLOCK = 11,
  }
}
