using System;

namespace Melrevio.Common
{
  /// <summary>
  /// Event handler that signals about completion of something
  /// </summary>
  /// <param name="sender"></param>
  /// <param name="e"></param>
  public delegate void CompleteEventHandler(Object sender, CompleteEventArgs e);
}
