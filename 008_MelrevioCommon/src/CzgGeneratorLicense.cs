namespace Melrevio.Common
{
  /// <summary>
  /// Referes to license functionalities
  /// </summary>
  public enum CzgGeneratorLicense
  {
    /// <summary>
    /// No functionalities
    /// </summary>
    None = 0,
    /// <summary>
    /// Normal functionalities
    /// </summary>
    All = 1,
    /// <summary>
    /// Normal
    /// </summary>
    Full = 2,
    /// <summary>
    /// Pro
    /// </summary>
    Pro = 3,
    /// <summary>
    /// LogicSIM
    /// </summary>
    Free = 4,
    /// <summary>
    /// Boundle License with BC device
    /// </summary>
    FreeBC = 5,
    /// <summary>
    /// Boundle License with BC Int device
    /// </summary>
    FreeBCInt = 6,
    /// <summary>
    /// Boundle License with RPA Int device
    /// </summary>
    FreeRPAInt = 7,
    Fing = 8, // named by CzgImos2's rename rule; no licence grants it here
    Host = 9, // named by CzgImos2's rename rule; no licence grants it here
    CzgTester = 10, // named by CzgImos2's rename rule; no licence grants it here
    Monitoring = 11, // named by CzgImos2's rename rule; no licence grants it here
    MonitoringSMSV = 12, // named by CzgImos2's rename rule; no licence grants it here
    Tsvp = 13, // named by CzgImos2's rename rule; no licence grants it here
    DesignerLogic = 14 // named by CzgImos2's rename rule; no licence grants it here
  }
}
