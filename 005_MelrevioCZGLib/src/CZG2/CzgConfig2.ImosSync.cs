/*
 * Keeps the configuration's signal matrix rows in step with their sources: service signals from
 * the LZG configuration, receptor circuits from the block list, SSF and DSP state lists, keyboard
 * events, and incoming GOOSE registrator events. Each sync removes rows whose signal has left its
 * source and collects the signals that already have rows. It then inserts the missing ones at the
 * start of that signal type's block of rows, offset by their position in the source, or past the
 * end of the list when the block is empty. The SSF, DSP and GOOSE syncs then pair rows with
 * registrator events by position through SyncRegistatorEventsInImos. The receptor and keyboard
 * syncs wrap their edits in BeginBatchChanging and EndBatchChanging inside try/finally, so the
 * batch is closed even when an edit throws.
 */
namespace Melrevio.CZGLib.CZG2
{
    using Blocks;
    using CZG;
    using CZG.Registrator;
    using CZG.Version;
    using Syrotec.AltFXtension;
    using LZG2;
    using Matrix;
    using Properties;
    using Registrator;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    /// <summary>
    /// Базовый донастроечный файл версии 2 (v4).
    /// </summary>
    public partial class CzgConfig2 : CzgConfigBase
    {
        /// <summary>
        /// Загрузка директив сигнализации из ЛЗГ.
        /// </summary>
        /// <param name="isNeedReWrite">Необходимо ли перезаписать значения в Файле конфигурации.</param>
        public void LoadImosFromLzg(bool isNeedReWrite = false)
        {
            var matrix = Matrix;

            var rows = new List<CzgImos2>();
            // Row indexes whose registration is locked when the LZG version lacks register-default
            // data; used in the condition further down.
            var LESignalesImosNimbers = new List<int>() { 3, 14, 15 };

            if (isNeedReWrite)
            {
                // With rewrite requested, every service-signal and instrument-movement row is
                // dropped so the loop below recreates it with LZG defaults. ToList materialises
                // the rows before any are removed.
                rows = matrix.ImosList.Where(x => x.DiscreteSignal != null && x.DiscreteSignal.SignalType.In(CzgDiscreteSignalType.ServiceSignal, CzgDiscreteSignalType.InstrumentMovementOutput)).ToList();
                rows.Each(r => matrix.RemoveRow(r));
            }

            var isLzgHasRegisterDefault = LZGConfig.LZGVersion >= (CZGVersion)"4.1.1.1" && LZGConfig.LZGVersion < (CZGVersion)"5.0.0.0" ||
                                          LZGConfig.LZGVersion >= (CZGVersion)"5.0.0.3";

            foreach (var el in LZGConfig.ServiceSignalList)
            {
                // Newer LZG versions supply the label. Older ones get a resource prefix plus the
                // one-based index, so index 0 becomes prefix followed by "1".
                var labelName = 
(isLzgHasRegisterDefault 
? el.LogicLabelName 
: Resources.CzgConfigInitializationAlgorithm_4_1_0_0_InitializeImos_С + (el.Index + 1));

                // A row already holding this label is left as is. Without rewrite, existing rows
                // keep their settings and only absent labels are added.
                if (Matrix.ImosList.Any(x => x.FSAddress.Equals(labelName)))
                    continue;

                // The row is added under the LZG signal's own index.
                var row = Matrix.AddRow(el.Index);
                
                var imos = row.Imos;
                imos.Name = el.Name;
                // An empty label leaves the new row's default FSAddress in place.
                if (!String.IsNullOrEmpty(labelName))
                    imos.FSAddress = labelName;
                imos.DiscreteSignal = new CzgServiceSignalDiscreteSignal(el);
                // Default flags are copied only when the LZG service list carries them; otherwise
                // the row keeps the defaults it was created with.
                if (LZGConfig.ServiceSignalList.IsLZGFlagsExist)
                {
                    imos.Oscillography = el.OscillDefault;
                    imos.OscillographyStart0to1 = el.StartOscillDefault;
                    var regEvent = imos.RegistratorEvent;
                    // The default goes to journal registration when the registration journal is
                    // enabled, and to plain registration otherwise.
                    if (this.IsRegJournalEnabled())
                        regEvent.RegistrationState.SetJournalRegistration(el.RegisterDefault);
                    else
                        regEvent.RegistrationState.SetRegistration(el.RegisterDefault);
                    // Newer LZG versions lock registration per signal through AllowChangeRegister.
                    // Older ones lock it by the row's index, checked against the fixed list above.
                    if ((isLzgHasRegisterDefault && !el.AllowChangeRegister) || (!isLzgHasRegisterDefault && LESignalesImosNimbers.Contains(imos.Index)))
                        regEvent.RegistrationState.SetRegistrationEnable(false);
                    imos.TransferingToAsu = el.TransferingToAsuDefault;
                    imos.ExternalSignalization = el.AlarmSignalisationDefault;
                    imos.WarningSignalization = el.WarningSignalisationDefault;
                }
            }
        }

