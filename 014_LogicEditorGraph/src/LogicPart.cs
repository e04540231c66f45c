namespace LogicEditor.Graph
{
  /// <summary>
  /// Часть логики (HardLogic,FlexLogic)
  /// </summary>
  public enum LogicPart
  {
    HardLogic = 0x01,
    FlexLogic = 0x02,
    /// <summary>
    /// 0x03 equals HardLogic | FlexLogic.
    /// </summary>
    LogicScheme = 0x03 // Работа со схемой по-прежнему через HardLogic/FlexLogic
  }
}
