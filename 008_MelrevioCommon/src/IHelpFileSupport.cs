using System;

namespace Melrevio.Common
{
  /// <summary>
  /// Interface which is used for objects that support HelpFile property
  /// </summary>
  public interface IHelpFileSupport
  {
    /// <summary>
    /// Help file
    /// </summary>
    String HelpFile { get; set; }
  }
}
