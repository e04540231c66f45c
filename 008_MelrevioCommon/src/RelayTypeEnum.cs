using System;

namespace Melrevio.Common
{
  /// <summary>
  /// Type of the relay
  /// </summary>
  public enum RelayTypeEnum
  {
    /// <summary>
    /// Trip type of relay
    /// </summary>
    Trip = 1,
    /// <summary>
    /// Return type of relay
    /// </summary>
    Return
  }
}
