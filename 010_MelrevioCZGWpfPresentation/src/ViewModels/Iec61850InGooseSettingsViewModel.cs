/*
 * Manages the settings of received IEC 61850 GOOSE packets and the signal matrix of the packet
 * currently selected. UpdateProperties builds one packet view model per configured packet, picking
 * the view model class by configuration version, and then restores the earlier selection or falls
 * back to the first packet. Setting the current selection either reconfigures the existing matrix
 * view model for that packet or, when nothing is selected, replaces it with a fresh one. Commands
 * add, delete and move data entries, and add, remove, import and paste whole packets; each runs
 * its change through ExecuteCommand and then calls Update. Add and remove events on the packet
 * collection also call Update. Column visibility flags live in fields and are copied into the
 * matrix view model whenever it is reconfigured.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using NLog;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGWpfPresentation.Commands;
using Melrevio.CZGWpfPresentation.ViewModels.MatrixInGoose;
using Melrevio.CZGWpfPresentation.Views;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;
using Melrevio.CZGLib.Export;
using Melrevio.CZGWpfPresentation.ViewModels;
using Melrevio.CZGLib.IEC61850Model;
using Melrevio.Common;
using Syrotec.AltFXtension;
using System.Drawing;

#endregion

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    /// <summary>
    /// Представляет модель представления настроек принимаемых сообщений GOOSE стандарта IEC61850
    /// </summary>
    public class Iec61850InGooseSettingsViewModel : ViewModelBase
    {
        #region Static Constants and Fields

        /// <summary>
        /// Domain packet behind the current selection, kept apart from the view model so that
        /// UpdateProperties can find the same packet among freshly built view models and select it
        /// again. It is not cleared when the selection becomes null, and the remove command uses it
        /// once no packets are left.
        /// </summary>
        private InGoosePacketSettings _currentInGoosePacketSettings;
        private InGoosePacketSettingsViewModel _currentInGoosePacketSettingsViewModel;
        /// <summary>
        /// Multi-selection coming from the view; it is a non-generic IList, so readers filter it
        /// with OfType&lt;InGoosePacketSettingsViewModel&gt; and skip any other items.
        /// </summary>
        private IList _currentInGoosePacketSettingsViewModelList = new System.Collections.ArrayList ();
        /// <summary>
        /// Replaced with a new list on every UpdateProperties call.
        /// </summary>
        private List<InGoosePacketSettingsViewModel> _inGoosePacketSettingsList = new List<InGoosePacketSettingsViewModel>();
        /// <summary>
        /// Filled by SaveCopyInGoose from the selected packets and read by PasteCopiedInGoose.
        /// Pasting does not clear it, so the same set can be pasted more than once.
        /// </summary>
        public List<InGoosePacketSettings> InGoosePacketSettingsCopyList = new List<InGoosePacketSettings> ();

        /// <summary>
        /// Первый сваблированный сигнал приемного блока цепочек
        /// </summary>
        public CzgDigitalBlockCircuit FirstAssignedDigitalBlockCircuit;

        /// <summary>
        /// Ширина списка матрицы входящих GOOSE
        /// </summary>
        public double MatrixInGooseControlListWidth;

        /// <summary>
        /// Shared fallback logger, used when the configuration has no logger of its own and when
        /// adding data entries fails.
        /// </summary>
        private static Logger Log { get; } = LogManager.GetLogger("Melrevio.ARM");

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Конструктор
        /// </summary>
        public Iec61850InGooseSettingsViewModel ()
        {
            // Leaves CzgConfig unset and both enable flags false until IsUpdating or
            // SetButtonsEnabled changes them.
            OnCreate();
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="config">Конфигурация CZG2</param>
        public Iec61850InGooseSettingsViewModel(CzgConfig2 config)
        {
            // The configuration is assigned before OnCreate, and only this constructor turns on
            // editing, adding and import.
            CzgConfig = config;
            OnCreate();

            IsEnabledToAddOrImport = IsEnabled = true;
        }

        /// <summary>
        /// Sets the display name, description and image that describe this view.
        /// </summary>
        private void OnCreate()
        {
            ViewName = Properties.Resources.Iec61850InGooseSettingsViewModel_Iec61850InGooseSettingsViewModel_Входящие_сообщения_GOOSE;
            ViewDescription = Properties.Resources.Iec61850InGooseSettingsViewModel_Iec61850InGooseSettingsViewModel_Конфигурирование_входящих_сообщений_GOOSE_IEC61850;
            ViewImageFileName = "goose1_revert.png";
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// Текущие настройки входящих GOOSE пакетов
        /// </summary>
        public InGoosePacketSettingsViewModel CurrentInGoosePacketSettingsViewModel
        {
            get { return _currentInGoosePacketSettingsViewModel; }
            set
            {
                // A non-null selection remembers its packet and reconfigures the matrix view
                // model, which must already exist, as Initialize creates it. A null selection
                // needs a non-null CzgConfig, because it builds a new empty matrix view model.
                _currentInGoosePacketSettingsViewModel = value;
                if (_currentInGoosePacketSettingsViewModel != null)
                {
                    _currentInGoosePacketSettings = _currentInGoosePacketSettingsViewModel.GoosePacketSettings;
                    UpdtaeMatrixInGooseViewModel (_currentInGoosePacketSettings);
                }
                else
                {
                    MatrixInGooseViewModelData = CzgConfig.CzgVersion < (CZGVersion)"5.0.0.0"
                        ? new MatrixInGooseViewModel (CzgConfig, null)
                        : new MatrixInGooseViewModel_5000 (CzgConfig);
                    MatrixInGooseViewModelData.OnInit ();
                }

                // Raised on both branches; IsEnabledToEditOrRemove is computed from the current
                // selection, so the view must be told whenever the selection changes.
                NotifyPropertyChanged ("MatrixInGooseViewModelData");
                NotifyPropertyChanged ("CurrentInGoosePacketSettingsViewModel");
                NotifyPropertyChanged ("IsEnabled");
                NotifyPropertyChanged ("IsEnabledToEditOrRemove");
            }
        }

        /// <summary>
        /// The name property is notified too, because its result depends on how many items are
        /// selected.
        /// </summary>
        public IList CurrentInGoosePacketSettingsViewModelList
        {
            get { return _currentInGoosePacketSettingsViewModelList; }
            set
            {
                _currentInGoosePacketSettingsViewModelList = value;
                NotifyPropertyChanged ("CurrentInGoosePacketSettingsViewModelList");
                NotifyPropertyChanged ("CurrentInGoosePacketSettingsViewModelName");
            }
        }

        /// <summary>
        /// Returns the current packet's name only when exactly one item is selected and a current
        /// packet exists. With zero or two selected rows the result is an empty string.
        /// </summary>
        public string CurrentInGoosePacketSettingsViewModelName
        {
            get
            {
                return CurrentInGoosePacketSettingsViewModelList != null &&
                       CurrentInGoosePacketSettingsViewModelList.Count == 1 &&
                       CurrentInGoosePacketSettingsViewModel != null
                           ? CurrentInGoosePacketSettingsViewModel.Name
                           : string.Empty;
            }
        }


        /// <summary>
        ///  Cписок настроек входящих GOOSE пакетов
        /// </summary>
        public List<InGoosePacketSettingsViewModel> InGoosePacketSettingsList
        {
            get { return _inGoosePacketSettingsList; }
            set
            {
                // Same-instance assignment is skipped by reference comparison; UpdateProperties
                // always supplies a new list, so it always raises the notification.
                if (_inGoosePacketSettingsList == value)
                    return;
                _inGoosePacketSettingsList = value;
                NotifyPropertyChanged ("InGoosePacketSettingsList");
            }
        }

        /// <summary>
        /// Выполняется ли в настоящий момент обновление модели представления
        /// </summary>
        public override bool IsUpdating
        {
            // While an update runs, editing, adding and import are all disabled; when it ends, all
            // are enabled again, overwriting whatever SetButtonsEnabled or the constructor set.
            get { return base.IsUpdating; }
            set
            {
                base.IsUpdating = value;
                IsEnabled = IsEnabledToAddOrImport = !IsUpdating;
                NotifyPropertyChanged("IsEnabledToAddOrImport");
                NotifyPropertyChanged("IsEnabled");
                NotifyPropertyChanged("IsEnabledToEditOrRemove");
            }
        }
        /// <summary>
        /// Changes only the editing flag; the add/import flag is untouched, and the next IsUpdating
        /// assignment overwrites both.
        /// </summary>
        public void SetButtonsEnabled(bool value)
        {
            IsEnabled = value;
            NotifyPropertyChanged("IsEnabled");
            NotifyPropertyChanged("IsEnabledToEditOrRemove");
        }
        /// <summary>
        /// Включен / отключен для редактирования
        /// </summary>
        public bool IsEnabled { get; set; }
        
        /// <summary>
        /// Включена / отключена возможность добавления и импорта
        /// </summary>
        public bool IsEnabledToAddOrImport { get; set; }

        /// <summary>
        /// True only when a current packet view model exists, its settings are not null and they
        /// allow edit or remove; the property pattern covers null at both levels.
        /// </summary>
        public bool IsEnabledToEditOrRemove
        {
            get { return CurrentInGoosePacketSettingsViewModel  is { GoosePacketSettings: {AllowedToEditOrRemove: true}}; }
        }

        /// <summary>
        /// Replaced by Initialize and whenever the selection becomes null, so holders of an older
        /// instance do not see the new one.
        /// </summary>
        public MatrixInGooseViewModel MatrixInGooseViewModelData { get; private set; }

        /// <summary>
        /// Static, so every instance shares it; each Initialize call rebinds it to the OnUpdate of
        /// the newest matrix view model.
        /// </summary>
        public static DelegateCommand UpdateDelegate { get; set; }

        /// <summary>
        /// Stores the flag and, when a matrix view model exists, pushes it there, recounts assigned
        /// entries with argument true and refreshes the active state. Without a matrix view model
        /// the flag is applied later by UpdtaeMatrixInGooseViewModel.
        /// </summary>
        public bool IsActiveDataEntriesColumn
        {
            get { return _isActiveDataEntriesColumn; }
            set
            {
                _isActiveDataEntriesColumn = value;
                if (MatrixInGooseViewModelData != null)
                {
                    MatrixInGooseViewModelData.IsActiveColumnsFlag = _isActiveDataEntriesColumn;
                    MatrixInGooseViewModelData.UpdateAssignedInGooseCount(true);
                    MatrixInGooseViewModelData.UpdateActive();
                }
            }
        }

        /// <summary>
        /// Backing value also copied into each reconfigured matrix view model.
        /// </summary>
        private bool _isActiveDataEntriesColumn;

        /// <summary>
        /// Raises no change notification of its own; the stored value reaches the matrix view model
        /// now if one exists, and again on the next reconfiguration.
        /// </summary>
        public bool IsInputsDataColumnsVisible
        {
            get { return _isInputsDataColumnsVisible; }
            set
            {
                _isInputsDataColumnsVisible = value;
                if (MatrixInGooseViewModelData != null)
                {
                    MatrixInGooseViewModelData.IsInputsDataColumnsVisible = _isInputsDataColumnsVisible;
                }
            }
        }

        private bool _isInputsDataColumnsVisible;

        /// <summary>
        /// Same pattern as the inputs-data flag: stored, pushed to an existing matrix view model,
        /// and copied again on reconfiguration.
        /// </summary>
        public bool IsDefaultValuesColumn
        {
            get { return _isDefaultValuesColumn; }
            set
            {
                _isDefaultValuesColumn = value;
                if (MatrixInGooseViewModelData != null)
                {
                    MatrixInGooseViewModelData.DefaultValueColumnVisible = _isDefaultValuesColumn;
                }
            }
        }

        private bool _isDefaultValuesColumn;
        
        /// <summary>
        /// Copied onto each data entry created by AddDataEntryCommand and passed to both importers.
        /// </summary>
        public bool IsAddedToSL { get; set; }


        /// <summary>
        /// параметр управляющий видимостью кнопки "Добавить в SL"
        /// </summary>
        public bool AddToSLVisible => this.CzgConfig?.SlowLogicSupported() ?? false;


        /// <summary>
        /// False when no configuration is attached.
        /// </summary>
        public bool ValiditySupported => this.CzgConfig?.InGooseValiditySupported() ?? false;
        public Visibility IsDefaultValuesColumnVisibility
        {
            get { return CzgConfig?.CzgVersion >= (CZGVersion)"4.5.0.7" ? Visibility.Visible : Visibility.Collapsed; }
        }
        public Visibility Is4508OrHigher
        {
            get { return CzgConfig?.CzgVersion >= (CZGVersion)"4.5.0.8" ? Visibility.Visible : Visibility.Hidden; }
        }

        /// <summary>
        /// Reading this property has a side effect: when external references are off or there is no
        /// configuration, it forces the inputs-data columns to be hidden, which also updates the
        /// matrix view model.
        /// </summary>
        public bool IsInputDataButtonVisible
        {
            get
            {
                bool flag = CzgConfig?.IsExtRefEnabled ?? false;
                if (!flag)
                    IsInputsDataColumnsVisible = false;
                return flag;
            }
        }

        private Font _userFont;

        /// <summary>
        /// Font from System.Drawing, exposed with change notification.
        /// </summary>
        public Font UserFont
        {
            get { return _userFont; }
            set
            {
                _userFont = value;
                NotifyPropertyChanged("UserFont");
            }
        }
        #endregion
        #region Command Delegates and Properties
        /// <summary>
        /// Управляет операцией изменения количества данных в текущем выбранном элементе настроек входящих GOOSE пакетов
        /// </summary>
        public System.Windows.Input.ICommand AddDataEntryCommand
        {
            get
            {
                // Created on first access and cached. It does nothing while updating, and it runs
                // the whole change as one command with the current packet view model as argument.
                // Exceptions are logged, not shown, and Update runs afterwards in every case,
                // including when the dialog is cancelled or the limit message is shown.
                return _addDataEntryCommand ?? (_addDataEntryCommand = new DelegateCommand(() =>
                {
                    if (IsUpdating)
                        return;
                    try
                    {
                        // создаем операцию изменения количества данных во входящих GOOSE пакетах
                        ExecuteCommand(Properties.Resources.InGoosePacketSettingsViewModel_DataEntryCount_Изменение_количества_данных_во_входящих_GOOSE_).
                            WithArguments(CurrentInGoosePacketSettingsViewModel).
                            Action(args =>
                            {
                                // получаем количество данных до максимального количества данных для входящих GOOSE пакетов
                                if (args.GoosePacketSettings.DataEntries.Count >= args.GoosePacketSettings.MaxDataEntryCount)
                                { // если количество данных достигло или превысило максимальное значение

                                    // выдаем сообщение об ошибке
                                    Common.Common.ShowError(string.Format(Properties.Resources.InGoosePacketSettingsViewModel_DataEntryCountError, args.GoosePacketSettings.MaxDataEntryCount));
                                    // Returns only from the command action; Update after the try
                                    // block still runs.
                                    return;
                                }
                                // The dialog receives the remaining capacity. For example, with
                                // MaxDataEntryCount 64 and 60 existing entries it may offer at
                                // most 4.
                                var inGooseDataEntryAdditionView = 
                                    new InGooseDataEntryAdditionView(
                                        CzgConfig, 
                                        args.GoosePacketSettings.MaxDataEntryCount - args.GoosePacketSettings.DataEntries.Count, 
                                        args.GoosePacketSettings);

                                bool? dialogResult = inGooseDataEntryAdditionView.ShowDialog();
                                if (dialogResult ?? false)         // если нажата кнопка "ОК"
                                {
                                    InGoosePacketDataEntryType dataType  = inGooseDataEntryAdditionView.ViewModel.DataType;
                                    int count = inGooseDataEntryAdditionView.ViewModel.DataEntryCount;

                                    // A packet with fixed encoding does not accept entries without
                                    // a data type; in that case nothing is added.
                                    if (dataType == InGoosePacketDataEntryType.none && args.GoosePacketSettings.FixedEncoding)
                                    {
                                        Common.Common.ShowError(Properties.Resources.MatrixInGooseViewModel_NotNoteType);
                                        return;
                                    }
                                    // обозначаем флаг добавления новых сигналов в конец матрицы
                                    CzgConfig.AddImosSignalsToEnd = true;
                                    // Three batch scopes are opened in order BlockList, Matrix,
                                    // InGooseSettings and closed in reverse order below, so all
                                    // the entries added in the loop are grouped into one batch of
                                    // changes.
                                    CzgConfig.BlockList.BeginBatchChanging();
                                    CzgConfig.Matrix.BeginBatchChanging();
                                    CzgConfig.Iec61850Settings.InGooseSettings.BeginBatchChanging();
                                    // в цикле добавляем данные во входящий GOOSE пакет с добавлением изменений в config в batch и с добавлением новых сигналов в конец матрицы 
                                    for (int i = 0; i < count; i++)
                                    {
                                        // Every new entry gets the chosen data type and the
                                        // current add-to-SL flag.
                                        InGoosePacketDataEntry goosePacketDataEntry = new InGoosePacketDataEntry(args.GoosePacketSettings)
                                                                                      {
                                                                                          DataType = dataType,
                                                                                          IsAddedToSl = IsAddedToSL
                                                                                      };
                                        // Configurations reported by Is4511Not5000 also need the
                                        // external reference service type set to "GOOSE".
                                        if (CzgConfig.Is4511Not5000)
                                            goosePacketDataEntry.ExternalReference.ServiceType = "GOOSE";
                                        // исходная мнемосхема или полная версия программы
                                        if ((HostApplicationType == HostApplicationType.Config || HostApplicationType == HostApplicationType.CzgGeneric) &&
                                            goosePacketDataEntry.AllowedLinkToBlock)
                                            // добавляем новую запись пользователем 
                                            args.GoosePacketSettings.DataEntries.AddByUser(goosePacketDataEntry, null, FirstAssignedDigitalBlockCircuit);
                                        else
                                            // добавляем новую запись в конец
                                            args.GoosePacketSettings.DataEntries.Add(goosePacketDataEntry);
                                    }
                                    // снимаем флаг добавления новых сигналов в конец матрицы
                                    CzgConfig.AddImosSignalsToEnd = false;
                                    CzgConfig.Iec61850Settings.InGooseSettings.EndBatchChanging();
                                    CzgConfig.Matrix.EndBatchChanging();
                                    CzgConfig.BlockList.EndBatchChanging();
                                }

                                // After OK, the assigned-entry count in the matrix is refreshed
                                // only when the active-entries column is on.
                                if ( dialogResult ?? false )
                                    if (IsActiveDataEntriesColumn && (MatrixInGooseViewModelData != null))
                                        MatrixInGooseViewModelData.UpdateAssignedInGooseCount(false);
                            }
                        );

                    } catch (Exception)
                    {
                        // Only the operation name is logged; the exception object itself is
                        // discarded.
                        Log.Error(Common.Properties.Resources.OperationWithError, Properties.Resources.InGoosePacketSettingsViewModel_DataEntryCount_Изменение_количества_данных_во_входящих_GOOSE_);
                    }
                    // Runs for success, early return and failure alike.
                    Update();
                }));
            }
        }
        
        /// <summary>
        /// Управляет операцией удаления выбранных данных входящего GOOSE пакета
        /// </summary>
        public System.Windows.Input.ICommand DeleteDataEntryCommand
        {
            get
            {
                // Cached command. It needs a matrix view model and no running update. If the
                // virtual input block uses any selected entry as a circuit source, an error is
                // shown and nothing is deleted.
                return _deleteDataEntryCommand ?? (_deleteDataEntryCommand = new DelegateCommand(() =>
                    {
                        if (this.MatrixInGooseViewModelData == null)
                            return;
                        if (this.IsUpdating)
                            return;
                        if (this.CzgConfig.BlockList.VInputBlock != null &&
                            this.MatrixInGooseViewModelData.GetSelectedEntry().Any(
                                d => 
                                    this.CzgConfig.BlockList.VInputBlock.AnyCircuitSource(d)))
                            Common.Common.ShowError(Properties.Resources.InGoosePacketSettingsViewModel_SignalIncomingSignalMap);
                        else
                        {
                            // Indices are sorted descending so that removing a higher index cannot
                            // shift a lower one still waiting. For example, selection 2, 5, 3 is
                            // processed as 5, 3, 2.
                            var indexList = this.MatrixInGooseViewModelData.GetSelectedEntryIndex();
                            if (!indexList.Any<int>())
                                return;
                            indexList.Sort();
                            indexList.Reverse();
                            // The host type is read before the command, so all removals in one run
                            // use the same removal method.
                            bool isAllOrFullVersion =
                                HostApplicationType.Config == HostApplicationType ||
                                HostApplicationType.CzgGeneric == HostApplicationType;
                            ExecuteCommand(Properties.Resources.InGoosePacketSettingsViewModel_DataEntryCount_Изменение_количества_данных_во_входящих_GOOSE_)
                                .WithArguments(this.CurrentInGoosePacketSettingsViewModel)
                                .Action(
                                args =>
                                {
                                    // The removals are grouped in one batch on the packet's owner,
                                    // so they count as a single change.
                                    args.GoosePacketSettings.Owner.BeginBatchChanging();
                                    foreach (int num in indexList)
                                    {
                                        if (isAllOrFullVersion)
                                            args.GoosePacketSettings.DataEntries.RemoveByUserAt(num);
                                        else
                                            args.GoosePacketSettings.DataEntries.RemoveAt(num);
                                    }

                                    args.GoosePacketSettings.Owner.EndBatchChanging();
                                });
                            // The count refresh and Update happen after the command, so they see
                            // the entries already removed.
                            if (this.IsActiveDataEntriesColumn && this.MatrixInGooseViewModelData != null)
                                this.MatrixInGooseViewModelData.UpdateAssignedInGooseCount(false);
                            // Static, so raising it here is visible to every instance of this view
                            // model.
                            OnDelete = true;
                            this.Update();
                        }
                    }));
            }
        }

        /// <summary>
        /// Static flag shared by all instances; in this class it is only set to true by
        /// DeleteDataEntryCommand.
        /// </summary>
        public static bool OnDelete = false;
        /// <summary>
        /// Управляет операцией перемещения выбранных данных входящего GOOSE пакета на одну позицию выше
        /// </summary>
        public System.Windows.Input.ICommand MoveUpDataEntryCommand
        {
            get
            {
                // Cached command. The selection is read before the IsUpdating check, so the matrix
                // view model must exist. Indices are sorted ascending, and if the top row, index
                // 0, is selected, nothing moves at all.
                return _moveUpDataEntryCommand ?? (_moveUpDataEntryCommand = new DelegateCommand(() =>
                        {
                            List<int> moveIndexList = MatrixInGooseViewModelData.GetSelectedEntryIndex();
                            if (IsUpdating || !moveIndexList.Any())
                                return;

                            moveIndexList.Sort ();

                            if (moveIndexList.First () == 0)
                                return;

                            ExecuteCommand (Properties.Resources.InGoosePacketSettingsViewModel_DataEntryMoving).
                                WithArguments (CurrentInGoosePacketSettingsViewModel).
                                Action (args =>
                                    {
                                        // Ascending order moves each entry after the one above it
                                        // has moved, so a selected block stays together. For
                                        // example, rows 3 and 4 end up at 2 and 3.
                                        foreach (int moveIndex in moveIndexList)
                                        {
                                            // перемещаем
                                            args.GoosePacketSettings.DataEntries.MoveFromTo(moveIndex, moveIndex - 1);
                                        }
                                    }
                                );
                            // The packet settings are given to the matrix view model again before
                            // the selection marks move from each row i to row i - 1, so the moved
                            // entries stay selected.
                            MatrixInGooseViewModelData.InGoosePacketSettings = CurrentInGoosePacketSettingsViewModel.GoosePacketSettings;
                            moveIndexList.ForEach(i => MatrixInGooseViewModelData.Rows[i].IsSelected = false);
                            moveIndexList.ForEach(i => MatrixInGooseViewModelData.Rows[i - 1].IsSelected = true);
                            MatrixInGooseViewModelData.UpdateActive();
                            NotifyPropertyChanged("DataEntries");
                        }
                ));
            }
        }
        
        /// <summary>
        /// Управляет операцией перемещения выбранных данных входящего GOOSE пакета на одну позицию ниже
        /// </summary>
        public System.Windows.Input.ICommand MoveDownDataEntryCommand
        {
            get
            {
                // Cached command that mirrors move-up: indices are sorted descending, and if the
                // last entry (Count - 1) is among them, nothing moves. For example, with 5 entries
                // and rows 2 and 4 selected, row 4 is last, so the command stops.
                return _moveDownDataEntryCommand ?? (_moveDownDataEntryCommand = new DelegateCommand (() =>
                        {
                            List<int> moveIndexList = MatrixInGooseViewModelData.GetSelectedEntryIndex();
                            if (IsUpdating || !moveIndexList.Any())
                                return;

                            moveIndexList.Sort ();
                            moveIndexList.Reverse();

                            // если нажали на последний
                            if (moveIndexList.First () == CurrentInGoosePacketSettingsViewModel.GoosePacketSettings.DataEntries.Count - 1)
                                return;

                            // создаем операцию перемещения выбранных данных входящего GOOSE пакета на одну позицию ниже
                            ExecuteCommand (Properties.Resources.InGoosePacketSettingsViewModel_DataEntryMoving).
                                WithArguments (CurrentInGoosePacketSettingsViewModel).
                                Action (args =>
                                    {
                                        // перебираем все выбранные записи
                                        foreach (int moveIndex in moveIndexList)
                                        {
                                            // Descending order lets the lowest selected entry move
                                            // first, so a block of rows 3 and 4 becomes 4 and 5
                                            // without the two swapping.
                                            args.GoosePacketSettings.DataEntries.MoveFromTo(moveIndex, moveIndex + 1);
                                        }
                                    }
                                );
                            // Selection marks then move from row i to row i + 1, so the moved
                            // entries remain selected.
                            MatrixInGooseViewModelData.InGoosePacketSettings = CurrentInGoosePacketSettingsViewModel.GoosePacketSettings;
                            moveIndexList.ForEach(i => MatrixInGooseViewModelData.Rows[i].IsSelected = false);
                            moveIndexList.ForEach(i => MatrixInGooseViewModelData.Rows[i + 1].IsSelected = true);
                            MatrixInGooseViewModelData.UpdateActive();
                            NotifyPropertyChanged("DataEntries");
                        }
                ));
            }
        }

        public System.Windows.Input.ICommand AddInGooseCommand
        {
            get
            {
                // Cached command that can run only while CanAddPacketSettings reports true; it
                // adds one packet and then calls Update.
                return _addInGooseCommand ?? (_addInGooseCommand = new DelegateCommand
                        (
                        () =>
                            {
                                ExecuteAddInGooseCommand ();
                                Update ();
                            }, CanAddPacketSettings));
            }
        }

        public System.Windows.Input.ICommand EditBlockCircuitNamesCommand
        {
            get
            {
                // Collects the columns of every column group and opens the rename dialog; when the
                // dialog exposes no columns, no dialog is shown.
                return _editBlockCircuitNamesCommand ?? (_editBlockCircuitNamesCommand = new DelegateCommand(
                        () =>
                        {
                            // все матричные столбцы со всех матричных групп
                            IEnumerable<MatrixColumnViewModel> blockCircuits = MatrixInGooseViewModelData.ColumnGroups.SelectMany(c => c.Columns);
                            // формируем окно редактора переименования столбцов
                            var editBlockCircuitsForm = new InGooseEditBlockCircuitsView(blockCircuits);
                            if (!editBlockCircuitsForm.Columns.Any())
                                return;
                            // если нажата кнопка "ОК"
                            if (editBlockCircuitsForm.ShowDialog() ?? false)
                            {   // получаем измененные матричные столбцы
                                // Only columns the dialog marked as changed are renamed, all
                                // inside one command, so the renaming is recorded as a single
                                // operation.
                                List<MatrixColumnViewModel> changeBlockCircuits = editBlockCircuitsForm.Columns.Where(c => c.IsChange).ToList();

                                ExecuteCommand(Properties.Resources.Iec61850InGooseSettingsView_EditingSignalsLog).
                                    Action(() =>
                                    {
                                        changeBlockCircuits.ForEach(c => c.SetName(c.Name));
                                    }
                                );

                            }
                            else // если нажата кнопка "Отмена" или закрыта формы через крестик
                            {
                                // отменяем запись о переименовании
                                MatrixInGooseViewModelData.OnUpdate();
                            }
                        })

                );
            }
        }

        /// <summary>
        /// Можно ли добавить настройки входящих GOOSE пакетов
        /// </summary>
        public bool CanAddPacketSettings()
        {
            // A null anywhere in the chain gives null, and comparing with true turns that into
            // false.
            return CzgConfig?.Iec61850Settings?.InGooseSettings?.PacketSettings?.CanAddPacketSettings() == true;
        }

        /// <summary>
        /// Управляет операцией удаления выбранных настроек входящих GOOSE пакетов
        /// </summary>
        public System.Windows.Input.ICommand RemoveSelectedInGooseCommand
        {
            get
            {
                // Cached command that can run only while a current packet exists. The confirmation
                // lists the selected packets joined with ", ". Any answer other than Yes stops the
                // command, and if any selected packet is used by the incoming signal map, an error
                // is shown and nothing is removed.
                return _removeSelectedInGooseCommand ?? (_removeSelectedInGooseCommand = new DelegateCommand(
                        () =>
                        {
                            // выбранные для удаления входящие GOOSE пакеты
                            List<InGoosePacketSettings> removingPacketSettings = CurrentInGoosePacketSettingsViewModelList.OfType<InGoosePacketSettingsViewModel>().Select(g => g.GoosePacketSettings).ToList();
                            if (Common.Common.ShowInfoYesNoWarning(string.Format(Properties.Resources.GooseSvDeleteWarning, string.Join(", ", removingPacketSettings))) != System.Windows.Forms.DialogResult.Yes)
                                return;
                            if (removingPacketSettings.Any(inGoose => inGoose.IsGooseSignalIncomingSignalMap))
                            {
                                Common.Common.ShowError(Properties.Resources.InGoosePacketSettingsViewModel_GooseSignalIncomingSignalMap);
                                return;
                            }
                            ExecuteRemoveSelectedInGooseCommand();
                            Update();
                        }, GetRemoveSelectedInGooseCommandEnabled));
            }
        }

        /// <summary>
        /// Управляет операцией импорта входящих GOOSE пакетов из файла
        /// </summary>
        public System.Windows.Input.ICommand ImportCommand
        {
            get
            {
                // Cached command that shares its can-execute rule with adding a packet, so import
                // is off whenever no packet can be added.
                return _importCommand ?? (_importCommand = new DelegateCommand(
                        () =>
                        {
                            ExecuteImportGooseCommand();
                            Update();
                        }, CanAddPacketSettings));
            }
        }

        /// <summary>
        /// Command caches, each filled on first access of its property and reused afterwards.
        /// </summary>
        private DelegateCommand _addDataEntryCommand;
        private DelegateCommand _deleteDataEntryCommand;
        private DelegateCommand _moveUpDataEntryCommand;
        private DelegateCommand _moveDownDataEntryCommand;
        private DelegateCommand _addInGooseCommand;
        private DelegateCommand _editBlockCircuitNamesCommand;
        private DelegateCommand _removeSelectedInGooseCommand;
        private DelegateCommand _importCommand;

        #endregion

        #region Methods

        /// <summary>
        /// Инициализирует модель представления
        /// </summary>
        protected override void Initialize ()
        {
            // Without a configuration no matrix view model is built, and the selection setter and
            // commands that need one have nothing to work on.
            if (CzgConfig == null)
                return;
            MatrixInGooseViewModelData = CzgConfig.CzgVersion < (CZGVersion)"5.0.0.0"
                                             ? new MatrixInGooseViewModel (CzgConfig, null)
                                             : new MatrixInGooseViewModel_5000 (CzgConfig);
            MatrixInGooseViewModelData.OnInit ();
            // Rebinds the shared static command to this instance's matrix view model.
            UpdateDelegate = new DelegateCommand(MatrixInGooseViewModelData.OnUpdate);
        }

        /// <summary>
        /// Подписываемся на события
        /// </summary>
        protected override void WireCzgEvents (CzgConfig2 czgConfig)
        {
            base.WireCzgEvents (czgConfig);

            // Unsubscribing first means that repeated wiring does not attach the handler twice.
            // The add and the remove events both go to the same handler.
            czgConfig.Iec61850Settings.InGooseSettings.PacketSettings.AddPacketSettingEventHandler -= PacketSettingsOnAddPacketSettingEventHandler;
            czgConfig.Iec61850Settings.InGooseSettings.PacketSettings.AddPacketSettingEventHandler += PacketSettingsOnAddPacketSettingEventHandler;

            czgConfig.Iec61850Settings.InGooseSettings.PacketSettings.RemovePacketSettingEventHandler -= PacketSettingsOnAddPacketSettingEventHandler;
            czgConfig.Iec61850Settings.InGooseSettings.PacketSettings.RemovePacketSettingEventHandler += PacketSettingsOnAddPacketSettingEventHandler;
        }

        /// <summary>
        /// Ignores the event arguments and calls Update for additions and removals alike.
        /// </summary>
        private void PacketSettingsOnAddPacketSettingEventHandler (object sender, CzgElementEventArgs<InGoosePacketSettings> e)
        {
            Update ();
        }

        /// <summary>
        /// Отписываемся от событий
        /// </summary>
        protected override void UnwireCzgEvents (CzgConfig2 czgConfig)
        {
            base.UnwireCzgEvents (czgConfig);
        
            // Detaches both events that WireCzgEvents attached.
            czgConfig.Iec61850Settings.InGooseSettings.PacketSettings.AddPacketSettingEventHandler -= PacketSettingsOnAddPacketSettingEventHandler;
            czgConfig.Iec61850Settings.InGooseSettings.PacketSettings.RemovePacketSettingEventHandler -= PacketSettingsOnAddPacketSettingEventHandler;
        }

        /// <summary>
        /// Обновляет свойства модели представления
        /// </summary>
        protected override void UpdateProperties ()
        {
            base.UpdateProperties();

            // The base update has already run, and without IEC 61850 settings the packet list is
            // left as it was.
            if (CzgConfig.Iec61850Settings == null)
                return;

            // получаем входящие GOOSE пакеты
            InGooseSettings inGooseSettings = CzgConfig.Iec61850Settings.InGooseSettings;
           
            // One view model per packet index; each gets the version-specific class, the shared
            // CommandManager, the packet itself and the packet title as its name.
            InGoosePacketSettingsList =
                Enumerable.Range (0, inGooseSettings.PacketSettings.Count).Select(inGooseIndex =>
                {
                    var viewModel = CreateGoosePacketSettings();
                    viewModel.CommandManager = CommandManager;
                    viewModel.GoosePacketSettings = inGooseSettings.PacketSettings[inGooseIndex];
                    viewModel.Name = inGooseSettings.PacketSettings[inGooseIndex].Title;
                    return viewModel;
                }).ToList();

            // получаем текущие настройки
            CurrentInGoosePacketSettingsViewModel = InGoosePacketSettingsList.FirstOrDefault(p => p.GoosePacketSettings == _currentInGoosePacketSettings) ??
                                                    InGoosePacketSettingsList.FirstOrDefault();
        }

        /// <summary>
        /// Обновление view model для матрицы сигналов GOOSE
        /// </summary>
        /// <param name="inGoosePacketSettings"> параметры входящего GOOSE пакета </param>
        private void UpdtaeMatrixInGooseViewModel(InGoosePacketSettings inGoosePacketSettings)
        {
            // Copies this view model's state into the matrix view model and hands it two
            // callbacks, so the matrix view model can report the first assigned circuit and its
            // list width back. OnUpdate runs last, after every value has been set.
            MatrixInGooseViewModelData.InGoosePacketSettings = inGoosePacketSettings;
            MatrixInGooseViewModelData.CzgConfig = CzgConfig;
            MatrixInGooseViewModelData.CommandManager = CommandManager;
            MatrixInGooseViewModelData.Owner = this;
            MatrixInGooseViewModelData.IsActiveColumnsFlag = IsActiveDataEntriesColumn;
            MatrixInGooseViewModelData.DefaultValueColumnVisible = IsDefaultValuesColumn;
            MatrixInGooseViewModelData.IsInputsDataColumnsVisible = IsInputsDataColumnsVisible;
            MatrixInGooseViewModelData.FirstAssignedDigitalBlockCircuitUsersDelegate = SetFirstAssignedDigitalBlockCircuit;
            MatrixInGooseViewModelData.FirstAssignedDigitalBlockCircuitUser = FirstAssignedDigitalBlockCircuit;
            MatrixInGooseViewModelData.ListWidthDelegate = SetMatrixInGooseControlListWidth;
            MatrixInGooseViewModelData.MainListActualWidth = MatrixInGooseControlListWidth;
            MatrixInGooseViewModelData.OnUpdate();
            NotifyPropertyChanged("MatrixInGooseViewModelData");
        }

        /// <summary>
        /// Устанавливает первый сваблированный сигнал приемного блока цепочек
        /// </summary>
        /// <param name="circuit"> первый сваблированный сигнал </param>
        public void SetFirstAssignedDigitalBlockCircuit (CzgDigitalBlockCircuit circuit)
        {
            // Also called by the matrix view model through
            // FirstAssignedDigitalBlockCircuitUsersDelegate.
            FirstAssignedDigitalBlockCircuit = circuit;
        }

        /// <summary>
        /// Устанавливает ширину списка матрицы входящих GOOSE
        /// </summary>
        /// <param name="width"> ширина списка </param>
        private void SetMatrixInGooseControlListWidth(double width)
        {
            // Called by the matrix view model through ListWidthDelegate; the stored width is
            // handed back on the next reconfiguration.
            MatrixInGooseControlListWidth = width;
        }

        private InGoosePacketSettingsViewModel CreateGoosePacketSettings()
        {
            InGoosePacketSettingsViewModel view;
            if (CzgConfig.CzgVersion >= (CZGVersion)"5.0.0.0")
                view = new InGoosePacketSettingsViewModel_5000();
            else if (CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.7")
                view = new InGoosePacketSettingsViewModel_4507();
            else if (CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.2")
                view = new InGoosePacketSettingsViewModel_4502();
            else
                view = new InGoosePacketSettingsViewModel();
            view.CzgConfig = CzgConfig;
            
            return view;
        }
        /// <summary>
        /// Команда добавления настроек входящих сообщений GOOSE
        /// </summary>
        private void ExecuteAddInGooseCommand ()
        {
            // The settings factory creates the packet, and it is added inside one command. Config
            // and CzgGeneric hosts add it as a user addition starting from the first assigned
            // circuit; other hosts use a plain Add.
            ExecuteCommand(Properties.Resources.Iec61850InGooseSettingsViewModel_ExecuteAddInGooseCommand_Добавление_входящего_GOOSE).WithArguments(CzgConfig.Iec61850Settings.InGooseSettings).Action(inGooseSettings =>
            {
                InGoosePacketSettings inGoosePacketSettings = inGooseSettings.CreateInGoosePacketSettings();

                // Блочные редакторы или полная версия программы
                if (HostApplicationType == HostApplicationType.Config || HostApplicationType == HostApplicationType.CzgGeneric)
                    // добавляем настройку пользователем
                    inGooseSettings.PacketSettings.AddByUser(inGoosePacketSettings, FirstAssignedDigitalBlockCircuit);
                else    // иначе - авторежим
                    // добавляем настройку 
                    inGooseSettings.PacketSettings.Add(inGoosePacketSettings);
            });
        }

        private bool GetRemoveSelectedInGooseCommandEnabled()
        {
            // Enables removal whenever a current packet exists, even if the multi-selection
            // contains no packet view models.
            return CurrentInGoosePacketSettingsViewModel != null;
        }

        /// <summary>
        /// Команда удаления выбранных настроек входящих сообщений GOOSE
        /// </summary>
        private void ExecuteRemoveSelectedInGooseCommand()
        {
            // Arguments are captured when the command is built: the GOOSE settings, the packets
            // selected at that moment and the IED container. All removals happen in one batch.
            ExecuteCommand(Properties.Resources.Iec61850InGooseSettingsViewModel_ExecuteRemoveSelectedInGooseCommand_Удаление_входящих_GOOSE).
                WithArguments(new
                    {
                        inGooseSettings = CzgConfig.Iec61850Settings.InGooseSettings,
                        removingInGoosePacketSettings = CurrentInGoosePacketSettingsViewModelList.OfType<InGoosePacketSettingsViewModel> ().Select (g => g.GoosePacketSettings).ToList(),
                        iedContainer = CzgConfig.IEDContainer
                    }).
                Action(args =>
                    {
                        args.inGooseSettings.BeginBatchChanging();
                        foreach (InGoosePacketSettings removingInGoosePacketSetting in args.removingInGoosePacketSettings)
                        {
                            args.inGooseSettings.PacketSettings.RemovePacketSetting(removingInGoosePacketSetting);

                            // Without an IED container there are no device links to clean up, so
                            // only the packet itself is removed.
                            if (args.iedContainer == null)
                                continue;
                            // удаляем связку с реальными сигналами IED устройства
                            var linkedPrivates =
                                args.iedContainer.DevContainer.GetAllSubElements<IEC61850TreeModel.Classes.LinkPrivate>().Where(
                                    x => removingInGoosePacketSetting.DataEntries.Any(a => ReferenceEquals(x.ObjectValue, a))).ToList();

                            // The loop runs over an array copy; a dataset link's signal path is
                            // cleared before the link itself is removed.
                            foreach (IEC61850TreeModel.Classes.LinkPrivate linkedPrivate in linkedPrivates.ToArray())
                            {
                                if (linkedPrivate.ObjectValue is IDataSetViewModel dataSet)
                                    dataSet.SyncDataSet.FullPathSignal = string.Empty;
                                linkedPrivate.Remove();
                            }
                        }

                        // Once no packets remain, the first assigned circuit is reset and the last
                        // remembered packet's entries are cleared.
                        if (!args.inGooseSettings.PacketSettings.Any())
                        {
                            FirstAssignedDigitalBlockCircuit = null;
                            // удаляем все записи DataEntries во входящем GOOSE пакете
                            _currentInGoosePacketSettings.DataEntries.Clear();
                            // The matrix row bound to that packet's validity signal is detached
                            // from it.
                            var row = MatrixInGooseViewModelData.Rows.FirstOrDefault(r => r.DataEntry == _currentInGoosePacketSettings.ValiditySignal);
                            if (row != null)
                                row.DataEntry = null;
                        }

                        args.inGooseSettings.EndBatchChanging();
                    });
        }

        private void ExecuteImportGooseCommand()
        {
            if (CzgConfig == null)
                return;
            var openFileDialog = new OpenFileDialog
            {
                Filter =
                    CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.6"
                        ? Properties.Resources.Iec61850InGooseSettingsViewModel_ExecuteImportGooseCommand_Files_ICD___cid_scd
                        : Properties.Resources.Iec61850InGooseSettingsViewModel_ExecuteImportGooseCommand_Files_ICD___icd
            };
            // Cancelling the dialog or a running update ends the import before any file is read.
            if (openFileDialog.ShowDialog() != true || IsUpdating)
                return;
            try
            {
                bool canAddBlocks = HostApplicationType.In(HostApplicationType.Config, HostApplicationType.CzgGeneric);
                // The device's own IED name is taken from additional parameter 5, which exists
                // only when there are more than five parameters; otherwise it is empty.
                string iedName = CzgConfig.EthernetProtocols.Iec61850.AdditionalParameters.Count > 5
                                     ? CzgConfig.EthernetProtocols.Iec61850.AdditionalParameters[5].Value.ToString()
                                     : string.Empty;
                // The file counts as the device's own only when that name is non-empty and equals
                // the file's IED name exactly, case included. For example, "IED1" and "ied1" do
                // not match.
                bool isYourFile = !string.IsNullOrEmpty(iedName) && string.Equals(iedName, IcdParser.GetIedName(openFileDialog.FileName));
                CzgConfig.Logger?.Info(string.Format(Properties.Resources.IEC61850DataImporter_ImportStartedMessage, isYourFile ? iedName : IcdParser.GetIedName(openFileDialog.FileName)));
                // The error is only a message; importing an own file continues, using
                // ImportYourFile.
                if (isYourFile)
                    Common.Common.ShowError(Properties.Resources.InGooseSettingsImport_ErrorDeviceName);
                List<InGoosePacketSettings> packetSettingsList = isYourFile
                                                                     ? IEC61850DataImporter.ImportYourFile (CzgConfig, openFileDialog.FileName, true, false, IsAddedToSL)
                                                                    : IEC61850DataImporter.Import (CzgConfig, openFileDialog.FileName, true, IsAddedToSL);
                var validWorks = new Iec61850DataImporterValid(CzgConfig);
                // An empty result shows an information message and stops the import.
                if (!packetSettingsList.Any())
                {
                    Common.Common.ShowInfo(Properties.Resources.Iec61850InGooseSettingsViewModel_GooseMessagesNotFound);
                    return;
                }
                // Each packet whose VLAN ID fails the check gets VLAN 0, and an error message
                // formatted with 2 and 4094 is shown for each such packet.
                foreach (InGoosePacketSettings pSet in packetSettingsList)
                {
                    if (!validWorks.CheckVlanIdDiapason(pSet.VLanID))
                    {
                        pSet.VLanID = 0;
                        Common.Common.ShowError(string.Format(Properties.Resources.IdVlanError, 2, 4094));
                    }
                }
                // When importing an own file, the import stops if AnyInputGooseOnDelete reports
                // true.
                if (isYourFile && validWorks.AnyInputGooseOnDelete())
                {
                    Common.Common.ShowError(Properties.Resources.InGoosePacketSettingsViewModel_ToСontinueRemoveAllGoose);
                    return;
                }
                var importSourceView = new InGooseImportSourceView(packetSettingsList);
                // The dialog's DataContext must be the import view model, or the import stops with
                // an error.
                if (!(importSourceView.DataContext is InGooseImportSourceViewModel viewModel))
                {
                    Common.Common.ShowError(Properties.Resources.ViewModelIsNull);
                    return;
                }
                viewModel.CzgConfig = CzgConfig;
                if (importSourceView.ShowDialog() ?? false)
                {
                    CzgDigitalBlockCircuit firstCircuit;
                    // An own file replaces all existing packets, so only the imported count is
                    // checked against the limit. For example, with a limit of 16 and 10 existing
                    // packets, 7 imported from another file makes 17 and fails, while 7 from an
                    // own file passes.
                    if (viewModel.ResultPacketSettingsList.Count + (isYourFile ? 0 : CzgConfig.Iec61850Settings.InGooseSettings.PacketSettings.Count) >
                        CzgConfig.Iec61850Settings.InGooseSettings.PacketSettings.MaxGooseInCount)
                    {
                        Common.Common.ShowError(string.Format(Properties.Resources.MaximumCountInGoose, CzgConfig.Iec61850Settings.InGooseSettings.PacketSettings.MaxGooseInCount));
                        return;
                    }
                    // An own file starts allocation with no circuit; otherwise the remembered
                    // first circuit is used, or else the start of the trailing free circuits.
                    if (isYourFile)
                    {
                        if (CzgConfig.Iec61850Settings.InGooseSettings.PacketSettings.Any())
                            Common.Common.ShowInfo(Properties.Resources.Iec61850InGooseSettingsViewModel_RemoveAllGOOSE);
                        FirstAssignedDigitalBlockCircuit = null;
                        firstCircuit = null;
                    }
                    else
                        firstCircuit = FirstAssignedDigitalBlockCircuit ?? GetLastFreeAssignedDigitalBlockCircuit();

                    // Duplicates inside the import are grouped by application ID together with the
                    // exact MAC string and shown as 4-digit hex, so 4096 appears as 0x1000.
                    var duplicateGooseAppId =
                        viewModel.ResultPacketSettingsList.GroupBy(x => new {x.ApplicationId, x.MulticastMacAddress})
                            .Where(x => x.Count() > 1).Select(x => $"0x{x.Key.ApplicationId:X4}").ToArray();
                    var duplicateMessage = new StringBuilder();
                    // Clashes with existing packets match on application ID and a case-insensitive
                    // MAC; the clashing existing packets are listed by their string form.
                    if (CzgConfig.Iec61850Settings.InGooseSettings.PacketSettings.Any(x => viewModel.ResultPacketSettingsList.Any(a => a.ApplicationId.Equals(x.ApplicationId) && a.MulticastMacAddress.Equals(x.MulticastMacAddress, StringComparison.CurrentCultureIgnoreCase))))
                    {
                        duplicateMessage.Append(string.Join(", ", CzgConfig.Iec61850Settings.InGooseSettings.PacketSettings.Where(x => viewModel.ResultPacketSettingsList.Any(a => a.ApplicationId.Equals(x.ApplicationId) && a.MulticastMacAddress.Equals(x.MulticastMacAddress, StringComparison.CurrentCultureIgnoreCase)))));
                        duplicateMessage.AppendLine(Properties.Resources.ImportDuplicateGooseAppId_MAC_Warning);
                        duplicateMessage.AppendLine(string.Empty);
                    }
                    if (duplicateGooseAppId.Any())
                    {
                        duplicateMessage.Append(Properties.Resources.ImportGoose_DuplicateGoose_AppId_Mac);
                        duplicateMessage.Append($"{string.Join(", ", duplicateGooseAppId)}.");
                        duplicateMessage.AppendLine(string.Empty);
                    }
                    // If there is any warning text, the user is asked whether to continue, and
                    // answering No cancels the import.
                    if (!string.IsNullOrWhiteSpace(duplicateMessage.ToString()))
                    {
                        duplicateMessage.AppendLine(string.Empty);
                        duplicateMessage.Append(Properties.Resources.QuestionContineImport);
                        if (Common.Common.ShowInfoYesNoWarning(duplicateMessage.ToString()) == System.Windows.Forms.DialogResult.No)
                            return;
                    }
                    // Each imported packet is logged as MAC, application ID and GOOSE ID when a
                    // configuration logger exists.
                    if (CzgConfig.Logger != null && viewModel.ResultPacketSettingsList.Any())
                    {
                        CzgConfig.Logger.Info(Properties.Resources.Iec61850InGooseSettingsViewModel_GooseInImportList);
                        foreach (var i in viewModel.ResultPacketSettingsList)
                            CzgConfig.Logger.Info($"{i.MulticastMacAddress},{i.ApplicationId},{i.GooseId}");
                    }
                    // Removing the existing packets for an own file and adding the imported ones
                    // happen in a single command.
                    ExecuteCommand(Properties.Resources.Iec61850InGooseSettingsViewModel_ImportingGOOSEMessages).
                        Action(() =>
                        {
                            if (isYourFile)
                                CzgConfig.Iec61850Settings.InGooseSettings.PacketSettings.RemoveAllPacketSetting();
                            IEC61850DataImporter.AddPacketSettingsList(CzgConfig, viewModel.ResultPacketSettingsList, canAddBlocks, firstCircuit);
                        });
                }
            }
            catch (Exception ex)
            {
                // The error text carries the file name and the exception message; it goes to the
                // configuration logger when one exists, otherwise to the shared logger, and is
                // always shown.
                string errorString = string.Format(Properties.Resources.Iec61850InGooseSettingsViewModel_ExecuteImportGooseCommand_Ошибка_импорта_файла_,
                    Path.GetFileName(openFileDialog.FileName), $"{ex.Message}");
                if (CzgConfig?.Logger != null)
                    CzgConfig.Logger.Error(errorString);
                else
                    Log.Error(errorString);
                Common.Common.ShowError(errorString);
            }
        }

        /// <summary>
        /// Возвращает последнюю нераспределённую матричную колонку
        /// </summary>
        /// <returns> последняя нераспределённая матричная колонка </returns>
        private CzgDigitalBlockCircuit GetLastFreeAssignedDigitalBlockCircuit()
        {
            // Walks the "VInput_GOOSE" virtual input blocks from the last block's last circuit
            // backwards, keeping the latest free circuit and stopping at the first busy one. The
            // result is the start of the trailing run of free circuits. For example, with circuits
            // 0 to 7 where 4 is busy and 5 to 7 are free, it returns 5. If all circuits are free,
            // it returns the first circuit of the first block; if the very last circuit is busy,
            // it returns null.
            CzgDigitalBlockCircuit firstCircuit = null;
            // выборка всех виртуальных блоков входных сигналов, применяемых для входящих GOOSE пакетов
            var gooseInBlocks =
                CzgConfig.BlockList.Where(b=>b.LzgBlock.Name == "VInput_GOOSE").OfType<CzgVirtualInputsBlock>().ToList();
            if (gooseInBlocks.Any())                // если в матрице есть хотя бы один виртуальный блок входных сигналов, применяемых для входящих GOOSE пакетов
            {
                for (int ibris = gooseInBlocks.Count - 1; ibris >= 0; ibris--)
                    for (int isris = gooseInBlocks[ibris].Circuits.Count - 1; isris >= 0; isris--)
                        if (!CheckForBusyEntry(gooseInBlocks[ibris].Circuits[isris]))
                            firstCircuit = gooseInBlocks[ibris].Circuits[isris];
                        else
                            return firstCircuit;
            }
            return firstCircuit;
        }

        /// <summary>
        /// Проверяет занят ли выбранный сигнал данными входящего GOOSE пакета
        /// </summary>
        /// <param name="circuit">проверяемая матричная колонка</param>
        /// <returns>да / нет</returns>
        private bool CheckForBusyEntry(CzgDigitalBlockCircuit circuit)
        {
            // A circuit is busy when any entry of any packet references its block in either slot
            // with a bit index one above the circuit's zero-based index. For example, Index 3
            // matches BitIndex 4. A null circuit is never busy.
            var packetSettingsList = CzgConfig.Iec61850Settings.InGooseSettings.PacketSettings;
            return packetSettingsList.Any(ps => 
                ps.DataEntries.Any(dataEntry => 
                    (circuit != null && dataEntry.Block1 == circuit.Owner && dataEntry.BitIndex1 == circuit.Index + 1) || 
                    (circuit != null && dataEntry.Block2 == circuit.Owner && dataEntry.BitIndex2 == circuit.Index + 1)
                    )
                );
        }
        /// <summary>
        /// Сохранить копию входящих GOOSE пакетов
        /// </summary>
        public void SaveCopyInGoose ()
        {
            // The old set is cleared first, then the selected packets are added in selection
            // order.
            InGoosePacketSettingsCopyList.Clear();
            // все выбранные входящие GOOSE пакеты
            foreach (var inGooseSettingsViewModel in CurrentInGoosePacketSettingsViewModelList.OfType<InGoosePacketSettingsViewModel>())
                // сохраняем копию
                InGoosePacketSettingsCopyList.Add (inGooseSettingsViewModel.GoosePacketSettings);
        }
        /// <summary>
        /// После операции копирования входящих GOOSE осуществляется операция вставки
        /// </summary>
        /// <returns>список входящих GOOSE пакетов</returns>
        public List<InGoosePacketSettings> PasteCopiedInGoose()
        {
            List<InGoosePacketSettings> addInGoosePacketSettings = new List<InGoosePacketSettings>();

            // While an update runs, or when nothing has been copied, the empty list is returned
            // without running a command.
            if (IsUpdating || !this.InGoosePacketSettingsCopyList.Any())                    // если обновляется матрица или список скопированных GOOSE пакетов пустой список
                return addInGoosePacketSettings;            // выйти
            ExecuteCommand(Properties.Resources.Iec61850InGooseSettingsViewModel).
                WithArguments(CzgConfig.Iec61850Settings.InGooseSettings).
                Action(inGooseSettings =>                               // операция вставки входящих GOOSE пакетов
                    {
                        // The paste is refused as a whole if it would exceed the limit. For
                        // example, with a limit of 16, 14 existing and 3 copied, 17 exceeds 16 and
                        // the empty list is returned.
                        if (CzgConfig.Iec61850Settings.InGooseSettings.PacketSettings.Count +
                            InGoosePacketSettingsCopyList.Count > CzgConfig.Iec61850Settings.InGooseSettings.PacketSettings.MaxGooseInCount)  // если скопированных GOOSE пакетов + имеющиеся GOOSE пакетов в матрицы больше установленного максимального количества GOOSE
                        {
                            Common.Common.ShowError(string.Format(Properties.Resources.MaximumCountInGoose,
                                            CzgConfig.Iec61850Settings.InGooseSettings.PacketSettings.MaxGooseInCount));        // выдать сообщение об ошибке 
                            return;
                        }

                        // The first assigned circuit is used only when a packet is selected;
                        // otherwise PasteData receives null.
                        CzgDigitalBlockCircuit firstCircuit = CurrentInGoosePacketSettingsViewModel != null 
                                                                  ? FirstAssignedDigitalBlockCircuit 
                                                                  : null;

                        // The insert position is the selected packet's index, or else Count - 1,
                        // which is -1 when there are no packets.
                        int insertIndex = CurrentInGoosePacketSettingsViewModel != null 
                            ? CurrentInGoosePacketSettingsViewModel.GoosePacketSettings.Index 
                            : inGooseSettings.PacketSettings.Count - 1;

                        bool isConfigOn = new[]{ HostApplicationType.Config, HostApplicationType.CzgGeneric } .Contains (HostApplicationType);
                        // The returned list is assigned inside the command action; if the capacity
                        // check stops the action, the initial empty list is returned.
                        addInGoosePacketSettings = inGooseSettings.PasteData(InGoosePacketSettingsCopyList, insertIndex, isConfigOn, firstCircuit );
                    }
                );

            // The count refresh and Update run even when the paste was refused.
            if (IsActiveDataEntriesColumn && (MatrixInGooseViewModelData != null))           // если установлен флаг активных матричных столбцов
                MatrixInGooseViewModelData.UpdateAssignedInGooseCount (false);
            
            Update();

            return addInGoosePacketSettings;                                                 // возвращаем добавленные настройки входящего GOOSE пакета
        }

        #endregion
    }
}
