/*
 * Shows one grid row per visible input of a CZGProtect: column 0 holds a title, column 1 a combo
 * box of the vectors the input may be bound to, and column 2 a check box that switches between
 * PhaseAB and PhaseABC. Setting Protect subscribes the control to the protect's config
 * (Owner.Owner), and the matching handlers, removed again here or in Dispose, call UpdateView so
 * the grid is rebuilt after vector list or Dtr changes. UpdateView stores each row's vector list
 * in the binding cell's Tag, in the same order as the combo items, so CellEndEdit can map a chosen
 * title back to a vector. Edits become CzgCommand objects run through CzgCommandsLog when one is
 * set, and each command redraws the grid after execute and after undo.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;

using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.Controls
{
    public partial class ProtectInputsControl : UserControl
    {
        /// <summary>
        /// These indices must match the column order given to AddRange in InitializeComponent:
        /// title, binding combo box, phasing check box.
        /// </summary>
        private const int ProtectInputTitle_ColumtIndex = 0;
        private const int ProtectInputBinding_ColumnIndex = 1;
        private const int ProtectInputPhasing_ColumnIndex = 2;

        /// <summary>
        /// Maps a CZG version to the names of LZG protects whose inputs may be bound only to
        /// calculated vectors. GetProtectsWithCalculatedBindings picks the entry with the highest
        /// key that does not exceed the config's version. The lists are read-only.
        /// </summary>
        private static readonly Dictionary<CZGVersion, IList<string>> m_ProtectsWithCalculatedBindigns = new Dictionary<CZGVersion, IList<string>>
        {
            {(CZGVersion)"4.0.4.0", new List<string> { "I1", "I_Io", "I2", "M2", "dZ", "dZ2", "Z1<", "Z6<", "Z2<", "Z3<", "Z4<", "Z5<", "FF<", "Fz" }.AsReadOnly() }
        };

        /// <summary>
        /// Name of the ustavka read from Ip protects. A zero value cuts the visible rows to one,
        /// and a non-zero value enables recomputation when input 1 is rebound.
        /// </summary>
        private const string Ip_DtrUstavka_Name = "Dtr";

        /// <summary>
        /// Общий конфиг -- для получения всех векторов.
        /// </summary>
        private CZGConfig CzgConfig { get; set; }

        /// <summary>
        /// Row count last reported through VisibleInputsCountChanged. It starts at 0, so the first
        /// UpdateView that produces rows raises the event.
        /// </summary>
        private int m_VisibleInputsCount;
        private CZGProtect m_Protect;

        /// <summary>
        /// Assigning the same reference does nothing. A different protect moves the config
        /// subscriptions and rebuilds the grid.
        /// </summary>
        public CZGProtect Protect
        {
            get { return m_Protect; }
            set
            {
                if (value != m_Protect)
                {
                    m_Protect = value;
                    OnProtectChanged();
                }
            }
        }

        private bool m_ReadOnly;

        /// <summary>
        /// The binding column's DisplayStyle is set to Nothing when read-only, so its cells show
        /// only text. UpdateView then runs again because the phasing cells' back colour depends on
        /// ReadOnly.
        /// </summary>
        public bool ReadOnly
        {
            get { return m_ReadOnly; }
            set
            {
                if (value != m_ReadOnly)
                {
                    m_ReadOnly = value;
                    dtGrdVwProtectInputs.ReadOnly = m_ReadOnly;
                    
                    // Index 1 is the binding column, the same as ProtectInputBinding_ColumnIndex.
                    var protectBindingCells = (DataGridViewComboBoxColumn)dtGrdVwProtectInputs.Columns[1];
                    protectBindingCells.DisplayStyle = m_ReadOnly
                        ? DataGridViewComboBoxDisplayStyle.Nothing
                        : DataGridViewComboBoxDisplayStyle.ComboBox;

                    UpdateView();
                }
            }
        }

        /// <summary>
        /// Optional. When it is null, ExecuteCommand runs commands directly and nothing is recorded
        /// in a log.
        /// </summary>
        public CzgCommandManager CzgCommandsLog { get; set; }

        public ProtectInputsControl()
        {
            InitializeComponent();
            // An empty binding cell shows the same "none" text that GetVectorTitle(null) puts in
            // the list for optional inputs, so the two look the same.
            dtGrdVwProtectInputs.Columns[ProtectInputBinding_ColumnIndex].DefaultCellStyle.NullValue = GetVectorTitle(null);
        }

        private void OnProtectChanged()
        {
            // The config is reached through the protect's Owner.Owner. With no protect it is null,
            // and all subscriptions are dropped.
            var newConfig = (Protect != null ? Protect.Owner.Owner : null);
            
            // Handlers move only when the config itself changes. Switching between protects of one
            // config keeps the existing subscriptions, so no handler is added twice.
            if (newConfig != CzgConfig)
            {
                if (CzgConfig != null)
                {
                    CzgConfig.ProtectList.ProtectUstavkaParametersChanged -= ProtectList_ProtectUstavkaParametersChanged;

                    CzgConfig.VectorList.VectorAdded -= VectorList_VectorAdded;
                    CzgConfig.VectorList.VectorRemoved -= VectorList_VectorRemoved;
                    CzgConfig.VectorList.VectorNameChanged -= VectorList_VectorNameChanged;
                    CzgConfig.VectorList.VectorMoved -= VectorList_VectorMoved;
                }

                CzgConfig = newConfig;

                if (CzgConfig != null)
                {
                    CzgConfig.ProtectList.ProtectUstavkaParametersChanged += ProtectList_ProtectUstavkaParametersChanged;

                    CzgConfig.VectorList.VectorAdded += VectorList_VectorAdded;
                    CzgConfig.VectorList.VectorRemoved += VectorList_VectorRemoved;
                    CzgConfig.VectorList.VectorNameChanged += VectorList_VectorNameChanged;
                    CzgConfig.VectorList.VectorMoved += VectorList_VectorMoved;
                }
            }

            // Runs even when the config is unchanged, because the protect shown has changed.
            UpdateView();
        }

        /// <summary>
        /// Adding, removing, renaming or moving a vector can change both the titles (1-based index
        /// and name) and the filtered lists, so all four vector events rebuild the whole grid.
        /// </summary>
        void VectorList_VectorMoved(object sender, Melrevio.CZGLib.CZG.CzgElementEventArgs<CZGVector> e)
        {
            UpdateView();
        }

        void VectorList_VectorNameChanged(object sender, Melrevio.CZGLib.CZG.CzgElementEventArgs<CZGVector> e)
        {
            UpdateView();
        }

        void VectorList_VectorRemoved(object sender, Melrevio.CZGLib.CZG.CzgElementEventArgs<CZGVector> e)
        {
            UpdateView();
        }

        void VectorList_VectorAdded(object sender, Melrevio.CZGLib.CZG.CzgElementEventArgs<CZGVector> e)
        {
            UpdateView();
        }

        /// <summary>
        /// e.Ustavka.Owner.Owner is the protect that owns the changed ustavka. Only a Dtr change on
        /// the shown Ip protect of type Protect matters here, because only Dtr changes the number
        /// of visible rows.
        /// </summary>
        void ProtectList_ProtectUstavkaParametersChanged(object sender, Melrevio.CZGLib.CZG.CzgProtectUstavkaEventArgs e)
        {
            var modifiedProtect = e.Ustavka.Owner.Owner;

            if (modifiedProtect == Protect && modifiedProtect.ProtectType == CZGProtectType.Protect)
            {
                if (modifiedProtect.LZGProtect.IsIp && string.CompareOrdinal(e.Ustavka.Name, Ip_DtrUstavka_Name) == 0)
                {
                    UpdateView();
                }
            }
        }

        /// <summary>
        /// Raised from UpdateView only when the row count differs from the last reported count.
        /// </summary>
        public event EventHandler VisibleInputsCountChanged;

        private void OnVisibleInputsCountChanged()
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a call on null.
            var evt = VisibleInputsCountChanged;
            if (evt != null) evt(this, new EventArgs());
        }

        /// <summary>
        /// Rebuilds every row from the model and discards all cell values shown before. With no
        /// protect the grid is emptied.
        /// </summary>
        public void UpdateView()
        {
            if (Protect == null)
            {
                dtGrdVwProtectInputs.RowCount = 0;
            }
            else
            {
                // By default there is one row per input. Example: an Ip protect of type Protect
                // with three inputs shows 1 row when its Dtr value is 0, and 3 rows otherwise.
                var visibleProtectInputsCount = Protect.InputList.Count;
                if (Protect.ProtectType == CZGProtectType.Protect &&
                    Protect.LZGProtect.IsIp &&
                    Protect.UstavkaList[Ip_DtrUstavka_Name].Value == 0)
                {
                    visibleProtectInputsCount = 1;
                }
                // Setting RowCount adds or removes rows. The loop below then overwrites every
                // remaining row, so rows kept from an earlier protect are refreshed too.
                dtGrdVwProtectInputs.RowCount = visibleProtectInputsCount;
                if (m_VisibleInputsCount != visibleProtectInputsCount)
                {
                    m_VisibleInputsCount = visibleProtectInputsCount;
                    OnVisibleInputsCountChanged();
                }
                
                for (int i = 0; i < visibleProtectInputsCount; ++i)
                {
                    var protectInput = Protect.InputList[i];
                    
                    // A Protect row's title comes from the library input's measurand type,
                    // followed by its template name in parentheses. An AnalogReactor row gets the
                    // analog title. Any other protect type reaches GetAvailableBindings, which
                    // throws InvalidOperationException.
                    if (Protect.ProtectType == CZGProtectType.Protect)
                    {
                        if (protectInput.LZGProtectInput.MeasurandType == ProtectInputMeasurandType.Current)
                            dtGrdVwProtectInputs[ProtectInputTitle_ColumtIndex, i].Value = Properties.Resources.ProtectInputsControl_UpdateView_Токовый_вход;
                        else if (protectInput.LZGProtectInput.MeasurandType == ProtectInputMeasurandType.Voltage)
                            dtGrdVwProtectInputs[ProtectInputTitle_ColumtIndex, i].Value = Properties.Resources.ProtectInputsControl_UpdateView_Напряжен__вход;
                        else if (protectInput.LZGProtectInput.MeasurandType == ProtectInputMeasurandType.Analog)
                            dtGrdVwProtectInputs[ProtectInputTitle_ColumtIndex, i].Value = Properties.Resources.ProtectInputsControl_UpdateView_Аналоговый_вход;
                        else if (protectInput.LZGProtectInput.MeasurandType == ProtectInputMeasurandType.Power)
                            dtGrdVwProtectInputs[ProtectInputTitle_ColumtIndex, i].Value = Properties.Resources.ProtectInputsControl_UpdateView_Сопротивлен__вход;

                        // Value is typed object, so += with a string joins the text as strings.
                        dtGrdVwProtectInputs[ProtectInputTitle_ColumtIndex, i].Value += " (" + protectInput.LZGProtectInput.TempletName + ")";
                    }
                    else if (Protect.ProtectType == CZGProtectType.AnalogReactor)
                    {
                        dtGrdVwProtectInputs[ProtectInputTitle_ColumtIndex, i].Value = Properties.Resources.ProtectInputsControl_UpdateView_Аналоговый_вход;
                    }

                    // The Tag list and Items are kept index for index, including a leading null
                    // entry for optional inputs, which CellEndEdit relies on.
                    List<CZGVector> vectorsForInput = GetAvailableBindings(protectInput);

                    var protectBindingCells = (DataGridViewComboBoxCell)dtGrdVwProtectInputs[ProtectInputBinding_ColumnIndex, i];
                    protectBindingCells.Tag = vectorsForInput;
                    // Cleared first because rows and their cells are reused between updates.
                    protectBindingCells.Items.Clear();

                    foreach (CZGVector vector in vectorsForInput)
                    {
                        protectBindingCells.Items.Add(GetVectorTitle(vector));
                    }

                    // Items are matched by title text. If the current binding's title is not
                    // offered, for example a vector of another type, the cell is set to null and
                    // shows NullValue. A null binding matches an item only when the input is
                    // optional.
                    var currentBinding = GetVectorTitle(protectInput.Binding);
                    protectBindingCells.Value = protectBindingCells.Items.Contains(currentBinding)
                                                ? currentBinding
                                                : null;
                    
                    // Ticked means PhaseABC. The box is editable only when the library input
                    // allows PhaseAB_PhaseABC, so AnalogReactor rows are never editable.
                    bool usePhaseB = protectInput.PhaseUsing == ProtectInputPhaseUsingType.PhaseABC;
                    bool hasPhaseUsingOption = false;
                    if (Protect.ProtectType == CZGProtectType.Protect)
                        hasPhaseUsingOption = protectInput.LZGProtectInput.PhaseUsing == ProtectInputPhaseUsingType.PhaseAB_PhaseABC;

                    dtGrdVwProtectInputs[ProtectInputPhasing_ColumnIndex, i].Value = usePhaseB;
                    dtGrdVwProtectInputs[ProtectInputPhasing_ColumnIndex, i].ReadOnly = !hasPhaseUsingOption;
                    // Locked cells are greyed with SystemColors.Control, except when the whole
                    // control is read-only, where every cell keeps the default colour.
                    dtGrdVwProtectInputs[ProtectInputPhasing_ColumnIndex, i].Style.BackColor = (hasPhaseUsingOption || ReadOnly)
                                                                                                   ? dtGrdVwProtectInputs.DefaultCellStyle.BackColor
                                                                                                   : SystemColors.Control;
                }
            }
        }

        /// <summary>
        /// Formats the 1-based index with a colon, padded to four characters, then a space and the
        /// name. Example: Index 0 and name "X" gives "1:   X", and Index 11 gives "12:  X".
        /// </summary>
        private static string GetVectorTitle(CZGVector vector)
        {
            if (vector == null)
            {
                return Properties.Resources.ProtectInputsControl_GetVectorTitle__нет_;
            }

            return string.Format(CultureInfo.CurrentCulture, "{0,-4} {1}",
                                    (vector.Index + 1).ToString(CultureInfo.CurrentCulture) + ":", 
                                    vector.Name);
        }

        /// <summary>
        /// Sizes the control to fit the grid's own preferred size plus the control's non-client
        /// area.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return SizeFromClientSize(dtGrdVwProtectInputs.PreferredSize);
        }

        private static IList<string> GetProtectsWithCalculatedBindings(CZGVersion czgVersion)
        {
            var minSuitableVersion = (CZGVersion)"0.0.0.0";
            foreach (CZGVersion version in m_ProtectsWithCalculatedBindigns.Keys)
            {
                if (version <= czgVersion &&
                    (minSuitableVersion == (CZGVersion)"0.0.0.0" || version >= minSuitableVersion))
                {
                    minSuitableVersion = version;
                }
            }

            return minSuitableVersion == (CZGVersion)"0.0.0.0" ? new string[0] : m_ProtectsWithCalculatedBindigns[minSuitableVersion];
        }

        /// <summary>
        /// Returns false when there is no library protect or no config behind the protect.
        /// Otherwise it checks whether the library protect's name is in the list for the config's
        /// CZG version.
        /// </summary>
        private bool ProtectRequireCalculatedBindings(CZGProtect protect)
        {
            if (protect.LZGProtect == null || protect.Owner == null || protect.Owner.Owner == null)
                return false;

            var czgVersion = protect.Owner.Owner.Versions[CZGVersionType.CZG];
            return GetProtectsWithCalculatedBindings(czgVersion).Contains(protect.LZGProtect.Name);
        }

        /// <summary>
        /// Protect inputs get the vectors of the input's measurand type, and AnalogReactor inputs
        /// get every vector. The calculated-only filter comes next, and the null entry is inserted
        /// last because the RemoveAll predicate reads v.VectorType.
        /// </summary>
        private List<CZGVector> GetAvailableBindings(CZGProtectInput protectInput)
        {
            var list = new List<CZGVector>();

            if (Protect.ProtectType == CZGProtectType.Protect)
            {
                list.AddRange(CzgConfig.VectorList.GetVectorsOfType(protectInput.LZGProtectInput.MeasurandType));
            }
            else if (Protect.ProtectType == CZGProtectType.AnalogReactor)
            {
                // Доступны все векторы
                list.AddRange(CzgConfig.VectorList);
            }
            else throw new InvalidOperationException();

            if (ProtectRequireCalculatedBindings(Protect))
            {
                list.RemoveAll(v => v.VectorType != CZGVectorType.Calculated);
            }

            if (protectInput.SignalBindingNecessity == ProtectInputSignalBindingNecessity.Optional)
                list.Insert(0, null);
            
            return list;
        }
        
        /// <summary>
        /// With a log set, the command goes through CzgCommandsLog.Execute; otherwise it is
        /// executed directly.
        /// </summary>
        protected void ExecuteCommand(ICzgCommand czgCommand)
        {
            if (CzgCommandsLog != null)
                CzgCommandsLog.Execute(czgCommand);
            else
                czgCommand.Execute();
        }

        /// <summary>
        /// Does nothing when no protect is shown or the binding is unchanged. The Action closure
        /// captures the protect and input current at creation, so the command acts on them even
        /// after the control shows another protect.
        /// </summary>
        private void ChangeCurrentProtectInputBinding(int inputIndex, CZGVector binding)
        {
            CZGProtect currentProtect = Protect;

            if (currentProtect == null)
                return;

            CZGProtectInput protectInput = currentProtect.InputList[inputIndex];
            if (binding == protectInput.Binding)
                return;

            // The caption is filled with the protect name and the 1-based input number.
            string commandCaption = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ProtectInputsControl_ChangeCurrentProtectInputBinding_Изменение_привязки__1__го_входа_защиты__0_, currentProtect.Name, inputIndex + 1);

            var command = new CzgCommand(commandCaption)
            {
                Action = () =>
                {
                    protectInput.Binding = binding;

                    // Rebinding input 0 of an AnalogReactor changes its USrab ustavka. Primary
                    // units fall back to Secondary when the new vector's unit cannot be nominal,
                    // the range is recomputed, the value is forced into that range, and a library
                    // protect that is no longer offered is replaced by the first one available, or
                    // null if none is.
                    if (currentProtect.ProtectType == CZGProtectType.AnalogReactor && inputIndex == 0)
                    {
                        var reactingBody = (CZGReactingBody)currentProtect;

                        if (binding != null && !binding.MeasurandUnit.CanBeNominal && reactingBody.USrabUstavka.UnitType == ProtectUstavkaUnitType.Primary)
                        {
                            reactingBody.USrabUstavka.UnitType = ProtectUstavkaUnitType.Secondary;
                        }

                        // The range must be recomputed before ValueInRange is tested, because that
                        // test uses the new range.
                        reactingBody.UpdateSrabUstavkaRange();

                        if (!reactingBody.USrabUstavka.ValueInRange)
                            reactingBody.USrabUstavka.ForceValueToRange();

                        IList<LibProtect> availLibProtects = CzgConfig.ProtectList.GetLibProtects(reactingBody);

                        if (reactingBody.LibProtect != null && !availLibProtects.Contains(reactingBody.LibProtect))
                        {
                            // Если предыдущая защита не входит в доступный список - чтобы не было недоступного значения
                            reactingBody.LibProtect = availLibProtects.FirstOrDefault();
                        }
                    }

                    if (CzgConfig.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.0.2.0")
                        CzgConfig.VectorList.UpdateVectorsSamples();

                    // Если меняется привязка Ip или Dtr, то следует пересчитать уставки, зависящие от них
                    if (CzgConfig.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.0.3.0" &&
                        currentProtect.LZGProtect != null && currentProtect.LZGProtect.IsIp &&
                        protectInput.Index == 1 &&
                        currentProtect.UstavkaList[Ip_DtrUstavka_Name].Value != 0)
                    {
                        // Ip, Dtr

                        currentProtect.Owner.RecomputeParametersOfProtectVector((CZGProtectVector)currentProtect.MeasuringList[4].Binding);
                        // Both recomputations run through the protect's owner, each for the vector
                        // bound to a measuring entry. The explicit casts require those bindings to
                        // be CZGProtectVector instances.
                        currentProtect.Owner.RecomputeParametersOfProtectVector((CZGProtectVector)currentProtect.MeasuringList[5].Binding);
                    }
                }
            };
            // The view is refreshed after execute and after undo, as in the phase-use command.
            command.AfterExecute += (sender, e) => UpdateView();
            // The view is redrawn after undo too, so the combo box shows the restored binding.
            command.AfterUndo += (sender, e) => UpdateView();

            // Runs through CzgCommandsLog when one is set, otherwise directly.
            ExecuteCommand(command);
        }

        /// <summary>
        /// Follows the same steps as the binding change. The caption takes the 1-based input number
        /// first and the protect name second.
        /// </summary>
        private void ChangeCurrentProtectInputPhaseUsing(int inputIndex, ProtectInputPhaseUsingType phaseUsing)
        {
            CZGProtect currentProtect = Protect;

            if (currentProtect == null)
                return;

            CZGProtectInput protectInput = currentProtect.InputList[inputIndex];
            if (phaseUsing == protectInput.PhaseUsing)
                return;

            string commandCaption = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ProtectInputsControl_ChangeCurrentProtectInputPhaseUsing_Изменение_использования_фаз_привязки__0__го_входа_защиты__1_, inputIndex + 1, currentProtect.Name);

            var command = new CzgCommand(commandCaption)
                         {
                             Action = () =>
                             {
                                 // Only PhaseUsing is set. The current binding's group is not
                                 // checked here; that check runs only when a binding is picked in
                                 // CellEndEdit.
                                 protectInput.PhaseUsing = phaseUsing;   
                             }
                         };
            command.AfterExecute += (sender, e) =>
                                    {
                                        UpdateView();
                                    };
            command.AfterUndo += (sender, e) =>
                                 {
                                     UpdateView();
                                 };

            ExecuteCommand(command);
        }

        /// <summary>
        /// Returns true when the entry at index and the two entries after it all share the same
        /// non-zero NominalGroup. Example: for groups [null, 2, 2, 2, 3], index 1 gives true, index
        /// 2 gives false (2, 2, 3), and index 4 gives false.
        /// </summary>
        bool IsInSameGroup(List<CZGVector> vectorList, int index)
        {
            if (vectorList[index] == null)
                return false;

            int nGpB = vectorList[index].NominalGroup;

            if (nGpB == 0)
                return false;

            for (var i = 1; i < 3; i++)
            {
                try
                {
                    // The List indexer throws ArgumentOutOfRangeException past the end, and that
                    // is treated as not having enough following vectors.
                    if (vectorList[index + i].NominalGroup != nGpB)
                        return false;
                }
                catch (ArgumentOutOfRangeException)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Row i corresponds to InputList[i], because UpdateView fills rows in input order starting
        /// at 0.
        /// </summary>
        private void dtGrdVwProtectInputs_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (Protect == null)
                return;

            var dtGrdVw = (DataGridView)sender;
            var inputIndex = e.RowIndex;
            var protectInput = Protect.InputList[inputIndex];

            if (e.ColumnIndex == ProtectInputBinding_ColumnIndex)
            {
                // Привязка входа

                var newBindigCell = (DataGridViewComboBoxCell)dtGrdVw[e.ColumnIndex, e.RowIndex];

                // The Tag list and Items are aligned by index, so the position of the shown title
                // selects the vector. An optional "none" item maps to null.
                var availVectorsForCell = (List<CZGVector>)newBindigCell.Tag;
                var newVector = (newBindigCell.Value != null && newBindigCell.Items.Contains(newBindigCell.Value))
                    ? availVectorsForCell[newBindigCell.Items.IndexOf(newBindigCell.Value)]
                    : null;

                // Returns false for a null entry, a zero group, or a selection that has fewer than
                // two list entries after it. In those cases the three-phase check rejects the
                // choice. An index of -1 means the cell value is not among the items, and that
                // case also counts as not in the same group.
                var inGroup = newBindigCell.Items.IndexOf(newBindigCell.Value) >= 0 &&
                              IsInSameGroup(availVectorsForCell, newBindigCell.Items.IndexOf(newBindigCell.Value));

                // In three-phase mode a vector is accepted only when it starts a run of three
                // vectors in one non-zero group. Otherwise the cell is set back to the current
                // binding and no command is created. Clearing the binding (no vector) is not checked.
                if (protectInput.PhaseUsing == ProtectInputPhaseUsingType.PhaseABC && newVector != null && (newVector.NominalGroup == 0 || !inGroup))
                {
                    // After the message the cell is set back to the current binding's title, or to
                    // null when that title is not offered.
                    Common.Common.ShowInfo(Properties.Resources.AllPhasesInSameGroup);

                    var currentBinding = GetVectorTitle(protectInput.Binding);
                    newBindigCell.Value = newBindigCell.Items.Contains(currentBinding)
                                              ? currentBinding
                                              : null;
                }
                else ChangeCurrentProtectInputBinding(inputIndex, newVector);

            }
            else if (e.ColumnIndex == ProtectInputPhasing_ColumnIndex)
            {
                // Использование фаз привязки входа

                ChangeCurrentProtectInputPhaseUsing(inputIndex,
                    (bool)dtGrdVw[e.ColumnIndex, e.RowIndex].Value
                        ? ProtectInputPhaseUsingType.PhaseABC
                        : ProtectInputPhaseUsingType.PhaseAB);
            }
        }

        /// <summary>
        /// When the binding column's combo box editor appears, SelectedIndexChanged is hooked so
        /// that a choice is written into the cell right away.
        /// </summary>
        private void dtGrdVwProtectInputs_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            var dtGrdVw = (DataGridView)sender;

            if (dtGrdVw.CurrentCellAddress.X == ProtectInputBinding_ColumnIndex)
            {
                var cmb = (DataGridViewComboBoxEditingControl)e.Control;
                cmb.SelectedIndexChanged += cmbProtectInputBindig_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// Checks the current column again before writing the value, since the same editing control
        /// can be shown for other cells.
        /// </summary>
        private void cmbProtectInputBindig_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dtGrdVwProtectInputs.CurrentCellAddress.X == ProtectInputBinding_ColumnIndex)
            {
                var cmb = (DataGridViewComboBoxEditingControl)sender;
                var cell = (DataGridViewComboBoxCell)dtGrdVwProtectInputs.CurrentCell;
                // A negative SelectedIndex means nothing is selected, and the cell is then left as
                // it is.
                if (cmb.SelectedIndex >= 0)
                    cell.Value = cell.Items[cmb.SelectedIndex];
            }
        }
    }
}
