/*
 * Wraps one settlement cycle signal for data binding in a WinForms editor. Getters read straight
 * from the wrapped SettlementCycleSignal. Most setters ignore unchanged values, push the change
 * through ExecuteCommand as a named CzgCommand, then raise NotifyPropertyChanged. Receiving-signal
 * and telemeasurement properties check the model's runtime type and fall back to neutral defaults
 * for other kinds. Model-side parameter changes come back through the CzgParameterChanged handler
 * added in the constructor and removed in UnwireCzgEvents. Composite text properties pack several
 * model values into semicolon-separated strings and parse them back, and the scheme setter
 * validates a logic scheme and derives the slow logic output from it.
 */
using System.Drawing;
using System.Linq;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CzgServices.TransactionService;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.SlowLogic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using CzgCommand = Melrevio.CzgServices.TransactionService.CzgCommand;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms.ViewModels
{
    public class CycleSignalItemViewModel : ViewModelBase
    {
        #region Поля и свойства

        /// <summary>
        /// Backing list for ImosesSource; the getter refills this same instance on every read, so
        /// bound controls always hold one list reference.
        /// </summary>
        private readonly BindingList<ComboBoxDataItem> _imoses = new BindingList<ComboBoxDataItem>();
        /// <summary>
        /// Wrapped model, set once in the constructor; every property reads from and writes to this
        /// one object.
        /// </summary>
        public SettlementCycleSignal SettlementCycleSignal { get; }

        #endregion Поля и свойства

        #region Конструкторы

        /// <summary>
        /// Both the pending ("Temp") selection and the committed telesignal type start from the
        /// model. For a non-receiving signal they fall back to TelealarmType.none.
        /// </summary>
        public CycleSignalItemViewModel(SettlementCycleSignal item)
        {
            SettlementCycleSignal = item;

            // Order matters here: TelealarmTypeTemp is assigned before SignalSourceTemp because
            // the TelealarmTypeTemp setter clears SignalSourceTemp whenever the type changes, so
            // the reverse order would lose the source. Assigning TelealarmType leaves the model as
            // it is, since its setter returns early when the value equals SourceSignalType.
            if (item is ReceivingSettlementCycleSignal receivingItem)
            {
                TelealarmTypeTemp = receivingItem.SourceSignalType;
                TelealarmType = receivingItem.SourceSignalType;
                SignalSourceTemp = receivingItem.SourceReceivingSignal;
            }
            else
            {
                // For other signal kinds no pending source is chosen, and the TelealarmType
                // assignment is a no-op because its setter returns at once for a non-receiving
                // model.
                TelealarmTypeTemp = TelealarmType.none;
                TelealarmType = TelealarmType.none;
            }

            // Removing before adding keeps a single subscription even if this handler was already
            // attached, so each parameter change raises one set of notifications.
            SettlementCycleSignal.CzgParameterChanged -= SettlementCycleSignalOnCzgParameterChanged;
            SettlementCycleSignal.CzgParameterChanged += SettlementCycleSignalOnCzgParameterChanged;
        }

        /// <summary>
        /// Detaches the model handler in addition to the base unwiring, so after this call the view
        /// model no longer reacts to CzgParameterChanged from its model.
        /// </summary>
        protected override void UnwireCzgEvents(CzgConfig2 czgConfig)
        {
            base.UnwireCzgEvents(czgConfig);
            if (SettlementCycleSignal != null) SettlementCycleSignal.CzgParameterChanged -= SettlementCycleSignalOnCzgParameterChanged;
        }

        /// <summary>
        /// Maps a model parameter change to binding notifications by comparing e.Value with each
        /// known parameter object using ==. A change of a receiving signal's SourceSignalParam
        /// raises UnreliabilitySignal. A parameter that matches none of the checks raises nothing.
        /// </summary>
        private void SettlementCycleSignalOnCzgParameterChanged(object sender, CzgParameterEventArgs e)
        {
            if (e.Value == SettlementCycleSignal.ManualEnterSignalParameter)
                NotifyPropertyChanged("ManualEnterSignal");

            if (e.Value == SettlementCycleSignal.AllowSignalParameter)
                NotifyPropertyChanged("AllowSignal");

            if (e.Value == SettlementCycleSignal.UnreliabilitySignalParameter)
                NotifyPropertyChanged("UnreliabilitySignal");

            if (SettlementCycleSignal is ReceivingSettlementCycleSignal receivingSignal && e.Value == receivingSignal.SourceSignalParam)
                NotifyPropertyChanged("UnreliabilitySignal");
        }

        #endregion Конструкторы

        #region Общие свойства

        public string Name
        {
            // A null model reads as an empty name.
            get => SettlementCycleSignal?.Name ?? string.Empty;
            set
            {
                // Input is rejected when the model is null, the value is null or empty, or the
                // value equals the current name. It is also rejected when any item in Owner
                // already has that name. A rejected value leaves the model unchanged and queues no
                // command.
                if (SettlementCycleSignal == null || SettlementCycleSignal.Name == value || string.IsNullOrEmpty(value)) return;
                if (SettlementCycleSignal.Owner.Any(x => x.Name.Equals(value))) return;
                ExecuteCommand(new CzgCommand(Resources.CycleSignalItemViewModel_Change_signal_name, () =>
                {
                    SettlementCycleSignal.Name = value;
                    // Inside the command, the owning CzgConfig2 is found from the model and its
                    // slow logic output list raises its change notification after the rename.
                    var cb = OwnerHelper.GetOwner<CzgConfig2>(SettlementCycleSignal);
                    cb.SlowLogicOutputs.OnOutputListChanged();
                }));
            }
        }

        /// <summary>
        /// Read-only mirror of the model's IndexOfType, with no change notification.
        /// </summary>
        public int Index => SettlementCycleSignal.IndexOfType;

        /// <summary>
        /// Сигнал "Недостоверность"
        /// </summary>
        public CzgImos2 UnreliabilitySignal
        {
            get => SettlementCycleSignal.UnreliabilitySignal;
            set
            {
                if (SettlementCycleSignal.UnreliabilitySignal == value) return;
                ExecuteCommand(new CzgCommand(Resources.CycleSignalItemViewModel_Changing_the_invalid_signal, () =>
                {
                    SettlementCycleSignal.UnreliabilitySignal = value;
                }));
                NotifyPropertyChanged("UnreliabilitySignal");
            }
        }

        public int LastFix
        {
            get => SettlementCycleSignal.LastFix;
            set
            {
                // Like TimeInterval, this setter raises no property notification after the command
                // runs.
                if (SettlementCycleSignal.LastFix == value) return;
                ExecuteCommand(new CzgCommand(Resources.CycleSignalItemViewModel_Changing_the_last_valid_commit, () =>
                {
                    SettlementCycleSignal.LastFix = value;
                }));
            }
        }

        public bool SourceLink
        {
            get
            {
                return SettlementCycleSignal.SourceLink;
            }
            set
            {
                if (SettlementCycleSignal.SourceLink == value) return;
                ExecuteCommand(new CzgCommand(Resources.CycleSignalItemViewModel_Changing_the_Source_Link, () =>
                {
                    SettlementCycleSignal.SourceLink = value;
                }));
                NotifyPropertyChanged("SourceLink");
            }
        }

        /// <summary>
        /// Показ атрибута "Качество" на мнемосхеме
        /// </summary>
        public bool QualityFlag
        {
            get =>
                SettlementCycleSignal.QualityFlag;
            set
            {
                if (SettlementCycleSignal.QualityFlag == value) return;
                ExecuteCommand(new CzgCommand(Resources.CycleSignalItemViewModel_Changing_the_quality_attribute, () =>
                {
                    SettlementCycleSignal.QualityFlag = value;
                }));
                NotifyPropertyChanged("QualityFlag");
            }
        }

        /// <summary>
        /// Shows the verify image only when a scheme exists and its last check succeeded. A null
        /// scheme, or one whose Data was not an element list, shows Wrong.
        /// </summary>
        public Image CalcImage => (Scheme?.SchemeIsCorrect ?? false) ? Resources.verify : Resources.Wrong;

        public string SchemeEditorBtnText => "[S]";

        public CalculationBlockDataFrame Scheme
        {
            get => SettlementCycleSignal.Scheme;
            set
            {
                // Starts from the current output, so the existing output is kept when the result
                // type is unchanged or the value carries no element list.
                CzgSlowLogicOutputItem outputItem = SettlementCycleSignal.SlowLogicOutput;
                // Only a Data payload of List<LogicSchemeElement> is checked. The elements are
                // copied into a fresh subscheme and checked as a CalculationBlock scheme, and the
                // result and error text are written onto the incoming value before any command
                // runs.
                if (value?.Data is List<LogicSchemeElement> elements)
                {
                    LogicalElementSubscheme logicSubscheme = new LogicalElementSubscheme();
                    logicSubscheme.Elements.AddRange(elements);
                    CPLogicShaper_1_0_0_1 model = new CPLogicShaper_1_0_0_1(logicSubscheme, SlowLogicSchemeType.CalculationBlock, false);
                    string error;
                    // The boolean returned here becomes SchemeIsCorrect, which CalcImage reads.
                    value.SchemeIsCorrect = model.PrepareAndCheckScheme(out error, false);
                    value.ErrorMessage = error;

                    // The derived result type decides the output. Example: the current output is
                    // Сигнал_1 and the scheme now yields Сигнал_2, so a new output item of
                    // Сигнал_2, described with this signal's Name, replaces it. Any other yielded
                    // type sets the output to null, and an equal type keeps the current output.
                    var calcBlockResultSignalType = global::LogicEditor.Graph.Commons.GetCalcBlockResultSignalType(elements);
                    if (calcBlockResultSignalType != outputItem?.SignalType)
                    {
                        switch (calcBlockResultSignalType)
                        {
                            case LogicSignalType.Сигнал_1:
                            case LogicSignalType.Сигнал_2:
                            case LogicSignalType.Сигнал_3:
                                outputItem = new CzgSlowLogicOutputItem(true, calcBlockResultSignalType.Value)
                                {
                                    Description = Name
                                };
                                break;
                            default:
                                outputItem = null;
                                break;
                        }
                    }
                }
                else if (value != null)
                {
                    // Data of any other shape marks the scheme as not correct and keeps the
                    // current output; a null value skips both checks.
                    value.SchemeIsCorrect = false;
                }

                // Scheme, output and the config-wide sync of subscheme outputs run inside one
                // command. The setter has no equality guard, so assigning the same scheme again
                // still re-checks it and queues a command.
                ExecuteCommand(new CzgCommand(Resources.TelealarmSignal_SchemeEditing, () =>
                {
                    SettlementCycleSignal.Scheme = value;
                    SettlementCycleSignal.SlowLogicOutput = outputItem;
                    CzgConfig.SlowLogicOutputs.SyncSubschemesOutputs();
                }));
                NotifyPropertyChanged(nameof(Scheme));
            }
        }

        /// <summary>
        /// Режим синхронизации с другими комплектами
        /// </summary>
        public TSSyncMode SyncMode
        {
            get => SettlementCycleSignal.SyncMode;
            set
            {
                if (SettlementCycleSignal.SyncMode == value) return;
                ExecuteCommand(new CzgCommand(Resources.CycleSignalItemViewModel_Changing_the_Alignment_between_Kits, () =>
                {
                    SettlementCycleSignal.SyncMode = value;
                }));
                NotifyPropertyChanged("SyncMode");
            }
        }

        /// <summary>
        /// Действие после фиксации
        /// </summary>
        public TSActionAfterFix ActionAfterFix
        {
            get => SettlementCycleSignal.ActionAfterFix;
            set
            {
                if (SettlementCycleSignal.ActionAfterFix == value) return;
                ExecuteCommand(new CzgCommand(Resources.CycleSignalItemViewModel_Changing_the_commit_completion_action, () =>
                {
                    SettlementCycleSignal.ActionAfterFix = value;
                }));
                NotifyPropertyChanged("ActionAfterFix");
            }
        }

        /// <summary>
        /// Сигнал разрешения на фиксацию
        /// </summary>
        public CzgImos2 AllowSignal
        {
            get => SettlementCycleSignal.AllowSignal;
            set
            {
                if (SettlementCycleSignal.AllowSignal == value) return;
                ExecuteCommand(new CzgCommand(Resources.CycleSignalItemViewModel_Changing_the_enable_signal, () =>
                {
                    SettlementCycleSignal.AllowSignal = value;
                }));
                NotifyPropertyChanged("AllowSignal");
                NotifyPropertyChanged("ManualEnter");
            }
        }

        /// <summary>
        /// Сигнал фиксации со средств оперативного управления
        /// </summary>
        public CzgImos2 ManualEnterSignal
        {
            get => SettlementCycleSignal.ManualEnterSignal;
            set
            {
                if (SettlementCycleSignal.ManualEnterSignal == value) return;
                ExecuteCommand(new CzgCommand(Resources.CycleSignalItemViewModel_Changing_the_manual_input_signal, () =>
                {
                    SettlementCycleSignal.ManualEnterSignal = value;
                }));
                NotifyPropertyChanged("ManualEnterSignal");
                NotifyPropertyChanged("ManualEnter");
            }
        }

        /// <summary>
        /// Режим синхронизации телеизмерений с другими комплектами
        /// </summary>
        public TISyncMode TISyncMode
        {
            get => SettlementCycleSignal.TISyncMode;
            set
            {
                if (SettlementCycleSignal.TISyncMode == value) return;
                // Uses the same command text as the SyncMode setter.
                ExecuteCommand(new CzgCommand(Resources.CycleSignalItemViewModel_Changing_the_Alignment_between_Kits, () =>
                {
                    SettlementCycleSignal.TISyncMode = value;
                }));
                NotifyPropertyChanged("TISyncMode");
            }
        }

        public string TechnologicalRange
        {
            get
            {
                // Packs three values as "enable; min; max", with enable written as 1 or 0.
                // Example: enabled with min 10 and max 100 gives "1; 10; 100".
                return string.Format(CultureInfo.CurrentCulture, "{0}; {1}; {2}",
                    SettlementCycleSignal.TechnologicalRrangeEnable ? "1" : "0",
                    SettlementCycleSignal.TechnologicalRrangeMin,
                    SettlementCycleSignal.TechnologicalRrangeMax);
            }
            set
            {
                // The setter accepts exactly three semicolon-separated integers after trimming,
                // with enable equal to 0 or 1 and min <= max. Example: "1; 10; 100" stores true,
                // 10 and 100. Input such as "1; 100; 10" (min above max), "2; 0; 5" or "1;10" is
                // ignored.
                if (TechnologicalRange != value && value != null)
                {
                    var parts = value.Split(';');
                    var coll = parts.Select(x => x.Trim()).ToList();

                    if (coll.Count == 3)
                    {
                        int enable;
                        int min, max;
                        if (int.TryParse(coll[0], out enable) && int.TryParse(coll[1], out min) && int.TryParse(coll[2], out max) && min <= max
                            && (enable == 0 || enable == 1))
                        {
                            ExecuteCommand(new CzgCommand(Resources.CycleSignalItemViewModel_Changing_the_technology_range, () =>
                            {
                                SettlementCycleSignal.TechnologicalRrangeEnable = (enable == 1);
                                SettlementCycleSignal.TechnologicalRrangeMin = min;
                                SettlementCycleSignal.TechnologicalRrangeMax = max;
                            }));
                        }
                    }
                }

                // Raised even when the input was rejected, so a bound editor re-reads the getter
                // and shows the stored values again.
                NotifyPropertyChanged("TechnologicalRange");
            }
        }

        public string NonChangeControl
        {
            get
            {
                // Formats as "delta; time"; for example, delta 5 and time 30 give "5; 30".
                return string.Format(CultureInfo.CurrentCulture, "{0}; {1}",
                    SettlementCycleSignal.NonChangeControlDelta,
                    SettlementCycleSignal.NonChangeControlTime);
            }
            set
            {
                if (TechnologicalRange != value && value != null)
                {
                    var parts = value.Split(';');
                    var coll = parts.Select(x => x.Trim()).ToList();

                    // Exactly two trimmed integers are accepted. "5; 30" stores delta 5 and time
                    // 30, while "5" or "5; x" queue no command. No range or order check is made
                    // between the two values.
                    if (coll.Count == 2)
                    {
                        int delta, time;
                        if (int.TryParse(coll[0], out delta) && int.TryParse(coll[1], out time))
                        {
                            ExecuteCommand(new CzgCommand(Resources.CycleSignalItemViewModel_Changing_non_change_control, () =>
                            {
                                SettlementCycleSignal.NonChangeControlDelta = delta;
                                SettlementCycleSignal.NonChangeControlTime = time;
                            }));
                        }
                    }
                }

                // Always raised, so text that was not accepted is replaced by the stored values.
                NotifyPropertyChanged("NonChangeControl");
            }
        }

        public string DifferenceBetweenKits
        {
            get
            {
                // Uses the same "delta; time" text format as NonChangeControl, over the
                // difference-between-kits values.
                return string.Format(CultureInfo.CurrentCulture, "{0}; {1}",
                    SettlementCycleSignal.DifferenceBetweenKitsDelta,
                    SettlementCycleSignal.DifferenceBetweenKitsTime);
            }
            set
            {
                if (TechnologicalRange != value && value != null)
                {
                    var parts = value.Split(';');
                    var coll = parts.Select(x => x.Trim()).ToList();

                    // Parsing matches NonChangeControl: two trimmed integers or nothing is stored.
                    if (coll.Count == 2)
                    {
                        int delta, time;
                        if (int.TryParse(coll[0], out delta) && int.TryParse(coll[1], out time))
                        {
                            ExecuteCommand(new CzgCommand(Resources.CycleSignalItemViewModel_Changing_the_difference_between_bundles, () =>
                            {
                                SettlementCycleSignal.DifferenceBetweenKitsDelta = delta;
                                SettlementCycleSignal.DifferenceBetweenKitsTime = time;
                            }));
                        }
                    }
                }

                NotifyPropertyChanged("DifferenceBetweenKits");
            }
        }

        #endregion Общие свойства

        #region Свойства телесигналов

        /// <summary>
        /// Наименование сигнала на основной вкладке
        /// </summary>
        public string SignalName
        {
            get
            {
                // Empty for non-receiving signals and for type none; otherwise "<type text>:
                // <input name>", with the name part left empty when no source input is set.
                if (!(SettlementCycleSignal is ReceivingSettlementCycleSignal receivingSignal)) return string.Empty;
                if (receivingSignal.SourceSignalType == TelealarmType.none) return string.Empty;

                return string.Format("{0}: {1}", receivingSignal.SourceSignalType.GetString(), receivingSignal.SourceReceivingSignal != null ? receivingSignal.SourceReceivingSignal.SettlementCycleInputName : string.Empty);
            }
        }

        /// <summary>
        /// Ручной ввод
        /// </summary>
        public bool ManualEnter
        {
            get
            {
                return SettlementCycleSignal.ManualEnter;
            }
            set
            {
                if (SettlementCycleSignal.ManualEnter == value) return;
                ExecuteCommand(new CzgCommand(Resources.CycleSignalItemViewModel_Changing_Manual_Entry, () =>
                {
                    SettlementCycleSignal.ManualEnter = value;
                }));
                NotifyPropertyChanged("ManualEnter");
            }
        }

        /// <summary>
        /// Тип телесигнала
        /// </summary>
        public TelealarmType TelealarmType
        {
            // Non-receiving signals always report none.
            get => (SettlementCycleSignal as ReceivingSettlementCycleSignal)?.SourceSignalType ?? TelealarmType.none;
            set
            {
                // The new type is written to the model directly, not through ExecuteCommand.
                // SignalName is refreshed as well because its text is built from this type.
                if (!(SettlementCycleSignal is ReceivingSettlementCycleSignal receivingSignal) || receivingSignal.SourceSignalType == value) return;
                receivingSignal.SourceSignalType = value;
                NotifyPropertyChanged("TelealarmType");
                NotifyPropertyChanged("SignalName");
            }
        }

        public ISettlementCycleSignalInput SignalSource
        {
            get => (SettlementCycleSignal as ReceivingSettlementCycleSignal)?.SourceReceivingSignal;
            set
            {
                // Compares with Equals, so an equal input is ignored. A change also refreshes
                // SignalName, whose text includes the input name.
                if (!(SettlementCycleSignal is ReceivingSettlementCycleSignal receivingSignal) || Equals(receivingSignal.SourceReceivingSignal, value)) return;
                receivingSignal.SourceReceivingSignal = value;
                NotifyPropertyChanged("SignalSource");
                NotifyPropertyChanged("SignalName");
            }
        }

        /// <summary>
        /// Pending type selection, held only in this view model; setting it never touches the
        /// model.
        /// </summary>
        TelealarmType _telealarmTypeTemp;

        public TelealarmType TelealarmTypeTemp
        {
            get => _telealarmTypeTemp;
            set
            {
                // A new pending type clears the pending source, and both properties are notified
                // so a bound source selector clears too.
                if (_telealarmTypeTemp == value) return;
                _telealarmTypeTemp = value;
                SignalSourceTemp = null;
                NotifyPropertyChanged("TelealarmTypeTemp");
                NotifyPropertyChanged("SignalSourceTemp");
            }
        }

        /// <summary>
        /// Plain auto-property: assigning it raises no notification, and only the TelealarmTypeTemp
        /// setter announces changes to it.
        /// </summary>
        public ISettlementCycleSignalInput SignalSourceTemp { get; set; }

        #endregion Свойства телесигналов

        #region Свойства измерений

        /// <summary>
        /// Единица измерения
        /// </summary>
        public string Unit
        {
            // Telemeasurement only: other signal kinds read an empty unit, and writes to it are
            // ignored.
            get => (SettlementCycleSignal as TelemeasurementReceiving)?.Unit ?? string.Empty;
            set
            {
                if (!(SettlementCycleSignal is TelemeasurementReceiving measurementsSignal) || measurementsSignal.Unit == value) return;
                ExecuteCommand(new CzgCommand(Resources.CycleSignalItemViewModel_Changing_units_of_measurement, () =>
                {
                    measurementsSignal.Unit = value;
                }));
            }
        }

        /// <summary>
        /// Первичная обработка измерения
        /// </summary>
        public ProcessingMethod ProcessingMethod
        {
            // Other signal kinds read Текущее, and writes to it are ignored.
            get => (SettlementCycleSignal as TelemeasurementReceiving)?.ProcessingMethod ?? ProcessingMethod.Текущее;
            set
            {
                if (!(SettlementCycleSignal is TelemeasurementReceiving measurementsSignal) || measurementsSignal.ProcessingMethod == value) return;
                ExecuteCommand(new CzgCommand(Resources.CycleSignalItemViewModel_Changing_primary_processing, () =>
                {
                    measurementsSignal.ProcessingMethod = value;
                }));
            }
        }

        /// <summary>
        /// Интервал времени первичной обработки
        /// </summary>
        public int TimeInterval
        {
            get => SettlementCycleSignal.TimeInterval;
            set
            {
                if (SettlementCycleSignal.TimeInterval == value) return;
                ExecuteCommand(new CzgCommand(Resources.CycleSignalItemViewModel_Changing_the_time_interval_of_primary_treatment, () =>
                {
                    SettlementCycleSignal.TimeInterval = value;
                }));
            }
        }

        #endregion Свойства измерений
        public BindingList<ComboBoxDataItem> ImosesSource
        {
            get
            {
                // The list is rebuilt on every read. List-changed events are switched off while it
                // is cleared and refilled, then ResetBindings raises one reset, so bound controls
                // refresh once rather than once per item.
                _imoses.RaiseListChangedEvents = false;
                _imoses.Clear();
                // Keeps entries that are either not CP signals or are settlement cycle signals,
                // and whose discrete signal type is NONE. An entry with a null DiscreteSignal
                // yields null, which is not NONE, so it is left out. Each kept entry shows its
                // Name and carries the item itself.
                CzgConfig.Matrix.ImosList.Where(x => x.IsCPSignal == false || x.IsSettlementCycleSignal == true).Where(x => x.DiscreteSignal?.SchemeSignalType == LogicSignalType.NONE)
                .Select(x => new ComboBoxDataItem(x.Name, x))
                .Each(x => _imoses.Add(x));
                _imoses.RaiseListChangedEvents = true;
                _imoses.ResetBindings();
                return _imoses;
            }
        }
    }
}
