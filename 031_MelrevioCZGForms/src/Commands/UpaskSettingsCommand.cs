/*
 * Builds undoable-style edit commands for the settings of a receiver, a transmitter and their
 * signal lists. Each factory checks its target argument for null and then hands CreateCommand,
 * inherited from the base suite, a display name and a lambda that does the actual assignment. The
 * name comes either from a Resources string, sometimes formatted with a block-type label, or from
 * the caller's commandName. Several lambdas do more than set one property: bandwidth changes clamp
 * dependent frequencies into ranges taken from UpaskStaticData, group and priority changes
 * reshuffle priorities among the sibling signals in signal.Owner, and tracking-command changes
 * recompute the transfer duration. The lambdas capture the target objects and read their state
 * when invoked, not when the command is built.
 */
using System;
using System.Globalization;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGForms.Properties;
namespace Melrevio.CZGForms.Commands
{
    /// <summary>
    /// Command factory suite for receiver, transmitter and signal settings; every public method
    /// returns an ICzgCommand and changes nothing by itself.
    /// </summary>
    class UpaskSettingsCommand : CzgCommandSuiteBase
    {
        #region Приемники УПАСК

        /// <summary>
        /// Switches the receiver on or off under a caller-chosen command name.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverIsOn_CreateCommand(UpaskReceiver Receiver, bool newValue, string commandName)
        {
            // The null check runs while the command is being built, so a missing target fails here
            // instead of inside the lambda later; the exception carries an empty parameter name,
            // as in every factory below.
            if (Receiver == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => Receiver.IsOn = newValue);
        }


