/*
 * Fills the protection properties panel from the current protection and applies the user's edits
 * back to it. The update methods rebuild the work-state grid, the discrete-input grid and the
 * sample and execution-period controls from the protection's properties, the shared actualImoses
 * list and CZGConfig. The Change methods skip edits that would not alter the value, apply the rest
 * through ExecuteCommand with a lambda that makes the change, and then rebuild the affected view
 * or call ReloadProtects. A per-control counter dictionary marks a control as being filled by
 * code, which other handlers can query with IsControlValuesUpdating. License flags decide which
 * grids and cells are visible, editable or shaded, and Application.Idle is subscribed only while
 * the window is shown.
 */
namespace Melrevio.CZGForms
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using Crad.Windows.Forms.Actions;
    using Syrotec.AltFXtension;
    using Melrevio.CZGLib;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Chains;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Melrevio.CZGLib.CZG2.Protects;
    using Melrevio.CZGLib.LZG;
    using Melrevio.CZGLib.LZG.Units;
    using Melrevio.CZGForms.Properties;
    using Melrevio.CZGForms.Controls;
    using Melrevio.CZGLib.LZG2.Protects;

    /// <summary>
    /// Панель свойств защит.
    /// </summary>
    public partial class ProtectsView2 : CzgDocumentView2
    {
        #region Закрытые методы
        /// <summary>
        /// Осуществляет обновление отображения параметров состояния работы защиты, 
        /// на основании значений свойств текущей защиты.
        /// </summary>
        /// <param name="currentProtect">Текущая защита</param>
        private void UpdateCurrentProtectWorkStateParametersView(CzgProtect2 currentProtect)
        {
            // В зависимости от версии ПО Регулятора изменяем режим заполнения параметров
            // защиты:
            var isReadOnlyMode = !this.IsAllGeneratorVersion && !this.IsFullGeneratorVersion && !this.IsFreeBCIntGeneratorVersion && !this.IsFreeRPAIntGeneratorVersion;

            // The row count is fixed before any cell is addressed; row 0 holds the enable logic
            // signal, and the other rows are reached through the named row-index constants.
            dtGrdVwProtectLogicInputs.RowCount = ProtectWorkStateParametersRowCont;
            dtGrdVwProtectLogicInputs[0, 0].Value = Resources.ProtectsView2_ProtectsView2_Логический_сигнал_ввода_защиты;
            // Заполняем параметры логического ввода защиты разрешения работы защиты уставкой.
            dtGrdVwProtectLogicInputs[1, 0].Dispose(); // без этого все плохо работало - у ячейки не успевал вызываться Dispose
            // After Dispose the cell is read again, and a new combo box is built and configured
            // only when column 1 of row 0 is not already a DataGridViewComboBoxCell; an existing
            // combo keeps its member settings, and only its colours, list and value are refreshed
            // below.
            var protectEnableComboBoxCell = dtGrdVwProtectLogicInputs[1, 0] as DataGridViewComboBoxCell;
            if (protectEnableComboBoxCell == null)
            {
                dtGrdVwProtectLogicInputs[1, 0].Dispose();

                protectEnableComboBoxCell = new DataGridViewComboBoxCell();
                dtGrdVwProtectLogicInputs[1, 0] = protectEnableComboBoxCell;
                // The member names come from StaticReflection lambdas, so the cell shows each
                // item's Title and stores its Value; ToolTipText receives the same member-name
                // string.
                protectEnableComboBoxCell.DisplayMember
                    = StaticReflection.GetMemberName<ProtectEnableLogicSignalComboBoxItem>(e => e.Title);
                protectEnableComboBoxCell.ValueMember
                    = StaticReflection.GetMemberName<ProtectEnableLogicSignalComboBoxItem>(e => e.Value);
                protectEnableComboBoxCell.ToolTipText
                    = StaticReflection.GetMemberName<ProtectEnableLogicSignalComboBoxItem>(e => e.Title);
                // NullValue shows the "none" text whenever the cell value is null, which matches
                // the null-valued first item of the list built below.
                protectEnableComboBoxCell.Style.NullValue
                    = Resources.ProtectsView2_ProtectsView2__нет_;
                // isReadOnlyMode is true only when none of the All, Full, FreeBCInt and FreeRPAInt
                // flags is set, so the new cell is read-only and shaded for every other license.
                protectEnableComboBoxCell.ReadOnly = isReadOnlyMode;
                protectEnableComboBoxCell.Style.BackColor = isReadOnlyMode
                    ? Features.ReadOnlyCellBackColor
                    : Color.White;
            }

            // When the protection allows the enable change, the combo gets the list of logic
            // signals. Otherwise the label and combo take the not-enabled colours, the whole row
            // becomes read-only, the drop-down is hidden and the value is cleared.
            if (currentProtect.ProtectEnableChangeAllowed)
            {
                // Each chained assignment gives the label cell and the combo cell the same colour
                // in one statement.
                dtGrdVwProtectLogicInputs[0, 0].Style.BackColor = protectEnableComboBoxCell.Style.BackColor = Features.ReadOnlyCellBackColor;
                dtGrdVwProtectLogicInputs[0, 0].Style.ForeColor = protectEnableComboBoxCell.Style.ForeColor = Features.ReadOnlyCellForeColor;
                protectEnableComboBoxCell.DisplayStyle = isReadOnlyMode
                    ? DataGridViewComboBoxDisplayStyle.Nothing
                    : DataGridViewComboBoxDisplayStyle.ComboBox;
                protectEnableComboBoxCell.ReadOnly = isReadOnlyMode;
                // The list starts with a "none" item whose Value is null, followed by one item for
                // each entry of actualImoses titled "Index+1: Name". For example, an entry with
                // Index 0 named A appears as "1: A".
                protectEnableComboBoxCell.DataSource =
                    new ProtectEnableLogicSignalComboBoxItem[] { 
                        new ProtectEnableLogicSignalComboBoxItem { 
                            Title = Resources.ProtectsView2_ProtectsView2__нет_, 
                            Value = null 
                        } 
                    }
                    .Union(actualImoses.Select(item => new ProtectEnableLogicSignalComboBoxItem
                    {
                        Title = string.Format("{0}: {1}", item.Index + 1, item.Name),
                        Value = item
                    }))
                    .ToList();
                // The value is assigned after DataSource so it can be matched against the items'
                // Value member; a null signal selects the "none" item.
                protectEnableComboBoxCell.Value = currentProtect.ProtectEnableLogicalSignal;
            }
            else
            {
                dtGrdVwProtectLogicInputs[0, 0].Style.BackColor = protectEnableComboBoxCell.Style.BackColor = Features.NotEnabledBackColor;
                dtGrdVwProtectLogicInputs[0, 0].Style.ForeColor = protectEnableComboBoxCell.Style.ForeColor = Features.NotEnabledForeColor;
                // The owning row is locked as a whole, so the label cell cannot be edited either.
                protectEnableComboBoxCell.OwningRow.ReadOnly = true;
                protectEnableComboBoxCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                protectEnableComboBoxCell.Value = null;
            }

            // Заполняем параметры текущего состояния защиты
            // (для версий с измененным менеджером обработки входов защит присутствует только одна строка в таблице входов защиты, 
            // таким образом отображение текущего состояния защиты недоступно)
            if (!CzgVersionHoE4507)
            {
                dtGrdVwProtectLogicInputs[0, ProtectWorkStateParametersRowIndex_WorkState].Value = Resources.ProtectsView2_ProtectsView2_Защита_введена;
                dtGrdVwProtectLogicInputs[1, ProtectWorkStateParametersRowIndex_WorkState].Dispose();
                // Unlike the combo cells, the state cell is replaced with a fresh check-box cell
                // on every call. It gets ValueType bool and a default of false, so it holds a
                // valid bool until the protection's real flag is written further down.
                dtGrdVwProtectLogicInputs[1, ProtectWorkStateParametersRowIndex_WorkState] = new DataGridViewCheckBoxCellNoCache();
                dtGrdVwProtectLogicInputs[1, ProtectWorkStateParametersRowIndex_WorkState].ValueType = typeof(bool);
                dtGrdVwProtectLogicInputs[1, ProtectWorkStateParametersRowIndex_WorkState].Value = false; // отображение по умолчанию
                dtGrdVwProtectLogicInputs[1, ProtectWorkStateParametersRowIndex_WorkState].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // The check box is read-only only when the license is read-only and the enable
                // change is not allowed; with ProtectEnableChangeAllowed it stays editable even
                // under a read-only license.
                dtGrdVwProtectLogicInputs[1, ProtectWorkStateParametersRowIndex_WorkState].ReadOnly = isReadOnlyMode && !CurrentProtect.ProtectEnableChangeAllowed;
                dtGrdVwProtectLogicInputs[1, ProtectWorkStateParametersRowIndex_WorkState].Style.BackColor
                    = isReadOnlyMode && !CurrentProtect.ProtectEnableChangeAllowed
                    ? Features.ReadOnlyCellBackColor
                    : Color.White;
            }

            // Заполняем параметры условия включения
            dtGrdVwProtectLogicInputs[0, InputConditionRowIndex_WorkStateChangeEnable].Value = Resources.InputCondition;
            // The condition cell follows the same pattern as row 0: it is disposed, then reused if
            // it is already a combo box, or created and configured if not.
            dtGrdVwProtectLogicInputs[1, InputConditionRowIndex_WorkStateChangeEnable].Dispose();
            var protectEnableFlagComboBoxCell = dtGrdVwProtectLogicInputs[1, InputConditionRowIndex_WorkStateChangeEnable] as DataGridViewComboBoxCell;
            if (protectEnableFlagComboBoxCell == null)
            {
                protectEnableFlagComboBoxCell = new DataGridViewComboBoxCell();
                dtGrdVwProtectLogicInputs[1, InputConditionRowIndex_WorkStateChangeEnable] = protectEnableFlagComboBoxCell;
                protectEnableFlagComboBoxCell.DisplayMember
                    = StaticReflection.GetMemberName<ComboBoxItemModel>(e => e.Display);
                protectEnableFlagComboBoxCell.ValueMember
                    = StaticReflection.GetMemberName<ComboBoxItemModel>(e => e.Value);
                protectEnableFlagComboBoxCell.ToolTipText
                    = StaticReflection.GetMemberName<ComboBoxItemModel>(e => e.Display);
                protectEnableFlagComboBoxCell.ReadOnly = isReadOnlyMode;
                protectEnableFlagComboBoxCell.Style.NullValue = Resources.ProtectsView2_ProtectsView2__нет_;
                // Under a read-only license the cell shows only the drop-down button style instead
                // of the full combo box.
                protectEnableFlagComboBoxCell.DisplayStyle = isReadOnlyMode
                    ? DataGridViewComboBoxDisplayStyle.DropDownButton
                    : DataGridViewComboBoxDisplayStyle.ComboBox;
                protectEnableFlagComboBoxCell.Style.BackColor = isReadOnlyMode
                    ? Features.ReadOnlyCellBackColor
                    : Color.White;
            }
            // The enable-signal cell's tooltip shows "Index+1: Name" of the assigned signal,
            // formatted with the current culture, and is cleared when no signal is assigned.
            dtGrdVwProtectLogicInputs[1, 0].ToolTipText = (currentProtect.ProtectEnableLogicalSignal != null)
                                                        ? string.Format(CultureInfo.CurrentCulture, "{0}: {1}", currentProtect.ProtectEnableLogicalSignal.Index + 1,
                                                           currentProtect.ProtectEnableLogicalSignal.Name) : null;

            // This overwrites the default false set earlier with the protection's real enabled
            // flag, and only when the state row exists.
            if (!CzgVersionHoE4507)
                dtGrdVwProtectLogicInputs[1, ProtectWorkStateParametersRowIndex_WorkState].Value = currentProtect.ProtectEnabled;
            // The grid height is set to its preferred height so that all of its rows fit.
            dtGrdVwProtectLogicInputs.Height = dtGrdVwProtectLogicInputs.PreferredSize.Height;

            // The condition has two choices mapped to bool: false means setpoint only, and true
            // means logic signal and setpoint. The value assigned next selects between them by
            // ProtectEnableChangeAllowed.
            protectEnableFlagComboBoxCell.DataSource = new List<ComboBoxItemModel>
                {
                    new ComboBoxItemModel(Resources.SetpointPutOperation, false),
                    new ComboBoxItemModel(Resources.LogicSignalAndSetpointPutOperation, true)
                };
            protectEnableFlagComboBoxCell.Value = currentProtect.ProtectEnableChangeAllowed;
            // EndEdit commits any edit still open in the grid so that the values just written are
            // the ones shown.
            dtGrdVwProtectLogicInputs.EndEdit();
        }

        /// <summary>
        /// Осуществляет обновление отображения информации по входам защиты, привязанным к входам, 
        /// на основании значений свойств текущей защиты.
        /// </summary>
        /// <param name="currentProtect">Текущая защита</param>
        private void UpdateCurrentProtectDiscreteInputsView(CzgProtect2 currentProtect)
        {
            // A single list is built once and assigned to every row's combo: a "none" item with a
            // null value, followed by each entry of actualImoses titled through GetImosTitle.
            var datasource = new[] { new ComboBoxItemModel(Resources.ProtectsView2_ProtectsView2__нет_, null) }.Union(
                actualImoses.Select(item => new ComboBoxItemModel(GetImosTitle(item), item))).ToList();

            // There is one row for each logical input, and rows are addressed by
            // logicalInput.Index, so each index must lie between 0 and Count-1 or the row lookup
            // throws.
            dtGrdVwProtectDiscreteInputs.RowCount = currentProtect.LogicalInputs.Count;
            foreach (var logicalInput in currentProtect.LogicalInputs)
            {
                DataGridViewRow lcurrentRow = dtGrdVwProtectDiscreteInputs.Rows[logicalInput.Index];
                lcurrentRow.Cells[0].Value = logicalInput.Name;
                // The cast requires column 1 to hold combo-box cells; any other cell type throws
                // InvalidCastException here.
                var discreteInputsComboBox = (DataGridViewComboBoxCell)lcurrentRow.Cells[1];
                // The value is cleared before the data source is replaced and set only afterwards,
                // so the input's IMOS is matched against the new list; a null IMOS shows the
                // "none" item.
                discreteInputsComboBox.Value = null;
                discreteInputsComboBox.DataSource = datasource;
                discreteInputsComboBox.Value = logicalInput.IMOS;
            }
            dtGrdVwProtectDiscreteInputs.Height = dtGrdVwProtectDiscreteInputs.PreferredSize.Height;
        }

        /// <summary>
        /// Загружает в окно свойств выборки текущей защиты
        /// и допустимые периоды выполнения.
        /// </summary>
        /// <param name="currentProtect">Текущая защита</param>
        private void UpdateCurrentProtectSamplesView(CzgProtect2 currentProtect)
        {
            // The method returns early when no protection is selected; note that it checks the
            // CurrentProtect property rather than the parameter.
            if (CurrentProtect == null)
                return;

            // The list box's update counter is raised while check marks are set by code, and the
            // finally block lowers it again even if SetItemChecked throws.
            BeginUpdateControlValues(chkLstBxProtectSamples);
            try
            {
                // All MaxSamplesCount items are cleared first, and then each sample's Value is
                // used as an item index to check; every sample Value must therefore be below the
                // item count.
                for (var index = 0; index < MaxSamplesCount; index++)
                    chkLstBxProtectSamples.SetItemChecked(index, false);
                foreach (var item in currentProtect.Samples)
                    chkLstBxProtectSamples.SetItemChecked(item.Value, true);
            }
            finally
            {
                EndUpdateControlValues(chkLstBxProtectSamples);
            }

            lblProtectDspProcessingTime.Text = string.Format(CultureInfo.CurrentCulture,
                Resources
                    .ProtectsView2_UpdateCurrentProtectSamplesView_Время_выполнения_защиты__в_тактах_DSP____0_, currentProtect.DspProcessingTimeInTacts);
            // The check box mirrors the configuration flag CZGConfig.Soft.DisableRecalcOnSave.
            this.suppressAssigningSamplesToProtectsCheckBox.Checked = CZGConfig.Soft.DisableRecalcOnSave;
            // The candidate periods are every divisor of the working frequency's sample count; for
            // example, a count of 12 gives 1, 2, 3, 4, 6 and 12.
            var AvaviableSamples = new List<int>();
            for (int i = 1; i <= CZGConfig.WorkingFrequency.CountSamples; i++)
            {
                if ((CZGConfig.WorkingFrequency.CountSamples % i) == 0) AvaviableSamples.Add(i);
            }
            var reqIntervals = AvaviableSamples.ToArray();
            // When the rule is disabled, only the current sample count is offered. When the rule
            // is enabled but the user may not change it, only MinimumSamplesCount is offered.
            // Otherwise the offer is the divisors that InRange accepts for Minimum..Maximum and
            // that are multiples of Minimum. For example, with a count of 12, Minimum 2 and
            // Maximum 6, and inclusive bounds, the offer is 2, 4 and 6. In that last branch
            // Minimum must be nonzero, or the modulo throws.
            var sampleRule = currentProtect.SampleGenerationRule;
            IEnumerable<int> allowedIntervals =
                !sampleRule.RuleEnabled
                    ? new[] { currentProtect.Samples.Count }
                    : !sampleRule.UserChangeEnabled
                          ? new[] { sampleRule.MinimumSamplesCount }
                          : reqIntervals.Where(
                              x => x.InRange(sampleRule.MinimumSamplesCount, sampleRule.MaximumSamplesCount)
                                   && x % sampleRule.MinimumSamplesCount == 0);

            // The items are rebuilt on each call. The selection is the current sample count, or
            // MaximumSamplesCount when the protection has no samples yet.
            comboBoxExecutionPeriod.Items.Clear();
            comboBoxExecutionPeriod.Items.AddRange(allowedIntervals.Cast<object>().ToArray());
            comboBoxExecutionPeriod.SelectedItem = (currentProtect.Samples.Count == 0) ? sampleRule.MaximumSamplesCount : currentProtect.Samples.Count;
            // The combo is editable only when the rule is enabled and allows the user to change
            // it, which is the only branch that offers a computed range.
            comboBoxExecutionPeriod.Enabled = sampleRule.RuleEnabled && sampleRule.UserChangeEnabled;
        }

        /// <summary>
        /// Отключает обработку событий, связанных с изменением значений ячеек списка выходов
        /// защиты.
        /// </summary>
        private void BeginUpdate_dtGrdVwProtectOutputs()
        {
            // Begin and End must be called in pairs. Removing a handler that is not attached does
            // nothing, but every End call adds another subscription, so an End call without a
            // matching Begin makes the handler run twice.
            this.dtGrdVwProtectOutputs.CellValueChanged -= new DataGridViewCellEventHandler(dtGrdVwProtectOutputs_CellValueChanged);
        }

        /// <summary>
        /// Включает обработку событий, связанных с изменением значений ячеек списка выходов
        /// защиты.
        /// </summary>
        private void EndUpdate_dtGrdVwProtectOutputs()
        {
            // This reattaches the same handler method that BeginUpdate_dtGrdVwProtectOutputs
            // detached.
            this.dtGrdVwProtectOutputs.CellValueChanged += new DataGridViewCellEventHandler(dtGrdVwProtectOutputs_CellValueChanged);
        }
        /// <summary>
        /// Возвращает заголовок защиты для защиты.
        /// </summary>
        /// <param name="protect">Защита.</param>
        private static string GetProtectTitle(CzgProtect2 protect)
        {
            // The zero-based index is shown one-based; for example, Index 0 named A gives "1: A".
            return string.Format(CultureInfo.CurrentCulture, "{0}: {1}", protect.Index + 1, protect.Name);
        }

        /// <summary>
        /// Возвращает заголовок цепи в цепочке для цепи.
        /// </summary>
        /// <param name="chain">Цепь.</param>
        private static string GetChainPhaseTitle(CzgChain2 chain)
        {
            // The title combines the one-based index, the chain group's name and the chain's name;
            // for example, Index 2 gives "3: Group Name".
            return string.Format(CultureInfo.CurrentCulture, "{0}: {1} {2}", chain.Index + 1, chain.ChainGroup.Name,
                                 chain.Name);
        }

        /// <summary>
        /// Возвращает заголовок цепи для цепи.
        /// </summary>
        /// <param name="chain">Цепь.</param>
        private static string GetChainTitle(CzgChainGroup chain)
        {
            return chain.Name;
        }

        /// <summary>
        /// Возвращает заголовок типа логического данного для логического данного.
        /// </summary>
        /// <param name="imos">Логическое данное.</param>
        private static string GetImosTitle(CzgImos2 imos)
        {
            // IMOS titles use the same one-based "Index+1: Name" pattern, and this is the text
            // listed in the discrete-input combos.
            return string.Format(CultureInfo.CurrentCulture, "{0}: {1}", imos.Index + 1, imos.Name);
        }
        #endregion

        #region Содержимое переопределяемых методов представления CzgViewBase

        /// <summary>
        /// Осуществляет подписку на событие простоя приложения при показе окна.
        /// </summary>
        /// <param name="eventArgs">Аргументы события.</param>
        protected override void OnShown(EventArgs eventArgs)
        {
            base.OnShown(eventArgs);
            // The subscription to the static Application.Idle event is added on show and removed
            // on close, so the handler stops running once the form is closed.
            Application.Idle += Application_Idle;
        }

        /// <summary>
        /// Обработка пользовательского закрытия окна.
        /// </summary>
        /// <param name="eventArgs">Аргументы события.</param>
        protected override void OnFormClosed(FormClosedEventArgs eventArgs)
        {
            // The handler is detached before the base close handling runs.
            Application.Idle -= Application_Idle;
            base.OnFormClosed(eventArgs);
        }

        #endregion

        /// <summary>
        /// Начинает обновление заполнения значениями контрола.
        /// </summary>
        /// <param name="control">Контрол.</param>
        protected void BeginUpdateControlValues(Control control)
        {
            if (control == null)
                throw new ArgumentNullException("control", "control paramter must not be null.");

            // The counters nest: each Begin adds 1 and each End subtracts 1. For example, Begin,
            // Begin, End leaves 1, so the control still counts as updating.
            if (m_ControlsUpdateRequestsCounters.ContainsKey(control))
                m_ControlsUpdateRequestsCounters[control]++;
            else
                m_ControlsUpdateRequestsCounters[control] = 1;
        }

        /// <summary>
        /// Заканчивает обновление заполнения значениями контрола.
        /// </summary>
        /// <param name="control">Контрол.</param>
        protected void EndUpdateControlValues(Control control)
        {
            if (control == null)
                throw new ArgumentNullException("control", "control paramter must not be null.");

            // An End call for a control that was never begun does nothing. The counter is not
            // clamped, so surplus End calls can drive it below zero, and later Begin calls must
            // first bring it back above zero.
            if (m_ControlsUpdateRequestsCounters.ContainsKey(control))
                m_ControlsUpdateRequestsCounters[control]--;
        }

        /// <summary>
        /// Возвращает признак того, что происходит обновление заполнения значениями контрола.
        /// </summary>
        /// <param name="control">Контрол.</param>
        /// <returns></returns>
        protected bool IsControlValuesUpdating(Control control)
        {
            if (control == null)
                throw new ArgumentNullException("control", "control paramter must not be null.");

            // The method returns true only while the control has a counter and that counter is
            // above zero.
            return m_ControlsUpdateRequestsCounters.ContainsKey(control) && m_ControlsUpdateRequestsCounters[control] > 0;
        }

        /// <summary>
        /// Применяет Лицензионные разрешения представления. 
        /// </summary>
        protected override void ApplyLicensePermissions()
        {
            // The base permissions are applied first. The duplicate and remove actions and the
            // toolbar header are then shown or enabled only for the All and Full licenses.
            base.ApplyLicensePermissions();
            
            // Все, что связано с Лицензионными разрешениями тулбара:
            toolStripMenuItemDuplicateProtect.Visible
                 = actRemoveProtects.Visible
                 = toolStripHeader.Enabled
                 = IsAllGeneratorVersion
                 || IsFullGeneratorVersion;

            // все, что связано с Лицензионными разрешениями таблицы "Общие параметры"
            var hasPermissionToEditDspOptionsAndPcTime
                = !this.IsAllGeneratorVersion
                && !this.IsFullGeneratorVersion
                && !this.IsFreeBCGeneratorVersion
                && !this.IsFreeBCIntGeneratorVersion
                && !this.IsFreeRPAIntGeneratorVersion;

            // Cells [1,0] and [1,2] become read-only and shaded when none of the five listed flags
            // is set, and editable with a white background otherwise.
            dtGrdVwGeneralParameters[1, 0].ReadOnly =
            dtGrdVwGeneralParameters[1, 2].ReadOnly = 
                hasPermissionToEditDspOptionsAndPcTime;
            dtGrdVwGeneralParameters[1, 2].Style.BackColor =
            dtGrdVwGeneralParameters[1, 0].Style.BackColor =
                hasPermissionToEditDspOptionsAndPcTime
                    ? Features.ReadOnlyCellBackColor
                    : Color.White;

            // все, что связано с Лицензионными разрешениями таблицы "Входы защиты"
            dtGrdVwProtectInputs.Enabled = dtGrdVwProtectDiscreteInputs.Enabled = this.IsAllGeneratorVersion
                                                                               || this.IsFullGeneratorVersion
                                                                               || this.IsFreeBCIntGeneratorVersion
                                                                               || this.IsFreeRPAIntGeneratorVersion;
            // The column background follows the grid's Enabled state, white when enabled and the
            // system control colour when disabled.
            dtGrdVwProtectInputs.Columns[1].DefaultCellStyle.BackColor = dtGrdVwProtectInputs.Enabled
                                                                             ? Color.White
                                                                             : SystemColors.Control;

            // все, что связано с Лицензионными разрешениями таблицы "Выборки защиты"
            collapsPnlProtectSamples.Visible = this.IsAllGeneratorVersion
                                            || this.IsFullGeneratorVersion
                                            || this.IsProGeneratorVersion
                                            || this.IsFreeGeneratorVersion
                                            || this.IsFreeBCGeneratorVersion;
            // The samples panel is visible for five licenses but enabled only for All and Full, so
            // the Pro, Free and FreeBC licenses see it disabled.
            collapsPnlProtectSamples.Enabled = this.IsAllGeneratorVersion
                                            || this.IsFullGeneratorVersion;
            // This later assignment sets the discrete-input grid's final Enabled state, replacing
            // the value given together with the inputs table above, and the suppress check box
            // gets the same state.
            dtGrdVwProtectDiscreteInputs.Enabled
                = suppressAssigningSamplesToProtectsCheckBox.Enabled
                = this.IsAllGeneratorVersion
               || this.IsFullGeneratorVersion
               || this.IsProGeneratorVersion;
            // The background is computed after the final Enabled assignment, so it matches the
            // state actually in effect.
            dtGrdVwProtectDiscreteInputs.Columns[1].DefaultCellStyle.BackColor = dtGrdVwProtectDiscreteInputs.Enabled
                                                                                     ? Color.White
                                                                                     : SystemColors.Control;

        }

        /// <summary>
        /// Получает признак того, что представление реализовано в файле *.g.cs.
        /// </summary>
        public override bool IsCzgCommandsTemplateRealized
        {
            get { return true; }
        }

        /// <summary>
        /// Обработка события, ставящего в соответствие ссылку на цепь входу защиты.
        /// </summary>
        /// <param name="protectInput">Вход защиты</param>
        /// <param name="newValue">Новая цепь</param>
        private void ChangeProtectInputBinding(CzgProtectInput2 protectInput, CzgChain2 newValue)
        {
            // A binding that is the same chain reference executes no command and refreshes
            // nothing.
            if (ReferenceEquals(protectInput.Binding, newValue))
            {
                return;
            }
            // ExecuteCommand takes a description, and the values passed to WithArguments are
            // handed to the Action lambda that assigns the new binding.
            ExecuteCommand(Resources.ProtectsView2_ChangeProtectInputBinding_Изменение_привязки_аналогового_входа_защиты_)
                .WithArguments(protectInput, newValue)
                .Action((argInput, argBinding) => argInput.Binding = argBinding);

            // After rebinding, both the inputs view and the settings view are rebuilt from
            // CurrentProtect.
            UpdateCurrentProtectInputsView(CurrentProtect);
            UpdateCurrentProtectSettingsView(CurrentProtect);
        }

        /// <summary>
        /// Обработка события, изменения имени защиты.
        /// </summary>
        /// <param name="protect">Защита</param>
        /// <param name="newValue">Новое значение</param>
        private void ChangeProtectName(CzgProtect2 protect, string newValue)
        {
            // A null protection is ignored, and the names are compared ordinally, so a name that
            // differs only in letter case still counts as a change.
            if (protect == null
                || string.CompareOrdinal(protect.Name, newValue) == 0)
            {
                return;
            }

            ExecuteCommand(Resources.ProtectsView2_ChangeProtectName_Изменение_имени_защиты, protect, newValue)
                .WithArguments(protect, newValue)
                .Action((argProtect, argName) => argProtect.Name = argName);
            // The protection list is reloaded so the new name appears wherever the protection is
            // listed.
            ReloadProtects();

        }

        /// <summary>
        /// Обработка события, изменения группы, к которой принадлежит защита.
        /// </summary>
        /// <param name="protect">Защита</param>
        /// <param name="newValue">Новое значение</param>
        private void ChangeProtectGroup(CzgProtect2 protect, CzgProtectGroup newValue)
        {
            // Nothing happens when no group is chosen or when the protection already belongs to
            // the chosen group.
            if (newValue == null || newValue.Protects.Contains(protect))
            {
                return;
            }
            ExecuteCommand(Resources.ProtectsView2_ChangeProtectGroup_Изменение_принадлежности_к_группе_защит,
                protect, newValue)
                .WithArguments(new { protect, group = newValue, groupList = CZGConfig.ProtectGroupList })
                .Action(args =>
                {
                    // SingleOrDefault requires that at most one group contains the protection and
                    // throws otherwise. The protection is removed from its old group, if it has
                    // one, before being added to the new group.
                    var lOldList = args.groupList.SingleOrDefault(x => x.Protects.Contains(args.protect));
                    if (lOldList != null)
                        lOldList.Protects.Remove(args.protect);
                    args.group.Protects.Add(args.protect);
                });
            ReloadProtects();
        }

        /// <summary>
        /// Обработка события, изменения описания защиты.
        /// </summary>
        /// <param name="protect">Защита</param>
        /// <param name="newValue">Новое значение</param>
        private void ChangeProtectDescription(CzgProtect2 protect, string newValue)
        {
            // The description uses the same rule as the name: a null protection or an ordinally
            // equal text leaves the model unchanged.
            if (protect == null
                || string.CompareOrdinal(protect.Description, newValue) == 0)
            {
                return;
            }

            ExecuteCommand(Resources.ProtectsView2_ChangeProtectDescription_Изменение_описания_защиты, protect, newValue)
                .WithArguments(protect, newValue)
                .Action((argProtect, argVal) => argProtect.Description = argVal);
            ReloadProtects();
        }

        /// <summary>  
        /// Обработка события, изменения типа единиц измерения уставки защиты.
        /// </summary>
        /// <param name="protectSetting">Уставка защиты</param>
        /// <param name="newValue">Новое значение</param>
        private void ChangeProtectSettingUnitMode(CzgProtectSetting2 protectSetting, UnitMode newValue)
        {
            // Choosing the unit mode already in use does nothing.
            if (protectSetting.UnitMode == newValue)
            {
                return;
            }
            ExecuteCommand(Resources.ProtectsView2_ChangeProtectSettingUnitMode_Изменение_типа_единицы_измерения_уставки_защиты, protectSetting, protectSetting.Protect)
                .WithArguments(protectSetting, newValue)
                .Action((argProtectSetting, argUnitMode) => argProtectSetting.ChangeUnitMode(argUnitMode));
            // ApplyChanges runs after the command, and the view is refreshed only when the setting
            // belongs to the protection currently displayed.
            protectSetting.ApplyChanges();
            if (CurrentProtect == protectSetting.Protect)
                UpdateCurrentProtectView();
        }

        /// <summary>
        /// Обработка события, изменения значения уставки защиты.
        /// </summary>
        /// <param name="protectSetting">Уставка защиты</param>
        /// <param name="newValue">Новое значение</param>
        /// <param name="valueIndex">Значение типа первичный вторичный или относительный в относительных единицах</param>
        private void ChangeProtectSettingValue(CzgProtectSetting2 protectSetting, double newValue, int valueIndex = -1)
        {
            // For individual values, the comparison uses the value at valueIndex; otherwise it
            // uses the single Value, and the default index of -1 is not read.
            var curValue = protectSetting.Value_Param.IsIndividual
                        ? protectSetting.Value_Param.GetValue(valueIndex)
                        : protectSetting.Value;
            
            // Because no positive double is smaller than double.Epsilon, this test passes only for
            // an exact match; any nonzero difference, such as 1e-300, is treated as a change.
            if (Math.Abs(curValue - newValue) < double.Epsilon)
            {
                return;
            }
            
            ExecuteCommand(Resources.ProtectsView2_ChangeProtectSettingValue_Изменение_значения_уставки_защиты,
                protectSetting, protectSetting.Protect)
                .WithArguments(protectSetting, newValue, valueIndex)
                .Action((argProtectSetting, argSettingValue, argSettingValueIndex) =>
                {
                    // The lambda reads the captured protectSetting, newValue and valueIndex rather
                    // than its own parameters, which carry the same values.
                    if (protectSetting.Value_Param.IsIndividual)
                        protectSetting.SetNewValueParam(valueIndex, newValue);
                    else
                    {
                        // A shared value replaces Value and resets the value counts of both
                        // Value_Param and NominalValue_Param to one.
                        protectSetting.Value = newValue;
                        protectSetting.Value_Param.ValuesCount =
                        protectSetting.NominalValue_Param.ValuesCount = 1;
                    }
                });
            // The view is rebuilt only when the edited setting's protection is the same object as
            // CurrentProtect.
            if (protectSetting.Protect == CurrentProtect)
                UpdateCurrentProtectView();
        }
    }
}
