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
    Full,
    None, // named by 031's matrix/ADC views: no access (grids read-only)
    Prohibition // named by 031's matrix view: editing menus hidden
  }
}