        /// <summary>
        /// Changes the receiver's nominal bandwidth and pulls every frequency that depends on it
        /// back into the ranges allowed for the new bandwidth.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverNominalBandwidth_CreateCommand(UpaskReceiver Receiver, int newValue)
        {
            if (Receiver == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(Resources.UpaskSettingsCommand_ChangeUpaskRecieverNominalBandwidth, 
                () => 
                    {
                        // The bandwidth is assigned first because every lookup below is keyed by
                        // Receiver.NominalBandwidth; doing it later would clamp against the old
                        // ranges. newValue must be one of the FreqsMax keys for these lookups to
                        // succeed.
                        Receiver.NominalBandwidth = newValue;
                        // ToList copies the signals into a List so ForEach can be used;
                        // Max(Min(max, f), min) clamps f into [min, max], e.g. with a range of
                        // 300..3400 a frequency of 4000 becomes 3400 and 100 becomes 300.
                        Receiver.Signals.ToList().ForEach(s => 
                        {
                            s.Frequency1 = Math.Max(
                                Math.Min(UpaskStaticData.FreqsMax[Receiver.NominalBandwidth], s.Frequency1),
                                UpaskStaticData.FreqsMin[Receiver.NominalBandwidth]);

                            s.Frequency2 = Math.Max(
                                Math.Min(UpaskStaticData.FreqsMax[Receiver.NominalBandwidth], s.Frequency2),
                                UpaskStaticData.FreqsMin[Receiver.NominalBandwidth]);
                        });

                        // The central-frequency limits are found by position, not by key: the
                        // index of the bandwidth among FreqsMax keys, in enumeration order,
                        // selects the row of CentralFreqs, whose element 0 is the lower and
                        // element 1 the upper bound. If the bandwidth is the second key, row 1 is
                        // used, so CentralFreqs rows must follow the same order as FreqsMax keys.
                        int min_cf = UpaskStaticData.CentralFreqs[UpaskStaticData.FreqsMax.Select(x => x.Key).ToList().IndexOf(Receiver.NominalBandwidth)][0];
                        int max_cf = UpaskStaticData.CentralFreqs[UpaskStaticData.FreqsMax.Select(x => x.Key).ToList().IndexOf(Receiver.NominalBandwidth)][1];
                        // Min(max, Max(min, x)) is the same clamp written the other way round; a
                        // central frequency already inside [min_cf, max_cf] is kept unchanged.
                        Receiver.CentralFreq = Math.Min(max_cf, Math.Max(min_cf, Receiver.CentralFreq));

                        // The secure-signal frequency is clamped into the same per-bandwidth range
                        // as the signal frequencies.
                        Receiver.SecureSignalFreq = Math.Min(
                            UpaskStaticData.FreqsMax[Receiver.NominalBandwidth], 
                            Math.Max(UpaskStaticData.FreqsMin[Receiver.NominalBandwidth], Receiver.SecureSignalFreq));

                        // The telemechanic frequency is clamped into that range too, taking the
                        // value read from Receiver.Telemechanic as its input.
                        Receiver.TelemechanicFreq = Math.Min(
                            UpaskStaticData.FreqsMax[Receiver.NominalBandwidth],
                            Math.Max(UpaskStaticData.FreqsMin[Receiver.NominalBandwidth], Receiver.Telemechanic));
                    }
            );
        }


        /// <summary>
        /// Sets the central frequency exactly as given; unlike the bandwidth command, no range
        /// clamping is applied here.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverCentralFreq_CreateCommand(UpaskReceiver Receiver, double newValue, string commandName)
        {
            if (Receiver == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => Receiver.CentralFreq = newValue);
        }


        /// <summary>
        /// Sets the telemechanic frequency as given, under a fixed resource name.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverTelemechanicFreq_CreateCommand(UpaskReceiver Receiver, int newValue)
        {
            if (Receiver == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(Resources.UpaskSettingsCommand_ChangeUpaskRecieverTelemechanicFreq, () => Receiver.TelemechanicFreq = newValue);
        }


        /// <summary>
        /// Sets receiver sensitivity without range checks.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverSensitivity_CreateCommand(UpaskReceiver Receiver, double newValue)
        {
            if (Receiver == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(Resources.UpaskSettingsCommand_ChangeUpaskRecieverSensitivity, () => Receiver.Sensitivity = newValue);
        }


        /// <summary>
        /// Toggles spectrum inversion for the receiver.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverSpectrumIsInverse_CreateCommand(UpaskReceiver Receiver, bool newValue)
        {
            if (Receiver == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(Resources.UpaskSettingsCommand_ChangeUpaskRecieverSpectrumIsInverse, () => Receiver.SpectrumIsInverse = newValue);
        }


        /// <summary>
        /// Toggles the receiver attenuator.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverAttenuatorIsOn_CreateCommand(UpaskReceiver Receiver, bool newValue)
        {
            if (Receiver == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(Resources.UpaskSettingsCommand_ChangeUpaskRecieverAttenuatorIsOn_CreateCommand_Вкл_выкл_аттенюатора, () => Receiver.AttenuatorIsOn = newValue);
        }


        /// <summary>
        /// The level-control command writes to ReceiverLevel.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverLevelControl_CreateCommand(UpaskReceiver Receiver, double newValue)
        {
            if (Receiver == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(Resources.UpaskSettingsCommand_ChangeUpaskRecieverLevelControl, () => Receiver.ReceiverLevel = newValue);
        }


        /// <summary>
        /// The warning-level, noise-level and blocking-time setters below all take their display
        /// name from the caller.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverSecureSignStockWarningLevel_CreateCommand(UpaskReceiver Receiver, double newValue, string commandName)
        {
            if (Receiver == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => Receiver.SecureSignStockWarningLevel = newValue);
        }


        public ICzgCommand ChangeUpaskReceiverWarningSignalNoiseLevel_CreateCommand(UpaskReceiver Receiver, double newValue, string commandName)
        {
            if (Receiver == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => Receiver.WarningSignalNoiseLevel = newValue);
        }


        public ICzgCommand ChangeUpaskReceiverBlockSignalNoiseLevel_CreateCommand(UpaskReceiver Receiver, double newValue, string commandName)
        {
            if (Receiver == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => Receiver.BlockSignalNoiseLevel = newValue);
        }

        /// <summary>
        /// The display name is a resource pattern filled with the Transceiver label under the
        /// current culture.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverTelemechanic_CreateCommand(UpaskReceiver Receiver, int newValue)
        {
            if (Receiver == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskRecieverTelemechanic, Resources.Transceiver), 
                () => Receiver.Telemechanic = newValue);
        }


        /// <summary>
        /// The blocking time is a byte, so callers are limited to 0..255 by the parameter type.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverSignalNoiseBlockingTime_CreateCommand(UpaskReceiver Receiver, byte newValue, string commandName)
        {
            if (Receiver == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => Receiver.SignalNoiseBlockingTime = newValue);
        }
        #endregion

        #region Передатчик УПАСК

        /// <summary>
        /// Sets the transmitter's telemechanic value; the name is formatted the same way as the
        /// receiver's version.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterTelemechanic_CreateCommand(UpaskTransmitter trans, int newValue)
        {
            if (trans == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskTransmitterTelemechanic, Resources.Transceiver), 
                () => trans.Telemechanic = newValue);
        }

        
        /// <summary>
        /// Sets the command level and derives LowTrackingLevel from it in the same step, so the two
        /// never get out of step through this command.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterSecureSignCmdLevel_CreateCommand(UpaskTransmitter trans, int newValue)
        {
            if (trans == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSecureSignCmdLevel, () =>
                {
                    trans.SecureSignCmdLevel = newValue;
                    // The mapping reads the property back after assignment: -12 gives 3, -9 gives
                    // 2, and any other level, e.g. -6 or 0, gives 1.
                    trans.LowTrackingLevel = (trans.SecureSignCmdLevel == -12) ? 3 : ((trans.SecureSignCmdLevel == -9) ? 2 : 1);
                });
        }

        /// <summary>
        /// Flags digital transmission on the receiver.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverDigitalTrans_CreateCommand(UpaskReceiver Receiver, bool newValue, string commandName)
        {
            if (Receiver == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => Receiver.DigitalTrans = newValue);
        }

        /// <summary>
        /// Flags digital reception on the transmitter.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterDigitalRecieve_CreateCommand(UpaskTransmitter trans, bool newValue, string commandName)
        {
            if (trans == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => trans.DigitalReceive = newValue);
        }

        /// <summary>
        /// Turns output-level control on or off.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterOutLevelControl_CreateCommand(UpaskTransmitter trans, bool newValue)
        {
            if (trans == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(Resources.UpaskSettingsCommand_ChangeUpaskTransmitterOutLevelControl, () => trans.OutLevelControl = newValue);
        }

		/// <summary>
		/// Marks the receiver blocked or unblocked.
		/// </summary>
		public ICzgCommand ChangeUpaskReceiverIsBlocked_CreateCommand(UpaskReceiver Receiver, bool newValue, string commandName)
		{
			if (Receiver == null)
				throw new ArgumentNullException(string.Empty);

			return CreateCommand(commandName, () => Receiver.IsBlocked = newValue);
		}

		/// <summary>
		/// Sets the receiver's secure-signal frequency as given; only the bandwidth command clamps
		/// it.
		/// </summary>
		public ICzgCommand ChangeUpaskReceiverSecureSignalFreq_CreateCommand(UpaskReceiver Receiver, int newValue)
		{
			if (Receiver == null)
				throw new ArgumentNullException(string.Empty);

			return CreateCommand(Resources.UpaskSettingsCommand_ChangeUpaskRecieverSecureSignalFreq, () => Receiver.SecureSignalFreq = newValue);
		}

		/// <summary>
		/// Restores defaults for a whole receiver signal list; type only picks the label in the
		/// command name and defaults to Upask.
		/// </summary>
		public ICzgCommand SetUpaskReceiverDefaultValues_CreateCommand(UpaskReceiverSignalList signals, UPASKTypeBlock type = UPASKTypeBlock.Upask)
		{
			if (signals == null)
				throw new ArgumentNullException(string.Empty);
			// Label choice: Upask gives Transceiver, DigitalProcessUnit gives DigitalTransceiver,
			// and any other value falls through to DigitalLineInterface.
			var typeName = type == UPASKTypeBlock.Upask
				? Resources.Transceiver
				: type == UPASKTypeBlock.DigitalProcessUnit ? Resources.DigitalTransceiver : Resources.DigitalLineInterface;


			// The reset itself is delegated to the list's SetDefaultSettings with true.
			return CreateCommand(
				string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_SetUpaskRecieverDefaultValues, typeName), 
				() => signals.SetDefaultSettings(true));
		}

		#endregion

        #region Сигналы УПАСК

        /// <summary>
        /// Switches the transmitter on or off under the caller's name.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterIsOn_CreateCommand(UpaskTransmitter transmitter, bool newValue, string commandName)
        {
            if (transmitter == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => transmitter.IsOn = newValue);
        }

        /// <summary>
        /// Transmitter counterpart of the receiver bandwidth command, clamping signal frequencies
        /// and the transmitter's dependent frequencies to the new bandwidth's ranges.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterNominalBandwidth_CreateCommand(UpaskTransmitter transmitter, int newValue)
        {
            if (transmitter == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(Resources.UpaskSettingsCommand_ChangeUpaskTransmitterNominalBandwidth, () =>
            {
                // Assigned before the loop so that every lookup below uses the new bandwidth.
                transmitter.NominalBandwidth = newValue;
                // Here the central, secure-signal and telemechanic clamps sit inside the
                // per-signal loop, so they run once per signal and are not run at all when Signals
                // is empty.
                transmitter.Signals.ToList().ForEach(s =>
                {
                    s.Frequency1 = Math.Max(
                        Math.Min(UpaskStaticData.FreqsMax[transmitter.NominalBandwidth], s.Frequency1),
                        UpaskStaticData.FreqsMin[transmitter.NominalBandwidth]);

                    s.Frequency2 = Math.Max(
                        Math.Min(UpaskStaticData.FreqsMax[transmitter.NominalBandwidth], s.Frequency2),
                        UpaskStaticData.FreqsMin[transmitter.NominalBandwidth]);

                    // Same positional lookup as in the receiver version: the bandwidth's index
                    // among FreqsMax keys selects the CentralFreqs row holding [min, max].
                    int min_cf = UpaskStaticData.CentralFreqs[UpaskStaticData.FreqsMax.Select(x => x.Key).ToList().IndexOf(transmitter.NominalBandwidth)][0];
                    int max_cf = UpaskStaticData.CentralFreqs[UpaskStaticData.FreqsMax.Select(x => x.Key).ToList().IndexOf(transmitter.NominalBandwidth)][1];
                    transmitter.CentralFreq = Math.Min(max_cf, Math.Max(min_cf, transmitter.CentralFreq));

                    // Clamps the secure-signal frequency into the bandwidth range.
                    transmitter.SecureSignalFreq = Math.Min(
                        UpaskStaticData.FreqsMax[transmitter.NominalBandwidth],
                        Math.Max(UpaskStaticData.FreqsMin[transmitter.NominalBandwidth], transmitter.SecureSignalFreq));

                    // Clamps the telemechanic frequency, using transmitter.Telemechanic as the
                    // input value.
                    transmitter.TelemechanicFreq = Math.Min(
                        UpaskStaticData.FreqsMax[transmitter.NominalBandwidth],
                        Math.Max(UpaskStaticData.FreqsMin[transmitter.NominalBandwidth], transmitter.Telemechanic));
                });
            });
        }

        /// <summary>
        /// Sets the transmitter central frequency without clamping.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterCentralFreq_CreateCommand(UpaskTransmitter transmitter, double newValue, string commandName)
        {
            if (transmitter == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => transmitter.CentralFreq = newValue);
        }


        /// <summary>
        /// Toggles spectrum inversion for the transmitter.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterSpectrumIsInverse_CreateCommand(UpaskTransmitter transmitter, bool newValue)
        {
            if (transmitter == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSpectrumIsInverse, () => transmitter.SpectrumIsInverse = newValue);
        }


        /// <summary>
        /// Writes the command level directly; unlike the secure-sign level command it derives
        /// nothing else.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterCmdLevelControl_CreateCommand(UpaskTransmitter transmitter, double newValue)
        {
            if (transmitter == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(Resources.UpaskSettingsCommand_ChangeUpaskTransmitterCmdLevelControl, () => transmitter.CmdLevel = newValue);
        }


        /// <summary>
        /// The alarm and fault secure-signal levels below are plain assignments named by the
        /// caller.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterAlarmSecureSignLevel_CreateCommand(UpaskTransmitter transmitter, double newValue, string commandName)
        {
            if (transmitter == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => transmitter.AlarmSecureSignLevel = newValue);
        }


        public ICzgCommand ChangeUpaskTransmitterFaultSecureSignalLevel_CreateCommand(UpaskTransmitter transmitter, double newValue, string commandName)
        {
            if (transmitter == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => transmitter.FaultSecureSignalLevel = newValue);
        }


        /// <summary>
        /// Sets the transmitter's secure-signal frequency as given.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterSecureSignalFreq_CreateCommand(UpaskTransmitter transmitter, int newValue)
        {
            if (transmitter == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSecureSignalFreq, () => transmitter.SecureSignalFreq = newValue);
        }


        /// <summary>
        /// Sets the tracking-without-limit flag on the transmitter.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterTrackingCmdWithoutLimit_CreateCommand(UpaskTransmitter transmitter, bool newValue, string commandName)
        {
            if (transmitter == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => transmitter.TrackingCmdWithoutLimit = newValue);
        }


        /// <summary>
        /// Sets the transmitter telemechanic frequency under a fixed resource name.
        /// </summary>
        public ICzgCommand ChangeUpaskTelemechanicFreq_CreateCommand(UpaskTransmitter transmitter, int newValue)
        {
            if (transmitter == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(Resources.UpaskSettingsCommand_ChangeUpaskTransmitterTelemechanicFreq, () => transmitter.TelemechanicFreq = newValue);
        }


        /// <summary>
        /// Restores defaults for a transmitter signal list, with the same label choice as the
        /// receiver version.
        /// </summary>
        public ICzgCommand SetUpaskTransmitterDefaultValues_CreateCommand(UpaskTransmitterSignalList signals, 
			UPASKTypeBlock type = UPASKTypeBlock.Upask)
        {
            if (signals == null)
                throw new ArgumentNullException(string.Empty);
			// Upask gives Transceiver, DigitalProcessUnit gives DigitalTransceiver, anything else
			// DigitalLineInterface.
			var typeName = type == UPASKTypeBlock.Upask
				? Resources.Transceiver
				: type == UPASKTypeBlock.DigitalProcessUnit ? Resources.DigitalTransceiver : Resources.DigitalLineInterface;

            return CreateCommand(
				string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_SetUpaskTransmitterDefaultValues, typeName), 
				() => signals.SetDefaultSettings(true));
        }

        #endregion
        
        #region Сигналы передачи УПАСК

        /// <summary>
        /// Stores the name exactly as given; no trimming or emptiness check happens here.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverSignalCmdName_CreateCommand(UpaskReceiverSignal signal, string newValue, string commandName)
        {
            if (signal == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => signal.SignalName = newValue);
        }


        /// <summary>
        /// Sets the signal's in/out flag.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverSignalInOut_CreateCommand(UpaskReceiverSignal signal, bool newValue, string commandName)
        {
            if (signal == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => signal.InOut = newValue);
        }


        /// <summary>
        /// Sets per-signal digital transmission.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverSignalDigitalTransmission_CreateCommand(UpaskReceiverSignal signal, bool newValue, string commandName)
        {
            if (signal == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => signal.DigitalTransmission = newValue);
        }


        /// <summary>
        /// Sets per-signal digital reception on a transmitter signal.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterSignalDigitalRecieve_CreateCommand(UpaskTransmitterSignal signal, bool newValue, string commandName)
        {
            if (signal == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => signal.DigitalReceive = newValue);
        }


        /// <summary>
        /// Sets one signal's reaction delay; see the ForAll variant for the whole list.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverSignalReactionDelay_CreateCommand(UpaskReceiverSignal signal, int newValue, string commandName)
        {
            if (signal == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => signal.ReactionDelay = newValue);
        }


        /// <summary>
        /// Stores the command number for reassignment as given.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverCommandNumForReassign_CreateCommand(UpaskReceiverSignal signal, int newValue, string commandName)
        {
            if (signal == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => signal.CommandNumForReassign = newValue);
        }

        /// <summary>
        /// Applies one reaction delay to every signal in the list; ToList copies the list so
        /// ForEach can be used, and an empty list leaves nothing changed.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverSignalReactionDelayForAll_CreateCommand(UpaskReceiverSignalList signals, int newValue, string commandName)
        {
            if (signals == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => signals.ToList().ForEach(x => x.ReactionDelay = newValue));
        }


        /// <summary>
        /// Clamps the requested frequency into the receiver's current bandwidth range before
        /// storing it, e.g. 5000 against a 300..3400 range is stored as 3400.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverSignalFrequency1_CreateCommand(UpaskReceiver Receiver, UpaskReceiverSignal signal, int newValue)
        {
            if (signal == null)
                throw new ArgumentNullException(string.Empty);

            // Receiver.NominalBandwidth is read when the lambda runs, so a bandwidth change made
            // after building the command changes the clamp range.
            return CreateCommand(Resources.UpaskSettingsCommand_ChangeUpaskRecieverSignalFrequency1, 
                () => signal.Frequency1 = Math.Max(
                    Math.Min(UpaskStaticData.FreqsMax[Receiver.NominalBandwidth], newValue), 
                    UpaskStaticData.FreqsMin[Receiver.NominalBandwidth]));
        }


        /// <summary>
        /// Same clamp as above, applied to Frequency2.
        /// </summary>
        public ICzgCommand ChangeUpaskReceiverSignalFrequency2_CreateCommand(UpaskReceiver Receiver, UpaskReceiverSignal signal, int newValue)
        {
            if (signal == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(Resources.UpaskSettingsCommand_ChangeUpaskRecieverSignalFrequency1, 
                () => signal.Frequency2 = Math.Max(
                    Math.Min(UpaskStaticData.FreqsMax[Receiver.NominalBandwidth], newValue),
                    UpaskStaticData.FreqsMin[Receiver.NominalBandwidth]));
        } 
        
        
        /// <summary>
        /// Stores the transmitter signal name as given.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterSignalCmdName_CreateCommand(UpaskTransmitterSignal signal, string newValue, string commandName)
        {
            if (signal == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => signal.SignalName = newValue);
        }


        /// <summary>
        /// Links the signal to an input source described by a block, a bit index within it and an
        /// imos object.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterSignalInputLink_CreateCommand(UpaskTransmitterSignal signal, CzgBlock2 block, 
            int bitIndex, CZGLib.CZG2.Matrix.CzgImos2 imos, string commandName)
        {
            if (signal == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () =>
            {
                // All three link fields are assigned before the owner is notified, so the
                // notification sees the complete new link.
                signal.LinkedBlock = block;
                signal.BlockBitIndex = bitIndex;
                signal.LinkedImos = imos;

                // The owning list re-registers linked signals after the change.
                signal.Owner.SetRegistrationLinkSignal();
            });
        }


        /// <summary>
        /// Sets the transmitter signal's in/out flag.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterSignalInOut_CreateCommand(UpaskTransmitterSignal signal, bool newValue, string commandName)
        {
            if (signal == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => signal.InOut = newValue);
        }


        /// <summary>
        /// Moves a signal to another group, gives it the lowest free priority there, and repairs a
        /// gap left in the group it came from.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterSignalGroup_CreateCommand(UpaskTransmitterSignal signal, int newValue, string commandName)
        {
            if (signal == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () =>
            {
                // signalGroup is a lazy query over signal.Owner, so each later use re-evaluates
                // membership against current Group values.
                var signalGroup = signal.Owner.Where(x => x.Group == newValue);
                // Lowest free priority: Range(1, count + 1) minus the priorities in use, then Min.
                // With priorities 1, 2, 4 (count 3) the candidates 1..4 leave 3; with 1, 2, 3 they
                // leave 4. Because count + 1 candidates face at most count used values, at least
                // one is always free and Min never sees an empty sequence.
                int priority = Enumerable.Range(1, signalGroup.Count() + 1)
                    .Except(signalGroup.Select(x => x.Priority)).Min();

                // The group is changed only after the free priority is computed for the target
                // group.
                signal.Group = newValue;
                signal.Priority = priority;

                // 1 - Group picks the other group, so groups are expected to be 0 and 1; because
                // the query is lazy, it already excludes the moved signal.
                signalGroup = signal.Owner.Where(x => x.Group == 1 - signal.Group);
                // A signal whose priority exceeds the group's new size points at a gap, e.g. the
                // group held 1, 2, 3, the signal with 2 left, and the one with 3 now exceeds a
                // count of 2.
                UpaskTransmitterSignal unsettedSignal = signalGroup
                    .FirstOrDefault(x => x.Priority > signalGroup.Count());

                // Continuing the example: candidates 1..3 minus {1, 3} leave 2, so the
                // out-of-range signal is moved down to 2.
                priority = Enumerable.Range(1, signalGroup.Count() + 1)
                    .Except(signalGroup.Select(x => x.Priority)).Min();

                // When no signal exceeds the count, the priorities are left alone.
                if (unsettedSignal != null)
                    unsettedSignal.Priority = priority;
            });
        }


        /// <summary>
        /// Sets a signal's priority and swaps with any sibling in the same group that already holds
        /// that value.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterSignalPriority_CreateCommand(UpaskTransmitterSignal signal, int newValue, string commandName)
        {
            if (signal == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () =>
            {
                // Owner?. means that with no owner there is nothing to search and the priority is
                // simply set.
                UpaskTransmitterSignal unsetSignal = signal.Owner?.FirstOrDefault(x => x != signal && x.Priority == newValue && x.Group == signal.Group);

                // The sibling takes the old priority before it is overwritten, e.g. A=1 and B=3 in
                // one group, A set to 3 leaves B at 1; reversing these steps would lose A's old
                // value.
                if (unsetSignal != null)
                    unsetSignal.Priority = signal.Priority;

                signal.Priority = newValue;
            });
        }

        
        /// <summary>
        /// Sets one signal's transfer duration as given.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterSignalTransferDuration_CreateCommand(UpaskTransmitterSignal signal, int newValue, string commandName)
        {
            if (signal == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () => signal.TransferDuration = newValue);
        }


        /// <summary>
        /// Sets the transfer duration on many signals at once.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterSignalTransferDurationForAll_CreateCommand(UpaskTransmitterSignalList signals, int newValue, string commandName)
        {
            if (signals == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () =>
            {
                // In Upask blocks, signals with TrackingCmd set are skipped, because the
                // tracking-command command below gives them their own duration; other block types
                // update every signal.
                if (signals.BlockType == UPASKTypeBlock.Upask)
                    signals.Where(x => !x.TrackingCmd).Each(x => x.TransferDuration = newValue);
                else
                    signals.Each(x => x.TransferDuration = newValue);
            });
        }


        /// <summary>
        /// Toggles the tracking-command flag and, in Upask blocks, resets the transfer duration to
        /// match.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterSignalTrackingCmd_CreateCommand(UpaskTransmitterSignal signal, bool newValue, string commandName)
        {
            if (signal == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(commandName, () =>
            {
                // The flag is set first because the duration choice below reads it back.
                signal.TrackingCmd = newValue;
                // On: duration is the limit's DefaultValue string parsed as an int under the
                // current culture, which throws FormatException if it isn't an integer. Off: the
                // transmitter-wide TransferDurationAllCommand reached through the owner chain.
                // Other block types keep their duration.
                if (signal.Owner.BlockType == UPASKTypeBlock.Upask)
                    signal.TransferDuration = signal.TrackingCmd
                        ? int.Parse(UpaskStaticData.TransferDurationWithTrackingCmdLimit.DefaultValue,
                            System.Globalization.CultureInfo.CurrentCulture)
                        : signal.Owner.Owner.UpaskSettings.Transmitter.TransferDurationAllCommand;
            });
        }


        /// <summary>
        /// Clamps the requested frequency into the transmitter's current bandwidth range, read when
        /// the lambda runs.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterSignalFrequency1_CreateCommand(UpaskTransmitter transmitter, UpaskTransmitterSignal signal, int newValue)
        {
            if (signal == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalFrequency1, () => 
                signal.Frequency1 = Math.Max(
                    Math.Min(UpaskStaticData.FreqsMax[transmitter.NominalBandwidth], newValue), 
                    UpaskStaticData.FreqsMin[transmitter.NominalBandwidth]));
        }


        /// <summary>
        /// Same clamp as above, applied to Frequency2 of a transmitter signal.
        /// </summary>
        public ICzgCommand ChangeUpaskTransmitterSignalFrequency2_CreateCommand(UpaskTransmitter transmitter, UpaskTransmitterSignal signal, int newValue)
        {
            if (signal == null)
                throw new ArgumentNullException(string.Empty);

            return CreateCommand(Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalFrequency1, () => 
                signal.Frequency2 = Math.Max(
                    Math.Min(UpaskStaticData.FreqsMax[transmitter.NominalBandwidth], newValue),
                    UpaskStaticData.FreqsMin[transmitter.NominalBandwidth]));
        }

        #endregion
    }
}
