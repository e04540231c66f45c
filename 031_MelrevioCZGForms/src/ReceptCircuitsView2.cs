/*
 * Binds the generic receive-circuit grid of CzgReceptCircuitsForm to a CzgConfig2 model by
 * overriding its hooks for counts, lookups, timing values, block ordering, names and inverse
 * flags. The base form addresses circuits by row index, and every override uses that index
 * directly on CZGConfig.BlockList.CustomReceptCircuits, so grid rows and that list must stay in
 * the same order. Model edits are wrapped in ExecuteCommand(...).Action and are followed by a
 * targeted refresh (UpdateView, UpdateSummaryDtsView or a single-row update). OnWiringCzgEvents
 * and OnUnwiringCzgEvents subscribe and unsubscribe block-list and cabinet-input events so the
 * grid follows model changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2;
using System.ComponentModel;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.LZG2.Blocks;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms
{
    public class ReceptCircuitsView2 : CzgReceptCircuitsForm
    {
        #region Конструктор класса

        /// <summary>
        /// Typed view of the base configuration that every member below reads through; the cast
        /// throws InvalidCastException if the base holds a config that is not a CzgConfig2.
        /// </summary>
        public new CzgConfig2 CZGConfig { get { return (CzgConfig2)base.CZGConfig; } }

        /// <summary>
        /// Disposed in Dispose; InitializeComponent creates no components, so it stays null unless
        /// something else assigns it.
        /// </summary>
        private IContainer components = null;

        public ReceptCircuitsView2()
        {
            InitializeComponent();
            // Both settings are applied after the designer layout so the base form shows a return
            // DT per circuit and allows it to be edited.
            ChangeReturnDtAllowed = true;
            ShowReturnDtsForEachReceptCircuit();
        }

        #endregion

        #region Свойства и методы для работы с моделью

        /// <summary>
        /// The base uses this as the row count; it reads the same list as GetReceptCircuit, so each
        /// index in 0..Count-1 is a valid circuit.
        /// </summary>
        protected override int ReceptCircuitsCount
        {
            get { return CZGConfig.BlockList.CustomReceptCircuits.Count; }

        }

        protected override ICzgBlockReceptCircuit GetReceptCircuit(int index)
        {
            return CZGConfig.BlockList.CustomReceptCircuits[index];
        }

        /// <summary>
        /// Only CzgReceptBlockCircuit2 instances carry an Owner block here; any other circuit type
        /// makes the cast throw.
        /// </summary>
        protected override ICzgBlock GetBlockOfReceptCircuit(ICzgBlockReceptCircuit circuit)
        {
            CzgReceptBlockCircuit2 circuit2 = (CzgReceptBlockCircuit2)circuit;
            return circuit2.Owner;
        }

        /// <summary>
        /// Getter collects WorkDt only from circuits whose owner is IsPhysicalAndNotTwfl and
        /// returns it in whole milliseconds if exactly one distinct value exists, otherwise -1;
        /// e.g. 20, 20, 50 ms gives two distinct values and -1, and no qualifying circuit also
        /// gives -1. The setter writes the same filtered set directly and leaves other circuits
        /// untouched.
        /// </summary>
        protected override int ReceptCircuitWorkDt
        {
            get
            {
                List<TimeSpan> distinctVals = CZGConfig.BlockList.CustomReceptCircuits.Where(item => item.Owner.IsPhysicalAndNotTwfl).Select(item => item.WorkDt).Distinct().ToList();
                return distinctVals.Count == 1 ? (int)distinctVals[0].TotalMilliseconds : -1;
            }
            set
            {
                TimeSpan span = TimeSpan.FromMilliseconds(value);
                foreach (CzgReceptBlockCircuit2 item in CZGConfig.BlockList.CustomReceptCircuits.Where(item => item.Owner.IsPhysicalAndNotTwfl))
                    item.WorkDt = span;
            }

        }
        /// <summary>
        /// Same "single common value or -1" rule as ReceptCircuitWorkDt, applied to ReturnDt over
        /// the same filtered circuits.
        /// </summary>
        protected override int ReceptCircuitReturnDt
        {
            get
            {
                List<TimeSpan> distinctVals = CZGConfig.BlockList.CustomReceptCircuits.Where(item => item.Owner.IsPhysicalAndNotTwfl).Select(item => item.ReturnDt).Distinct().ToList();
                return distinctVals.Count == 1 ? (int)distinctVals[0].TotalMilliseconds : -1;
            }
            set
            {
                TimeSpan span = TimeSpan.FromMilliseconds(value);
                foreach (CzgReceptBlockCircuit2 item in CZGConfig.BlockList.CustomReceptCircuits.Where(item => item.Owner.IsPhysicalAndNotTwfl))
                    item.ReturnDt = span;
            }

        }

        /// <summary>
        /// The cast truncates fractional milliseconds, so 12.7 ms reads as 12.
        /// </summary>
        protected override int GetReceptCircuitWorkDtInMs(int receptCircuitIndex)
        {
            return (int)CZGConfig.BlockList.CustomReceptCircuits[receptCircuitIndex].WorkDt.TotalMilliseconds;
        }

        protected override int GetReceptCircuitReturnDtInMs(int receptCircuitIndex)
        {
            return (int)CZGConfig.BlockList.CustomReceptCircuits[receptCircuitIndex].ReturnDt.TotalMilliseconds;
        }

        /// <summary>
        /// The parameter is used as a CustomReceptCircuits index, the same index the grid rows use.
        /// </summary>
        protected override bool DigitalInputHasDts(int digitalInputIndex)
        {
            return CZGConfig.BlockList.CustomReceptCircuits[digitalInputIndex].Owner.IsPhysicalAndNotTwfl;
        }

        /// <summary>
        /// Each physical block kind keeps its own ordered list, so the move works on a copy of the
        /// list that holds the owner block, removes the block and reinserts it one place earlier,
        /// then hands the whole new order to the matching Sort method inside one command. Example:
        /// [A,B,C] moving C gives IndexOf 2, target 1, [A,B] after Remove, and [A,C,B] after
        /// Insert. The target is computed before Remove; removing an element after it does not
        /// shift it.
        /// </summary>
        protected override void MoveReceptCircuitBlockUp(ICzgBlockReceptCircuit receptCircuit)
        {
            CzgReceptBlockCircuit2 circuit = (CzgReceptBlockCircuit2)receptCircuit;
            CzgDigitalBlock block = circuit.Owner;
            // Physical blocks are split into combi, switchgear-control and all other kinds;
            // non-physical blocks belong to the virtual-inputs list.
            if (block.IsPhysical) {
                if (block.IsCombi) {
                    List<CzgDigitalBlock> receptCircuitCombiBlockList = CZGConfig.BlockList.CombiBlockList.ToList();
                    int index = receptCircuitCombiBlockList.IndexOf(block) - 1;
                    // IndexOf 0 (already first) or -1 (not in the list) gives a negative target,
                    // so nothing is moved and no command is issued.
                    if (index < 0) return;
                    receptCircuitCombiBlockList.Remove(block);
                    receptCircuitCombiBlockList.Insert(index, block);
                    ExecuteCommand(Resources.ImosView2_MoveReceptCircuitBlockImosesUp_Перемещение_блока_приёмных_цепей_вверх_).Action (() => CZGConfig.BlockList.SortReceptCircuitCombiBlocksBy(receptCircuitCombiBlockList));
                } else if (block.IsSwitchgearControl) {
                    List<CzgDigitalBlock> switchgearControlBlockList = CZGConfig.BlockList.SwitchgearControlBlockList.ToList();
                    int index = switchgearControlBlockList.IndexOf(block) - 1;
                    if (index < 0) return;
                    switchgearControlBlockList.Remove(block);
                    switchgearControlBlockList.Insert(index, block);
                    ExecuteCommand(Resources.ImosView2_MoveReceptCircuitBlockImosesUp_Перемещение_блока_приёмных_цепей_вверх_).Action(() => CZGConfig.BlockList.SortReceptCircuitCombiBlocksBy(switchgearControlBlockList));
                }
                else {
                    List<CzgDigitalBlock> receptCircuitBlockList = CZGConfig.BlockList.ReceptCircuitBlockList.ToList();
                    int index = receptCircuitBlockList.IndexOf(block) - 1;
                    receptCircuitBlockList.Remove(block);
                    receptCircuitBlockList.Insert(index, block);
                    ExecuteCommand(Resources.ReceptCircuitsView2_MoveReceptCircuitBlockUp_Перемещение_блока_приёмных_цепей_вверх_).Action(() => CZGConfig.BlockList.SortReceptCircuitBlocksBy(receptCircuitBlockList));
                }
            }
            else {
                List<CzgDigitalBlock> virtualInputsBlockList = CZGConfig.BlockList.VirtualInputsBlockList.ToList();
                int index = virtualInputsBlockList.IndexOf(block) - 1;
                virtualInputsBlockList.Remove(block);
                virtualInputsBlockList.Insert(index, block);
                ExecuteCommand(Resources.ReceptCircuitsView2_MoveReceptCircuitBlockUp_Перемещение_блока_приёмных_цепей_вверх_).Action (() => CZGConfig.BlockList.SortVirtualInputsBlocksBy(virtualInputsBlockList));
            }

            // Rows follow block order, so the whole view is rebuilt rather than a single row.
            UpdateView();
        }

        /// <summary>
        /// Decides availability by comparing the owner block with the first entry of the list for
        /// its kind, checked in the order combi, binary input, switchgear control. A physical block
        /// matching none of these returns false; a non-physical block is checked against the
        /// virtual-inputs list.
        /// </summary>
        protected override bool MoveReceptCircuitBlockUpEnabled(ICzgBlockReceptCircuit receptCircuit)
        {
            CzgReceptBlockCircuit2 circuit = (CzgReceptBlockCircuit2)receptCircuit;
            CzgDigitalBlock block = circuit.Owner;
            if (block.IsPhysical) {
                if (block.IsCombi) return block != CZGConfig.BlockList.CombiBlockList.First();
                if (block.IsBinaryInput) return block != CZGConfig.BlockList.ReceptCircuitBlockList.First();
                if (block.IsSwitchgearControl) return block != CZGConfig.BlockList.SwitchgearControlBlockList.First();
            }
            else return block != CZGConfig.BlockList.VirtualInputsBlockList.First();
            return false;
        }

        /// <summary>
        /// Mirror of MoveReceptCircuitBlockUp with the block shifted one place later. Example:
        /// [A,B,C] moving A gives IndexOf 0, target 1, [B,C] after Remove, and [B,A,C] after
        /// Insert; the target is again taken before Remove.
        /// </summary>
        protected override void MoveReceptCircuitBlockDown(ICzgBlockReceptCircuit receptCircuit)
        {
            CzgReceptBlockCircuit2 circuit = (CzgReceptBlockCircuit2)receptCircuit;
            CzgDigitalBlock block = circuit.Owner;
            if (block.IsPhysical) {
                if (block.IsCombi) {
                    List<CzgDigitalBlock> receptCircuitCombiBlockList = CZGConfig.BlockList.CombiBlockList.ToList();
                    int index = receptCircuitCombiBlockList.IndexOf(block) + 1;
                    receptCircuitCombiBlockList.Remove(block);
                    receptCircuitCombiBlockList.Insert(index, block);
                    ExecuteCommand(Resources.ReceptCircuitsView2_MoveReceptCircuitBlockDown_Перемещение_блока_приёмных_цепей_вниз_).Action (() => CZGConfig.BlockList.SortReceptCircuitCombiBlocksBy(receptCircuitCombiBlockList));
                }
                else if (block.IsSwitchgearControl) {
                    List<CzgDigitalBlock> switchgearControlBlockList = CZGConfig.BlockList.SwitchgearControlBlockList.ToList();
                    int index = switchgearControlBlockList.IndexOf(block) + 1;
                    switchgearControlBlockList.Remove(block);
                    switchgearControlBlockList.Insert(index, block);
                    ExecuteCommand(Resources.ReceptCircuitsView2_MoveReceptCircuitBlockDown_Перемещение_блока_приёмных_цепей_вниз_).Action(() => CZGConfig.BlockList.SortReceptCircuitCombiBlocksBy(switchgearControlBlockList));
                }
                else {
                    List<CzgDigitalBlock> receptCircuitBlockList = CZGConfig.BlockList.ReceptCircuitBlockList.ToList();
                    int index = receptCircuitBlockList.IndexOf(block) + 1;
                    receptCircuitBlockList.Remove(block);
                    receptCircuitBlockList.Insert(index, block);
                    ExecuteCommand(Resources.ReceptCircuitsView2_MoveReceptCircuitBlockDown_Перемещение_блока_приёмных_цепей_вниз_).Action (() => CZGConfig.BlockList.SortReceptCircuitBlocksBy(receptCircuitBlockList));
                }
            }
            else {
                List<CzgDigitalBlock> virtualInputsBlockList = CZGConfig.BlockList.VirtualInputsBlockList.ToList();
                int index = virtualInputsBlockList.IndexOf(block) + 1;
                virtualInputsBlockList.Remove(block);
                virtualInputsBlockList.Insert(index, block);
                ExecuteCommand(Resources.ReceptCircuitsView2_MoveReceptCircuitBlockDown_Перемещение_блока_приёмных_цепей_вниз_).Action (() => CZGConfig.BlockList.SortVirtualInputsBlocksBy(virtualInputsBlockList));
            }
            // Rebuilds the grid so rows reflect the new block order.
            UpdateView();

        }

        /// <summary>
        /// An ordinal comparison of the old and new name skips the command entirely when the name
        /// is unchanged, including letter case. Inside the action, a circuit referenced by an
        /// ElectronicKey (matched by reference) is renamed through that key; otherwise the circuit
        /// name is set directly. The key lookup happens when the action runs, not when the command
        /// is built.
        /// </summary>
        protected override void ChangeReceptCircuitName(int receptCircuitIndex, string newName)
        {
            ICzgBlockReceptCircuit receptCircuit = GetReceptCircuit(receptCircuitIndex);
            if (string.CompareOrdinal(receptCircuit.Name, newName) == 0) return;
            ExecuteCommand(Resources.CZGReceptCircuitsForm_ChangeReceptCircuitName_Изменение_наименования_приёмной_цепи__0__на__1_, receptCircuit.Name, newName).Action (() => 
            {
                ElectronicKey electronicKey = CZGConfig.ElectronicKeysSettings.ElectronicKeyList.FirstOrDefault(x => x.Circuit == receptCircuit);
                if (electronicKey != null) electronicKey.Name = newName;
                else receptCircuit.Name = newName;
            });
        }

        /// <summary>
        /// Mirror of MoveReceptCircuitBlockUpEnabled, comparing against the last entry of each
        /// kind's list.
        /// </summary>
        protected override bool MoveReceptCircuitBlockDownEnabled(ICzgBlockReceptCircuit receptCircuit)
        {
            CzgReceptBlockCircuit2 circuit = (CzgReceptBlockCircuit2)receptCircuit;
            CzgDigitalBlock block = circuit.Owner;
            if (block.IsPhysical) {
                if (block.IsCombi) return block != CZGConfig.BlockList.CombiBlockList.Last();
                if (block.IsBinaryInput) return block != CZGConfig.BlockList.ReceptCircuitBlockList.Last();
                if (block.IsSwitchgearControl) return block != CZGConfig.BlockList.SwitchgearControlBlockList.Last();
            }
            else return block != CZGConfig.BlockList.VirtualInputsBlockList.Last();
            return false;
        }

        /// <summary>
        /// A common value can change every eligible circuit, so the whole view is refreshed after
        /// the base handles it.
        /// </summary>
        protected override void ChangeReceptCircuitsWorkDt(int newValue)
        {
            base.ChangeReceptCircuitsWorkDt(newValue);
            UpdateView();
        }

        protected override void ChangeReceptCircuitsReturnDt(int newValue)
        {
            base.ChangeReceptCircuitsReturnDt(newValue);
            UpdateView();
        }

        /// <summary>
        /// The circuit and the converted TimeSpan are passed through WithArguments, and the lambda
        /// assigns through its parameters instead of captured locals. No equality check is made
        /// here, so an unchanged value still issues a command. The summary refresh follows because
        /// one differing circuit can turn the common value into -1.
        /// </summary>
        protected override void ChangeReceptCircuitWorkDt(int receptCircuitIndex, int valueInMs)
        {
            CzgReceptBlockCircuit2 receptCircuit = CZGConfig.BlockList.CustomReceptCircuits[receptCircuitIndex];
            ExecuteCommand(Resources.ReceptCircuitsView2_ChangeReceptCircuitWorkDt_Изменение_Сраб_DT_приёмной_цепи_).WithArguments(receptCircuit, TimeSpan.FromMilliseconds(valueInMs)).Action ((CzgReceptBlockCircuit2 receptCircuitParam, TimeSpan workDtParam) => receptCircuitParam.WorkDt = workDtParam);
            UpdateSummaryDtsView();
        }

        /// <summary>
        /// Same pattern as ChangeReceptCircuitWorkDt, for the return DT.
        /// </summary>
        protected override void ChangeReceptCircuitReturnDt(int receptCircuitIndex, int valueInMs)
        {
            CzgReceptBlockCircuit2 receptCircuit = CZGConfig.BlockList.CustomReceptCircuits[receptCircuitIndex];
            ExecuteCommand(Resources.ReceptCircuitsView2_ChangeReceptCircuitReturnDt_Изменение_Возвр_DT_приёмной_цепи_).WithArguments(receptCircuit, TimeSpan.FromMilliseconds(valueInMs)).Action((CzgReceptBlockCircuit2 receptCircuitParam, TimeSpan returnDtParam) => receptCircuitParam.ReturnDt = returnDtParam);
            UpdateSummaryDtsView();
        }

        /// <summary>
        /// An equal value returns early so no empty command is issued.
        /// </summary>
        protected override void ChangeReceptCircuitInverse(int receptCircuitIndex, bool newValue)
        {
            CzgReceptBlockCircuit2 receptCircuit = CZGConfig.BlockList.CustomReceptCircuits[receptCircuitIndex];
            if (receptCircuit.Inverse == newValue) return;
            ExecuteCommand(Resources.ReceptCircuitsView2_ChangeReceptCircuitInverse_Изменение_флага_инверсии_приемной_цепи).WithArguments(receptCircuit, newValue).Action((CzgReceptBlockCircuit2 receptCircuitParam, bool inverseParam) => receptCircuitParam.Inverse = inverseParam);
        }

        /// <summary>
        /// Turning inversion permission off also clears Inverse inside the same action, so the two
        /// flags change together in one command. After it, the header checkbox and this row's
        /// inverse cell are refreshed, because editability depends on EnableInverse.
        /// </summary>
        protected override void ChangeReceptCircuitEnableInverse(int receptCircuitIndex, bool newValue)
        {
            CzgReceptBlockCircuit2 receptCircuit = CZGConfig.BlockList.CustomReceptCircuits[receptCircuitIndex];
            if (receptCircuit.EnableInverse == newValue) return;
            ExecuteCommand(Resources.ReceptCircuitsView2_ChangeReceptCircuitEnableInverse_Изменение_разрешения_инвертирования_приемной_цепи).WithArguments(receptCircuit, newValue).Action((CzgReceptBlockCircuit2 receptCircuitParam, bool enableInverse) => 
            {
                receptCircuitParam.EnableInverse = enableInverse;
                if (!newValue) receptCircuitParam.Inverse = false;
            });
            UpdateEnableInverseCheckBoxState();
            UpdateReceptCircuitActivatedView(receptCircuitIndex);
        }

        /// <summary>
        /// Sets Inverse directly without ExecuteCommand; it is called inside the action of
        /// ChangeReceptCircuitEnableInverseAll, so the clearing becomes part of that single
        /// command.
        /// </summary>
        private void ChangeReceptCircuitInverseWithoutRegister(int receptCircuitIndex, bool newValue)
        {
            CzgReceptBlockCircuit2 receptCircuit = CZGConfig.BlockList.CustomReceptCircuits[receptCircuitIndex];
            if (receptCircuit.Inverse == newValue) return;
            receptCircuit.Inverse = newValue;
        }

        /// <summary>
        /// The list itself is passed as the argument, so the action sets EnableInverse on whatever
        /// circuits it holds when it runs. When newValue is false, a second pass clears Inverse on
        /// every index through ChangeReceptCircuitInverseWithoutRegister. Only the header checkbox
        /// is refreshed afterwards.
        /// </summary>
        protected override void ChangeReceptCircuitEnableInverseAll(bool newValue)
        {
            ExecuteCommand(Resources.ReceptCircuitsView2_ChangeReceptCircuitEnableInverse_Изменение_разрешения_инвертирования_приемной_цепи).WithArguments(CZGConfig.BlockList.CustomReceptCircuits, newValue).Action((List<CzgReceptBlockCircuit2> receptCircuitsParam, bool enableInverse) => 
            {
                foreach (CzgReceptBlockCircuit2 circuit in receptCircuitsParam) {
                    circuit.EnableInverse = enableInverse;
                }
                for (int i = 0; i < CZGConfig.BlockList.CustomReceptCircuits.Count; i++) {
                    if (!newValue) ChangeReceptCircuitInverseWithoutRegister(i, false);
                }
            });
            UpdateEnableInverseCheckBoxState();
        }

        /// <summary>
        /// Base wiring runs first, then four model handlers are added; each has a matching removal
        /// in OnUnwiringCzgEvents, and the two lists must stay in step or handlers pile up or stay
        /// attached.
        /// </summary>
        protected override void OnWiringCzgEvents()
        {
            BaseOnWiringCzgEvents();
            CZGConfig.BlockList.ReceptCircuitDititalCabinetInputChanged += BlockListReceptCircuitDititalCabinetInputChanged;
            CZGConfig.DigitalCabinetInputList.DigitalCabinetInputAdded += DigitalCabinetInputListDigitalCabinetInputAdded;
            CZGConfig.DigitalCabinetInputList.DigitalCabinetInputRemoved += DigitalCabinetInputListDigitalCabinetInputRemoved;
            CZGConfig.DigitalCabinetInputList.DigitalCabinetInputNameChanged += DigitalCabinetInputListDigitalCabinetInputNameChanged;            
        }

        /// <summary>
        /// Removes this class's handlers before the base unwiring, in reverse order to the wiring.
        /// </summary>
        protected override void OnUnwiringCzgEvents()
        {
            CZGConfig.BlockList.ReceptCircuitDititalCabinetInputChanged -= BlockListReceptCircuitDititalCabinetInputChanged;
            CZGConfig.DigitalCabinetInputList.DigitalCabinetInputAdded -= DigitalCabinetInputListDigitalCabinetInputAdded;
            CZGConfig.DigitalCabinetInputList.DigitalCabinetInputRemoved -= DigitalCabinetInputListDigitalCabinetInputRemoved;
            CZGConfig.DigitalCabinetInputList.DigitalCabinetInputNameChanged -= DigitalCabinetInputListDigitalCabinetInputNameChanged;
            BaseOnUnwiringCzgEvents();
        }

        /// <summary>
        /// Maps the changed circuit to its row through its position in CustomReceptCircuits and
        /// refreshes only that row's cabinet-input cell.
        /// </summary>
        private void BlockListReceptCircuitDititalCabinetInputChanged(object sender, CzgObjectEventArgs<CzgReceptBlockCircuit2> e)
        {
            UpdateReceptCircuitShkafInputView(CZGConfig.BlockList.CustomReceptCircuits.IndexOf(e.Element));
        }

        /// <summary>
        /// Added, removed and renamed cabinet inputs all rebuild the whole input list, whichever
        /// input changed.
        /// </summary>
        private void DigitalCabinetInputListDigitalCabinetInputAdded(object sender, CzgElementEventArgs<Melrevio.CZGLib.CZG.Blocks.CzgDigitalCabinetInput> e)
        {
            UpdateShkafDigitalInputList();
        }

        private void DigitalCabinetInputListDigitalCabinetInputRemoved(object sender, CzgElementEventArgs<Melrevio.CZGLib.CZG.Blocks.CzgDigitalCabinetInput> e)
        {
            UpdateShkafDigitalInputList();
        }

        private void DigitalCabinetInputListDigitalCabinetInputNameChanged(object sender, CzgElementEventArgs<Melrevio.CZGLib.CZG.Blocks.CzgDigitalCabinetInput> e)
        {
            UpdateShkafDigitalInputList();
        }

        /// <summary>
        /// For CzgReceptBlockCircuit2 both checkbox cells are filled from the model, and the
        /// Inverse cell is locked and greyed (ControlLight) or made editable and white according to
        /// InverseCellReadOnly. Any other circuit type has both inverse columns locked and greyed.
        /// </summary>
        protected override void UpdateReceptCircuitInverseView(int receptCircuitIndex)
        {
            ICzgBlockReceptCircuit receptCircuit = GetReceptCircuit(receptCircuitIndex);
            CzgReceptBlockCircuit2 circuit2 = receptCircuit as CzgReceptBlockCircuit2;
            if(circuit2 != null) {
                dtGrdVwReceptCircuits.Rows[receptCircuitIndex].Cells[ColumnInverse.Index].Value = circuit2.Inverse;
                dtGrdVwReceptCircuits.Rows[receptCircuitIndex].Cells[ColumnEnableInverse.Index].Value = circuit2.EnableInverse;
                bool cellReadOnly = InverseCellReadOnly(receptCircuit);
                dtGrdVwReceptCircuits[ColumnInverse.Index, receptCircuitIndex].ReadOnly = cellReadOnly;
                dtGrdVwReceptCircuits[ColumnInverse.Index, receptCircuitIndex].Style.BackColor = cellReadOnly ? SystemColors.ControlLight : Color.White;
            }
            else {
                dtGrdVwReceptCircuits[ColumnInverse.Index, receptCircuitIndex].ReadOnly = true;
                dtGrdVwReceptCircuits[ColumnInverse.Index, receptCircuitIndex].Style.BackColor = SystemColors.ControlLight;
                dtGrdVwReceptCircuits[ColumnEnableInverse.Index, receptCircuitIndex].ReadOnly = true;
                dtGrdVwReceptCircuits[ColumnEnableInverse.Index, receptCircuitIndex].Style.BackColor = SystemColors.ControlLight;
            }
        }

        /// <summary>
        /// Runs after the base update, so the disable-allowed column is hidden again on every
        /// refresh and the header checkbox is resynchronised.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            clmnReceptCircuitDisableAllowed.Visible = false;
            UpdateEnableInverseCheckBoxState();
        }

        /// <summary>
        /// Sets the header checkbox to Checked only when every CzgReceptBlockCircuit2 has
        /// EnableInverse true; the first such circuit seeds flag2, and any later mismatch sets
        /// Unchecked and returns at once. Example: true, true, false gives a mismatch at the third
        /// circuit and Unchecked. With no circuits the checkbox is left as it is; with no circuit
        /// of that type flag2 stays false, giving Unchecked. Indeterminate is never set.
        /// </summary>
        protected override void UpdateEnableInverseCheckBoxState()
        {
            int receptCircuitsCount = ReceptCircuitsCount;
            if (receptCircuitsCount == 0) return;
            bool flag = true;
            bool flag2 = false;
            for (int i = 0; i < receptCircuitsCount; i++) {
                CzgReceptBlockCircuit2 circuit2 = GetReceptCircuit(i) as CzgReceptBlockCircuit2;
                if (circuit2 == null) continue;
                if (flag) {
                    flag2 = circuit2.EnableInverse;
                    flag = false;
                    continue;
                }
                if (flag2 != circuit2.EnableInverse) {
                    checkBoxEnableInverse.CheckState = CheckState.Unchecked;
                    return;
                }
            }
            checkBoxEnableInverse.CheckState = flag2 ? CheckState.Checked : CheckState.Unchecked;
        }

        /// <summary>
        /// Returns true when the Inverse cell must be read-only. Non-CzgReceptBlockCircuit2
        /// circuits return false here; otherwise none of the four generator-version flags means
        /// read-only. Only owners of the four regulator/tap switchgear types, or supply-and-control
        /// blocks with ContainDigitalInputCircuits, can be editable. For those an inactive circuit
        /// is read-only; an active one is read-only only when the config version reaches the given
        /// minimum and EnableInverse is false. The ?. and ?? false treat other owner types as not
        /// matching.
        /// </summary>
        bool InverseCellReadOnly(ICzgBlockReceptCircuit circuit)
        {
            CzgReceptBlockCircuit2 circuit2 = circuit as CzgReceptBlockCircuit2;
            if (circuit2 == null) return false;
            if (!(IsAllGeneratorVersion || IsFullGeneratorVersion || IsFreeBCGeneratorVersion || IsFreeGeneratorVersion)) return true;
            if (circuit2.Owner.BlockType.In(LzgBlockType2.RegulatorControlSwitchgear3, LzgBlockType2.RegulatorControlSwitchgear, LzgBlockType2.TapControlSwitchgear, LzgBlockType2.TapControlSwitchgear3) || ((circuit2.Owner as CzgSupplyAndControlBlock)?.ContainDigitalInputCircuits ?? false))
                return circuit.Activated ? CZGConfig.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion) "4.5.0.2" && !circuit2.EnableInverse : true;
            return true;
        }

        /// <summary>
        /// Activation changes editability, so after the base update the Inverse cell's lock, colour
        /// and value are recomputed from the model. Reading Inverse back shows false after
        /// EnableInverse has cleared it.
        /// </summary>
        protected override void UpdateReceptCircuitActivatedView(int receptCircuitIndex)
        {
            base.UpdateReceptCircuitActivatedView(receptCircuitIndex);
            ICzgBlockReceptCircuit receptCircuit = GetReceptCircuit(receptCircuitIndex);
            CzgReceptBlockCircuit2 circuit2 = CZGConfig.BlockList.CustomReceptCircuits[receptCircuitIndex];
            bool cellReadOnly = InverseCellReadOnly(receptCircuit);
            dtGrdVwReceptCircuits[ColumnInverse.Index, receptCircuitIndex].ReadOnly = cellReadOnly;
            dtGrdVwReceptCircuits[ColumnInverse.Index, receptCircuitIndex].Style.BackColor = cellReadOnly ? SystemColors.ControlLight : Color.White;
            dtGrdVwReceptCircuits[ColumnInverse.Index, receptCircuitIndex].Value = circuit2.Inverse;
        }

        #endregion

        /// <summary>
        /// Releases the designer container before the base form disposes its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: font-based autoscaling at a 6×13 base, wrapped in
        /// SuspendLayout/ResumeLayout so layout runs once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ReceptCircuitsView2";
            Text = "ReceptCircuitsView";
            ResumeLayout(false);
            PerformLayout();
        }
    }

}
