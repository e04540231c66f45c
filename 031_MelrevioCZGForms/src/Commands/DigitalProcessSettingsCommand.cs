/*
 * Builds named, deferred edits of digital processing unit and UPASK settings. Each factory method
 * takes a target object, the new value and usually a display name. It hands CreateCommand from
 * CzgCommandSuiteBase a delegate that performs exactly one property assignment. Calling a factory
 * changes nothing; the assignment runs only when that delegate is invoked through the returned
 * ICzgCommand. No method checks ranges or nulls, so the property setter alone decides what happens
 * to an odd value.
 */
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGForms.Properties;
using System.Globalization;

namespace Melrevio.CZGForms.Commands
{
    /// <summary>
    /// The class declares no fields, so its factories share no state of their own and can be called
    /// in any order.
    /// </summary>
    class DigitalProcessSettingsCommand : CzgCommandSuiteBase
    {
        /// <summary>
        /// The caller supplies commandName, which becomes the command's name; the int is stored as
        /// given, with no unit conversion or bounds check.
        /// </summary>
        public ICzgCommand ChangeCentralFreq_CreateCommand(DigitalProcessBlockParams param,
            int newValue, string commandName)
        {
            // The anonymous delegate captures param and newValue; neither is reassigned, so every
            // run of the command writes the value fixed at creation time.
            return CreateCommand(commandName, delegate
            {
                // This write happens only when the delegate runs, not when the factory returns.
                param.CentralFreq = newValue;
            });
        }
        /// <summary>
        /// TransferMethod is a plain int here, so any integer, including negatives, passes through
        /// unchecked.
        /// </summary>
        public ICzgCommand ChangeTransferMethod_CreateCommand(DigitalProcessBlockParams param,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                param.TransferMethod = newValue;
            });
        }
        /// <summary>
        /// This factory takes a DigitalProcessingData.LineType enum value instead of an int; an
        /// undefined enum value would still be assigned, since nothing here validates it.
        /// </summary>
        public ICzgCommand ChangeLineType_CreateCommand(DigitalProcessBlockParams param,
            DigitalProcessingData.LineType newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                param.LineType = newValue;
            });
        }
        /// <summary>
        /// This uses the same single-assignment pattern for DeviceNum on the block parameters.
        /// </summary>
        public ICzgCommand ChangeDeviceNum_CreateCommand(DigitalProcessBlockParams param,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                param.DeviceNum = newValue;
            });
        }
        /// <summary>
        /// There is no name argument: the command name is composed from resources, so its text
        /// follows the current resource culture.
        /// </summary>
        public ICzgCommand ChangeReceiverTelem_CreateCommand(DigitalProcessBlockParams param, bool newValue)
        {
            // The receiver-telemechanic template is filled with the DigitalTransceiver resource
            // string and formatted with CurrentCulture.
            return CreateCommand(string.Format(CultureInfo.CurrentCulture,
                Resources.UpaskSettingsCommand_ChangeUpaskRecieverTelemechanic,
                Resources.DigitalTransceiver), delegate
            {
                // The bool is written as given; two commands with the same value both assign the
                // same state.
                param.ReceiverTelemechanic = newValue;
            });
        }
        /// <summary>
        /// This mirrors the receiver variant above, using the transmitter-telemechanic template and
        /// setting TransfTelemechanic.
        /// </summary>
        public ICzgCommand ChangeTransfTelem_CreateCommand(DigitalProcessBlockParams param, bool newValue)
        {
            return CreateCommand(string.Format(CultureInfo.CurrentCulture,
                Resources.UpaskSettingsCommand_ChangeUpaskTransmitterTelemechanic,
                Resources.DigitalTransceiver), delegate
            {
                param.TransfTelemechanic = newValue;
            });
        }
        /// <summary>
        /// The three Auto factories that start here target DigitalProcessBlockAutoParams rather
        /// than DigitalProcessBlockParams, so the caller must pass that object.
        /// </summary>
        public ICzgCommand ChangeAutoPeriod_CreateCommand(DigitalProcessBlockAutoParams param,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                param.AutoPeriod = newValue;
            });
        }
        /// <summary>
        /// AutoMode is an int, and this file attaches no meaning to its numbers.
        /// </summary>
        public ICzgCommand ChangeAutoMode_CreateCommand(DigitalProcessBlockAutoParams param,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                param.AutoMode = newValue;
            });
        }
        /// <summary>
        /// This sets AutoThresHold under the caller's name; the value is not compared with
        /// AutoPeriod or AutoMode.
        /// </summary>
        public ICzgCommand ChangeAutoThresHold_CreateCommand(DigitalProcessBlockAutoParams param,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                param.AutoThresHold = newValue;
            });
        }
        /// <summary>
        /// This and the next two factories each write one int property of the same UpaskHfProtect
        /// object.
        /// </summary>
        public ICzgCommand ChangeProtectType_CreateCommand(UpaskHfProtect param,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                param.ProtectType = newValue;
            });
        }
        /// <summary>
        /// LineDelay is stored exactly as passed, with no scaling.
        /// </summary>
        public ICzgCommand ChangeLineDelay_CreateCommand(UpaskHfProtect param,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                param.LineDelay = newValue;
            });
        }
        /// <summary>
        /// ManipulationType is written unchanged, independently of TimeManipulation, which has its
        /// own factory further down.
        /// </summary>
        public ICzgCommand ChangeManipulationType_CreateCommand(UpaskHfProtect param,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                param.ManipulationType = newValue;
            });
        }
        //================Upask
        public ICzgCommand ChangeTrackingCommandTransferDuration_CreateCommand(UpaskTransmitter transmitter,
            int newValue, string commandName)
        {
            // This writes TrackingCommandTransferDuration only; the other transmitter durations
            // below are separate properties with separate commands.
            return CreateCommand(commandName, delegate
            {
                transmitter.TrackingCommandTransferDuration = newValue;
            });
        }

        /// <summary>
        /// Приоритет/мощность передачи
        /// </summary>
        public ICzgCommand ChangeTypePriority_CreateCommand(UpaskTransmitter transmitter,
            int newValue, string headerName)
        {
            // The headerName parameter is used exactly like commandName elsewhere: it is passed
            // straight to CreateCommand as the command's name.
            return CreateCommand(headerName, delegate
            {
                transmitter.TypePriority = newValue;
            });
        }

        /// <summary>
        /// Время разблокировки
        /// </summary>
        public ICzgCommand ChangeReceiverUnBlock_CreateCommand(UpaskReceiver receiver,
            int newValue, string commandName)
        {
            // This assigns the receiver's UnBlock value without reference to any transmitter
            // setting.
            return CreateCommand(commandName, delegate
            {
                receiver.UnBlock = newValue;
            });
        }
        /// <summary>
        /// SecureSignStockWarningLevel is set on its own; the ProtectSignalWarning flag is not
        /// touched.
        /// </summary>
        public ICzgCommand ChangeProtectSecureSignStockWarning_CreateCommand(UpaskHfProtect protect,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                protect.SecureSignStockWarningLevel = newValue;
            });
        }
        /// <summary>
        /// This writes TimeManipulation on the protect object, with no check against LineDelay or
        /// ManipulationType.
        /// </summary>
        public ICzgCommand ChangeProtectTimeManipulation_CreateCommand(UpaskHfProtect protect,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                protect.TimeManipulation = newValue;
            });
        }
        /// <summary>
        /// This is the bool variant for the protection block: true or false is copied into
        /// ProtectSignalWarning.
        /// </summary>
        public ICzgCommand ChangeProtectSignalWarning_CreateCommand(UpaskHfProtect protect,
            bool newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                protect.ProtectSignalWarning = newValue;
            });
        }
        /// <summary>
        /// The next five factories each write one int on DigitalProcessSettings, and each delegate
        /// assigns only its own property.
        /// </summary>
        public ICzgCommand ChangeStepRough_CreateCommand(DigitalProcessSettings settings,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                settings.StepRough = newValue;
            });
        }
        /// <summary>
        /// SmoothRough is set independently of StepRough and TwoSmoothRough.
        /// </summary>
        public ICzgCommand ChangeSmoothRough_CreateCommand(DigitalProcessSettings settings,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                settings.SmoothRough = newValue;
            });
        }
        public ICzgCommand ChangeTwoSmoothRough_CreateCommand(DigitalProcessSettings settings,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                settings.TwoSmoothRough = newValue;
            });
        }
        /// <summary>
        /// FirstAdditionalRough and TwoAdditionalRough are separate properties, and each needs its
        /// own command.
        /// </summary>
        public ICzgCommand ChangeFirstAdditionalRough_CreateCommand(DigitalProcessSettings settings,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                settings.FirstAdditionalRough = newValue;
            });
        }
        public ICzgCommand ChangeTwoAdditionalRough_CreateCommand(DigitalProcessSettings settings,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                settings.TwoAdditionalRough = newValue;
            });
        }

        /// <summary>
        /// This is the only double setting in the class; no rounding occurs, so an input such as
        /// 12.5 reaches the setter unchanged.
        /// </summary>
        public ICzgCommand ChangePowerOutputBuild_CreateCommand(DigitalProcessSettings settings,
            double newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                settings.PowerOutputBuild = newValue;
            });
        }

        /// <summary>
        /// The factories from here on target DigitalProcessUnitCompatable; this one assigns a
        /// DigitalProcessingData.RemoteDevice enum value as is.
        /// </summary>
        public ICzgCommand ChangeRemoteDevice_CreateCommand(DigitalProcessUnitCompatable param,
            DigitalProcessingData.RemoteDevice newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                param.RemoteDevice = newValue;
            });
        }

        /// <summary>
        /// LineAc is written as a raw int, and TypeAc has its own factory below.
        /// </summary>
        public ICzgCommand ChangeLineAc_CreateCommand(DigitalProcessUnitCompatable param,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                param.LineAc = newValue;
            });
        }

        /// <summary>
        /// ExchangeProtocol is an int with no mapping to protocol names in this class.
        /// </summary>
        public ICzgCommand ChangeExchangeProtocol_CreateCommand(DigitalProcessUnitCompatable param,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                param.ExchangeProtocol = newValue;
            });
        }

        public ICzgCommand ChangeTypeAc_CreateCommand(DigitalProcessUnitCompatable param,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                param.TypeAc = newValue;
            });
        }

        /// <summary>
        /// StartDuration is stored as given, with no lower or upper limit.
        /// </summary>
        public ICzgCommand ChangeStartDuration_CreateCommand(DigitalProcessUnitCompatable param,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                param.StartDuration = newValue;
            });
        }

        /// <summary>
        /// This factory writes the PulseAttenuation property.
        /// </summary>
        public ICzgCommand ChangePulseAttenuator_CreateCommand(DigitalProcessUnitCompatable param,
            int newValue, string commandName)
        {
            return CreateCommand(commandName, delegate
            {
                param.PulseAttenuation = newValue;
            });
        }

        /// <summary>
        /// Все команды
        /// </summary>
        public ICzgCommand ChangeTransmitterDelayAllCommand_CreateCommand(UpaskTransmitter transmitter,
            int newValue, string headerName)
        {
            // This sets TransferDurationAllCommand, which is distinct from DurationCommand, whose
            // factory appears below.
            return CreateCommand(headerName, delegate
            {
                transmitter.TransferDurationAllCommand = newValue;
            });
        }

        /// <summary>
        /// CommandMode on the transmitter is changed alone; CommandCount is not adjusted with it.
        /// </summary>
        public ICzgCommand ChangeTransmitterCommandMode_CreateCommand(UpaskTransmitter transmitter,
            int newValue, string headerName)
        {
            return CreateCommand(headerName, delegate
            {
                transmitter.CommandMode = newValue;
            });
        }

        /// <summary>
        /// The transmitter's CommandCount is separate from the receiver's, so changing one does not
        /// update the other.
        /// </summary>
        public ICzgCommand ChangeTransmitterCommandCount_CreateCommand(UpaskTransmitter transmitter,
            int newValue, string headerName)
        {
            return CreateCommand(headerName, delegate
            {
                transmitter.CommandCount = newValue;
            });
        }

        /// <summary>
        /// DurationCommand on the transmitter is written as passed.
        /// </summary>
        public ICzgCommand ChangeTransmitterDurationCommand_CreateCommand(UpaskTransmitter transmitter,
            int newValue, string headerName)
        {
            return CreateCommand(headerName, delegate
            {
                transmitter.DurationCommand = newValue;
            });
        }

        /// <summary>
        /// This sets the receiver's own CommandCount, independent of the transmitter value.
        /// </summary>
        public ICzgCommand ChangeReceiverCommandCount_CreateCommand(UpaskReceiver receiver,
            int newValue, string headerName)
        {
            return CreateCommand(headerName, delegate
            {
                receiver.CommandCount = newValue;
            });
        }

        /// <summary>
        /// Время задержки срабат. на все сообщ.
        /// </summary>
        public ICzgCommand ChangeReceiverDelayAllCommandCount_CreateCommand(UpaskReceiver receiver,
            int newValue, string headerName)
        {
            // The property written is ReactionDelayAllCommand on the receiver.
            return CreateCommand(headerName, delegate
            {
                receiver.ReactionDelayAllCommand = newValue;
            });
        }
    }
}
