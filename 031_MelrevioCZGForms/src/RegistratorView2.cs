/*
 * Edits the per-event registration settings of a registrator group in a grid. Each row is an event
 * of the group selected in the tree. Columns hold either an enable/registration pair per interface
 * plus one more pair and an optional display column, or, when the config enables registration
 * journals, an enable column, a display column and one column per journal. Clicks, the Space key
 * and the context menu turn toggles into CzgCommand objects run through ExecuteCommand;
 * CellFormatting colors cells as changed, read-only or selected, and CellPainting draws captions
 * and 0/1/2 state marks itself. Shift plus keys stores a row range of one column in _shiftlist
 * (row index to column index), and the context menu then sets or resets only those rows instead of
 * the whole group.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.CZG2.Registrator.Groups;
using Melrevio.CZGForms.Properties;
using System.Globalization;
using Melrevio.Common;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Форма редактирования свойств регистратора
    /// </summary>
    public class RegistratorView2 : CZGRegistratorForm
    {
        #region Поля и свойства

        /// <summary>
        /// Hides the base config behind a CzgConfig2 cast; a null base config stays null, which is
        /// why OnUpdatingView, CellFormatting and CellPainting test for null, while a config of
        /// another type makes the cast throw.
        /// </summary>
        public new CzgConfig2 CZGConfig
        {
            get { return (CzgConfig2)base.CZGConfig; }
        }

        /// <summary>
        /// True - если на вкладке <b>Регистратор</b> есть интерфейсы, в зависимости от состояния которых можно менять значения регистратора (<b>DC</b>, <b>LocalHMI</b> и так далее).
        /// </summary>
        protected override bool IsExistEnabledInterfaces
        {
            // CellFormatting starts every cell as read-only while this is false, and
            // ChangeRegistratorBitJournal ignores toggles.
            get { return CZGConfig.InterfaceList.EnabledInterfaces.Any(); }
        }

        /// <summary>
        /// Список компонентов группы регистраторов
        /// </summary>
        private readonly Dictionary<int, int> _shiftlist = new Dictionary<int, int>();
        /// <summary>
        /// Set by a left click on a name cell (column 0, row above 0); while true, CellFormatting
        /// empties the Shift selection and paints the row at _rowIndexPaint DodgerBlue.
        /// </summary>
        private bool _selectedRow;
        /// <summary>
        /// Row chosen by clicking its name; 0 acts as "none", because the highlight code only
        /// paints rows above 0.
        /// </summary>
        private int _rowIndexPaint;
        /// <summary>
        /// Row that was highlighted before _rowIndexPaint last changed, kept so CellFormatting can
        /// reset its blue color.
        /// </summary>
        private int _rowIndexOldPaint;
        /// <summary>
        /// Anchor row of a Shift range: KeyDownShift stores it when the range is empty, and every
        /// later range spans from it to the current row.
        /// </summary>
        private int _pervRowIndex;
        /// <summary>
        /// In journal mode the columns are name (0), registration enable (1), display (2) and then
        /// journals, so journal bit n sits in column 3 + n.
        /// </summary>
        protected int RegJournalColumnIndex = 3;
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// Only creates the container and form text; the columns are built later in OnUpdatingView.
        /// </summary>
        public RegistratorView2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the column layout on every view update, then refreshes rows, clears the Shift
        /// selection and syncs the optional tree nodes.
        /// </summary>
        protected override void OnUpdatingView()
        {
            // Journal mode replaces the per-interface column pairs with one enable column, one
            // display column and the journal columns.
            if (CZGConfig != null && CZGConfig.IsRegJournalEnabled())
            {
                // Missing registrator parameters count as zero journals.
                int RegJournalCount = CZGConfig.RegistratorParameters?.CountJournal ?? 0;
                // Example: two journals give 3 + 2 = 5 columns: name, enable, display, journal 0
                // and journal 1.
                dtGrdVwRegistratorGroupEvents.ColumnCount = 3 + RegJournalCount;
                ShowOnDisplayColumnIndex = 2;
                for (int i = 0; i < dtGrdVwRegistratorGroupEvents.ColumnCount; i++)
                    dtGrdVwRegistratorGroupEvents.Columns[i].Visible = true;
                // The display column is shown only when a horizontal display exists, after the
                // loop above has made every column visible.
                dtGrdVwRegistratorGroupEvents.Columns[ShowOnDisplayColumnIndex].Visible = HasHorizontalDisplay;
                dtGrdVwRegistratorGroupEvents.Columns[RegJournalColumnIndex].Visible = true;
                // Journal column i follows the EnabledJournal flag of JournalItems[i]; a null
                // parameter set hides it through the ?? false.
                for (int i = 0; i < RegJournalCount; i++)
                    dtGrdVwRegistratorGroupEvents.Columns[RegJournalColumnIndex + i].Visible =
                        CZGConfig.RegistratorParameters?.JournalItems[i].EnabledJournal ?? false;
            }
            else
            {
                // Name column, a pair per enabled interface, one more pair and an optional display
                // column. Example: three enabled interfaces with InterfEnabled, RegMaskLCDEnabled
                // and a horizontal display give 1 + 6 + 2 + 1 = 10 columns; with InterfEnabled
                // false the same config gives 1 + 0 + 2 + 1 = 4.
                dtGrdVwRegistratorGroupEvents.ColumnCount = 1 + 2 * (InterfEnabled ? _interfaceList.EnabledInterfaces.Count : 0) + 2 + (RegMaskLCDEnabled && HasHorizontalDisplay ? 1 : 0);
            }
            using (Graphics g = CreateGraphics())
            {
                // One text line height plus 5 pixels, measured with the form's font.
                int iColumnsWidth = (int)g.MeasureString("A", Font).Height + 5;
                for (int i = 1; i < dtGrdVwRegistratorGroupEvents.ColumnCount; i++)
                    dtGrdVwRegistratorGroupEvents.Columns[i].Width = iColumnsWidth + dtGrdVwRegistratorGroupEvents.Columns[i].DividerWidth;
            }

            // Runs between the two width passes; the DPI-scaled width set below is the one that
            // stays on the columns.
            UpdateSelectedRegistratorGroupView();

            // 18 pixels scaled by DpiScale become the final width of every column except the name
            // column.
            var colWidth = DpiScale.GetScaledSize(18);
            for (int i = 1; i < dtGrdVwRegistratorGroupEvents.ColumnCount; i++)
            {
                dtGrdVwRegistratorGroupEvents.Columns[i].Width = colWidth;
            }

            // Row indices in the Shift selection refer to the old rows, so the selection is
            // dropped.
            _shiftlist.Clear();

            // Tree nodes for optional registrator groups are added or removed to match what the
            // config supports each time the view updates.
            InitDynamicRegGroups();
        }

        /// <summary>
        /// Builds the event list behind the grid rows by joining the subgroups in order.
        /// GetRegEvent indexes this same list, so row order and event lookup always agree.
        /// </summary>
        protected override List<ICZGRegistratorEvent> GetDiplayRegEvents(GroupsOfRegistratorGroups registratorGroup)
        {
            var result = new List<ICZGRegistratorEvent>();
            foreach (var czgRegistratorGroup in registratorGroup.CZGRegistratorGroups)
            {
                // Shifting left by 5 multiplies by 32: a Mask32Size of 2 caps the subgroup at 64
                // rows, and a size of 0 means no cap.
                int maskBitsCount = czgRegistratorGroup.Mask32Size << 5;
                // With a cap, only the first maskBitsCount display events are taken, unless
                // journal mode is on together with the all-generator version, where hidden events
                // are listed as well without a cap.
                result.AddRange(
                    maskBitsCount > 0
                        ? !CZGConfig.IsRegJournalEnabled() || !IsAllGeneratorVersion
                            ? czgRegistratorGroup.DisplayRegistratorEvents.ToList().Take(maskBitsCount).ToList()
                            : czgRegistratorGroup.DisplayRegistratorAndHideEvents.ToList()
                        : czgRegistratorGroup.DisplayRegistratorEvents.ToList());
            }
            return result;
        }

        /// <summary>
        /// Base wiring runs first, then this form also listens for changes to registrator group
        /// events.
        /// </summary>
        protected override void OnWiringCzgEvents()
        {
            BaseOnWiringCzgEvents();
            CZGConfig.Registrator.RegistratorGroupEventsChanged += Registrator_RegistratorGroupEventsChanged;
        }

        protected override void OnUnwiringCzgEvents()
        {
            // Unwires in the reverse order of OnWiringCzgEvents.
            CZGConfig.Registrator.RegistratorGroupEventsChanged -= Registrator_RegistratorGroupEventsChanged;
            BaseOnUnwiringCzgEvents();
        }

        /// <summary>
        /// Redraws only when the changed subgroup belongs to the group selected in the tree;
        /// changes in other groups do not touch the grid.
        /// </summary>
        private void Registrator_RegistratorGroupEventsChanged(object sender, CzgElementEventArgs<CZGRegistratorGroup> e)
        {
            if (SelectedRegistratorGroup.CZGRegistratorGroups.Contains(e.Element))
                UpdateView();
        }

        /// <summary>
        /// Turns one journal bit into 0 or 1 so it fits the same 0/1/2 switch that CellPainting
        /// uses for three-state getters.
        /// </summary>
        protected int GetJournalEnabled(ICZGRegistratorEvent regEvent, int index)
        {
            return regEvent.RegistrationState.GetJournalRegistration(index) ? 1 : 0;
        }

        /// <summary>
        /// 1 when the event is registered in at least one journal; display toggles depend on it.
        /// </summary>
        protected int GetAnyJournalEnabled(ICZGRegistratorEvent regEvent)
        {
            return regEvent.RegistrationState.GetAnyValueTrueJournal() ? 1 : 0;
        }

        private void SetJournal(ICZGRegistratorEvent regEvent, int index, bool val)
        {
            regEvent.RegistrationState.SetJournalRegistration(val, index);
        }

        /// <summary>
        /// Number of journals the event is registered in; CellFormatting uses it to keep the last
        /// journal bit of a disabled event locked.
        /// </summary>
        private int GetCountTruesInTheJournal(ICZGRegistratorEvent regEvent)
        {
            return regEvent.RegistrationState.GetRegJournalTrueCount();
        }

        /// <summary>
        /// Toggle handler for journal mode, shared by mouse clicks and the Space key. The row maps
        /// to an event index, so header rows above FirstRegistrationDataRowIndex give a negative
        /// index and are ignored.
        /// </summary>
        protected void ChangeRegistratorBitJournal(int rowIndex, int colIndex)
        {
            int eventIndex = rowIndex - FirstRegistrationDataRowIndex;
            if (eventIndex < 0)
                return;
            
            //Чтобы воспрепятствовать ложному переключению из-за крайне неуклюжего способа реализации отмены, не будем переключать, если отсутствуют доступные интерфейсы
            if (!IsExistEnabledInterfaces)
                return;

            // The index is resolved in the same list the rows were built from.
            var regEvent = GetRegEvent(eventIndex);
            if (regEvent == null)
                return;

            CzgCommand command = null;
            // The display column is tested first; in journal mode it is column 2, below
            // RegJournalColumnIndex, so the three branches never overlap. Column 0 and unmatched
            // columns leave command null and nothing happens.
            if (RegMaskLCDEnabled && HasHorizontalDisplay && colIndex == ShowOnDisplayColumnIndex)
                command = CreateDisplayCommand(regEvent);
            else if (colIndex == 1)
                command = CreateRegistrationCommand(regEvent);
            else if (colIndex >= RegJournalColumnIndex)
                command = CreateJournalBitCommand(regEvent, colIndex - RegJournalColumnIndex);

            if (command != null)
            {
                // Only the clicked row is repainted after the command runs.
                ExecuteCommand(command);
                dtGrdVwRegistratorGroupEvents?.InvalidateRow(rowIndex);
            }
        }

        /// <summary>
        /// Builds a command that flips the display flag on all enabled interfaces, or returns null
        /// when the flag may not change.
        /// </summary>
        private CzgCommand CreateDisplayCommand(ICZGRegistratorEvent regEvent)
        {
            var rg = GetAnyJournalEnabled(regEvent);
            // && binds tighter than ||: the toggle is refused when the event has no journal bit
            // set, or when it is not shown in ARM outside the all-generator version.
            if (rg == 0 || !regEvent.ShowInARM && !IsAllGeneratorVersion)
                return null;

            var displayText = string.Format(
                CultureInfo.CurrentCulture,
                Resources.CZGRegistratorForm_ChangeRegistratorBitDisplay,
                regEvent.Name);

            // A combined display state of 1 turns into false; 0 or 2 turns into true, so a cell in
            // the third state first becomes fully set.
            var newValue = GetDisplayByAllEnabledInterfaces(regEvent) != 1;
            return new CzgCommand(displayText)
            {
                Action = () => SetDisplayByAllEnableClient(regEvent, newValue)
            };
        }

        /// <summary>
        /// Builds a command that flips registration enable on all enabled interfaces, or returns
        /// null when the event may not change.
        /// </summary>
        private CzgCommand CreateRegistrationCommand(ICZGRegistratorEvent regEvent)
        {
            // Refused for disabled events, for events whose registration is not allowed, and in
            // the free generator version for every event except goose-in events.
            if (!regEvent.Enabled || !((regEvent is CzgGooseInRegistratorEvent2) || (!IsFreeGeneratorVersion)) || !regEvent.RegistrationAllowed)
                return null;

            string displayText = string.Format(
                CultureInfo.CurrentCulture, 
                Resources.CZGRegistratorForm_ChangeRegistratorBit_Изменение_разрешения_регистрирования_события__0_, 
                regEvent.Name);
            // Only a combined state of 0 turns into true; 1 or 2 turns into false.
            bool newValue = GetRegistrationEnableByAllEnabledInterfaces(regEvent) == 0;

            return new CzgCommand(displayText)
            {
                Action = () =>
                {
                    SetRegistrationEnableByAllEnableClient(regEvent, newValue);
                    // Enabling also sets journal 0, so a newly enabled event lands in the first
                    // journal at once; disabling leaves the journal bits as they are.
                    if (newValue) SetJournal(regEvent, 0, true);
                }
            };
        }

        /// <summary>
        /// Builds a command that flips one journal bit of the event; bitIndex counts from the first
        /// journal column.
        /// </summary>
        private CzgCommand CreateJournalBitCommand(ICZGRegistratorEvent regEvent, int bitIndex)
        {
            // Journal bits stay fixed while the event is disabled, while its registration is off,
            // or while the combined enable state over all interfaces is 0.
            if (!regEvent.Enabled || !regEvent.RegistrationState.GetRegistrationEnable())
                return null;

            if (GetRegistrationEnableByAllEnabledInterfaces(regEvent) == 0)
                return null;

            // Toggle: a cleared bit becomes set and a set bit becomes cleared.
            var newValue = GetJournalEnabled(regEvent, bitIndex) == 0;

            if (!newValue && !regEvent.Enabled && regEvent.RegistrationState.GetRegJournalTrueCount() <= 1)
                return null;

            var displayText = string.Format(
                CultureInfo.CurrentCulture,
                Resources.CZGRegistratorForm_ChangeRegistratorBit_Изменение_регистрирования_события__0_,
                regEvent.Name);

            // The lambda captures regEvent, bitIndex and newValue as computed here, so running the
            // command writes this fixed value instead of toggling again.
            return new CzgCommand(displayText)
            {
                Action = () => SetJournal(regEvent, bitIndex, newValue)
            };
        }

        /// <summary>
        /// Sets or clears the display flag of many events as one command; without a list, all
        /// display events of the group are used.
        /// </summary>
        protected override void ChangeDisplayOfAllEvents(GroupsOfRegistratorGroups regGroup, 
            bool newValue, List<ICZGRegistratorEvent> registratorEvents = null)
        {
            // The empty argument leaves the event-name slot of the caption blank, because the
            // command covers many events.
            var displayText = string.Format(
                CultureInfo.CurrentCulture, 
                Resources.CZGRegistratorForm_ChangeDisplayOfAllEvents, 
                "");
            var command = new CzgCommand(displayText);
            var enabledRegEvents = registratorEvents ?? regGroup.DisplayRegistratorEvents.ToList();

            command.Action = () =>
            {
                // The mode is checked when the command runs, not when it is built.
                if (this.CZGConfig != null && this.CZGConfig.IsRegJournalEnabled())
                {
                    foreach (var regEvent in enabledRegEvents)
                    {
                        var yesOrNoTwoParams = GetAnyJournalEnabled(regEvent);
                        // A non-short-circuit & on two bools: display receives newValue only when
                        // the event has a journal bit set, so "set all" writes false for events
                        // without any journal.
                        SetDisplayByAllEnableClient(regEvent, yesOrNoTwoParams != 0 & newValue);
                    }
                }
                else
                {
                    foreach (var regEvent in enabledRegEvents)
                    {
                        // Outside journal mode, events whose combined registration state is 0 are
                        // skipped and keep their display flag.
                        int value = GetRegistrationByAllEnableClient(regEvent);
                        if (value != 0)
                            SetDisplayByAllEnableClient(regEvent, newValue);
                    }
                }
            };

            // The whole grid is invalidated after execution, since many rows can change.
            command.AfterExecute += (sender, e) => { dtGrdVwRegistratorGroupEvents.Invalidate(); };
            ExecuteCommand(command);
        }

        /// <summary>
        /// Sets or clears journal bit index for many events as one command.
        /// </summary>
        protected void ChangeRegistrationJournalOfAllEvents(GroupsOfRegistratorGroups regGroup, bool newValue, int index, List<ICZGRegistratorEvent> registratorEvents = null)
        {
            // True when more than one journal is enabled in the registrator parameters.
            var moreOneJournal = CZGConfig.RegistratorParameters.JournalItems.Count(x => x.EnabledJournal) > 1;
            var displayText = string.Format(
                    CultureInfo.CurrentCulture,
                    Resources.CZGRegistratorForm_ChangeDisplayOfAllEvents,
                    "");
            var command = new CzgCommand(displayText);
            // Clearing keeps enabled events and events in more than one journal, so a disabled
            // event never loses its only journal; without a list it falls back to the group's
            // enabled events. Setting keeps enabled events, or all events when more than one
            // journal is enabled; the caller shown, contextMenuItemClicked, passes a non-null
            // list.
            var enabledRegEvents = !newValue
                ? (registratorEvents?.Where(x => x.Enabled || x.RegistrationState.GetRegJournalTrueCount() > 1).ToList() ?? regGroup.EnabledRegistratorEvents.ToList())
                : (registratorEvents?.Where(x => x.Enabled || moreOneJournal).ToList() ?? null);
            command.Action = () =>
            {
                foreach (var regEvent in enabledRegEvents)
                {
                    // The bit is written only when registration is enabled on at least one
                    // interface.
                    var value = GetRegistrationEnableByAllEnabledInterfaces(regEvent);
                    if (value != 0)
                        SetJournal(regEvent, index, newValue);
                    // Clearing a journal that was the event's last one also clears its display
                    // flag, which matches CreateDisplayCommand refusing display for events without
                    // journals.
                    if (!newValue && GetAnyJournalEnabled(regEvent) == 0)
                        SetDisplayByAllEnableClient(regEvent, false);
                }
            };

            command.AfterExecute += (sender, e) => { dtGrdVwRegistratorGroupEvents.Invalidate(); };
            ExecuteCommand(command);
        }

        /// <summary>
        /// Builds the row caption as the one-based event number followed by the name.
        /// </summary>
        protected override string GetRegistratorEventTitle(GroupsOfRegistratorGroups regGroup, ICZGRegistratorEvent regEvent, int eventIndex)
        {
            // With reserved inputs by supply block and a subgroup named "Prc", numbering follows
            // the position inside that subgroup; an event outside it gets -1 and so the number 0.
            if (CZGConfig.SupportReservedInputsBySupplyBlock()
                && regGroup.CZGRegistratorGroups.Any(g => g.Name == "Prc"))
            {
                var groupPrc = regGroup.CZGRegistratorGroups.FirstOrDefault(g => g.Name == "Prc");
                eventIndex = groupPrc?.RegistratorEvents.ToList().IndexOf(regEvent) ?? -1;
            }

            // Example: eventIndex 4 and name X give "5:" left-aligned in five characters, a space
            // and the name: "5:    X".
            return string.Format(CultureInfo.CurrentCulture, "{0,-5} {1}", (eventIndex + 1).ToString(CultureInfo.CurrentCulture) + ":", regEvent.Name);
        }

        /// <summary>
        /// Shows the registration enable columns only for the license versions listed below and
        /// hides them otherwise.
        /// </summary>
        protected override void ApplyLicensePermissions()
        {
            if (CZGConfig == null || 0 == dtGrdVwRegistratorGroupEvents.RowCount)
                return;

            // Определение лицензии для закрытия столбца "разрешения регистрирования интервейса" для группы регистрации событий.
            bool blocked = (IsFullGeneratorVersion || IsAllGeneratorVersion ||
                            IsFreeBCIntGeneratorVersion || IsFreeBCGeneratorVersion || IsFreeRPAIntGeneratorVersion);

            // Закрытия столбца "регистрирование интервейса" для регистратора по всем интерфейсам.
            for (int intf = 0; intf < CZGConfig.InterfaceList.EnabledInterfaces.Count + 1; intf++)
            {
                // The loop runs once more than there are enabled interfaces. With the display
                // column, enable columns step by three (1, 4, 7); otherwise by two, so two
                // interfaces give columns 1, 3 and 5.
                if (RegMaskLCDEnabled && HasHorizontalDisplay)
                {
                    // The bound check keeps the index inside the grid when there are fewer
                    // columns, as in journal mode.
                    if (dtGrdVwRegistratorGroupEvents.Columns.Count > (1 + intf * 3))
                        dtGrdVwRegistratorGroupEvents.Columns[1 + intf * 3].Visible = blocked; //другой индекс столбца из за дисплея
                                                                                               //каждоая третья колонка
                }
                else
                {
                    if (dtGrdVwRegistratorGroupEvents.Columns.Count > (1 + (intf << 1)))
                        dtGrdVwRegistratorGroupEvents.Columns[1 + (intf << 1)].Visible = blocked;
                }
            }

            // The header row stays visible when the license allows the columns, when the display
            // mask is on, or when any column is still visible.
            dtGrdVwRegistratorGroupEvents.Rows[RegistrationStateHeaderRowIndex].Visible
                = (blocked || RegMaskLCDEnabled) ||
                  (dtGrdVwRegistratorGroupEvents.Columns.OfType<DataGridViewColumn>().Count(a => a.Visible) >= 1);
        }

        /// <summary>
        /// Handles left-click toggles, right-click menus and the row highlight that follows clicks
        /// on event names.
        /// </summary>
        protected override void dtGrdVwRegistratorGroupEvents_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (dtGrdVwRegistratorGroupEvents.ReadOnly || dtGrdVwRegistratorGroupEvents.Columns[e.ColumnIndex].ReadOnly)
                return;

            // A plain click outside the Shift selection (another column, or a row not in it) drops
            // it; clicking inside keeps it so the context menu can act on it.
            if (_shiftlist.Any() && !Control.ModifierKeys.Equals(Keys.Shift) && (!_shiftlist.Values.Contains(e.ColumnIndex) || !_shiftlist.Keys.Contains(e.RowIndex)))
            {
                _shiftlist.Clear();
                dtGrdVwRegistratorGroupEvents.Refresh();
            }

            // Toggles only on data rows outside the name column, when access is not read-only and
            // Shift is not held.
            if (e.Button == MouseButtons.Left && e.RowIndex >= FirstRegistrationDataRowIndex && e.ColumnIndex >= 1
                && UserAccessMode != CzgViewUserAccessMode.ReadOnly && !Control.ModifierKeys.Equals(Keys.Shift))
            {
                if (CZGConfig.IsRegJournalEnabled())
                    ChangeRegistratorBitJournal(e.RowIndex, e.ColumnIndex);
                else
                    ChangeRegistratorBit(e.RowIndex, e.ColumnIndex);
            }
            else if (e.Button == MouseButtons.Right && e.ColumnIndex >= 1 && UserAccessMode != CzgViewUserAccessMode.ReadOnly
                && dtGrdVwRegistratorGroupEvents.RowCount > (InterfEnabled ? 2 : 1))
            {
                // The column is stored in the menu's Tag; contextMenuItemClicked casts it back to
                // int.
                contextMenu.Tag = e.ColumnIndex;
                contextMenu.Show(dtGrdVwRegistratorGroupEvents, dtGrdVwRegistratorGroupEvents.PointToClient(MousePosition));
                // The menu items read as range actions while a Shift selection exists and as "all"
                // actions otherwise.
                tlStrpMnuItmSetAll.Text = (e.Button.Equals(MouseButtons.Right) && _shiftlist.Any()) ? Resources.RegistratorView2_Install : Resources.RegistratorView2_InstallAll;
                tlStrpMnuItmClearAll.Text = (e.Button.Equals(MouseButtons.Right) && _shiftlist.Any()) ? Resources.RegistratorView2_Reset : Resources.RegistratorView2_ResetAll;
            }

            // The old highlighted row is saved before it may be replaced, so CellFormatting can
            // clear it.
            _rowIndexOldPaint = _rowIndexPaint;
            _selectedRow = e.Button == MouseButtons.Left && e.ColumnIndex == 0 && e.RowIndex > 0;
            // Only clicks in the name column on rows above 0 move the highlight; other clicks keep
            // the current row.
            _rowIndexPaint = e.ColumnIndex == 0 && e.RowIndex > 0 ? e.RowIndex : _rowIndexPaint;
        }

        /// <summary>
        /// Decides per cell whether it shows as changed, read-only or Shift-selected, and keeps the
        /// clicked-row highlight. Shift-selection blue has first priority, then the changed color,
        /// then the read-only color.
        /// </summary>
        protected override void dtGrdVwRegistratorGroupEvents_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (SelectedRegistratorGroup == null)
                return;

            // Header rows give a negative eventIndex and keep the default colors.
            int eventIndex = e.RowIndex - FirstRegistrationDataRowIndex;
            bool changed = false;
            // Without enabled interfaces every cell starts read-only.
            bool readOnly = !IsExistEnabledInterfaces;

            if (CZGConfig != null && CZGConfig.IsRegJournalEnabled())
            {
                if (e.ColumnIndex >= 1 && eventIndex >= 0)
                {
                    var regEvent = GetRegEvent(eventIndex);
                    if (e.ColumnIndex == 1)
                    {
                        // The enable column is editable only when registration is allowed, the
                        // column and event are not locked, and an Imos event's discrete signal, if
                        // any, allows registration.
                        changed = GetRegistrationEnableChangedByAllEnableClient(regEvent);
                        readOnly = !(regEvent.RegistrationAllowed && !(dtGrdVwRegistratorGroupEvents.Columns[e.ColumnIndex].ReadOnly || !regEvent.Enabled)
                            && !(regEvent is CzgImosRegistratorEvent2 && ((CzgImosRegistratorEvent2)regEvent).Imos.DiscreteSignal != null && !((CzgImosRegistratorEvent2)regEvent).Imos.DiscreteSignal.RegistrationEnabled()));
                    }
                    else if (e.ColumnIndex == ShowOnDisplayColumnIndex)
                    {
                        changed = GetDisplayChangedByAllEnableClient(regEvent);
                        // The display column locks only in the all-generator version, and only
                        // while registration is off on all interfaces.
                        readOnly = (GetRegistrationEnableByAllEnabledInterfaces(regEvent) == 0) && IsAllGeneratorVersion;
                    }
                    else
                    {
                        // Journal cells use the first read-only rule unless more than one journal
                        // is enabled and the event is in more than one journal, with the event
                        // outside the all-generator version, shown in ARM or not registerable. The
                        // first rule locks a set bit of a disabled event that is in only one
                        // journal and locks the whole row when registration is off; the second
                        // locks only when registration is off on all interfaces or an Imos signal
                        // forbids registration.
                        changed = regEvent.RegistrationState.JournalRegistrationChanged(e.ColumnIndex - RegJournalColumnIndex);
                        //если не режим с ОМП, значит еще может быть регистрация во флешку, поэтому только для режима ОМП должен быть журнал
                        if (!((!IsAllGeneratorVersion || regEvent.ShowInARM || !regEvent.Registerable)
                            && regEvent.RegistrationState.GetRegJournalTrueCount() > 1) ||
                            CZGConfig.RegistratorParameters.JournalItems.Count(x => x.EnabledJournal) <= 1)
                            readOnly = (GetJournalEnabled(regEvent, e.ColumnIndex - RegJournalColumnIndex) != 0
                                       && !(regEvent.Enabled || GetCountTruesInTheJournal(regEvent) > 1))
                                       || !regEvent.RegistrationState.GetRegistrationEnable();
                        else
                        {
                            readOnly = GetRegistrationEnableByAllEnabledInterfaces(regEvent) == 0
                                       || regEvent is CzgImosRegistratorEvent2 &&
                                       ((CzgImosRegistratorEvent2)regEvent).Imos.DiscreteSignal != null &&
                                       !((CzgImosRegistratorEvent2)regEvent).Imos.DiscreteSignal.RegistrationEnabled();
                        }
                    }

                    // An empty list of enabled interfaces overrides all the rules above.
                    if (_interfaceList.EnabledInterfaces.IsEmpty())
                        readOnly = true;

                    // Shift-selected cells get DodgerBlue on the cell's own Style, which stays
                    // until the reset code at the end of this method or a new selection clears it.
                    if (_shiftlist.Any() && _shiftlist.Values.Contains(e.ColumnIndex) && _shiftlist.Keys.Contains(e.RowIndex))
                    {
                        dtGrdVwRegistratorGroupEvents[e.ColumnIndex, e.RowIndex].Style.BackColor = Color.DodgerBlue;
                    }

                    // The changed color never replaces the selection blue.
                    if (changed && !e.CellStyle.BackColor.Equals(Color.DodgerBlue))
                    {
                        e.CellStyle.BackColor = CZGRegistratorForm.ChangedCellBackColor;
                    }

                    // In journal mode the read-only color has the lowest priority and never hides
                    // the changed color.
                    if ((dtGrdVwRegistratorGroupEvents.ReadOnly || readOnly) && !e.CellStyle.BackColor.Equals(Color.DodgerBlue)
                        && e.CellStyle.BackColor != CZGRegistratorForm.ChangedCellBackColor)
                    {
                        e.CellStyle.BackColor = CZGLib.Features.ReadOnlyCellBackColor;
                    }

                }
            }
            else
            {
                if (IsExistEnabledInterfaces && e.ColumnIndex >= 1 && eventIndex >= 0)
                {
                    // Without the display column, odd columns (1, 3, 5) are enable columns and
                    // even ones registration columns; with it only column 1 is. Column 4 gives
                    // interfIndex (4 - 1) / 2 = 1.
                    bool isReg = !RegMaskLCDEnabled || !HasHorizontalDisplay ? (e.ColumnIndex - 1) % 2 == 0 : e.ColumnIndex - 1 == 0;
                    int interfIndex = (e.ColumnIndex - 1) / 2;
                    var regEvent = GetRegEvent(eventIndex);
                    // Columns past the last enabled interface, or all columns when interfaces are
                    // not shown, use the values combined over all interfaces.
                    if (InterfEnabled && interfIndex < _interfaceList.EnabledInterfaces.Count)
                    {
                        var interf = _interfaceList.EnabledInterfaces[interfIndex];
                        if (isReg)
                        {
                            changed = regEvent.RegistrationState.RegistrationEnableChanged(interf);
                            // Per interface, the enable column locks when registration is not
                            // allowed or the event is disabled.
                            readOnly = !regEvent.RegistrationAllowed || !regEvent.Enabled;
                        }
                        else if (e.ColumnIndex == ShowOnDisplayColumnIndex)
                        {
                            changed = regEvent.RegistrationState.DisplayChanged(interf);
                            // The display flag of an interface is read-only until registration is
                            // enabled on that interface.
                            readOnly = !regEvent.RegistrationState.GetRegistrationEnable(interf);
                        }
                        else
                        {
                            changed = regEvent.RegistrationState.RegistrationChanged(interf);
                            // The registration flag needs registration enabled on that interface
                            // and an enabled event.
                            readOnly = !regEvent.RegistrationState.GetRegistrationEnable(interf) || !regEvent.Enabled;
                        }
                    }
                    else
                    {
                        if (isReg)
                        {
                            // The combined enable column also locks when an Imos event's discrete
                            // signal forbids registration.
                            changed = GetRegistrationEnableChangedByAllEnableClient(regEvent);
                            readOnly = !regEvent.RegistrationAllowed || !regEvent.Enabled;
                            //Если запрет на редактирование флага сработал в Imos, то мы в журнал ничего не запишем
                            if (regEvent is CzgImosRegistratorEvent2 && ((CzgImosRegistratorEvent2)regEvent).Imos.DiscreteSignal != null && !((CzgImosRegistratorEvent2)regEvent).Imos.DiscreteSignal.RegistrationEnabled())
                                readOnly = true;
                        }
                        else if (e.ColumnIndex == ShowOnDisplayColumnIndex)
                        {
                            changed = GetDisplayChangedByAllEnableClient(regEvent);
                            // The combined display column locks while registration is off on all
                            // interfaces.
                            readOnly = GetRegistrationEnableByAllEnabledInterfaces(regEvent) == 0;
                        }
                        else
                        {
                            // The combined registration column needs registration on at least one
                            // interface, an enabled event and no Imos block.
                            changed = GetRegistrationChangedByAllEnableClient(regEvent);
                            readOnly = GetRegistrationEnableByAllEnabledInterfaces(regEvent) == 0 || !regEvent.Enabled;
                            //Если запрет на редактирование флага сработал в Imos, то мы в журнал ничего не запишем
                            if (regEvent is CzgImosRegistratorEvent2 && ((CzgImosRegistratorEvent2)regEvent).Imos.DiscreteSignal != null && !((CzgImosRegistratorEvent2)regEvent).Imos.DiscreteSignal.RegistrationEnabled())
                                readOnly = true;
                        }
                    }
                }

                // Same selection marking as in journal mode.
                if (_shiftlist.Any() && _shiftlist.Values.Contains(e.ColumnIndex) && _shiftlist.Keys.Contains(e.RowIndex))
                {
                    dtGrdVwRegistratorGroupEvents[e.ColumnIndex, e.RowIndex].Style.BackColor = Color.DodgerBlue;
                }

                if (changed && !e.CellStyle.BackColor.Equals(Color.DodgerBlue))
                {
                    e.CellStyle.BackColor = CZGRegistratorForm.ChangedCellBackColor;
                }

                // Unlike journal mode, here the read-only color also replaces the changed color;
                // only selection blue is kept.
                if ((dtGrdVwRegistratorGroupEvents.ReadOnly || readOnly) && !e.CellStyle.BackColor.Equals(Color.DodgerBlue))
                {
                    e.CellStyle.BackColor = CZGLib.Features.ReadOnlyCellBackColor;
                }
            }

            //индикация выбранной строчки
            if (_selectedRow)
            {
                // A click on a name empties the Shift selection and paints the clicked row blue in
                // the column being formatted, so the whole row turns blue as each of its cells is
                // formatted.
                _shiftlist.Clear();
                if (_rowIndexPaint < dtGrdVwRegistratorGroupEvents.Rows.Count && _rowIndexPaint > 0)
                {
                    dtGrdVwRegistratorGroupEvents.Rows[_rowIndexPaint].Cells[e.ColumnIndex].Style.BackColor = Color.DodgerBlue;
                }

                // The previous row loses its blue once the highlight has moved to another row.
                if (!_rowIndexOldPaint.Equals(_rowIndexPaint) && _rowIndexOldPaint < dtGrdVwRegistratorGroupEvents.Rows.Count)
                {
                    dtGrdVwRegistratorGroupEvents.Rows[_rowIndexOldPaint].Cells[e.ColumnIndex].Style.BackColor = Color.Empty;
                }

            }
            else if (_rowIndexPaint < dtGrdVwRegistratorGroupEvents.Rows.Count && (!_shiftlist.Any()
                            || (_shiftlist.Any() && (!_shiftlist.ContainsKey(_rowIndexPaint)) || !_shiftlist.Values.First().Equals(e.ColumnIndex))))
            {
                // Without a new row click, the highlighted row's cell loses its blue unless that
                // row is in the Shift selection and this is the selection's column.
                dtGrdVwRegistratorGroupEvents.Rows[_rowIndexPaint].Cells[e.ColumnIndex].Style.BackColor = Color.Empty;
            }

            // Blue left on any other row outside the Shift selection is reset, so only the
            // highlighted row and the selected range stay blue.
            if (dtGrdVwRegistratorGroupEvents.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor.Equals(Color.DodgerBlue)
                && e.RowIndex != _rowIndexPaint && (!_shiftlist.Any() ||
                    (_shiftlist.Any() && !_shiftlist.ContainsKey(e.RowIndex))))
            {
                dtGrdVwRegistratorGroupEvents.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.Empty;
            }
        }

        /// <summary>
        /// Applies "set" or "reset" from the context menu to the column that was right-clicked, for
        /// the whole group or for the Shift selection only.
        /// </summary>
        protected override void contextMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            var ctnm = (ContextMenuStrip)sender;
            var columnIndex = (int)ctnm.Tag;
            var isRegJournalEnabled = CZGConfig.IsRegJournalEnabled();
            // Equals journal mode or (display present and display mask on): then only column 1 is
            // an enable column; otherwise odd columns are.
            var isReg = !(!isRegJournalEnabled && (!HasHorizontalDisplay || !RegMaskLCDEnabled)) ? columnIndex - 1 == 0 : (columnIndex - 1) % 2 == 0;
            var interfIndex = (columnIndex - 1) / 2;

            // Menu items other than set-all and clear-all do nothing.
            if (e.ClickedItem != tlStrpMnuItmClearAll && e.ClickedItem != tlStrpMnuItmSetAll)
                return;

            // Every item except clear-all sets the flag.
            bool newValue = e.ClickedItem != tlStrpMnuItmClearAll;
            // Starts from the group's display events with registration allowed; journal mode with
            // the all-generator version adds the hidden events.
            List<ICZGRegistratorEvent> enabledRegEvents = isRegJournalEnabled && IsAllGeneratorVersion ?
                SelectedRegistratorGroup.DisplayRegistratorAndHideEvents.Where(events => events.RegistrationAllowed).ToList()
                : SelectedRegistratorGroup.DisplayRegistratorEvents.Where(events => events.RegistrationAllowed).ToList();

            // Outside journal mode, disabled events are dropped for every column except the
            // display column.
            if (columnIndex != ShowOnDisplayColumnIndex && !isRegJournalEnabled)
                enabledRegEvents = enabledRegEvents.Where(reg => reg.Enabled).ToList();

            // A Shift selection replaces the list with the events of the selected rows in this
            // column; if none of them pass the filter, nothing happens.
            if (_shiftlist.Any())
            {
                enabledRegEvents = (isRegJournalEnabled && IsAllGeneratorVersion) ? _shiftlist.Where(a => a.Value.Equals(columnIndex))
                        .Select(a => GetRegEvent(a.Key - FirstRegistrationDataRowIndex))
                        .Where(events => events.RegistrationAllowed).ToList()
                    : _shiftlist.Where(a => a.Value.Equals(columnIndex))
                        .Select(a => GetRegEvent(a.Key - FirstRegistrationDataRowIndex))
                        .Where(events => events.RegistrationAllowed && (events.Enabled || isRegJournalEnabled || columnIndex == ShowOnDisplayColumnIndex)).ToList();
                if (!enabledRegEvents.Any())
                    return;
            }

            // Columns that belong to a shown interface change that interface only; the rest change
            // the values on all interfaces.
            if (interfIndex < _interfaceList.EnabledInterfaces.Count && InterfEnabled)
            {
                var interf = _interfaceList.EnabledInterfaces[interfIndex];
                if (isReg)
                    ChangeRegistrationEnableOfAllEvents(SelectedRegistratorGroup, interf, newValue, enabledRegEvents);
                else
                    ChangeRegistrationOfAllEvents(SelectedRegistratorGroup, interf, newValue, enabledRegEvents);
            }
            else
            {
                // Column kinds are tested in this order: enable, display, journal and finally
                // registration.
                if (isReg)
                    ChangeRegistrationEnableOfAllEvents(SelectedRegistratorGroup, newValue, enabledRegEvents);
                else if (HasHorizontalDisplay && RegMaskLCDEnabled && columnIndex == ShowOnDisplayColumnIndex)
                    ChangeDisplayOfAllEvents(SelectedRegistratorGroup, newValue, enabledRegEvents);
                else if (isRegJournalEnabled && columnIndex >= RegJournalColumnIndex)
                {
                    // Journal number counted from the first journal column, as in the toggle code.
                    int index = columnIndex - RegJournalColumnIndex;
                    ChangeRegistrationJournalOfAllEvents(SelectedRegistratorGroup, newValue, index, enabledRegEvents);
                }
                else
                    ChangeRegistrationOfAllEvents(SelectedRegistratorGroup, newValue, enabledRegEvents);
            }
        }

        /// <summary>
        /// After the base selection handling, resets the row highlight and Shift selection and
        /// locks or frees the enable column for the new group.
        /// </summary>
        protected override void trVwRegistratorGroup_AfterSelect(object sender, TreeViewEventArgs e)
        {
            base.trVwRegistratorGroup_AfterSelect(sender, e);
            // 0 means no highlighted row for the new group.
            _rowIndexPaint = 0;

            //Группы регистратора недоступны для записи, они формируются программой
            GroupsOfRegistratorGroups selectedGroup = (GroupsOfRegistratorGroups)trVwRegistratorGroup.SelectedNode.Tag;
            // In the free generator version, column 1 is read-only except for the GooseInRaw and
            // GooseIn groups; in other versions it stays editable.
            CZGRegistratorGroup firstCZGRegGroup = selectedGroup.CZGRegistratorGroups.FirstOrDefault();
            if (firstCZGRegGroup != null)
                dtGrdVwRegistratorGroupEvents.Columns[1].ReadOnly = firstCZGRegGroup.Name != "GooseInRaw" && firstCZGRegGroup.Name != "GooseIn" && IsFreeGeneratorVersion;

            // Moves the current cell to the top-left visible cell, so a row index from the old
            // group is not carried over.
            dtGrdVwRegistratorGroupEvents.CurrentCell = dtGrdVwRegistratorGroupEvents.FirstDisplayedCell;
            _shiftlist.Clear();
        }

        /// <summary>
        /// Handles the keyboard: Space toggles the current cell, Shift extends a range selection,
        /// and moving keys end the row highlight.
        /// </summary>
        protected override void dtGrdVwRegistratorGroupEvents_KeyDown(object sender, KeyEventArgs e)
        {
            if (dtGrdVwRegistratorGroupEvents.ReadOnly)
                return;

            // Same toggle as a left click, with CurrentCellAddress X as column and Y as row.
            if (e.KeyCode == Keys.Space && UserAccessMode != CzgViewUserAccessMode.ReadOnly)
            {
                if (CZGConfig.IsRegJournalEnabled())
                    ChangeRegistratorBitJournal(dtGrdVwRegistratorGroupEvents.CurrentCellAddress.Y, dtGrdVwRegistratorGroupEvents.CurrentCellAddress.X);
                else
                    ChangeRegistratorBit(dtGrdVwRegistratorGroupEvents.CurrentCellAddress.Y, dtGrdVwRegistratorGroupEvents.CurrentCellAddress.X);
            }

            var dataGridView = sender as DataGridView;
            // With Shift held and the current cell outside the name column and row 0, the Shift
            // range is extended to the current row.
            if (Control.ModifierKeys.Equals(Keys.Shift) && dataGridView != null && dataGridView.CurrentCellAddress.X > 0 && dataGridView.CurrentCellAddress.Y > 0)
            {
                KeyDownShift(dataGridView.CurrentCellAddress.X, dataGridView.CurrentCellAddress.Y);
            }

            // Tab, Up and Down leave the highlighted row; the old row is saved so CellFormatting
            // can reset its blue.
            if (e.KeyCode.Equals(Keys.Tab) || e.KeyCode.Equals(Keys.Down) || e.KeyCode.Equals(Keys.Up))
            {
                _rowIndexOldPaint = _rowIndexPaint;
                _rowIndexPaint = 0;
            }
        }

        /// <summary>
        /// Draws every cell kind itself and sets Handled so the grid's default painting is skipped.
        /// The branches cover event names, merged header cells, column captions and data marks.
        /// </summary>
        protected override void dtGrdVwRegistratorGroupEvents_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // The background is filled with the color chosen in CellFormatting before anything
            // else, so changed, read-only and selection colors show under the drawing.
            ClearCell(e.Graphics, e.CellBounds, e.CellStyle.BackColor);

            int eventIndex = e.RowIndex - FirstRegistrationDataRowIndex;

            // Имена событий
            if (e.ColumnIndex == 0 && eventIndex >= 0)
            {
                // The current row's name is drawn with the selection colors.
                Color colorText = e.CellStyle.ForeColor;
                if (e.RowIndex == dtGrdVwRegistratorGroupEvents.CurrentCellAddress.Y)
                {
                    colorText = e.CellStyle.SelectionForeColor;
                    ClearCell(e.Graphics, e.CellBounds, e.CellStyle.SelectionBackColor);
                }
                DrawHorizontalTextInCell(e.Graphics, e.Value.ToString(), e.CellBounds, e.CellStyle.Font, colorText);
                DrawHorizontCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 1);
                DrawVerticalCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 2);
                e.Handled = true;
            }
            else if (e.ColumnIndex == 0 && (e.RowIndex == InterfaceNameRowIndex || e.RowIndex == RegistrationStateHeaderRowIndex))
            {
                // Интерфейсы для получения списка заголовков
                var rect = dtGrdVwRegistratorGroupEvents.GetCellDisplayRectangle(0, InterfEnabled ? InterfaceNameRowIndex : RegistrationStateHeaderRowIndex, true);
                // When interfaces are shown, the name column's header covers both header rows and
                // is drawn as one rectangle.
                if (InterfEnabled)
                    rect.Height = rect.Height + dtGrdVwRegistratorGroupEvents.GetCellDisplayRectangle(0, RegistrationStateHeaderRowIndex, true).Height;
                DrawHorizontCellGrid(e.Graphics, rect, dtGrdVwRegistratorGroupEvents.GridColor, 2);
                DrawVerticalCellGrid(e.Graphics, rect, dtGrdVwRegistratorGroupEvents.GridColor, 2);
                e.Handled = true;
            }
            else if (e.RowIndex == InterfaceNameRowIndex && e.ColumnIndex >= 1)
            {
                // Each column pair is drawn as one merged cell: column 4 gives interfIndex 1,
                // pairing columns 3 and 4, and the rectangle starts at column 3's left and spans
                // both widths. Both cells of a pair paint the same rectangle.
                int interfIndex = (e.ColumnIndex - 1) / 2;
                Rectangle rect = dtGrdVwRegistratorGroupEvents.GetCellDisplayRectangle(1 + interfIndex * 2 + 1, InterfaceNameRowIndex, true);
                int last = dtGrdVwRegistratorGroupEvents.GetCellDisplayRectangle(1 + interfIndex * 2, InterfaceNameRowIndex, true).Width;
                rect.Width = rect.Width + last;
                rect.Location = new Point(rect.Left - last, rect.Top);
                DrawHorizontCellGrid(e.Graphics, rect, dtGrdVwRegistratorGroupEvents.GridColor, 1);
                DrawVerticalCellGrid(e.Graphics, rect, dtGrdVwRegistratorGroupEvents.GridColor, 2);
                // An index past the last enabled interface labels the extra pair with the "all"
                // caption.
                if (interfIndex < _interfaceList.EnabledInterfaces.Count)
                {
                    var interf = _interfaceList.EnabledInterfaces[interfIndex];
                    DrawVerticalTextInCell(e.Graphics, interf.Name, rect, e.CellStyle.Font, e.CellStyle.ForeColor);
                }
                else
                {
                    //Отрисовка столбца выбора всех
                    DrawVerticalTextInCell(e.Graphics, Properties.Resources.CZGRegistratorForm_dtGrdVwRegistratorGroupEvents_CellPainting_ВСЕ, rect, e.CellStyle.Font, e.CellStyle.ForeColor);
                }

                e.Handled = true;
            }
            else if (CZGConfig != null && CZGConfig.IsRegJournalEnabled() && e.ColumnIndex == 1 && e.RowIndex == 0)
            {
                // Journal mode captions in row 0; the caption of the current column uses the
                // selection colors.
                Color colorText = e.CellStyle.ForeColor;
                if (e.ColumnIndex == dtGrdVwRegistratorGroupEvents.CurrentCellAddress.X)
                {
                    colorText = e.CellStyle.SelectionForeColor;
                    ClearCell(e.Graphics, e.CellBounds, e.CellStyle.SelectionBackColor);
                }
                DrawHorizontCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 2);
                DrawVerticalCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 1);
                DrawVerticalTextInCell(e.Graphics, Resources.CZGRegistratorForm_RegistrationEnableColumnCaption_Разрешение, e.CellBounds, e.CellStyle.Font, colorText);
                e.Handled = true;
            }
            else if (CZGConfig != null && CZGConfig.IsRegJournalEnabled() && e.ColumnIndex == ShowOnDisplayColumnIndex && e.RowIndex == 0 && RegMaskLCDEnabled && HasHorizontalDisplay)
            {
                Color colorText = e.CellStyle.ForeColor;
                if (e.ColumnIndex == dtGrdVwRegistratorGroupEvents.CurrentCellAddress.X)
                {
                    colorText = e.CellStyle.SelectionForeColor;
                    ClearCell(e.Graphics, e.CellBounds, e.CellStyle.SelectionBackColor);
                }
                DrawHorizontCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 2);
                DrawVerticalCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 1);
                DrawVerticalTextInCell(e.Graphics, Resources.RegistratorView2_ShowOnDisplayColumn, e.CellBounds, e.CellStyle.Font, colorText);
                e.Handled = true;
            }
            else if (CZGConfig != null && CZGConfig.IsRegJournalEnabled() && e.ColumnIndex >= RegJournalColumnIndex && e.RowIndex == 0)
            {
                Color colorText = e.CellStyle.ForeColor;
                if (e.ColumnIndex == dtGrdVwRegistratorGroupEvents.CurrentCellAddress.X)
                {
                    colorText = e.CellStyle.SelectionForeColor;
                    ClearCell(e.Graphics, e.CellBounds, e.CellStyle.SelectionBackColor);
                }
                DrawHorizontCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 2);
                DrawVerticalCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 1);
                // The caption combines RegistratorColumnJournal with the name of journal column -
                // 3.
                DrawVerticalTextInCell(e.Graphics, string.Format(Resources.RegistratorColumnJournal, CZGConfig.RegistratorParameters.JournalItems[e.ColumnIndex - RegJournalColumnIndex].Name), e.CellBounds, e.CellStyle.Font, colorText);
                e.Handled = true;
            }
            else if (CZGConfig != null && !CZGConfig.IsRegJournalEnabled() && RegMaskLCDEnabled &&
                     e.ColumnIndex == ShowOnDisplayColumnIndex && e.RowIndex == RegistrationStateHeaderRowIndex)
            {
                Color colorText = e.CellStyle.ForeColor;
                if (e.ColumnIndex == dtGrdVwRegistratorGroupEvents.CurrentCellAddress.X)
                {
                    colorText = e.CellStyle.SelectionForeColor;
                    ClearCell(e.Graphics, e.CellBounds, e.CellStyle.SelectionBackColor);
                }
                DrawHorizontCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 2);
                DrawVerticalCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 1);
                DrawVerticalTextInCell(e.Graphics, Resources.RegistratorView2_ShowOnDisplayColumn, e.CellBounds, e.CellStyle.Font, colorText);
                e.Handled = true;
            }
            else if (CZGConfig != null && !CZGConfig.IsRegJournalEnabled() && e.ColumnIndex >= 1 && e.RowIndex == RegistrationStateHeaderRowIndex)
            {
                // Captions for the per-interface pairs outside journal mode.
                Color colorText = e.CellStyle.ForeColor;
                if (e.ColumnIndex == dtGrdVwRegistratorGroupEvents.CurrentCellAddress.X)
                {
                    colorText = e.CellStyle.SelectionForeColor;
                    ClearCell(e.Graphics, e.CellBounds, e.CellStyle.SelectionBackColor);
                }
                DrawHorizontCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 2);
                // Enable columns get a thin right line and registration columns a thick one, which
                // closes each pair visually.
                bool isReg = (e.ColumnIndex - 1) % 2 == 0;
                if (isReg)
                {
                    DrawVerticalCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 1);
                    DrawVerticalTextInCell(e.Graphics, Resources.CZGRegistratorForm_RegistrationEnableColumnCaption_Разрешение, e.CellBounds, e.CellStyle.Font, colorText);
                }
                else
                {
                    DrawVerticalCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 2);
                    DrawVerticalTextInCell(e.Graphics, Resources.CZGRegistratorForm_RegistrationColumnCaption_Регистрация, e.CellBounds, e.CellStyle.Font, colorText);
                }
                e.Handled = true;
            }
            else if (e.ColumnIndex >= 1 && eventIndex >= 0)
            {
                // Data cells; column classification is the same as in CellFormatting.
                bool isReg = !RegMaskLCDEnabled || !HasHorizontalDisplay ? (e.ColumnIndex - 1) % 2 == 0 : e.ColumnIndex - 1 == 0;
                int interfIndex = (e.ColumnIndex - 1) / 2;
                var regEvent = GetRegEvent(eventIndex);

                // 0 draws no mark, 1 the normal mark and 2 the third-state mark; a getter value
                // outside 0 to 2 leaves 0.
                int state = 0;
                if (InterfEnabled && interfIndex < _interfaceList.EnabledInterfaces.Count)
                {
                    var interf = _interfaceList.EnabledInterfaces[interfIndex];

                    if (isReg)
                    {
                        // Per-interface flags only give 0 or 1.
                        if (regEvent.RegistrationState.GetRegistrationEnable(interf)) state = 1;
                    }
                    else
                    {
                        if (regEvent.RegistrationState.GetRegistration(interf)) state = 1;
                    }
                }
                else
                {
                    // Все интерфейсы
                    if (CZGConfig != null && CZGConfig.IsRegJournalEnabled())
                    {
                        // In journal mode, column 1 shows combined enable, the display column
                        // combined display, and other columns one journal bit, which is only 0 or
                        // 1.
                        if (e.ColumnIndex == 1)
                            switch (GetRegistrationEnableByAllEnabledInterfaces(regEvent))
                            {
                                case 0:
                                    break;
                                case 1:
                                    state = 1;
                                    break;
                                case 2:
                                    state = 2;
                                    break;
                            }
                        else if (HasHorizontalDisplay && RegMaskLCDEnabled && e.ColumnIndex == ShowOnDisplayColumnIndex)
                        {
                            switch (GetDisplayByAllEnabledInterfaces(regEvent))
                            {
                                case 0:
                                    break;
                                case 1:
                                    state = 1;
                                    break;
                                case 2:
                                    state = 2;
                                    break;
                            }
                        }
                        else
                        {
                            switch (GetJournalEnabled(regEvent, e.ColumnIndex - RegJournalColumnIndex))
                            {
                                case 0:
                                    break;
                                case 1:
                                    state = 1;
                                    break;
                                case 2:
                                    state = 2;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Outside journal mode the extra pair and the display column use the
                        // values combined over all interfaces.
                        if (isReg)
                        {
                            switch (GetRegistrationEnableByAllEnabledInterfaces(regEvent))
                            {
                                case 0:
                                    break;
                                case 1:
                                    state = 1;
                                    break;
                                case 2:
                                    state = 2;
                                    break;
                            }
                        }
                        else if (HasHorizontalDisplay && RegMaskLCDEnabled && e.ColumnIndex == ShowOnDisplayColumnIndex)
                        {
                            switch (GetDisplayByAllEnabledInterfaces(regEvent))
                            {
                                case 0:
                                    break;
                                case 1:
                                    state = 1;
                                    break;
                                case 2:
                                    state = 2;
                                    break;
                            }
                        }
                        else
                        {
                            switch (GetRegistrationByAllEnableClient(regEvent))
                            {
                                case 0:
                                    break;
                                case 1:
                                    state = 1;
                                    break;
                                case 2:
                                    state = 2;
                                    break;
                            }
                        }
                    }
                }

                Color backColor = e.CellStyle.BackColor;
                // Cleared again with the cell style color before the marks are drawn.
                ClearCell(e.Graphics, e.CellBounds, backColor);

                // The current cell gets a selection frame under its mark.
                if (e.ColumnIndex == dtGrdVwRegistratorGroupEvents.CurrentCellAddress.X &&
                    e.RowIndex == dtGrdVwRegistratorGroupEvents.CurrentCellAddress.Y)
                {
                    DrawDataCellSelection(e.Graphics, e.CellBounds);
                }

                switch (state)
                {
                    case 0:
                        break;
                    case 1:
                        MarkCell(e.Graphics, e.CellBounds);
                        break;
                    case 2:
                        MarkThirdStateCell(e.Graphics, e.CellBounds);
                        break;
                }

                DrawHorizontCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, 1);
                // Thick right line after registration columns, thin after enable columns.
                DrawVerticalCellGrid(e.Graphics, e.CellBounds, dtGrdVwRegistratorGroupEvents.GridColor, isReg ? 1 : 2);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Returns the height of the header row as the width of the longest caption drawn there
        /// vertically.
        /// </summary>
        protected override int GetRegistratorStateRowHeight()
        {
            // The base result is not used; only the measurements below decide the height.
            base.GetRegistratorStateRowHeight();
            using (var g = dtGrdVwRegistratorGroupEvents.CreateGraphics())
            {
                var size1 = g.MeasureString(Properties.Resources.CZGRegistratorForm_RegistrationEnableColumnCaption_Разрешение,
                                 dtGrdVwRegistratorGroupEvents.Font).Width;
                var size2 = g.MeasureString(Properties.Resources.CZGRegistratorForm_RegistrationColumnCaption_Регистрация,
                                 dtGrdVwRegistratorGroupEvents.Font).Width;
                // Start from the wider of the enable and registration captions.
                int localSize = Convert.ToInt32(Math.Max(size1, size2));
                if (RegMaskLCDEnabled && HasHorizontalDisplay)
                {
                    var size3 = g.MeasureString(Resources.RegistratorView2_ShowOnDisplayColumn,
                        dtGrdVwRegistratorGroupEvents.Font).Width;
                    localSize = Convert.ToInt32(Math.Max(localSize, size3));
                }
                var config = CZGConfig;
                if (config != null && config.IsRegJournalEnabled())
                {
                    for (int i = 0; i < config.RegistratorParameters.CountJournal; i++)
                    {
                        // Journal captions get 30 pixels more than their name, since the name is
                        // drawn inside the RegistratorColumnJournal text.
                        var size = g.MeasureString(config.RegistratorParameters.JournalItems[i].Name, 
                                dtGrdVwRegistratorGroupEvents.Font).Width + 30;
                        if (size > localSize)
                            localSize = Convert.ToInt32(Math.Max(size, size2));
                    }
                }
                // Example: captions 80 and 95 wide give 95; a journal name of 70 gives 100, which
                // is larger, so 100 + 20 = 120 is returned.
                return localSize + 20;
            }
        }

        /// <summary>
        /// Rebuilds _shiftlist as rows from the anchor to rowIndex in one column; keys are rows and
        /// every value is that same column.
        /// </summary>
        private void KeyDownShift(int columnIndex, int rowIndex)
        {
            // The first Shift step sets the anchor at the current row.
            if (!_shiftlist.Any())
                _pervRowIndex = rowIndex;
            else if (!_shiftlist.Values.First().Equals(columnIndex) || _shiftlist.Keys.First().Equals(rowIndex))
                return;
            // Later steps in the same column replace the range; a different column, or a row equal
            // to the first stored row, leaves it unchanged.
            _shiftlist.Clear();

            // From the lower row, count |difference| + 1: anchor 5 and row 8 give rows 5 to 8;
            // anchor 5 and row 3 give rows 3 to 5.
            foreach (int i in Enumerable.Range((_pervRowIndex < rowIndex) ? _pervRowIndex : rowIndex, (_pervRowIndex < rowIndex) ? rowIndex - _pervRowIndex + 1: _pervRowIndex - rowIndex + 1))
                    _shiftlist.Add(i, columnIndex);
        }

        /// <summary>
        /// Получить регистрируемое событие.
        /// </summary>
        /// <param name="eventIndex">Порядковый номер события.</param>
        private ICZGRegistratorEvent GetRegEvent(int eventIndex)
        {
            // Rows are built from GetDiplayRegEvents, including its per-subgroup cut, so the
            // index is looked up in that same list.
            return GetDiplayRegEvents(SelectedRegistratorGroup)[eventIndex];
        }

        /// <summary>
        /// Adds a tree node for the registrator group named groupName when condition holds and no
        /// node exists yet, and removes the node when condition is false.
        /// </summary>
        private void InitDynamicRegGroup<T>(string groupName, bool condition) where T : CZGRegistratorGroup
        {
            // Group names are compared ordinally; without a matching group the tree is left as it
            // is.
            var gooseGrp = CZGConfig.GetComponent<CZGRegistrator>()?.GetGroupedRegistratorGroups
                .FirstOrDefault(g => string.Equals(g.Name, groupName, StringComparison.Ordinal));
            if (gooseGrp == null)
                return;

            // Nodes are found by subgroup type T, not by name, among top-level nodes tagged with a
            // GroupsOfRegistratorGroups.
            var wrapNode = trVwRegistratorGroup.Nodes.OfType<TreeNode>()
                .FirstOrDefault(x => x.Tag is GroupsOfRegistratorGroups groups
                    && groups.CZGRegistratorGroups.Any(g => g is T));
            // Existing nodes are never added twice and missing ones are not removed, so repeated
            // updates keep the tree stable.
            if (condition && wrapNode == null)
                trVwRegistratorGroup.Nodes.Add(gooseGrp.Name).Tag = gooseGrp;
            else if (!condition && wrapNode != null)
                trVwRegistratorGroup.Nodes.Remove(wrapNode);
        }

        /// <summary>
        /// Each optional group is shown only when the config supports it; called on every
        /// OnUpdatingView.
        /// </summary>
        private void InitDynamicRegGroups()
        {
            InitDynamicRegGroup<CzgGooseInRegistratorGroup2>(CZGLib.Properties.Resources.GOOSE_In, CZGConfig.SupportGooseRegGroup());
            InitDynamicRegGroup<CzgSettlementCycleRegistratorGroup>(CZGLib.Properties.Resources.CzgRegistrator2_RegistratorGroupRules_Settlement_cycle, CZGConfig.СontainsLapnuSettlementCycle());
            InitDynamicRegGroup<CzgIec103PrimaryRegistratorGroup>(CZGLib.Properties.Resources.IEC103, CZGConfig.Iec103SlaveSupported());
            InitDynamicRegGroup<CzgIec104ClientRegistratorGroup>(CZGLib.Properties.Resources.IEC104, CZGConfig.Iec104ClientSupported());
            InitDynamicRegGroup<CzgBlocksDiagRegistratorGroup>(CZGLib.Properties.Resources.CzgBlocksDiagRegistratorGroup_Title_Block_diagnostic, CZGConfig.IsBlockDiagnosticsRegistrationSupported());
            // Both block diagnostic calls match nodes by CzgBlocksDiagRegistratorGroup, so the
            // second sees the tree as the first call left it.
            InitDynamicRegGroup<CzgBlocksDiagRegistratorGroup>(CZGLib.Properties.Resources.CzgRegistrator2_RegistratorGroupRules_Block_errors, CZGConfig.IsBlockDiagnosticsRegistrationSupported());
        }

        /// <summary>
        /// Disposes the container created in InitializeComponent before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets only the container, font scaling and form text; the grid, tree and menu used above
        /// come from the base form.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Font;
            Text = "RegistratorView2";
        }
    }
}
