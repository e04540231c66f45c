using System;

namespace Melrevio.Common.Dialogs
{
  /// <summary>
  /// <para>Method that provides a text for message box</para>
  /// <para>This will be executed on different thread</para>
  /// </summary>
  /// <returns>A text that will be showed in message box</returns>
  public delegate String GetMessageDelegate();
}