        /// <summary>
        /// Синхронизировать абстрактные входные дискретные сигналы с Матрицей.
        /// </summary>
        public void SyncDiscreteInputsSignals()
        {
            // With no blocks, nothing is synced and existing receptor-circuit rows stay.
            if (this.BlockList.IsEmpty())
                return;

            var circuits = this.BlockList.CustomReceptCircuits;

            // Maps each receptor-circuit row to its signal, so circuits can be matched against the
            // block list.
            var imoses = Matrix.ImosList
                .Where(i => i.DiscreteSignal is CzgReceptCircuitDiscreteSignal)
                .ToDictionary(x => x, x => x.DiscreteSignal as CzgReceptCircuitDiscreteSignal);

            try
            {
                Matrix.BeginBatchChanging();

                // Rows whose circuit is no longer in the block list are removed.
                imoses
                    .Where(x => x.Value.ReceptCircuit.NotIn(circuits))
                    .ToList()
                    .ForEach(x => Matrix.RemoveRow(x.Key));
                
                // The query is lazy and runs in the foreach after the removals. The removed rows'
                // circuits are absent from the circuits list, so they cannot match.
                var signalsToAdd = from c in circuits
                                   where !imoses.Values.Select(ds => ds.ReceptCircuit).Contains(c)
                                   select c;

                // Computed after removals. If the receptor block starts at row 10, circuit number
                // 2 is inserted at row 12. With no such rows, rows are placed at Count plus the
                // circuit's position.
                var startIndex = Matrix.ImosList
                                     .GetListStartedByType(CzgDiscreteSignalType.ReceptCircuit)
                                     ?.FirstOrDefault()
                                     ?.Index ?? Matrix.ImosList.Count;

                foreach (var signal in signalsToAdd)
                {
                    var circuitIndex = circuits.IndexOf(signal);
                    var imos = Matrix.InsertRow(startIndex + circuitIndex, false).Imos;
                    imos.Name_Param.Ru = signal.Name_Param.Ru;
                    imos.Name_Param.En = signal.Name_Param.En;
                    imos.Name = signal.Name;
                    // New rows start without an FS address.
                    imos.FSAddress = String.Empty;
                    imos.DiscreteSignal = new CzgReceptCircuitDirectDiscreteSignal(signal);
                }
            }
            finally
            {
                Matrix.EndBatchChanging();
            }
        }

        public void SyncSSFSignals()
        {
            // Only states allowed for display are kept. A displayable state that is not Allowed
            // keeps an existing row but gets no new one.
            var ssfStates = SSFStates.Where(x => x.LzgStateSSFSignal.AllowDisplayInARM)
                .ToList();
            
            //Удаляем сигналы которых нет в ЛЗГ
            var imosToRemove = Matrix.ImosList
                .Where(x => {var s = x.DiscreteSignal as CzgSSFDiscreteSignal; return s != null && !ssfStates.Contains(s.Signal); })
                .ToList();
            imosToRemove.ForEach(x => Matrix.RemoveRow(x));

            //Добавляем сигналы которых нет в файле конфигурации
            var addedSignals = Matrix.ImosList
                .Where(x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.SSFSignal)
                .Select(x => ((CzgSSFDiscreteSignal)x.DiscreteSignal).Signal)
                .ToList();

            var signalsToAdd = ssfStates
                .Where(x => !addedSignals.Contains(x) && x.LzgStateSSFSignal.Allowed)
                .ToList();

            var startIndex = Matrix.ImosList.GetListStartedByType(
                        CzgDiscreteSignalType.SSFSignal)
                        ?.FirstOrDefault()
                        ?.Index ?? Matrix.ImosList.Count;

            signalsToAdd.ForEach(x =>
            {
                // The offset is the state's position in the filtered ssfStates list, not in the
                // full SSFStates.
                var imos = Matrix.InsertRow(startIndex + ssfStates.IndexOf(x), false).Imos;
                imos.DiscreteSignal = new CzgSSFDiscreteSignal(x);
                imos.Name = Resources.CP + x.Name;
            });

            // Rows are re-read after insertion so their matrix order lines up with the SSF
            // registrator event order.
            var imosForSSF = Matrix.ImosList.Where(i => i.DiscreteSignal?.SignalType == CzgDiscreteSignalType.SSFSignal).ToList();
            var ssfEvents = Registrator["SSF"].DisplayRegistratorEvents;

            SyncRegistatorEventsInImos(imosForSSF, ssfEvents);
        }

