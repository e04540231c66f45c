/*
 * Presents each calculated measuring setting of the current configuration as an editable row and
 * turns edits into configuration commands. Update rebuilds the row wrappers from CzgConfig, and
 * the exposed read-only collection is a live view over that list, so it follows each rebuild. Row
 * property setters validate the input, drop values equal to the stored one and call the owner's
 * Change methods, which check again and run a command built by the commands suite. Add, remove and
 * move actions run as lazily created commands that read the current selection, which the view
 * keeps in SelectedCalculatedMeasuringsSettings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melrevio.Common.Dialogs;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2;
using System.Globalization;
using Melrevio.Common;
using NLog;

namespace Melrevio.CZGForms.ViewModels
{
    class CalculatedMeasuringSettingsViewModel: ViewModelBase
    {
        private readonly Logger Log = LogManager.GetLogger("Melrevio.CZGGenerator");
        private readonly List<CalculatedMeasuringSettingItem> _calculatedMeasuringSettingItems;
        /// <summary>
        /// Selection pushed in by the view; read by the add, remove and move commands.
        /// </summary>
        private readonly List<CalculatedMeasuringSetting> m_SelectedCalculatedMeasuringsSettings = new List<CalculatedMeasuringSetting>();
        private readonly CalculatedMeasuringSettingsCommands _calculatedMeasuringsSettingsCommands;
        private ICalculatedMeasuringSettingsView _view;

        public ReadOnlyCollection<CalculatedMeasuringSettingsViewModel.CalculatedMeasuringSettingItem> CalculatedMeasuringSettingItems { get; private set; }

        public IList<CalculatedMeasuringSetting> SelectedCalculatedMeasuringsSettings
        {
            // Returns an array copy, so callers get a snapshot that later selection changes do not
            // alter.
            get { return m_SelectedCalculatedMeasuringsSettings.ToArray(); }
            set
            {
                m_SelectedCalculatedMeasuringsSettings.Clear();

                // A null assignment simply leaves the selection empty.
                if (value != null)
                    m_SelectedCalculatedMeasuringsSettings.AddRange(value);
            }
        }

        public CalculatedMeasuringSettingsViewModel(ICalculatedMeasuringSettingsView view)
        {
            _calculatedMeasuringSettingItems = new List<CalculatedMeasuringSettingsViewModel.CalculatedMeasuringSettingItem>();
            CalculatedMeasuringSettingItems = _calculatedMeasuringSettingItems.AsReadOnly();

            // Keeps the commands suite in a field so the Change methods and command delegates can
            // build commands from it after it is registered.
            RegisterCommandSuite(_calculatedMeasuringsSettingsCommands = new CalculatedMeasuringSettingsCommands());
            _view = view;
        }

        public override void Update()
        {
            base.Update();

            // Rows are rebuilt from scratch, so any text a row showed before is replaced by the
            // stored value; setters call this after rejecting input to revert the grid.
            _calculatedMeasuringSettingItems.Clear();

            if (CzgConfig != null)
                _calculatedMeasuringSettingItems.AddRange(CzgConfig.CalculatedMeasuringSettingList.Select(item => new CalculatedMeasuringSettingItem(this, item)));
        }

        /// <summary>
        /// Wraps one setting for a grid row. Getters read the setting directly; setters never write
        /// it but go through the owner so each change runs as a command.
        /// </summary>
        public class CalculatedMeasuringSettingItem
        {
            private readonly CalculatedMeasuringSettingsViewModel _ownerViewModel;

            public CalculatedMeasuringSetting CalculatedMeasuringSetting { get; private set; }

            public int Number
            {
                // Index is zero-based; the row shows a one-based number, so Index 0 shows as 1.
                get { return CalculatedMeasuringSetting.Index + 1; }
            }
           
            public string Name
            {
                get { return CalculatedMeasuringSetting.Name; }
                set
                {
                    // Rejects without a message: an empty name, an unchanged name, or a name
                    // already used, ignoring case, by any setting row or by any calculated
                    // measuring in CzgConfig. With a setting named Temp, entering TEMP on another
                    // row is ignored.
                    if (string.IsNullOrEmpty(value) || CalculatedMeasuringSetting.Name == value 
                        || _ownerViewModel.CalculatedMeasuringSettingItems.Any(cm => cm.Name.Equals(value, StringComparison.OrdinalIgnoreCase))
                        || _ownerViewModel.CzgConfig.CalculatedMeasuringList.Any(cm => cm.Name.Equals(value, StringComparison.OrdinalIgnoreCase))) return;
        
                    // The owner also rejects whitespace-only names and names with disallowed
                    // characters.
                    _ownerViewModel.ChangeCalculatedMeasuringSettingName(CalculatedMeasuringSetting, value);
                }
            }

            
            public string SettingValue
            {
                get { return CalculatedMeasuringSetting.Value.ToString(); }
                set
                {
                    // Index -1 addresses the main Value rather than an entry of Value_Param.
                    SetSettingValues(value, -1);
                    // Rebuilds the rows after every edit so the grid shows what was actually
                    // stored, whether it was accepted or rejected.
                    _ownerViewModel.Update();
                }
            }
            
            public string GetSettingValues(int index)
            {
                return CalculatedMeasuringSetting.Value_Param.GetValue(index).ToString();
            }

            /// <summary>
            /// Parses the text and keeps it only if it lies within MinValue..MaxValue inclusive.
            /// With limits 0 and 10, entering 12 shows the range error and rebuilds the rows. A
            /// negative index targets Value, a non-negative one the Value_Param entry at that
            /// index.
            /// </summary>
            public void SetSettingValues(string value, int index)
            {
                // Empty text is ignored with no error and no rebuild.
                if (string.IsNullOrEmpty(value))
                    return;
                double validValue;
                if (!DataParser.TryParseDouble(value, out validValue) || validValue < CalculatedMeasuringSetting.MinValue || validValue > CalculatedMeasuringSetting.MaxValue)
                {
                    Common.Common.ShowError(string.Format(Properties.Resources.ValueMustBeInRange, CalculatedMeasuringSetting.MinValue,
                        CalculatedMeasuringSetting.MaxValue));
                    _ownerViewModel.Update();
                }
                else
                {
                    // Values within double.Epsilon of the stored one count as unchanged and issue
                    // no command.
                    if ((index < 0 && Math.Abs(CalculatedMeasuringSetting.Value - validValue) < double.Epsilon) || 
                        (index >= 0) && Math.Abs(CalculatedMeasuringSetting.Value_Param.GetValue(index) - validValue) < double.Epsilon)
                        return;

                    _ownerViewModel.ChangeCalculatedMeasuringSettingValue(CalculatedMeasuringSetting, validValue, index);
                }
            }

            public string MeasuringUnitName
            {
                get
                {
                    if (CalculatedMeasuringSetting != null && CalculatedMeasuringSetting.MeasuringUnit != null)
                        return CalculatedMeasuringSetting.MeasuringUnit.Name;
                    // Rows with no unit show an empty unit name rather than failing.
                    return "";
                }
            }

            public LZGUnit MeasuringUnit
            {
                get { return CalculatedMeasuringSetting.MeasuringUnit; }
                set
                {
                    if (CalculatedMeasuringSetting.MeasuringUnit == value) return;

                    _ownerViewModel.ChangeCalculatedMeasuringSettingUnit(CalculatedMeasuringSetting, value);
                }
            }

            
            public string MinSettingValue
            {
                // Formatted with the invariant culture so the decimal separator does not depend on
                // the user's locale.
                get { return CalculatedMeasuringSetting.MinValue.ToString(CultureInfo.InvariantCulture); }

                set
                {
                    if (string.IsNullOrEmpty(value)) return;

                    double validValue;
                    // Smallest of all Value_Param entries; Value_Param must hold at least one
                    // value, since Enumerable.Min throws on an empty list.
                    var minSettingValue =
                        Enumerable.Range(0, CalculatedMeasuringSetting.Value_Param.ValuesCount)
                            .Select(x => CalculatedMeasuringSetting.Value_Param.GetValue(x))
                            .ToList()
                            .Min();
                    // Rejected when the text does not parse, when MaxValue is non-zero and is
                    // exceeded, or when that smallest entry is non-zero and is exceeded. With
                    // entries 3, 5, 7 and MaxValue 10, entering 4 fails because 4 > 3, and the
                    // message shows Math.Min(3, 10) = 3.
                    if ((!DataParser.TryParseDouble(value, out validValue) || Math.Abs(CalculatedMeasuringSetting.MaxValue) > double.Epsilon && validValue > CalculatedMeasuringSetting.MaxValue) 
                                                                           || Math.Abs(minSettingValue) > double.Epsilon && validValue > minSettingValue)
                    {
                        Common.Common.ShowError(string.Format(Properties.Resources.ValueMustBeLessOrEqual,
                            Math.Min(minSettingValue, CalculatedMeasuringSetting.MaxValue)));
                        _ownerViewModel.Update();
                    }
                    else
                    {
                        // When the smallest entry is zero and the new minimum exceeds Value, Value
                        // is raised to the new minimum first. With all entries 0, MaxValue 0 and
                        // Value 0, entering 5 sets MaxValue to 5, then Value to 5, then MinValue
                        // to 5.
                        if (Math.Abs(minSettingValue) < double.Epsilon && validValue > minSettingValue
                            && validValue > CalculatedMeasuringSetting.Value)
                        {
                            // MaxValue is raised before Value is set, because SettingValue rejects
                            // values above MaxValue; MinValue is changed last so the old, lower
                            // minimum still admits the new Value.
                            if (validValue > CalculatedMeasuringSetting.MaxValue)
                                MaxSettingValue = validValue.ToString();
                            SettingValue = validValue.ToString();
                        }

                        if (Math.Abs(CalculatedMeasuringSetting.MinValue - validValue) < double.Epsilon)
                            return;

                        _ownerViewModel.ChangeCalculatedMeasuringSettingMinValue(CalculatedMeasuringSetting, validValue);
                    }
                }
            }

            public string MaxSettingValue
            {
                get { return CalculatedMeasuringSetting.MaxValue.ToString(CultureInfo.InvariantCulture); }

                set
                {
                    if (string.IsNullOrEmpty(value)) return;

                    double validValue;
                    // Largest of all Value_Param entries; as with the minimum, Value_Param must
                    // not be empty.
                    var maxSettingValue =
                        Enumerable.Range(0, CalculatedMeasuringSetting.Value_Param.ValuesCount)
                            .Select(x => CalculatedMeasuringSetting.Value_Param.GetValue(x))
                            .ToList()
                            .Max();
                    // The maximum must be at least MinValue and at least every Value_Param entry.
                    // With MinValue 0 and entries 3, 5, 7, entering 6 fails and the message shows
                    // Math.Max(0, 7) = 7.
                    if (!DataParser.TryParseDouble(value, out validValue) || validValue < CalculatedMeasuringSetting.MinValue || validValue < maxSettingValue)
                    {
                        Common.Common.ShowError(string.Format(Properties.Resources.ValueMustBeGreatOrEqual,
                                Math.Max(CalculatedMeasuringSetting.MinValue, maxSettingValue)));
                        _ownerViewModel.Update();
                    }
                    else
                    {
                        if (Math.Abs(CalculatedMeasuringSetting.MaxValue - validValue) < double.Epsilon) return;

                        _ownerViewModel.ChangeCalculatedMeasuringSettingMaxValue(CalculatedMeasuringSetting, validValue);
                    }
                }
            }

            public string DescriptionRu
            {
                get { return CalculatedMeasuringSetting.Description.Ru; }
                set
                {
                    if (CalculatedMeasuringSetting.Description.Ru == value) return;

                    _ownerViewModel.ChangeCalculatedMeasuringSettingDescriptionRu(CalculatedMeasuringSetting, value);
                }
            }
            /// <summary>
            /// Fixed caption for the row's unit selection button.
            /// </summary>
            public string BtnUnitLabel { get { return "[ ]"; } }

            public string DescriptionEn
            {
                get { return CalculatedMeasuringSetting.Description.En; }
                set
                {
                    if (CalculatedMeasuringSetting.Description.En == value) return;

                    _ownerViewModel.ChangeCalculatedMeasuringSettingDescriptionEn(CalculatedMeasuringSetting, value);
                }
            }

            public bool EditableInLapnu
            {
                get { return CalculatedMeasuringSetting.EditableInLapnu; }
                set
                {
                    if (CalculatedMeasuringSetting.EditableInLapnu == value) return;

                    _ownerViewModel.ChangeCalculatedMeasuringSettingEditableInLapnu(CalculatedMeasuringSetting, value);
                }
            }

            /// <summary>
            /// Both arguments are required; a null for either throws before the row is built.
            /// </summary>
            public CalculatedMeasuringSettingItem(CalculatedMeasuringSettingsViewModel ownerViewModel, CalculatedMeasuringSetting calculatedMeasuringSetting)
            {
                if (ownerViewModel == null) throw new ArgumentNullException("ownerViewModel");
                if (calculatedMeasuringSetting == null) throw new ArgumentNullException("calculatedMeasuring");

                _ownerViewModel = ownerViewModel;

                CalculatedMeasuringSetting = calculatedMeasuringSetting;
            }
        }
       

        #region commands

        private IViewModelCommand m_AddCalculatedMeasuringSettingCommand;
        public IViewModelCommand AddCalculatedMeasuringSettingCommand
        {
            get
            {
                // Created on first access and cached, so the view always binds to the same command
                // instance.
                return m_AddCalculatedMeasuringSettingCommand
                             ?? (m_AddCalculatedMeasuringSettingCommand = new ViewModelDelegateCommand
                             {
                                 ExecuteDelegate = AddCalculatedMeasuringSetting
                             });
            }
        }

        /// <summary>
        /// Asks how many settings to add, limited by the free capacity, and inserts them after the
        /// selection.
        /// </summary>
        private void AddCalculatedMeasuringSetting()
        {
            // FreeMaxCountCalcMeasuring has already shown the error when no room is left.
            int freeCount = FreeMaxCountCalcMeasuring();
            if (freeCount < 1)
                return;

            using (var valForm = new ValueEditorForm(string.Format(CultureInfo.CurrentCulture, Properties.Resources.CzgConfig_ProtectsView_Добавление_элементов, freeCount), Properties.Resources.CalculatedMeasuringSettingList_Count, null, null))
            {
                valForm.Type = ValueEditorForm.ValueType.AnyValue;
                if (valForm.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

                // The dialog accepts any value, so a non-numeric entry is reported as out of
                // range.
                int valFormValue;
                // Accepts only whole numbers from 1 to freeCount. With 2 free places, entering 3
                // shows the error and adds nothing.
                if (!int.TryParse(Convert.ToString(valForm.Value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out valFormValue)
                    || valFormValue > freeCount || valFormValue < 1)
                {
                    Common.Common.ShowError(Properties.Resources.AddCountProtect_Value, freeCount);
                    return;
                }

                // New settings go after the selected setting with the highest Index, or at index
                // -1 when nothing is selected.
                int selectedIndex = SelectedCalculatedMeasuringsSettings.Any() ? SelectedCalculatedMeasuringsSettings.Max(x => x.Index) : -1;
                try
                {
                    ExecuteCommand(_calculatedMeasuringsSettingsCommands.CalculatedMeasuringSettingAdd_CreateCommand(
                        selectedIndex, valFormValue));
                }
                catch (System.Exception)
                {
                    // A failing add is logged at Info level and not rethrown, so the dialog closes
                    // normally.
                    Log.Info(CultureInfo.CurrentCulture, Common.Properties.Resources.OperationWithError, Properties.Resources.CalculatedMeasuringsCommands_AddSettingCalculatedValue);
                }
            }
        }

        /// <summary>
        /// Returns how many more settings may be added, or -1 after showing an error when the limit
        /// is reached.
        /// </summary>
        private int FreeMaxCountCalcMeasuring()
        {
            // The limit comes from the LZG configuration's CalcMeasure_MaxCount entry, read from
            // its DefaultValue.
            var limit = CzgConfig.LZGConfig.LimitsList["CalcMeasure_MaxCount"] as LzgLimitEnum;
            int maxValueFromLzg;
            // Falls back to 512 when the entry is missing, is not an LzgLimitEnum, or does not
            // parse as an integer.
            var maxCount =  (limit != null && Int32.TryParse(limit.DefaultValue, out maxValueFromLzg)) ? maxValueFromLzg : 512;

            // With a limit of 512 and 510 existing settings, 2 places are free; with 512 or more,
            // the result is below 1.
            var freeCount = maxCount - CzgConfig.CalculatedMeasuringSettingList.Count;

            if (freeCount < 1)
            {
                Common.Common.ShowError(string.Format(Common.Properties.Resources.CalculatedMeasuringsViewModel_AddMeasuringSetting_MaxCount, maxCount));
                return -1;
            }

            return freeCount;
        }

        private IViewModelCommand m_RemoveSelectedCalculatedMeasuringSettingsCommand;
        public IViewModelCommand RemoveSelectedCalculatedMeasuringSettingsCommand
        {
            get
            {
                return m_RemoveSelectedCalculatedMeasuringSettingsCommand
                       ?? (m_RemoveSelectedCalculatedMeasuringSettingsCommand = new ViewModelDelegateCommand
                       {
                           EnabledDelegate = () => SelectedCalculatedMeasuringsSettings.Any(),
                           ExecuteDelegate = () => ExecuteCommand(_calculatedMeasuringsSettingsCommands.RemoveCalculatedMeasuringSetting_CreateCommand(SelectedCalculatedMeasuringsSettings))
                       });
            }
        }

        private IViewModelCommand m_MoveSelectedMeasuringSettinsUp;
        public IViewModelCommand MoveSelectedMeasuringSettingsUp
        {
            get
            {
                return m_MoveSelectedMeasuringSettinsUp
                       ?? (m_MoveSelectedMeasuringSettinsUp = new ViewModelDelegateCommand
                       {
                           EnabledDelegate = () => SelectedCalculatedMeasuringsSettings.Any(),
                           ExecuteDelegate = () => ExecuteCommand(_calculatedMeasuringsSettingsCommands.MoveCalculatedMeasuringSettingsUp_CreateCommand(SelectedCalculatedMeasuringsSettings))
                       });
            }
        }

        private IViewModelCommand m_MoveSelectedMeasuringSettingsDown;
        public IViewModelCommand MoveSelectedMeasuringSettingsDown
        {
            get
            {
                return m_MoveSelectedMeasuringSettingsDown
                       ?? (m_MoveSelectedMeasuringSettingsDown = new ViewModelDelegateCommand
                       {
                           EnabledDelegate = () => SelectedCalculatedMeasuringsSettings.Any(),
                           ExecuteDelegate = () => ExecuteCommand(_calculatedMeasuringsSettingsCommands.MoveCalculatedMeasuringSettingsDown_CreateCommand(SelectedCalculatedMeasuringsSettings))
                       });
            }
        }

        /// <summary>
        /// Final check before a rename: skips unchanged or whitespace-only names, then runs the
        /// rename command only if every character is allowed.
        /// </summary>
        public void ChangeCalculatedMeasuringSettingName(CalculatedMeasuringSetting CMS, string value)
        {
            if (CMS == null) throw new ArgumentNullException("calculatedMeasuringSetting");
            // value.Trim() requires a non-null value; the row setter already screens out null and
            // empty names.
            if (string.CompareOrdinal(CMS.Name, value) == 0 || string.IsNullOrEmpty(value.Trim())) return;

            int incorrectIndex;
            if (!Common.Common.CalcMeasCharsIsEnabled(value, out incorrectIndex))
            {
                // The offending character's position is reported one-based, so a bad first
                // character shows as 1.
                Common.Common.ShowError(string.Format(Properties.Resources.CalculatedMeasuringsView_4_5_0_3_IncorrectSimbolInName, incorrectIndex + 1));
            }
            else
                ExecuteCommand(_calculatedMeasuringsSettingsCommands.ChangeCalculatedMeasuringSettingName_CreateCommand(CMS, value));
        }

        /// <summary>
        /// Runs the value change command for Value (valueIndex -1) or for one Value_Param entry,
        /// then asks the view to refresh.
        /// </summary>
        public void ChangeCalculatedMeasuringSettingValue(CalculatedMeasuringSetting CMS, double value, int valueIndex = -1)
        {
            if (CMS == null) throw new ArgumentNullException("calculatedMeasuringSetting");
            // Passes when an entry index is given or Value actually changes, and the index does
            // not exceed Features.MaxGroupsCount - 1.
            if (((valueIndex >= 0) || !(Math.Abs(CMS.Value - value) < double.Epsilon)) &&
                (valueIndex <= Features.MaxGroupsCount - 1))
            {
                // A second equality check against the Value_Param entry at valueIndex; a match
                // issues no command.
                if ((Math.Abs(CMS.Value_Param.GetValue(valueIndex) - value) < double.Epsilon))
                    return;
                ExecuteCommand(_calculatedMeasuringsSettingsCommands.ChangeCalculatedMeasuringSettingValue_CreateCommand(CMS, value, valueIndex));
                _view.RequestUpdateView();
            }
        }

        public void ChangeCalculatedMeasuringSettingMinValue(CalculatedMeasuringSetting CMS, double value)
        {
            if (CMS == null) throw new ArgumentNullException("calculatedMeasuringSetting");
            // Equality within double.Epsilon issues no command; the Max, unit, description and
            // flag changes below use the same guard.
            if (Math.Abs(CMS.MinValue - value) < double.Epsilon) return;

            ExecuteCommand(_calculatedMeasuringsSettingsCommands.ChangeCalculatedMeasuringSettingMinValue_CreateCommand(CMS, value));
        }

        public void ChangeCalculatedMeasuringSettingMaxValue(CalculatedMeasuringSetting CMS, double value)
        {
            if (CMS == null) throw new ArgumentNullException("calculatedMeasuringSetting");
            if (Math.Abs(CMS.MaxValue - value) < double.Epsilon) return;

            ExecuteCommand(_calculatedMeasuringsSettingsCommands.ChangeCalculatedMeasuringSettingMaxValue_CreateCommand(CMS, value));
        }

        public void ChangeCalculatedMeasuringSettingUnit(CalculatedMeasuringSetting CMS, LZGUnit value)
        {
            if (CMS == null) throw new ArgumentNullException("calculatedMeasuringSetting");
            if (CMS.MeasuringUnit == value) return;
       
            ExecuteCommand(_calculatedMeasuringsSettingsCommands.ChangeCalculatedMeasuringSettingUnit_CreateCommand(CMS, value));
        }

        public void ChangeCalculatedMeasuringSettingDescriptionRu(CalculatedMeasuringSetting CMS, string value)
        {
            if (CMS == null) throw new ArgumentNullException("calculatedMeasuringSetting");
            if (string.CompareOrdinal(CMS.Description.Ru, value) == 0) return;

            ExecuteCommand(_calculatedMeasuringsSettingsCommands.ChangeCalculatedMeasuringSettingDescriptionRu_CreateCommand(CMS, value));
        }

        public void ChangeCalculatedMeasuringSettingDescriptionEn(CalculatedMeasuringSetting CMS, string value)
        {
            if (CMS == null) throw new ArgumentNullException("calculatedMeasuringSetting");
            if (string.CompareOrdinal(CMS.Description.En, value) == 0) return;

            ExecuteCommand(_calculatedMeasuringsSettingsCommands.ChangeCalculatedMeasuringSettingDescriptionEn_CreateCommand(CMS, value));
        }

        public void ChangeCalculatedMeasuringSettingEditableInLapnu(CalculatedMeasuringSetting CMS, bool value)
        {
            if (CMS == null) throw new ArgumentNullException("calculatedMeasuringSetting");
            if (CMS.EditableInLapnu == value) return;

            ExecuteCommand(_calculatedMeasuringsSettingsCommands.ChangeCalculatedMeasuringSettingEditInLapnu_CreateCommand(CMS, value));
        }

        #endregion
    }
}
