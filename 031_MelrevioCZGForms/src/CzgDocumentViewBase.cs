/*
 * The Initialize overloads all end in the three-argument one. It unbinds any earlier configuration
 * and stores the new one, then runs OnInitalizing, event wiring, license and user permissions, and
 * a full UpdateView, in that order. Derived views fill in the protected virtual hooks. UpdateView
 * and the deferred update actions set IsUpdating around their work, so handlers of control changes
 * can tell a refresh from a user edit. While a window handle exists, update requests are batched
 * into one BeginInvoke. Commands go through the command manager when one is set and run directly
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Melrevio.ARMLib.Data;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CzgServices.TransactionService;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Базовая форма представления CZG-документа. Initialize привязывает форму к документу
    /// (конфигурация и менеджер команд), подключает события и обновляет вид; закрытие формы
    /// отключает события. Изменения конфигурации идут командами через менеджер команд.
    /// </summary>
    public class CzgDocumentViewBase : BaseForm, ICzgDocumentView
    {
        public CzgDocumentViewBase()
        {
        }

        #region ICzgDocumentView

        /// <summary>
        /// Set on every Initialize and not cleared on close. The cast in Initialize requires the
        /// configuration to derive from CzgConfigBase.
        /// </summary>
        public CzgConfigBase CZGConfig { get; protected set; }

        /// <summary>
        /// The explicit interface member returns the same object typed as ICzgConfig.
        /// </summary>
        ICzgConfig ICzgDocumentView.CZGConfig => CZGConfig;

        /// <summary>
        /// Set only by the document overload of Initialize; the configuration-only overloads leave
        /// it unchanged.
        /// </summary>
        public ICzgDocument CzgDocument { get; private set; }

        public CzgCommandManager CzgCommandManager { get; private set; }

        public virtual bool IsCzgCommandsTemplateRealized => false;

        public string ViewName { get; protected set; }

        /// <summary>
        /// Taken from the document base class when possible, then from the document's host
        /// application, and Undefined when neither gives a value.
        /// </summary>
        public HostApplicationType HostApplicationType =>
            (CzgDocument as CzgDocumentBase)?.HostApplicationType ?? CzgDocument?.HostApplication?.HostApplicationType ?? HostApplicationType.Undefined;

        /// <summary>
        /// A view without a CzgDocumentBase document is treated as NoAuthorize.
        /// </summary>
        public CzgGeneratorLicense License => (CzgDocument as CzgDocumentBase)?.License ?? CzgGeneratorLicense.NoAuthorize;

        public FormAllows Allows { get; set; }

        #region Лицензия и хост-приложение

        /// <summary>
        /// Права пользователя на вид (только чтение или полный доступ).
        /// </summary>
        public CzgViewUserAccessMode UserAccessMode { get; set; } = CzgViewUserAccessMode.Full;

        public bool IsNoneGeneratorVersion => License == CzgGeneratorLicense.None;
        public bool IsAllGeneratorVersion => License == CzgGeneratorLicense.All;
        public bool IsFullGeneratorVersion => License == CzgGeneratorLicense.Full;
        public bool IsProGeneratorVersion => License == CzgGeneratorLicense.Pro;
        public bool IsFreeGeneratorVersion => License == CzgGeneratorLicense.Free;
        public bool IsFreeBCGeneratorVersion => License == CzgGeneratorLicense.FreeBC;
        public bool IsFreeBCIntGeneratorVersion => License == CzgGeneratorLicense.FreeBCInt;
        public bool IsFreeRPAIntGeneratorVersion => License == CzgGeneratorLicense.FreeRPAInt;

        /// <summary>
        /// Вид открыт в конфигураторе (одна из четырёх редакций генератора).
        /// </summary>
        public bool IsInGenerator => HostApplicationType == HostApplicationType.CzgGeneratorAll || HostApplicationType == HostApplicationType.CzgGeneratorFree ||
                                        HostApplicationType == HostApplicationType.CzgGeneratorFull || HostApplicationType == HostApplicationType.CzgGeneratorPro;

        public bool IsArm => HostApplicationType == HostApplicationType.Arm;
        public bool IsArmLapnu => HostApplicationType == HostApplicationType.ArmLapnu;
        public bool IsArmUpask => HostApplicationType == HostApplicationType.ArmUpask;
        /// <summary>
        /// True for the plain Arm host or ArmLapnu; ArmUpask is not included.
        /// </summary>
        public bool IsInArmOrArmLAPNU => HostApplicationType == HostApplicationType.Arm || IsArmLapnu;

        /// <summary>
        /// Показ первичных величин (с версии 4.5.0.8, по параметру PrimaryDisplayMode).
        /// </summary>
        public bool IsPrimaryDisplayMode =>
            CZGConfig != null && CZGConfig.CzgVersion >= "4.5.0.8" && Convert.ToBoolean(ResourceHelper.GetParameter(CommonParamType.PrimaryDisplayMode));

        #endregion

        /// <summary>
        /// Uses ViewName when it is set, otherwise the form's caption.
        /// </summary>
        public virtual ViewType ViewType => new ViewType(GetType(), ViewName ?? Text);

        /// <summary>
        /// Идёт обновление вида (изменения элементов управления не должны порождать команды).
        /// </summary>
        public virtual bool IsUpdating { get; set; }

        public void Initialize(ICzgDocument czgDoc)
        {
            CzgDocument = czgDoc;
            // czgDoc must not be null, since its members are read directly.
            Initialize(czgDoc.CzgConfig, czgDoc.CzgCommandManager);
        }

        public void Initialize(ICzgConfig czgConfig)
        {
            // Without a command manager, ExecuteCommand runs commands directly on the calling
            // thread.
            Initialize(czgConfig, null);
        }

        public void Initialize(ICzgConfig czgConfig, CzgCommandManager commandManager)
        {
            // A re-initialized view first lets go of the previous configuration.
            if (CZGConfig != null)
            {
                // Events are unwired before OnUninitalizing, the same order as in OnFormClosed.
                UnwireCzgEvents();
                OnUninitalizing();
            }
            // The cast throws for a configuration that does not derive from CzgConfigBase, and by
            // then the old configuration has already been unbound.
            CZGConfig = (CzgConfigBase)czgConfig;
            CzgCommandManager = commandManager;
            OnInitalizing();
            WireCzgEvents();
            // Permissions are applied after wiring and before the first update, so the first
            // refresh sees them.
            ApplyLicensePermissions();
            ApplyUserPermissions();
            UpdateView();
        }

        public virtual void UpdateView()
        {
            // An unbound view does not update.
            if (CZGConfig == null)
                return;
            // The flag is reset in finally, so an exception in OnUpdatingView does not leave the
            // view marked as updating.
            IsUpdating = true;
            try
            {
                OnUpdatingView();
            }
            finally
            {
                IsUpdating = false;
            }
        }

        public void WireCzgEvents()
        {
            OnWiringCzgEvents();
        }

        public void UnwireCzgEvents()
        {
            OnUnwiringCzgEvents();
        }

        #endregion

        #region Журнал и импорт

        /// <summary>
        /// Журнал документа; вне документа - общий журнал генератора.
        /// </summary>
        public NLog.Logger Logger => (CzgDocument as CzgDocumentBase)?.Log ?? NLog.LogManager.GetLogger("Melrevio.CZGGenerator");

        protected void LogInfo(string msg) => Logger.Info(msg);

        protected void LogError(string msg) => Logger.Error(msg);

        protected void LogError(string msg, Exception exception) => Logger.Error(exception, msg);

        protected void LogErrorAndNotifyUser(string msg)
        {
            LogError(msg);
            // The message box shows the same text that was logged.
            MessageBox.Show(msg, Properties.Resources.CzgDocumentViewBase_LogErrorAndNotifyUser_CZG_генератор__Ошибка_, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        protected void LogErrorAndNotifyUserWithoutException(string msg, Exception exception)
        {
            // The exception goes only to the log; the message box shows just msg.
            LogError(msg, exception);
            MessageBox.Show(msg, Properties.Resources.CzgDocumentViewBase_LogErrorAndNotifyUser_CZG_генератор__Ошибка_, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Импорт из таблицы входов шкафа: диалог параметров, затем фоновый импорт в конфигурацию
        /// и обновление вида по его окончании.
        /// </summary>
        protected void ImportShkafInputsTable(Melrevio.CzgServices.CZGImport.ImportOptionsFormBase options, ICzgConfig czgConfig)
        {
            // If the options dialog is cancelled, nothing is imported.
            if (!options.Execute())
                return;
            var service = new Melrevio.CzgServices.CZGImport.CzgCabinetInputsTableImportService();
            // The handler is attached before ExecuteAsync starts. It refreshes the view whether or
            // not the import failed.
            service.ExecuteCompleted += (s, e) =>
            {
                if (e.Exception != null)
                    LogErrorAndNotifyUserWithoutException(Properties.Resources.CzgDocumentViewBase_ImportShkafInputsTable_Ошибка_при_импорте_данных_из_таблицы_входов_шкафа_, e.Exception);
                UpdateView();
            };
            // The cast requires a CzgConfigBase configuration.
            service.ExecuteAsync(options, (CzgConfigBase)czgConfig);
        }

        #endregion

        #region Точки расширения

        protected virtual void OnInitalizing() { }

        protected virtual void OnUninitalizing() { }

        protected virtual void OnUpdatingView() { }

        protected virtual void OnWiringCzgEvents() { }

        protected virtual void OnUnwiringCzgEvents() { }

        protected virtual void ApplyLicensePermissions() { }

        protected virtual void ApplyUserPermissions() { }

        /// <summary>
        /// Вид получил фокус (стал активным в окне документов).
        /// </summary>
        protected virtual void OnDocumentViewActivated() { }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // OnEnter fires when focus moves into this form, so the hook runs each time the view
            // is activated.
            OnDocumentViewActivated();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // A view hidden on close keeps its bindings; a closed one drops them.
            if (!HideOnClose && CZGConfig != null)
            {
                // The same unbinding as in Initialize, so events are not left attached to a closed
                // view.
                UnwireCzgEvents();
                OnUninitalizing();
            }
            base.OnFormClosed(e);
        }

        #endregion

        #region Отложенное обновление

        /// <summary>
        /// Действие частичного обновления вида; запрошенное несколько раз до выполнения, выполняется один раз.
        /// </summary>
        public interface IViewUpdateAction
        {
            void Execute();
        }

        /// <summary>
        /// Wraps a delegate. It does not override Equals, so the duplicate check in
        /// RequestViewUpdateAction only merges repeated requests of the same instance, such as one
        /// kept in a field after CreateViewUpdateAction.
        /// </summary>
        private sealed class ViewUpdateAction : IViewUpdateAction
        {
            private readonly Action _action;

            public ViewUpdateAction(Action action)
            {
                // A null delegate is rejected here instead of failing later in Execute.
                _action = action ?? throw new ArgumentNullException(nameof(action));
            }

            public void Execute() => _action();
        }

        /// <summary>
        /// Pending partial updates, in request order and without duplicate instances.
        /// </summary>
        private readonly List<IViewUpdateAction> _requestedUpdateActions = new List<IViewUpdateAction>();
        /// <summary>
        /// A pending full update, which replaces all partial ones.
        /// </summary>
        private bool _updateViewRequested;
        /// <summary>
        /// True while one call of RunRequestedUpdates is queued. It prevents queuing a second one.
        /// </summary>
        private bool _updatePosted;

        protected static IViewUpdateAction CreateViewUpdateAction(Action action)
        {
            return new ViewUpdateAction(action);
        }

        /// <summary>
        /// Запрашивает частичное обновление; оно выполняется после текущего сообщения окна.
        /// </summary>
        protected void RequestViewUpdateAction(IViewUpdateAction action)
        {
            // Duplicates are detected by reference.
            if (!_requestedUpdateActions.Contains(action))
                _requestedUpdateActions.Add(action);
            PostRequestedUpdates();
        }

        /// <summary>
        /// Запрашивает полное обновление вида (поглощает запрошенные частичные).
        /// </summary>
        public void RequestUpdateView()
        {
            _updateViewRequested = true;
            PostRequestedUpdates();
        }

        private void PostRequestedUpdates()
        {
            // A run is already queued, and it will pick up this request as well.
            if (_updatePosted)
                return;
            // Without a window handle there is no message loop to defer to.
            if (!IsHandleCreated)
            {
                // Without a handle, each request runs at once and synchronously.
                RunRequestedUpdates();
                return;
            }
            _updatePosted = true;
            // BeginInvoke queues the run on the UI thread's message queue, so all requests made
            // during the current message are handled together once.
            BeginInvoke((Action)RunRequestedUpdates);
        }

        private void RunRequestedUpdates()
        {
            // The flag is cleared first, so requests made while the run executes queue a new run
            // instead of being lost.
            _updatePosted = false;
            // The list is copied and cleared before running, so actions requested during execution
            // wait for the next run.
            var actions = _requestedUpdateActions.ToArray();
            _requestedUpdateActions.Clear();
            // A full update makes the partial actions redundant, so they are dropped.
            if (_updateViewRequested)
            {
                _updateViewRequested = false;
                UpdateView();
                return;
            }
            // Partial actions run under the same IsUpdating guard as a full update.
            IsUpdating = true;
            try
            {
                foreach (var action in actions)
                    action.Execute();
            }
            finally
            {
                IsUpdating = false;
            }
        }

        #endregion

        #region Команды

        protected void ExecuteCommand(ICzgCommand czgCommand)
        {
            // With no manager the command runs directly on this call.
            if (CzgCommandManager != null)
                CzgCommandManager.Execute(czgCommand);
            else
                czgCommand.Execute();
        }

        protected void ExecuteCommand(string commandName, Action executeAction)
        {
            ExecuteCommand(CreateCommand(commandName, executeAction));
        }

        protected static CzgCommand CreateCommand(string commandName, Action executeAction)
        {
            // Builds the command without executing it, for callers that run it later.
            return new CzgCommand(commandName, executeAction);
        }

        protected CzgCommandBuilder ExecuteCommand(string name)
        {
            // The builder receives this view's ExecuteCommand as a method group and is returned
            // with the name already set.
            return new CzgCommandBuilder(ExecuteCommand).Name(name);
        }

        protected CzgCommandBuilder ExecuteCommand(string commandNameFormat, params object[] args)
        {
            // The name is formatted with the current culture: "Change {0}" with "A" gives "Change
            // A".
            return ExecuteCommand(string.Format(CultureInfo.CurrentCulture, commandNameFormat, args));
        }

        #endregion
    }
}
