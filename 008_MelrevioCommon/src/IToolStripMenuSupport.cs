using System;
using System.Windows.Forms;

namespace Melrevio.Common
{
  /// <summary>
  /// Object that supports toolstrip menu
  /// </summary>
  public interface IToolStripMenuSupport
  {
    /// <summary>
    /// Control is active / inactive
    /// </summary>
    event FormToolStateChangeEventHandler FormToolStateChangeHandler;
    /// <summary>
    /// Menu control of the form
    /// </summary>
    ToolStrip FormToolStrip { get; }
  }
}
