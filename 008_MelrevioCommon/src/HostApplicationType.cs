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

    // Other names the callers give these types
    ARM = Arm, LAPNU = ArmLapnu, Undefined = None,

    // Application types the callers check for
    Aleph = 9, Base, Blocks, Codesys, CodesysArm, Config, Configuration, Configurator, CONFIGURATOR_3,
    ConfigWpfTest, Control, CzgAdmin, CzgConfigurator, CzgConfigurators, CzgDesigner, CzgEditor, CzgFull,
    CzgGenerator, CZGGenerator3DAC, CzgGeneric, CzgMatrix, CzgServ, CzgSettingApplication, CzgViewer, CZPS,
    Desktop, Diagnostic, Distribution, eAsu, Editor, eGbek, Esp, Feeder, Gateway, GENERATOR, LogicEditor,
    LogicSchemeViewer, LzgMatrix, Mnemoart, MnemoDialogsEditor, Mobile, NoProtection, OpcServer,
    OperativeApplication, Operator, Oscill, OscillTest, Photos, Projecter, ProtectionScheme, PS,
    Researcher, SEditor, SimulatorOLM, SOFTWARE_COMMISSION, Spark, SparkArm, Sybenor, SybenorProject,
    TemplateArm, Terminal5, Terminal8, Viewer
  }  
}
