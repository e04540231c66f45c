namespace Melrevio.Common
{
  /// <summary>
  /// State of forms in tool state mode
  /// </summary>
  public enum FormToolState
  {
    /// <summary>
    /// Nothing
    /// </summary>
    None,
    /// <summary>
    /// The form is active
    /// </summary>
    Active,
    /// <summary>
    /// The form is inactive
    /// </summary>
    Inactive
  }
}
