using System;

namespace Melrevio.Common
{
  /// <summary>
  /// Event handler for progress signalling
  /// </summary>
  /// <param name="sender">Object that triggers the event</param>
  /// <param name="e">Event argument</param>
  public delegate void ProgressEventHandler(Object sender, ProgressEventArgs e);
}
