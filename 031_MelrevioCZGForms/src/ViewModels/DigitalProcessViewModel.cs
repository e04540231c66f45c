/*
 * Backs the digital-processing settings form, where every edit goes through a "Change" method that
 * works in one way. The method compares the incoming value with the one already in the model, and
 * returns early if they match. Otherwise it asks one of two registered command suites for a
 * command and passes that command to ExecuteCommand, together with a localized description. Update
 * rebuilds the receiver and transmitter signal item lists from CzgConfig, and the signal-rename
 * methods check new names against these lists. Some transmitter signal changes then call back into
 * the form so that it can refresh its command settings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Comtrade;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGForms.Properties;
using Melrevio.Common;

namespace Melrevio.CZGForms.ViewModels
{
    /// <summary>
    /// Предоставляет методы для взаимодействия с моделью.
    /// Модель доступна через свойство CzgConfig.
    /// Изменение модели возможно только через одну из команд, которые выполняются методом ExecuteCommand.
    /// </summary>
    public class DigitalProcessViewModel : ViewModelBase
    {
        /// <summary>
        /// Set to false by the constructor. This class never reads or writes it again, so its value
        /// is whatever callers assign.
        /// </summary>
        public bool IsUpdating { get; set; }

        /// <summary>
        /// Command suite for the block-level parameters: line, transfer, device, diagnostics, HF
        /// protect, regulation settings, compatible-unit options, and several receiver and
        /// transmitter timing fields. Its commands are described with the caller's headerName.
        /// </summary>
        private readonly DigitalProcessSettingsCommand _digitalSettingsCommand;
        /// <summary>
        /// Rebuilt by Update from the model's receiver signals. ChangeReceiverSignalName checks new
        /// names against it, so the check only sees names as they stood at the last Update.
        /// </summary>
        public List<DigitalReceiverSignalItem> ReceiverSignals { get; }
        /// <summary>
        /// Rebuilt by Update from the model's transmitter signals. ChangeTransmitterSignalCmdName
        /// uses it for the same duplicate-name check.
        /// </summary>
        public List<DigitalTransmitterSignalItem> TransmitterSignals { get; }
        /// <summary>
        /// Command suite for receiver and transmitter settings and for per-signal fields. The
        /// descriptions it gets always insert the DigitalTransceiver resource, not a
        /// caller-supplied header.
        /// </summary>
        private readonly UpaskSettingsCommand _settingsCommand;
        /// <summary>
        /// The owning form. It is called back through UpdateTransmitterCommandSettings after some
        /// transmitter signal edits.
        /// </summary>
        private readonly DigitalProcessSettingsForm _view;
 
        /// <summary>
        /// Registers both command suites with the base class, so the Change methods below can hand
        /// their commands to ExecuteCommand. Both signal lists start empty and stay empty until
        /// Update runs.
        /// </summary>
        public DigitalProcessViewModel(DigitalProcessSettingsForm form)
        {
            IsUpdating = false;

            _digitalSettingsCommand = new DigitalProcessSettingsCommand();
            base.RegisterCommandSuite(_digitalSettingsCommand);

            _settingsCommand = new UpaskSettingsCommand();
            base.RegisterCommandSuite(_settingsCommand);
            
            ReceiverSignals = new List<DigitalReceiverSignalItem>();
            TransmitterSignals = new List<DigitalTransmitterSignalItem>();
            _view = form;
        }

        /// <summary>
        /// Установить центральную частоту границы для приёмников загоризонок (цифровой передачи)
        /// </summary>
        public void ChangeRecCentralFreq(UpaskReceiver param, int newValue)
        {
            // Compares with a tolerance rather than exact equality. The difference is rounded to
            // Features.DoubleParameterPrecision digits and ignored if it falls below 0.1. For
            // example, a stored 1000.04 against 1000 differs by 0.04, which stays under 0.1
            // whatever the precision, so no command is made. A stored 1001 against 1000 differs by
            // 1 and goes through.
            if (Math.Abs(Math.Round(param.CentralFreq - newValue, Features.DoubleParameterPrecision)) < 0.1) return;
            // The description is the receiver central-frequency resource template, formatted with
            // the current culture and with the DigitalTransceiver name filled in.
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverCentralFreq_CreateCommand(param, newValue,
                    string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskRecieverCentralFreq, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Установить центральную частоту границы для передатчиков загоризонок
        /// </summary>
        public void ChangeTransfCentralFreq(UpaskTransmitter param, int newValue)
        {
            // Same tolerance test as the receiver version: differences that round to below 0.1
            // produce no command.
            if (Math.Abs(Math.Round(param.CentralFreq - newValue,
                             Features.DoubleParameterPrecision)) < 0.1) return;
            // The transmitter command comes from the settings suite, with a description built from
            // the transmitter central-frequency template.
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterCentralFreq_CreateCommand(param, newValue,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskTransmitterCentralFreq, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Установить центральную частоту границы для приёмника парного устройства
        /// </summary>
        public void ChangeCentralFreq(DigitalProcessBlockParams param, int newValue, string headerName)
        {
            // This central frequency is an integer on the block parameters, so plain equality is
            // enough. headerName labels the change in the shared "Change" description template.
            if (param.CentralFreq == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeCentralFreq_CreateCommand(param, newValue,
             string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить способ передачи
        /// </summary>
        public void ChangeTransferMethod(DigitalProcessBlockParams param, int newValue, string headerName)
        {
            // Equal values return early, so re-selecting the current transfer method adds no
            // command.
            if (param.TransferMethod == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeTransferMethod_CreateCommand(param, newValue, 
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить тип линии
        /// </summary>
        public void ChangeLineType(DigitalProcessBlockParams param, DigitalProcessingData.LineType newValue, string headerName)
        {
            // Compares the enum value directly; only a different LineType produces a command.
            if (param.LineType == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeLineType_CreateCommand(param, newValue,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить устройство
        /// </summary>
        public void ChangeDeviceNum(DigitalProcessBlockParams param, int newValue, string headerName)
        {
            // Skips the command when the device number is unchanged.
            if (param.DeviceNum == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeDeviceNum_CreateCommand(param, newValue,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить режим телемеханики для приёмника
        /// </summary>
        public void ChangeReceiverTelem(DigitalProcessBlockParams param, bool newValue)
        {
            // Unlike most setters here, this one passes no description string to the command
            // factory.
            if (param.ReceiverTelemechanic == newValue) return;
            // The receiver telemetry flag command is built from the parameters and the new value
            // alone.
            ExecuteCommand(_digitalSettingsCommand.ChangeReceiverTelem_CreateCommand(param, newValue));
        }

        /// <summary>
        /// Установить режим телемеханики для передатчика
        /// </summary>
        public void ChangeTransfTelem(DigitalProcessBlockParams param, bool newValue)
        {
            // Same pattern as the receiver flag: an unchanged value returns early, and no
            // description is passed.
            if (param.TransfTelemechanic == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeTransfTelem_CreateCommand(param, newValue));
        }

        /// <summary>
        /// Установить период диагностики 
        /// </summary>
        public void ChangeAutoPeriod(DigitalProcessBlockAutoParams param, int newValue, string headerName)
        {
            // The auto-diagnostics period lives on DigitalProcessBlockAutoParams, not on the main
            // block parameters.
            if (param.AutoPeriod == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeAutoPeriod_CreateCommand(param, newValue,
               string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить режим диагностики 
        /// </summary>
        public void ChangeAutoMode(DigitalProcessBlockAutoParams param, int newValue, string headerName)
        {
            // An unchanged diagnostics mode produces no command.
            if (param.AutoMode == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeAutoMode_CreateCommand(param, newValue,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить порог диагностики
        /// </summary>
        public void ChangeAutoThresHold(DigitalProcessBlockAutoParams param, int newValue, string headerName)
        {
            // An unchanged diagnostics threshold produces no command.
            if (param.AutoThresHold == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeAutoThresHold_CreateCommand(param, newValue,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить ТИП ПРОТЕКТА
        /// </summary>
        public void ChangeProtectType(UpaskHfProtect param, int newValue, string headerName)
        {
            // Copies newValue to a local variable; comparison and command use that same value.
            var val = newValue;
            if (param.ProtectType == val) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeProtectType_CreateCommand(param, val,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Sets the HF protect line delay through the digital suite, returning early when the
        /// stored delay already equals newValue.
        /// </summary>
        public void ChangeLineDelay(UpaskHfProtect param, int newValue, string headerName)
        {
            if (param.LineDelay == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeLineDelay_CreateCommand(param, newValue,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Sets the HF protect manipulation type through the digital suite, using the shared
        /// "Change" description with headerName.
        /// </summary>
        public void ChangeManipulationType(UpaskHfProtect param, int newValue, string headerName)
        {
            if (param?.ManipulationType == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeManipulationType_CreateCommand(param, newValue,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));            
        }

        /// <summary>
        /// Установить порог предупредительной сигнализации о запасе защищенной части сигнал/шум
        /// </summary>
        public void ChangeProtectSecureSignStockWarning(UpaskHfProtect protect, int newValue, string headerName)
        {
            // Exact integer comparison against the protect's stored warning level for the secure
            // signal margin.
            if (protect.SecureSignStockWarningLevel == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeProtectSecureSignStockWarning_CreateCommand(protect, newValue,
                 string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить порог предупредительной сигнализации о значительных нарушениях
        /// </summary>
        public void ChangeProtectTimeManipulation(UpaskHfProtect protect, int newValue, string headerName)
        {
            // Skips the command when the manipulation-time threshold is unchanged.
            if (protect.TimeManipulation == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeProtectTimeManipulation_CreateCommand(protect, newValue,
                 string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить логику контроля значительных нарушений РРС при защите от прохождения импульсных сигналов помехи
        /// </summary>
        public void ChangeProtectSignalWarning(UpaskHfProtect protect, bool newValue, string headerName)
        {
            // A boolean flag, so only an actual toggle builds a command.
            if (protect.ProtectSignalWarning == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeProtectSignalWarning_CreateCommand(protect, newValue,
                 string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить грубую ступень регулировки
        /// </summary>
        public void ChangeStepRough(DigitalProcessSettings settings, int newValue, string headerName)
        {
            // Formats the description with CurrentUICulture, as all the DigitalProcessSettings
            // setters here do, while most other setters use CurrentCulture.
            if (settings.StepRough == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeStepRough_CreateCommand(settings, newValue,
                string.Format(CultureInfo.CurrentUICulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить размер выборки для усреднения при регулировке уровня приёмного сигнала
        /// </summary>
        public void ChangeSmoothRough(DigitalProcessSettings settings, int newValue, string headerName)
        {
            // Unchanged averaging sample size returns early.
            if (settings.SmoothRough == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeSmoothRough_CreateCommand(settings, newValue,
                string.Format(CultureInfo.CurrentUICulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить число градаций ослабления аттенюатора при регулировке первого канала
        /// </summary>
        public void ChangeTwoSmoothRough(DigitalProcessSettings settings, int newValue, string headerName)
        {
            // Unchanged attenuator step count for the first channel returns early.
            if (settings.TwoSmoothRough == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeTwoSmoothRough_CreateCommand(settings, newValue,
                string.Format(CultureInfo.CurrentUICulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить размер группы ТС при регулировке уровня приемного сигнала
        /// </summary>
        public void ChangeFirstAdditionalRough(DigitalProcessSettings settings, int newValue, string headerName)
        {
            // Unchanged TS group size returns early.
            if (settings.FirstAdditionalRough == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeFirstAdditionalRough_CreateCommand(settings, newValue,
                string.Format(CultureInfo.CurrentUICulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить число ступеней ослабления аттенюатора регулировки второго канала
        /// </summary>
        public void ChangeTwoAdditionalRough(DigitalProcessSettings settings, int newValue, string headerName)
        {
            // Unchanged attenuator step count for the second channel returns early.
            if (settings.TwoAdditionalRough == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeTwoAdditionalRough_CreateCommand(settings, newValue,
                string.Format(CultureInfo.CurrentUICulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установка уровня сигнализации катеогории М при передаче тестовой последовательности в режиме регулировки.
        /// </summary>
        public void ChangePowerOutputBuild(DigitalProcessSettings settings, double newValue, string headerName)
        {
            // The new value is a double, so this uses the tolerance test. For example, with a
            // stored 12.0, an input of 12.03 differs by 0.03 and is ignored, while 12.2 differs by
            // about 0.2 and creates a command. Edits finer than about 0.1 are therefore dropped.
            if (Math.Abs(Math.Round(settings.PowerOutputBuild - newValue,
                             Features.DoubleParameterPrecision)) < 0.1) return;
            ExecuteCommand(_digitalSettingsCommand.ChangePowerOutputBuild_CreateCommand(settings, newValue,
                string.Format(CultureInfo.CurrentUICulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установка типа устройства для протокола обмена
        /// </summary>
        public void ChangeRemoteDevice(DigitalProcessUnitCompatable param, DigitalProcessingData.RemoteDevice newValue, string headerName)
        {
            // Compares the RemoteDevice enum on the compatible-unit parameters; equal values
            // produce no command.
            if (param.RemoteDevice == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeRemoteDevice_CreateCommand(param, newValue,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить признак учёта ЛЭП переменного тока
        /// </summary>
        public void ChangeLineAc(DigitalProcessUnitCompatable param, int newValue, string headerName)
        {
            // Unchanged AC-line flag value returns early.
            if (param.LineAc == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeLineAc_CreateCommand(param, newValue,
                 string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить протокол обмена
        /// </summary>
        public void ChangeExchangeProtocol(DigitalProcessUnitCompatable param, int newValue, string headerName)
        {
            // Unchanged exchange protocol returns early.
            if (param.ExchangeProtocol == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeExchangeProtocol_CreateCommand(param, newValue,
               string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить, с какой стороны ЛЭП(РРС) измеряется значение мощности
        /// </summary>
        public void ChangeTypeAc(DigitalProcessUnitCompatable param, int newValue, string headerName)
        {
            // Unchanged measurement side returns early.
            if (param.TypeAc == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeTypeAc_CreateCommand(param, newValue,
               string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить длительность пуска
        /// </summary>
        public void ChangeStartDuration(DigitalProcessUnitCompatable param, int newValue, string headerName)
        {
            // Unchanged start duration returns early.
            if (param.StartDuration == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeStartDuration_CreateCommand(param, newValue,
               string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Установить значение включения ослабления УСЛ на РРВ
        /// </summary>
        public void ChangePulseAttenuator(DigitalProcessUnitCompatable param, int newValue, string headerName)
        {
            // The property is named PulseAttenuation while the command factory says Attenuator;
            // both refer to the same parameter being compared and set.
            if (param.PulseAttenuation == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangePulseAttenuator_CreateCommand(param, newValue,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        #region Настройки загоризонтки

        /// <summary>
        /// Устанавливает признак работы приёмника.
        /// </summary>
        public void ChangeReceiverIsOn(UpaskReceiver Receiver, bool newValue)
        {
            // Receiver settings from here on use _settingsCommand and the DigitalTransceiver name
            // in their descriptions, instead of a caller-supplied header.
            if (Receiver.IsOn == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverIsOn_CreateCommand(Receiver, newValue, 
                    string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskRecieverIsOn, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Установка порога предупредительной сигнализации о запасе защищенной части сигнал/шум
        /// </summary>
        public void ChangeReceiverSecureSignStockWarningLevel(UpaskReceiver Receiver, int newValue)
        {
            // Uses the tolerance test. Because newValue is a whole number, the early return
            // happens only when the stored level lies within rounding distance of it, below 0.1.
            if (Math.Abs(Math.Round(Receiver.SecureSignStockWarningLevel - newValue,
                             Features.DoubleParameterPrecision)) < 0.1) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSecureSignStockWarningLevel_CreateCommand(Receiver, newValue, 
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskRecieverSecureSignStockWarningLevel, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Установка порога включения сигнализации помехи
        /// </summary>
        public void ChangeReceiverWarningSignalNoiseLevel(UpaskReceiver Receiver, int newValue)
        {
            // Same tolerance test for the noise-warning threshold.
            if (Math.Abs(Math.Round(Receiver.WarningSignalNoiseLevel - newValue,
                             Features.DoubleParameterPrecision)) < 0.1) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverWarningSignalNoiseLevel_CreateCommand(Receiver, newValue, 
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskRecieverWarningSignalNoiseLevel, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Установка порога включения защиты от помех
        /// </summary>
        public void ChangeReceiverBlockSignalNoiseLevel(UpaskReceiver Receiver, int newValue)
        {
            // Same tolerance test for the threshold that turns on interference blocking.
            if (Math.Abs(Math.Round(Receiver.BlockSignalNoiseLevel - newValue,
                             Features.DoubleParameterPrecision)) < 0.1) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverBlockSignalNoiseLevel_CreateCommand(Receiver, newValue,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskRecieverBlockSignalNoiseLevel, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Установить длительность блокировки при получении помехи
        /// </summary>
        public void ChangeSignalNoiseBlockingTime(UpaskReceiver Receiver, byte newValue)
        {
            // The blocking time arrives as a byte, so the caller limits it to the range 0 to 255.
            if (Receiver.SignalNoiseBlockingTime == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSignalNoiseBlockingTime_CreateCommand(Receiver, newValue,
                string.Format(CultureInfo.CurrentCulture, 
                Properties.Resources.UpaskSignalNoiseBlockingTimeChanging, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Установка признака блокирования команд по помехе
        /// </summary>
        public void ChangeReceiverIsBlocked(UpaskReceiver Receiver, bool newValue)
        {
            // Only a real toggle of the blocked flag creates a command.
            if (Receiver.IsBlocked == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverIsBlocked_CreateCommand(Receiver, newValue, 
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskRecieverIsBlocked, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Установить длительность разблокировки
        /// </summary>
        public void ChangeReceiverUnBlocked(UpaskReceiver Receiver, int newValue)
        {
            // The unblock duration is built by the digital suite. Its description, however, comes
            // from the receiver resource template with DigitalTransceiver.
            if (Receiver.UnBlock == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeReceiverUnBlock_CreateCommand(Receiver, newValue,
               string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskRecieverUnBlocked, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Установка признака какой приемник у пары загоризонток "цифровой - частотный"
        /// </summary>
        public void ChangeReceiverDigitalTrans(UpaskReceiver Receiver, bool newValue)
        {
            // Unchanged digital or frequency pairing flag returns early.
            if (Receiver.DigitalTrans == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverDigitalTrans_CreateCommand(Receiver, newValue, 
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskRecieverDigitalTrans, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Устанавливает имя сигнала загоризонтки
        /// </summary>
        public void ChangeReceiverSignalName(UpaskReceiverSignal signal, string newValue)
        {
            // Rejects a null or empty name, a whitespace-only name, and a name ordinally equal to
            // the signal's current SignalName. IsNullOrEmpty is checked before Trim, so Trim is
            // never called on null. With a null signal the comparison does not match, so only the
            // other tests apply.
            if (string.IsNullOrEmpty(newValue) || (string.CompareOrdinal(signal?.SignalName, newValue) == 0)
                                              || string.IsNullOrEmpty(newValue.Trim())) return;
            // The duplicate check uses case-sensitive equality against every item's CmdName. For
            // example, if another signal is named "K1", typing "K1" shows the error and changes
            // nothing, while "k1" passes.
            if (ReceiverSignals.Any(x => x.CmdName == newValue))
            {
                // The error is shown to the user and the method returns without creating a
                // command.
                Common.Common.ShowError(Properties.Resources.UPASKViewModel_SameNameCommand);
                return;
            }
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSignalCmdName_CreateCommand(signal, newValue,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskRecieverSignalCmdName, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Устанавливает тип сигнала загоризонтки (вход/выход)
        /// </summary>
        public void ChangeReceiverSignalInOut(UpaskReceiverSignal signal, bool newValue)
        {
            // Unchanged input or output direction returns early.
            if (signal.InOut == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSignalInOut_CreateCommand(signal, newValue,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskRecieverSignalInOut, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Устанавливает признак передачи сигнала по цифровому каналу
        /// </summary>
        public void ChangeReceiverSignalDigitalTransmission(UpaskReceiverSignal signal, bool newValue)
        {
            // Unchanged digital-channel flag returns early.
            if (signal.DigitalTransmission == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSignalDigitalTransmission_CreateCommand(signal, newValue,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskRecieverSignalDigitalTransmission, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Устанавливает номер команды для переназначения
        /// </summary>
        public void ChangeReceiverCommandNumForReassign(UpaskReceiverSignal signal, int newValue)
        {
            // Unchanged reassignment command number returns early.
            if (signal.CommandNumForReassign == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverCommandNumForReassign_CreateCommand(signal, newValue,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskReassigningCmdChanging, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Изменяет задержку реакции однозначного сигнала загоризонтки
        /// </summary>
        public void ChangeReceiverSignalReactionDelay(UpaskReceiverSignal signal, int newValue)
        {
            // Unchanged reaction delay returns early.
            if (signal.ReactionDelay == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSignalReactionDelay_CreateCommand(signal, newValue,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskRecieverSignalReactionDelay, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Изменяет задержку реагирования одиночных сигналов загоризонтки на новое
        /// </summary>
        public void ChangeReceiverSignalReactionDelayForAll(UpaskReceiverSignalList signals, int newValue)
        {
            // A null list and an empty list are both ignored. There is no check that the signals
            // already share newValue, so a command is created even if nothing differs.
            if (!(signals?.Any() ?? false)) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSignalReactionDelayForAll_CreateCommand(signals, newValue,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskRecieverSignalReactionDelayForAll, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Для всех сигналов загоризонтки устанавливает значения по умолчанию из файла конфигурации
        /// </summary>
        public void ChangeReceiverSignalsDefault(UpaskReceiverSignalList signals)
        {
            if (!(signals?.Any() ?? false)) return;
            // Default values are chosen for the DigitalProcessUnit block type. No description
            // string is passed.
            ExecuteCommand(_settingsCommand.SetUpaskReceiverDefaultValues_CreateCommand(signals, UPASKTypeBlock.DigitalProcessUnit));
        }

        #endregion

        #region Настройки загоризонтки

        /// <summary>
        /// Устанавливает признак работы передачика.
        /// </summary>
        public void ChangeTransmitterIsOn(UpaskTransmitter transmitter, bool newValue)
        {
            // Transmitter settings mirror the receiver ones: exact compare for flags, and a
            // tolerance compare for double thresholds.
            if (transmitter.IsOn == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterIsOn_CreateCommand(transmitter, newValue, 
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskTransmitterIsOn, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Устанавливает признак необходимости управления меду передатчиком и приемником при использовании цифрового способа передачи информации.
        /// </summary>
        public void ChangeTransmitterDigitalRecieve(UpaskTransmitter transmitter, bool newValue)
        {
            // Unchanged digital-receive flag returns early.
            if (transmitter.DigitalReceive == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterDigitalRecieve_CreateCommand(transmitter, newValue, 
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskTransmitterDigitalRecieve, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Установка порога сигнализации о запасе защищенности каналов по помехам.
        /// </summary>
        public void ChangeTransmitterAlarmSecureSignLevel(UpaskTransmitter transmitter, double newValue)
        {
            // The alarm level is a double compared with the 0.1 tolerance. For example, a stored
            // 3.0 against 3.05 is ignored, while 3.5 goes through.
            if (Math.Abs(Math.Round(transmitter.AlarmSecureSignLevel - newValue,
                             Features.DoubleParameterPrecision)) < 0.1) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterAlarmSecureSignLevel_CreateCommand(transmitter, newValue, 
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskTransmitterAlarmSecureSignLevel, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Установка порога сигнализации «Неисправность».
        /// </summary>
        public void ChangeTransmitterFaultSecureSignalLevel(UpaskTransmitter transmitter, double newValue)
        {
            // The fault level uses the same tolerance test. Its description comes from a
            // separately named resource, UpaskFaultSecureSignalLevel.
            if (Math.Abs(Math.Round(transmitter.FaultSecureSignalLevel - newValue,
                             Features.DoubleParameterPrecision)) < 0.1) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterFaultSecureSignalLevel_CreateCommand(transmitter, newValue, 
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskFaultSecureSignalLevel, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Устанавливает признак передачи команд слежения без ограничения.
        /// </summary>
        public void ChangeTransmitterTrackingCmdWithoutLimit(UpaskTransmitter transmitter, bool newValue)
        {
            // Unchanged unlimited-tracking flag returns early.
            if (transmitter.TrackingCmdWithoutLimit == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterTrackingCmdWithoutLimit_CreateCommand(transmitter, newValue, 
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskTransmitterTrackingCmdWithoutLimit, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Устанавливает время контроля исчезновения команды слежения
        /// </summary>
        public void ChangeTrackingCommandTransferDuration(UpaskTransmitter transmitter, int newValue, string headerName)
        {
            // This timing field is on the transmitter but goes through the digital suite, labelled
            // with the caller's headerName.
            if (transmitter.TrackingCommandTransferDuration == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeTrackingCommandTransferDuration_CreateCommand(transmitter, newValue,
                string.Format(CultureInfo.CurrentUICulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Устанавливает тип приоритета
        /// </summary>
        public void ChangeTypePriority(UpaskTransmitter transmitter, int newValue, string headerName)
        {
            // Unchanged priority type returns early.
            if (transmitter.TypePriority == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeTypePriority_CreateCommand(transmitter, newValue,
                string.Format(CultureInfo.CurrentUICulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Устанавливает признак необходимости управления меду передатчиком и приемником при использовании цифрового способа передачи информации.
        /// </summary>
        public void ChangeTransmitterDigitalReceive(UpaskTransmitter transmitter, bool newValue)
        {
            // Reaches the same command factory and resource as ChangeTransmitterDigitalRecieve. It
            // differs only in reading the current flag through a null-conditional access.
            if (transmitter?.DigitalReceive == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterDigitalRecieve_CreateCommand(transmitter, newValue, 
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskTransmitterDigitalRecieve, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Устанавливает время учёта команд при передаче всех команд
        /// </summary>
        public void ChangeTransmitterDelayAllCommand(UpaskTransmitter transmitter, int newValue, string headerName)
        {
            // Unchanged all-commands transfer time returns early.
            if (transmitter.TransferDurationAllCommand == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeTransmitterDelayAllCommand_CreateCommand(transmitter, newValue,
                string.Format(CultureInfo.CurrentUICulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Устанавливает режим приоритета и передачи
        /// </summary>
        public void ChangeTransmitterCommandMode(UpaskTransmitter transmitter, int newValue, string headerName)
        {
            // Unchanged command mode returns early.
            if (transmitter.CommandMode == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeTransmitterCommandMode_CreateCommand(transmitter, newValue,
                string.Format(CultureInfo.CurrentUICulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Устанавливает кратность передачи команд
        /// </summary>
        public void ChangeTransmitterCommandCount(UpaskTransmitter transmitter, int newValue, string headerName)
        {
            // Unchanged transmitter command multiplicity returns early.
            if (transmitter.CommandCount == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeTransmitterCommandCount_CreateCommand(transmitter, newValue,
                string.Format(CultureInfo.CurrentUICulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Устанавливает время контроля исчезновения ТС-В
        /// </summary>
        public void ChangeTransmitterDurationCommand(UpaskTransmitter transmitter, int newValue, string headerName)
        {
            // Unchanged TS-V disappearance control time returns early.
            if (transmitter.DurationCommand == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeTransmitterDurationCommand_CreateCommand(transmitter, newValue,
                string.Format(CultureInfo.CurrentUICulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Устанавливает имя сигнала загоризонтки
        /// </summary>
        public void ChangeTransmitterSignalCmdName(UpaskTransmitterSignal signal, string newValue)
        {
            // Same name filtering as the receiver version: empty, whitespace-only, or an ordinal
            // match with the current SignalName returns quietly.
            if (string.IsNullOrEmpty(newValue) || (string.CompareOrdinal(signal?.SignalName, newValue) == 0)
                                               || string.IsNullOrEmpty(newValue.Trim())
                ) return;
            // Checks the new name against TransmitterSignals as of the last Update, with
            // case-sensitive equality.
            if (TransmitterSignals.Any(x => x.CmdName == newValue))
            {
                Common.Common.ShowError(Properties.Resources.UPASKViewModel_SameNameCommand);
                return;
            }
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalCmdName_CreateCommand(signal, newValue,
                 string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalCmdName, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Устанавливает тип сигнала загоризонтки (вход/выход) ТУ-В
        /// </summary>
        public void ChangeTransmitterSignalInOut(UpaskTransmitterSignal signal, bool newValue) 
        {
            // Unchanged input or output direction returns early.
            if (signal?.InOut == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalInOut_CreateCommand(signal, newValue,
                                        string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalInOut, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Устанавливает входную связь сигнала загоризонтки ТУ-В
        /// </summary>
        public void ChangeTransmitterSignalBlockLink(UpaskTransmitterSignal signal, CzgBlock2 block, int bitIndex, CzgImos2 imos)
        {
            // Because && binds tighter than ||, the method returns early in three cases. The first
            // is when both a block and an imos are given. The second is when signal is null. The
            // third is when the block, bit index and imos all match the current link. For example,
            // a block with bit 3 and a null imos, on a signal currently linked to bit 2, creates a
            // command.
            if (block != null && imos != null || signal == null || signal.LinkedBlock == block
                                                       && signal.BlockBitIndex == bitIndex
                                                       && signal.LinkedImos == imos) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalInputLink_CreateCommand(signal, block, bitIndex, imos,
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalInputLink, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Установка номера группы ТС
        /// </summary>
        public void ChangeTransmitterSignalGroup(UpaskTransmitterSignal signal, int newValue)
        {
            // Throws for a null signal. There is no equality check, so setting the same group
            // still creates a command.
            if (signal == null) throw new System.ArgumentNullException("signal");
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalGroup_CreateCommand(signal, newValue, 
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalGroup, Resources.DigitalTransceiver)));
            // Runs after the command executes, so the form reads the updated group when it
            // refreshes.
            _view.UpdateTransmitterCommandSettings();
        }

        /// <summary>
        /// Устанавливает приоритет сигнала загоризонтки ТУ-В
        /// </summary>
        public void ChangeTransmitterSignalPriority(UpaskTransmitterSignal signal, int newValue)
        {
            // Throws for a null signal before the comparison, unlike the quieter null handling of
            // the other transmitter signal setters.
            if (signal == null) throw new System.ArgumentNullException("signal");
            if (signal.Priority == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalPriority_CreateCommand(signal, newValue, 
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalPriority, Resources.DigitalTransceiver)));
            // The form is refreshed only when a priority command was actually made, because the
            // equal case returned above.
            _view.UpdateTransmitterCommandSettings();
        }

        /// <summary>
        /// Устанавливает время передачи сигнала загоризонтки ТУ-В
        /// </summary>
        public void ChangeTransmitterSignalTransferDuration(UpaskTransmitterSignal signal, int newValue)
        {
            // A null signal is ignored rather than thrown on.
            if (signal == null) return;
            // Walks up the ownership chain: the signal's owner is its list, and the list's
            // component owner holds LZGConfig with the limits. The casts throw if an owner is of
            // another type.
            UpaskTransmitterSignalList baseList = ((CZGObject<UpaskTransmitterSignalList>)signal).Owner;
            LzgLimitsList limits = ((CzgElementListComponent2<UpaskTransmitterSignal>)baseList).Owner.LZGConfig.LimitsList;
            // The TrackingCmd flag decides which limit range applies. Casting to int drops any
            // fractional part of the limits.
            int min = signal.TrackingCmd ? (int)limits.TransferDurationWithTrackingCmdLimit.Min : (int)limits.TransferDurationLimit.Min;
            int max = signal.TrackingCmd ? (int)limits.TransferDurationWithTrackingCmdLimit.Max : (int)limits.TransferDurationLimit.Max;
            // Clamps newValue into the range from min to max. For example, with limits 10 and 100,
            // an input of 150 becomes 100, 5 becomes 10, and 50 stays 50.
            newValue = Math.Max(min, Math.Min(newValue, max));
            newValue = Math.Max(min, Math.Min(newValue, max));
            // The comparison uses the clamped value, so an input that clamps to the current
            // duration creates no undo step.
            if (signal.TransferDuration == newValue) return;
            // Runs only with the clamped value, so the model never receives a duration outside the
            // selected limits.
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalTransferDuration_CreateCommand(signal, newValue, 
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalTransferDuration, Resources.DigitalTransceiver)));

        }

        /// <summary>
        /// Устанавливает время передачи у всех сигналов ТУ-В одно и то же значение
        /// </summary>
        public void ChangeTransmitterSignalTransferDurationForAll(UpaskTransmitterSignalList signals, int newValue)
        {
            // Returns early for a null list or when every signal already has newValue. All returns
            // true on an empty list, so an empty list is also ignored.
            if (signals == null || signals.All(s => s.TransferDuration == newValue)) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalTransferDurationForAll_CreateCommand(signals, newValue, 
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalTransferDurationForAll, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Устанавливает признак необходимости передавать одиночные команды при использовании цифрового способа передачи информации.
        /// </summary>
        public void ChangeTransmitterSignalTrackingCmd(UpaskTransmitterSignal signal, bool newValue)
        {
            // The tracking flag also selects the duration limits used by
            // ChangeTransmitterSignalTransferDuration. The stored duration is not re-clamped here.
            if (signal?.TrackingCmd == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalTrackingCmd_CreateCommand(signal, newValue, 
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalTrackingCmd, Resources.DigitalTransceiver)));
            // The form refreshes its transmitter command settings after the tracking flag changes.
            _view.UpdateTransmitterCommandSettings();
        }

        /// <summary>
        /// Устанавливает признак передачи сигнала по цифровому каналу
        /// </summary>
        public void ChangeTransmitterSignalDigitalRecieve(UpaskTransmitterSignal signal, bool newValue)
        {
            // Unchanged digital-receive flag on the signal returns early.
            if (signal?.DigitalReceive == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalDigitalRecieve_CreateCommand(signal, newValue, 
                string.Format(CultureInfo.CurrentCulture, Properties.Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalDigitalRecieve, Resources.DigitalTransceiver)));
        }

        /// <summary>
        /// Для всех сигналов загоризонтки устанавливает значения по умолчанию из файла конфигурации
        /// </summary>
        public void ChangeTransmitterSignalsDefault(UpaskTransmitterSignalList signals)
        {
            // Only a null list is rejected. An empty list still creates the defaults command,
            // unlike the receiver version, which also checks Any.
            if (signals == null) return;
            // Defaults come from the DigitalProcessUnit block type. No description string is
            // passed.
            ExecuteCommand(_settingsCommand.SetUpaskTransmitterDefaultValues_CreateCommand(signals, UPASKTypeBlock.DigitalProcessUnit));
        }

        #endregion

        /// <summary>
        /// Устанавливает время учёта команд при парачей всех команд
        /// </summary>
        public void ChangeReceiverDelayAllCommand(UpaskReceiver receiver, int newValue, string headerName)
        {
            // The receiver's all-commands reaction delay is set through the digital suite,
            // labelled with headerName.
            if (receiver.ReactionDelayAllCommand == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeReceiverDelayAllCommandCount_CreateCommand(receiver, newValue,
                string.Format(CultureInfo.CurrentUICulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Устанавливает кратность передачи команд
        /// </summary>
        public void ChangeReceiverCommandCount(UpaskReceiver receiver, int newValue, string headerName)
        {
            // Unchanged receiver command multiplicity returns early.
            if (receiver.CommandCount == newValue) return;
            ExecuteCommand(_digitalSettingsCommand.ChangeReceiverCommandCount_CreateCommand(receiver, newValue,
                string.Format(CultureInfo.CurrentUICulture, Properties.Resources.UpaskDigitalSettingsCommand_Change, headerName)));
        }

        /// <summary>
        /// Обновление модели представления
        /// </summary>
        public override void Update()
        {
            // The base update runs first. Both lists are then cleared on every call, so a missing
            // CzgConfig leaves them empty and the duplicate-name checks find nothing.
            base.Update();
            ReceiverSignals.Clear();
            TransmitterSignals.Clear();
            if (CzgConfig != null)
            {
                // Wraps each receiver signal in an item that holds a reference to this view model,
                // keeping the model's order. This expects UpaskDigitalSettings and its Receiver to
                // be present whenever CzgConfig is.
                ReceiverSignals.AddRange(CzgConfig.UpaskDigitalSettings.Receiver.Signals.Select(item => new DigitalReceiverSignalItem(this, item)));
                // Wraps each transmitter signal the same way. The rename checks read these items'
                // CmdName values.
                TransmitterSignals.AddRange(CzgConfig.UpaskDigitalSettings.Transmitter.Signals.Select(item => new DigitalTransmitterSignalItem(this, item)));
            }
        }
    }
}
