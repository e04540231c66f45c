using System;
using System.Linq;

namespace Melrevio.Common
{
  /// <summary>
  /// Base set of common settings that could be transmitted from devices to modules
  /// </summary>
  [Flags()]
  public enum CommonParamType
  {
    /// <summary>
    /// Nothing
    /// </summary>
    None = 0,
    /// <summary>
    /// Interface language
    /// </summary>
    Language = 1,
    /// <summary>
    /// License
    /// </summary>
    License = 2,
    /// <summary>
    /// Profile directory
    /// </summary>
    ProfilesDir = 4,
    /// <summary>
    /// Profile
    /// </summary>
    Profile = 8,
    /// <summary>
    /// File with help
    /// </summary>
    HelpFile = 16,
    /// <summary>
    /// Database manager
    /// </summary>
    Database = 32,
    /// <summary>
    /// Primary or Secondary display mode
    /// </summary>
    PrimaryDisplayMode = 64,
    /// <summary>
    /// Logging settings
    /// </summary>
    IsLogging = 128,
    /// <summary>
    /// Czg compression
    /// </summary>
    SaveCzgCompressed = 256,
    /// <summary>
    /// Everything that was produced above
    /// </summary>
    All = 511
  }
}
