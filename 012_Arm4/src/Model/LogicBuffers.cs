using System.Collections.Generic;

namespace Arm4.Model
{
    /// <summary>
    /// Класс логических буферов
    /// </summary>
    internal class LogicBuffers
    {
        /// <summary>
        /// Получить код (буфер Аст с расширениями) по буферу Аст зашитого в код
        /// </summary>
        public static Dictionary<string, MemoryMapBuffers> Codes = new Dictionary<string, MemoryMapBuffers>
        {
            { "None", MemoryMapBuffers.None},
            { "Input", MemoryMapBuffers.Input },
            { "RecChain", MemoryMapBuffers.DiscreteInputs },
            { "PIO", MemoryMapBuffers.InOutProtect },
            { "Output", MemoryMapBuffers.LogicOut },
            { "InputDT", MemoryMapBuffers.None },
            { "OutputDT", MemoryMapBuffers.None },
            { "Temp", MemoryMapBuffers.Temp },
            { "Matrix", MemoryMapBuffers.OutMatr },
            { "User", MemoryMapBuffers.User },
            { "Constant", MemoryMapBuffers.Constant },
            { "UstLogicBuffer", MemoryMapBuffers.None },
            { "MeasuringOrgansOutputs", MemoryMapBuffers.MeasuringOrgansOutputs },
            { "ServiceSignals", MemoryMapBuffers.LogicServiceSignals },
            { "ProtectCalculatedOutputs", MemoryMapBuffers.None },
            { "KeyboardEvents", MemoryMapBuffers.KeyboardEvents },
            { "NonvolatileElementsState", MemoryMapBuffers.LogicRam },
            { "MnemoSwitchesControl", MemoryMapBuffers.SwitchesBuffer },
            { "VirtualBufferReady", MemoryMapBuffers.VirtualBufferReady },
            { "SettingsFlexLogicBuffer", MemoryMapBuffers.None },
            { "TempFlexLogicBuffer", MemoryMapBuffers.TempFlexLogicBuffer },
            { "AccessMatrix", MemoryMapBuffers.PermissionsMatrix },
            { "CalculationResultBuffer", MemoryMapBuffers.CalculationResultBuffer },
            { "SmvInputProperties", MemoryMapBuffers.SvStates },
            { "DspStates", MemoryMapBuffers.DspStates },
            { "SsfStates", MemoryMapBuffers.SsfStates },
            { "BitSwitchResourceBuffer", MemoryMapBuffers.BitSwitchResourceBuffer },
            { "TempBitLogicBuffer", MemoryMapBuffers.TempBitLogicBuffer },
            { "TempBitFlexLogicBuffer", MemoryMapBuffers.TempBitFlexLogicBuffer },
            { "NonvolatileFlexElementsState", MemoryMapBuffers.LogicRamFlex },
            { "SettingGroupsBuffer", MemoryMapBuffers.SettingsGroups },

            { "ReceiverStateBuffer", MemoryMapBuffers.TranceiverBlock },
            { "RecieverStateBuffer", MemoryMapBuffers.TranceiverBlock },
            { "TransmitterStateBuffer", MemoryMapBuffers.TranceiverBlock },
            { "ReceiverSignalsBuffer", MemoryMapBuffers.TranceiverBlock },
            { "RecieverSignalsBuffer", MemoryMapBuffers.TranceiverBlock },
            { "TransmitterSignalsBuffer", MemoryMapBuffers.TranceiverBlock },
            { "TransmitterDigitalBuffer", MemoryMapBuffers.TranceiverBlock },
            { "ReceiverDigitalBuffer", MemoryMapBuffers.TranceiverBlock },
            { "RecieverDigitalBuffer", MemoryMapBuffers.TranceiverBlock },

            { "DPU_StateLogicBuffer", MemoryMapBuffers.DigitalTranceiverBlock },
            { "DPU_LogicBuffer", MemoryMapBuffers.DigitalTranceiverBlock },
            { "DPU_ReceiverSignalLogicBuffer", MemoryMapBuffers.DigitalTranceiverBlock },
            { "DPU_TransmitterSignalLogicBuffer", MemoryMapBuffers.DigitalTranceiverBlock },
            { "DPU_ReceiverDigSignalLogicBuffer", MemoryMapBuffers.DigitalTranceiverBlock },
            { "DPU_TransmitterDigSignalLogicBuffer", MemoryMapBuffers.DigitalTranceiverBlock },
            { "DPU_StateAkBuffer", MemoryMapBuffers.DigitalTranceiverBlock },
            { "DPU_RemoteControlBuffer", MemoryMapBuffers.DigitalRemoteControlBuffer },
            { "DPU_StateFlagBuffer", MemoryMapBuffers.DigitalStateFlagBuffer },
            { "DPU_StateFlagBufferTwo", MemoryMapBuffers.DigitalStateFlagBuffer },
            { "DPU_MeasureIndicationBuffer", MemoryMapBuffers.DigitalTranceiverBlock },

            { "FirstLineInterfaceStateBuffer", MemoryMapBuffers.LineInterfaceTestFirstStateReceiver },
            { "SecondLineInterfaceStateBuffer", MemoryMapBuffers.LineInterfaceTestSecondStateReceiver },
            { "FirstTransmitterLineInterfaceSignalsBuffer", MemoryMapBuffers.FirstLineInterfaceTransmitterCommands },
            { "SecondTransmitterLineInterfaceSignalsBuffer", MemoryMapBuffers.SecondLineInterfaceTransmitterCommands },
            { "FirstReceiverLineInterfaceSignalsBuffer", MemoryMapBuffers.FirstLineInterfaceReceiverCommands },
            { "SecondReceiverLineInterfaceSignalsBuffer", MemoryMapBuffers.SecondLineInterfaceReceiverCommands },

            { "ESwitchBuffer", MemoryMapBuffers.EckControl },
            { "LcdESwitchBuffer", MemoryMapBuffers.EckControl },
            { "SwitchingDevicesBuffer", MemoryMapBuffers.SwitchingDevicesBuffer },
            { "SlowLogicSignalsBuffer", MemoryMapBuffers.DspIdleTime },
            { "InputDetectorState", MemoryMapBuffers.InputValidityDetectorBuffer },
            { "BlockStateDiagBuffer", MemoryMapBuffers.BlockStateDiagBuffer },
            { "BlockExtStateBuffer", MemoryMapBuffers.BlockExtStateBuffer },

            { "SlowLogicBool", MemoryMapBuffers.BinarySlowLogicBuffer },
            { "SlowLogicDP", MemoryMapBuffers.DoublePointSlowLogicBuffer },
            { "SlowLogicAnalog", MemoryMapBuffers.AnalogSlowLogicBuffer },
            { "SignalsFromCP", MemoryMapBuffers.BoolCPSignalsBuffer }
        };
    }
}
