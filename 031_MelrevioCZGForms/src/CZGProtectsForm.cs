/*
 * Drives the editor page for a configuration's protects and reacting bodies: a list of protects on
 * the left and, on the right, stacked collapsible panels showing the selected one's general
 * parameters, inputs, outputs, settings, measurings, samples and a settings graph. Selecting a
 * list item refreshes every panel from the model through UpdateCurrentProtectView. User edits in
 * grids and lists go through handlers into Change* methods, which wrap each model change in a
 * command passed to ExecuteCommand, and the command's AfterExecute callbacks reselect and redraw.
 * While a grid is being filled from the model, its handlers are silenced by a per-control counter,
 * so redraws do not turn into new commands. Subscriptions to the configuration's add and remove
 * events are made in OnInitalizing and must be undone in OnUninitalizing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms
{
    public class CZGProtectsForm : CZGDocumentView
    {
        #region Константы
        /// <summary>
        /// Image indices into imageList1, whose entry 0 is keyed Protect.bmp and entry 1 RO.bmp;
        /// AddProtectToProtectListView picks one by protect type.
        /// </summary>
        private const int Protect_ImageIndex = 0;
        private const int RO_ImageIndex = 1;

        /// <summary>
        /// Rows in the general-parameters grid, numbered 0 to 10 by the row constants below; the
        /// constructor sets RowCount to this before any cell is touched.
        /// </summary>
        private const int ProtectGeneralParametersCount = 11;

        /// <summary>
        /// Row positions in the general-parameters grid. The CellValueChanged and CellEndEdit
        /// handlers compare against the literals 0 and 2 to 9, so changing a constant here without
        /// changing those literals sends edits to the wrong setter.
        /// </summary>
        private const int ProtectName_RowIndex = 0;
        private const int LzgProtect_RowIndex = 1;
        private const int LibProtect_RowIndex = 2;
        private const int ProtectOnOffIndicationBlock_RowIndex = 3;
        private const int ProtectOnOffIndicationBlockPin_RowIndex = 4;
        private const int ProtectOffEnable_RowIndex = 5;
        private const int ProtectOnOffState_RowIndex = 6;
        private const int ProtectOnOffReceptCircuit_RowIndex = 7;
        private const int ProtectOnOffSignalType_RowIndex = 8;
        private const int ProtectDisableFromReceptCircuitAllowed_RowIndex = 9;
        private const int TROThreePhases_RowIndex = 10;

        /// <summary>
        /// Columns of the outputs grid: column 0 holds the name, column 1 the in-use checkbox that
        /// dtGrdVwProtectOutputs_CellValueChanged reacts to.
        /// </summary>
        private const int ProtectOutputTitle_ColumnIndex = 0;
        private const int ProtectOutputUsing_ColumnIndex = 1;

        private const int ProtectUstavkaName_ColumnIndex = 0;
        private const int ProtectUstavkaValue_ColumnIndex = 1;
        private const int ProtectUstavkaMeasurand_ColumnIndex = 2;
        private const int ProtectUstavkaDiapason_ColumnIndex = 3;
        private const int ProtectUstavkaMin_ColumnIndex = 4;
        private const int ProtectUstavkaMax_ColumnIndex = 5;
        private const int ProtectUstavkaUniqDiapason_ColumnIndex = 6;

        private const int ROUSrabRowIndex = 0;

        /// <summary>
        /// Columns of the measuring grid. Its handlers test the literals 1 and 3, which match the
        /// offset combo column and the LCD checkbox column here.
        /// </summary>
        private const int ProtectMeasuringName_ColumnIndex = 0;
        private const int ProtectMeasuringOffset_ColumnIndex = 1;
        private const int ProtectMeasuringARMVisible_ColumnIndex = 2;
        private const int ProtectMeasuringLCDVisible_ColumnIndex = 3;

        /// <summary>
        /// Key into a protect's UstavkaList; when this setting is zero on an Ip protect,
        /// UpdateProtectMeasuringsView changes which measurings can be bound.
        /// </summary>
        private const string Ip_DtrUstavka_Name = "Dtr";

        private const int IDMTx_IpuskUstavka_Index = 0;
        private const int IDMTx_NformulUstavka_Index = 1;
        private const int IDMTx_MbeginUstavka_Index = 2;
        private const int IDMTx_MendUstavka_Index = 3;
        private const int IDMTx_MstepUstavka_Index = 4;
        private const int IDMTx_NpointsUstavka_Index = 5;
        private const int IDMTx_KUstavka_Index = 6;
        private const int IDMTx_TohlUstavka_Index = 7;
        private const int IDMTx_I1Ustavka_Index = 8;
        private const int IDMTx_T1Ustavka_Index = 9;

        /// <summary>
        /// Display prefixes for reacting-body types, read by CZGReactingBodyTypeToString with the
        /// enum value minus one as the position, so the list order must follow the enum's values 1
        /// to 5.
        /// </summary>
        private static readonly IList<string> strROTypeList =
            new System.Collections.ObjectModel.ReadOnlyCollection<string>(new[] { "RO", "FRO", "TRO", "PRO(f)", "TRO(f)" });
        #endregion
        #region Поля
        /// <summary>
        /// Per-control nesting count for Begin/EndUpdateControlValues; a count above zero tells
        /// that control's change handlers the change came from code, not the user.
        /// </summary>
        private readonly Dictionary<Control, int> m_ControlsUpdateRequestsCounters = new Dictionary<Control, int>();

        private List<List<CZGVector>> m_ProtectInputBindingVectorList = new List<List<CZGVector>>();

        /// <summary>
        /// Candidate vectors per measuring, keyed by the measuring's Index. Each list is in the
        /// same order as the titles put into that row's combo, so a combo position found in
        /// dtGrdVwProtectMeasuring_CellEndEdit maps straight back to a vector here.
        /// </summary>
        private Dictionary<int, List<CZGVector>> m_ProtectMeasuringBindingVectorList = new Dictionary<int, List<CZGVector>>();

        /// <summary>
        /// Set on every resize of the protect list; Application_Idle resizes the column once and
        /// clears it, so a burst of resize events costs a single autosize.
        /// </summary>
        private bool m_lstVwProtectsResized;
        #endregion
        #region Свойства
        /// <summary>
        /// The first selected protect in list order, or null when nothing is selected. Setting it
        /// replaces the whole selection with that one protect, or clears it for null; setting the
        /// protect already first is a no-op, so other selected items stay selected then.
        /// </summary>
        protected CZGProtect CurrentProtect
        {
            get
            {
                // FirstOrDefault over an empty array gives null, which is how every caller detects
                // "no protect".
                return SelectedProtects.FirstOrDefault();
            }
            set
            {
                if (value != CurrentProtect)
                    SelectedProtects = value != null ? new[] { value } : null;
            }
        }

        /// <summary>
        /// Selected protects read from the list view's items in display order, which is also model
        /// order after ReloadProtectsList, so the move commands can rely on ascending index.
        /// </summary>
        protected CZGProtect[] SelectedProtects
        {
            get
            {
                return
                    lstVwProtects.Items.Cast<ListViewItem>().Where(
                        itm => itm.Selected).Select(itm => (CZGProtect)itm.Tag).ToArray();
            }
            set
            {
                // Each item is selected exactly when its tagged protect is in the array, so
                // protects absent from the list are ignored and all others are deselected; a null
                // array clears the selection instead.
                if (value != null)
                {
                    foreach (ListViewItem itm in lstVwProtects.Items)
                        itm.Selected = value.Contains((CZGProtect)itm.Tag);
                }
                else lstVwProtects.SelectedItems.Clear();
            }
        }

        #region Перевод названий РО из типов в строку

        /// <summary>
        /// Перевод названий РО из типов в строку
        /// </summary>
        private static string CZGReactingBodyTypeToString(CZGReactingBodyType roType)
        {
            // The enum's integer value minus one indexes strROTypeList, so a value of 3 gives
            // "TRO"; a value outside 1 to 5 makes the read-only list throw
            // ArgumentOutOfRangeException.
            return strROTypeList[(int)roType - 1];
        }

        #endregion

        #endregion

        /// <summary>
        /// Starts a programmatic update of a control: the first call stores 1, each nested call
        /// adds one, and IsControlValuesUpdating stays true until the matching
        /// EndUpdateControlValues calls bring the count back to zero.
        /// </summary>
        protected void BeginUpdateControlValues(Control control)
        {
            if (control == null)
                throw new ArgumentNullException("control", "control paramter must not be null.");
            if (m_ControlsUpdateRequestsCounters.ContainsKey(control))
                m_ControlsUpdateRequestsCounters[control]++;
            else
                m_ControlsUpdateRequestsCounters[control] = 1;
        }

        /// <summary>
        /// Pairs with BeginUpdateControlValues and is called from finally blocks so an exception
        /// during a refresh cannot leave a control silenced; a control never begun is left
        /// untouched.
        /// </summary>
        protected void EndUpdateControlValues(Control control)
        {
            if (control == null)
                throw new ArgumentNullException("control", "control paramter must not be null.");
            if (m_ControlsUpdateRequestsCounters.ContainsKey(control))
                m_ControlsUpdateRequestsCounters[control]--;
        }

        /// <summary>
        /// Change handlers call this first and return when it is true, which is what keeps
        /// model-to-grid refreshes from being read back as user edits.
        /// </summary>
        protected bool IsControlValuesUpdating(Control control)
        {
            if (control == null)
                throw new ArgumentNullException("control", "control paramter must not be null.");
            return m_ControlsUpdateRequestsCounters.ContainsKey(control) && m_ControlsUpdateRequestsCounters[control] > 0;
        }

        /// <summary>
        /// Designer container that owns the context menu, image list and action list; released in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the fixed layout of the general-parameters grid: one label cell in column 0 and a
        /// value cell in column 1 per row, with each special row's default cell replaced by a
        /// combo, checkbox or ellipsis cell. Rows 7 and 8 are left to OnInitalizing because their
        /// labels depend on the configuration's version.
        /// </summary>
        public CZGProtectsForm()
        {
            InitializeComponent();

            // RowCount must be set before any Rows[...] or [col,row] access below, or those
            // indices do not exist yet.
            dtGrdVwProtectGeneralParameters.RowCount = ProtectGeneralParametersCount;
            dtGrdVwProtectGeneralParameters.Rows[ProtectName_RowIndex].Cells[0].Value = Resources.CZGProtectsForm_CZGProtectsForm_Наименование;
            dtGrdVwProtectGeneralParameters[0, LzgProtect_RowIndex].Value = Resources.CZGProtectsForm_CZGProtectsForm_Библиотечная_защита;
            // The designer cell is disposed before a new cell of another type is put in its place;
            // the same dispose-then-replace order is used for every custom cell in this grid.
            dtGrdVwProtectGeneralParameters[1, LzgProtect_RowIndex].Dispose();
            // The library-protect cell is read-only and greyed, so it cannot be typed into; for
            // reacting bodies UpdateProtectGeneralParametersView shows its ellipsis button, whose
            // click opens the chooser in cmbBxCellLzgProtect_EllipsisClick.
            var lzgProtectFromConfigCell = new DataGridViewEllipsisCell();
            dtGrdVwProtectGeneralParameters[1, LzgProtect_RowIndex] = lzgProtectFromConfigCell;
            dtGrdVwProtectGeneralParameters[1, LzgProtect_RowIndex].ReadOnly = true;
            dtGrdVwProtectGeneralParameters[1, LzgProtect_RowIndex].Style.BackColor = SystemColors.GrayText;
            lzgProtectFromConfigCell.EllipsisClick += cmbBxCellLzgProtect_EllipsisClick;

            dtGrdVwProtectGeneralParameters[0, LibProtect_RowIndex].Value = Resources.CZGProtectsForm_CZGProtectsForm_Протокольная_защита;
            dtGrdVwProtectGeneralParameters[1, LibProtect_RowIndex].Dispose();
            // Combo cell holding library protects; UpdateProtectGeneralParametersView fills it and
            // dtGrdVwProtectGeneralParameters_CellEndEdit reads its SelectedObject.
            var libProtectCell = new DataGridViewComboBoxObjectListCell();
            libProtectCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            dtGrdVwProtectGeneralParameters[1, LibProtect_RowIndex] = libProtectCell;

            dtGrdVwProtectGeneralParameters.Rows[ProtectOnOffIndicationBlock_RowIndex].Cells[0].Value = Resources.CZGProtectsForm_CZGProtectsForm_Блок_индикации_ввода_вывода;
            // Combo of blocks with output circuits for on/off indication; filled by
            // UpdateProtectOffIndicationBlockList with a null entry first.
            var onOffIndicationBlockListCell = new DataGridViewComboBoxObjectListCell();
            dtGrdVwProtectGeneralParameters.Rows[ProtectOnOffIndicationBlock_RowIndex].Cells[1].Dispose();
            dtGrdVwProtectGeneralParameters.Rows[ProtectOnOffIndicationBlock_RowIndex].Cells[1] = onOffIndicationBlockListCell;
            onOffIndicationBlockListCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;

            dtGrdVwProtectGeneralParameters[0, ProtectOnOffIndicationBlockPin_RowIndex].Value = Resources.CZGProtectsForm_CZGProtectsForm_Светодиод_индикации_ввода_вывода;
            dtGrdVwProtectGeneralParameters[1, ProtectOnOffIndicationBlockPin_RowIndex].Dispose();
            var onOffIndicationBlockPINListCell = new DataGridViewComboBoxObjectListCell();
            dtGrdVwProtectGeneralParameters[1, ProtectOnOffIndicationBlockPin_RowIndex] = onOffIndicationBlockPINListCell;
            onOffIndicationBlockPINListCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            // NullValue makes an empty pin cell display the same text GetReceptCircuitTitle and
            // GetVectorTitle use for null, instead of a blank.
            onOffIndicationBlockPINListCell.Style.NullValue = Resources.CZGProtectsForm_CZGProtectsForm__нет_;

            dtGrdVwProtectGeneralParameters.Rows[ProtectOffEnable_RowIndex].Cells[0].Value = Resources.CZGProtectsForm_CZGProtectsForm_Возможность_вывода;
            // The checkbox rows get ValueType bool and a starting value of false so the casts to
            // bool in dtGrdVwProtectGeneralParameters_CellValueChanged never see null.
            var offEnableCheckBoxCell = new DataGridViewCheckBoxCellNoCache();
            dtGrdVwProtectGeneralParameters.Rows[ProtectOffEnable_RowIndex].Cells[1].Dispose();
            offEnableCheckBoxCell.ValueType = typeof(bool);
            offEnableCheckBoxCell.Value = false;
            offEnableCheckBoxCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dtGrdVwProtectGeneralParameters.Rows[ProtectOffEnable_RowIndex].Cells[1] = offEnableCheckBoxCell;

            dtGrdVwProtectGeneralParameters.Rows[ProtectOnOffState_RowIndex].Cells[0].Value = Resources.CZGProtectsForm_CZGProtectsForm_Защита_введена;
            var onIffStateCheckBoxCell = new DataGridViewCheckBoxCellNoCache();
            dtGrdVwProtectGeneralParameters.Rows[ProtectOnOffState_RowIndex].Cells[1].Dispose();
            onIffStateCheckBoxCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            onIffStateCheckBoxCell.ValueType = typeof(bool);
            onIffStateCheckBoxCell.Value = false;
            dtGrdVwProtectGeneralParameters.Rows[ProtectOnOffState_RowIndex].Cells[1] = onIffStateCheckBoxCell;

            dtGrdVwProtectGeneralParameters[0, ProtectDisableFromReceptCircuitAllowed_RowIndex].Value = Resources.CZGProtectsForm_CZGProtectsForm_Вывод_защиты_от_ПрЦ_разрешён;
            var disableFromReceptCircuitAllowedCell = new DataGridViewCheckBoxCellNoCache();
            dtGrdVwProtectGeneralParameters[1, ProtectDisableFromReceptCircuitAllowed_RowIndex].Dispose();
            dtGrdVwProtectGeneralParameters[1, ProtectDisableFromReceptCircuitAllowed_RowIndex] = disableFromReceptCircuitAllowedCell;
            disableFromReceptCircuitAllowedCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            disableFromReceptCircuitAllowedCell.ValueType = typeof(bool);
            disableFromReceptCircuitAllowedCell.Value = false;

            dtGrdVwProtectGeneralParameters[0, TROThreePhases_RowIndex].Value =
                Resources.CZGProtectsForm_CZGProtectsForm_Пофазное_отображение_выходов_в_эмуляции_логики;
            dtGrdVwProtectGeneralParameters[1, TROThreePhases_RowIndex].Dispose();
            // Row 10 is shown only for two reacting-body types; UpdateProtectGeneralParametersView
            // controls its visibility.
            dtGrdVwProtectGeneralParameters[1, TROThreePhases_RowIndex] = new DataGridViewCheckBoxCellNoCache();
            dtGrdVwProtectGeneralParameters[1, TROThreePhases_RowIndex].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dtGrdVwProtectGeneralParameters[1, TROThreePhases_RowIndex].ValueType = typeof(bool);
            dtGrdVwProtectGeneralParameters[1, TROThreePhases_RowIndex].Value = false;

            // Fitting the grid and its panel to their preferred heights shows all rows without a
            // scrollbar; these values are recomputed whenever rows become visible or hidden.
            dtGrdVwProtectGeneralParameters.Height = dtGrdVwProtectGeneralParameters.PreferredSize.Height;
            collapsPnlProtectGeneralParameters.Height = collapsPnlProtectGeneralParameters.PreferredSize.Height;

            // An unbound offset combo cell will show the same "none" text as a null vector title.
            dtGrdVwProtectMeasuring.Columns[ProtectMeasuringOffset_ColumnIndex].DefaultCellStyle.NullValue = GetVectorTitle(null);
        }

        /// <summary>
        /// Lets the user pick a library reacting body for the current reacting body. On confirm,
        /// the body's type and SRAB bit are set from the dialog, and if its LibProtect is not among
        /// those the configuration now offers for it, the first offered one is taken, so that list
        /// must not be empty. The model is changed directly here, then the view is redrawn.
        /// </summary>
        private void cmbBxCellLzgProtect_EllipsisClick(object sender, EventArgs e)
        {
            if (CurrentProtect != null && CurrentProtect.ProtectType == CZGProtectType.ReactingBody)
            {
                var currentRo = (CZGReactingBody)CurrentProtect;

                using (var czgReactingBodiesForm = new CzgReactingBodiesListForChoiseForm())
                {
                    // The dialog is given the body's current type and bit so it can start with
                    // them marked; Execute returns true only when the user confirms.
                    if (czgReactingBodiesForm.Execute(CZGConfig, currentRo.ROType, currentRo.SRAB_ZA_Bit))
                    {
                        currentRo.SetLibraryReactingBody(czgReactingBodiesForm.SelectedRoType, czgReactingBodiesForm.SelectedRoSrabBit);

                        var availableLibProtects = CZGConfig.ProtectList.GetLibProtects(currentRo);
                        if (!availableLibProtects.Contains(currentRo.LibProtect))
                            currentRo.LibProtect = availableLibProtects[0];
                        UpdateCurrentProtectView();
                    }
                }
            }
        }
        #region Переопределяемые методы

        /// <summary>
        /// Runs once CZGConfig is set: subscribes to configuration events, hands the command log to
        /// the settings control and creates the rows whose label depends on the configuration's CZG
        /// version.
        /// </summary>
        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            CZGConfig.ProtectList.ProtectAdded += ProtectList_ProtectAddedOrRemoved;
            CZGConfig.ProtectList.ProtectRemoved += ProtectList_ProtectAddedOrRemoved;
            CZGConfig.ProtectList.ProtectLibProtectChanged += ProtectList_ProtectLibProtectChanged;
            CZGConfig.VectorList.VectorAdded += VectorList_VectorAddedOrRemoved;
            CZGConfig.VectorList.VectorRemoved += VectorList_VectorAddedOrRemoved;
            CZGConfig.BlockList.BlockAdded += BlockList_BlockAddedOrRemoved;
            CZGConfig.BlockList.BlockRemoved += BlockList_BlockAddedOrRemoved;
            protectSettingListControl.CzgCommandsLog = CzgCommandManager;

            // The label switches between two resource strings when the configuration's version
            // reaches the threshold compared here; the same threshold also governs row visibility
            // in UpdateProtectGeneralParametersView.
            dtGrdVwProtectGeneralParameters.Rows[ProtectOnOffReceptCircuit_RowIndex].Cells[0].Value = CZGConfig.CzgVersion >= "4.0.2.0"
                    ? Resources.
                          CZGProtectsForm_CZGProtectsForm_Приемная_цепь_ввода_защиты
                    : Resources.
                          CZGProtectsForm_CZGProtectsForm_Приёмная_цепь_вывода_защиты;

            // The recept-circuit combo is refilled by UpdateProtectOffReceptCircuitList, with a
            // null entry first so "none" is selectable.
            var onOffReceptCircuitCell = new DataGridViewComboBoxObjectListCell();
            dtGrdVwProtectGeneralParameters[1, ProtectOnOffReceptCircuit_RowIndex].Dispose();
            dtGrdVwProtectGeneralParameters[1, ProtectOnOffReceptCircuit_RowIndex] = onOffReceptCircuitCell;
            onOffReceptCircuitCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;

            dtGrdVwProtectGeneralParameters.Rows[ProtectOnOffSignalType_RowIndex].Cells[0].Value =
                CZGConfig.CzgVersion >= "4.0.2.0" 
                ? Resources.CZGProtectsForm_CZGProtectsForm_Действие_сигнала_ввода_защиты
                : Resources.CZGProtectsForm_CZGProtectsForm_Действие_сигнала_вывода_защиты;
            // A plain combo cell: the two items added below are picked by the integer value of
            // CZGProtectOffSignalEdge, so their order must match the enum's values 0 and 1.
            var onOffSignalActionCell = new DataGridViewComboBoxCell();
            dtGrdVwProtectGeneralParameters[1, ProtectOnOffSignalType_RowIndex].Dispose();
            dtGrdVwProtectGeneralParameters[1, ProtectOnOffSignalType_RowIndex] = onOffSignalActionCell;

                onOffSignalActionCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                onOffSignalActionCell.Items.AddRange(new object[]
                {
                    Resources.CZGProtectsForm_CZGProtectsForm_Инверсное,
                    Resources.CZGProtectsForm_CZGProtectsForm_Прямое
                });
        }

        /// <summary>
        /// Undoes each subscription made in OnInitalizing, in the same set, so the configuration's
        /// lists no longer call into a page that is going away.
        /// </summary>
        protected override void OnUninitalizing()
        {
            CZGConfig.ProtectList.ProtectAdded -= ProtectList_ProtectAddedOrRemoved;
            CZGConfig.ProtectList.ProtectRemoved -= ProtectList_ProtectAddedOrRemoved;
            CZGConfig.ProtectList.ProtectLibProtectChanged -= ProtectList_ProtectLibProtectChanged;
            CZGConfig.VectorList.VectorAdded -= VectorList_VectorAddedOrRemoved;
            CZGConfig.VectorList.VectorRemoved -= VectorList_VectorAddedOrRemoved;
            CZGConfig.BlockList.BlockAdded -= BlockList_BlockAddedOrRemoved;
            CZGConfig.BlockList.BlockRemoved -= BlockList_BlockAddedOrRemoved;
            protectSettingListControl.CzgCommandsLog = null;
            base.OnUninitalizing();
        }
        #region Обработчики событий
        /// <summary>
        /// A block change can add or remove output and recept circuits, so both combo sources are
        /// rebuilt before the current protect is redrawn.
        /// </summary>
        private void BlockList_BlockAddedOrRemoved(object sender, CzgElementEventArgs<CZGBlock> e)
        {
            UpdateProtectOffIndicationBlockList();
            UpdateProtectOffReceptCircuitList();
            UpdateCurrentProtectView();
        }

        /// <summary>
        /// Vectors feed the input bindings and the measuring combo lists, so only those two
        /// sections are refreshed.
        /// </summary>
        private void VectorList_VectorAddedOrRemoved(object sender, CzgElementEventArgs<CZGVector> e)
        {
            UpdateProtectInputsView();
            UpdateProtectMeasuringsView();
        }

        /// <summary>
        /// Adding or removing a protect shifts indices and titles, so the whole list is rebuilt
        /// rather than patched.
        /// </summary>
        private void ProtectList_ProtectAddedOrRemoved(object sender, CzgElementEventArgs<CZGProtect> e)
        {
            ReloadProtectsList();
        }

        /// <summary>
        /// Only the visible protect needs redrawing when its library protect changes.
        /// </summary>
        private void ProtectList_ProtectLibProtectChanged(object sender, CzgElementEventArgs<CZGProtect> e)
        {
            if (e.Element == CurrentProtect) UpdateCurrentProtectView();
        }
        #endregion

        /// <summary>
        /// Called when the list selection changes; a derived view can override it to react before
        /// or instead of the full redraw.
        /// </summary>
        protected virtual void OnCurrentProtectChanged()
        {
            UpdateCurrentProtectView();
        }

        /// <summary>
        /// Idle is a static event, so it is attached only after the form is shown and detached in
        /// OnFormClosed to stop the application from keeping this form alive.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Application.Idle += Application_Idle;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Application.Idle -= Application_Idle;
            base.OnFormClosed(e);
        }
        #endregion

        /// <summary>
        /// Linear search by reference for the list item tagged with the protect; returns null for a
        /// null protect or one not in the list.
        /// </summary>
        private ListViewItem GetProtectListItem(CZGProtect protect)
        {
            if (protect == null) return null;
            foreach (ListViewItem itm in lstVwProtects.Items)
                if (itm.Tag == protect) return itm;
            return null;
        }

        /// <summary>
        /// Inverse of GetProtectListItem, null-tolerant so ReloadProtectsList can pass a TopItem
        /// that may be null.
        /// </summary>
        private static CZGProtect GetListItemProtect(ListViewItem protectItem)
        {
            return protectItem != null ? protectItem.Tag as CZGProtect : null;
        }

        #region Обработка элементов dataGridViewProtectGeneralParameters
        #region Обновление списков

        /// <summary>
        /// Refills the indication-block combo: a "no indication" entry mapped to null, then every
        /// block having at least one output circuit.
        /// </summary>
        private void UpdateProtectOffIndicationBlockList()
        {
            var onOffIndicationBlockCell = (DataGridViewComboBoxObjectListCell)dtGrdVwProtectGeneralParameters[1, ProtectOnOffIndicationBlock_RowIndex];
            onOffIndicationBlockCell.ClearItems();

            onOffIndicationBlockCell.AddItem(Resources.CZGProtectsForm_UpdateProtectOffIndicationBlockList_Нет_индикации, null);
            foreach (var block in CZGConfig.BlockList)
            {
                if (block.OutputCircuitCount > 0)
                {
                    // Item text is the block name followed by its library block name in brackets,
                    // e.g. "B1 (K4 )", trailing space included.
                    string blockListItem = block.Name + " (" + block.LZGBlock.Name + " )";
                    onOffIndicationBlockCell.AddItem(blockListItem, block);
                }
            }
        }

        /// <summary>
        /// Refills the pin combo with the output circuits of the given block only; it is silenced
        /// while doing so, so the item changes do not raise edits.
        /// </summary>
        private void UpdateProtectOffIndicationBlockVDList(CZGBlock block)
        {
            BeginUpdateControlValues(dtGrdVwProtectGeneralParameters);
            try
            {
                #region OnOffIndicationVD Column
                var onOffIndicationCircuitCell = (DataGridViewComboBoxObjectListCell)dtGrdVwProtectGeneralParameters[1, ProtectOnOffIndicationBlockPin_RowIndex];
                onOffIndicationCircuitCell.ClearItems();
                foreach (var circuit in block.Circuits)
                {
                    // Blocks mix input and output circuits; only output circuits can serve as an
                    // indication pin.
                    var circuitOut = circuit as CZGOutputBlockCircuit;
                    if (circuitOut != null)
                        onOffIndicationCircuitCell.AddItem(GetBlockCircuitTitle(circuitOut), circuitOut);
                }
                #endregion
            }
            finally
            {
                EndUpdateControlValues(dtGrdVwProtectGeneralParameters);
            }
        }

        /// <summary>
        /// Builds "N: name" with N one-based and the "N:" part padded to three characters, e.g.
        /// Index 4 and name "K" give "5:  K"; null gives null.
        /// </summary>
        private static string GetBlockCircuitTitle(CZGBlockCircuit circuit)
        {
            if (circuit == null)
                return null;
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0, -3} {1}",
                                 (circuit.Index + 1).ToString(System.Globalization.CultureInfo.CurrentCulture) + ":",
                                 circuit.Name);
        }

        /// <summary>
        /// Refills the recept-circuit combo: a null entry first, then every recept circuit of the
        /// configuration in list order.
        /// </summary>
        private void UpdateProtectOffReceptCircuitList()
        {
            var onOfReceptCircuitCell = (DataGridViewComboBoxObjectListCell)dtGrdVwProtectGeneralParameters[1, ProtectOnOffReceptCircuit_RowIndex];
            onOfReceptCircuitCell.ClearItems();

            onOfReceptCircuitCell.AddItem(GetReceptCircuitTitle(null), null);

            for (int i = 0; i < CZGConfig.BlockList.ReceptCircuits.Count; i++)
            {
                var receptCircuit = CZGConfig.BlockList.ReceptCircuits[i];
                string receptCircuitListItem = GetReceptCircuitTitle(receptCircuit);
                onOfReceptCircuitCell.AddItem(receptCircuitListItem, receptCircuit);
            }
        }

        /// <summary>
        /// Title for a recept circuit: the "none" resource text for null, otherwise its one-based
        /// position in the configuration's recept-circuit list, padded to three characters, then
        /// its name.
        /// </summary>
        private string GetReceptCircuitTitle(CZGReceptCircuit circuit)
        {
            if (circuit == null)
                return Resources.CZGProtectsForm_CZGProtectsForm__нет_;
            int num = CZGConfig.BlockList.IndexOfReceptCircuit(circuit);
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0,-3} {1}", (num + 1).ToString(System.Globalization.CultureInfo.CurrentCulture) + ":", circuit.Name);
        }
        #endregion

        #region Перевод индексов РО из типов в индексы в списке

        /// <summary>
        /// Number of SRAB bits a reacting-body type spans: 6 for ThermalRO_F, 4 for
        /// DelayedThermalRO_F, 16 for every other type.
        /// </summary>
        private static int GetSrabBitCount(CZGReactingBodyType roType)
        {
            if (roType == CZGReactingBodyType.ThermalRO_F)
                return 6;
            if (roType == CZGReactingBodyType.DelayedThermalRO_F)
                return 4;
            return 16;
        }

        /// <summary>
        /// Lists the SRAB bits of a type by walking GetSrabBitCount steps from the start bit by the
        /// step. ForwardRO gives 0 to 15 and RearRO 16 to 31; ThermalRO_F starts at 15 with step
        /// -1, giving 15, 14, 13, 12, 11, 10; DelayedThermalRO_F gives 47, 46, 45, 44.
        /// </summary>
        private static int[] GetAllSarabBits(CZGReactingBodyType roType)
        {
            var bits = new List<int>();
            int startSarabBit = GetStartSrabBit(roType);
            int srabBitStep = GetSrabBitStep(roType);
            int curSarabBit = 0;
            for (int i = 0; i < GetSrabBitCount(roType); i++)
            {
                bits.Add(startSarabBit + curSarabBit);
                curSarabBit += srabBitStep;
            }

            return bits.ToArray();
        }

        /// <summary>
        /// The SRAB bit at a position in the type's bit list; a position outside that list throws.
        /// </summary>
        private static int GetSrabBit(CZGReactingBodyType roType, int roIndex)
        {
            return GetAllSarabBits(roType)[roIndex];
        }

        #endregion

        /// <summary>
        /// Получение первого выреки в массиве
        /// </summary>
        /// <param name="roType">Тип срабатывания</param>
        /// <returns>Вырека</returns>
        private static int GetStartSrabBit(CZGReactingBodyType roType)
        {
            // Start bits: ForwardRO 0, ThermalRO_F 15, RearRO 16, FarDetectingRO 32,
            // DelayedThermalRO_F 47; any other type throws, which also stops GetAllSarabBits and
            // GetLibRONameBySrabBit.
            if (roType == CZGReactingBodyType.ForwardRO)
                return 0;

            if (roType == CZGReactingBodyType.ThermalRO_F)
                return 15;

            if (roType == CZGReactingBodyType.RearRO)
                return 16;

            if (roType == CZGReactingBodyType.FarDetectingRO)
                return 32;

            if (roType == CZGReactingBodyType.DelayedThermalRO_F)
                return 47;

            // Reached for any type not matched above.
            throw new ArgumentException("Unknown ro type.", "roType");
        }
        #region Шаг между выреками (Сколько выреков занимает срабатывания типа)

        /// <summary>
        /// Получение шага между выреками (Срабатывания всегда занимают несколько следующих)
        /// </summary>
        /// <param name="roType">Тип срабатывания</param>
        /// <returns>Шаг между выреками</returns>
        private static int GetSrabBitStep(CZGReactingBodyType roType)
        {
            // Direction of the bit walk: +1 for ForwardRO, RearRO and FarDetectingRO, -1 for the
            // two _F types, which count down from their start bit.
            if (roType == CZGReactingBodyType.ForwardRO)
                return 1;
            if (roType == CZGReactingBodyType.ThermalRO_F)
                return -1;
            if (roType == CZGReactingBodyType.RearRO)
                return 1;
            if (roType == CZGReactingBodyType.FarDetectingRO)
                return 1;
            if (roType == CZGReactingBodyType.DelayedThermalRO_F)
                return -1;

            throw new ArgumentException("Unknown ro type.", "roType");
        }
        #endregion

        /// <summary>
        /// Turns a SRAB bit back into a position inside its type. Multiplying by the step makes
        /// that position positive for the descending types too: ThermalRO_F with bit 13 gives (13 -
        /// 15) * -1 = 2, so the name ends in 3; RearRO with bit 20 gives 4, so it ends in 5.
        /// </summary>
        private static string GetLibRONameBySrabBit(CZGReactingBodyType roType, int srabBit)
        {
            int roOffset = (srabBit - GetStartSrabBit(roType)) * GetSrabBitStep(roType);
            return GetLibROName(roType, roOffset);
        }

        /// <summary>
        /// Name is the type prefix from strROTypeList plus the one-based position in invariant
        /// culture, so digits do not vary with locale.
        /// </summary>
        private static string GetLibROName(CZGReactingBodyType roType, int roIndex)
        {
            return CZGReactingBodyTypeToString(roType) + (roIndex + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// True when no reacting body in the configuration already uses this SRAB bit; plain
        /// protects are skipped because only reacting bodies carry one.
        /// </summary>
        private bool IsSrabBitFree(int srabBit)
        {
            foreach (CZGProtect protect in CZGConfig.ProtectList)
            {
                if (protect.ProtectType == CZGProtectType.ReactingBody)
                    if (((CZGReactingBody)protect).SRAB_ZA_Bit == srabBit) return false;
            }

            return true;
        }
        /// <summary>
        /// "N: name" with N the one-based vector index padded to four characters, e.g. Index 0
        /// named "Ia" gives "1:   Ia". The measuring combo matches items by this exact text, so the
        /// format must stay the same for filling and for lookup.
        /// </summary>
        private static string GetVectorTitle(CZGVector vector)
        {
            if (vector == null)
                return Resources.CZGProtectsForm_CZGProtectsForm__нет_;
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0,-4} {1}", (vector.Index + 1).ToString(System.Globalization.CultureInfo.CurrentCulture) + ":", vector.Name);
        }

        /// <summary>
        /// List-view text: one-based index padded to five characters, e.g. Index 0 and name "MTZ"
        /// give "1:    MTZ". The index is read at call time, so titles go stale after a reorder
        /// until ReloadProtectsList runs.
        /// </summary>
        private static string GetProtectTitle(CZGProtect protect)
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0, -5} {1}", (protect.Index + 1).ToString(System.Globalization.CultureInfo.CurrentCulture) + ":", protect.Name);
        }

        #region Добавдение защиты в список

        /// <summary>
        /// Отображает информацию о заданной защите в списке
        /// </summary>
        /// <param name="protect">Защита</param>
        private ListViewItem AddProtectToProtectListView(CZGProtect protect)
        {
            // Creates the list item tagged with the protect and inserts it at the protect's Index.
            // Inserting at Index is only valid while items arrive in ascending index order, which
            // ReloadProtectsList's walk over ProtectList supplies; an Index beyond the current
            // item count would throw.
            var protectLister = new ListViewItem(GetProtectTitle(protect))
            {
                Tag = protect,
                ImageIndex = protect.ProtectType == CZGProtectType.Protect ? Protect_ImageIndex : RO_ImageIndex
            };

            // The state image mirrors the small image so both show the protect or RO icon.
            protectLister.StateImageIndex = protectLister.ImageIndex;

            //Вставка в индекс для сохранения порядка
            lstVwProtects.Items.Insert(protect.Index, protectLister);

            return protectLister;
        }
        #endregion
        /// <summary>
        /// A disabled cell is both read-only and drawn in grey text, so the user can see which
        /// bindings cannot be changed.
        /// </summary>
        private static void SetDataGridViewCellEnabled(DataGridViewCell cell, bool enabled)
        {
            if (enabled)
            {
                cell.ReadOnly = false;
                cell.Style.ForeColor = SystemColors.WindowText;
            }
            else
            {
                cell.ReadOnly = true;
                cell.Style.ForeColor = SystemColors.GrayText;
            }
        }
        #endregion
        #region Внешние методы

        /// <summary>
        /// Entry point for other views; returns the negation of the editor dialog's Execute result,
        /// as EditCallIzms computes it.
        /// </summary>
        internal static bool ExecutCallIzmEditor(CZGConfig czgConfig)
        {
            return EditCallIzms(czgConfig);
        }

        #endregion

        #region Унаследованные методы

        /// <summary>
        /// Full refresh when the whole document view is redrawn: block list, version-dependent rows
        /// and panels, the protect list, then the selected protect.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            UpdateProtectOffIndicationBlockList();

            // Set again per protect in UpdateCurrentProtectView, which also checks the protect
            // type; this line only covers the moment before a protect is selected.
            collapsPnlProtectSamples.Visible = CZGConfig.Versions.GetVersion(CZGVersionType.CZG) >=
                                               "4.0.2.0";
            dtGrdVwProtectGeneralParameters.Rows[LibProtect_RowIndex].Visible =
                CZGConfig.Versions.GetVersion(CZGVersionType.CZG) >=
                "4.0.3.0";
            // The list is rebuilt before the current protect is redrawn, since CurrentProtect is
            // read from the list's selection.
            ReloadProtectsList();
            UpdateCurrentProtectView();
        }

        /// <summary>
        /// Redraws the right-hand side for CurrentProtect. With no selection every panel is hidden;
        /// otherwise each panel's visibility is computed, every section is refilled with layout
        /// suspended, and the panels' z-order is reset.
        /// </summary>
        private void UpdateCurrentProtectView()
        {
            if (CurrentProtect == null)
            {
                collapsPnlProtectSamples.Visible = false;
                collapsPnlProtectMeasuring.Visible = false;
                splitterProtectUstavkaGraphic.Visible = false;
                collapsPnlProtectUstavkaGraphic.Visible = false;
                collapsPnlProtectSettings.Visible = false;
                collapsPnlProtectOutputs.Visible = false;
                collapsPnlProtectInputs.Visible = false;
                collapsPnlProtectGeneralParameters.Visible = false;
            }
            else
            {
                // The settings graph panel and its splitter are shown together, so both follow
                // this one flag.
                bool isProtectHasGraphicForUstavkaList = IsProtectHasGraphicForUstavkaList(CurrentProtect);

                // Samples apply only to plain protects, and only when the configuration's CZG
                // version reaches the threshold compared here.
                collapsPnlProtectSamples.Visible = CurrentProtect.ProtectType == CZGProtectType.Protect
                    && CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.2.0";
                collapsPnlProtectMeasuring.Visible = CurrentProtect.MeasuringList.Count > 0;
                collapsPnlProtectUstavkaGraphic.Visible = isProtectHasGraphicForUstavkaList;
                splitterProtectUstavkaGraphic.Visible = isProtectHasGraphicForUstavkaList;
                collapsPnlProtectSettings.Visible = true;
                collapsPnlProtectOutputs.Visible = true;
                collapsPnlProtectInputs.Visible = true;
                collapsPnlProtectGeneralParameters.Visible = true;

                // Layout is suspended while the sections resize themselves, so the panel lays out
                // once at ResumeLayout rather than once per section.
                splitContainer1.Panel2.SuspendLayout();
                UpdateProtectGeneralParametersView();
                UpdateProtectInputsView();
                UpdateProtectOutputsView();
                UpdateProtectSettingListView();
                UpdateProtectMeasuringsView();
                UpdateProtectSamplesView();
                if (IsProtectHasGraphicForUstavkaList(CurrentProtect))
                {
                    protectUstavkaGraphicControl.Protect = CurrentProtect;
                }
                // WinForms docks controls in z-order, so fixing each panel's child index keeps
                // their stacking stable after visibility and height changes; General parameters
                // has the highest index here.
                splitContainer1.Panel2.Controls.SetChildIndex(collapsPnlProtectSamples, 0);
                splitContainer1.Panel2.Controls.SetChildIndex(collapsPnlProtectMeasuring, 1);
                splitContainer1.Panel2.Controls.SetChildIndex(splitterProtectUstavkaGraphic, 2);
                splitContainer1.Panel2.Controls.SetChildIndex(collapsPnlProtectUstavkaGraphic, 3);
                splitContainer1.Panel2.Controls.SetChildIndex(collapsPnlProtectSettings, 4);
                splitContainer1.Panel2.Controls.SetChildIndex(collapsPnlProtectOutputs, 5);
                splitContainer1.Panel2.Controls.SetChildIndex(collapsPnlProtectInputs, 6);
                splitContainer1.Panel2.Controls.SetChildIndex(collapsPnlProtectGeneralParameters, 7);

                splitContainer1.Panel2.ResumeLayout();
            }
        }

        /// <summary>
        /// The graph is shown only for plain protects, only when the configuration's CZG version
        /// reaches the threshold compared here, and only for library protects marked Ip, I1, IDMT
        /// or Uf.
        /// </summary>
        private bool IsProtectHasGraphicForUstavkaList(CZGProtect protect)
        {
            if (protect == null ||
                protect.ProtectType != CZGProtectType.Protect ||
                CZGConfig.Versions[CZGVersionType.CZG] < "4.0.3.0")
            {
                return false;
            }

            LZGProtect lzgProtect = protect.LZGProtect;

            // protect.LZGProtect is read without a null check, so a plain protect is expected to
            // always have one.
            return lzgProtect.IsIp || lzgProtect.IsI1 || lzgProtect.IsIDMT || lzgProtect.IsUf;
        }

        /// <summary>
        /// Copies CurrentProtect into column 1 of the general-parameters grid and sets which rows
        /// are visible. Runs with the grid silenced, so the values it writes do not come back as
        /// user edits; the caller must have checked CurrentProtect is not null.
        /// </summary>
        private void UpdateProtectGeneralParametersView()
        {
            // The block combo is rebuilt first so a block selected below is sure to be among its
            // items.
            UpdateProtectOffIndicationBlockList();
            BeginUpdateControlValues(dtGrdVwProtectGeneralParameters);
            try
            {
                #region Name

                dtGrdVwProtectGeneralParameters.Rows[ProtectName_RowIndex].Cells[1].Value = CurrentProtect.Name;
                #endregion
                // The cell may not be the ellipsis cell if the grid was rebuilt, hence the as-cast
                // and the null checks before DisplayStyle.
                DataGridViewCell lzgProtectCell = dtGrdVwProtectGeneralParameters[1, LzgProtect_RowIndex];
                var lzgProtectEllipsisCell = lzgProtectCell as DataGridViewEllipsisCell;

                // For a plain protect the cell shows the library protect's name with no button;
                // for a reacting body it shows the name derived from type and SRAB bit and offers
                // the ellipsis button that opens the chooser.
                if (CurrentProtect.ProtectType == CZGProtectType.Protect)
                {
                    lzgProtectCell.Value = CurrentProtect.LZGProtect.Name;
                    if (lzgProtectEllipsisCell != null)
                        lzgProtectEllipsisCell.DisplayStyle = DataGridViewTextBoxCellDisplayStyle.None;
                }
                else if (CurrentProtect.ProtectType == CZGProtectType.ReactingBody)
                {
                    var currRo = (CZGReactingBody)CurrentProtect;
                    lzgProtectCell.Value = GetLibRONameBySrabBit(currRo.ROType, currRo.SRAB_ZA_Bit);
                    if (lzgProtectEllipsisCell != null)
                        lzgProtectEllipsisCell.DisplayStyle = DataGridViewTextBoxCellDisplayStyle.Ellipsis;
                }

                // The library-protect row is filled only when the configuration's version reaches
                // this threshold; OnUpdatingView hides the row otherwise.
                if (CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.3.0")
                {
                    var libProtectCell = (DataGridViewComboBoxObjectListCell)dtGrdVwProtectGeneralParameters[1, LibProtect_RowIndex];
                    libProtectCell.ClearItems();
                    foreach (var libProtect in CZGConfig.ProtectList.GetLibProtects(CurrentProtect))
                        libProtectCell.AddItem(libProtect.Name, libProtect);

                    // Selected after the items are added, since the combo can only select an
                    // object already among them.
                    libProtectCell.SelectedObject = CurrentProtect.LibProtect;
                }


                #region OnOffIndicationBlock Column
                var onOffIndicationBlockCell = dtGrdVwProtectGeneralParameters[1, ProtectOnOffIndicationBlock_RowIndex] as DataGridViewComboBoxObjectListCell;

                #region OnOffIndicationVD Column
                var onOffIndicationCell = dtGrdVwProtectGeneralParameters.Rows[ProtectOnOffIndicationBlockPin_RowIndex].Cells[1] as DataGridViewComboBoxObjectListCell;

                // When an indication pin is set, its block is found and the pin combo is filled
                // with that block's outputs before both selections are made, since a combo needs
                // its items before a selection; with no pin, both are cleared and the pin row is
                // hidden.
                if (CurrentProtect.OnOffIndicationVD != null)
                {
                    // Owner.Owner climbs from the circuit to the block that holds it.
                    var block = ((CZGBlockCircuit)CurrentProtect.OnOffIndicationVD).Owner.Owner;
                    UpdateProtectOffIndicationBlockVDList(block);
                    onOffIndicationBlockCell.SelectedObject = block;
                    onOffIndicationCell.SelectedObject = CurrentProtect.OnOffIndicationVD;

                    dtGrdVwProtectGeneralParameters.Rows[ProtectOnOffIndicationBlockPin_RowIndex].Visible = true;
                }                
                else
                {
                    onOffIndicationBlockCell.SelectedObject = null;
                    onOffIndicationCell.Value = null;
                    dtGrdVwProtectGeneralParameters.Rows[ProtectOnOffIndicationBlockPin_RowIndex].Visible = false;
                }
                #endregion

                #endregion
                #region Field
                dtGrdVwProtectGeneralParameters[1, ProtectOffEnable_RowIndex].Value = CurrentProtect.OffEnable;
                #endregion
                #region On/off state
                // The state checkbox is checked when the protect is On and is locked while
                // OffEnable is false, since then the protect cannot be switched off.
                dtGrdVwProtectGeneralParameters[1, ProtectOnOffState_RowIndex].Value = CurrentProtect.WorkState == CZGProtectWorkState.On;
                dtGrdVwProtectGeneralParameters[1, ProtectOnOffState_RowIndex].ReadOnly = !CurrentProtect.OffEnable;
                #endregion
                #region On off reserved circuit
                // The recept-circuit list is rebuilt each time, so circuits added or removed since
                // the last redraw appear before the selection is set.
                UpdateProtectOffReceptCircuitList();
                var onOfReceptCircuitCell = (DataGridViewComboBoxObjectListCell)dtGrdVwProtectGeneralParameters[1, ProtectOnOffReceptCircuit_RowIndex];
                onOfReceptCircuitCell.SelectedObject = CurrentProtect.OffReceptCircuit;
                dtGrdVwProtectGeneralParameters.Rows[ProtectOnOffReceptCircuit_RowIndex].Visible = CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.2.0";

                var onOffSignalActionCell = (DataGridViewComboBoxCell)dtGrdVwProtectGeneralParameters[1, ProtectOnOffSignalType_RowIndex];
                // The enum's integer value picks the item by position: 0 is the first item added
                // in OnInitalizing, 1 the second.
                onOffSignalActionCell.Value = onOffSignalActionCell.Items[(int)CurrentProtect.OffSignalEdge];
                // Signal action and the permission row only mean something when a recept circuit
                // is set, so both hide when it is null or the version is below the threshold.
                dtGrdVwProtectGeneralParameters.Rows[ProtectOnOffSignalType_RowIndex].Visible = CurrentProtect.OffReceptCircuit != null &&
                    CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.2.0";

                var disableFromReceptCircuitAllowedCell = (DataGridViewCheckBoxCellNoCache)dtGrdVwProtectGeneralParameters[1, ProtectDisableFromReceptCircuitAllowed_RowIndex];
                disableFromReceptCircuitAllowedCell.Value = CurrentProtect.DisableFromReceptCircuitAllowed;
                dtGrdVwProtectGeneralParameters.Rows[ProtectDisableFromReceptCircuitAllowed_RowIndex].Visible = CurrentProtect.OffReceptCircuit != null &&
                    CZGConfig.Versions[CZGVersionType.CZG] >= "4.0.2.0";
                #endregion
                #region Treugol row

                // The three-phase row is shown only for FarDetectingRO and DelayedThermalRO_F
                // reacting bodies; the && chain keeps the casts from running on plain protects.
                dtGrdVwProtectGeneralParameters.Rows[TROThreePhases_RowIndex].Visible = CurrentProtect.ProtectType == CZGProtectType.ReactingBody &&
                                                                                        (((CZGReactingBody)CurrentProtect).ROType == CZGReactingBodyType.FarDetectingRO ||
                                                                                         ((CZGReactingBody)CurrentProtect).ROType == CZGReactingBodyType.DelayedThermalRO_F);

                // The value is written only when the row is visible, since the cast to
                // CZGReactingBody would fail for a plain protect.
                if (dtGrdVwProtectGeneralParameters.Rows[TROThreePhases_RowIndex].Visible)
                    dtGrdVwProtectGeneralParameters[1, TROThreePhases_RowIndex].Value =
                        (((CZGReactingBody) CurrentProtect).ShowOutputPhasesInARMLogicEmulation ==
                         ROOutputVisiblePhasesInARMLogicEmulation.All);
                #endregion
            }
            finally
            {
                EndUpdateControlValues(dtGrdVwProtectGeneralParameters);
            }
        }
        
        #endregion

        #region Обработка папам и групп параметров защиты
        #region Ввода защиты

        /// <summary>
        /// Hands the protect to the inputs control, which draws itself, then fits the panel to the
        /// control's height.
        /// </summary>
        private void UpdateProtectInputsView()
        {
            protectInputsControl.Protect = CurrentProtect;
            collapsPnlProtectInputs.Height = collapsPnlProtectInputs.PreferredSize.Height;
        }

        #endregion

        #region Выводов защиты

        /// <summary>
        /// One grid row per output, so row i always stands for OutputList[i]; outputs not of type
        /// Real are hidden rather than left out, which keeps the row number usable as the output
        /// index in dtGrdVwProtectOutputs_CellValueChanged.
        /// </summary>
        private void UpdateProtectOutputsView()
        {
            BeginUpdateControlValues(dtGrdVwProtectOutputs);
            try
            {
                dtGrdVwProtectOutputs.RowCount = CurrentProtect.OutputList.Count;

                for (int i = 0; i < CurrentProtect.OutputList.Count; i++)
                {
                    CZGProtectOutput output = CurrentProtect.OutputList[i];

                    dtGrdVwProtectOutputs[ProtectOutputTitle_ColumnIndex, i].Value = output.Name;
                    dtGrdVwProtectOutputs[ProtectOutputUsing_ColumnIndex, i].Value = output.Explotable;

                    dtGrdVwProtectOutputs.Rows[i].Visible = output.OutputType == ProtectOutputType.Real;
                }

                // Height is recomputed after visibility changes so the panel shows exactly the
                // visible rows.
                dtGrdVwProtectOutputs.Height = dtGrdVwProtectOutputs.PreferredSize.Height;
                collapsPnlProtectOutputs.CollapsableHeight = collapsPnlProtectOutputs.PreferredSize.Height;
            }
            finally
            {
                EndUpdateControlValues(dtGrdVwProtectOutputs);
            }
        }

        #endregion
        #region Уставок защиты

        /// <summary>
        /// The settings control draws the protect's settings itself and reports height changes
        /// through VisibleUstavkaCountChanged.
        /// </summary>
        private void UpdateProtectSettingListView()
        {
            protectSettingListControl.Protect = CurrentProtect;
        }

        #endregion
        #region Измерений защиты

        /// <summary>
        /// Fills the measuring grid, one row per measuring, with name, ARM and LCD flags, and an
        /// offset combo of candidate vectors. Candidate lists are recorded in
        /// m_ProtectMeasuringBindingVectorList for CellEndEdit to map a chosen title back to a
        /// vector.
        /// </summary>
        private void UpdateProtectMeasuringsView()
        {
            CZGProtect protect = CurrentProtect;
            if (protect == null)
            {
                dtGrdVwProtectMeasuring.RowCount = 0;
                return;
            }

            // Old candidate lists are dropped first, since the measurings or vectors may have
            // changed since the last fill.
            m_ProtectMeasuringBindingVectorList.Clear();

            CZGProtectMeasuringList protectMeasurings = protect.MeasuringList;
            if (protectMeasurings.Count > 0)
            {
                dtGrdVwProtectMeasuring.RowCount = protectMeasurings.Count;
                dtGrdVwProtectMeasuring.Visible = true;
                for (int i = 0; i < protectMeasurings.Count; i++)
                {
                    #region Установка значений в столбцы управляющих элементов

                    CZGProtectMeasuring protectMeasuring = protectMeasurings[i];
                    dtGrdVwProtectMeasuring[0, i].Value = protectMeasuring.Name;
                    // The ARM column is written as true for every row, whatever the measuring
                    // holds.
                    dtGrdVwProtectMeasuring[ProtectMeasuringARMVisible_ColumnIndex, i].Value = true;
                    dtGrdVwProtectMeasuring[3, i].Value = protectMeasuring.LCDUsing;
                    #endregion

                    #region Заполнение списка привязок у измерения

                    //Получение списка для отображения
                    var protectMeasuringCompliance = (DataGridViewComboBoxCell)dtGrdVwProtectMeasuring[ProtectMeasuringOffset_ColumnIndex, i];
                    // Old items are cleared first. New ones are added only when the measuring is
                    // not SelfDetermined, and not for measurings 0 to 8 of an Ip protect whose Dtr
                    // setting is 0; the && makes the Dtr lookup happen only for Ip protects.
                    protectMeasuringCompliance.Items.Clear();

                    //Заполняется только в случае, если измерение привязывается
                    if (protectMeasuring.BindingType != ProtectMeasuringBindingType.SelfDetermined
                        //Запрет на привязку измерений Ip-защиты, если Dtr=0
                        && !(protect.LZGProtect.IsIp && protect.UstavkaList[Ip_DtrUstavka_Name].Value == 0 && protectMeasuring.Index < 9))
                    {

                        //Получение и заполнения списка не сбрасываемых привязок
                        var measuringCompliances = new List<CZGVector>();

                        // The measurement unit's index picks which kind of vectors may be bound:
                        // unit 1 gives DigitalQuantity, unit 0 gives Percents, any other unit
                        // gives Primary.
                        ProtectInputMeasurandType measurandType;
                        if (protectMeasuring.LZGMeasuring.Unit.Index == 1)
                            measurandType = ProtectInputMeasurandType.DigitalQuantity;
                        else if (protectMeasuring.LZGMeasuring.Unit.Index == 0)
                            measurandType = ProtectInputMeasurandType.Percents;
                        else
                            measurandType = ProtectInputMeasurandType.Primary;

                        measuringCompliances.AddRange(CZGConfig.VectorList.GetVectorsOfType(measurandType));

                        // Keyed by the measuring's Index, while CellEndEdit looks up by row
                        // number, so the two must match; Add would throw on a duplicate Index.
                        m_ProtectMeasuringBindingVectorList.Add(protectMeasuring.Index, measuringCompliances);

                        //Заполнение списка вырек
                        foreach (CZGVector vector in measuringCompliances)
                            protectMeasuringCompliance.Items.Add(GetVectorTitle(vector));

                        //Установка значения в вырек
                        string selectedItem = null;
                        // The combo's value is the title text, not the vector; a binding whose
                        // title is not among the items, for example one of the wrong kind, is
                        // shown as empty.
                        if (protectMeasuring.Binding != null)
                        {
                            selectedItem = GetVectorTitle(protectMeasuring.Binding);
                            if (!protectMeasuringCompliance.Items.Contains(selectedItem)) selectedItem = null;
                        }
                        protectMeasuringCompliance.Value = selectedItem;
                    }
                    else
                    {
                        // Nothing was offered, so any old value is cleared as well.
                        protectMeasuringCompliance.Value = null;
                    }
                    #endregion

                    #region Ограничения изменения

                    //Установка ограничения изменения для привязок, если так указано;
                    //добавлена отмена ограничения, если привязка Ip защиты и установка Dtr=0
                    if ((protectMeasuring.BindingType == ProtectMeasuringBindingType.Reserved
                        && !(CurrentProtect.LZGProtect.IsIp && CurrentProtect.UstavkaList[Ip_DtrUstavka_Name].Value == 0 && protectMeasuring.Index < 9))
                        ||
                        (CurrentProtect.LZGProtect.IsIp && CurrentProtect.UstavkaList[Ip_DtrUstavka_Name].Value == 0 && protectMeasuring.Index == 9))
                    {
                        // Reached for Reserved measurings, except measurings 0 to 8 of an Ip
                        // protect with Dtr 0, and for measuring 9 of such a protect whatever its
                        // type. With Dtr 0, measurings 0 to 8 are greyed and measuring 9 is the
                        // one left editable.
                        SetDataGridViewCellEnabled(protectMeasuringCompliance, true);
                        protectMeasuringCompliance.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                    }
                    else
                    {
                        SetDataGridViewCellEnabled(protectMeasuringCompliance, false);
                        protectMeasuringCompliance.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                    }
                    #endregion
                }
            }
            else
            {
                // No measurings: the grid is hidden and emptied; UpdateCurrentProtectView also
                // hides the panel in that case.
                dtGrdVwProtectMeasuring.Visible = false;
                dtGrdVwProtectMeasuring.RowCount = 0;
            }

            // Height is fitted to the rows, then the panel takes the grid's new height as its
            // expanded size.
            dtGrdVwProtectMeasuring.Height = dtGrdVwProtectMeasuring.PreferredSize.Height;
            collapsPnlProtectMeasuring.CollapsableHeight = collapsPnlProtectMeasuring.PreferredSize.Height;
        }
        #endregion
        #region Выборок защиты

        /// <summary>
        /// Resets the sample checklist to the protect's samples: clears the first CountSamples
        /// items, then checks each sample's value. Silenced, so the checks do not reach
        /// chkLstBxProtectSamples_ItemCheck.
        /// </summary>
        private void UpdateProtectSamplesView()
        {
            BeginUpdateControlValues(chkLstBxProtectSamples);
            try
            {
                #region Выборки защиты

                // The designer creates 24 items, so CountSamples above 24 or a sample value past
                // the last item would throw.
                for (int i = 0; i < CZGConfig.WorkingFrequency.CountSamples; i++)
                    chkLstBxProtectSamples.SetItemChecked(i, false);

                // Returning inside try still runs the finally, so the update counter is always
                // restored.
                if (CurrentProtect == null) return;
                foreach (CZGProtectSample sample in CurrentProtect.SampleList)
                    chkLstBxProtectSamples.SetItemChecked(sample.Value, true);

                #endregion
            }
            finally
            {
                EndUpdateControlValues(chkLstBxProtectSamples);
            }
        }
        #endregion
        #endregion
        #region Управление защитами

        /// <summary>
        /// Rebuilds the list view from ProtectList while keeping the user's place: the selection
        /// and top visible item are saved as protect references, so they survive reindexing, and
        /// restored after the rebuild.
        /// </summary>
        private void ReloadProtectsList()
        {
            CZGProtect lastTopProtect = GetListItemProtect(lstVwProtects.TopItem);
            CZGProtect[] lastSelectedProtects = SelectedProtects;
            // BeginUpdate/EndUpdate stop the list from redrawing once per item.
            lstVwProtects.BeginUpdate();
            lstVwProtects.Items.Clear();
            foreach (CZGProtect protect in CZGConfig.ProtectList)
                AddProtectToProtectListView(protect);
            lstVwProtects.EndUpdate();
            // Restoring the selection raises SelectedIndexChanged, which redraws the right-hand
            // side for the restored protect.
            SelectedProtects = lastSelectedProtects;
            // When the old selection no longer exists, for example after the first load or a
            // removal, the first protect is selected so the editor is not left empty.
            if (CurrentProtect == null && CZGConfig.ProtectList.Count > 0)
            {
                CurrentProtect = CZGConfig.ProtectList[0];
            }
            lstVwProtects.TopItem = GetProtectListItem(lastTopProtect);
        }
        #endregion

        #region Переопределяемые свойства

        /// <summary>
        /// Tells the base view this page runs edits through its command template.
        /// </summary>
        public override bool IsCzgCommandsTemplateRealized { get { return true; } }
        #endregion
        #region Переопределенные команды

        /// <summary>
        /// Adds a protect built from a library protect. It is refused up front when the
        /// configuration lacks memory for the protect vectors it would create: with 3 vectors at 4
        /// units each, 12 units are needed, so 10 free units are not enough. Otherwise a command
        /// adds it and then selects it.
        /// </summary>
        private void AddProtect(LZGProtect lzgProtect)
        {
            if (CZGConfig.FreeVectorMemorySpace <
                lzgProtect.ProtectVectorCount * CZGConfig.VectorList.GetVectorMemory(CZGVectorType.Protect))
            {
                LogErrorAndNotifyUser(Resources.CZGProtectsForm_AddProtect_Ошибка_добавления_защиты__защита_требует_создания_защитных_векторов__а_для_них_не_хватает_памяти_);
                return;
            }

            // Built with no owner; it joins the configuration only when the command runs.
            CZGProtect newProtect = new CZGProtect(null, lzgProtect, lzgProtect.Name);

            // A library protect is assigned before the command is created, so the protect enters
            // the configuration already complete.
            if (newProtect.LibProtect == null)
                newProtect.LibProtect = CZGConfig.ProtectList.GetFirstLibProtect(newProtect);

            string commandName = string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.CZGProtectsForm_AddProtect_Добавление_защиты__0_, lzgProtect.Name);
            // The command adds the protect together with its protect vectors, so undo can take
            // both back as one step.
            CzgCommand addProtectCommand = CreateCommand(commandName, () => CZGConfig.ProtectList.AddProtectWithAddingProtectVectors(newProtect));

            // After the command runs, the list is rebuilt and the new protect selected, which
            // redraws all panels for it.
            addProtectCommand.AfterExecute += ((sender, e) =>
            {
                ReloadProtectsList();
                CurrentProtect = newProtect;
            });

            ExecuteCommand(addProtectCommand);
        }

        /// <summary>
        /// Adds a new reacting body copied from a dragged template's name, type and SRAB bit, with
        /// defaults filled in before the command runs; undo returns the selection to whatever was
        /// current before.
        /// </summary>
        private void AddReactingBody(CZGReactingBody templRo)
        {
            var ro = new CZGReactingBody(null, templRo.Name, templRo.ROType, templRo.SRAB_ZA_Bit);

            // The first input is bound to vector 0 when any vector exists, so a new body starts
            // with a binding.
            if (CZGConfig.VectorList.Count > 0) ro.InputList[0].Binding = CZGConfig.VectorList[0];

            // The USrab setting returns to its computed range, and a value outside that range is
            // moved into it, so the new body never starts with an out-of-range setting.
            ro.USrabUstavka.CustomRange = false;
            ro.UpdateSrabUstavkaRange();
            if (!ro.USrabUstavka.ValueInRange) ro.USrabUstavka.ForceValueToRange();

            if (ro.LibProtect == null)
            {
                ro.LibProtect = CZGConfig.ProtectList.GetFirstLibProtect(ro);
            }


            string commandName = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                               Resources.
                                                   CZGProtectsForm_AddReactingBody_Добавление_реагирующего_органа__0_,
                                               ro.Name);
            var addProtectCommand = new CzgCommand(commandName) { Action = () => { CZGConfig.ProtectList.Add(ro); } };

            addProtectCommand.AfterExecute += ((sender, e) =>
            {
                ReloadProtectsList();
                CurrentProtect = ro;
            });

            // Captured now, before ExecuteCommand changes the selection, so undo can return to it.
            var oldCurrentProtect = CurrentProtect;
            addProtectCommand.AfterUndo += ((sender, e) =>
            {
                ReloadProtectsList();
                CurrentProtect = oldCurrentProtect;
            });

            ExecuteCommand(addProtectCommand);
        }

        /// <summary>
        /// Removes every selected protect in one command. If any of them has protect vectors still
        /// used elsewhere, an error is shown and nothing is removed; otherwise after removal the
        /// protect now at the first removed position is selected.
        /// </summary>
        private void RemoveSelectedProtects()
        {
            CZGProtect[] selProtects = SelectedProtects;
            if (selProtects.Length == 0)
                return;

            // All protects are checked before a command is built, so a refusal leaves the whole
            // selection untouched.
            foreach (CZGProtect selProtect in selProtects)
            {
                if (CZGConfig.ProtectList.IsProtectVectorsOfProtectRestricted(selProtect))
                {
                    MessageBox.Show(
                        Resources.CZGProtectsForm_RemoveSelectedProtects_Ошибка_удаления_защиты__Защита_не_м_б__удалена__т_к__используются_её_защитные_вектора_другими_элементами_конфигурации_,
                        Resources.CZGProtectsForm_RemoveSelectedProtects_CZG_генератор__Удаление_защиты_,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
            }

            string commandName = Resources.CZGProtectsForm_RemoveSelectedProtects_Удаление_защит;
            var removeProtectCommand = new CzgCommand(commandName)
            {
                Action = () =>
                             {
                                 foreach (CZGProtect itm in selProtects)
                                 {
                                     CZGConfig.ProtectList.Remove(itm);
                                 }
                             }
            };

            // Read before removal. Removing indices 2 and 3 out of 5 leaves 3 protects, so index 2
            // selects the old protect 4; when the index is past the end the last protect is taken,
            // or null once the list is empty.
            int firstSelProtectIndex = selProtects[0].Index;
            removeProtectCommand.AfterExecute += ((sender,e) =>
                                                      {
                                                          ReloadProtectsList();
                                                          CurrentProtect = firstSelProtectIndex < CZGConfig.ProtectList.Count
                                            ? CZGConfig.ProtectList[firstSelProtectIndex]
                                            : CZGConfig.ProtectList.LastOrDefault();
                                          UpdateCurrentProtectView();
                                      });

            ExecuteCommand(removeProtectCommand);
        }

        /// <summary>
        /// Moves every selected protect up by one in a single command; actMoveUpProtects_Update
        /// keeps it disabled when the first selected is already at index 0.
        /// </summary>
        private void MoveUpSelectedProtects()
        {
            CZGProtect[] selProtects = SelectedProtects;
            if (selProtects.Length == 0)
                return;
            string commandName = string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.CZGProtectsForm_MoveUpSelectedProtects_Перемещение_вверх_защит, "");
            var moveUpProtectsCommand = new CzgCommand(commandName);
            moveUpProtectsCommand.Action = () =>
                                               {
                                                   // The selection is in ascending order, so a run of
                                                   // adjacent protects moves as a block: with 2 and 3
                                                   // selected, 2 goes to 1 first, freeing 2 for the
                                                   // protect from 3.
                                                   for (int i = 0; i < selProtects.Length; i++)
                                                       CZGConfig.ProtectList.MoveTo(selProtects[i].Index - 1,
                                                                                     selProtects[i]);
                                               };

            // The list is rebuilt after execute and undo so titles and positions match the new
            // order; the selection is restored by reference.
            moveUpProtectsCommand.AfterExecute += ((sender, e) => ReloadProtectsList());
            moveUpProtectsCommand.AfterUndo += ((sender, e) => ReloadProtectsList());

            ExecuteCommand(moveUpProtectsCommand);

        }

        /// <summary>
        /// Mirror of MoveUpSelectedProtects; actMoveDownProtecs_Update disables it when the last
        /// selected protect is already at the end.
        /// </summary>
        private void MoveDownSelectedProtects()
        {
            CZGProtect[] selProtects = SelectedProtects;
            if (selProtects.Length == 0)
                return;
            string commandName = string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.CZGProtectsForm_MoveDownSelectedProtects_Перемещение_вниз_защит, "");
            var moveDownProtectsCommand = new CzgCommand(commandName);
            moveDownProtectsCommand.Action = () =>
                                                 {
                                                     // Walks from the last selected downward, so with 3
                                                     // and 4 selected, 4 goes to 5 first and leaves room
                                                     // for 3.
                                                     for (int i = selProtects.Length - 1; i >= 0;i--) 
                                                         CZGConfig.ProtectList.MoveTo(selProtects[i].Index + 1,
                                                                                       selProtects[i]);
                                                 };

            moveDownProtectsCommand.AfterExecute += ((sender, e) => ReloadProtectsList());
            moveDownProtectsCommand.AfterUndo += ((sender, e) => ReloadProtectsList());

            ExecuteCommand(moveDownProtectsCommand);
        }

        /// <summary>
        /// Shows the modal editor for the configuration; the result is false when its Execute
        /// returns true and true otherwise.
        /// </summary>
        private static bool EditCallIzms(CZGConfig czgConfig)
        {
            using (var callIzmsForm = new ShKeyIzmZaForm())
            {
                if (callIzmsForm.Execute(czgConfig))
                    return false;
            }
            return true;
        }
        #endregion

        #region Команды с защитами

        /// <summary>
        /// Renames the current protect through a command; an identical name, compared ordinally,
        /// does nothing. The rename also copies the name onto the indication circuit when one is
        /// set, so the pin keeps the protect's name.
        /// </summary>
        private void ChangeCurrentProtectName(string newName)
        {
            CZGProtect currentProtect = CurrentProtect;
            if (currentProtect == null)
                return;
            if (string.CompareOrdinal(newName, currentProtect.Name) == 0)
                return;
            string commandName =
                string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    Resources.
                    CZGProtectsForm_ChangeCurrentProtectName_Изменение_имени_защиты__0__на__1_,
                    currentProtect.Name, newName);
            var changeCurrentProtectNameCommand = new CzgCommand(commandName)
            {
                Action = () =>
                             {
                                 currentProtect.Name = newName;
                                 if (currentProtect.OnOffIndicationVD != null) currentProtect.OnOffIndicationVD.Name = currentProtect.Name;
                             }
            };

            // After execute or undo, the list item text and the grid cell are refreshed in place
            // rather than rebuilding the whole list.
            changeCurrentProtectNameCommand.AfterExecute += ((sender, e) =>
                                                             {
                                                                 CurrentProtect = currentProtect;
                                                                 GetProtectListItem(currentProtect).Text =
                                                                     GetProtectTitle(currentProtect);
                                                                 dtGrdVwProtectGeneralParameters[1, ProtectName_RowIndex
                                                                     ].Value = currentProtect.Name;
                                                             });
            string oldName = currentProtect.Name;

            string oldReserveBlockName = currentProtect.OnOffIndicationVD != null ? currentProtect.OnOffIndicationVD.Name: string.Empty;

            changeCurrentProtectNameCommand.AfterUndo += ((sender, e) =>
                                                           {
                                                               CurrentProtect = currentProtect;
                                                               GetProtectListItem(currentProtect).Text =
                                                                   GetProtectTitle(currentProtect);
                                                               dtGrdVwProtectGeneralParameters[1,
                                                                                                ProtectName_RowIndex].
                                                                   Value = currentProtect.Name;
                                                           });
            ExecuteCommand(changeCurrentProtectNameCommand);
        }

        /// <summary>
        /// Sets the current protect's library protect through a command; choosing the one already
        /// set does nothing.
        /// </summary>
        private void ChangeCurrentProtectLibProtect(LibProtect libProtect)
        {
            CZGProtect currentProtect = CurrentProtect;

            if (currentProtect == null)
                return;
            if (libProtect == currentProtect.LibProtect)
                return;

            var commandName = string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.CZGProtectsForm_ChangeCurrentProtectLibProtect_Изменение_библиотечной_защиты_у_защиты__0_,currentProtect.Name);

            var changeCurrentProtectLibProtectCommand = new CzgCommand(commandName){
                Action = () => currentProtect.LibProtect = libProtect
            };

            // The combo selection is set back from the model, so it shows whatever the model holds
            // after execute or undo.
            changeCurrentProtectLibProtectCommand.AfterExecute += ((sender, e) =>
                                                                       {
                                                                           CurrentProtect = currentProtect;
                                                                           ((DataGridViewComboBoxObjectListCell)dtGrdVwProtectGeneralParameters[1, LibProtect_RowIndex]).SelectedObject = currentProtect.LibProtect;
                                                                       });

            LibProtect oldLibProtect = currentProtect.LibProtect;
            changeCurrentProtectLibProtectCommand.AfterUndo += ((sender, e) =>
                                                                       {
                                                                           CurrentProtect = currentProtect;
                                                                           ((DataGridViewComboBoxObjectListCell)dtGrdVwProtectGeneralParameters[1, LibProtect_RowIndex]).SelectedObject = currentProtect.LibProtect;
                                                                       });

            ExecuteCommand(changeCurrentProtectLibProtectCommand);
        }

        /// <summary>
        /// Sets or clears the indication pin through a command; the new circuit takes the protect's
        /// name, as ChangeCurrentProtectName does.
        /// </summary>
        private void ChangeCurrentProtectOnOffIndicationVD(CZGOutputBlockCircuit circuit)
        {
            CZGProtect currentProtect = CurrentProtect;
            if (currentProtect == null)
                return;
            if (circuit == currentProtect.OnOffIndicationVD)
                return;
            string commandName =
                string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    Resources.
                    CZGProtectsForm_ChangeCurrentProtectOnOffIndicationVD_Изменение_светодиода_индикации_ввода_вывода_защиты__0_,
                    currentProtect.Name);
            var changeCurrentProtectOnOffIndicationCommand = new CzgCommand(commandName)
            {
                Action = () =>
                             {
                                 currentProtect.OnOffIndicationVD = circuit;
                                 if (circuit != null) circuit.Name = currentProtect.Name;
                             }
            };

            // The whole general grid is redrawn since the block, pin and pin-row visibility all
            // depend on the pin.
            changeCurrentProtectOnOffIndicationCommand.AfterExecute += ((sender, e) =>
                                                                        {
                                                                            CurrentProtect = currentProtect;
                                                                            UpdateProtectGeneralParametersView();
                                                                        });
            CZGOutputBlockCircuit oldCircuit = currentProtect.OnOffIndicationVD;

            string oldReserveBlockName = circuit != null ? circuit.Name : string.Empty;

            changeCurrentProtectOnOffIndicationCommand.AfterUndo += ((sender, e) =>
                                                                     {
                                                                         CurrentProtect = currentProtect;
                                                                         UpdateProtectGeneralParametersView();
                                                                     });

            ExecuteCommand(changeCurrentProtectOnOffIndicationCommand);
        }

        /// <summary>
        /// Changes whether the protect may be switched off. Turning this off also forces the
        /// protect On, so a protect that cannot be switched off never stays Off.
        /// </summary>
        private void ChangeCurrentProtectOffEnable(bool newValue)
        {
            CZGProtect currentProtect = CurrentProtect;
            if (currentProtect == null)
                return;
            if (newValue == currentProtect.OffEnable)
                return;
            string commandName =
                string.Format(
                    System.Globalization.CultureInfo.CurrentCulture, 
                    Resources.CZGProtectsForm_ChangeCurrentProtectOffEnable_Изменение_возможности_вывода_защиты__0_,
                    currentProtect.Name);

            var changeCurrentProtectOffEnableChanged = new CzgCommand(commandName)
            {
                Action = () =>
                             {
                                 currentProtect.OffEnable = newValue;
                                 if (!currentProtect.OffEnable)
                                     currentProtect.WorkState =
                                         CZGProtectWorkState.On;
                             }
            };

            changeCurrentProtectOffEnableChanged.AfterExecute += ((sender, e) =>
                                                                  {
                                                                      CurrentProtect = currentProtect;
                                                                      UpdateProtectGeneralParametersView();
                                                                  });
            bool oldProtectOffEnable = currentProtect.OffEnable;

            changeCurrentProtectOffEnableChanged.AfterUndo += ((sender, e) =>
                                                               {
                                                                   CurrentProtect = currentProtect;
                                                                   UpdateProtectGeneralParametersView();
                                                               });

            ExecuteCommand(changeCurrentProtectOffEnableChanged);
        }

        /// <summary>
        /// Sets On or Off through a command; the checkbox calling this is read-only while OffEnable
        /// is false.
        /// </summary>
        private void ChangeCurrentProtectOnOffState(CZGProtectWorkState newValue)
        {
            CZGProtect currentProtect = CurrentProtect;
            if (currentProtect == null)
                return;
            if (newValue == currentProtect.WorkState)
                return;
            string commandName =
                string.Format(
                    System.Globalization.CultureInfo.CurrentCulture, 
                    Resources.CZGProtectsForm_ChangeCurrentProtectOnOffState_Изменение_состояния_ввода_вывода_защиты__0_,
                    currentProtect.Name);

            var changeCurrentProtectOnOffStateCommand = new CzgCommand(commandName)
            {
                Action = () => currentProtect.WorkState = newValue
            };

            changeCurrentProtectOnOffStateCommand.AfterExecute += ((sender, e) =>
                                                                   {
                                                                       CurrentProtect = currentProtect;
                                                                       UpdateProtectGeneralParametersView();
                                                                   });
            CZGProtectWorkState oldProtectOnOffState = currentProtect.WorkState;

            changeCurrentProtectOnOffStateCommand.AfterUndo += ((sender, e) =>
                                                                {
                                                                    CurrentProtect = currentProtect;
                                                                    UpdateProtectGeneralParametersView();
                                                                });

            ExecuteCommand(changeCurrentProtectOnOffStateCommand);
        }

        /// <summary>
        /// Sets the recept circuit through a command and sets the signal edge and permission to
        /// match. Going from none to a circuit sets Direct and allows switching off; going from a
        /// circuit to none sets Inverted and forbids it; moving between two circuits keeps both
        /// values.
        /// </summary>
        private void ChangeCurrentProtectOffReceptCircuit(CZGReceptCircuit receptCircuit)
        {
            CZGProtect currentProtect = CurrentProtect;
            if (currentProtect == null)
                return;
            if (receptCircuit == currentProtect.OffReceptCircuit)
                return;
            string commandName =
                string.Format(
                    System.Globalization.CultureInfo.CurrentCulture, 
                    Resources.
                        CZGProtectsForm_ChangeCurrentProtectOffReceptCircuit_Изменение_изменение_приёмной_цепи_вывода_защиты__0_,
                    currentProtect.Name);

           var changeCurrentProtectOnOffStateCommand = new CzgCommand(commandName);

            CZGReceptCircuit oldReceptCircuit = currentProtect.OffReceptCircuit;
            // oldReceptCircuit is read before the command runs, so it holds the state from before
            // this change.
            changeCurrentProtectOnOffStateCommand.Action = () =>
            {
                currentProtect.OffReceptCircuit = receptCircuit;
                if (oldReceptCircuit == null)
                {
                    currentProtect.OffSignalEdge = CZGProtectOffSignalEdge.Direct;
                    currentProtect.DisableFromReceptCircuitAllowed = true;
                }
                else if(receptCircuit == null)
                {
                    currentProtect.OffSignalEdge = CZGProtectOffSignalEdge.Inverted;
                    currentProtect.DisableFromReceptCircuitAllowed = false;
                }
            };

            changeCurrentProtectOnOffStateCommand.AfterExecute += ((sender, e) =>
                                                                   {
                                                                       CurrentProtect = currentProtect;
                                                                       UpdateProtectGeneralParametersView();
                                                                   });

            CZGProtectOffSignalEdge oldSignalEdge = currentProtect.OffSignalEdge;
            bool oldDisableFromReceptCircuitAllowed = currentProtect.DisableFromReceptCircuitAllowed;
            changeCurrentProtectOnOffStateCommand.AfterUndo += ((sender, e) =>
                                                                {
                                                                    CurrentProtect = currentProtect;
                                                                    UpdateProtectGeneralParametersView();
                                                                });

            ExecuteCommand(changeCurrentProtectOnOffStateCommand);
        }

        /// <summary>
        /// Sets the signal edge through a command; the handler maps the combo position to the enum
        /// value.
        /// </summary>
        private void ChangeCurrentProtectOffSignalType(CZGProtectOffSignalEdge newValue)
        {
            CZGProtect currentProtect = CurrentProtect;
            if (currentProtect == null)
                return;
            if (newValue == currentProtect.OffSignalEdge)
                return;
            string commandName =
                string.Format(
                    System.Globalization.CultureInfo.CurrentCulture, 
                    Resources.CZGProtectsForm_ChangeCurrentProtectOffSignalType_Изменение_действия_сигнала_вывода_защиты__0_,
                    currentProtect.Name);

            var changeCurrentProtectOnOffStateCommand = new CzgCommand(commandName)
            {
                Action = () => currentProtect.OffSignalEdge = newValue
            };

            changeCurrentProtectOnOffStateCommand.AfterExecute += ((sender, e) =>
                                                                   {
                                                                       CurrentProtect = currentProtect;
                                                                       UpdateProtectGeneralParametersView();
                                                                   });
            CZGProtectOffSignalEdge oldSignalEdge = currentProtect.OffSignalEdge;

            changeCurrentProtectOnOffStateCommand.AfterUndo += ((sender, e) =>
                                                                {
                                                                    CurrentProtect = currentProtect;
                                                                    UpdateProtectGeneralParametersView();
                                                                });

            ExecuteCommand(changeCurrentProtectOnOffStateCommand);
        }

        /// <summary>
        /// Sets whether the protect may be switched off from the recept circuit, through a command
        /// that redraws the grid afterwards.
        /// </summary>
        private void ChangeProtectDisableFromReceptCircuitAllowed(bool newValue)
        {
            CZGProtect protect = CurrentProtect;
            if (protect == null) return;
            if (protect.DisableFromReceptCircuitAllowed == newValue) return;
            

            bool oldValue = protect.DisableFromReceptCircuitAllowed;

            var changeProtectDlDisableFromReceptCircuitAllowedCommand = new CzgCommand(Resources.CZGProtectsForm_ChangeProtectDisableFromReceptCircuitAllowed_Изменение_разрешения_вывода_защиты_от_ПрЦ_)
            {
                Action = () => protect.DisableFromReceptCircuitAllowed = newValue
            };

            changeProtectDlDisableFromReceptCircuitAllowedCommand.AfterExecute += ((sender, e) =>
                                                                                   {
                                                                                       CurrentProtect = protect;
                                                                                       UpdateProtectGeneralParametersView();
                                                                                   });

            ExecuteCommand(changeProtectDlDisableFromReceptCircuitAllowedCommand);
        }

        /// <summary>
        /// Switches between showing all phases and none for a reacting body's outputs. The first
        /// three outputs' in-use flags follow the choice, so OutputList must hold at least three
        /// outputs; the handler calls this only for FarDetectingRO and DelayedThermalRO_F.
        /// </summary>
        private void ChangeCurrentTROThreePhasesShowing(ROOutputVisiblePhasesInARMLogicEmulation newValue)
        {
            // A direct cast: a plain protect here would throw, so callers must check the type
            // first.
            var currentProtect = (CZGReactingBody)CurrentProtect;
            if (currentProtect == null) return;
            if (newValue == currentProtect.ShowOutputPhasesInARMLogicEmulation) return;

            string commandName = string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.CZGProtectsForm_ChangeCurrentTROThreePhasesShowing_Изменение_пофазного_отображения_выходов_реагирующего_органа__0_,
                                               currentProtect.Name);
            var cmd = new CzgCommand(commandName)
            {
                Action = () =>
                             {
                                 currentProtect.ShowOutputPhasesInARMLogicEmulation = newValue;
                                 for (int i = 0; i < 3; i++)
                                     currentProtect.OutputList[i].Explotable =
                                         currentProtect.ShowOutputPhasesInARMLogicEmulation ==
                                         ROOutputVisiblePhasesInARMLogicEmulation.All;
                             }
            };

            // Both grids are redrawn, since the three-phase checkbox and the output checkboxes
            // show the same state.
            cmd.AfterExecute += ((sender, e) =>
                                             {
                                                 CurrentProtect = currentProtect;
                                                 UpdateProtectGeneralParametersView();
                                                 UpdateProtectOutputsView();
                                             });

            ExecuteCommand(cmd);
        }

        /// <summary>
        /// Applies a change to output outputIndex's in-use checkbox. For a plain protect only that
        /// flag changes. For a reacting body the output on the body's own SRAB bit is always kept
        /// in use; ticking or clearing any other output sets phase display to All or No and applies
        /// the flag to every output except that one.
        /// </summary>
        private void ChangeCurrentProtectOutputUsing(int outputIndex, bool outputUsing)
        {
            CZGProtect currentProtect = CurrentProtect;
            if (currentProtect == null)
                return;
            // outputIndex is the grid row, which equals the OutputList position because
            // UpdateProtectOutputsView hides rows instead of skipping them.
            CZGProtectOutput protectOutput = currentProtect.OutputList[outputIndex];
            if (outputUsing == protectOutput.Explotable)
                return;

            string commandName = string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.CZGProtectsForm_ChangeCurrentProtectOutputUsing_Изменение_использования__0__го_выхода_защиты__1_, outputIndex + 1,
                                               currentProtect.Name);
            var cmd = new CzgCommand(commandName)
            {
                Action = () =>
                             {
                    if (currentProtect.ProtectType == CZGProtectType.Protect)
                    {
                        protectOutput.Explotable = outputUsing;
                    }
                    else if (currentProtect.ProtectType == CZGProtectType.ReactingBody)
                    {
                        var currentRo = (CZGReactingBody)currentProtect;
                        // The output on the body's own SRAB bit is set back to in use whatever was
                        // clicked, so it cannot be switched off here.
                        if (protectOutput.SRAB_ZA_Bit == currentRo.SRAB_ZA_Bit)
                        {
                            protectOutput.Explotable = true;
                        }
                        else
                        {
                        if (outputUsing)
                            currentRo.ShowOutputPhasesInARMLogicEmulation = ROOutputVisiblePhasesInARMLogicEmulation.All;
                        else
                            currentRo.ShowOutputPhasesInARMLogicEmulation = ROOutputVisiblePhasesInARMLogicEmulation.No;
                            foreach (var output in currentRo.OutputList)
                            {
                                if (output.SRAB_ZA_Bit != currentRo.SRAB_ZA_Bit)
                                    output.Explotable = outputUsing;
                            }
                        }

                    }

                             }
            };

            // The whole view is redrawn, since the change may also flip the three-phase row in the
            // general grid.
            cmd.AfterExecute += ((sender, e) =>
                                                 {
                                                     CurrentProtect = currentProtect;
                                                     UpdateCurrentProtectView();
                                                 });

            ExecuteCommand(cmd);
        }

        /// <summary>
        /// Binds measuring measIndex to a vector, or clears it for null, through a command. When
        /// the configuration's version reaches the threshold compared here, vector samples are
        /// recomputed after the binding changes.
        /// </summary>
        private void ChangeCurrentProtectMeasuringBinding(int measIndex, CZGVector binding)
        {
            CZGProtect currentProtect = CurrentProtect;
            if (currentProtect == null)
                return;
            CZGProtectMeasuring protectMeas = currentProtect.MeasuringList[measIndex];
            if (binding == protectMeas.Binding)
                return;
            string commandName =
                string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    Resources.
                    CZGProtectsForm_ChangeCurrentProtectMeasuringBinding_Изменение_привязки__0__го_измерения_защиты__1_,
                    measIndex + 1, currentProtect.Name);
            var changeCurrentProtectMeasuringBindingCommand = new CzgCommand(commandName)
            {
                Action = () =>
                             {
                                 protectMeas.Binding = binding;
                                 if (CZGConfig.Versions[CZGVersionType.CZG] >=
                                     "4.0.2.0")
                                     CZGConfig.VectorList.UpdateVectorsSamples();
                             }
            };

            // Only the measuring grid depends on the binding, so only it is redrawn after execute
            // and undo.
            changeCurrentProtectMeasuringBindingCommand.AfterExecute += ((sender, e) =>
                                                                         {
                                                                             CurrentProtect = currentProtect;
                                                                             UpdateProtectMeasuringsView();
                                                                         });
            CZGVector oldBinding = protectMeas.Binding;

            changeCurrentProtectMeasuringBindingCommand.AfterUndo += ((sender, e) =>
                                                                      {
                                                                          CurrentProtect = currentProtect;
                                                                          UpdateProtectMeasuringsView();
                                                                      });
            ExecuteCommand(changeCurrentProtectMeasuringBindingCommand);
        }

        /// <summary>
        /// Sets whether measuring measIndex is shown on the LCD, through a command; an unchanged
        /// value returns early, which also stops grid redraws from creating commands, since this
        /// grid is filled without the update counter.
        /// </summary>
        private void ChangeCurrentProtectMeasuringLCDVisible(int measIndex, bool newValue)
        {
            CZGProtect currentProtect = CurrentProtect;
            if (currentProtect == null)
                return;
            CZGProtectMeasuring protectMeas = currentProtect.MeasuringList[measIndex];
            if (newValue == protectMeas.LCDUsing)
                return;
            string commandName =
                string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    Resources.
                    CZGProtectsForm_ChangeCurrentProtectMeasuringLCDVisible_Изменение_видимости_в_LCD__0__го_измерения_защиты__1_,
                    measIndex + 1, currentProtect.Name);
            var changeCurrentProtectMeasuringLCDVisibleCommand = new CzgCommand(commandName)
            {
                Action = () => protectMeas.LCDUsing = newValue
            };

            changeCurrentProtectMeasuringLCDVisibleCommand.AfterExecute += ((sender, e) =>
                                                                            {
                                                                                CurrentProtect = currentProtect;
                                                                                UpdateProtectMeasuringsView();
                                                                            });
            bool oldValue = protectMeas.LCDUsing;

            changeCurrentProtectMeasuringLCDVisibleCommand.AfterUndo += ((sender, e) =>
                                                                         {
                                                                             CurrentProtect = currentProtect;
                                                                             UpdateProtectMeasuringsView();
                                                                         });

            ExecuteCommand(changeCurrentProtectMeasuringLCDVisibleCommand);
        }

        /// <summary>
        /// Replaces the protect's sample values with the given sorted set. The old values are
        /// sorted before comparing with SequenceEqual, so an unchanged set does nothing.
        /// </summary>
        private void ChangeCurrentProtectSamples(IEnumerable<int> samples)
        {
            CZGProtect currentProtect = CurrentProtect;
            if (currentProtect == null)
                return;
            var oldSamples = currentProtect.SampleList.Select(samp => samp.Value).ToArray();
            if (oldSamples.OrderBy(samp => samp).SequenceEqual(samples))
                return;
            // The samples are written by position into the existing SampleList entries; when fewer
            // new values are given than entries, ElementAtOrDefault yields 0 for the rest. Vector
            // samples are recomputed afterwards.
            ExecuteCommand(Resources.CZGProtectsForm_ChangeCurrentProtectSamples_Изменение_выборок_защиты__0_, currentProtect.Name).Action(() =>
                              {
                                  for (int i = 0; i < currentProtect.SampleList.Count; i++)
                                      currentProtect.SampleList[i].Value =
                                          samples.ElementAtOrDefault(i);
                                  CZGConfig.VectorList.UpdateVectorsSamples();
                              });

            // Redraws the checklist from the model, whether or not the command changed anything.
            UpdateProtectSamplesView();
        }
        /// <summary>
        /// Turns checkbox and combo value changes in column 1 into commands for rows 5 to 10, while
        /// ignoring changes the code writes during a redraw. Combo rows reach this immediately
        /// because combo_SelectedIndexChanged writes the cell value as soon as a new item is
        /// picked.
        /// </summary>
        private void dtGrdVwProtectGeneralParameters_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (IsControlValuesUpdating((Control)sender)) return;
            if (CurrentProtect == null) return;

            var dtGrdVw = (DataGridView)sender;
            #region Параметры и пины
            if (e.ColumnIndex == 1)
            {
                if (e.RowIndex == 5)
                {
                    ChangeCurrentProtectOffEnable(((bool)dtGrdVw[e.ColumnIndex, e.RowIndex].Value));
                }
                else if (e.RowIndex == 6)
                {
                    // A ticked box means On, an empty one Off.
                    ChangeCurrentProtectOnOffState((bool)dtGrdVw[e.ColumnIndex, e.RowIndex].Value ? CZGProtectWorkState.On : CZGProtectWorkState.Off);
                }
                else if (e.RowIndex == 7)
                {
                    var onOfReceptCircuitCell = (DataGridViewComboBoxObjectListCell)dtGrdVwProtectGeneralParameters[1, ProtectOnOffReceptCircuit_RowIndex];
                    // The combo's SelectedObject is the CZGReceptCircuit itself, or null for the
                    // "none" entry.
                    ChangeCurrentProtectOffReceptCircuit((CZGReceptCircuit)onOfReceptCircuitCell.SelectedObject);
                }
                else if (e.RowIndex == 8)
                {
                    var onOffSignalActionCell = (DataGridViewComboBoxCell)dtGrdVwProtectGeneralParameters[e.ColumnIndex, e.RowIndex];
                    // The item's position becomes the enum value: position 0 or 1, in the order
                    // items were added in OnInitalizing.
                    ChangeCurrentProtectOffSignalType((CZGProtectOffSignalEdge)(onOffSignalActionCell).Items.IndexOf(onOffSignalActionCell.Value));
                }
                else if (e.RowIndex == 9)
                {
                    ChangeProtectDisableFromReceptCircuitAllowed((bool)dtGrdVw[e.ColumnIndex, e.RowIndex].Value);
                }
                else if (e.RowIndex == TROThreePhases_RowIndex)
                {
                    // The type is checked again before casting, since the row's value can change
                    // while it is hidden.
                    if (CurrentProtect.ProtectType == CZGProtectType.ReactingBody)
                    {
                        var currRo = ((CZGReactingBody) CurrentProtect);
                        if (currRo.ROType == CZGReactingBodyType.FarDetectingRO ||
                            currRo.ROType == CZGReactingBodyType.DelayedThermalRO_F)
                        {
                            ChangeCurrentTROThreePhasesShowing((bool) dtGrdVw[1, e.RowIndex].Value
                                                                   ? ROOutputVisiblePhasesInARMLogicEmulation.All
                                                                   : ROOutputVisiblePhasesInARMLogicEmulation.No);
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Commits text and object-combo edits when editing ends: row 0 renames, row 2 sets the
        /// library protect, row 3 picks an indication block and row 4 picks a pin on it.
        /// </summary>
        private void dtGrdVwProtectGeneralParameters_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            #region Наименование
            if (e.ColumnIndex == 1)
            {
                var dtGrdVw = (DataGridView)sender;

                if (e.RowIndex == 0)
                {
                    ChangeCurrentProtectName((string)dtGrdVw[e.ColumnIndex, e.RowIndex].Value);
                }
                else if (e.RowIndex == 2)
                {
                    var libProtectSelectedObject = ((DataGridViewComboBoxObjectListCell)dtGrdVw[e.ColumnIndex, e.RowIndex]).SelectedObject;
                    var lzgProtect = (LibProtect)libProtectSelectedObject;

                    ChangeCurrentProtectLibProtect(lzgProtect);
                }
                else if (e.RowIndex == 3)
                {
                    CZGBlock onOffIndicationBlock = (CZGBlock)((DataGridViewComboBoxObjectListCell)dtGrdVw[e.ColumnIndex, e.RowIndex]).SelectedObject;
                    // The block currently in use is derived from the pin; no pin means no block,
                    // so choosing the "no indication" entry then changes nothing.
                    CZGBlock currentOnOffIndicationBlock = CurrentProtect.OnOffIndicationVD != null ? ((CZGBlockCircuit)CurrentProtect.OnOffIndicationVD).Block : null;
                    if (onOffIndicationBlock != currentOnOffIndicationBlock)
                    {
                        // Choosing another block moves the indication to that block's first free
                        // output circuit, or clears it when the null entry is chosen;
                        // GetFirstFreeOutputCircuit may also return null.
                        CZGOutputBlockCircuit newOnOffIndicationCircuit = (onOffIndicationBlock != null)
                                                                            ? CZGConfig.BlockList.GetFirstFreeOutputCircuit(onOffIndicationBlock)
                                                                            : null;

                        ChangeCurrentProtectOnOffIndicationVD(newOnOffIndicationCircuit);
                    }
                }
                else if(e.RowIndex == 4)
                {
                    // An empty cell means no pin; otherwise the combo's SelectedObject is used as
                    // the circuit.
                    CZGOutputBlockCircuit newCurrentOnOffIndicationCircuit = (dtGrdVw[e.ColumnIndex, e.RowIndex].Value != null) ? ((DataGridViewComboBoxObjectListCell)dtGrdVw[e.ColumnIndex, e.RowIndex]).SelectedObject as CZGOutputBlockCircuit : null;
                    if (newCurrentOnOffIndicationCircuit != CurrentProtect.OnOffIndicationVD)
                        ChangeCurrentProtectOnOffIndicationVD(newCurrentOnOffIndicationCircuit);
                }
            }
            #endregion
        }

        /// <summary>
        /// For the block, pin and recept-circuit rows, hooks the combo editor's
        /// SelectedIndexChanged so a pick takes effect at once instead of only when editing ends.
        /// </summary>
        private void dtGrdVwProtectGeneralParameters_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            var dtGrdVw = (DataGridView)sender;
            if (dtGrdVw.CurrentCellAddress.X == 1 &&
                (dtGrdVw.CurrentCellAddress.Y == ProtectOnOffIndicationBlock_RowIndex ||
                dtGrdVw.CurrentCellAddress.Y == ProtectOnOffIndicationBlockPin_RowIndex ||
                dtGrdVw.CurrentCellAddress.Y == ProtectOnOffReceptCircuit_RowIndex))
            {
                var combo = (DataGridViewComboBoxEditingControl)e.Control;
                combo.SelectedIndexChanged += combo_SelectedIndexChanged;
            }            
        }

        /// <summary>
        /// Writes the picked item straight into the current cell, which raises CellValueChanged
        /// while the combo is still open; only the three combo rows are handled.
        /// </summary>
        private void combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((dtGrdVwProtectGeneralParameters.CurrentCellAddress.Y == ProtectOnOffIndicationBlock_RowIndex ||
                dtGrdVwProtectGeneralParameters.CurrentCellAddress.Y == ProtectOnOffIndicationBlockPin_RowIndex ||
                dtGrdVwProtectGeneralParameters.CurrentCellAddress.Y == ProtectOnOffReceptCircuit_RowIndex))
            {
                var combo = (DataGridViewComboBoxEditingControl)sender;
                DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)dtGrdVwProtectGeneralParameters.CurrentCell;
                cell.Value = cell.Items[combo.SelectedIndex];
            }
        }
        #region Вывод защиты

        /// <summary>
        /// Turns a click on an output's in-use checkbox into a command, ignoring changes made
        /// during a redraw.
        /// </summary>
        private void dtGrdVwProtectOutputs_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (IsControlValuesUpdating((Control)sender)) return;
            if (CurrentProtect == null) return;

            var dtGrdVw = (DataGridView)sender;

            if (e.ColumnIndex == 1)
            {
                // The row number is passed as the output index, which relies on
                // UpdateProtectOutputsView keeping one row per output.
                int i = e.RowIndex;
                ChangeCurrentProtectOutputUsing(i, (bool)dtGrdVw[e.ColumnIndex, e.RowIndex].Value);
            }
        }

        #endregion
        #region Измерения защиты

        /// <summary>
        /// Maps the chosen offset title back to its vector through
        /// m_ProtectMeasuringBindingVectorList and binds it; a title that is no longer in the combo
        /// is cleared and bound as null.
        /// </summary>
        private void dtGrdVwProtectMeasuring_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (CurrentProtect == null || e.RowIndex < 0)
                return;

            var dtGrdVw = (DataGridView)sender;
            DataGridViewCell cell = dtGrdVw[e.ColumnIndex, e.RowIndex];

            int measIndex = e.RowIndex;

            //Выбор привязки для измерения
            if (e.ColumnIndex == 1)
            {
                var protectMeasurings = (DataGridViewComboBoxCell)cell;
                CZGVector newMeasuringCompliance = null;
                if (protectMeasurings.Value != null)
                {
                    // IndexOf compares item text; its position matches the vector list's position
                    // because both were filled in one loop.
                    int itmIndex = protectMeasurings.Items.IndexOf(protectMeasurings.Value);
                    if (itmIndex != -1)
                    {
                        // The row number is also the key into the candidate map, which was keyed
                        // by measuring Index.
                        newMeasuringCompliance = m_ProtectMeasuringBindingVectorList[measIndex][itmIndex];
                    }
                    else
                    {
                        protectMeasurings.Value = null;
                        newMeasuringCompliance = null;
                    }

                }
                ChangeCurrentProtectMeasuringBinding(measIndex, newMeasuringCompliance);
            }
        }


        /// <summary>
        /// Handles only the LCD column (3); other columns are either read-only or committed in
        /// CellEndEdit.
        /// </summary>
        private void dtGrdVwProtectMeasuring_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (CurrentProtect == null || e.RowIndex < 0)
                return;

            var dtGrdVw = (DataGridView)sender;
            int measIndex = e.RowIndex;
            DataGridViewCell cell = dtGrdVw[e.ColumnIndex, e.RowIndex];
            if (e.ColumnIndex == 3)
            {
                ChangeCurrentProtectMeasuringLCDVisible(measIndex, (bool)cell.Value);
            }
        }
        #endregion
        #region Выборок защиты

        /// <summary>
        /// Builds the protect's new sample set after one checkbox click, keeping exactly
        /// SampleList.Count samples. ItemCheck fires before the box changes, so the clicked item's
        /// new state is read from e.NewValue and all others from the list.
        /// </summary>
        private void chkLstBxProtectSamples_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // True while UpdateProtectSamplesView sets the boxes, so those calls are not read as
            // user clicks.
            if (IsControlValuesUpdating(chkLstBxProtectSamples)) return;
            var newSamples = new List<int>();
            // Candidates for padding, lowest first; samples taken into the set are removed from it
            // below.
            var unusedSamples = Enumerable.Range(0, CZGConfig.WorkingFrequency.CountSamples).ToList();

            int itMustBeCheckedItemsCount = 0;
            for (int i = 0; i < CZGConfig.WorkingFrequency.CountSamples; i++)
            {
                // Collects checked samples in ascending order, counting the clicked one in its new
                // state, and stops once the set is full.
                if (i != e.Index && chkLstBxProtectSamples.GetItemChecked(i) ||
                    i == e.Index && e.NewValue == CheckState.Checked)
                {
                    // With count 3 and 2, 5, 9 checked, ticking 7 collects 2, 5, 7 and stops
                    // before 9.
                    if (itMustBeCheckedItemsCount == CurrentProtect.SampleList.Count) break;
                    newSamples.Add(i);
                    unusedSamples.Remove(i);
                    itMustBeCheckedItemsCount++;
                }
            }

            // Too few after an untick: the lowest unused samples are added, skipping the one just
            // unticked. With 0, 2, 9 and 0 unticked, 2 and 9 are kept, 0 is skipped, 1 is added,
            // giving 1, 2, 9.
            if (newSamples.Count < CurrentProtect.SampleList.Count)
            {
                while (newSamples.Count < CurrentProtect.SampleList.Count)
                {
                    if (!((int)e.NewValue == (int)CheckState.Unchecked && unusedSamples[0] == e.Index))
                        newSamples.Add(unusedSamples[0]);
                    unusedSamples.RemoveAt(0);
                }
                newSamples.Sort();
            }
            else
            {
                // Full but the ticked sample did not fit: the lowest sample is dropped for it.
                // With 2, 5, 9 and 11 ticked, the loop collects 2, 5, 9, then 2 is dropped and 11
                // added, giving 5, 9, 11.
                if (e.NewValue == CheckState.Checked && !newSamples.Contains(e.Index))
                {
                    newSamples.RemoveAt(0);
                    newSamples.Add(e.Index);
                    newSamples.Sort();
                }
            }

            ChangeCurrentProtectSamples(newSamples);
            UpdateProtectSamplesView();
        }
        #endregion
        #region Внешние события
        /// <summary>
        /// Opens the editor dialog from the toolbar; the result is not used here.
        /// </summary>
        private void tlStrpBtnShkafIzm_Click(object sender, EventArgs e)
        {
            EditCallIzms(CZGConfig);
        }

        /// <summary>
        /// Only a flag is set here; the column resize waits for Application_Idle.
        /// </summary>
        private void lstVwProtects_Resize(object sender, System.EventArgs e)
        {
            m_lstVwProtectsResized = true;
        }


        /// <summary>
        /// Skips the moment when the list has items but none is selected, which happens while the
        /// selection moves from one item to another, so the panels are redrawn once for the new
        /// protect; with an empty list it still runs and hides them.
        /// </summary>
        private void lstVwProtect_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var lstVw = (ListView)sender;
            if (CurrentProtect == null && lstVw.Items.Count > 0) return;
            OnCurrentProtectChanged();
        }

        #region Панель с защитами

        private void actDelProtects_Execute(object sender, EventArgs e)
        {
            RemoveSelectedProtects();
        }

        /// <summary>
        /// Delete is enabled whenever at least one protect is selected.
        /// </summary>
        private void actDelProtects_Update(object sender, EventArgs e)
        {
            ((Crad.Windows.Forms.Actions.Action)sender).Enabled = SelectedProtects.Length != 0;
        }

        private void actMoveUpProtects_Execute(object sender, EventArgs e)
        {
            MoveUpSelectedProtects();
        }

        /// <summary>
        /// Move up is enabled only when something is selected and the first selected protect is not
        /// already at index 0.
        /// </summary>
        private void actMoveUpProtects_Update(object sender, EventArgs e)
        {
            var selProtects = SelectedProtects;
            ((Crad.Windows.Forms.Actions.Action)sender).Enabled = selProtects.Length != 0 &&
                                     selProtects[0].Index > 0;
        }

        private void actMoveDownProtecs_Execute(object sender, EventArgs e)
        {
            MoveDownSelectedProtects();
        }

        /// <summary>
        /// Move down is enabled only when something is selected and the last selected protect is
        /// not already at the end of ProtectList.
        /// </summary>
        private void actMoveDownProtecs_Update(object sender, EventArgs e)
        {
            var selProtects = SelectedProtects;
            ((Crad.Windows.Forms.Actions.Action)sender).Enabled = selProtects.Length != 0 &&
                                     !(selProtects[selProtects.Length - 1].Index == CZGConfig.ProtectList.Count - 1);

        }
        #endregion

        #region ЭлементыУправления защиты

        #region Элементы управления уставок

        /// <summary>
        /// Changes in the settings control can affect other sections, such as measuring binding
        /// rules that depend on Dtr, so the whole view is redrawn.
        /// </summary>
        private void protectUstavkaListControl_OtherProtectParamtersChanged(object sender, EventArgs e)
        {
            UpdateCurrentProtectView();
        }

        /// <summary>
        /// The settings grid and its panel are fitted to the new number of visible settings.
        /// </summary>
        private void protectUstavkaListControl_VisibleUstavkaCountChanged(object sender, EventArgs e)
        {
            protectSettingListControl.Height = protectSettingListControl.PreferredSize.Height;
            collapsPnlProtectSettings.CollapsableHeight = collapsPnlProtectSettings.PreferredSize.Height;
        }
        #endregion
        #endregion

        /// <summary>
        /// Runs when the message queue is empty, so a series of list resizes leads to one column
        /// autosize to the header width.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            #region Autoresize lstVwProtect coilumn

            if (m_lstVwProtectsResized)
            {
                lstVwProtects.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.HeaderSize);
                m_lstVwProtectsResized = false;
            }
            #endregion
        }

        /// <summary>
        /// A dropped library protect becomes a new protect through AddProtect; a dropped reacting
        /// body serves as the template for AddReactingBody. Any other data is ignored.
        /// </summary>
        private void CZGProtectsForm_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(LZGProtect)))
            {
                var lzgProtect = (LZGProtect)e.Data.GetData(typeof(LZGProtect));
                AddProtect(lzgProtect);
            }
            else if (e.Data.GetDataPresent(typeof(CZGReactingBody)))
            {
                var templRo = (CZGReactingBody)e.Data.GetData(typeof(CZGReactingBody));
                AddReactingBody(templRo);
            }
        }

        /// <summary>
        /// Offers Copy only for the two data types DragDrop accepts; for anything else Effect is
        /// left as it is.
        /// </summary>
        private void CZGProtectsForm_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(LZGProtect)))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else if (e.Data.GetDataPresent(typeof(CZGReactingBody)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// The inputs control and its panel are fitted to the new number of visible inputs.
        /// </summary>
        private void protectInputsControl_VisibleInputsCountChanged(object sender, EventArgs e)
        {
            protectInputsControl.Height = protectInputsControl.PreferredSize.Height;
            collapsPnlProtectInputs.CollapsableHeight = collapsPnlProtectInputs.PreferredSize.Height;
        }
        #endregion
        #endregion

        #region Код, созданный конструктором форм

        /// <summary>
        /// Disposes the designer container, which releases the components created with it, then the
        /// base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout: two split panels, the protect list with its toolbar and
        /// context menu on the left, and the stacked collapsible panels with their grids and
        /// controls on the right. Grid columns, actions and event handlers are wired here; the
        /// order of Add calls in Panel2 is later overridden by SetChildIndex in
        /// UpdateCurrentProtectView.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CZGProtectsForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lstVwProtects = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnUpProtect = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnDownProtect = new System.Windows.Forms.ToolStripButton();
            this.tlStrpBtnShkafIzm = new System.Windows.Forms.ToolStripButton();
            this.collapsPnlProtectSamples = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.label6 = new System.Windows.Forms.Label();
            this.chkLstBxProtectSamples = new System.Windows.Forms.CheckedListBox();
            this.collapsPnlProtectMeasuring = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.dtGrdVwProtectMeasuring = new System.Windows.Forms.DataGridView();
            this.Column14 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column15 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column16 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column7 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.splitterProtectUstavkaGraphic = new System.Windows.Forms.Splitter();
            this.collapsPnlProtectUstavkaGraphic = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.protectUstavkaGraphicControl = new Melrevio.CZGForms.Controls.ProtectUstavkaGraphicControl();
            this.collapsPnlProtectSettings = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.protectSettingListControl = new Melrevio.CZGForms.Controls.ProtectUstavkaListControl();
            this.collapsPnlProtectOutputs = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.dtGrdVwProtectOutputs = new System.Windows.Forms.DataGridView();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column8 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.collapsPnlProtectInputs = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.protectInputsControl = new Melrevio.CZGForms.Controls.ProtectInputsControl();
            this.collapsPnlProtectGeneralParameters = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.dtGrdVwProtectGeneralParameters = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actDelProtects = new Crad.Windows.Forms.Actions.Action();
            this.actMoveUpProtects = new Crad.Windows.Forms.Actions.Action();
            this.actMoveDownProtecs = new Crad.Windows.Forms.Actions.Action();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.collapsPnlProtectSamples.SuspendLayout();
            this.collapsPnlProtectMeasuring.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectMeasuring)).BeginInit();
            this.collapsPnlProtectUstavkaGraphic.SuspendLayout();
            this.collapsPnlProtectSettings.SuspendLayout();
            this.collapsPnlProtectOutputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectOutputs)).BeginInit();
            this.collapsPnlProtectInputs.SuspendLayout();
            this.collapsPnlProtectGeneralParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectGeneralParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.lstVwProtects);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlProtectSamples);
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlProtectMeasuring);
            this.splitContainer1.Panel2.Controls.Add(this.splitterProtectUstavkaGraphic);
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlProtectUstavkaGraphic);
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlProtectSettings);
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlProtectOutputs);
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlProtectInputs);
            this.splitContainer1.Panel2.Controls.Add(this.collapsPnlProtectGeneralParameters);
            // 
            // lstVwProtects
            // 
            resources.ApplyResources(this.lstVwProtects, "lstVwProtects");
            this.lstVwProtects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.lstVwProtects.ContextMenuStrip = this.contextMenuStrip1;
            this.lstVwProtects.FullRowSelect = true;
            this.lstVwProtects.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstVwProtects.HideSelection = false;
            this.lstVwProtects.Name = "lstVwProtects";
            this.lstVwProtects.SmallImageList = this.imageList1;
            this.lstVwProtects.UseCompatibleStateImageBehavior = false;
            this.lstVwProtects.View = System.Windows.Forms.View.Details;
            this.lstVwProtects.SelectedIndexChanged += new System.EventHandler(this.lstVwProtect_SelectedIndexChanged);
            this.lstVwProtects.Resize += new System.EventHandler(this.lstVwProtects_Resize);
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // contextMenuStrip1
            // 
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripSeparator1,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            // 
            // toolStripMenuItem2
            // 
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.actionList1.SetAction(this.toolStripMenuItem2, this.actDelProtects);
            this.toolStripMenuItem2.Image = Resources.Delete_Protect;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripMenuItem3
            // 
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.actionList1.SetAction(this.toolStripMenuItem3, this.actMoveUpProtects);
            this.toolStripMenuItem3.Image = Resources.Up_Strelka;
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            // 
            // toolStripMenuItem4
            // 
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            this.actionList1.SetAction(this.toolStripMenuItem4, this.actMoveDownProtecs);
            this.toolStripMenuItem4.Image = Resources.Down_Strelka;
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList1.Images.SetKeyName(0, "Protect.bmp");
            this.imageList1.Images.SetKeyName(1, "RO.bmp");
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton2,
            this.tlStrpBtnUpProtect,
            this.tlStrpBtnDownProtect,
            this.tlStrpBtnShkafIzm});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButton2
            // 
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.actionList1.SetAction(this.toolStripButton2, this.actDelProtects);
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = Resources.Delete_Protect;
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // tlStrpBtnUpProtect
            // 
            resources.ApplyResources(this.tlStrpBtnUpProtect, "tlStrpBtnUpProtect");
            this.actionList1.SetAction(this.tlStrpBtnUpProtect, this.actMoveUpProtects);
            this.tlStrpBtnUpProtect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpBtnUpProtect.Image = Resources.Up_Strelka;
            this.tlStrpBtnUpProtect.Name = "tlStrpBtnUpProtect";
            // 
            // tlStrpBtnDownProtect
            // 
            resources.ApplyResources(this.tlStrpBtnDownProtect, "tlStrpBtnDownProtect");
            this.actionList1.SetAction(this.tlStrpBtnDownProtect, this.actMoveDownProtecs);
            this.tlStrpBtnDownProtect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpBtnDownProtect.Image = Resources.Down_Strelka;
            this.tlStrpBtnDownProtect.Name = "tlStrpBtnDownProtect";
            // 
            // tlStrpBtnShkafIzm
            // 
            resources.ApplyResources(this.tlStrpBtnShkafIzm, "tlStrpBtnShkafIzm");
            this.tlStrpBtnShkafIzm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tlStrpBtnShkafIzm.Image = Resources.ShIzmZa;
            this.tlStrpBtnShkafIzm.Name = "tlStrpBtnShkafIzm";
            this.tlStrpBtnShkafIzm.Click += new System.EventHandler(this.tlStrpBtnShkafIzm_Click);
            // 
            // collapsPnlProtectSamples
            // 
            resources.ApplyResources(this.collapsPnlProtectSamples, "collapsPnlProtectSamples");
            this.collapsPnlProtectSamples.CollapsableHeight = 81;
            this.collapsPnlProtectSamples.Collapsed = false;
            this.collapsPnlProtectSamples.Controls.Add(this.label6);
            this.collapsPnlProtectSamples.Controls.Add(this.chkLstBxProtectSamples);
            this.collapsPnlProtectSamples.Name = "collapsPnlProtectSamples";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // chkLstBxProtectSamples
            // 
            resources.ApplyResources(this.chkLstBxProtectSamples, "chkLstBxProtectSamples");
            this.chkLstBxProtectSamples.CheckOnClick = true;
            this.chkLstBxProtectSamples.FormattingEnabled = true;
            this.chkLstBxProtectSamples.Items.AddRange(new object[] {
            resources.GetString("chkLstBxProtectSamples.Items"),
            resources.GetString("chkLstBxProtectSamples.Items1"),
            resources.GetString("chkLstBxProtectSamples.Items2"),
            resources.GetString("chkLstBxProtectSamples.Items3"),
            resources.GetString("chkLstBxProtectSamples.Items4"),
            resources.GetString("chkLstBxProtectSamples.Items5"),
            resources.GetString("chkLstBxProtectSamples.Items6"),
            resources.GetString("chkLstBxProtectSamples.Items7"),
            resources.GetString("chkLstBxProtectSamples.Items8"),
            resources.GetString("chkLstBxProtectSamples.Items9"),
            resources.GetString("chkLstBxProtectSamples.Items10"),
            resources.GetString("chkLstBxProtectSamples.Items11"),
            resources.GetString("chkLstBxProtectSamples.Items12"),
            resources.GetString("chkLstBxProtectSamples.Items13"),
            resources.GetString("chkLstBxProtectSamples.Items14"),
            resources.GetString("chkLstBxProtectSamples.Items15"),
            resources.GetString("chkLstBxProtectSamples.Items16"),
            resources.GetString("chkLstBxProtectSamples.Items17"),
            resources.GetString("chkLstBxProtectSamples.Items18"),
            resources.GetString("chkLstBxProtectSamples.Items19"),
            resources.GetString("chkLstBxProtectSamples.Items20"),
            resources.GetString("chkLstBxProtectSamples.Items21"),
            resources.GetString("chkLstBxProtectSamples.Items22"),
            resources.GetString("chkLstBxProtectSamples.Items23")});
            this.chkLstBxProtectSamples.MultiColumn = true;
            this.chkLstBxProtectSamples.Name = "chkLstBxProtectSamples";
            this.chkLstBxProtectSamples.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chkLstBxProtectSamples_ItemCheck);
            // 
            // collapsPnlProtectMeasuring
            // 
            resources.ApplyResources(this.collapsPnlProtectMeasuring, "collapsPnlProtectMeasuring");
            this.collapsPnlProtectMeasuring.CollapsableHeight = 71;
            this.collapsPnlProtectMeasuring.Collapsed = false;
            this.collapsPnlProtectMeasuring.Controls.Add(this.dtGrdVwProtectMeasuring);
            this.collapsPnlProtectMeasuring.Name = "collapsPnlProtectMeasuring";
            // 
            // dtGrdVwProtectMeasuring
            // 
            resources.ApplyResources(this.dtGrdVwProtectMeasuring, "dtGrdVwProtectMeasuring");
            this.dtGrdVwProtectMeasuring.AllowUserToAddRows = false;
            this.dtGrdVwProtectMeasuring.AllowUserToDeleteRows = false;
            this.dtGrdVwProtectMeasuring.AllowUserToResizeRows = false;
            this.dtGrdVwProtectMeasuring.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwProtectMeasuring.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column14,
            this.Column15,
            this.Column16,
            this.Column7});
            this.dtGrdVwProtectMeasuring.MultiSelect = false;
            this.dtGrdVwProtectMeasuring.Name = "dtGrdVwProtectMeasuring";
            this.dtGrdVwProtectMeasuring.RowHeadersVisible = false;
            this.dtGrdVwProtectMeasuring.RowTemplate.Height = 18;
            this.dtGrdVwProtectMeasuring.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwProtectMeasuring_CellEndEdit);
            this.dtGrdVwProtectMeasuring.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwProtectMeasuring_CellValueChanged);
            // 
            // Column14
            // 
            this.Column14.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.Column14.DefaultCellStyle = dataGridViewCellStyle1;
            this.Column14.Frozen = true;
            resources.ApplyResources(this.Column14, "Column14");
            this.Column14.Name = "Column14";
            this.Column14.ReadOnly = true;
            this.Column14.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column15
            // 
            resources.ApplyResources(this.Column15, "Column15");
            this.Column15.Name = "Column15";
            // 
            // Column16
            // 
            resources.ApplyResources(this.Column16, "Column16");
            this.Column16.Name = "Column16";
            // 
            // Column7
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column7.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.Column7, "Column7");
            this.Column7.Name = "Column7";
            // 
            // splitterProtectUstavkaGraphic
            // 
            resources.ApplyResources(this.splitterProtectUstavkaGraphic, "splitterProtectUstavkaGraphic");
            this.splitterProtectUstavkaGraphic.Name = "splitterProtectUstavkaGraphic";
            this.splitterProtectUstavkaGraphic.TabStop = false;
            // 
            // collapsPnlProtectUstavkaGraphic
            // 
            resources.ApplyResources(this.collapsPnlProtectUstavkaGraphic, "collapsPnlProtectUstavkaGraphic");
            this.collapsPnlProtectUstavkaGraphic.CollapsableHeight = 112;
            this.collapsPnlProtectUstavkaGraphic.Collapsed = false;
            this.collapsPnlProtectUstavkaGraphic.Controls.Add(this.protectUstavkaGraphicControl);
            this.collapsPnlProtectUstavkaGraphic.Name = "collapsPnlProtectUstavkaGraphic";
            // 
            // protectUstavkaGraphicControl
            // 
            resources.ApplyResources(this.protectUstavkaGraphicControl, "protectUstavkaGraphicControl");
            this.protectUstavkaGraphicControl.IsShowOriginProtectUstavkaValues = false;
            this.protectUstavkaGraphicControl.Name = "protectUstavkaGraphicControl";
            this.protectUstavkaGraphicControl.Protect = null;
            // 
            // collapsPnlProtectSettings
            // 
            resources.ApplyResources(this.collapsPnlProtectSettings, "collapsPnlProtectSettings");
            this.collapsPnlProtectSettings.CollapsableHeight = 66;
            this.collapsPnlProtectSettings.Collapsed = false;
            this.collapsPnlProtectSettings.Controls.Add(this.protectSettingListControl);
            this.collapsPnlProtectSettings.Name = "collapsPnlProtectSettings";
            // 
            // protectSettingListControl
            // 
            resources.ApplyResources(this.protectSettingListControl, "protectSettingListControl");
            this.protectSettingListControl.ApplyUstavkaAccessRules = false;
            this.protectSettingListControl.CzgCommandsLog = null;
            this.protectSettingListControl.Name = "protectSettingListControl";
            this.protectSettingListControl.Protect = null;
            this.protectSettingListControl.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.protectSettingListControl.OtherProtectParamtersChanged += new System.EventHandler(this.protectUstavkaListControl_OtherProtectParamtersChanged);
            this.protectSettingListControl.VisibleUstavkaCountChanged += new System.EventHandler(this.protectUstavkaListControl_VisibleUstavkaCountChanged);
            // 
            // collapsPnlProtectOutputs
            // 
            resources.ApplyResources(this.collapsPnlProtectOutputs, "collapsPnlProtectOutputs");
            this.collapsPnlProtectOutputs.CollapsableHeight = 57;
            this.collapsPnlProtectOutputs.Collapsed = false;
            this.collapsPnlProtectOutputs.Controls.Add(this.dtGrdVwProtectOutputs);
            this.collapsPnlProtectOutputs.Name = "collapsPnlProtectOutputs";
            // 
            // dtGrdVwProtectOutputs
            // 
            resources.ApplyResources(this.dtGrdVwProtectOutputs, "dtGrdVwProtectOutputs");
            this.dtGrdVwProtectOutputs.AllowUserToAddRows = false;
            this.dtGrdVwProtectOutputs.AllowUserToDeleteRows = false;
            this.dtGrdVwProtectOutputs.AllowUserToResizeRows = false;
            this.dtGrdVwProtectOutputs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwProtectOutputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column6,
            this.Column8});
            this.dtGrdVwProtectOutputs.MultiSelect = false;
            this.dtGrdVwProtectOutputs.Name = "dtGrdVwProtectOutputs";
            this.dtGrdVwProtectOutputs.RowHeadersVisible = false;
            this.dtGrdVwProtectOutputs.RowTemplate.Height = 18;
            this.dtGrdVwProtectOutputs.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwProtectOutputs_CellValueChanged);
            // 
            // Column6
            // 
            this.Column6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            this.Column6.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column6.Frozen = true;
            resources.ApplyResources(this.Column6, "Column6");
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column8
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column8.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.Column8, "Column8");
            this.Column8.Name = "Column8";
            // 
            // collapsPnlProtectInputs
            // 
            resources.ApplyResources(this.collapsPnlProtectInputs, "collapsPnlProtectInputs");
            this.collapsPnlProtectInputs.CollapsableHeight = 71;
            this.collapsPnlProtectInputs.Collapsed = false;
            this.collapsPnlProtectInputs.Controls.Add(this.protectInputsControl);
            this.collapsPnlProtectInputs.Name = "collapsPnlProtectInputs";
            // 
            // protectInputsControl
            // 
            resources.ApplyResources(this.protectInputsControl, "protectInputsControl");
            this.protectInputsControl.CzgCommandsLog = null;
            this.protectInputsControl.Name = "protectInputsControl";
            this.protectInputsControl.Protect = null;
            this.protectInputsControl.ReadOnly = false;
            this.protectInputsControl.VisibleInputsCountChanged += new System.EventHandler(this.protectInputsControl_VisibleInputsCountChanged);
            // 
            // collapsPnlProtectGeneralParameters
            // 
            resources.ApplyResources(this.collapsPnlProtectGeneralParameters, "collapsPnlProtectGeneralParameters");
            this.collapsPnlProtectGeneralParameters.CollapsableHeight = 60;
            this.collapsPnlProtectGeneralParameters.Collapsed = false;
            this.collapsPnlProtectGeneralParameters.Controls.Add(this.dtGrdVwProtectGeneralParameters);
            this.collapsPnlProtectGeneralParameters.Name = "collapsPnlProtectGeneralParameters";
            // 
            // dtGrdVwProtectGeneralParameters
            // 
            resources.ApplyResources(this.dtGrdVwProtectGeneralParameters, "dtGrdVwProtectGeneralParameters");
            this.dtGrdVwProtectGeneralParameters.AllowUserToAddRows = false;
            this.dtGrdVwProtectGeneralParameters.AllowUserToDeleteRows = false;
            this.dtGrdVwProtectGeneralParameters.AllowUserToOrderColumns = true;
            this.dtGrdVwProtectGeneralParameters.AllowUserToResizeRows = false;
            this.dtGrdVwProtectGeneralParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwProtectGeneralParameters.ColumnHeadersVisible = false;
            this.dtGrdVwProtectGeneralParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            this.dtGrdVwProtectGeneralParameters.MultiSelect = false;
            this.dtGrdVwProtectGeneralParameters.Name = "dtGrdVwProtectGeneralParameters";
            this.dtGrdVwProtectGeneralParameters.RowHeadersVisible = false;
            this.dtGrdVwProtectGeneralParameters.RowTemplate.Height = 18;
            this.dtGrdVwProtectGeneralParameters.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwProtectGeneralParameters_CellEndEdit);
            this.dtGrdVwProtectGeneralParameters.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwProtectGeneralParameters_CellValueChanged);
            this.dtGrdVwProtectGeneralParameters.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dtGrdVwProtectGeneralParameters_EditingControlShowing);
            // 
            // Column1
            // 
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle5;
            this.Column1.Frozen = true;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            this.Column2.FillWeight = 250F;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // actionList1
            // 
            this.actionList1.Actions.Add(this.actDelProtects);
            this.actionList1.Actions.Add(this.actMoveUpProtects);
            this.actionList1.Actions.Add(this.actMoveDownProtecs);
            this.actionList1.ContainerControl = this;
            // 
            // actDelProtects
            // 
            this.actDelProtects.Enabled = false;
            this.actDelProtects.Image = Resources.Delete_Protect;
            resources.ApplyResources(this.actDelProtects, "actDelProtects");
            this.actDelProtects.Execute += new System.EventHandler(this.actDelProtects_Execute);
            this.actDelProtects.Update += new System.EventHandler(this.actDelProtects_Update);
            // 
            // actMoveUpProtects
            // 
            this.actMoveUpProtects.Enabled = false;
            this.actMoveUpProtects.Image = Resources.Up_Strelka;
            resources.ApplyResources(this.actMoveUpProtects, "actMoveUpProtects");
            this.actMoveUpProtects.Execute += new System.EventHandler(this.actMoveUpProtects_Execute);
            this.actMoveUpProtects.Update += new System.EventHandler(this.actMoveUpProtects_Update);
            // 
            // actMoveDownProtecs
            // 
            this.actMoveDownProtecs.Enabled = false;
            this.actMoveDownProtecs.Image = Resources.Down_Strelka;
            resources.ApplyResources(this.actMoveDownProtecs, "actMoveDownProtecs");
            this.actMoveDownProtecs.Execute += new System.EventHandler(this.actMoveDownProtecs_Execute);
            this.actMoveDownProtecs.Update += new System.EventHandler(this.actMoveDownProtecs_Update);
            // 
            // CZGProtectsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AllowDrop = true;
            this.Controls.Add(this.splitContainer1);
            this.Name = "CZGProtectsForm";
            this.TabText = " [Protects]";
            this.ViewName = "Protects";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.CZGProtectsForm_DragDrop);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.CZGProtectsForm_DragOver);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.collapsPnlProtectSamples.ResumeLayout(false);
            this.collapsPnlProtectSamples.PerformLayout();
            this.collapsPnlProtectMeasuring.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectMeasuring)).EndInit();
            this.collapsPnlProtectUstavkaGraphic.ResumeLayout(false);
            this.collapsPnlProtectSettings.ResumeLayout(false);
            this.collapsPnlProtectOutputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectOutputs)).EndInit();
            this.collapsPnlProtectInputs.ResumeLayout(false);
            this.collapsPnlProtectGeneralParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectGeneralParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        /// <summary>
        /// Holds the two list icons at positions 0 and 1, which Protect_ImageIndex and
        /// RO_ImageIndex refer to.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsPnlProtectGeneralParameters;
        private System.Windows.Forms.DataGridView dtGrdVwProtectGeneralParameters;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsPnlProtectOutputs;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsPnlProtectSamples;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsPnlProtectMeasuring;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridView dtGrdVwProtectOutputs;
        private System.Windows.Forms.DataGridView dtGrdVwProtectMeasuring;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Designer fills it with 24 sample items; UpdateProtectSamplesView and
        /// chkLstBxProtectSamples_ItemCheck index it by sample value up to CountSamples.
        /// </summary>
        private System.Windows.Forms.CheckedListBox chkLstBxProtectSamples;
        private System.Windows.Forms.ToolStripButton tlStrpBtnShkafIzm;
        private System.Windows.Forms.ToolStripButton tlStrpBtnUpProtect;
        private System.Windows.Forms.ToolStripButton tlStrpBtnDownProtect;
        /// <summary>
        /// Each item's Tag is the CZGProtect it shows; SelectedProtects and GetProtectListItem
        /// depend on that.
        /// </summary>
        private System.Windows.Forms.ListView lstVwProtects;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        /// <summary>
        /// Runs the Update handlers to enable or disable delete, move up and move down, and links
        /// them to the toolbar buttons and menu items.
        /// </summary>
        private Crad.Windows.Forms.Actions.ActionList actionList1;
        private Crad.Windows.Forms.Actions.Action actDelProtects;
        private Crad.Windows.Forms.Actions.Action actMoveUpProtects;
        private Crad.Windows.Forms.Actions.Action actMoveDownProtecs;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsPnlProtectSettings;
        /// <summary>
        /// Edits the selected protect's settings itself, recording its changes in the command log
        /// given in OnInitalizing.
        /// </summary>
        private Melrevio.CZGForms.Controls.ProtectUstavkaListControl protectSettingListControl;
        private System.Windows.Forms.Splitter splitterProtectUstavkaGraphic;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsPnlProtectUstavkaGraphic;
        /// <summary>
        /// Given the protect in UpdateCurrentProtectView only when
        /// IsProtectHasGraphicForUstavkaList is true.
        /// </summary>
        private Melrevio.CZGForms.Controls.ProtectUstavkaGraphicControl protectUstavkaGraphicControl;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        /// <summary>
        /// Draws and edits the protect's input bindings; refreshed by UpdateProtectInputsView.
        /// </summary>
        private Melrevio.CZGForms.Controls.ProtectInputsControl protectInputsControl;
        private Melrevio.CZGForms.Controls.CollapsablePanel collapsPnlProtectInputs;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column14;
        /// <summary>
        /// Offset column of the measuring grid; its cells' items are rebuilt per row in
        /// UpdateProtectMeasuringsView.
        /// </summary>
        private System.Windows.Forms.DataGridViewComboBoxColumn Column15;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column16;
        /// <summary>
        /// LCD column, read at index 3 by dtGrdVwProtectMeasuring_CellValueChanged.
        /// </summary>
        private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn Column7;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn Column8;

        #endregion
    }
}
