namespace Melrevio.Common
{
  /// <summary>
  /// System of processable objects
  /// </summary>
  public interface IProcessable
  {
    /// <summary>
    /// Control has an action in process
    /// </summary>
    bool InProcess { get; set; }
    /// <summary>
    /// Supporting process finalize with event handling
    /// </summary>
    event ProcessEventHandler ProcessDoneHandler;
    /// <summary>
    /// Supporting process begining with event handling
    /// </summary>
    event ProcessEventHandler ProcessBeginHandler;
    /// <summary>
    /// Supporting process iteration with event handling
    /// </summary>
    event ProcessEventHandler ProcessHandler;
  }
}
