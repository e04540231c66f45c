/*
 * Keeps a timestamped list of oscillogram download messages for one HealthDataTerminal, capped at
 * 1000 entries, and mirrors each accepted message to the terminal's task log. Messages pass a
 * level filter from the line's oscillogram settings. List changes are queued to the UI dispatcher,
 * and error entries make the owner's statistic recompute its error state.
 */
using Arm4.View;
using Arm4.Model;
using Melrevio.CZGLib;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace HealthMonitor.View
{
  internal class OscLogging : ViewModelBase<HealthDataTerminal>
  {
    #region Properties, indexers

    /// <summary>
    /// Adding entry 1001 drops the oldest entry.
    /// </summary>
    private const int MaxLogMessageCount = 1000;

    public ObservableCollection<ItemOscLogging> Logs { get; }

    public bool HasError => this.Logs.Any(i => i.IsError);

    public string LogMessageCountStr => String.Format(Cfg.Properties.Resources.Old0Events, MaxLogMessageCount);

    #endregion

    #region Construct
    public OscLogging(HealthDataTerminal owner) : base(owner)
    {
      this.Logs = new ObservableCollection<ItemOscLogging>();
    }

    #endregion
    #region Events
    #endregion
    #region Commands
    #endregion

    #region Actions
    #endregion

    #region   Functions

    /// <summary>
    /// A message is kept only when logging is enabled and the configured level is at or above its
    /// type in the enum's order.
    /// </summary>
    public void Add(string msg, OscLoggingMsgType type = OscLoggingMsgType.Default)
    {
      if (this.CheckWriteToLog(type))
      {
        this.AddItemToTaskList(type, msg);
        this.AddItemToLogsList(type, msg);
      }
    }

    /// <summary>
    /// Exceptions are treated as Error level. The task log gets the full data text, while the list
    /// gets the full message text.
    /// </summary>
    public void Add(string msg, Exception exception)
    {

      if (this.CheckWriteToLog(OscLoggingMsgType.Error))
      {
        Owner.WriteErrorInTaskLog($"{msg} {DataException.GetFullDataToString(exception)}");
        this.AddItemToLogsList(OscLoggingMsgType.Error, $"{msg} {DataException.GetFullMessageToString(exception)}");
      }
    }

    public void ClearLogs()
    {
      // Clearing is queued to the dispatcher, and the error state is refreshed afterwards because
      // HasError becomes false.
      Application.Current?.Dispatcher?.BeginInvoke(new Action(() =>
      {
        this.Logs?.Clear();
        Owner.OscStatistic?.UpdateIsError();
      }));
    }
    #endregion
   
    #region LocalData
    
    private void AddItemToLogsList(OscLoggingMsgType type, string msg)
    {
      // The timestamp is taken when the dispatcher runs the item, not when Add is called.
      Application.Current.Dispatcher.BeginInvoke(new Action(() =>
      {
        this.Logs.Add(new ItemOscLogging(type, $"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffff")} {msg}"));
        if (this.Logs.Count > MaxLogMessageCount)
          this.Logs.RemoveAt(0);
        if (type == OscLoggingMsgType.Error)
          Owner.OscStatistic.UpdateIsError();
      }));
    }

    private bool CheckWriteToLog(OscLoggingMsgType type)
    {
      return Owner.LineSettings.OscillSettings.OscLoggingEnable 
             && Owner.LineSettings.OscillSettings.OscLoggingMsgType >= type;
    }

    private void AddItemToTaskList(OscLoggingMsgType type, string msg)
    {
      if (type == OscLoggingMsgType.Error)
        this.Owner.WriteErrorInTaskLog(msg);
      else
        this.Owner.WriteInfoInTaskLog(msg);
    }
    #endregion
  }
  
  internal class ItemOscLogging
  {
    public OscLoggingMsgType Type { get; }
    public string Message { get; }

    /// <summary>
    /// Used by HasError to decide whether any entry in the list is an error.
    /// </summary>
    public bool IsError => this.Type == OscLoggingMsgType.Error;

    #region Construct
    public ItemOscLogging(OscLoggingMsgType type, string message)
    {
      this.Type = type;
      this.Message = message;
    }

    #endregion
  }
}
