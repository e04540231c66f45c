/*
 * Maintains the configuration's list of switch controls: it adds, creates, removes, reorders and
 * renames them and raises an event for each change. The constructor subscribes to removal events
 * from the owner's block list, switch list and matrix. Those handlers put null in list slots that
 * point at the removed element, so the lists keep their length. Adding or removing a control,
 * changing its on/off signal source type, or renaming it calls SyncImosList, which brings the
 * matrix's MMS rows into line with the controls whose source is Imos. MergeResourceAndSwitch turns
 * the existing switch list into linked switch controls.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG.Switch;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using System.Collections.ObjectModel;
using System.Globalization;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Owner is the CzgConfig2 passed to the constructor, and the members below read its version,
    /// block list, switch list and matrix through it.
    /// </summary>
    [Serializable]
    public class CzgSwitchControls : CzgElementListComponent2<CzgSwitchControl>
    {
        public override string ComponentName
        {
            get
            {
                return "Switch_Control";
            }
        }

        #region Параметры
        public ICzgParameter<CzgImos2> LocalControlImos_Param { get; private set; }
        public CzgImos2 LocalControlImos
        {
            get
            {
                return GetCzgParameterValue(LocalControlImos_Param);
            }
            // The parameter is written only when the new value differs from its stored Value, so
            // assigning the current value again makes no SetCzgParameterValue call.
            set
            {
                if (value != LocalControlImos_Param.Value)
                    SetCzgParameterValue(LocalControlImos_Param, value);
            }
        }
        #endregion Параметры

        #region Вычисляемые параметры
        public bool IsMergeSwitchResource
        {
            get
            {
                return ((Owner.CzgVersion >= (CZGVersion)"4.5.0.9") && !(Owner.CzgVersion == (CZGVersion)"5.0.0.0" || Owner.CzgVersion == (CZGVersion)"5.0.0.1"));
            }
        }
        public bool HasSwitchStateSource
        {
            get
            {
                return ((Owner.CzgVersion >= (CZGVersion)"4.5.1.0") && !(Owner.CzgVersion == (CZGVersion)"5.0.0.0" || Owner.CzgVersion == (CZGVersion)"5.0.0.1"));
            }
        }
        #endregion Вычисляемые параметры

        #region Методы изменения коллекций элементов

        #region События
        /// <summary>
        /// These six events are raised by AddSwitchControl, RemoveSwitchControl,
        /// OnSwitchControlNameChanged, OnSwitchControlProtocolChanged, OnSubTypeChanged and
        /// OnSwitchControlMoved, in that order.
        /// </summary>
        public event EventHandler<CzgElementEventArgs<CzgSwitchControl>> SwitchControlAdded;
        public event EventHandler<CzgElementEventArgs<CzgSwitchControl>> SwitchControlRemoved;
        public event EventHandler<CzgElementEventArgs<CzgSwitchControl>> SwitchControlNameChanged;
        public event EventHandler<CzgElementEventArgs<CzgSwitchControl>> SwitchControlProtocolChanged;
        public event EventHandler<CzgElementEventArgs<CzgSwitchControl>> SwitchControlSubTypeChanged;
        public event EventHandler<CzgElementEventArgs<CzgSwitchControl>> SwitchControlMoved;
        #endregion События

        /// <summary>
        /// The owner's BlockList, SwitchList and Matrix must already exist when this constructor
        /// runs, because it subscribes to their removal events before it creates its own parameter.
        /// </summary>
        public CzgSwitchControls(CzgConfig2 owner)
            : base(owner)
        {
            owner.BlockList.BlockRemoved += BlockList_BlockRemoved;
            owner.SwitchList.SwitchRemoved += SwitchList_SwitchRemoved;
            owner.Matrix.RowRemoved += Matrix_RowRemoved;

            LocalControlImos_Param = CreateCzgParameter<CzgImos2>();
        }

        /// <summary>
        /// Matching entries are replaced with null rather than removed, so the list keeps its
        /// length and the other signals keep their positions. Entries that are already null are
        /// skipped before Equals is called.
        /// </summary>
        private static void RemoveImos(IList<ISwitchControlSignalSource> list, CzgImos2 imos)
        {
            for (int i = 0; i < list.Count; i++)
                if (list[i] != null && list[i].Equals(imos))
                    list[i] = null;
        }

        /// <summary>
        /// When a matrix row is deleted, its Imos is cleared from all six signal lists of every
        /// control in this collection.
        /// </summary>
        void Matrix_RowRemoved(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
        {
            foreach (CzgSwitchControl sc in this)
            {
                RemoveImos(sc.OffOrDpStateSignals, e.Element.Imos);
                RemoveImos(sc.OnStateSignals, e.Element.Imos);
                RemoveImos(sc.EnableOpenIndexes, e.Element.Imos);
                RemoveImos(sc.EnableCloseIndexes, e.Element.Imos);
                RemoveImos(sc.SubstitutionSignIndexes, e.Element.Imos);
                RemoveImos(sc.LocalControlIndexes, e.Element.Imos);
            }
        }


        /// <summary>
        /// Only the link is cleared. A control whose Switch was removed stays in this list with
        /// Switch set to null.
        /// </summary>
        void SwitchList_SwitchRemoved(object sender, CzgElementEventArgs<CZGSwitch> e)
        {
            foreach (CzgSwitchControl sw in this.Where(switchControl => switchControl.Switch != null && switchControl.Switch.Equals(e.Element)))
                sw.Switch = null;
        }

        /// <summary>
        /// Only removals of virtual-input blocks matter here. Entries that are not
        /// CzgReceptBlockCircuit2 give null from the cast and are left alone, and circuits owned by
        /// another block are kept.
        /// </summary>
        void BlockList_BlockRemoved(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            if (e.Element is CzgVirtualInputsBlock)
                foreach (CzgSwitchControl switchControl in this)
                {
                    for (int i = 0; i < switchControl.OffSignalIndexes.Count; i++)
                    {
                        CzgReceptBlockCircuit2 item = switchControl.OffSignalIndexes[i] as CzgReceptBlockCircuit2;
                        if (item != null && item.Owner.Equals(e.Element))
                            switchControl.OffSignalIndexes[i] = null;
                    }

                    for (int i = 0; i < switchControl.OnSignalIndexes.Count; i++)
                    {
                        CzgReceptBlockCircuit2 item = switchControl.OnSignalIndexes[i] as CzgReceptBlockCircuit2;
                        if (item != null && item.Owner.Equals(e.Element))
                            switchControl.OnSignalIndexes[i] = null;
                    }
                }
        }

        /// <summary>
        /// The order matters. The control is in the list and subscribed before SyncImosList runs,
        /// so its MMS rows can be created in this call. RemoveSwitchControl undoes the
        /// subscription.
        /// </summary>
        public void AddSwitchControl(CzgSwitchControl switchControl)
        {
            Add(switchControl);
            var handler = SwitchControlAdded;
            if (handler != null) handler(this, new CzgElementEventArgs<CzgSwitchControl>(switchControl));
            switchControl.OnOffSignalSourceTypeChanged += OnOffSignalSourceChanged;
            SyncImosList();
            switchControl.SetPrefixLn();
            switchControl.SetInstLn();
        }

        private void OnOffSignalSourceChanged(object sender, EventArgs e)
        {
            SyncImosList();
        }

        /// <summary>
        /// Deletes MMS rows that no longer belong to a control with an Imos source, then creates
        /// any missing off and on rows for such controls. Existing rows are found by control
        /// reference and signal type, so repeated calls add no duplicates.
        /// </summary>
        public void SyncImosList()
        {
            CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(this);
            // The null-conditional comparison also returns when no owning configuration is found,
            // not only when Is4511Not5000 is false.
            if (config?.Is4511Not5000 != true)
                return;

            ReadOnlyCollection<CzgImos2> imosList = config.Matrix.ImosList;
            // During loading the matrix is left as it is: nothing is deleted or added.
            if (config.ConfigState == CzgConfigState.Loading)
                return;

            try
            {
                // BeginBatchChanging is paired with EndBatchChanging in the finally block, so the
                // batch is closed even if a removal or an addition throws.
                config.Matrix.BeginBatchChanging();

                // 1. Удаляем "лишние" строки
                var listForDelete = (from x in imosList
                    where x.DiscreteSignal is CzgMMSSignal &&
                          (!Contains(((CzgMMSSignal) x.DiscreteSignal).SwitchControl) ||
                           ((CzgMMSSignal) x.DiscreteSignal).SwitchControl.OnOffSignalSourceType != SwitchSignalSourceType.Imos)
                    select x).ToList();
                // A row is deleted when its MMS signal's control is no longer in this list or that
                // control's source type is no longer Imos. ToList runs the query in full before
                // any row is removed.
                listForDelete.ForEach(x => config.Matrix.RemoveRow(x));

                // 2. Добавляем отсутствующие строки
                List<CzgSwitchControl> mustHaveMMS = config.SwitchControls.Where(sw => sw.OnOffSignalSourceType == SwitchSignalSourceType.Imos).ToList();
                // New rows are placed from the index of the first element returned for the MMS
                // type. If there is none, they go after the last row.
                var startIndex = CzgDiscreteSignal.GetListStartedByType(imosList, CzgDiscreteSignalType.MMS).FirstOrDefault()?.Index ?? imosList.Count;
                mustHaveMMS.ForEach(sw =>
                {
                    // Each control owns a pair of rows, off at startIndex + 2·ww and on right
                    // after it. For example, with startIndex 10 the third control (ww = 2) gets
                    // rows 14 and 15.
                    int ww = mustHaveMMS.IndexOf(sw);
                    CzgImos2 mms_off = imosList.FirstOrDefault(x => x.DiscreteSignal is CzgMMSSignal && ((CzgMMSSignal) x.DiscreteSignal).SwitchControl == sw && 
                                                                    ((CzgMMSSignal)x.DiscreteSignal).SwitchSignalType == SwitchControlSignalTypes.OffSignal);
                    if (mms_off == null)
                    {
                        int index = startIndex + ww * 2;
                        mms_off = config.Matrix.AddRow(index).Imos;
                        mms_off.DiscreteSignal = new CzgMMSSignal(sw, SwitchControlSignalTypes.OffSignal)
                        {
                            Imos = mms_off
                        };
                        mms_off.Name = string.Format(CultureInfo.CurrentUICulture, string.Format("{0} {1}", sw.Title, Resources.SwitchControlDisable));
                        // Slot 0 of OffSignalIndexes is set to the new row, so that list must
                        // already hold at least one element.
                        sw.OffSignalIndexes[0] = mms_off;
                    }
                    CzgImos2 mms_on = imosList.FirstOrDefault(x => x.DiscreteSignal is CzgMMSSignal && ((CzgMMSSignal)x.DiscreteSignal).SwitchControl == sw &&
                                                                   ((CzgMMSSignal)x.DiscreteSignal).SwitchSignalType == SwitchControlSignalTypes.OnSignal);
                    if (mms_on == null)
                    {
                        int index = startIndex + ww * 2 + 1;
                        mms_on = config.Matrix.AddRow(index).Imos;
                        mms_on.DiscreteSignal = new CzgMMSSignal(sw, SwitchControlSignalTypes.OnSignal)
                        {
                            Imos = mms_on
                        };
                        mms_on.Name = string.Format(CultureInfo.CurrentUICulture, string.Format("{0} {1}", sw.Title, Resources.SwitchControlEnable));
                        // Slot 0 of OnSignalIndexes receives the new on row, matching the off row
                        // set above.
                        sw.OnSignalIndexes[0] = mms_on;
                    }
                });
            }
            finally
            {
                config.Matrix.EndBatchChanging();

            }

        }

        /// <summary>
        /// addBlock is set to true only when a virtual-inputs block had to be added so the new
        /// control has signals to use.
        /// </summary>
        public CzgSwitchControl CreateAndAddSwitchControl(out bool addBlock)
        {
            CzgSwitchControl swControl;
            
            CzgConfig2 czgConfig2 = Owner;
            addBlock = false;

            // Проверка того, что точно добавлен блок с възможными сигналами управления переключателем
            if (czgConfig2.CzgVersion >= (CZGVersion)"5.0.0.0")
            {
                if (czgConfig2.BlockList.OfType<CzgVirtualInputsBlock>().All(x => x.LzgName != "VInput"))
                {
                    czgConfig2.BlockList.Add(czgConfig2.LZGConfig.BlockList.FirstOrDefault(x => x.Name == "VInput"));
                    addBlock = true;
                }

                swControl = new CzgSwitchControl(czgConfig2);
                swControl.CtlModel = czgConfig2.LZGConfig.CtlModelList.FirstOrDefault(ctlModel => ctlModel.Index == 1);
                // In this branch the control is added before its name gets a numeric suffix.
                // ReferenceEquals in the loop below therefore keeps the control from clashing with
                // its own name.
                czgConfig2.SwitchControls.AddSwitchControl(swControl);

                var items = swControl.Owner;
                int index = 1;
                // Finds the smallest number from 1 up that no other control uses as a suffix. With
                // "X 1" and "X 2" already present and a base name of "X", the suffix becomes 3.
                while (items.Any(x => x.SwitchName == swControl.SwitchName + " " + index && !ReferenceEquals(x, swControl)))
                    index++;
                swControl.SwitchName += " " + index;
            }
            else
            {
                var virtualInputs = czgConfig2.BlockList.OfType<CzgVirtualInputsBlock>().Where(x => x.IsImpulseMode).ToList();
                if (virtualInputs.Count == 0)
                {
                    var block = czgConfig2.BlockList.Add(czgConfig2.LZGConfig.VirtualInputsBlocks.FirstOrDefault());
                    block.Name = "VInputSwitchControl";
                    (block as CzgVirtualInputsBlock).IsImpulseMode = true;
                    addBlock = true;
                }

                swControl = new CzgSwitchControl(czgConfig2);
                swControl.CtlModel = czgConfig2.LZGConfig.CtlModelList.FirstOrDefault(ctlModel => ctlModel.Index == 1);

                var items = czgConfig2.SwitchControls;
                int index = 1;
                while (items.Any(x => x.SwitchName == swControl.SwitchName + " " + index && !ReferenceEquals(x, swControl)))
                    index++;
                swControl.SwitchName += " " + index;
                // Here the name suffix and the first bay are set before the control is added. With
                // no bays, FirstOrDefault leaves CzgBay null.
                swControl.CzgBay = czgConfig2.ControlModeSource.CzgBays.FirstOrDefault();
                czgConfig2.SwitchControls.AddSwitchControl(swControl);
            }

            return swControl;
        }


        /// <summary>
        /// A control already at index 0 is not moved and no event is raised. The returned index is
        /// the control's position after the call.
        /// </summary>
        public int MoveUpSwitchControl(CzgSwitchControl switchControl)
        {
            if (switchControl.Index >= 1)
            {
                MoveTo(switchControl.Index - 1, switchControl);
                OnSwitchControlMoved(new CzgElementEventArgs<CzgSwitchControl>(switchControl));
            }
            return switchControl.Index;
        }

        /// <summary>
        /// A control at the last position (Count − 1) stays put, and the method returns its
        /// unchanged index.
        /// </summary>
        public int MoveDownSwitchControl(CzgSwitchControl switchControl)
        {
            if (switchControl.Index < (Count - 1))
            {
                MoveTo(switchControl.Index + 1, switchControl);
                OnSwitchControlMoved(new CzgElementEventArgs<CzgSwitchControl>(switchControl));
            }
            return switchControl.Index;
        }

        protected virtual void OnSwitchControlMoved(CzgElementEventArgs<CzgSwitchControl> e)
        {
            var handler = SwitchControlMoved;
            if (handler != null) handler(this, e);
            var config = OwnerHelper.GetOwner<CzgConfig2>(e.Element);
            // The configuration-changed callback gets null event args and is skipped when no
            // owning configuration can be found from the element.
            if (config != null) config.OnConfigChanged?.Invoke(this, null);
        }

        public void RemoveSwitchControl(CzgSwitchControl switchControl)
        {
            // When merged switch resources are in effect, the linked switch is removed from the
            // switch list together with its control.
            if (switchControl.Switch != null && Owner.SwitchControls.IsMergeSwitchResource)
                Owner.SwitchList.Remove(switchControl.Switch);
            Remove(switchControl);
            var handler = SwitchControlRemoved;
            if (handler != null) handler(this, new CzgElementEventArgs<CzgSwitchControl>(switchControl));
            switchControl.OnOffSignalSourceTypeChanged -= OnOffSignalSourceChanged;
            // SyncImosList runs after Remove, so the control no longer counts as contained and its
            // MMS rows are deleted.
            SyncImosList();
        }

        public void OnSwitchControlNameChanged(CzgSwitchControl switchControl)
        {
            var handler = SwitchControlNameChanged;
            if (handler != null) handler(this, new CzgElementEventArgs<CzgSwitchControl>(switchControl));
            SyncImosList();
        }

        public void OnSwitchControlProtocolChanged(CzgSwitchControl switchControl)
        {
            var handler = SwitchControlProtocolChanged;
            if (handler != null) handler(this, new CzgElementEventArgs<CzgSwitchControl>(switchControl));
        }

        /// <summary>
        /// True when at least one control's SwitchName parameter is marked as changed.
        /// </summary>
        public bool IsNeedRestartAfterUpdateConfig
        {
            get { return this.Any(sc => sc.SwitchName_param.IsChanged); }
        }

        #region slm
        /// <summary>
        /// Works in three passes: it widens single-phase switches, creates a control for each
        /// switch that has none, then aligns every linked switch with its control.
        /// </summary>
        public void MergeResourceAndSwitch()
        {
            CzgConfig2 czgConfig2 = this.Owner;
            // Each single-phase switch gets two new phases with consecutive one-character names.
            // Each copies the first phase's start-switch tables, its four operation-degree values
            // and the first two parameters of its first condition.
            foreach (CZGSwitch zgswitch in czgConfig2.SwitchList.Where(sw => sw.PhaseCount==1))
            {
                CZGSwitchPhase firstPhase = zgswitch.GetPhase(0);
                
                for (int i = 0; i < 2; ++i)
                {
                    CZGSwitchPhase zswitchphase = new CZGSwitchPhase(czgConfig2.SwitchPhaseList, zgswitch);
                    zswitchphase.Name = new string((char)(66 + i), 1);
                    // Copies as many entries as the switch's SwitchTableOff holds, so the first
                    // phase's list must be at least that long.
                    for (int j = 0; j < zgswitch.SwitchTableOff.Count; ++j)
                        zswitchphase.SwitchStartSwitchesOff.Add(firstPhase.SwitchStartSwitchesOff[j]);
                    for (int j = 0; j < zgswitch.SwitchTableOn.Count; ++j)
                        zswitchphase.SwitchStartSwitchesOn.Add(firstPhase.SwitchStartSwitchesOn[j]);
                    for (int j = 0; j < 4; ++j)
                        zswitchphase.SetOperationDegreeValue(j, firstPhase.GetOperationDegreeValue(j));
                    zswitchphase.SwitchConditions[0].Parameters[0] = firstPhase.SwitchConditions[0].Parameters[0];
                    zswitchphase.SwitchConditions[0].Parameters[1] = firstPhase.SwitchConditions[0].Parameters[1];
                    czgConfig2.SwitchPhaseList.Add(zswitchphase);
                }
            }
            // Each switch that no control references gets a new control from
            // CreateAndAddSwitchControl, and the addBlock result is ignored.
            foreach (CZGSwitch czgSwitch in czgConfig2.SwitchList.Where(czgSwitch => czgConfig2.SwitchControls.All(swControl => swControl.Switch != czgSwitch)))
            {
                bool b;
                CzgSwitchControl item = CreateAndAddSwitchControl(out b);
                item.Switch = czgSwitch;
                // Mechanical switches get the three-phase split-drive subtype, with phases 0 to 2
                // filling signal slots 1 to 3. Slot 0 is not touched.
                if (item.Switch.ResourceType == SwitchResourceType.Mechanical)
                {
                    item.SubType = SwitchControlSubType.ThreePhaseSplitDrive;
                    item.OffOrDpStateSignals[1] = (czgSwitch.GetPhase(0).OffImos);
                    item.OffOrDpStateSignals[2] = (czgSwitch.GetPhase(1).OffImos);
                    item.OffOrDpStateSignals[3] = (czgSwitch.GetPhase(2).OffImos);
                    item.OnStateSignals[1] = (czgSwitch.GetPhase(0).OnImos);
                    item.OnStateSignals[2] = (czgSwitch.GetPhase(1).OnImos);
                    item.OnStateSignals[3] = (czgSwitch.GetPhase(2).OnImos);
                }
            }
            foreach (CzgSwitchControl czgSwitchControl in czgConfig2.SwitchControls.Where(a => a.Switch != null))
            {
                for (int phaseIndex = 0; phaseIndex < czgSwitchControl.Switch.PhaseCount; ++phaseIndex)
                {
                    // Parameters 2 and 3 of each phase's first condition are cleared before the
                    // switch's validation vectors are updated and the switch is reset.
                    czgSwitchControl.Switch.GetPhase(phaseIndex).SwitchConditions[0].Parameters[2] = null;
                    czgSwitchControl.Switch.GetPhase(phaseIndex).SwitchConditions[0].Parameters[3] = null;
                }
                czgSwitchControl.Switch.ValidationVectorsToCurrent();
                czgSwitchControl.Switch.ResetAtMergeSwitch();
                // Before the switch is renamed, every calculated formula that holds the old name
                // in double quotes gets the new name. For example, a switch named "Q1" whose
                // control is named "Q2" turns "Q1" into "Q2" in each formula.
                if (!czgSwitchControl.Switch.Name.Equals(czgSwitchControl.SwitchName))
                {
                    foreach (CalculatedMeasuring calculatedMeasuring in czgConfig2.CalculatedMeasuringList)
                    {
                        if (calculatedMeasuring.SmartFormula.Contains(string.Format("\"{0}\"", czgSwitchControl.Switch.Name)))
                            calculatedMeasuring.SmartFormula = calculatedMeasuring.SmartFormula.Replace(string.Format("\"{0}\"", czgSwitchControl.Switch.Name), string.Format("\"{0}\"", czgSwitchControl.SwitchName));
                    }
                }
                czgSwitchControl.Switch.Name = czgSwitchControl.SwitchName;
                // A switch with ResourceCalculatingShowing set is switched on if it is off.
                if (czgSwitchControl.Switch.ResourceCalculatingShowing && !czgSwitchControl.Switch.On)
                    czgSwitchControl.Switch.On = true;
                czgSwitchControl.SynchronizationBindingStartSignalsSwitch();
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Interface numbers are stored one-based as the interface's Index + 1. For example, if the
        /// secondary interface has Index 1, controls holding 2 are moved to the primary's Index +
        /// 1. PRP mode does the same from LAN B to LAN A. The network's index values are used as
        /// positions in the Ethernet interface list.
        /// </summary>
        public string UpdateSwitchControls()
        {
            CzgConfig2 config = Owner;
            List<CZGInterface> czgInterfaces = config.InterfaceList.GetEthernetInterfaces();
            CzgNetwork network = config.Network;
            string result = string.Empty;
            foreach (CzgSwitchControl switchControl in config.SwitchControls)
            {                
                if (network.EnableSwitchMode)
                {
                    if (switchControl.Originator.Interface == czgInterfaces[network.SecondaryInterfaceIndex].Index + 1)
                    {
                        switchControl.Originator.Interface = czgInterfaces[network.PrimaryInterfaceIndex].Index + 1;
                        string oldInterface = czgInterfaces[network.SecondaryInterfaceIndex].Name;
                        string newInterface = czgInterfaces[network.PrimaryInterfaceIndex].Name;
                        result = string.Format(Resources.InterfaceIsReplaced, oldInterface, newInterface);
                    }
                }
                if (network.EnablePRP)
                {
                    if (switchControl.Originator.Interface == czgInterfaces[network.LanBIndex].Index + 1)
                    {
                        switchControl.Originator.Interface = czgInterfaces[network.LanAIndex].Index + 1;
                        string oldInterface = czgInterfaces[network.LanBIndex].Name;
                        string newInterface = czgInterfaces[network.LanAIndex].Name;
                        result = string.Format(Resources.InterfaceIsReplaced, oldInterface, newInterface);
                    }
                }
            }
            // Only the message for the last replacement is returned. The result is an empty string
            // when no control was changed.
            return result;
        }

        /// <summary>
        /// Carries the affected control for ElementSubTypeChanged, while the other events use
        /// CzgElementEventArgs.
        /// </summary>
        public class SwitchControlEventArgs : EventArgs
        {
            public CzgSwitchControl SwitchControl
            {
                get;
                set;
            }

            public SwitchControlEventArgs(CzgSwitchControl switchControl)
            {
                SwitchControl = switchControl;
            }
        }

        /// <summary>
        /// field: NonSerialized keeps subscribers out of the serialized graph of this
        /// [Serializable] class.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<SwitchControlEventArgs> ElementSubTypeChanged;
        /// <summary>
        /// ElementSubTypeChanged is raised first, then SwitchControlSubTypeChanged, each with its
        /// own argument type.
        /// </summary>
        internal void OnSubTypeChanged(CzgSwitchControl switchControl)
        {
            var handler = ElementSubTypeChanged;
            if (handler != null) handler(this, new SwitchControlEventArgs(switchControl));
            var updhandler = SwitchControlSubTypeChanged;
            if (updhandler != null) updhandler(this, new CzgElementEventArgs<CzgSwitchControl>(switchControl));
        }

        /// <summary>
        /// Очищает состояние выключателей с вх. сигналами ДПС
        /// </summary>
        public void ClearSwitchDspState()
        {
            // Only controls whose state source type is InGoose_Dp are reset. The filter is
            // evaluated lazily as the loop runs.
            var switches = this.Where(s => s.StateSignalSourceType == SwitchSignalSourceType.InGoose_Dp);
            foreach (var sc in switches)
            {
                sc.ResetState();
            }
        }
    }
}
