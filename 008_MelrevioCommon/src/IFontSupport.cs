using System.Drawing;
using System.Windows.Forms;

namespace Melrevio.Common
{
  /// <summary>
  /// Objects that support font changing
  /// </summary>
  public interface IFontSupport
  {    
    /// <summary>
    /// Font of text that a user writes
    /// </summary>
    Font UserFont { get; set; }
  }
}
