namespace Melrevio.Common
{
  /// <summary>
  /// Chain phase of a relay device
  /// </summary>
  public enum PhaseEnum
  {
    /// <summary>
    /// 1-2-3 chain phase
    /// </summary>
    A = 1,
    /// <summary>
    /// 3-1-2 chain phase
    /// </summary>
    B = 2,
    /// <summary>
    /// 2-3-1 chain phase
    /// </summary>
    C = 3
  }
}
