/*
 * Checks the UPASK part of a CZG2 configuration and adds error messages to the verification
 * result, some with a resolver that can correct the data. Verify runs its checks in order. First
 * it looks for repeated signal priorities inside transmitter groups, then for UPASK blocks that
 * may not be used together, then for digital process signal counts against the block and the
 * command matrix. Last come signal and time-slot checks for each line interface, run only for
 * digital interface units. The two resolver factories either rebuild the digital signal lists from
 * the digital process block or remove matrix command bindings to interface signals.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    public class UPASKParametersVeryficationRule : CzgConfigVerificationRule
    {
        #region Overrides of CzgConfigVerificationRule

        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var cfg = czgConfig as CzgConfig2;
            if (cfg == null || cfg.CzgVersion < "4.5.0.9")
                return;

            if (cfg.UpaskSettings?.HasTransmitter == true || cfg.UpaskDigitalSettings?.HasTransmitter == true)
            {
                // Transmitter signals are grouped by Group, and a group fails when two of its
                // signals share a Priority.
                var distinctList = cfg.UpaskSettings.Transmitter.Signals.GroupBy(x => x.Group).ToList();
                var transmitterDigitalDistinctGroup = cfg.UpaskDigitalSettings?.Transmitter.Signals.GroupBy(x => x.Group).ToList();

                // Because && binds tighter than ||, an error is raised in either of two cases: a
                // transceiver block exists and an analog group repeats a priority, or a digital
                // process block exists and its transmitter group list is null or repeats a
                // priority.
                if (cfg.BlockList.TransceiverBlock != null &&
                    distinctList.Any(x => x.GroupBy(s => s.Priority).Any(s => s.Count() > 1)) ||
                    cfg.BlockList.DigitalProcessBlock != null && (transmitterDigitalDistinctGroup is null ||
                        transmitterDigitalDistinctGroup.Any(x => x.GroupBy(s => s.Priority).Any(s => s.Count() > 1))))
                        verificationResult.AddErrorMessage(Resources.UPASKParametersVeryficationRule_Verify_UpaskSamePriorityInGroup);
            }

            var digitalProcessBlock = cfg.BlockList.DigitalProcessBlock;
            var lineInterfaceBlock = cfg.BlockList.LineInterfaceBlock;
            // A transceiver block may not be combined with a line interface block or a digital
            // process block, and the message is formatted with 1.
            if (cfg.BlockList.TransceiverBlock != null && (lineInterfaceBlock != null || digitalProcessBlock != null))
                verificationResult.AddErrorMessage(string.Format(Resources.UpaskBlocksView2_AddOnlyOneBlock, 1));

            #region Верификация УПАСК цифровой поцесс

            if (cfg.HFPPSupported() && digitalProcessBlock != null)
            {
                var receiverSignals = cfg.UpaskDigitalSettings.Receiver.Signals.ToList();
                var transmitterSignals = cfg.UpaskDigitalSettings.Transmitter.Signals.ToList();

                // With the HFT function, any receiver or transmitter signal is an error, and the
                // count checks in the else branch are skipped.
                if (digitalProcessBlock.Function == UPASKFunction.HFT && (cfg.UpaskDigitalSettings.Receiver.Signals.Any() || cfg.UpaskDigitalSettings.Transmitter.Signals.Any()))
                    verificationResult.AddErrorMessage(Resources.DigitalUPASKParametersVeryficationRule_HFPPSignals, GetCorrectSignals());
                else
                {
                    var isHftKFunc = digitalProcessBlock.Function == UPASKFunction.HFT_K;
                    // For HFT_K, the block's SignalsCount and both signal lists must all equal
                    // MinSignalsCount.
                    if (isHftKFunc && (digitalProcessBlock.SignalsCount != digitalProcessBlock.MinSignalsCount || receiverSignals.Count != digitalProcessBlock.MinSignalsCount || transmitterSignals.Count != digitalProcessBlock.MinSignalsCount))
                        verificationResult.AddErrorMessage(Resources.DigitalUPASKParametersVeryficationRule_HFPPKSignals, GetCorrectSignals());

                    // The matrix must hold exactly one more transmitter IMOS entry than there are
                    // transmitter signals, so 8 signals need 9 entries. An empty transmitter list
                    // is not checked.
                    if (cfg.Matrix.ImosList.Count(x => x.DiscreteSignal is CzgTransmitterDiscreteSignal) - transmitterSignals.Count != 1 && transmitterSignals.Any())
                        verificationResult.AddErrorMessage(Resources.DigitalUpaskVerification_TransmitterSignalsNotValid, GetCorrectSignals());

                    // Receiver IMOS entries must exceed the receiver signals by 9 for HFT_K and by
                    // 1 otherwise. For example, HFT_K with 4 receiver signals needs 13 entries.
                    if (cfg.Matrix.ImosList.Count(x => x.DiscreteSignal is CzgReceiverDiscreteSignal) - receiverSignals.Count - (isHftKFunc ? 9 : 1) != 0 && receiverSignals.Any())
                        verificationResult.AddErrorMessage(Resources.DigitalUpaskVerification_ReceiverSignalsNotValid, GetCorrectSignals());

                    // For functions other than HFT_K, each list that is enabled by HasReceiver or
                    // HasTransmitter must have the block's SignalsCount.
                    if (!isHftKFunc && (receiverSignals.Count != digitalProcessBlock.SignalsCount && cfg.UpaskDigitalSettings.HasReceiver || transmitterSignals.Count != digitalProcessBlock.SignalsCount && cfg.UpaskDigitalSettings.HasTransmitter))
                        verificationResult.AddErrorMessage(Resources.DigitalUpaskVerification_BlockSignalCountNotEqualsCmdSignalsCount, GetCorrectSignals());
                }
            }

            #endregion Верификация УПАСК цифровой поцесс

            #region Верификация Интерфейсных модулей

            if (lineInterfaceBlock == null)
                return;

            if (!cfg.Client.IsDigitalInterfaceUnit)
                return;

            #region Верификация количества сигналов

            if (cfg.DIUSupported())
            {
                // Only interfaces with both Enable and EnableLineInterface set are checked, and
                // messages number them as Index + 1.
                foreach (var lineInterface in cfg.UpaskInterfaceSettings.LineInterfaces.Where(x => x.Enable))
                {
                    if (!lineInterface.GeneralParams.EnableLineInterface) continue;

                    #region Проверка количества Сигналов в интерфейсном модуле

                    if (lineInterface.GeneralParams.Signals.Count != lineInterfaceBlock.SignalsCount)
                        verificationResult.AddErrorMessage(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.LineInterfaceSettings_InCorrectSignalCount, lineInterface.Index + 1));

                    #endregion Проверка количества Сигналов в интерфейсном модуле

                    #region Проверка количества таймслотов в интерфейсном модуле

                    LineInterfaceTimeSlotList timeSlot = lineInterface.TimeSlotParams;

                    // The expected number of time slots is 12 when time-slot update is supported
                    // and 31 otherwise.
                    var correctTimeSlotCount = lineInterface.GeneralParams.IsTimeSlotUpdateSupported ? 12 : 31;
                    if (timeSlot.Count != correctTimeSlotCount)
                        verificationResult.AddErrorMessage(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.LineInterfaceSettings_InCorrectTimeSlotCount, lineInterface.Index + 1, correctTimeSlotCount));

                    #endregion Проверка количества таймслотов в интерфейсном модуле

                    #region Проверка заполненных таймслотов

                    // Collects the indices of used slots, meaning those with any command flag set
                    // or marked Telemehanic. The query is deferred, so it is evaluated again at
                    // each use below.
                    var context = timeSlot.Where(slot => 
                        (slot.FirstReservCommands_Param.Any(x => x.Value) || 
                         slot.Commands_Param.Any(x => x.Value) || 
                         slot.SecondReservCommands_Param.Any(x => x.Value)) ||
                         slot.Telemehanic)
                        .Select(x => x.Index);

                    if (lineInterface.GeneralParams.IsTimeSlotUpdateSupported)
                        context.Each(r =>
                        {
                            // The preceding slot is looked up by r - 1, so the code relies on a
                            // slot's Index matching its position in the list.
                            LineInterfaceTimeSlot t = r > 0 ? timeSlot[r - 1] : null;

                            // Every used slot after slot 0 needs a used predecessor, so used slots
                            // must run from the start without gaps. If slots 0 and 2 are used and
                            // slot 1 is empty, slot 2 adds an error, and each such slot adds its
                            // own message.
                            if (r > 0 &&
                                !t.FirstReservCommands_Param.Any(x => x.Value) &&
                                !t.Commands_Param.Any(x => x.Value) &&
                                !t.SecondReservCommands_Param.Any(x => x.Value) &&
                                !t.Telemehanic)
                                verificationResult.AddErrorMessage(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.LineInterfaceSettings_InCorrectTimeSlot, lineInterface.Index + 1));
                        });

                    #endregion Проверка заполненных таймслотов

                    // An interface may have at most one telemechanics slot.
                    if (context.Count(x => timeSlot[x].Telemehanic) > 1)
                        verificationResult.AddErrorMessage(Resources.LineInterfaceSettings_ErrorTelemehanicTimeSlot);
                }

                // Matrix user commands bound to a CP signal or to a line interface signal,
                // transmitter or not, are reported, and the attached resolver removes them.
                var matrixImosErrorBinds = cfg.UpaskInterfaceSettings.MatrixCommand.UserCommands.Where(x => x.UserCommand != null && ((x.UserCommand.IsCPSignal || x.UserCommand.DiscreteSignal is CzgTransmitterLineInterfaceSignal) || x.UserCommand.DiscreteSignal is CzgLineInterfaceSignal));
                if (matrixImosErrorBinds.Any())
                    verificationResult.AddErrorMessage(Resources.LineInterfaceSettings_MatrixImosError, GetRemoveErrMatrixImosBindings());
            }
            #endregion

            #endregion Верификация Интерфейсных модулей
        }

        /// <summary>
        /// Used by all the digital process checks: the resolver calls OnDigitalSignalsCountChanged
        /// with the configuration's current digital process block to rebuild the signal lists.
        /// </summary>
        private static CzgConfigVerificationErrorResolver GetCorrectSignals() => 
            new DelegateCzgConfigVerificationErrorResolver(czg => czg.UpaskDigitalSettings.DigitalProcessParams.OnDigitalSignalsCountChanged(czg.BlockList.DigitalProcessBlock, null), Resources.CorrectDigitalUpaskData_SignalListCorrected);

        private static CzgConfigVerificationErrorResolver GetRemoveErrMatrixImosBindings() =>
            new DelegateCzgConfigVerificationErrorResolver(czg =>
            {
                // Uses the same test as the check above. The matches are copied to a list first,
                // so the collection is not changed while it is being enumerated.
                var errCommandImos = czg.UpaskInterfaceSettings.MatrixCommand.UserCommands.Where(x => x.UserCommand != null && (x.UserCommand.IsCPSignal || x.UserCommand.DiscreteSignal is CzgTransmitterLineInterfaceSignal || x.UserCommand.DiscreteSignal is CzgLineInterfaceSignal)).ToList();
                czg.UpaskInterfaceSettings.MatrixCommand.UserCommands.RemoveItems(errCommandImos);
                
            }, Resources.CorrectMatrixErrorImosBindings);

        #endregion
    }
}
