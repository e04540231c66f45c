using Arm4.Model;

namespace Arm4.View
{
  /// <summary>
  /// Страница для просмотра логической схемы
  /// </summary>
  internal class LogicViewPageViewModel : LogicPageViewModel
  {
    public LogicViewPageViewModel(LogicScheme scheme, string group = null) : base(scheme, group) { }

    /// <summary>
    /// Обновление таймером
    /// </summary>
    /// <param name="connection"></param>
    /// <param name="memoryMap"></param>
    protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
    {
    }
  }
}
