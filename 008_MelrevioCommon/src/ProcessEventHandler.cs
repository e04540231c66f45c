using System;

namespace Melrevio.Common
{
  /// <summary>
  /// Event handler that signals about a process
  /// </summary>
  /// <param name="sender">Object that triggers the event</param>
  /// <param name="e"> Event argument</param>
  public delegate void ProcessEventHandler(Object sender, ProcessEventArgs e);
}
