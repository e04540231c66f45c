using System;

namespace Melrevio.Common
{
  /// <summary>
  /// Event handler that signals that something is going to delete
  /// </summary>
  /// <param name="sender">Object that triggered the event</param>
  /// <param name="e">Event argument</param>
  public delegate void BeforeDestroyEventHandler(Object sender, BeforeDestroyEventArgs e);
}
