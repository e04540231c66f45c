/*
 * Holds the configuration of one line interface, picked by the zero-based LineInterface index, as
 * eleven typed parameters that the load and save algorithms read and write. Setting the type or
 * the enable flag raises an event that the instance handles itself. That handler resets this
 * interface's speed or adjusts the owner's UpaskInterfaceSettings entry at the same index: SFP
 * defaults and the time slot count or settings. Both handlers do nothing unless a line interface
 * block exists and the owner's ConfigState is Work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    [Serializable]
    public class LineInterfaceParams : CzgComponent2
    {
        public LineInterfaceSignalList Signals;

        public IEnumerable<DigitalProcessUnitServiceSignal> ReceiverSignals;
        public IEnumerable<DigitalProcessUnitServiceSignal> TransmitterSignals;
        public List<ServiceTranceiverSignal> LineInterfaceSignals;

        /// <summary>
        /// Zero-based index into Owner.UpaskInterfaceSettings.LineInterfaces; adding 1 gives the
        /// element number used in files, and 1 - LineInterface names the other interface.
        /// </summary>
        public int LineInterface; //Код DILineInterface (интерфейс линии связи)

        /// <summary>
        /// Every interface shares this section name, and the element number derived from
        /// LineInterface tells them apart.
        /// </summary>
        public override string ComponentName => "DigitalInterfaceUnit_Config";

        public event EventHandler TypeLineInterfaceChanged;
        public event EventHandler EnableLineInterfaceChanged;

        public LineInterfaceParams(CzgConfig2 owner, int lineInterfaceIndex) : base(owner)
        {
            // Defaults are set through CreateCzgParameter rather than the properties, so
            // construction raises no change events, and they match the fallbacks the loader uses.
            EnableLineInterface_Param = CreateCzgParameter(false);
            TypeLineInterface_Param = CreateCzgParameter(LineInterfaceData.TypeLineInterface.OB_SFP_100);
            SyncLineInterface_Param = CreateCzgParameter(0);
            EnableLoopbackTest_Param = CreateCzgParameter(false);
            TimeThresHold_Param = CreateCzgParameter(10);
            Speed_Param = CreateCzgParameter(0);
            DataBytes_Param = CreateCzgParameter(8);
            ControlParity_Param = CreateCzgParameter(0);
            TypeInterface_Param = CreateCzgParameter(0);
            TransferDurationAllCommand_Param = CreateCzgParameter(3);
            ByteShift_Param = CreateCzgParameter(false);

            LineInterface = lineInterfaceIndex;

            RegisterChildEntities(
                Signals = new LineInterfaceSignalList(owner, this)
            );

            // The instance listens to its own events, so any assignment of TypeLineInterface or
            // EnableLineInterface, including by the loader, runs these handlers.
            TypeLineInterfaceChanged += OnTypeLineInterfaceChanged;
            EnableLineInterfaceChanged += OnEnableLineInterfaceChanged;
        }

        /// <summary>
        /// False only for C37_ST, and the type-change handler resets SFP settings to defaults when
        /// this is false.
        /// </summary>
        public bool IsSFPModuleSupported => TypeLineInterface != LineInterfaceData.TypeLineInterface.C37_ST;
        /// <summary>
        /// True for both C37 types, which get 12 time slots; every other type gets 31.
        /// </summary>
        public bool IsTimeSlotUpdateSupported => TypeLineInterface.In(LineInterfaceData.TypeLineInterface.C37_ST, LineInterfaceData.TypeLineInterface.C37_SFP);

        #region Значения параметров

        public ICzgParameter<bool> EnableLineInterface_Param { get; private set; }
        public bool EnableLineInterface
        {
            get { return GetCzgParameterValue(EnableLineInterface_Param); }
            // The event is raised after each assignment, whether or not the value differs.
            set { SetCzgParameterValue(EnableLineInterface_Param, value); EnableLineInterfaceChanged?.Invoke(this, null); }
        }
        public ICzgParameter<LineInterfaceData.TypeLineInterface> TypeLineInterface_Param { get; private set; }
        public LineInterfaceData.TypeLineInterface TypeLineInterface
        {
            get { return GetCzgParameterValue(TypeLineInterface_Param); }
            set { SetCzgParameterValue(TypeLineInterface_Param, value); TypeLineInterfaceChanged?.Invoke(this, null); }
        }
        public ICzgParameter<int> SyncLineInterface_Param { get; private set; }
        public int SyncLineInterface
        {
            get { return GetCzgParameterValue(SyncLineInterface_Param); }
            set { SetCzgParameterValue(SyncLineInterface_Param, value); }
        }
        public ICzgParameter<bool> EnableLoopbackTest_Param { get; private set; }
        public bool EnableLoopbackTest
        {
            get { return GetCzgParameterValue(EnableLoopbackTest_Param); }
            set { SetCzgParameterValue(EnableLoopbackTest_Param, value); }
        }
        public ICzgParameter<int> TimeThresHold_Param { get; private set; }
        public int TimeThresHold
        {
            get { return GetCzgParameterValue(TimeThresHold_Param); }
            set { SetCzgParameterValue(TimeThresHold_Param, value); }
        }
        public ICzgParameter<int> Speed_Param { get; private set; }
        public int Speed
        {
            get { return GetCzgParameterValue(Speed_Param); }
            set { SetCzgParameterValue(Speed_Param, value); }
        }
        public ICzgParameter<int> DataBytes_Param { get; private set; }
        public int DataBytes
        {
            get { return GetCzgParameterValue(DataBytes_Param); }
            set { SetCzgParameterValue(DataBytes_Param, value); }
        }
        public ICzgParameter<int> ControlParity_Param { get; private set; }
        public int ControlParity
        {
            get { return GetCzgParameterValue(ControlParity_Param); }
            set { SetCzgParameterValue(ControlParity_Param, value); }
        }
        public ICzgParameter<int> TypeInterface_Param { get; private set; }
        public int TypeInterface
        {
            get { return GetCzgParameterValue(TypeInterface_Param); }
            set { SetCzgParameterValue(TypeInterface_Param, value); }
        }
        public ICzgParameter<int> TransferDurationAllCommand_Param { get; private set; }
        public int TransferDurationAllCommand
        {
            get { return GetCzgParameterValue(TransferDurationAllCommand_Param); }
            set { SetCzgParameterValue(TransferDurationAllCommand_Param, value); }
        }
        public ICzgParameter<bool> ByteShift_Param { get; private set; }
        public bool ByteShift
        {
            get { return GetCzgParameterValue(ByteShift_Param); }
            set { SetCzgParameterValue(ByteShift_Param, value); }
        }
        #endregion

        public void OnTypeLineInterfaceChanged(object sender, EventArgs e)
        {
            // Owner?. lets a missing owner end the check before ConfigState is read, and outside
            // Work nothing is adjusted.
            if (Owner?.BlockList.LineInterfaceBlock == null || (Owner.ConfigState != CzgConfigState.Work))
            {
                return;
            }

            if (!IsSFPModuleSupported)
            {
                Owner.UpaskInterfaceSettings.LineInterfaces[LineInterface].SfpModuleParams.SetDefaultSettings();
            }

            // For example, switching from E1_SFP_2 with 31 slots to C37_SFP needs 12, so 19 slots
            // are removed from the end; switching back adds 19 new ones.
            int validTimeSlots = IsTimeSlotUpdateSupported ? 12 : 31;
            var linetime = Owner.UpaskInterfaceSettings.LineInterfaces[LineInterface].TimeSlotParams;
            // An already matching count returns before the reset below, so the existing slot
            // settings stay.
            if (linetime.Count == validTimeSlots)
            {
                return;
            }
            if (linetime.Count > validTimeSlots)
            {
                // The number to remove is computed once when the range is built, so shrinking the
                // list during the loop does not change it.
                Enumerable.Range(0, linetime.Count - validTimeSlots).ToList().ForEach(x =>
                    Owner.UpaskInterfaceSettings.LineInterfaces[LineInterface].TimeSlotParams.RemoveLast());
            }
            else
            {
                Owner.UpaskInterfaceSettings.LineInterfaces[LineInterface].TimeSlotParams.AddRange(
                    Enumerable.Range(0, (validTimeSlots - linetime.Count)).Select(x => new LineInterfaceTimeSlot()).ToList());
            }
            // After resizing, every slot is reset to defaults, including the ones that were kept.
            Owner.UpaskInterfaceSettings.LineInterfaces[LineInterface].TimeSlotParams.SetDefaultSettings();
        }

        public void OnEnableLineInterfaceChanged(object sender, EventArgs e)
        {
            if (Owner?.BlockList.LineInterfaceBlock == null || (Owner.ConfigState != CzgConfigState.Work))
            {
                return;
            }

            // Only disabling acts here; enabling leaves the settings as they are.
            if (!EnableLineInterface)
            {
                // Speed code 0 is the non-rate entry of SpeedValues.
                Speed = 0;
                Owner.UpaskInterfaceSettings.LineInterfaces[LineInterface].TimeSlotParams.SetDefaultSettings();
                int partSignalCount = Owner.BlockList.LineInterfaceBlock.PartSignalCount;
                // If any of this interface's first PartSignalCount command-reserve entries is 2,
                // the other interface's time slots are reset as well, with 1 - LineInterface
                // mapping 0 to 1 and 1 to 0.
                if (Enumerable.Range(0, partSignalCount).Any(x => Owner.UpaskInterfaceSettings.LineInterfaces[LineInterface].CommandSetParams.CmdReserv_Param[x].Value == 2))
                    Owner.UpaskInterfaceSettings.LineInterfaces[1 - LineInterface].TimeSlotParams.SetDefaultSettings();
            }
        }
    }
}
