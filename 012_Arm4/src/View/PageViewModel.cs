/*
 * Base for single pages. It feeds the shared configuration and the terminal's connection data to
 * virtual hooks that subclasses override. The public calls are wrapped so that errors are logged
 * and reported instead of thrown.
 */
using Arm4.Utilites;
using Melrevio.CZGLib.CZG2;
using Arm4.Model;

namespace Arm4.View
{
  /// <summary>
  /// Одиночная страница
  /// </summary>
  internal abstract class PageViewModel : PageViewModelBase
  {
    protected override void OnUpdate()
    {
      // Does nothing until the shared terminal has a configuration loaded.
      if (MainViewModel.T200Static?.Config != null)
        OnUpdate(MainViewModel.T200Static.Config);
    }

    protected virtual void OnUpdate(CzgConfig2 config)
    {
    }

    /// <summary>
    /// Обновление данных для страницы
    /// </summary>
    /// <param name="config"></param>
    public void Update(CzgConfig2 config)
    {
      try
      {
        OnUpdate(config);
      }
      catch (System.Exception e)
      {
        Logging.ErrorVisible(string.Format(Cfg.Properties.Resources.ErrorUpdating0, e.Message), e);
        SendServer.Send(e);
      }
    }

    /// <summary>
    /// Обновление данных по таймеру
    /// </summary>
    /// <param name="term"></param>
    public override void OnUpdateTimer(Melrevio.Base.ITerminal term)
    {
      try
      {
        // The terminal is cast to T200; any other type throws here and is handled below.
        OnUpdateTimer(((T200)term).Connection, ((T200)term).MemoryMap);
      }
      catch (System.Exception e)
      {
        ErrorManager?.ErrorUpdateTimer(DataException.GetFullDataToString(e));
        // Sent to the server only when an ErrorManager exists and reports no error; with no
        // ErrorManager, the comparison is false.
        if (ErrorManager?.HasError == false)
          SendServer.Send(e);
      }
    }

    protected virtual void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
    {
    }
  }
}
