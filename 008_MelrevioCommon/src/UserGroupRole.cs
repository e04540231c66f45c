namespace Melrevio.Common
{
  /// <summary>
  /// User roles in each group
  /// </summary>
  public enum UserGroupRole
  {
    /// <summary>
    /// Nothing
    /// </summary>
    None,
    /// <summary>
    /// Administrator
    /// </summary>
    Admin,
    /// <summary>
    /// Adjuster
    /// </summary>
    Adjuster,
    /// <summary>
    /// User
    /// </summary>
    User,
    /// <summary>
    /// Dropped
    /// </summary>
    Other,
    // Named by the configurator's views (031).
    Operator,
    Engineer,
    Metrolog
  }
}
