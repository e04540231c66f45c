using System;

namespace Melrevio.Common
{
  /// <summary>
  /// Event handler that signals about a change of the form tool state
  /// </summary>
  /// <param name="sender">Object that triggers the event</param>
  /// <param name="e">Event argument</param>
  public delegate void FormToolStateChangeEventHandler(Object sender, FormToolStateChangeEventArgs e);
}
