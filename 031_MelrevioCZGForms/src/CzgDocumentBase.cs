/*
 * Wraps one configuration object as an editable document. A factory creates, opens or upgrades the
 * configuration, and the document binds itself as the configuration's owner. It then loads or
 * rebuilds the fast and slow logic schemes held by logic views and wires an undo/redo command
 * manager whose target snapshots the configuration and both schemes. Saving writes the mnemo
 * scheme, model and parameter entries and both logic schemes into an archive or beside the file,
 * and only then the configuration itself. A list of registered views is kept: a view of a given
 * type is created only when none is registered, and it is dropped when its form closes.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Views;
using Melrevio.CZGForms.Views.SettelemsCycle;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CzgServices.TransactionService;
using Melrevio.Common;
using LogicEditor;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using NLog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Data;
using WeifenLuo.WinFormsUI.Docking;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Документ конфигурации ЦЗП.
    /// </summary>
    public abstract class CzgDocumentBase : ICzgDocument, CZGLib.ICZGOwner
    {

        #region Fields

        /// <summary>
        /// Views currently registered with this document. RegisterDocumentView skips duplicates,
        /// and entries leave when their form raises FormClosed or when Close walks the list.
        /// </summary>
        private readonly List<ICzgDocumentView> _openedDocumentViews = new List<ICzgDocumentView>();

        /// <summary>
        /// Named logger used only to record a failed delete of a partly written file during mnemo
        /// save retries; all other logging goes through Log, which comes from the host.
        /// </summary>
        private readonly Logger _log = LogManager.GetLogger("Melrevio.CZGGenerator");
        /// <summary>
        /// Нужно ли компилировать логику. 
        /// </summary>
        private bool _logicNeedBeCompiled;

        /// <summary>
        /// Set at the start of Close and cleared at its end, so it reads true only while views are
        /// being torn down; exposed as IsClosing.
        /// </summary>
        public bool isClosing = false;

        /// <summary>
        /// Backing field for CzgConfig; UpdateLicense reads this field directly rather than the
        /// property.
        /// </summary>
        private CzgConfigBase czgConfig;

        /// <summary>
        /// Created on first access to LogicViewFP and then reused; Close does not reset it.
        /// </summary>
        private LogicViewForm _logicView;

        /// <summary>
        /// Created on first access to LogicViewCP and then reused in the same way.
        /// </summary>
        private LogicViewCP _logicViewCP;

        /// <summary>
        /// Объект конфигурации. 
        /// </summary>
        public CzgConfigBase CzgConfig
        {
            get { return czgConfig; }
            // Every assignment, including the null set in Close and the swap in UpdateCzgConfig,
            // immediately recomputes host type and license from the new value.
            private set
            {
                czgConfig = value;
                UpdateLicense();
            }
        }
        /// <summary>
        /// Имя, назначенное конфигурации при сохранении (используется в таблице ссылок при экспорте конфигурации).
        /// </summary>
        public string FileName
        {
            // Reads and writes pass straight through to the configuration, so the document must
            // have been initialized by New, Open or OpenWithUpgrading first.
            get { return CzgConfig.FileName; }
            set { CzgConfig.FileName = value; }
        }

        /// <summary>
        /// Copied onto both logic views just before they save into an archive in SaveAs.
        /// </summary>
        public string BackFileName { get; set; }
        /// <summary>
        /// Хост класса.
        /// </summary>
        public ICzgDocumentHostApplication HostApplication { get; set; }
        /// <summary>
        /// Holds the default until the first configuration is assigned; after that UpdateLicense
        /// overwrites it together with License.
        /// </summary>
        public Common.HostApplicationType HostApplicationType { get; private set; } = HostApplicationType.OperativeApplication;

        public CzgGeneratorLicense License { get; set; } = CzgGeneratorLicense.NoAuthorize;
        /// <summary>
        /// Библиотека логических блоков
        /// </summary>
        public static LogicLibrary LogicLibrary { get; private set; }

        /// <summary>
        /// Только что создан, без имени.
        /// </summary>
        public bool IsNoName { get; private set; }

        /// <summary>
        /// Менеджер команд для транзакций.
        /// </summary>
        public CzgCommandManager CzgCommandManager { get; private set; }
        #endregion Fields

        #region Constructor

        /// <summary>
        /// The static LogicLibrary is created only if absent and is shared by every document, so
        /// once one document loads it, LoadLogic skips loading for all later documents. The three
        /// command events only feed the logging handlers and are detached again in Close.
        /// </summary>
        internal CzgDocumentBase(ICzgDocumentHostApplication czgApplication)
        {
            if (czgApplication == null)
                throw new ArgumentNullException("czgApplication");

            LogicLibrary = LogicLibrary ?? new LogicLibrary();

            IsNoName = true;

            HostApplication = czgApplication;
            // Log is taken from the host once; Close sets it to null, after which the Log helpers
            // at the end of the class return without writing.
            Log = czgApplication.Log;

            CzgCommandManager = new CzgCommandManager();
            CzgCommandManager.CommandExecuted += CommandLog_CommandExecuted;
            CzgCommandManager.CommandUndone += CommandLog_CommandUndone;
            CzgCommandManager.CommandRedone += CommandLog_CommandRedone;
        }

        #endregion Constructor
        public LogicViewForm LogicViewFP
        {
            get
            {
                if (_logicView == null)
                    _logicView = (LogicViewForm)OpenDocumentView(!(CzgConfig.CzgVersion >= "4.5.1.1" && CzgConfig.CzgVersion < "5.0.0.0") ? this.LogicViewType : this.LogicViewTypeFP, true, false);
                return _logicView;
            }
        }

        public LogicViewCP LogicViewCP
        {
            get
            {
                // Opened the same way as the fast logic view, hidden on close and not shown; the
                // cast needs LogicViewPCType to create a LogicViewCP.
                if (_logicViewCP == null)
                    _logicViewCP = (LogicViewCP)OpenDocumentView(this.LogicViewPCType, true, false);
                return _logicViewCP;
            }
        }
        /// <summary>
        /// Reads through CzgConfig.Project, so a configuration must be assigned.
        /// </summary>
        public string LogicFileName => CzgConfig.Project.LogicFileName;
        #region Methods

        public void UpdateLicense()
        {
            int license;
            // Host type and license are computed together; the license comes back through the out
            // parameter as an integer and is cast to the enum here.
            HostApplicationType = (HostApplicationType)GetHostApplicationType(czgConfig, out license);
            License = (CzgGeneratorLicense)license;
        }

        /// <summary>
        /// Определяет тип хост-приложения и лицензию по коду функциональности конфигурации.
        /// </summary>
        public static int GetHostApplicationType(CzgConfigBase cfg, out int license)
        {
            CzgGeneratorLicense currentLicense = CzgGeneratorLicense.NoAuthorize;
            FunctionalityCode funcCode = FunctionalityCode.None;
            license = 0;

            // A host type set by hand wins over everything else: it is returned as is and the
            // license stays 0 whatever the configuration holds.
            if (Common.Common.HostAppTypeManualSet)
                return (int)Common.Common.HostApplicationType;

            // A configuration that is not CzgConfig2, is null, or has no Client is looked up as
            // functionality code None, and funcCode stays None so the switch below changes
            // nothing.
            var config2 = cfg as CzgConfig2;
            if (config2 == null || config2.Client == null)
                currentLicense = LicenseCollector.GetLicenseByFuncCode(FunctionalityCode.None);
            else
            {
                funcCode = (FunctionalityCode)config2.Client.FuncCode;
                currentLicense = LicenseCollector.GetLicenseByFuncCode(funcCode);
            }

            // A Developer license skips all remapping and always yields the operative application
            // type.
            if (currentLicense == CzgGeneratorLicense.Developer)
            {
                license = (int)currentLicense;
                return (int)HostApplicationType.OperativeApplication;
            }

            // Known codes override the looked-up license: Commissioning and Service force their
            // own licenses, and both terminal codes keep Engineer when the lookup gave Engineer
            // and otherwise fall to Operator. Example: Terminal with a looked-up Engineer stays
            // Engineer, Terminal with Service becomes Operator, and any unlisted code keeps
            // whatever the lookup returned.
            switch (funcCode)
            {
                case FunctionalityCode.Commissioning:
                    currentLicense = CzgGeneratorLicense.Commissioning;
                    break;
                case FunctionalityCode.Service:
                    currentLicense = CzgGeneratorLicense.Service;
                    break;
                case FunctionalityCode.Terminal:
                case FunctionalityCode.TerminalExtended:
                    currentLicense = currentLicense == CzgGeneratorLicense.Engineer ? CzgGeneratorLicense.Engineer : CzgGeneratorLicense.Operator;
                    break;
            }

            license = (int)currentLicense;
            // The final license is turned into a host type through the common license map, and
            // both values leave as integers.
            return (int)Common.Common.GetHostApplicationTypeByLicenseMap()[currentLicense];
        }

        /// <summary>
        /// Virtual so a derived document can supply other view types for the two logic views and
        /// the fallback view.
        /// </summary>
        public virtual Type LogicViewTypeFP => CzgDocumentViewTypes.LogicViewFPType;

        public virtual Type LogicViewPCType => CzgDocumentViewTypes.LogicViewPCType;
        public virtual Type LogicViewType => CzgDocumentViewTypes.LogicViewType;
        ICzgConfig ICzgDocument.CzgConfig => CzgConfig;
        /// <summary>
        /// Both scheme properties go through the view properties, so reading them creates the
        /// hidden logic view when it does not exist yet.
        /// </summary>
        public MainLogicScheme LogicScheme => (MainLogicScheme)this.LogicViewFP.LogicScheme;
        public MainLogicScheme LogicSchemeCP => (MainLogicScheme)this.LogicViewCP.LogicScheme;
        /// <summary>
        /// Re-read from the common parameters on every access; a value that does not parse as a
        /// boolean counts as false. It gates command logging and the compile and element-count
        /// messages in SaveAs.
        /// </summary>
        private static bool IsLogging
        {
            get
            {
                bool isLogging;
                if (!bool.TryParse(Common.ResourceHelper.GetParameter(CommonParamType.IsLogging).ToString(), out isLogging))
                    isLogging = false;
                return isLogging;
            }
        }
        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public string GetPath() => string.Empty;

        /// <summary>
        /// Order matters: the configuration is assigned and owned first, because creating the logic
        /// views reads its version; the scheme version is assigned after LoadLogic so it replaces
        /// whatever version came from the file; and the command target is built last, over the
        /// scheme objects the views hold once loading is done. Progress is not monotonic: a full
        /// open reports 0, 20, then 70, 80 and 90 from LoadLogic, then 30, 50 and 100.
        /// </summary>
        private void Initialize(ICzgConfig config, ICzgConfig oldConfig)
        {
            // Null is rejected before any document state changes.
            if (config == null)
                throw new ArgumentNullException("czgConfig");

            // Assigning the property recomputes the license; the cast throws for a configuration
            // that is not a CzgConfigBase.
            CzgConfig = (CzgConfigBase)config;
            ((CZGLib.ICZGOwner)CzgConfig).SetOwner(this);

            OnOperationProgressChanged(new CzgDocumentOperationProgressChangedEventArgs(20, Resources.CZGDocumentOperationDescription_DocumentInitializating));

            LoadLogic(CzgConfig, oldConfig);

            OnOperationProgressChanged(new CzgDocumentOperationProgressChangedEventArgs(30, Resources.CZGDocumentOperationDescription_DocumentInitializating));

            AssignLogicSchemeVersion();

            OnOperationProgressChanged(new CzgDocumentOperationProgressChangedEventArgs(50, Resources.CZGDocumentOperationDescription_DocumentInitializating));

            //Соединяет команды с обработчиками изменения ситуации в системе для транзакций.
            CzgCommandManager.TargetResource = new CommandsTargetResourceWrapper(
                                                                                new CommandsTargetResourceWrapper(config),
                                                                                new CommandsTargetResourceWrapper<MainLogicScheme, ILogicSchemeMemento>(
                                                                                        this.LogicScheme, 
                                                                                        resource => resource.GetMemento(), 
                                                                                        (resource, memento) =>
                                                                                        {
                                                                                            // On undo or redo the stored memento is put back
                                                                                            // into the fast view, then its links to the
                                                                                            // configuration are rebuilt with false, unlike the
                                                                                            // true passed after loading, and subsystems are
                                                                                            // restored.
                                                                                            this.LogicViewFP.RestoreFromMemento(memento);
                                                                                            this.LogicViewFP.RestoreCzgLogicIntegrity(false);
                                                                                            this.LogicViewFP.RestoreSubsystems();
                                                                                        }),
                                                                                        new CommandsTargetResourceWrapper<MainLogicScheme, ILogicSchemeMemento>(
                                                                                                this.LogicSchemeCP,
                                                                                                resource => resource.GetMemento(),
                                                                                                (resource, memento) =>
                                                                                                {
                                                                                                    // The same three-step restore for the slow-logic
                                                                                                    // scheme held by the CP view.
                                                                                                    this.LogicViewCP.RestoreFromMemento(memento);
                                                                                                    this.LogicViewCP.RestoreCzgLogicIntegrity(false);
                                                                                                    this.LogicViewCP.RestoreSubsystems();
                                                                                                }));
            OnOperationProgressChanged(new CzgDocumentOperationProgressChangedEventArgs(100, string.Empty));

            // Only CzgConfig2 supplies the IED and MMS root parameter getters the command manager
            // needs, and only it has interface and Ethernet protocol lists whose component
            // handlers are subscribed here.
            if (config is CzgConfig2 config2)
            {
                CzgCommandManager.GetIEDRootParam = config2.GetIEDContainerParam;
                CzgCommandManager.GetMmsRootParam = config2.GetMMSClientParam;

                config2.InterfaceList.SubscribeComponentHandlers();
                config2.EthernetProtocols.SubscribeComponentHandlers();
            }
        }

        /// <summary>
        /// Assigns logic scheme version
        /// </summary>     
        private void AssignLogicSchemeVersion()
        {
            // Fails before touching the fast logic view, whose creation would itself need a
            // configuration.
            if (this.CzgConfig == null)
                throw new InvalidOperationException();

            var version = ((MainLogicSchemeCore)this.LogicViewFP.LogicScheme).LogicSchemeVersion;

            var czgVersion = this.CzgConfig.CzgVersion;
            if (czgVersion >= "4.5.1.1")
                version = LogicSchemeVersion.Version_4_5_1_1;
            else if (czgVersion >= "4.5.0.8")
                version = LogicSchemeVersion.Version_4_5_0_8;
            else if (czgVersion >= "4.5.0.5")
                version = LogicSchemeVersion.Version_4_5_0_5;
            else if (czgVersion >= "4.5.0.4")
                version = LogicSchemeVersion.Version_4_5_0_4;
            else if (czgVersion >= "4.5.0.3")
                version = LogicSchemeVersion.Version_4_5_0_3;
            else if (czgVersion >= "4.4.0.0")
                version = LogicSchemeVersion.Version_4_4_0_0;
            else if (czgVersion >= "4.1.1.0")
                version = LogicSchemeVersion.Version_4_1_1_0;
            else if (czgVersion >= "4.1.0.0")
                version = LogicSchemeVersion.Version_4_1_0_0;			

            // Only a real change marks the scheme as changed, which in turn makes SaveAs rewrite
            // and recompile the fast logic.
            if (version != ((MainLogicSchemeCore)this.LogicViewFP.LogicScheme).LogicSchemeVersion)
            {
                ((MainLogicSchemeCore)this.LogicViewFP.LogicScheme).LogicSchemeVersion = version;
                this.LogicViewFP.SchemeChanged = true;
            }

            // Compares the enum's integer values, so the flag is true only from Version_4_1_0_0
            // up; an older version left unchanged from the file leaves it false.
            this.LogicViewFP.SchemeVersionSelected = (int)version >= (int)LogicSchemeVersion.Version_4_1_0_0;
        }

        /// <summary>
        /// Логика будет загружена.
        /// </summary>
        /// <param name="config">Конфигурация, с которой работаем.</param>
        /// <param name="oldConfig">Старый конфиг.</param>       
        protected void LoadLogic(CzgConfigBase config, ICzgConfig oldConfig)
        {
            // The shared library loads once per process from Library.xml in the executable's
            // folder. A missing file is logged and shown as an error box but does not stop
            // loading; the library then stays unloaded, so the sync and cleanup steps at the end
            // are skipped.
            if (!LogicLibrary.IsLoaded)
            {
                string logicLibraryFileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) ?? string.Empty, "Library.xml");

                if (File.Exists(logicLibraryFileName))
                {
                    OnOperationProgressChanged(new CzgDocumentOperationProgressChangedEventArgs(70, Resources.CZGDocumentOperationDescription_LogicLibraryOpening));

                    LoadLogicLibrary(LogicLibrary, logicLibraryFileName);

                    LogInfoFormat(Resources.CzgDocumentBase_LoadLogic_Загружена_библиотека_логики_ + logicLibraryFileName);
                }
                else
                {
                    LogInfoFormat(string.Format(Resources.CzgDocumentBase_LoadLogic_LibraryNotFound, logicLibraryFileName));

                    System.Windows.Forms.MessageBox.Show(string.Format(Resources.CzgDocumentBase_LoadLogic_LibraryNotFound, logicLibraryFileName),
                               System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            bool logicLoaded = false;

            // A new unnamed document, or one without a file name, reads nothing from disk; its
            // fast logic is then built from the configuration by ImportElementsFromCzg further
            // down.
            if (!IsNoName && !string.IsNullOrEmpty(config.FileName))
            {
                // A missing logic file name defaults to the configuration's base name with the XML
                // extension, and the name is stored in the project.
                if (string.IsNullOrEmpty(config.Project.LogicFileName))
                    config.Project.LogicFileName = Path.GetFileNameWithoutExtension(config.FileName) + CZGLib.Features.XmlFileExtension;

                var logicFileModel = config.Project.LogicFile;

                // The extension test is case-insensitive. Archive configurations carry their logic
                // as archive entries; any other configuration keeps it as a separate file in its
                // own folder.
                bool isArhFile = string.Compare(Path.GetExtension(config.FileName), CZGLib.Features.ArhFileExtension, true) == 0;
                if (isArhFile)
                {
                    // Backups before saving are turned off for archives and on for plain files.
                    LogicViewFP.BackUpFileBeforSaving = false;
                    var fileName = config.FileName;
                    if (File.Exists(fileName))
                    {
                        // Fast logic is read from the archive only when it holds the hard file
                        // name, and only this path sets logicLoaded for archives.
                        if (ArhFile.ArhContainsFiles(fileName, logicFileModel.HardFileName))
                        {
                            LogicViewFP.LoadFPSchemeFromArh(config.FileName, logicFileModel);

                            logicLoaded = true;

                            LogInfoFormat(Resources.CzgDocumentBase_LoadLogic_Загружен_файл_логики_ + config.FileName);
                        }

                        // The slow-logic scheme is loaded on its own when its scheme file is in
                        // the archive; its result does not affect logicLoaded.
                        if (ArhFile.ArhContainsFiles(fileName, config.Project.SlowLogicFileModel.SchemeFileName))
                        {
                            LogicViewCP.LoadCPSchemeFromArh(config.FileName, config.Project.SlowLogicFileModel);

                            LogInfoFormat(Resources.CzgDocumentBase_LoadLogic_Загружен_файл_логики_ + config.FileName);
                        }
                    }
                }
                else
                {
                    LogicViewFP.BackUpFileBeforSaving = true;

                    string logicFile = Path.Combine(Path.GetDirectoryName(config.FileName) ?? string.Empty, logicFileModel.HardFileName);
                    // The hard file name's extension is upper-cased with the invariant culture, so
                    // the case of the extension on disk does not matter; an extension other than
                    // the two handled loads nothing and leaves logicLoaded false.
                    switch (Path.GetExtension(logicFileModel.HardFileName).Maybe(item => item.ToUpper(System.Globalization.CultureInfo.InvariantCulture)))
                    {
                        case ".XML":
                            if (File.Exists(logicFile))
                            {
                                LogicViewFP.LoadSchemeFromFile(logicFile, logicFileModel);

                                logicLoaded = true;

                                LogInfoFormat(Resources.CzgDocumentBase_LoadLogic_Загружен_файл_логики_ + logicFile);
                            }
                            break;
                        // A .LOG entry is read from the LSF file with the same base name, and
                        // afterwards the project's logic file name is switched to the XML
                        // extension, whether or not the LSF file existed, so the next save writes
                        // the XML form.
                        case ".LOG":
                            logicFile = Path.ChangeExtension(logicFile, CZGLib.Features.LsfFileExtension);
                            if (File.Exists(logicFile))
                            {
                                LogicViewFP.LoadLSFScheme(logicFile, new List<string>());

                                logicLoaded = true;

                                LogInfoFormat(Resources.CzgDocumentBase_LoadLogic_Загружен_файл_логики_ + logicFile);
                            }
                            config.Project.LogicFileName = Path.ChangeExtension(config.Project.LogicFileName, CZGLib.Features.XmlFileExtension);
                            break;
                    }
                }

                OnOperationProgressChanged(new CzgDocumentOperationProgressChangedEventArgs(80, Resources.CZGDocumentOperationDescription_LogicFileOpening));
            }

            // When upgrading, the fast logic is corrected against the previous configuration
            // before any syncing.
            if (oldConfig != null)
            {
                LogicViewFP.CorrectLogic(oldConfig);                
            }

            // Syncing needs the library. Logic read from disk has its links to the configuration
            // restored; otherwise the scheme is filled by importing elements from the
            // configuration. Either way it is then marked unchanged, so loading itself does not
            // count as an edit.
            if (LogicLibrary.IsLoaded)
            {
                OnOperationProgressChanged(new CzgDocumentOperationProgressChangedEventArgs(90, Resources.CZGDocumentOperationDescription_ConfigAndLogicSync));

                if (logicLoaded)
                    this.LogicViewFP.RestoreCzgLogicIntegrity(true);
                else
                    this.LogicViewFP.ImportElementsFromCzg();
				
                this.LogicViewFP.SchemeChanged = false;
            
                // Slow logic is synced only when the configuration allows it and the version is
                // below 5.0.0.0.
                if (czgConfig.CanHasSlowLogic && czgConfig.CzgVersion < "5.0.0.0")
                {
                    LogicViewCP.RestoreCzgLogicIntegrity(true);
                    LogicViewCP.SchemeChanged = false;
                }
                // Both views are cleaned even when slow logic was not synced; the CP view is
                // created here if it did not exist. Reserved signal use is then reported.
                RemoveWrongComplexLines(LogicViewFP);
                RemoveWrongComplexLines(LogicViewCP);
                SearchReservedSignals();
            }

        }
        /// <summary>
        /// Deletes every complex line joined to more than two connectors, both at the top level and
        /// inside the subschemes of logical elements, one level deep. If anything was removed, it
        /// reconnects by labels and logs the affected endpoints. An endpoint on an InOutElement is
        /// named by the block name plus its connector number, and any other endpoint by its parent
        /// name. A nested endpoint is prefixed with the owning element's name, so a block B inside
        /// element E is logged as E.B.
        /// </summary>
        public void RemoveWrongComplexLines(LogicViewForm lvf)
        {
            List<string> deletedLinesNames = new List<string>();
            // Iterates a snapshot, so deleting lines does not disturb the enumeration; the nested
            // loop snapshots its subscheme the same way.
            var items = lvf.Elements.ToArray();
            for (int i = 0; i < items.Length; i++)
            {
                var element = items[i];
                if(element is ComplexLine cline)
                {
                    if (cline.ImmediatelyLinkedConnectors.Count > 2)
                    {
                        deletedLinesNames.AddRange(cline.ImmediatelyLinkedConnectors.Select(
                            connector => connector.Parent is InOutElement block ? block.Name + block.Connector?.InOutNumber : connector.Parent.Name));

                        lvf.DeleteElementsRange(new[] { cline }, true);
                    }
                }
                var logical = element as LogicalElement;
                if (logical != null && logical.Subscheme != null)
                {
                    foreach (var cLine in logical.Subscheme.Elements.OfType<ComplexLine>().ToArray())
                    {
                        if (cLine.ImmediatelyLinkedConnectors.Count > 2)
                        {
                            deletedLinesNames.AddRange(cLine.ImmediatelyLinkedConnectors.Select(
                            connector => string.Format("{0}.{1}", element.Name, connector.Parent is InOutElement block ? block.Name + block.Connector?.InOutNumber : connector.Parent.Name)));

                            logical.Subscheme.DeleteElementsRange(new ComplexLine[] { cLine } );
                        }
                    }
                }
            }
            // Reconnection by labels and the single error entry happen only if something was
            // removed; repeated endpoint names are logged once.
            if (deletedLinesNames.Any())
            {
                lvf.ConnectElementsByLabel();
                Log.Error(Resources.CzgDocumentBase_RemoveWrongComplexLines_Error, String.Join(", ", deletedLinesNames.Distinct()));
            }
        }

        /// <summary>
        /// Only reports and changes nothing. For each top-level logical element in the fast logic,
        /// any output bound to a state signal whose Russian name, lower-cased with the current
        /// culture and trimmed, starts with the reserve prefix gets an error entry. The prefix from
        /// resources is compared ordinally and is not lower-cased itself.
        /// </summary>
        private void SearchReservedSignals()
        {
            string reserveName = Resources.CzgDocumentBase_ReserveName;           
            foreach (var element in this.LogicViewFP.Elements.OfType<LogicalElement>().ToArray())
            {                
                foreach (var signalConnector in element.Outputs.Where(o => o.CzgTag is CzgSSFStateSignal).Select(o => o.CzgTag as CzgSSFStateSignal))
                {
                    if (signalConnector != null && signalConnector.NameRu.ToLower(System.Globalization.CultureInfo.CurrentCulture).Trim().StartsWith(reserveName, StringComparison.Ordinal))
                    {
                        Log.Error(string.Format(Resources.CzgDocumentBase_LogicUsesReservedSignal, signalConnector.Name));
                    }
                }


            }
        }
        /// <summary>
        /// Virtual hook; the default passes the configuration's LZGConfig to the library, so
        /// CzgConfig must be set, which Initialize does before calling LoadLogic.
        /// </summary>
        protected virtual void LoadLogicLibrary(LogicLibrary logicLibrary, string logicLibraryFileName)
        {
            logicLibrary.Load(logicLibraryFileName, CzgConfig.LZGConfig);
        }
        /// <summary>
        /// Новая конфигурация будет создана.
        /// </summary>
        internal void New(CzgConfigType configType, CZGVersion advVersion, CzgConfigLanguage configLang, string lzgFilePath)
        {
            // Rejects a version that the registry does not list for the chosen type, before any
            // progress is reported.
            if (!CZGVersionsRegistry.GetAdvVersionsFor(configType).Contains(advVersion))
                throw new ArgumentException(@"The advVersion is not supported by passed Config Type", "advVersion");

            OnOperationProgressChanged(new CzgDocumentOperationProgressChangedEventArgs(0, Resources.CZGDocumentOperationDescription_CZGConfigCreating));

            // The factory logs through this document's log.
            CzgConfigFactory configFactory = new CzgConfigFactory { Logger = this.Log };

            ICzgConfig czgConfig = configFactory.Create(configType, advVersion, configLang, lzgFilePath);
            LogInfoFormat(Resources.CzgDocumentBase_New_Создан_файл_конфигурации);

            // A new document has no previous configuration and stays unnamed, so LoadLogic builds
            // the logic from the configuration instead of reading a file.
            Initialize(czgConfig, null);
        }
        internal void OpenWithUpgrading(string czgFileName, CzgConfigLanguage configLanguage, CzgConfigType dstConfigType, CZGVersion dstAdvVersion, bool loadDzg, string lzgPath = "", string mnemoDirectory = "")
        {
            // Progress starts at 0 here; Initialize reports the rest.
            OnOperationProgressChanged(new CzgDocumentOperationProgressChangedEventArgs(0, Resources.CZGDocumentOperationDescription_CZGConfigOpening));

            CzgConfigFactory configFactory = new CzgConfigFactory { Logger = this.Log };

            ICzgConfig czgConfig, oldConfig;

            // The factory returns both the upgraded configuration and the configuration as it was
            // read; the old one drives logic correction in LoadLogic and the version check below.
            configFactory.OpenWithUpgrading(czgFileName, configLanguage, dstConfigType, dstAdvVersion, loadDzg, lzgPath, mnemoDirectory, out czgConfig, out oldConfig);

            // Cleared before Initialize so LoadLogic reads the logic from the file.
            IsNoName = false;

            LogInfoFormat(Resources.CzgDocumentBase_OpenWithUpgrading_Открыт_файл_конфигурации + czgFileName);

            Initialize(czgConfig, oldConfig);

            // The protect-versions message is logged and also shown to the user.
            if (czgConfig.SupportProtectVersions())
            {
                LogInfoFormat(Resources.ProtectVersionsUpdated);
                Common.Common.ShowInfo(Resources.ProtectVersionsUpdated);
            }

            if (czgConfig.CzgVersion >= "4.5.1.1" && czgConfig.CzgVersion < "5.0.0.0" && oldConfig.CzgVersion < "4.5.1.1") //важно сначала CzgVersion новой конфигурации
            {
                (this.LogicViewFP as LogicViewFP)?.SyncReceptCircuitsElementOutputs();
                (this.LogicViewFP as LogicViewFP)?.SyncSlowLogicBuffer(false);
                LogicViewCP.SyncInputBuffer(false);
                LogicViewCP.SyncOutputBuffer(false, true, true);
                LogicViewCP.SchemeChanged = false;
            }

            if (dstAdvVersion >= "4.3.0.7" && czgConfig is CzgConfig2 config2)
            {
                config2.ProtectList.ReplaceToIdT5();
                if (dstAdvVersion >= "4.3.0.9" && dstAdvVersion != "5.0.0.0" && dstAdvVersion != "5.0.0.1") //нужно сохранять настройку привязки при обновлении до 4.5.0.x, при обновлении до 5.0.0.1 внешний вид конфига(контролы коммутации резервов в наборе графических элементов) совпадает с 4.5.0.7 и нужно обновить привязку контролов коммутации резервов
                    config2.SwitchControls.MergeResourceAndSwitch();
            }
            // Late correction runs last, after the logic is loaded and the version-specific
            // upgrades are applied.
            configFactory.LateCorrect(czgConfig);
        }
        /// <summary>
        /// Существующая конфигурация будет открыта.
        /// </summary>
        internal void Open(string czgFileName, CzgConfigLanguage configLanguage, bool loadDzg, string lzgFilePath, string mnemoDirectory = "", bool isLibrary = false)
        {
            OnOperationProgressChanged(new CzgDocumentOperationProgressChangedEventArgs(0, Resources.CZGDocumentOperationDescription_CZGConfigOpening));

            CzgConfigFactory configFactory = new CzgConfigFactory { Logger = Log };

            // Opens with the latest LZG data, then refreshes the version registry from the loaded
            // configuration before initializing.
            ICzgConfig czgConfig = configFactory.OpenWithLatestLzg(czgFileName, configLanguage, loadDzg, lzgFilePath, mnemoDirectory);

            LogInfoFormat(Resources.CzgDocumentBase_OpenWithUpgrading_Открыт_файл_конфигурации + czgFileName);

            CZGVersionsRegistry.UpdateVersions(czgConfig);

            // IsNoName is false during Initialize so logic is read from the file; afterwards it
            // takes isLibrary, so an opened library behaves like an unnamed document from then on.
            IsNoName = false;
            Initialize(czgConfig, null);

            configFactory.LateCorrect(czgConfig);
            IsNoName = isLibrary;
        }
        /// <summary>
        /// Параметры конфигурации сохраняются.
        /// </summary>
        public void SaveConfigParameters(string name)
        {
            // Only a CzgConfig2 gets these extra entries. Each block opens the archive at the
            // given path separately and writes its own entry.
            var czgConfig2 = CzgConfig as CzgConfig2;
            string fileName = name;
            // The IED container and the MMS client are each written only when present, as entries
            // named after the file with their own suffixes.
            if (czgConfig2 != null && czgConfig2.MustHaveMMSClientAnd61850DataModel())
            {
                if (czgConfig2.IEDContainer != null)
                {
                    using (ArhFile arhFile = new ArhFile(fileName, ArhVersion.Version2))
                    using (Stream stream = arhFile.OpenFile(Path.GetFileNameWithoutExtension(fileName) + CZGLib.Features.CidXml, FileMode.Create, FileAccess.Write))
                    {
                        czgConfig2.SaveIEDContainer(stream);
                    }
                }

                if (czgConfig2.MmsClientSettings.MMSClient != null)
                {
                    using (ArhFile arhFile = new ArhFile(fileName, ArhVersion.Version2))
                    using (Stream stream = arhFile.OpenFile(Path.GetFileNameWithoutExtension(fileName) + CZGLib.Features.MmsFileExtension, FileMode.Create, FileAccess.Write))
                    {
                        czgConfig2.SaveMMSClient(stream);
                    }
                }
            }

            // Wave-fault data is staged in a temporary folder. The parameters are written into the
            // archive and extracted, together with the FLC entries that the parameter lines name.
            // The old folder is then removed from the archive and the staged folder is added back.
            // Any failure is logged with its stack trace and rethrown, and the temporary root is
            // deleted in every case.
            if (czgConfig2 != null && czgConfig2.VisibleOMPSupported())
            {
                var tempPath = Path.Combine(Common.Common.CreateTempDir(""), CZGLib.Features.FolderNameOmp);

                try
                {
                    Directory.CreateDirectory(tempPath);

                    using (ArhFile arhFile = new ArhFile(fileName, ArhVersion.Version2))
                    {
                        var twflfileName = string.Format("{0}_{1}", Path.GetFileNameWithoutExtension(fileName), CZGLib.Features.TwflXmlFile);
                        using (Stream stream = arhFile.OpenFile(twflfileName, FileMode.Create, FileAccess.Write))
                        {
                            czgConfig2.WaveFaultLocationParameters.Save(stream);
                        }

                        arhFile.ExtractFileTo(Path.Combine(arhFile.TempDir, twflfileName), Path.Combine(tempPath, twflfileName));

                        // FLC names referenced by any parameter line, with empty entries dropped;
                        // an archive entry is extracted only when its file name equals one of
                        // them.
                        var filesToSave = czgConfig2.WaveFaultLocationParameters.ParametersLines.SelectMany(x => x.FileNameConfigFlc.Where(z => !string.IsNullOrEmpty(z))).ToArray();
                        foreach (var file in arhFile.GetFiles().Where(x => !string.IsNullOrEmpty(x) && x.Contains(CZGLib.Features.FlcFileExtension)))
                        {
                            if( filesToSave.Any(x => Path.GetFileName(x).Equals(Path.GetFileName(file))))
                                if (filesToSave.Any())
                                    arhFile.ExtractFileTo(Path.Combine(arhFile.TempDir, file), Path.Combine(tempPath, Path.GetFileName(file)));
                        }

                        // The folder is removed while the archive is still open, after its files
                        // were staged. FLC files that exist on disk are then copied in and
                        // overwrite staged copies of the same name.
                        arhFile.RemoveFoldersFromArh(CZGLib.Features.FolderNameOmp);
                        foreach (string flcPath in filesToSave.Where(File.Exists))
                            File.Copy(flcPath, Path.Combine(tempPath, Path.GetFileName(flcPath)), true);
                    }

                    // Added after the archive object above has been disposed.
                    ArhFile.AddFolderToArh(tempPath, CZGLib.Features.FolderNameOmp, fileName);
                }
                catch (Exception e)
                {
                    LogError(Resources.CzgWaveFaultLocation_ErrorArchiveFiles, e);
                    Common.Common.WriteLogStackTrace(Resources.CzgWaveFaultLocation_ErrorArchiveFiles, e);
                    throw;
                }
                finally
                {
                    // Deletes the temporary directory itself by stripping the folder name from the
                    // staged path.
                    Common.Common.DeleteRecursiveFolder(tempPath.Replace(CZGLib.Features.FolderNameOmp, string.Empty), true);
                }
            }

            // Electricity metering gets a default entry name from the file name when none is set,
            // and is written under that name.
            if (czgConfig2 != null && czgConfig2.ElectricityMeteringEnabled())
            {
                if (string.IsNullOrEmpty(czgConfig.Project?.ElectricityMeteringFileName))
                    czgConfig2.Project.ElectricityMeteringFileName = System.IO.Path.GetFileNameWithoutExtension(fileName) + CZGLib.Features.ElectricityMeteringXmlFile;

                using (ArhFile arhFile = new ArhFile(fileName, ArhVersion.Version2))
                using (Stream stream = arhFile.OpenFile(czgConfig2.Project.ElectricityMeteringFileName, FileMode.Create, FileAccess.Write))
                {
                    czgConfig2.ElectricityMeteringPointList.Save(stream);
                }
            }
            // Both operational control buffers share one archive session, and each is written only
            // when its size is above zero.
            if (czgConfig2 != null && czgConfig2.OperationalControlSupported())
            {
                using (ArhFile arhFile = new ArhFile(fileName, ArhVersion.Version2))
                {
                    if (czgConfig2.OperationalControlSettings.GetBoolBufferSize() > 0)
                    {
                        using (Stream stream = arhFile.OpenFile(CZGLib.Features.OperationalControlBoolBufferStateFile, FileMode.Create, FileAccess.Write))
                        {
                            czgConfig2.OperationalControlSettings.SaveDefaultBitBufferState(stream);
                        }
                    }

                    if (czgConfig2.OperationalControlSettings.GetAnalogBufferSize() > 0)
                    {
                        using (Stream stream = arhFile.OpenFile(CZGLib.Features.OperationalControlFloatBufferStateFile, FileMode.Create, FileAccess.Write))
                        {
                            czgConfig2.OperationalControlSettings.SaveDefaultFloatBufferState(stream);
                        }
                    }
                }
            }
            // Protect groups are reassigned at the end of every parameter save, including saves of
            // configurations that are not CzgConfig2.
            SetProtectGroup();
        }
        /// <summary>
        /// Конфигурация будет сохранена с новым именем.
        /// </summary>
        /// <param name="fileName">Путь к файлу.</param> 
        public void SaveAs(string fileName)
        {
            if (CzgConfig.CzgVersion >= "4.4.0.2")
            {
                CzgConfig.Client.VerConfGenerated++;
            }
            // The logic file name default matches the one LoadLogic uses, so a reopened document
            // finds the same entry.
            if (string.IsNullOrEmpty(CzgConfig.Project.LogicFileName))
                CzgConfig.Project.LogicFileName = Path.GetFileNameWithoutExtension(fileName) + CZGLib.Features.XmlFileExtension;

            // Only an existing archive is purged, of its configuration and bitmap entries, so
            // stale ones do not survive the rewrite.
            bool isArhFile = string.Compare(CZGLib.Features.ArhFileExtension, System.IO.Path.GetExtension(fileName), StringComparison.OrdinalIgnoreCase) == 0;
            if (isArhFile && System.IO.File.Exists(fileName))
            {
                using (ArhFile arhFile = new ArhFile(fileName, ArhVersion.Version2))
                {
                    string[] inArhFiles = arhFile.GetFiles(CZGLib.Features.AllCzgFilter).ToArray();
                    string[] bmpArhFiles = arhFile.GetFiles(CZGLib.Features.AllBmpFilter).ToArray();
                    inArhFiles = inArhFiles.Union(bmpArhFiles).ToArray();

                    foreach (var inArhFile in inArhFiles)
                        arhFile.Delete(inArhFile);
                }
            }

            //MnemoScheme
            bool mnemoIsSaved = false;
            bool mnemoIsSaveErrored = false;
            int saveTryCount = 0;
            // Access and memory errors end the loop at once. Any other error deletes the target
            // file and retries, up to three attempts in all. Example: two generic failures
            // followed by a success save on the third try, while three generic failures stop the
            // loop. If saving never succeeds, an error is shown and the rest of the save
            // continues.
            do
            {
                try
                {
                    SaveMnemoScheme(fileName);
                    mnemoIsSaved = true;
                }
                catch (System.UnauthorizedAccessException ex)
                {
                    LogErrorFormat(Resources.CzgDocumentBase_SaveAs_MnemoSavingErrorExceptionMsg, ex.Message, ex.StackTrace);
                    mnemoIsSaveErrored = true;
                }
                catch(OutOfMemoryException ex)
                {
                    LogErrorFormat(Resources.CzgDocumentBase_SaveAs_MnemoSavingErrorExceptionMsg, ex.Message, ex.StackTrace);
                    mnemoIsSaveErrored = true;
                }
                catch (Exception ex)
                {
                    LogErrorFormat(Resources.CzgDocumentBase_SaveAs_MnemoSavingErrorExceptionMsg, ex.Message, ex.StackTrace);
                    ++saveTryCount;
                    if (System.IO.File.Exists(fileName))
                    {
                        try
                        {
                            System.IO.File.Delete(fileName);
                        }
                        catch (Exception exf)
                        {
                            _log.Info(exf.Message);
                        }
                    }
                }
            } while (!mnemoIsSaved && saveTryCount < 3 && !mnemoIsSaveErrored);
            
            if(!mnemoIsSaved)
            {
                Common.Common.ShowError(Resources.CzgDocumentBase_SaveAs_MnemoUnauthorizedError);
            }
            
            var czgConfig2 = CzgConfig as CzgConfig2;
            if (czgConfig2?.Project != null && czgConfig2.CzgVersion >= "4.5.0.7")
            {
                if (string.IsNullOrEmpty(czgConfig2.Project.Iec61850ModelFileName??string.Empty))
                    czgConfig2.Project.Iec61850ModelFileName = System.IO.Path.GetFileNameWithoutExtension(fileName) + CZGLib.Features._61850_Xml;

                if (string.Equals(czgConfig2.Project.Iec61850ModelFileName, czgConfig2.Project.LogicFileName, StringComparison.OrdinalIgnoreCase))//если имя совпало с файлом логики
                    czgConfig2.Project.Iec61850ModelFileName = System.IO.Path.GetFileNameWithoutExtension(czgConfig2.Project.Iec61850ModelFileName) + "_" + DateTime.Now.ToString("HH_mm_ss") + CZGLib.Features._61850_Xml;

                using (ArhFile arhFile = new ArhFile(fileName, ArhVersion.Version2))
                using (Stream stream = arhFile.OpenFile(czgConfig2.Project.Iec61850ModelFileName, FileMode.Create, FileAccess.Write))
                {
                    czgConfig2.Iec61850Settings.AdditionalNodes.Save(stream);
                }
            }
            //MnemoScheme
            //Logic
            bool logicIsSaved = false;
            // In an archive the fast logic is rewritten when the archive is missing, lacks any of
            // the four project files, the scheme changed, or no compiled DSP logic exists. XML
            // entries are cleared first, except the IEC 61850 model and, while hard logic is
            // disabled, the hard logic file.
            if (isArhFile)
            {
                if (!System.IO.File.Exists(fileName) ||
                    !ArhFile.ArhContainsFiles(fileName, CzgConfig.Project.LogicFileName) || //логика с .CZG синхронизирована с бинарником
                    !ArhFile.ArhContainsFiles(fileName, CzgConfig.Project.LogicSchemeFileName) ||
                    !ArhFile.ArhContainsFiles(fileName, CzgConfig.Project.ElectricityMeteringFileName) ||
                    !ArhFile.ArhContainsFiles(fileName, CzgConfig.Project.FlexLogicFileName) ||
                    LogicViewFP.SchemeChanged             
                    ||
                    !LogicScheme.HasCompiledDSPLogic)
                {
                    using (ArhFile arhFile = new ArhFile(fileName, ArhVersion.Version2))
                    {
                        string[] inArhFiles = arhFile.GetFiles(CZGLib.Features.AllXmlFilter).ToArray();
                        foreach (var inArhFile in inArhFiles)
                        {
                            if(inArhFile.Equals(CzgConfig.Project.Iec61850ModelFileName, StringComparison.InvariantCultureIgnoreCase) || (inArhFile.Equals(CzgConfig.Project.LogicFile.HardFileName, StringComparison.InvariantCultureIgnoreCase) && !LogicViewFP.EnabledHardLogic))
                                continue;
                            arhFile.Delete(inArhFile);
                        }
                    }

                    LogicViewFP.BackUpFileBeforSaving = false;
                    LogicViewFP.BackFileName = BackFileName;
                    LogicViewFP.SaveSchemeToArh(fileName, CzgConfig.Project.LogicFile);
                    LogInfoFormat(Resources.CzgDocumentBase_SaveAs_Схема_логики_сохранена_в_файле__0__, fileName);
                    logicIsSaved = true;
                }
            }
            else
            {
                // Outside an archive the logic file is rewritten only when it is absent or the
                // scheme changed.
                string logicPath = Path.Combine(Path.GetDirectoryName(fileName) ?? string.Empty, CzgConfig.Project.LogicFileName);
                if (!File.Exists(logicPath) || LogicViewFP.SchemeChanged)
                {
                    LogicViewFP.BackUpFileBeforSaving = true;
                    LogicViewFP.SaveSchemeToFile(logicPath);
                    LogInfoFormat(Resources.CzgDocumentBase_SaveAs_Схема_логики_сохранена_в_файле__0__, logicPath);
                    logicIsSaved = true;
                }
            }

            // A logic save marks logic for compilation. The flag is cleared only by a successful
            // compile, so a failed compile is tried again on the next save even with no further
            // changes.
            if (logicIsSaved)
            {
                _logicNeedBeCompiled = true;
            }

            if (_logicNeedBeCompiled)
            {
                bool compiled = LogicViewFP.SaveAndCompileLogic(true);

                if (IsLogging)
                    LogInfoFormat(compiled ? Resources.CzgDocumentBase_SaveAs_Логика_успешно_скомпилирована_ : Resources.CzgDocumentBase_SaveAs_Логика_не_скомпилирована_из_за_ошибок_);

                if (compiled) _logicNeedBeCompiled = false;
            }

            // Slow logic is saved only into archives, and only when the archive is missing, the
            // slow scheme changed, or its scheme file is absent.
            if (CzgConfig.CanHasSlowLogic && isArhFile && 
                (!System.IO.File.Exists(fileName) || 
                LogicViewCP.SchemeChanged ||
                !ArhFile.ArhContainsFiles(fileName, CzgConfig.Project.SlowLogicFileModel.SchemeFileName)))
            {
                LogicViewCP.BackUpFileBeforSaving = false;
                LogicViewCP.BackFileName = BackFileName;
                LogicViewCP.SaveSchemeToArh(fileName, CzgConfig.Project.SlowLogicFileModel);
            }
            //Logic
            bool saveSettingsList = (bool)Common.ResourceHelper.GetParameter(CommonParamType.SaveCzgCompressed);

            // Extra parameter entries and protect groups are written before the configuration
            // itself; the compressed-save parameter sets the last argument of Save.
            SaveConfigParameters(fileName);

            CzgConfig.Save(fileName, true, !saveSettingsList);

            // Reading the count goes through the fast view, which exists by this point.
            var lreCount = LogicViewFP.LogicScheme.FunctionCount;
            if (IsLogging)
                LogInfoFormat(Resources.LogicElementsCount, lreCount);
			
            LogInfoFormat(Resources.CzgDocumentBase_SaveAs_Файл_конфигурации_сохранен_);

            // After a successful save the document counts as named.
            IsNoName = false;
        }

        public void SetProtectGroup()
        {
            if (CzgConfig.CzgVersion >= "4.5.0.7" && LogicScheme != null)
            {
                // Assumes that configurations of these versions are CzgConfig2.
                CzgConfig2 czgConfig2 = (CzgConfig2)CzgConfig;
                foreach (var imos in czgConfig2.Matrix.ImosList)
                    imos.ProtectionGroup = null;

                foreach (var protectGroup in czgConfig2.ProtectGroupList)
                {
                    //protectGroup: parent of logic blocks
                    List<CzgImos2> imosCzgList = GetLogicProtectImoses(LogicScheme, protectGroup.Name);
                    foreach (var imos in imosCzgList)
                        imos.ProtectionGroup = protectGroup;
                }
                CZGConfigConverter.SetImosElementProtectGroups(czgConfig2);//imos elements for rack outputs must be synchronized
            }
        }

        /// <summary>
        /// Finds the protect block whose name equals the group name; if there is none, the result
        /// is an empty list. Otherwise labels are collected from the outputs of every logical
        /// element whose rectangle intersects the block's rectangle. An output contributes its own
        /// label, or, when it has none, the labels of the matrix inputs fed by its line. The result
        /// is the IMOS entries whose FS address appears among those labels.
        /// </summary>
        public List<CzgImos2> GetLogicProtectImoses(MainLogicScheme scheme, string protectGroupName)
        {
            var groupLogicElement = scheme.Elements.OfType<ProtectLogicBlock>().FirstOrDefault(e => e.Name == protectGroupName);

            List<CzgImos2> imosCzgList;

            if (groupLogicElement == null)
            {
                imosCzgList = new List<CzgImos2>();
            }
            else
            {
                // Example: a block at 0,0 sized 20 by 20 includes an element at 10,10 sized 5 by
                // 5, but not one at 30,30.
                var groupRect = new Rect(groupLogicElement.X, groupLogicElement.Y, groupLogicElement.Width, groupLogicElement.Height);
                var childLogicElements = scheme.Elements.OfType<LogicalElement>().Where(e => Rect.Intersect(groupRect, new Rect(e.X, e.Y, e.Width, e.Height)) != Rect.Empty).ToArray();
                var labels = new List<string>();
                foreach (var logicalElement in childLogicElements)
                {
                    foreach (var outputc in logicalElement.Outputs)
                    {
                        if (!string.IsNullOrEmpty(outputc.Label))
                            labels.Add(outputc.Label);
                        else if (outputc.ConnectedLine != null)
                        {
                            foreach (BlockConnector inputConnector in outputc.ConnectedLine.LinkedInputConnectors)
                                if (inputConnector.Parent is MatrixInputs && !string.IsNullOrEmpty(inputConnector.Label))
                                    labels.Add(inputConnector.Label);
                        }
                    }
                }
                // Matching is exact string containment on the FS address, and repeated labels do
                // no harm.
                imosCzgList = ((CzgConfig2)CzgConfig).Matrix.ImosList.Where(i => labels.Contains(i.FSAddress)).ToList();
            }
            return imosCzgList;
        }

        /// <summary>
        /// A reduced save into a sibling file: every occurrence of the archive extension in the
        /// path is replaced with _autosave.arh. Only configuration entries are purged, then the IEC
        /// model and fast logic are written much as in SaveAs and the parameter entries saved.
        /// Unlike SaveAs it saves no mnemo scheme or slow logic, does not compile, and does not
        /// bump the counter. The progress bar moves through 20, 50 and 80.
        /// </summary>
        public void AutoSaveAs(string fileName, ToolStripProgressBar visualSaveProgressBar)
        {
            visualSaveProgressBar.Value = 20;
            fileName = fileName.Replace(CZGLib.Features.ArhFileExtension, "_autosave.arh");
            if (string.IsNullOrEmpty(CzgConfig.Project.LogicFileName))
                CzgConfig.Project.LogicFileName = Path.GetFileNameWithoutExtension(fileName) + CZGLib.Features.XmlFileExtension;

            bool isArhFile = string.Compare(CZGLib.Features.ArhFileExtension, System.IO.Path.GetExtension(fileName), StringComparison.OrdinalIgnoreCase) == 0;
            if (isArhFile && System.IO.File.Exists(fileName))
            {
                using (ArhFile arhFile = new ArhFile(fileName, ArhVersion.Version2))
                {
                    string[] inArhFiles = arhFile.GetFiles(CZGLib.Features.AllCzgFilter).ToArray();

                    foreach (var inArhFile in inArhFiles)
                        arhFile.Delete(inArhFile);
                }
            }

            //MnemoScheme
            CzgConfig.AutoSave(fileName);

            var czgConfig2 = CzgConfig as CzgConfig2;
            if (czgConfig2?.Project != null && czgConfig2.CzgVersion >= "4.5.0.7")
            {
                if (string.IsNullOrEmpty(czgConfig2.Project?.Iec61850ModelFileName??string.Empty))
                    czgConfig2.Project.Iec61850ModelFileName = System.IO.Path.GetFileNameWithoutExtension(fileName) + CZGLib.Features._61850_Xml;

                if (string.Equals(czgConfig2.Project.Iec61850ModelFileName, czgConfig2.Project.LogicFileName, StringComparison.OrdinalIgnoreCase))//если имя совпало с файлом логики
                    czgConfig2.Project.Iec61850ModelFileName = System.IO.Path.GetFileNameWithoutExtension(czgConfig2.Project.Iec61850ModelFileName) + "_" + DateTime.Now.ToString("HH_mm_ss") + CZGLib.Features._61850_Xml;

                //iec61850 addit
                using (ArhFile arhFile = new ArhFile(fileName, ArhVersion.Version2))
                using (Stream stream = arhFile.OpenFile(czgConfig2.Project.Iec61850ModelFileName, FileMode.Create, FileAccess.Write))
                {
                    czgConfig2.Iec61850Settings.AdditionalNodes.Save(stream);
                }
            }

            visualSaveProgressBar.Value = 50;

            //Logic
            if (isArhFile)
            {
                // Fast logic is rewritten when its entry is missing or the scheme changed, through
                // AutoSaveSchemeToArh; the other project files and compiled logic are not checked
                // here.
                if (!ArhFile.ArhContainsFiles(fileName, CzgConfig.Project.LogicFileName) || LogicViewFP.SchemeChanged)
                {
                    using (ArhFile arhFile = new ArhFile(fileName, ArhVersion.Version2))
                    {
                        string[] inArhFiles = arhFile.GetFiles(CZGLib.Features.AllXmlFilter).ToArray();
                        foreach (var inArhFile in inArhFiles)
                        {
                            if (inArhFile.Equals(CzgConfig.Project.Iec61850ModelFileName, StringComparison.InvariantCultureIgnoreCase) || (inArhFile.Equals(CzgConfig.Project.LogicFile.HardFileName, StringComparison.InvariantCultureIgnoreCase) && !LogicViewFP.EnabledHardLogic))
                                continue;
                            arhFile.Delete(inArhFile);
                        }
                    }

                    LogicViewFP.BackUpFileBeforSaving = false;
                    LogicViewFP.AutoSaveSchemeToArh(fileName, CzgConfig.Project.LogicFile);
                }
            }
            else
            {
                // The plain-file path matches SaveAs, including its log entry.
                string logicPath = Path.Combine(Path.GetDirectoryName(fileName) ?? string.Empty, CzgConfig.Project.LogicFileName);
                if (!File.Exists(logicPath) || LogicViewFP.SchemeChanged)
                {
                    LogicViewFP.BackUpFileBeforSaving = true;
                    LogicViewFP.SaveSchemeToFile(logicPath);
                    LogInfoFormat(Resources.CzgDocumentBase_SaveAs_Схема_логики_сохранена_в_файле__0__, logicPath);
                }
            }
            //Logic

            SaveConfigParameters(fileName);
            visualSaveProgressBar.Value = 80;

            CzgConfig.AutoSave(fileName);

            // After an auto-save the document counts as named, as after SaveAs.
            IsNoName = false;
        }

        #endregion Methods

        #region Document Lifetime Support

        public bool IsClosing => isClosing;
        /// <summary>
        /// Закрывает все представления с согласия пользователя.
        /// </summary>
        public void Close()
        {
            // Each view is unregistered before it is closed, so its FormClosed handler is already
            // detached and does not try to remove it again; the logic views also detach their
            // configuration events.
            isClosing = true;
            foreach (ICzgDocumentView czgView in _openedDocumentViews.ToArray())
            {
                UnregisterDocumentView(czgView);
                czgView.Close();
                if (czgView == this.LogicViewFP)
                    this.LogicViewFP.UnwireCzgEvents();
                else if (czgView == this.LogicViewCP)
                    this.LogicViewCP.UnwireCzgEvents();
            }

            // Handlers are detached and the host, log and command manager are dropped; after this
            // the Log helpers return without writing.
            CzgCommandManager.CommandExecuted -= CommandLog_CommandExecuted;
            CzgCommandManager.CommandUndone -= CommandLog_CommandUndone;
            CzgCommandManager.CommandRedone -= CommandLog_CommandRedone;

            HostApplication = null;
            Log = null;
            CzgCommandManager = null;

            // The configuration is cleared and disposed, then set to null, which reruns
            // UpdateLicense with no configuration.
            CzgConfig.ClearAll();
            CzgConfig.Dispose();
            CzgConfig = null;
            // Reset only after every step above has completed.
            isClosing = false;
        }

        #endregion Document Lifetime Support

        #region Document Operation Progress Support

        /// <summary>
        /// Событие изменения состояния операции с документом.
        /// </summary>
        public event EventHandler<CzgDocumentOperationProgressChangedEventArgs> OperationProgressChanged;

        /// <summary>
        /// Вызывает OperationProgressChanged.
        /// </summary>
        /// <param name="e">Параметры события OperationProgressChanged.</param>
        protected void OnOperationProgressChanged(CzgDocumentOperationProgressChangedEventArgs e)
        {
            // Copies the delegate before the null check, so a handler removed between the check
            // and the call cannot cause a null invocation.
            EventHandler<CzgDocumentOperationProgressChangedEventArgs> eh = OperationProgressChanged;
            if (eh != null)
                eh(this, e);
        }

        #endregion Document Operation Progress Support

        #region Views Management

        /// <summary>
        /// Duplicates are ignored. The cast requires every view to be a Form, and the FormClosed
        /// hook keeps the list in step with closed windows.
        /// </summary>
        protected void RegisterDocumentView(ICzgDocumentView docView)
        {
            if (docView == null)
                throw new ArgumentNullException("docView");

            if (!_openedDocumentViews.Contains(docView))
            {
                _openedDocumentViews.Add(docView);
                ((Form)docView).FormClosed += DocumentView_FormClosed;
            }
        }

        /// <summary>
        /// Removes a closed view from the list.
        /// </summary>
        private void DocumentView_FormClosed(object sender, FormClosedEventArgs e)
        {
            UnregisterDocumentView((ICzgDocumentView)sender);
        }


        /// <summary>
        /// A view that is not registered is ignored, so a second call for the same view does
        /// nothing.
        /// </summary>
        protected void UnregisterDocumentView(ICzgDocumentView docView)
        {
            if (_openedDocumentViews.Contains(docView))
            {
                _openedDocumentViews.Remove(docView);
                ((Form)docView).FormClosed -= DocumentView_FormClosed;
            }
        }


        /// <summary>
        /// Unlike the ViewType overload, this registers the given instance without first looking
        /// for an open view of the same type.
        /// </summary>
        public void OpenDocumentView(ICzgDocumentView docView)
        {
            RegisterDocumentView(docView);
            HostApplication.ShowDocumentView(docView);
        }

        /// <summary>
        /// Reuses a registered view of the same type. Otherwise it creates one, applies
        /// hide-on-close to docking content only, initializes it with this document, registers it
        /// and sets its icon. show decides whether the host displays it, which lets the logic views
        /// exist hidden.
        /// </summary>
        public ICzgDocumentView OpenDocumentView(ViewType docViewType, bool hideOnClose, bool show)
        {
            ICzgDocumentView result = GetOpenedDocumentView(docViewType);
            if (result == null)
            {
                result = docViewType.CreateInstance();
                DockContent dockContent = result as DockContent;
                if (dockContent != null)
                    dockContent.HideOnClose = hideOnClose;

                result.Initialize(this);
                RegisterDocumentView(result);
                dockContent.Icon = GetIconForView(result);
            }

           if(show) 
            HostApplication.ShowDocumentView(result);

            return result;

        }

        /// <summary>
        /// Maps the view's runtime type to an application icon index. WPF-hosted views are mapped
        /// by their inner view, and an unknown type gets no icon. Arms are tested top to bottom, so
        /// a subtype needs to come before its base type to get its own index.
        /// </summary>
        private Icon GetIconForView(ICzgDocumentView docView)
        {
            if (docView is WpfViewHost wpfViewHost)
                return GetIconForWpfView(wpfViewHost.WpfView);

            var res = docView switch
            {
                BlocksView2 _ => 1,
                ShkafOutputsView2 _ => 1,
                ImosView2 _ => 2,
                MatrixView2 _ => 2,
                IndicationMatrixView _ => 2,
                OffMatrixView2 _ => 2,
                DDTSensorsView _ => 2,
                ChainsView2 _ => 3,
                AnalogInputTerminalsView2 _ => 3,
                RegistratorView2 _ => 4,
                OscillographyView2 _ => 4,
                HdrView2 _ => 4,
                InfView2 _ => 4,
                WaveFaultLocation _ => 4,
                RegistratorPcap _ => 4,
                CidModelEditorForm _ => 4,
                MMSClientSettingsForm _ => 4,
                CalculatedMeasuringSettingsForm _ => 4,
                MeasurementLoggerForm _ => 4,
                LogicViewFP _ => 5,
                LogicElementsEditorFP _ => 5,
                SlowLogicInputsForm _ => 5,
                LogicViewCP _ => 5,
                LogicElementsEditorCP _ => 5,
                SlowLogicOutputsForm _ => 5,
                OperationalControlSettingsForm _ => 5,
                LogicView2 _ => 5,
                ElectronicKeysControlView _ => 7,
                ESwitchKeysForm _ => 7,
                ReceptCircuitsView2 _ => 8,
                SwitchResourceForm _ => 11,
                SwitchControlForm _ => 11,
                UPASKSettingsForm _ => 16,
                DigitalProcessSettingsForm _ => 16,
                LineInterfaceSettingsForm _ => 16,
                CalculatedMeasuringsView_4_5_0_3 _ => 17,
                CalculatedMeasuringsView _ => 17,
                SettlementCycleSettingsView _ => 17,
                VirtualInputsMappingForm _ => 18,
                ProtocolIec104ClientView _ => 20,
                ModbusClientsView _ => 21,
                UserDataForm _ => 22,
                TelealarmSignalFormBase _ => 23,
                TerminalSettingsView2 _ => 23,
                RegistratorParameters _ => 23,
                ControlPermissionForm _ => 23,
                CzgConfigSettingsView2 _ => 23,
                ProtectsView2 _ => 24,
                ElectricityMetering _ => 25,
                Iec104ServerView _ => 26,
                _ => -1
            };

            // A negative index means no icon.
            return res >= 0 ? Common.IconProvider.GetAppIcon(res) : null;
        }

        /// <summary>
        /// Same mapping for WPF views; several view types share one index through the or patterns,
        /// and an unmatched view gets no icon.
        /// </summary>
        private Icon GetIconForWpfView(Melrevio.CZGWpfPresentation.Views.WpfView wpfView)
        {
            var iconIndex = wpfView switch
            {
                Melrevio.CZGWpfPresentation.Views.CzgProjectStartupView _ => 23,
                Melrevio.CZGWpfPresentation.Views.MnemoSchemeView or
                Melrevio.CZGWpfPresentation.Views.MnemoDialogsView => 14,
                Melrevio.CZGWpfPresentation.Views.SystemEventsView => 5,
                Melrevio.CZGWpfPresentation.Views.Iec61850DataSetView _ => 22,
                Melrevio.CZGWpfPresentation.Views.Iec61850OutGooseSettingsView or
                Melrevio.CZGWpfPresentation.Views.Iec61850InGooseSettingsView => 15,
                Melrevio.CZGWpfPresentation.Views.DifferenceSettingsView _ => 2,
                Melrevio.CZGWpfPresentation.Views.SVInputsView or
                Melrevio.CZGWpfPresentation.Views.VariablesTableView or
                Melrevio.CZGWpfPresentation.Views.Iec61850NodesView or
                Melrevio.CZGWpfPresentation.Views.Iec61850ReportBlockView => 4,
                Melrevio.CZGWpfPresentation.Views.IndicationMeasuringsView => 13,
                _ => -1
            };
            return iconIndex >= 0 ? Common.IconProvider.GetAppIcon(iconIndex) : null;
        }

        /// <summary>
        /// Default overload: shows the view and leaves hide-on-close off.
        /// </summary>
        public ICzgDocumentView OpenDocumentView(ViewType docViewType)
        {
            return OpenDocumentView(docViewType, false, true);
        }

        /// <summary>
        /// Matches by ViewType equality and returns the first registered view, or null when none
        /// matches.
        /// </summary>
        public ICzgDocumentView GetOpenedDocumentView(ViewType docViewType)
        {
            return _openedDocumentViews.FirstOrDefault(item => item.ViewType == docViewType);
        }

        /// <summary>
        /// Exposes the live list, not a copy, so opening or closing views while a caller enumerates
        /// it makes the enumeration throw.
        /// </summary>
        public IEnumerable<ICzgDocumentView> OpenedDocumentViews
        {
            get { return _openedDocumentViews; }
        }

        /// <summary>
        /// The license is refreshed first, so the views redraw with the current host type.
        /// </summary>
        public void UpdateView()
        {
            UpdateLicense();
            foreach (ICzgDocumentView docView in OpenedDocumentViews)
                docView.UpdateView();
        }


        #endregion Views Management

        #region Events Wiring Management

        /// <summary>
        /// Detaches configuration events on every registered view; ResumeCzgEventsObserving
        /// reattaches them on the same list.
        /// </summary>
        public void SuspendCzgEventsObserving()
        {
            foreach (ICzgDocumentView view in OpenedDocumentViews)
                view.UnwireCzgEvents();
        }

        public void ResumeCzgEventsObserving()
        {
            foreach (ICzgDocumentView view in OpenedDocumentViews)
                view.WireCzgEvents();
        }

        /// <summary>
        /// Swaps the configuration without Initialize: ownership, logic and the command target stay
        /// as they are, and only the license is recomputed. A configuration not derived from
        /// CzgConfigBase becomes null.
        /// </summary>
        public void UpdateCzgConfig(ICzgConfig oldCzgConfig)
        {
            CzgConfig = oldCzgConfig as CzgConfigBase;
        }

        #endregion Events Wiring Management

        #region Load/Save
        /// <summary>
        /// Mnemo scheme saving functions
        /// </summary>
        /// <param name="projectPath">Path to the project file</param>
        protected virtual void SaveMnemoScheme(string projectPath)
        {
        }

        #endregion Load/Save

        #region ICzgOwner

        /// <summary>
        /// The document is the root of the owner chain and reports no owner.
        /// </summary>
        public CZGLib.ICZGOwner Owner
        {
            get { return null; }
        }

        /// <summary>
        /// Setting an owner is refused outright.
        /// </summary>
        void CZGLib.ICZGOwner.SetOwner(CZGLib.ICZGOwner owner)
        {
            throw new NotSupportedException("CzgDocument can't have any owner.");
        }

        #endregion ICzgOwner

        #region Управление обработкой команд

        /// <summary>
        /// Command, undo and redo messages are written only while the IsLogging parameter is true,
        /// each with its own message.
        /// </summary>
        void CommandLog_CommandExecuted(object sender, CzgCommandEventArgs e)
        {
            if (IsLogging)
                LogInfoFormat(String.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.CzgDocumentBase_CommandLog_CommandExecuted_Выполнена_команда___0___, e.Command.Name));   
        }

        void CommandLog_CommandUndone(object sender, CzgCommandEventArgs e)
        {
            if (IsLogging)
                LogInfoFormat(String.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.CzgDocumentBase_CommandLog_CommandUndone_Отменена_команда___0___, e.Command.Name));
        }

        void CommandLog_CommandRedone(object sender, CzgCommandEventArgs e)
        {
            if (IsLogging)
                LogInfoFormat(String.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.CzgDocumentBase_CommandLog_CommandRedone_Выполнена_ранее_отменённая_команда___0___, e.Command.Name));
        }

        #endregion Управление обработкой команд
        /// <summary>
        /// Null after Close. The helpers below check for that, while RemoveWrongComplexLines and
        /// SearchReservedSignals call Log directly and need an open document.
        /// </summary>
        public NLog.Logger Log { get; private set; }

        /// <summary>
        /// Passes args to NLog's formatted Info; several callers pre-format the message and pass no
        /// args.
        /// </summary>
        protected void LogInfoFormat(string msg, params object[] args)
        {
            if (Log == null)
                return;
            Log.Info(msg, args);
        }

        /// <summary>
        /// Logs the message together with the exception unless the log has been dropped.
        /// </summary>
        protected void LogError(string msg, Exception exception)
        {
            if (Log == null)
                return;
            Log.Error(msg, exception);
        }

        /// <summary>
        /// Formatted error entry, skipped once the log has been dropped.
        /// </summary>
        protected void LogErrorFormat(string msg, params object[] args)
        {
            if (Log == null)
                return;
            Log.Error(msg, args);
        }

    }
}
