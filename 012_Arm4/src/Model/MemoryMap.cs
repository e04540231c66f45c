/*
 * Loads a device's memory-block table over Modbus and exposes its entries as named MemoryBlock
 * properties. Init reads a header, checks its key, reads the block table and rebuilds the list. A
 * placeholder sits at index 0, so device entries start at index 1. Init then lays out the
 * slow-logic sub-buffers from a size descriptor read from the device. InitSubbuffers must run
 * after Init: by configuration version it picks which blocks back the settable properties, either
 * carving them out of OpcData or reusing existing map entries. Indexer-backed properties re-read
 * the list on every access, so they follow the latest successful Init.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Arm4.Model
{
    internal partial class MemoryMap : IEnumerable<MemoryBlock>
    {
        /// <summary>
        /// Backing list filled by Init. It is cleared and rebuilt on each successful load, so
        /// MemoryBlock objects handed out earlier are not updated by a later Init.
        /// </summary>
        private readonly List<MemoryBlock> _memoryMap = new List<MemoryBlock>();

        public MemoryBlock InOutProtect => this[MemoryMapBuffers.InOutProtect];
        public MemoryBlock DspTime => this[MemoryMapBuffers.DspTime];
        public MemoryBlock WriteSettingsCmd => this[MemoryMapBuffers.WriteSettingsCmd];
        public MemoryBlock ProtectsOut => this[MemoryMapBuffers.ProtectsOut];
        public MemoryBlock LogicOut => this[MemoryMapBuffers.LogicOut];
        /// <summary>
        /// Properties with a private setter are assigned only in InitSubbuffers. They stay null
        /// until it has run, unlike the indexer-backed ones, which are available right after Init.
        /// </summary>
        public MemoryBlock LogicOutEmulWrite { get; private set; }
        public MemoryBlock LogicOutEmulFlag => this[MemoryMapBuffers.LogicOutEmulFlag];
        public MemoryBlock OscState => this[MemoryMapBuffers.OscState];
        public MemoryBlock OutMatr => this[MemoryMapBuffers.OutMatr];
        public MemoryBlock LogicCountersFlex => this[MemoryMapBuffers.LogicCountersFlex];
        public MemoryBlock LogicCountersHard => this[MemoryMapBuffers.LogicCountersHard];
        public MemoryBlock LogicEmulFlag => this[MemoryMapBuffers.LogicEmulFlag];
        public MemoryBlock DiscreteInputs => this[MemoryMapBuffers.DiscreteInputs];
        public MemoryBlock AdcMeasuring => this[MemoryMapBuffers.AdcMeasuring];
        public MemoryBlock OscStartAndState => this[MemoryMapBuffers.OscStartAndState];
        public MemoryBlock OpcData => this[MemoryMapBuffers.OpcData];
        public MemoryBlock Imos { get; private set; }
        public MemoryBlock Prc { get; private set; }
        public MemoryBlock OutMatrix { get; private set; }
        public MemoryBlock PSW { get; private set; }
        public MemoryBlock DspStateFlags { get; private set; }
        public MemoryBlock SyncTime => this[MemoryMapBuffers.SyncTime];
        public MemoryBlock HardwareDiagnosis => this[MemoryMapBuffers.HardwareDiagnosis];
        public MemoryBlock ResetErrors => this[MemoryMapBuffers.ResetErrors];
        public MemoryBlock DspIdleTime => this[MemoryMapBuffers.DspIdleTime];
        public MemoryBlock SwitchRegCount => this[MemoryMapBuffers.SwitchRegCount];
        public MemoryBlock SwitchRegEvents => this[MemoryMapBuffers.SwitchRegEvents];
        public MemoryBlock SwitchRegInfo => this[MemoryMapBuffers.SwitchRegInfo];
        public MemoryBlock SwitchRegPtr => this[MemoryMapBuffers.SwitchRegPtr];
        public MemoryBlock SystemInfo => this[MemoryMapBuffers.SystemInfo];
        public MemoryBlock SwitchReset => this[MemoryMapBuffers.SwitchReset];
        public MemoryBlock CalcMeasures { get; private set; }
        public MemoryBlock LogicServiceSignals => this[MemoryMapBuffers.LogicServiceSignals];
        public MemoryBlock ChangeSettingsGroupCmd => this[MemoryMapBuffers.ChangeSettingsGroupCmd];
        public MemoryBlock KeyboardEvents => this[MemoryMapBuffers.KeyboardEvents];
        public MemoryBlock ConfigDescription => this[MemoryMapBuffers.ConfigDescription];
        public MemoryBlock AnalogDescription => this[MemoryMapBuffers.AnalogDescription];
        public MemoryBlock AnalogInputs => this[MemoryMapBuffers.AnalogInputs];
        public MemoryBlock ProtectVectors => this[MemoryMapBuffers.ProtectVectors];
        public MemoryBlock ProtectDescription => this[MemoryMapBuffers.ProtectDescription];
        public MemoryBlock DiscreteInputsEmul => this[MemoryMapBuffers.DiscreteInputsEmul];
        public MemoryBlock LogicRam => this[MemoryMapBuffers.LogicRam];
        public MemoryBlock TestRelayParams => this[MemoryMapBuffers.TestRelayParams];
        public MemoryBlock PrepareAnalogInputs => this[MemoryMapBuffers.PrepareAnalogInputs];
        public MemoryBlock IGReset => this[MemoryMapBuffers.IGReset];
        public MemoryBlock DspExecutingTimes => this[MemoryMapBuffers.DspExecutingTimes];
        public MemoryBlock InterruptsTime => this[MemoryMapBuffers.InterruptsTime];
        public MemoryBlock SwitchesBuffer => this[MemoryMapBuffers.SwitchesBuffer];
        public MemoryBlock SwitchesEmulationBuffer => this[MemoryMapBuffers.SwitchesEmulationBuffer];
        public MemoryBlock HardwareConfig => this[MemoryMapBuffers.HardwareConfig];
        public MemoryBlock VirtualBufferReadyToWrite => this[MemoryMapBuffers.VirtualBufferReadyToWrite];
        public MemoryBlock ProtectsAlarms => this[MemoryMapBuffers.ProtectsAlarms];
        public MemoryBlock AclBuffer => this[MemoryMapBuffers.AclBuffer];
        public MemoryBlock AutoTestMode => this[MemoryMapBuffers.AutoTestMode];
        public MemoryBlock BlockTest => this[MemoryMapBuffers.BlockTest];
        public MemoryBlock ArmIdentificator => this[MemoryMapBuffers.ArmIdentificator];
        public MemoryBlock PermissionsMatrix => this[MemoryMapBuffers.PermissionsMatrix];
        public MemoryBlock GooseTest => this[MemoryMapBuffers.GooseTest];
        public MemoryBlock TerminalDocuments => this[MemoryMapBuffers.TerminalDocuments];
        public MemoryBlock SvStates => this[MemoryMapBuffers.SvStates];
        public MemoryBlock SvStatesEmulation => this[MemoryMapBuffers.SvStatesEmulation];
        public MemoryBlock DspStatesEmulation => this[MemoryMapBuffers.DspStatesEmulation];
        public MemoryBlock SSFStatesEmulation => this[MemoryMapBuffers.SSFStatesEmulation];
        public MemoryBlock Iec103Master => this[MemoryMapBuffers.Iec103Master];
        public MemoryBlock SoftwareUpdate => this[MemoryMapBuffers.SoftwareUpdate];
        public MemoryBlock LogicRamFlex => this[MemoryMapBuffers.LogicRamFlex];
        public MemoryBlock AutoTestModeParams => this[MemoryMapBuffers.AutoTestModeParams];
        public MemoryBlock ADCService => this[MemoryMapBuffers.ADCService];
        public MemoryBlock SettingsGroups => this[MemoryMapBuffers.SettingsGroups];
        public MemoryBlock TranceiverBlock => this[MemoryMapBuffers.TranceiverBlock];
        public MemoryBlock DiagnosticRSTarget => this[MemoryMapBuffers.DiagnosticRSTarget];
        public MemoryBlock TranceiverTest => this[MemoryMapBuffers.TranceiverTest];
        public MemoryBlock UpaskState => this[MemoryMapBuffers.UpaskState];
        public MemoryBlock ADCMasks => this[MemoryMapBuffers.ADCMasks];
        public MemoryBlock ADCZeroOffsets => this[MemoryMapBuffers.ADCZeroOffsets];
        public MemoryBlock EckControl => this[MemoryMapBuffers.EckControl];
        public MemoryBlock DspStates { get; private set; }
        public MemoryBlock SvTest => this[MemoryMapBuffers.SvTest];
        public MemoryBlock CalibrationLineFilterBuffer => this[MemoryMapBuffers.CalibrationLineFilterBuffer];
        public MemoryBlock StartRecordingPcap => this[MemoryMapBuffers.StartRecordingPcap];
        public MemoryBlock ServiceSignalChange { get; private set; }
        public MemoryBlock SimulationMode => this[MemoryMapBuffers.SimulationMode];
        public MemoryBlock GooseSignalValues => this[MemoryMapBuffers.GooseSignalValues];
        public MemoryBlock DigitalTranceiverBlock => this[MemoryMapBuffers.DigitalTranceiverBlock];
        public MemoryBlock DigitalReceiverTest => this[MemoryMapBuffers.DigitalReceiverTest];
        public MemoryBlock DigitalTransmitterTest => this[MemoryMapBuffers.DigitalTransmitterTest];
        public MemoryBlock DigitalUpaskState => this[MemoryMapBuffers.DigitalUpaskState];
        public MemoryBlock LineInterfaceTerminalModeState => this[MemoryMapBuffers.LineInterfaceTerminalModeState];
        public MemoryBlock LineInterfaceLoopTestState => this[MemoryMapBuffers.LineInterfaceLoopTestState];
        public MemoryBlock LineInterfaceTestFirstStateReceiver => this[MemoryMapBuffers.LineInterfaceTestFirstStateReceiver];
        public MemoryBlock LineInterfaceTestSecondStateReceiver => this[MemoryMapBuffers.LineInterfaceTestSecondStateReceiver];
        public MemoryBlock LineInterfaceStateMessage => this[MemoryMapBuffers.LineInterfaceStateMessage];
        public MemoryBlock LineInterfaceTestTransmitterCommands => this[MemoryMapBuffers.LineInterfaceTestTransmitterCommands];
        public MemoryBlock LineInterfaceTestReceiverCommands => this[MemoryMapBuffers.LineInterfaceTestReceiverCommands];
        public MemoryBlock InputValidityDetectorBuffer => this[MemoryMapBuffers.InputValidityDetectorBuffer];
        public MemoryBlock DigitalRemoteControlBuffer => this[MemoryMapBuffers.DigitalRemoteControlBuffer];
        public MemoryBlock DigitalStateFlagBuffer => this[MemoryMapBuffers.DigitalStateFlagBuffer];
        public MemoryBlock DigitalControlModeState => this[MemoryMapBuffers.DigitalControlModeState];
        /// <summary>
        /// These base buffers are private because only their addresses are used, as bases for the
        /// sub-buffers built in InitSlowLogicBuffers.
        /// </summary>
        private MemoryBlock BinarySlowLogicBuffer => this[MemoryMapBuffers.BinarySlowLogicBuffer];
        private MemoryBlock DoublePointSlowLogicBuffer => this[MemoryMapBuffers.DoublePointSlowLogicBuffer];
        private MemoryBlock AnalogSlowLogicBuffer => this[MemoryMapBuffers.AnalogSlowLogicBuffer];
        private MemoryBlock BoolCPSignalsBuffer => this[MemoryMapBuffers.BoolCPSignalsBuffer];
        public MemoryBlock SlowLogicBufferSizes => this[MemoryMapBuffers.SlowLogicBufferSizes];

        /// <summary>
        /// Six slots per signal type. InitSlowLogicBuffers fills only the slots named by the
        /// device's descriptor; other slots keep their earlier value, which is null on first use.
        /// </summary>
        public MemoryBlock[]  BinarySlowLogicSubBuffers = new MemoryBlock[6];
        public MemoryBlock[]  DoublePointSlowLogicSubBuffers = new MemoryBlock[6];
        public MemoryBlock[]  AnalogSlowLogicSubBuffers = new MemoryBlock[6];

        /// <summary>
        /// Indexed by the descriptor's type byte: 0 binary, 1 double-point, 2 analog. Its rows are
        /// the same arrays as the three fields above, so a write through either name is seen
        /// through both.
        /// </summary>
        public MemoryBlock[][] SlowLogicSubBuffers = new MemoryBlock[3][];

        public MemoryBlock TwflBuffer { get; private set; }

        public MemoryBlock OpControlWriteConfirmBuffer => this[MemoryMapBuffers.OpControlWriteConfirmBuffer];

        /// <summary>
        /// The enum value is used directly as a list position, which relies on Init's placeholder
        /// at index 0.
        /// </summary>
        public MemoryBlock this[MemoryMapBuffers buffType] => this[(int) buffType];

        /// <summary>
        /// An index at or past the end gives null instead of throwing, so a property for a buffer
        /// the device doesn't report is null. Only the upper bound is checked here.
        /// </summary>
        public MemoryBlock this[int index] => index < _memoryMap.Count ? _memoryMap[index] : null;

        /// <summary>
        /// Returns false and leaves the previous list intact when a read fails, the key isn't 256,
        /// or the table is too short. The list is cleared only after all these checks pass.
        /// </summary>
        public bool Init(Cfg.Modbus.ModbusClient client, Melrevio.Common.ModbusProtectLevel protectLevel = Melrevio.Common.ModbusProtectLevel.None)
        {
            // читаем шапку
            var data = client.ReadMemory(0, 4);
            if (data == null) return false;
            // Header layout: 32-bit key at byte 0, block count at byte 4, and entry size at byte
            // 6. Entry size is counted in the units the table read uses, which is why byte offsets
            // below are doubled.
            var key = Cfg.Modbus.BitConv.GetUInt32(data, 0);
            var blockCount = Cfg.Modbus.BitConv.GetUInt16(data, 4);
            var blockSize = Cfg.Modbus.BitConv.GetUInt16(data, 6);
            if (key != 256u)
                return false;
            // читаем карту
            var buffer = client.ReadMemory(16, (ushort) (blockCount * blockSize));
            // The table is read from address 16, and its requested length is count × entry size.
            if (buffer == null) return false;
            // Each entry is read as two Int32 values from its start, so the last entry needs 8
            // bytes from its byte offset. For example, with 3 entries of size 4 the buffer must
            // hold (2 × 4 << 1) + 8 = 24 bytes. With zero entries the check is skipped and only
            // the placeholder is kept.
            if (blockCount > 0 && buffer.Length < ((blockCount - 1) * blockSize << 1) + 8) return false;
            _memoryMap.Clear();
            // The placeholder puts device entry i at index i + 1, so MemoryMapBuffers values match
            // list positions.
            _memoryMap.Add(new MemoryBlock(0, 0, 1));
            for (var i = 0; i < blockCount; i++)
            {
                // '*' binds tighter than '<<', so this is (i × blockSize) × 2. Entry 2 with size-4
                // entries starts at byte 16.
                var offset = i * blockSize << 1;
                _memoryMap.Add(new MemoryBlock(Cfg.Modbus.BitConv.GetMBInt32(buffer, offset),
                    Cfg.Modbus.BitConv.GetMBInt32(buffer, offset + 4), 1));
            }

            // This result isn't checked: Init reports true once the block list is loaded, even if
            // the sub-buffers could not be laid out.
            InitSlowLogicBuffers(client, protectLevel);
            return true;
        }

        /// <summary>
        /// Инициализация субборферов буферов медленной логики + буфера с размерами субсферов
        /// </summary>
        /// <param name="client">модбас клиент</param>
        /// <param name="protectLevel">уровень защиты (нужен для коипирования субфреров из-за разницы в адрессации между базовым режимом и иерархическим и наоборот)</param>
        /// <returns>успех выполнения операции</returns>
        private bool InitSlowLogicBuffers(Cfg.Modbus.ModbusClient client, Melrevio.Common.ModbusProtectLevel protectLevel)
        {
            // With protection above None, a client without ProtectMaster gets no sub-buffers.
            if (protectLevel > Melrevio.Common.ModbusProtectLevel.None && client.ProtectMaster == null)
                return false;
            //получение адресов буферов до добавления микрооффста
            if (BinarySlowLogicBuffer == null || DoublePointSlowLogicBuffer == null || AnalogSlowLogicBuffer == null)
                return false;
            var binBufAddress = BinarySlowLogicBuffer.Address;
            var dblBufAddress = DoublePointSlowLogicBuffer.Address;
            var anlBufAddress = AnalogSlowLogicBuffer.Address;

            // A position in this array matches the type byte in the size descriptor, the same as
            // in SlowLogicSubBuffers.
            var sigValBufAddresses = new[] { binBufAddress, dblBufAddress, anlBufAddress };
            // прогоняем сами буферы
            SlowLogicSubBuffers[0] =
                BinarySlowLogicSubBuffers;
            SlowLogicSubBuffers[1] =
                DoublePointSlowLogicSubBuffers;
            SlowLogicSubBuffers[2] =
                AnalogSlowLogicSubBuffers;
            //читаем буфер размеров субборферов
            var bufferSizes = SlowLogicBufferSizes != null
                ? client.ReadMemoryLongAddr((uint) SlowLogicBufferSizes.Address, SlowLogicBufferSizes.Size, 1)
                : null;
            if (bufferSizes == null) return false;
            // Swaps each byte pair before parsing, because BitConverter below reads multi-byte
            // values in host byte order.
            SwapBytes(bufferSizes);
            //разбираем буфер
            var i = 0;
            // Size is in 16-bit words, hence × 2 for bytes. Each record is: type byte, count byte,
            // UInt32 element size, then count entries of UInt16 index plus UInt32 size. A record
            // is at least 6 bytes, so every pass moves i forward.
            while (i < SlowLogicBufferSizes.Size * 2)
            {
                // Each length check comes before its read, so a truncated descriptor makes the
                // method return false instead of reading past the array. Sub-buffers assigned
                // before that point are kept.
                if (i + 2 + sizeof(UInt32) > bufferSizes.Length) return false;
                var typeIndex = bufferSizes[i++];
                var count = bufferSizes[i++];
                var elementSize = (int) BitConverter.ToUInt32(bufferSizes, i);
                i += sizeof(UInt32);
                // The type byte must address both the sub-buffer table and the base-address array.
                if (typeIndex >= SlowLogicSubBuffers.Length || typeIndex >= sigValBufAddresses.Length) return false;
                //читаем несколько субборферов
                for (var j = 0; j < count; j++)
                {
                    if (i + sizeof(UInt16) + sizeof(UInt32) > bufferSizes.Length) return false;
                    var index = BitConverter.ToUInt16(bufferSizes, i);
                    i += sizeof(UInt16);
                    var size = (int) BitConverter.ToUInt32(bufferSizes, i);
                    i += sizeof(UInt32);
                    // The index must fit the six-slot array for its type.
                    if (index >= SlowLogicSubBuffers[typeIndex].Length) return false;
                    // Sub-buffer address = base for its type + index × element size. For type 1,
                    // element size 10 and index 3, that is dblBufAddress + 30. The size comes from
                    // the entry itself.
                    SlowLogicSubBuffers[typeIndex][index] =
                        new MemoryBlock(sigValBufAddresses[typeIndex] + index * elementSize, size, 1);
                }
            }

            return true;
        }

        /// <summary>
        /// Swaps adjacent bytes in place. An odd trailing byte is left as it is, and an empty array
        /// is left unchanged.
        /// </summary>
        public static void SwapBytes(byte[] result)
        {
            for (var i = 0; i + 1 < result.Length; i += 2)
            {
                var tmp = result[i];
                result[i] = result[i + 1];
                result[i + 1] = tmp;
            }
        }

        /// <summary>
        /// Sizes of consecutive regions inside OpcData, in order. InitSubbuffers sums the leading
        /// entries to get each region's offset.
        /// </summary>
        public int[] opcSizes = { 4, 16, 6, 16, 24, 4, 6 };

        /// <summary>
        /// Must follow Init, since it reads OpcData.Address and fixed list indexes. The version
        /// checks run in order, so the last matching rule sets opcSizes.
        /// </summary>
        public void InitSubbuffers(Melrevio.CZGLib.CZG2.CzgConfig2 config)
        {
            // Вычисляем относительные смещения под буфера для ипользования в случае модификации ОПЦ на ARM а во всех остальных случаях берём адреса старых буферов
            opcSizes = new[] { 4, 16, 6, 16, 24, 4, 6 };

            if (config.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.1.0.0")
                opcSizes = new[] { 4, 32, 12, 30, 42, 8, 12 };
            // The configuration list is used only when it is non-empty; otherwise the sizes chosen
            // above remain.
            if (config.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.4.0.0" &&
                config.LZGConfig.OpcBufferSizeList.Any())
                opcSizes = config.LZGConfig.OpcBufferSizeList.Select(s => s.Size).ToArray();
            var seporate = config.CzgVersion < (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.8";
            // Each region starts after the sum of the sizes before it. With the default sizes:
            // Imos is OpcData.Address + 4 with size 16; Prc starts at + 26 (4 + 16 + 6) with size
            // 16; OutMatrix at + 42 with size 24; PSW at + 66 with size 4.
            Imos = seporate ? new MemoryBlock(OpcData.Address + opcSizes[0], opcSizes[1], 1) : LogicOut;
            Prc = seporate
                ? new MemoryBlock(OpcData.Address + opcSizes[0] + opcSizes[1] + opcSizes[2], opcSizes[3], 1)
                : DiscreteInputs;
            OutMatrix = seporate
                ? new MemoryBlock(OpcData.Address + opcSizes[0] + opcSizes[1] + opcSizes[2] + opcSizes[3], opcSizes[4], 1)
                : OutMatr;
            PSW = seporate
                ? new MemoryBlock(OpcData.Address + opcSizes[0] + opcSizes[1] + opcSizes[2] + opcSizes[3] + opcSizes[4],
                    opcSizes[5], 1)
                : this[151];
            // Only a configuration-supplied list can have eight entries. Otherwise DspStateFlags
            // keeps its previous value (null on the first call), and DspStates inherits that value
            // in the carved case.
            if (opcSizes.Length >= 8)
                DspStateFlags = new MemoryBlock(OpcData.Address + opcSizes[0] + opcSizes[1] + opcSizes[2] + opcSizes[3] + opcSizes[4] + opcSizes[5] +
                                                opcSizes[6], opcSizes[7], 1);
            // Fixed list indexes chosen by version. Any of them is null when the device table is
            // shorter than the index.
            CalcMeasures = config.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion) "4.5.0.5" ? this[140] : this[65];

            LogicOutEmulWrite = config.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion) "4.1.1.0" ? this[77] : this[6];
            DspStates = seporate ? DspStateFlags : this[152];
            ServiceSignalChange = config.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion) "4.5.1.1" && config.CzgVersion < (Melrevio.CZGLib.CZG.Version.CZGVersion) "5.0.0.0" ? this[168] : this[171];
            TwflBuffer = config.CzgVersion <= (Melrevio.CZGLib.CZG.Version.CZGVersion) "5.0.0.0" ? this[180] : this[173];
        }

        /// <summary>
        /// Enumeration includes the placeholder at index 0.
        /// </summary>
        public IEnumerator<MemoryBlock> GetEnumerator() => _memoryMap.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
