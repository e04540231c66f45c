using System;

namespace Melrevio.Common
{
  /// <summary>
  /// Type of the relay chain ( current or voltage )
  /// </summary>
  public enum RelayChainTypeEnum
  {
    /// <summary>
    /// Current chain
    /// </summary>
    Current = 1,
    /// <summary>
    /// Voltage chain
    /// </summary>
    Voltage
  }
}
