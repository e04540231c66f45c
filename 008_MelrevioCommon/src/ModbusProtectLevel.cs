using System.Linq;

namespace Melrevio.Common
{
  /// <summary>
  /// Level of protection of changing of settings from remote point of equipment
  /// </summary>
  public enum ModbusProtectLevel
  {
    /// <summary>
    /// Nothing
    /// </summary>
    None,
    /// <summary>
    /// Low level
    /// </summary>
    Low,
    /// <summary>
    /// Medium level
    /// </summary>
    Medium,
    /// <summary>
    /// High level
    /// </summary>
    High
  }
}
