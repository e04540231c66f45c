using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.Inf;
using Melrevio.CZGLib.CZG2.Comtrade;
using Melrevio.Comtrade.Properties;

namespace Melrevio.Comtrade.DataModels.Inf
{
    internal static class InfConstants
    {
        /// <summary>
        /// Имя заголового элемента для <see cref="DataModels.Inf.PublicRecordInformation"/>
        /// </summary>
        internal static string PublicRecordInformationHeader { get; } = "[Public Record_Information]";
        /// <summary>
        /// Имя заголового элемента для <see cref="DataModels.Inf.PublicEventInformation"/>
        /// </summary>
        internal static string PublicEventInformationHeader { get; } = "[Public Event_Information_#{0}]";
        /// <summary>
        /// Имя заголового элемента для <see cref="DataModels.Inf.PublicFileDescription"/>
        /// </summary>
        internal static string PublicFileDescriptionHeader { get; } = "[Public File_Description]";
        /// <summary>
        /// Имя заголового элемента для <see cref="DataModels.Inf.PublicAnalogChannel"/>
        /// </summary>
        internal static string PublicAnalogChannelHeader { get; } = "[Public Analog_Channel_#{0}]";
        /// <summary>
        /// Имя заголового элемента для <see cref="DataModels.Inf.PublicStatusChannel"/>
        /// </summary>
        internal static string PublicStatusChannelHeader { get; } = "[Public Status_Channel_#{0}]";
        /// <summary>
        /// Имя заголового элемента для <see cref="DataModels.Inf.RussianComtradeEditionDescription"/>
        /// </summary>
        internal static string RussianComtradeEditionDescriptionHeader { get; } = "[Russian_Comtrade_Edition Description]";
        /// <summary>
        /// Имя заголового элемента для <see cref="DataModels.Inf.RussianComtradeEditionPowerObject"/>
        /// </summary>
        internal static string RussianComtradeEditionPowerObjectHeader { get; } = "[Russian_Comtrade_Edition Power_Object_#{0}]";
        /// <summary>
        /// Имя заголового элемента для <see cref="DataModels.Inf.RussianComtradeEditionRecordingDevice"/>
        /// </summary>
        internal static string RussianComtradeEditionRecordingDeviceHeader { get; } = "[Russian_Comtrade_Edition Recording_Device_#{0}_#{1}]";
        /// <summary>
        /// Имя заголового элемента для <see cref="DataModels.Inf.RussianComtradeEditionAnalogChannelEquipment"/>
        /// </summary>
        internal static string RussianComtradeEditionAnalogChannelEquipmentHeader { get; } = "[Russian_Comtrade_Edition Analog_Channel_Equipment_#{0}_#{1}_#{2}]";
        /// <summary>
        /// Имя заголового элемента для <see cref="DataModels.Inf.RussianComtradeEditionStatusChannel"/>
        /// </summary>
        internal static string RussianComtradeEditionStatusChannelHeader { get; } = "[Russian_Comtrade_Edition Status_Channel_#{0}_#{1}_#{2}]";
        /// <summary>
        /// Название программного комплекса
        /// </summary>
        internal static string DalbezaName { get; } = "BRADENEX-SP";
        /// <summary>
        /// Название предприятия
        /// </summary>
        internal static string SybenorCompanyName { get; } = "\"НПП BELNOVO\"";
        /// <summary>
        /// Область имен
        /// </summary>
        internal static Dictionary<EquipmentType, string> EquipmentTypeNames { get; } =
            new Dictionary<EquipmentType, string>()
            {
                { EquipmentType.None, string.Empty },
                { EquipmentType.PowerLineAndSwitches, "Line" },
                { EquipmentType.ShuntReactor, "Shunt_Reactor" },
                { EquipmentType.Transformer, "Power_Transformer" },
                { EquipmentType.Generator, "Generator" },
                { EquipmentType.Switch, "Breaker" },
                { EquipmentType.BusSection, "Busbar_Section" },
                { EquipmentType.Battery, "Capacitor_Bank" },
            };
        /// <summary>
        /// Защиты
        /// </summary>
        internal static string RelayProtectionName { get; } = "Relay_Protection";
        /// <summary>
        /// Автоматика противоаварийного управления
        /// </summary>
        internal static string EmergencyControlAutomationName { get; } = "Emergency_Control_Automation";
        /// <summary>
        /// Автоматика управления
        /// </summary>
        internal static string ControlAutomationName { get; } = "Control_Automation";
        /// <summary>
        /// Устройство управления РЗиА
        /// </summary>
        internal static string OperationControlAutomationName { get; } = "Operation_Control_Automation";
        /// <summary>
        /// Система оперативного тока
        /// </summary>
        internal static string OperatingCurrentSystemName { get; } = "Operating_Current_System";
        /// <summary>
        /// Цифровой регистратор аварийных событий
        /// </summary>
        internal static string DigitalFaultRecorderName { get; } = "Digital_Fault_Recorder";
        /// <summary>
        /// Регистратор аварийных событий
        /// </summary>
        internal static string FaultRecorderName { get; } = "Fault_Recorder";
        /// <summary>
        /// Области имен
        /// </summary>
        internal static Dictionary<SignalType, string> SignalTypeNames { get; } =
            new Dictionary<SignalType, string>()
            {
                {SignalType.Tripping, "Tripping" },
                { SignalType.Starting, "Starting" },
                { SignalType.OutputRelay, "Output_Relay" },
                { SignalType.SwitchingStatus, "Switching_Status" },
                { SignalType.DeviceFailure, "Device_Failure" },
                { SignalType.FailureExternal, "Failure_External" },
                { SignalType.Test, "Test" },
                { SignalType.ManualStart, "Manual Start" },
                { SignalType.StatusBreaker, "Status_Breaker" },
                { SignalType.AvailabilityBreaker, "Availability_Breaker" },
                { SignalType.NonAvailability, "Non-availability" },
                { SignalType.SafetyAlarm, "Safety_Alarm" },
                { SignalType.FaultSignaling, "Fault_Signaling" },
                { SignalType.TrippingStarting, "Starting" },
                { SignalType.ProtectionOutage, "Protection_Outage" }
            };
    }
}
