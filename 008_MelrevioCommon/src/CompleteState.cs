namespace Melrevio.Common
{
  /// <summary>
  /// State of completion of a process
  /// </summary>
  public enum CompleteState
  {
    /// <summary>
    /// The process has successfully finished
    /// </summary>
    Ok,
    /// <summary>
    /// The process has finished with an error
    /// </summary>
    Error
  }
}
