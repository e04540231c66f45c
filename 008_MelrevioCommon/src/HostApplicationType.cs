namespace Melrevio.Common
{
  /// <summary>
  /// Host application type
  /// </summary>
  public enum HostApplicationType
  {
    /// <summary>
    /// Nothing
    /// </summary>
    None,
    /// <summary>
    /// Czg Generator All
    /// </summary>
    CzgGeneratorAll,
    /// <summary>
    /// Czg Generator Pro
    /// </summary>
    CzgGeneratorPro,
    /// <summary>
    /// ARM
    /// </summary>
    Arm,
    /// <summary>
    /// Czg Generator Full
    /// </summary>
    CzgGeneratorFull,
    /// <summary>
    /// ARM LAPNU
    /// </summary>
    ArmLapnu,
    /// <summary>
    /// Czg Generator Free
    /// </summary>
    CzgGeneratorFree,
    /// <summary>
    /// Logic Sim
    /// </summary>
    LogicSim,
    /// <summary>
    /// ARM UPASK
    /// </summary>
    ArmUpask,
  
  }  
}
