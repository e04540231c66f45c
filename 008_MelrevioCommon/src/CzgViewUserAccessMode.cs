namespace Melrevio.Common
{
  /// <summary>
  /// Level of access to the Czg View program
  /// </summary>
  public enum CzgViewUserAccessMode
  {
    /// <summary>
    /// Only read is supported
    /// </summary>
    ReadOnly,
    /// <summary>
    /// Read/Write is supported
    /// </summary>
    Full
  }
}
