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
    DesignerLogic = 14, // named by CzgImos2's rename rule; no licence grants it here
    FullAccess = 15, // named by MnemoArt's element and editing rules; no licence grants it here
    Modeling = 16, // named by MnemoArt's element and editing rules; no licence grants it here
    GeneratorAutomatic = 17, // named by MnemoArt's element and editing rules; no licence grants it here
    GeneratorManual = 18, // named by MnemoArt's element and editing rules; no licence grants it here
    Simulator = 19, // named by MnemoArt's element and editing rules; no licence grants it here
    WmfeApplication = 20, // named by MnemoArt's element and editing rules; no licence grants it here
    WmfeWindows = 21, // named by MnemoArt's element and editing rules; no licence grants it here
    OpcServer = 22, // named by MnemoArt's element and editing rules; no licence grants it here
    OpcClient = 23, // named by MnemoArt's element and editing rules; no licence grants it here
    OpcClientService = 24, // named by MnemoArt's element and editing rules; no licence grants it here
    Базовый = 25, // named by MnemoArt's editor (properties popup of dynamic elements); no licence grants it here
    ВетроСофт = 26, // as Базовый
    ВетроКомплекс = 27, // as Базовый
    // named by 019 LogicEditor's licence checks; no licence grants it here
    OneSensor = 28,
    OnceDetector = 29,
    Maximal = 30,
    New = 31,
    UserLogicalElement = 32,
    CreateUserLogicalElement = 33,
    SubSt35 = 34,
    ManagementCompany = 35,
    AdvMini = 36,
    CzgView = 37,
    StdMini = 38,
    BaseArchiveLicense = 39,
    CzgGeneratorTie = 40, // named by 010's SystemEventsViewModel (hosts that may edit the system events grid); no licence grants it here
    CzgGeneratorTieLowEnergy = 41, // as CzgGeneratorTie
    CzgGeneratorLineDistanceProtection = 42, // as CzgGeneratorTie
    CzgGeneratorLineDistanceProtectionExt = 43, // as CzgGeneratorTie
    CzgGeneratorOverload = 44, // as CzgGeneratorTie
    CzgGeneratorTransformer = 45, // as CzgGeneratorTie
    NoAuthorize = 46, // named by 031's CzgDocumentBase (a document's licence before one is read); no licence grants it here
    Developer = 47, // named by 031's CzgDocumentBase (licence roles it maps to host types); no licence grants it here
    Engineer = 48, // as Developer
    Operator = 49, // as Developer
    Service = 50, // as Developer
    Commissioning = 51, // as Developer
    Parameterization = 52, // named by 031's LibraryForm (editions that narrow the block library); no licence grants it here
    CIT = 53, // as Parameterization
    VUTZ = 54, // as Parameterization
    ID = 55, // as Parameterization
    ZI = 56, // as Parameterization
    ID_analog = 57, // as Parameterization
    AllSignals = 58, // named by 031's LocalizationForm (all signals localisable); no licence grants it here
    ManagerCzg = 59, // named by 031's cabinet outputs view (editions that may edit it); no licence grants it here
    Demo = 60, // as ManagerCzg
    UserMb = 61, // as ManagerCzg
    DePass = 62, // named by 031's blocks view (editions of the matrix input copy); no licence grants it here
    DePassLs = 63, // as DePass
    DePassLt = 64, // as DePass
    Lt = 65, // as DePass
    Max = 66, // as DePass
    CZG2_ND4 = 67, // named by 031's views (electricity metering, switch control, blocks view); no licence grants it here
    CZG2_ND8 = 68, // named by 031's views (electricity metering, switch control, blocks view); no licence grants it here
    Free2A = 69, // named by 031's views (electricity metering, switch control, blocks view); no licence grants it here
    Free5A = 70, // named by 031's views (electricity metering, switch control, blocks view); no licence grants it here
    Unknown = 71, // named by 031's views (electricity metering, switch control, blocks view); no licence grants it here
    Constructor = 72, // named by 031's views (electricity metering, switch control, blocks view); no licence grants it here
    EditorSettings = 73, // named by 031's views (electricity metering, switch control, blocks view); no licence grants it here
    Designer = 74, // named by 031's blocks view; no licence grants it here
    Adjuster = 75, // as Designer
    // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
    All_DEMO = 76, // named by 031's chains view; no licence grants it here
    All_Synthesis = 77, // named by 031's chains view; no licence grants it here
    BC = 78, // named by 031's chains view; no licence grants it here
    BC_RPA = 79, // named by 031's chains view; no licence grants it here
    Int_Synthesis = 80, // named by 031's chains view; no licence grants it here
    RPA = 81, // named by 031's chains view; no licence grants it here
    RPA_Synthesis = 82, // named by 031's chains view; no licence grants it here
    Sybenor = 83, // named by 022's project tree builder and caption; no licence grants it here
    Kadry = 84, // named by 022's project tree builder and caption; no licence grants it here
    Kadry2 = 85, // named by 022's project tree builder and caption; no licence grants it here
    Series141 = 86, // named by 022's project tree builder and caption; no licence grants it here
    Series141Lite = 87, // named by 022's project tree builder and caption; no licence grants it here
    Series143 = 88, // named by 022's project tree builder and caption; no licence grants it here
    SBN = 89, // named by 022's project tree builder and caption; no licence grants it here
    SBND = 90, // named by 022's project tree builder and caption; no licence grants it here
    Svtp5d = 91, // named by 022's project tree builder and caption; no licence grants it here
  }
}
