namespace Melrevio.Common
{
  /// <summary>
  /// Signals about a license feature that a device supports
  /// </summary>
  public enum FunctionalityCode
  {
    /// <summary>
    /// Nothing
    /// </summary>
    None = 0,
    /// <summary>
    /// Device of RPA
    /// </summary>
    RPA = 1,
    /// <summary>
    /// Device of ECS
    /// </summary>
    ECS = 2,
    /// <summary>
    /// Device of AER
    /// </summary>
    AER = 3,
    /// <summary>
    /// Device of BC
    /// </summary>
    BC = 4,
    /// <summary>
    /// Device of RPA_6_35KV
    /// </summary>
    RPA_6_35KV = 5,
    /// <summary>
    /// Device of ECS_LAPNU
    /// </summary>
    ECS_LAPNU = 6,
    /// <summary>
    /// Device of UPASK
    /// </summary>
    UPASK = 7,
    /// <summary>
    /// Device of RPA_Int
    /// </summary>
    RPA_Int = 8,
    /// <summary>
    /// Device of BC_INT
    /// </summary>
    BCInt = 9,
    /// <summary>
    /// Device of SKI
    /// </summary>
    SKI = 10,
    /// <summary>
    /// Device of Wave DDL
    /// </summary>
    Wave_DDL = 11,
    /// <summary>
    /// Device of UPASK_Digital_Unit
    /// </summary>
    UPASK_Digital_Unit = 12,
    /// <summary>
    /// Functions the ARM's Core lets work without a licence (Core.CanWorkWithoutLicence).
    /// Their codes are not known: negative, so no function-code byte a terminal reports is one of them
    /// </summary>
    ArchiveJurnalIntegrityControl = -1,
    Diag2 = -2,
    Diag3 = -3,
    IncrementCalculatingMeasurments = -4,
    MeasuringPotentialMaxTo4 = -5,
    DownLoadFile = -6,
    UpLoadFile = -7,
    CustomerTypeControl = -8,
    // named by 031's document (config function code that sets the configurator's licence); codes not known either
    Commissioning = -9,
    Service = -10,
    Terminal = -11,
    TerminalExtended = -12
  }
}
