/*
 * Rebuilds the logic element editor's grid from the config and routes each cell edit into the
 * model. OnUpdatingView merges the editor's own logic elements with those owned by functional
 * blocks. It shows only the tab pages that have matching elements and sets column visibility and
 * read-only state from the selected tab, the config version and the generator licence. It then
 * rebinds the grid to view models for the selected tab and locks rows that may not be edited. Each
 * Change… method skips a change that leaves the value as it is, then runs its assignment inside
 * ExecuteCommand with a resource caption. For per-group parameters, the shared form writes the
 * scalar and resets ValuesCount to 1, while the individual form writes only the given group index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG2;
using Syrotec.AltFXtension;
using Version = Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGForms
{
    public partial class LogicElementsEditor2 : CzgDocumentView2
    {

        /// <summary>
        /// Refreshes the whole view. It returns before the base update when there is no config,
        /// because every version and client check below reads CZGConfig.
        /// </summary>
        protected override void OnUpdatingView()
        {
            if (CZGConfig == null) return;
            base.OnUpdatingView();

            //Количество настроек programLining стало динамичным и зависящим от событий
            if (!_isUserElementSettingsEditing)
            {
                // Outside user settings editing, the element list is rebuilt from LogicElements
                // plus every element owned by each functional block. During editing, the cached
                // list is reused so the bound rows are not replaced under the user.
                var dynamicElements = LogicElements.ToList();
                //====Добавление логических элементов ПЛ, привязанных к функциональным блокам
                var fbDynamicElements = FunctionalBlocks.SelectMany(fb => fb.LogicElements.Select(le => le.LogicElement))
                                                        .ToList();
                // Block-owned elements are pointed at the current config before they join the
                // list. The editor's own elements are added without this step.
                fbDynamicElements.ForEach(fb => fb.CzgConfig2 = CZGConfig);
                dynamicElements.AddRange(fbDynamicElements);
                //====
                _dynamicElements = dynamicElements;
            }
            else
            {
                // In editing mode the cached list is copied, each element gets the current config,
                // and the copy replaces the field.
                var dynamicElements = _dynamicElements.ToList();
                dynamicElements.ForEach(fb => fb.CzgConfig2 = CZGConfig);
                _dynamicElements = dynamicElements;
            }


            // The DrawItem handler is detached while tab pages are inserted and removed, and it is
            // attached again once the page set is final.
            tabCntrlLogicElementType.DrawItem -= tabCntrlLogicElementType_DrawItem;
            foreach (var tab in _tabPages)
            {
                // Local copy for the lambda below, so the closure captures this iteration's tab
                // rather than a shared loop variable.
                var tab1 = tab;
                // A tab is shown only when at least one element passes LogicElementAllowedForTab
                // for it and TabVisible allows it. Otherwise the tab is removed if present.
                if (_dynamicElements.Any(logicElement => LogicElementAllowedForTab(logicElement, tab1)) && TabVisible(tab1))
                {
                    if (!tabCntrlLogicElementType.TabPages.Contains(tab))
                    {
                        // The insert position is the tab's index in _tabPages, clamped to the
                        // current page count, so the order follows _tabPages. Example: a tab at
                        // index 5 while 3 pages are present goes to position 3.
                        tabCntrlLogicElementType.TabPages.Insert(Math.Min(tabCntrlLogicElementType.TabPages.Count, _tabPages.IndexOf(tab)), tab);
                    }
                }
                else
                {
                    if (tabCntrlLogicElementType.TabPages.Contains(tab))
                    {
                        tabCntrlLogicElementType.TabPages.Remove(tab);
                    }
                }
            }
            // The selected tab is read only after pages were added or removed, because removing
            // the selected page changes the selection.
            var selectedTab = tabCntrlLogicElementType.SelectedTab;
            tabCntrlLogicElementType.DrawItem += tabCntrlLogicElementType_DrawItem;

            clmnProtect.Visible = CZGConfig.CzgVersion >= Version.CZGVersion.Version_4_1_1_0;

            // The DT type column, its setting value columns and the move-to-protect action are
            // shown and enabled only on the DT tab.
            clmnDTLogicElementType.Visible = actMoveDtToProtect.Visible = clmnDtSettingValue.Visible = clmnDtSettingValue_Group.Visible =
            actMoveDtToProtect.Enabled = selectedTab == tbPgDT;
            clmnProgramLiningSettingValue.Visible = clmnProgramLiningSettingValue_Group.Visible = selectedTab == tbPgProgramLining;

            clmnEnableInLAPNU.Visible = selectedTab == tbPgProgramLining
                                        && IsInGenerator && CZGConfig.CzgVersion >= Version.CZGVersion.Version_4_5_0_4
                                        && CZGConfig.Client.IsLAPNU;
            clmnCounterSettingValue.Visible = clmnCounterSettingValue_Group.Visible = selectedTab == tbPgCounters;

            clmnMonostableConstantSettingValue.Visible = clmnMonostableConstantSettingValue_Group.Visible =
                selectedTab == tbPgMonostableConstants || selectedTab == tbPgMonostableConstantInterruptedList;

            // Schema 89902
            clmnMonostableConstantSettingValue.ReadOnly = clmnMonostableConstantSettingValue_Group.ReadOnly = IsFreeGeneratorVersion &&
                                                          selectedTab == tbPgMonostableConstants;

            // The period and pulse width columns, shared and per-group, are tied to the pulse
            // generator tab.
            clmnPulseGeneratorPeriod.Visible = clmnPulseGeneratorPeriod_Group.Visible = clmnPulseGeneratorPulseWidth.Visible =
                clmnPulseGeneratorPulseWidth_Group.Visible = selectedTab == tabPgPulseGenerators;

            clmnChRomDeadLevels.Visible = clmnChRomDeadLevels_Group.Visible = clmnChRomDeadCount.Visible =
                clmnChRomDeadCount_Group.Visible = clmnChRomNStart.Visible = clmnChRomNStart_Group.Visible =
                clmnChRomNMin.Visible = clmnChRomNMin_Group.Visible = clmnChRomNMax.Visible = clmnChRomNMax_Group.Visible =
                    selectedTab == tabChroms;

            clmnMinimum.Visible = clmnMaximum.Visible =
                CZGConfig.CzgVersion >= Version.CZGVersion.Version_4_5_0_3 &&
                ((selectedTab == tbPgDT || selectedTab == tbPgCounters || selectedTab == tbPgMonostableConstants || selectedTab == tbPgMonostableConstantInterruptedList)
                 || selectedTab == tbPgAnalogConstants);

            _isSettingsChange = CZGConfig.SettingSuiteList.Count > 1 && CZGConfig.CzgVersion >= Version.CZGVersion.Version_4_5_0_7 &&
                                selectedTab.NotIn(tabPgPulseGenerators, tabChroms);

            // In ARM, free or pro generator modes the min/max columns become read-only with the
            // read-only colour. Nothing in this method sets them back to editable.
            if (IsInArmOrArmLAPNU || IsFreeGeneratorVersion || IsProGeneratorVersion)
            {
                clmnMinimum.ReadOnly = clmnMaximum.ReadOnly = true;
                clmnMinimum.DefaultCellStyle.BackColor = clmnMaximum.DefaultCellStyle.BackColor = Features.ReadOnlyCellBackColor;
            }

            // Counters and analog constants use one pair of header resources, and every other tab
            // uses the other pair.
            clmnMinimum.HeaderText = new[] { tbPgCounters, tbPgAnalogConstants }.Contains(selectedTab)
                                         ? Resources.LogicElementsEditor2_OnUpdatingView_Минимум
                                         : Resources.LogicElementsEditor2_OnUpdatingView_Минимум__с;
            clmnMaximum.HeaderText = new[] { tbPgCounters, tbPgAnalogConstants }.Contains(selectedTab)
                                         ? Resources.LogicElementsEditor2_OnUpdatingView_Максимум
                                         : Resources.LogicElementsEditor2_OnUpdatingView_Максимум__с;

            // The current cell address is saved before the DataSource is replaced, so the position
            // can be restored after rebinding.
            var currentCell = dtGrdVwLogicElements.CurrentCellAddress;

            // One view model is built per element allowed on the selected tab. The grid rows
            // follow this list's order, which the row loop below relies on.
            var logicElementOfTypeSource =
                _dynamicElements.Where(LogicElementAllowedForCurrentTab)
                                .Select(le => new LogicElementViewModel(this, le))
                                .ToList();
            bindingSrcLogicElements.DataSource = logicElementOfTypeSource;

            isUpdating = false;

            // The saved cell is restored only if it still lies inside the new grid. Example: cell
            // (2, 10) is dropped when only 8 rows remain.
            if (currentCell.X >= 0 && currentCell.Y >= 0 && currentCell.X < dtGrdVwLogicElements.ColumnCount &&
                currentCell.Y < dtGrdVwLogicElements.RowCount)
            {
                dtGrdVwLogicElements.CurrentCell = dtGrdVwLogicElements[currentCell.X, currentCell.Y];
            }

            // && binds tighter than ||, so this runs for ARM, for free generator, or for pro
            // generator only when hard logic editing is off.
            if (IsInArmOrArmLAPNU || IsFreeGeneratorVersion || IsProGeneratorVersion && !CZGConfig.Project.EditHardLogic)
            {
                // rowIndex advances in step with logicElementOfTypeSource, so row N in the grid is
                // element N of the bound list.
                var rowIndex = 0;
                foreach (var le in logicElementOfTypeSource)
                {
                    if ( // Schema 52310 - Command #551705 Доступные для редактирования лин в АРМ не отображаются зелеными
                        (IsInArmOrArmLAPNU && !le.SettingChangeable) ||
                        (IsFreeGeneratorVersion && !le.SettingChangeable && !le.LogicElement.IsFlex) ||
                        (IsArmLapnu && tabCntrlLogicElementType.SelectedTab == tbPgProgramLining && !le.EnableInLAPNU &&
                         CZGConfig.CzgVersion >= Version.CZGVersion.Version_4_5_0_4))
                    //чтобы совпадала нумерация строк
                    {
                        var dataGridViewRow = dtGrdVwLogicElements.Rows[rowIndex];
                            // с добавлением строки таблицы начинает нумероваться не с нулевой записи
                        dataGridViewRow.ReadOnly = true; // блокируем строку 
                        dataGridViewRow.DefaultCellStyle.BackColor = Features.ReadOnlyCellBackColor;
                        // Так как для всей строки блокируется Cell, то ячейки описаний надо разблокировать
                        dtGrdVwLogicElements[LE_Desc_Ru.Index, rowIndex].ReadOnly = false;
                        // The English description cell is unlocked the same way as the Russian
                        // one.
                        dtGrdVwLogicElements[LE_Desc_En.Index, rowIndex].ReadOnly = false;

                        dtGrdVwLogicElements[LE_Desc_Ru.Index, rowIndex].Style.BackColor =
                                dtGrdVwLogicElements[LE_Desc_En.Index, rowIndex].Style.BackColor = Features.ReadWriteCellBackColor;
                    }

                    //Enabling of name cells
                    var curCell = dtGrdVwLogicElements[clmnName.Index, rowIndex];
                    // rowIndex is incremented before the possible continue, so skipping the name
                    // handling cannot shift later rows.
                    rowIndex++;
                    // In free or none generator modes the name cell keeps whatever state the row
                    // lock gave it.
                    if (IsFreeGeneratorVersion || IsNoneGeneratorVersion)
                        continue;
                    else
                    {
                        // cellReadOnly is true when the name may be edited, that is for General
                        // elements or pro generator with hard logic editing. The cell's ReadOnly
                        // receives its negation, and the colour follows it.
                        bool cellReadOnly = le.Belonging == Belonging.General || (IsProGeneratorVersion && CZGConfig.Project.EditHardLogic);
                        curCell.ReadOnly = !cellReadOnly;
                        curCell.Style.BackColor = !cellReadOnly ? Features.ReadOnlyCellBackColor : Features.ReadWriteCellBackColor;
                    }
                }
            }

            // The context menu follows the enabled state of the command toolbar.
            contextMenuStrip1.Enabled = tsCommand.Enabled;
            clmnBelonging.Visible = !(this is LogicElementsEditorCP) &&
                                        !(IsFreeRPAIntGeneratorVersion) &&
                                        !(IsFreeBCIntGeneratorVersion) &&
                                        !(IsFreeBCGeneratorVersion) &&
                                        CZGConfig.CzgVersion >= Version.CZGVersion.Version_4_4_0_0 && !IsArmLapnu && CZGConfig.UseFlexLogic;

            clmnSettingVisible.Visible = CZGConfig.Is4511Not5000 &&
                                         License == Common.CzgGeneratorLicense.Pro &&
                                         CZGConfig.Client.FuncCode.In((int)Features.CzgProKEUFuncCode2.NAP_UIN, (int)Features.CzgProKEUFuncCode2.MAI);

            //setting in tab
            tbPgAnalogConstants.Visible = CZGConfig.Is4511Not5000;

            clmnAnalogConst.Visible = clmnAnalogConst_Group.Visible = selectedTab == tbPgAnalogConstants;
            // Group columns are updated last, after every base column's visibility has been
            // settled above.
            UpdateSettingGroupsColumns();
        }

        /// <summary>
        /// The setting application shows only the program lining tab, and all other hosts show
        /// every tab.
        /// </summary>
        private bool TabVisible(TabPage tabPage)
        {
            if (HostApplicationType == Common.HostApplicationType.CzgSettingApplication && tabPage != tbPgProgramLining)
                return false;

            return true;
        }
        /// <summary>Селектится ли для данного текущего окна элемент логики</summary>
        private bool LogicElementAllowedForCurrentTab(CzgLogicElement2 logicElement)
        {
            return LogicElementAllowedForTab(logicElement, tabCntrlLogicElementType.SelectedTab);
        }

        /// <summary>Селектится ли для данного окна элемент логики</summary>
        private bool LogicElementAllowedForTab(CzgLogicElement2 logicElement, TabPage tabPage)
        {
            // An element matches a tab by its runtime type, and monostables are further split by
            // interrupted or not-interrupted type. It must also be SettingVisible, or the
            // generator is the all-version one. A flex element needs IsUseInFlexLogic, and program
            // lining in the setting application also needs EnableInLAPNU.
            var mono = logicElement as MonostableConstant;
            return (logicElement.SettingVisible || IsAllGeneratorVersion) && ((logicElement is Delay && tabPage == tbPgDT)
                    || (logicElement is Counter && tabPage == tbPgCounters)
                    || (logicElement is ProgramLining && tabPage == tbPgProgramLining && (HostApplicationType != Common.HostApplicationType.CzgSettingApplication || logicElement.EnableInLAPNU))
                    || (mono != null && ((mono.MonostableConstantType == MonostableConstantType.NotInterrupted && tabPage == tbPgMonostableConstants) || (mono.MonostableConstantType == MonostableConstantType.Interrupted && tabPage == tbPgMonostableConstantInterruptedList)))
                    || (logicElement is PulseGenerator && tabPage == tabPgPulseGenerators)
                    || (logicElement is ChRom && tabPage == tabChroms)
                    || (logicElement is AnalogConstant && tabPage == tbPgAnalogConstants)
                ) && (!(logicElement.IsFlex) || logicElement.IsUseInFlexLogic);
        }

        /// <summary>
        /// Throws on a null collection and does nothing when it is empty or no rows match. It moves
        /// the current cell to the first matching row before the selection loop, so the selection
        /// left by the loop is the final one.
        /// </summary>
        private void SelectLogicElementRows(ICollection<CzgLogicElement2> logicElements)
        {
            if (logicElements == null) throw new ArgumentNullException("logicElements");
            if (!logicElements.Any()) return;

            // Each row's bound item is cast to LogicElementViewModel, and the row matches when its
            // element is in the given collection. Ordering by index makes rows[0] the topmost
            // match.
            var rows = dtGrdVwLogicElements.Rows.Cast<DataGridViewRow>()
                                           .Where(row => logicElements.Contains(((LogicElementViewModel)row.DataBoundItem).LogicElement))
                                           .OrderBy(row => row.Index).ToList();

            if (rows.Count == 0) return;
            if (dtGrdVwLogicElements.CurrentCellAddress.Y != rows[0].Index)
            {
                // The current column is kept, and column 0 is used when there is no current cell.
                var columnIndex = dtGrdVwLogicElements.CurrentCellAddress.X;
                if (columnIndex < 0) columnIndex = 0;
                var rowIndex = rows[0].Index;
                var cell = dtGrdVwLogicElements[columnIndex, rowIndex];
                dtGrdVwLogicElements.CurrentCell = cell;
            }

            foreach (DataGridViewRow row in dtGrdVwLogicElements.Rows)
            {
                row.Selected = rows.Contains(row);
            }
        }
        public override bool IsCzgCommandsTemplateRealized
        {
            get { return true; }
        }

        private void RemoveLogicElements(IEnumerable<CzgLogicElement2> removingElements)
        {
            // The list is built once when the action runs, and its Contains becomes the RemoveAll
            // predicate, so every listed element is removed in one command.
            ExecuteCommand
                (Resources.LogicElementsEditor2_RemoveLogicElements_Удаление_логических_элементов).Action
                (() => LogicElements.RemoveAll(removingElements.ToList().Contains));
        }

        /// <summary>
        /// With a single stored value the scalar SettingValue is written and ValuesCount is pinned
        /// to 1. With several values only the value at groupInd changes.
        /// </summary>
        private void ChangeLogicElementSettingValue(CzgLogicElement2 logicElement, double newValue, int groupInd = 0)
        {
            ExecuteCommand
                (Resources.LogicElementsEditor2_ChangeLogicElementSettingValue,
                 () =>
                 {
                     if (logicElement.SettingValue_Param.ValuesCount == 1)
                     {
                         logicElement.SettingValue = newValue;
                         logicElement.SettingValue_Param.ValuesCount = 1;
                     }
                     else
                         logicElement.SettingValue_Param.SetValue(groupInd, newValue);
                 });
        }

        /// <summary>
        /// Unlike ChangeLogicElementSettingValue, this always writes at groupInd, whatever
        /// ValuesCount is.
        /// </summary>
        private void SettingValueChangeLogicElement(CzgLogicElement2 logicElement, double newValue, int groupInd = 0)
        {
            ExecuteCommand(Resources.LogicElementsEditor2_ChangeLogicElementSettingValue,
                () =>
                {
                    logicElement.SettingValue_Param.SetValue(groupInd, newValue);
                });
        }

        private void ChangeDTLogicElementType(Delay logicElement, DelayType dtLogicElementType)
        {
            ExecuteCommand
                (Resources.LogicElementsEditor2_ChangeDTLogicElementType_Изменение_типа_логического_элемента,
                 () => { logicElement.DelayType = dtLogicElementType; });
        }

        /// <summary>
        /// An ordinal comparison skips the command when the name is unchanged byte for byte.
        /// </summary>
        private void ChangeLogicElementFSName(CzgLogicElement2 logicElement, string value)
        {
            if (logicElement == null) throw new ArgumentNullException("logicElement");
            if (String.CompareOrdinal(logicElement.Name, value) == 0) return;
            ExecuteCommand
                (Resources.LogicElementsEditor2_ChangeLogicElementSettingValue_Изменение_имени_логического_элемента).
                Action
                (() => { logicElement.Name = value; });
        }

        /// <summary>
        /// The no-op check runs against the shared value or the group value, depending on
        /// IsIndividual. The comparison happens before rounding, so a value that differs only past
        /// the allowed digits still issues a command.
        /// </summary>
        private void ChangePulseGeneratorPulseWidth(PulseGenerator pulseGenerator, double value, int groupInd = 0)
        {
            var isGeneral = !pulseGenerator.PulseWidthInSeconds_Param.IsIndividual;
            if (isGeneral && pulseGenerator.PulseWidthInSeconds == value) return;
            if (!isGeneral && pulseGenerator.PulseWidthInSeconds_Param.GetValue(groupInd) == value) return;
            var newValue = value;
            var limitRange =
                (LzgLimitRange)CZGConfig.LZGConfig.LimitsList["LE_GEN_length"];
            // When the LE_GEN_length limit is found, the value is rounded to its fractional
            // digits. Example: 0.12345 with 2 digits becomes 0.12.
            if (limitRange != null)
                newValue = Math.Round(newValue, limitRange.GetFractionalDigits);
            ExecuteCommand
                (Resources.LogicElementsEditor2_ChangePulseGeneratorPulseWidth_Изменение_ширины_импульсов_генератора_импульсов).
                Action
                (() =>
                     {
                         if (isGeneral)
                         {
                             pulseGenerator.PulseWidthInSeconds = newValue;
                             pulseGenerator.PulseWidthInSeconds_Param.ValuesCount = 1;
                         }
                         else
                             pulseGenerator.PulseWidthInSeconds_Param.SetValue(groupInd, newValue);

                     });
        }

        /// <summary>
        /// Same scheme as the pulse width, rounded by the LE_GEN_period limit.
        /// </summary>
        private void ChangePulseGeneratorPeriod(PulseGenerator pulseGenerator, double value, int groupInd = 0)
        {
            var isGeneral = !pulseGenerator.PeriodInSeconds_Param.IsIndividual;
            if (isGeneral && pulseGenerator.PeriodInSeconds == value) return;
            if (!isGeneral && pulseGenerator.PeriodInSeconds_Param.GetValue(groupInd) == value) return;
            var newValue = value;
            var limitRange =
                (LzgLimitRange)CZGConfig.LZGConfig.LimitsList["LE_GEN_period"];
            if (limitRange != null)
                newValue = Math.Round(newValue, limitRange.GetFractionalDigits);
            ExecuteCommand
                (Resources.LogicElementsEditor2_ChangePulseGeneratorPeriod_Изменение_периода_генератора_импульсов).Action
                (() =>
                    {
                        if (isGeneral)
                        {
                            pulseGenerator.PeriodInSeconds = newValue;
                            pulseGenerator.PeriodInSeconds_Param.ValuesCount = 1;
                        }
                        else
                            pulseGenerator.PeriodInSeconds_Param.SetValue(groupInd, newValue);

                    });
        }

        /// <summary>
        /// A null chrom is ignored. Shared NMax writes the scalar and resets ValuesCount to 1, and
        /// individual NMax writes only groupInd.
        /// </summary>
        private void ChangeChRomNMax(ChRom chrom, int value, int groupInd = 0)
        {
            if (chrom == null) return;
            // Whether the parameter is shared is decided from NMax_Param.
            var isGeneral = !chrom.NMax_Param.IsIndividual;
            if (isGeneral && chrom.NMax == value) return;
            if (!isGeneral && chrom.NMax_Param.GetValue(groupInd) == value) return;
            ExecuteCommand
                (Resources.LogicElementsEditor2_ChangeChRomNMax_Изменение_максимальной_ступени_счетчика_ступеней).Action
                (() =>
                    {
                        if (isGeneral)
                        {
                            chrom.NMax = value;
                            chrom.NMax_Param.ValuesCount = 1;
                        }
                        else
                            chrom.NMax_Param.SetValue(groupInd, value);

                    });
        }

        /// <summary>
        /// Same scheme as NMax, applied to NMin, including the null check.
        /// </summary>
        private void ChangeChRomNMin(ChRom chrom, int value, int groupInd = 0)
        {
            if (chrom == null) return;
            var isGeneral = !chrom.NMin_Param.IsIndividual;
            if (isGeneral && chrom.NMin == value) return;
            if (!isGeneral && chrom.NMin_Param.GetValue(groupInd) == value) return;
            ExecuteCommand
                (Resources.LogicElementsEditor2_ChangeChRomNMin_Изменение_минимальной_ступени_счетчика_ступеней).Action
                (() =>
                    {
                        if (isGeneral)
                        {
                            chrom.NMin = value;
                            chrom.NMin_Param.ValuesCount = 1;
                        }
                        else
                            chrom.NMin_Param.SetValue(groupInd, value);

                    });
        }

        /// <summary>
        /// Same shared/individual scheme for the start step, using NStart_Param.
        /// </summary>
        private void ChangeChRomNStart(ChRom chrom, int value, int groupInd = 0)
        {
            var isGeneral = !chrom.NStart_Param.IsIndividual;
            if (isGeneral && chrom.NStart == value) return;
            if (!isGeneral && chrom.NStart_Param.GetValue(groupInd) == value) return;
            ExecuteCommand
                (Resources.LogicElementsEditor2_ChangeChRomNStart_Изменение_начальной_ступени_счетчика_ступеней).
                Action
                (() =>
                    {
                        if (isGeneral)
                        {
                            chrom.NStart = value;
                            chrom.NStart_Param.ValuesCount = 1;
                        }
                        else
                            chrom.NStart_Param.SetValue(groupInd, value);

                    });
        }

        /// <summary>
        /// The dead level list is compared as a string. The individual case goes through
        /// chrom.SetDeadLevels instead of the parameter's SetValue.
        /// </summary>
        private void ChangeChRomDeadLevels(ChRom chrom, string value, int groupInd = 0)
        {
            var isGeneral = !chrom.DeadLevels_Param.IsIndividual;
            if (isGeneral && chrom.DeadLevels == value) return;
            if (!isGeneral && chrom.DeadLevels_Param.GetValue(groupInd) == value) return;
            ExecuteCommand
                (Resources.LogicElementsEditor2_ChangeChRomDeadLevels_Изменение_списка_мертвых_ступеней).Action
                (() =>
                    {
                        if (isGeneral)
                        {
                            chrom.DeadLevels = value;
                            chrom.DeadLevels_Param.ValuesCount = 1;
                        }
                        else
                            chrom.SetDeadLevels(value, groupInd);

                    });
        }

        /// <summary>
        /// After the flag is set, the element's setting-value-changed notification is raised inside
        /// the same command.
        /// </summary>
        private void ChangeSettingChangeable(CzgLogicElement2 czgLogicElement2, bool value)
        {
            ExecuteCommand
                (Resources.
                     LogicElementsEditor2_ChangeSettingChangeable_Изменение_разрешения_редактирования_уставки_в_АРМ).
                Action
                (() =>
                {
                    czgLogicElement2.SettingChangeable = value;
                    czgLogicElement2.OnLogicElementSettingValueChanged();
                });
        }

        private void ChangeSettingVisible(CzgLogicElement2 czgLogicElement2, bool value)
        {
            // Hiding a setting also forbids its editing. Showing it does not restore
            // SettingChangeable, so that must be set again separately.
            ExecuteCommand(Resources.LogicElementsEditor2_ChangeSettingVisible_Изменение_параметра_отображения_в_Конфигураторе).Action(() =>
            {
                czgLogicElement2.SettingVisible = value;
                //если логический элемент должен быть невидимым, то его также нельзя редактировать
                if (!value) czgLogicElement2.SettingChangeable = false;
                czgLogicElement2.OnLogicElementSettingValueChanged();
            });
        }

        /// <summary>
        /// Equal Russian text skips the command, so re-committing an unchanged cell records
        /// nothing.
        /// </summary>
        private void ChangeLeDescRu(CzgLogicElement2 logicElement, string value)
        {
            if (logicElement.Descriprion_Param.Ru == value) return;
            ExecuteCommand(Resources.LogicElementsEditor2_ChangeLeDescRu_Изменение_описания_логического_элемента_на_русском).Action(() => logicElement.Descriprion_Param.Ru = value);
        }

        private void ChangeLeDescEn(CzgLogicElement2 logicElement, string value)
        {
            if (logicElement.Descriprion_Param.En == value) return;
            ExecuteCommand(Resources.LogicElementsEditor2_ChangeLeDescEn_Изменение_описания_логического_элемента_на_английском).Action(() => logicElement.Descriprion_Param.En = value);
        }

        /// <summary>
        /// Same as the Russian and English setters, for the Spanish description.
        /// </summary>
        private void ChangeLeDescEs(CzgLogicElement2 logicElement, string value)
        {
            if (logicElement.Descriprion_Param.Es == value) return;
            ExecuteCommand(Resources.LogicElementsEditor2_ChangeLeDescEs_Изменение_описания_логического_элемента_на_испанском).Action(() => logicElement.Descriprion_Param.Es = value);
        }
    }
}