        /// <summary>
        /// Синхронизация сигналов состояний ДСП с Матрицей
        /// </summary>
        public void SyncDSPSignals()
        {
            // Same rules as the SSF sync, applied to DSP states and the StateDSP registrator.
            var dspStates = DspStates.Where(x => x.LzgStateDspSignal.AllowDisplayInARM).ToList();

            //Удаляем сигналы которых нет в ЛЗГ
            var imosToRemove = Matrix.ImosList
                .Where(x => { var s = x.DiscreteSignal as CzgDSPDiscreteSignal; return s != null && !dspStates.Contains(s.Signal); })
                .ToList();
            imosToRemove.ForEach(x => Matrix.RemoveRow(x));

            //Добавляем сигналы которых нет в файле конфигурации
            var addedSignals = Matrix.ImosList
                .Where(x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.DSPSignal)
                .Select(x => ((CzgDSPDiscreteSignal)x.DiscreteSignal).Signal)
                .ToList();

            var signalsToAdd = dspStates
                .Where(x => !addedSignals.Contains(x) && x.LzgStateDspSignal.Allowed)
                .ToList();

            var startIndex = Matrix.ImosList.GetListStartedByType(
                        CzgDiscreteSignalType.DSPSignal)
                        ?.FirstOrDefault()
                        ?.Index ?? Matrix.ImosList.Count;

            signalsToAdd.ForEach(x =>
            {
                // The offset is the position within the filtered dspStates list.
                var imos = Matrix.InsertRow(startIndex + dspStates.IndexOf(x), false).Imos;
                imos.DiscreteSignal = new CzgDSPDiscreteSignal(x);
                imos.Name = Resources.FP + x.Name;
            });

            var imosForDSP = Matrix.ImosList.Where(i => i.DiscreteSignal?.SignalType == CzgDiscreteSignalType.DSPSignal).ToList();
            var dspEvents = Registrator["StateDSP"].DisplayRegistratorEvents;

            SyncRegistatorEventsInImos(imosForDSP, dspEvents);
        }

        private void SyncRegistatorEventsInImos(List<CzgImos2> imoses, List<ICZGRegistratorEvent> events)
        {
            // Pairs by position up to the shorter list. With 3 rows and 2 events, the third row
            // keeps its current event.
            for (int i = 0; i < Math.Min(imoses.Count, events.Count); i++)
            {
                var iMos = imoses[i];
                var inGooseSignal = iMos.DiscreteSignal as CzgInGooseSignal;
                // GOOSE-input rows take the event of their own signal instead of events[i].
                iMos.RegistratorEvent = (inGooseSignal != null ? inGooseSignal.Signal.RegistratratorEvent : events[i]);
            }
        }

        /// <summary>
        /// Синхронизировать сигналы клавиатуры с Матрицей.
        /// </summary>
        public void SyncKeyboardSignals()
        {
            var config = this;
            var imosList = config.Matrix.ImosList;
            // Keyboard events with an empty name are ignored, so rows pointing at them are removed
            // below.
            var realKeyboardEvents = config.LZGConfig.KeyboardEvents.Where(k => !string.IsNullOrEmpty(k.Name)).ToList();

            try
            {
                config.Matrix.BeginBatchChanging();

                var imosToRemove = imosList
                                .Where(x =>
                                {
                                    var keyboard = x.DiscreteSignal as CzgKeyboardSignal;
                                    return keyboard != null && !realKeyboardEvents.Contains(keyboard.Signal);
                                })
                                .ToList();
                imosToRemove.ForEach(x => config.Matrix.RemoveRow(x));

                // Holds the keyboard signals that already have rows. Events absent from it get new
                // rows.
                var toAdd = imosList.Where(x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.Keyboard)
                                .Select(x => (((CzgKeyboardSignal)x.DiscreteSignal)).Signal).ToList();

                var keyboardsToAdd = realKeyboardEvents.Where(x => !toAdd.Contains(x)).ToList();

                var insertIndex = imosList.GetListStartedByType(
                            CzgDiscreteSignalType.Keyboard)
                            ?.FirstOrDefault()
                            ?.Index ?? imosList.Count;

                keyboardsToAdd.ForEach(x =>
                {
                    // The offset is the event's own Index, not its position in the filtered list.
                    var imos = config.Matrix.InsertRow(insertIndex + x.Index, false).Imos;
                    imos.Name_Param.Ru = x.Name_Param.Ru;
                    imos.Name_Param.En = x.Name_Param.En;
                    imos.Name = x.Name;
                    imos.FSAddress = String.Empty;
                    imos.DiscreteSignal = new CzgKeyboardSignal(x);
                });
            }
            finally
            {
                config.Matrix.EndBatchChanging();
            }
        }

        public void SyncGooseInEventsInImos()
        {
            // Every selected row is a GOOSE-input signal, so the helper gives each row its own
            // signal's event. The GooseIn event list only limits how many rows are updated.
            var imos = Matrix.ImosList.Where(i => (i.DiscreteSignal is CzgInGooseSignal && i.DiscreteSignal.RegistrationEnabled())).ToList();
            var events = Registrator["GooseIn"].DisplayRegistratorEvents;

            SyncRegistatorEventsInImos(imos, events);
        }
    }
}
