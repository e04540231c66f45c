using System;

namespace Melrevio.Common
{
  /// <summary>
  /// Класс с данными о завершении процесса.
  /// </summary>
  public class CompleteEventArgs : EventArgs
  {
    /// <summary>
    /// Состояние скрипта.
    /// </summary>
    public CompleteState State = CompleteState.Ok;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="state">Результат прохождения скрипта.</param>
    public CompleteEventArgs(CompleteState state)
      : base()
    {
      // The default is Ok when State is not set otherwise.
      State = state;
    }
  }
}
