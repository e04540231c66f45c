/*
 * Corrects a CzgConfig2 by bringing the UPASK signal rows of its matrix in line with the UPASK
 * transmitter and receiver settings, and leaves other configuration types untouched. Correct
 * passes the configuration to the overridable CorrectConfig, which calls CorrectUpaskData. With a
 * UPASK block present, surplus transmitter rows are removed. Where rows are missing entirely, one
 * row per receiver signal and one per transmitter signal are inserted at a computed position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZGConceptModel;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using System.Collections.ObjectModel;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Реализует конечный алгоритм коррекции КЗГ версии 4.5.0.9
    /// </summary>
    class CzgConfigLateCorrectorAlgorithm_4_5_0_9 : CzgConfigCorrectorAlgorithmBase
    {
        /// <summary>
        /// Корректирует КЗГ.
        /// </summary>
        /// <param name="czgConfig">Корректируемая конфигурация</param>
        public override void Correct(ICzgConfig czgConfig)
        {
            var czg2 = czgConfig as CzgConfig2;
            if (czg2 == null)
                return;

            CorrectConfig(czg2);
        }

        /// <summary>
        /// Корректирует конфигурацию КЗГ
        /// </summary>
        /// <param name="czgConfig">Корректируемая конфигурация</param>
        protected virtual void CorrectConfig(CzgConfig2 czgConfig)
        {
            CorrectUpaskData(czgConfig);
        }

        /// <summary>
        /// Метод добавляет сигналы интерфейсов передатчика и приёмника устройства УПАСК, если данные сигналы отсутствуют в матрице.
        /// </summary>
        /// <param name="czgConfig">Корректируемая конфигурация.</param>
        protected virtual void CorrectUpaskData(CzgConfig2 czgConfig)
        {
            // Without a UPASK block no rows are touched and batch mode is never entered.
            if (czgConfig.UpaskSettings.BlockType == UPASKBlockType.None)
                return;

            ReadOnlyCollection<CzgImos2> imosRows = czgConfig.Matrix.ImosList;

            // Batch mode brackets all the removals and inserts below; if the matrix is not a
            // CZGComponent, the edits run without it.
            var czgConfigComponent = czgConfig.GetComponent<ICzgMatrix>() as CZGComponent;
            if (czgConfigComponent != null)
                czgConfigComponent.BeginBatchChanging();

            List<UpaskTransmitterSignal> upaskTransmitSignals = czgConfig.UpaskSettings.Transmitter.Signals.ToList();
            List<CzgImos2> imosTransmitSignals = imosRows.Where(x => x.DiscreteSignal is CzgTransmitterDiscreteSignal).ToList();
            // Example: 5 transmitter rows and 3 UPASK transmitter signals give a delta of 2, so
            // the rows at positions 3 and 4 of the filtered list are removed; a zero or negative
            // delta removes nothing.
            int deltaOfTransSignals = imosTransmitSignals.Count - upaskTransmitSignals.Count;

            if (deltaOfTransSignals > 0)
            {
                List<CzgImos2> tranSignalsToDelete = imosTransmitSignals.GetRange(upaskTransmitSignals.Count, deltaOfTransSignals).ToList();
                for (int i = (tranSignalsToDelete.Count - 1); i >= 0; i--)
                    czgConfig.Matrix.RemoveRow(tranSignalsToDelete[i]);
            }

            List<UpaskReceiverSignal> upaskRecSignals = czgConfig.UpaskSettings.Receiver.Signals.ToList();
            List<CzgImos2> imosRecSignals = imosRows.Where(x => x.DiscreteSignal is CzgTransDigitalSignal).ToList();

            // Receiver rows are added only when none exist yet; an incomplete set is left as it
            // is.
            if (!imosRecSignals.Any() && upaskRecSignals.Any())
            {
                // Default position: the first row GetListStartedByType gives for
                // RecDigitalUpaskSignal, else the first for LogicalSignal, else the count of
                // non-flex rows.
                CzgImos2 firstLogicalSignal = CzgDiscreteSignal.GetListStartedByType(imosRows, CzgDiscreteSignalType.RecDigitalUpaskSignal).FirstOrDefault();
                int recDigitalUpaskSignalIndex;

                if (firstLogicalSignal == null)
                {
                    CzgImos2 firstSignalWithLogicType = CzgDiscreteSignal.GetListStartedByType(imosRows, CzgDiscreteSignalType.LogicalSignal).FirstOrDefault();
                    recDigitalUpaskSignalIndex = firstSignalWithLogicType?.Index ?? imosRows.Count(x => !x.IsFlex);
                }
                else
                    recDigitalUpaskSignalIndex = firstLogicalSignal.Index;

                // This overrides the position with the slot right after the last non-flex row,
                // e.g. 8 when that row has index 7, or 0 when no non-flex row exists.
                if (czgConfig.AddImosSignalsToEnd) //если true, то в конец
                {
                    var lastStandardSignal = imosRows.LastOrDefault(item => !item.IsFlex);
                    recDigitalUpaskSignalIndex = lastStandardSignal != null ? lastStandardSignal.Index + 1 : 0;
                }

                int i = 1;
                foreach (var signal in upaskRecSignals)
                {
                    // The index grows with each insert, so the new rows stay contiguous and in
                    // signal order.
                    CzgImos2 imos = czgConfig.Matrix.InsertRow(recDigitalUpaskSignalIndex++).Imos;
                    imos.Name = string.Format(CultureInfo.CurrentUICulture, Resources.UpaskReciever_DigitalCmdTrans, i);
                    // i is incremented only here, so the name and FS address of a row carry the
                    // same number, starting at 1.
                    imos.FSAddress = string.Format(CultureInfo.CurrentUICulture, Resources.UpaskReciever_HF_R_RT_, i++);
                    imos.DiscreteSignal = new CzgTransDigitalSignal(signal);
                }
            }

            List<CzgImos2> imosDigitalSignals = imosRows.Where(x => x.DiscreteSignal is CzgRecDigitalSignal).ToList();

            if (!imosDigitalSignals.Any() && upaskTransmitSignals.Any())
            {
                // Here the default position is the first LogicalSignal row, else the end of the
                // whole row list.
                int transDigitalUpaskSignalIndex = CzgDiscreteSignal.GetListStartedByType(imosRows, CzgDiscreteSignalType.LogicalSignal).FirstOrDefault()?.Index ?? imosRows.Count;

                if (czgConfig.AddImosSignalsToEnd) //если true, то в конец
                {
                    var lastStandardSignal = imosRows.LastOrDefault(item => !item.IsFlex);
                    transDigitalUpaskSignalIndex = lastStandardSignal != null ? lastStandardSignal.Index + 1 : 0;
                }

                int i = 1;
                foreach (var item in upaskTransmitSignals)
                {
                    CzgImos2 imos = czgConfig.Matrix.InsertRow(transDigitalUpaskSignalIndex++).Imos;
                    imos.Name = string.Format(CultureInfo.CurrentUICulture, Resources.UpaskTransmitter_DigitalCmdRec, i);
                    imos.FSAddress = string.Format(CultureInfo.CurrentUICulture, Resources.UpaskTransmitter_HF_T_RT_, i++);
                    imos.DiscreteSignal = new CzgRecDigitalSignal(item);
                }
            }

            if (czgConfigComponent != null)
                czgConfigComponent.EndBatchChanging();
        }
    }
}
