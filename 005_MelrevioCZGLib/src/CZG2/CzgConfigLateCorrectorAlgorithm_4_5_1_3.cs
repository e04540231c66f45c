/*
 * Extends the previous late-correction step for a loaded module configuration. After the inherited
 * corrections it rebuilds the line-interface data and then re-sorts the diagnostic, error and
 * external-state signal rows. The UPASK override acts only when a digital process block exists: it
 * derives receiver and transmitter signal lists from the matrix rows (ImosList), adds missing
 * power-amplifier DSP states and the analog HF row, and inserts digital command rows when none
 * exist. Because lists are derived from the matrix rows and rows are also inserted into them, the
 * order of these steps matters.
 */
using System;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.UPASK;

using Melrevio.CZGLib.Properties;

using Syrotec.AltFXtension;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм поздей коррекции конфигурации модулей
    /// </summary>
    internal class CzgConfigLateCorrectorAlgorithm_4_5_1_3 : CzgConfigLateCorrectorAlgorithm_4_5_1_2
    {
        /// <summary>
        /// Пост-обработка конфигурации
        /// </summary>
        /// <param name="czgConfig">Конфиг</param>
        protected override void CorrectConfig(CzgConfig2 czgConfig)
        {
            // Runs the inherited corrections first, so the line-interface step and the final sort
            // both work on rows the earlier steps may have added or changed.
            base.CorrectConfig(czgConfig);
            CorrectLineInterfaceData(czgConfig);
            CorrectDiagErrExtStateSignals(czgConfig);
        }

        /// <summary>
        /// Коррекция параметров УПАСК
        /// </summary>
        /// <param name="czgConfig">Конфигурация</param>
        protected override void CorrectUpaskData(CzgConfig2 czgConfig)
        {
            base.CorrectUpaskData(czgConfig);

            var digUnit = czgConfig.BlockList.DigitalProcessBlock;

            // Without a digital process block, none of the UPASK digital correction below runs.
            if (digUnit != null)
            {
                // The signal list is regenerated when a receiver or transmitter is configured but
                // has no signals, or when the protect-service rows in the matrix don't match the
                // LZG list in count, e.g. 3 rows against 4 entries.
                if (czgConfig.UpaskDigitalSettings.HasReceiver && !czgConfig.UpaskDigitalSettings.Receiver.Signals.Any()
                    || czgConfig.UpaskDigitalSettings.HasTransmitter && !czgConfig.UpaskDigitalSettings.Transmitter.Signals.Any()
                    || czgConfig.Matrix.ImosList.Count(x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.DigitalProtectServiceSignal) != czgConfig.LZGConfig.DigitalProcessBlock.ProtectServiceSignals.Count)
                {
                    czgConfig.UpaskDigitalSettings.DigitalProcessParams.UpdateSignals(false);
                    LogInfo(Resources.CorrectDigitalUpaskData_SignalListCorrected);
                }

                // Each list below is built from the matrix rows of one signal type, using each
                // row's name parameter and FS address.
                czgConfig.UpaskDigitalSettings.Receiver.DiscreteSignals = czgConfig.Matrix.ImosList
                    .Where(x => x.DiscreteSignal is CzgReceiverDiscreteSignal)
                    .Select(imos => new DigitalProcessUnitServiceSignal(imos.Name_Param, imos.FSAddress, true));

                // The receiver takes the trans-digital rows, which are the command rows created
                // from receiver signals further down.
                czgConfig.UpaskDigitalSettings.Receiver.DiscreteDigitalSignals = czgConfig.Matrix.ImosList
                    .Where(x => x.DiscreteSignal is CzgTransDigitalSignal)
                    .Select(imos => new DigitalProcessUnitServiceSignal(imos.Name_Param, imos.FSAddress, true));

                czgConfig.UpaskDigitalSettings.Transmitter.DiscreteSignals = czgConfig.Matrix.ImosList
                    .Where(x => x.DiscreteSignal is CzgTransmitterDiscreteSignal)
                    .Select(imos => new DigitalProcessUnitServiceSignal(imos.Name_Param, imos.FSAddress, true));

                // The transmitter takes the rec-digital rows, which are the command rows created
                // from transmitter signals further down.
                czgConfig.UpaskDigitalSettings.Transmitter.DiscreteDigitalSignals = czgConfig.Matrix.ImosList
                    .Where(x => x.DiscreteSignal is CzgRecDigitalSignal)
                    .Select(imos => new DigitalProcessUnitServiceSignal(imos.Name_Param, imos.FSAddress, true));

                czgConfig.UpaskDigitalSettings.Transmitter.Signals.SetRegistrationLinkSignal();
                czgConfig.UpaskDigitalSettings.Settings.SetRegistrationLinkSignal();

                // New state ids continue after the existing count; e.g. 5 states and 3 amplifier
                // signals give ids 6 to 11, one set of three for each of the two rates.
                int cnt = czgConfig.DspStates.Count;
                if (!czgConfig.DspStates.Any(x => x.IsPowerSignal) && czgConfig.BlockList.PowerAmplifierBlock.Any())
                    Enumerable.Range(1, 2).Each(x =>
                    {
                        //для каждого из RATES поавляем сигналы

                        foreach (LzgPowerAmpliferSignal powSig in czgConfig.LZGConfig.PowerAmpliferSignalList)
                        {
                            czgConfig.DspStates.Add(new CzgDspStateSignal(powSig, x) { Id = ++cnt });

                        }

                    });

                //добавим отсутствующий аналоговый сигнал ПП ВЧ
                var imosList = czgConfig.Matrix.ImosList;
                // The analog HF signal row is added only for the UPASK functions with protection (HFT, HFT_K, as in DigitalProcessBlockParams) and only
                // when it is missing.
                if (!imosList.Any(x => x.DiscreteSignal is CzgHFPPAnalogSignal)
                    && (czgConfig.BlockList.DigitalProcessBlock.Function == UPASKFunction.HFT
                        || czgConfig.BlockList.DigitalProcessBlock.Function == UPASKFunction.HFT_K))
                    czgConfig.Matrix.AddHfppAnalogSignalImos();

                // Returns before the batch bracket is opened, so no EndBatchChanging call is left
                // unmatched.
                if (!czgConfig.UpaskDigitalSettings.HasTransmitter && !czgConfig.UpaskDigitalSettings.HasReceiver)
                   return;

                // If the component is not a CZGComponent, matrix is null and rows are inserted
                // without batching.
                var matrix = czgConfig.GetComponent<Melrevio.CZGLib.CZGConceptModel.Matrix.ICzgMatrix>() as CZGComponent;
                matrix?.BeginBatchChanging();
                // Snapshots the signal lists before any rows are inserted.
                var receiverUpaskSignals = czgConfig.UpaskDigitalSettings.Receiver.Signals.ToList();
                var transmitterSignals = czgConfig.UpaskDigitalSettings.Transmitter.Signals.ToList();
                var transDigitalSignals = imosList.Where(x => x.DiscreteSignal is CzgTransDigitalSignal).ToList();
                // Rows are created only if no trans-digital rows exist yet, so running the
                // correction again adds no duplicates.
                if (!transDigitalSignals.Any() && receiverUpaskSignals.Any())
                {
                    CzgImos2 cmdTrans = CzgDiscreteSignal.GetListStartedByType(imosList, CzgDiscreteSignalType.RecDigitalUpaskSignal).FirstOrDefault();
                    // Insert before the first rec-digital UPASK row, else before the first logical
                    // row, else at the count of non-flex rows; e.g. with neither present and 15
                    // non-flex rows, insertion starts at 15.
                    int insertIndex = cmdTrans == null ? CzgDiscreteSignal.GetListStartedByType(imosList, CzgDiscreteSignalType.LogicalSignal).FirstOrDefault()?.Index ?? imosList.Count(x => !x.IsFlex) : cmdTrans.Index;
                    int nextIndex = 1;
                    foreach (UpaskReceiverSignal upaskReceiverSignal in receiverUpaskSignals)
                    {
                        // Incrementing insertIndex keeps the new rows contiguous and in
                        // receiver-signal order, while nextIndex numbers the names and FS
                        // addresses from 1.
                        var cmdTransImos = czgConfig.Matrix.InsertRow(insertIndex++, false).Imos;
                        cmdTransImos.Name = string.Format(CultureInfo.CurrentUICulture, Resources.UpaskReciever_DigitalCmdTrans, nextIndex);
                        cmdTransImos.FSAddress = string.Format(CultureInfo.CurrentUICulture, Resources.UpaskReciever_HF_R_RT_, nextIndex++);
                        cmdTransImos.DiscreteSignal = new CzgTransDigitalSignal(upaskReceiverSignal);
                    }
                }

                var recDigitalSignals = imosList.Where(x => x.DiscreteSignal is CzgRecDigitalSignal).ToList();
                if (!recDigitalSignals.Any() && transmitterSignals.Any())
                {
                    CzgImos2 logical = CzgDiscreteSignal.GetListStartedByType(imosList, CzgDiscreteSignalType.LogicalSignal).FirstOrDefault();
                    // Transmitter command rows go before the first logical row, or at the count of
                    // non-flex rows when there is none.
                    int insertIndex = logical == null ? imosList.Count(x => !x.IsFlex) : logical.Index;
                    int nextIndex = 1;
                    foreach (UpaskTransmitterSignal upaskReceiverSignal in transmitterSignals)
                    {
                        var cmdTransImos = czgConfig.Matrix.InsertRow(insertIndex++, false).Imos;
                        cmdTransImos.Name = string.Format(CultureInfo.CurrentUICulture, Resources.UpaskTransmitter_DigitalCmdRec, nextIndex);
                        cmdTransImos.FSAddress = string.Format(CultureInfo.CurrentUICulture, Resources.UpaskTransmitter_HF_T_RT_, nextIndex++);
                        cmdTransImos.DiscreteSignal = new CzgRecDigitalSignal(upaskReceiverSignal);
                    }
                }
                // Closes the batch opened above; it is reached only after both insert blocks.
                matrix?.EndBatchChanging();

            }


        }

        /// <summary>
        /// Acts only when a line interface block exists, resynchronising the interface signal lists
        /// with the block and the matrix rows.
        /// </summary>
        protected virtual void CorrectLineInterfaceData(CzgConfig2 czgConfig)
        {
            if (czgConfig.BlockList.LineInterfaceBlock != null)
            {
                var cnt = czgConfig.BlockList.LineInterfaceBlock?.SignalsCount;
                // If there are no line interfaces, FirstOrDefault yields null and the comparison
                // is unequal, so an empty interface list also forces the resync, as does any
                // missing receiver, transmitter or line-interface row type.
                if (cnt != czgConfig.UpaskInterfaceSettings.LineInterfaces.FirstOrDefault()?.GeneralParams.Signals.Count
                    || (cnt != czgConfig.UpaskInterfaceSettings.LineInterfaces.LastOrDefault()?.GeneralParams.Signals.Count)
                    || !czgConfig.Matrix.ImosList.Any(r => r.DiscreteSignal is CzgReceiverLineInterfaceSignal)
                    || !czgConfig.Matrix.ImosList.Any(x => x.DiscreteSignal is CzgTransmitterLineInterfaceSignal)
                    || !czgConfig.Matrix.ImosList.Any(l => l.DiscreteSignal is CzgLineInterfaceSignal))
                {
                    czgConfig.UpaskInterfaceSettings.OnSignalsCountChanged(czgConfig.BlockList.LineInterfaceBlock, null);
                    LogInfo(Resources.CorrectUpaskLineInterfaceData_SignalListCorrected);
                }
                // The DDM function check runs whether or not a resync happened.
                czgConfig.UpaskInterfaceSettings.CheckDdmFunctionSignals();

                if (czgConfig.DIUSupported())
                {
                    foreach (LineInterfaceSettings lineSetting in czgConfig.UpaskInterfaceSettings.LineInterfaces)
                    {
                        lineSetting.Enable = lineSetting.GeneralParams.EnableLineInterface;
                        // Rows of other signal types become null through as and so never match an
                        // interface index.
                        lineSetting.GeneralParams.ReceiverSignals = czgConfig.Matrix.ImosList
                            .Where(x => (x.DiscreteSignal as CzgReceiverLineInterfaceSignal)?.LineInterface == lineSetting.Index)
                            .Select(imos => new DigitalProcessUnitServiceSignal(imos.Name_Param, imos.FSAddress, true));

                        lineSetting.GeneralParams.TransmitterSignals = czgConfig.Matrix.ImosList
                            .Where(x => (x.DiscreteSignal as CzgTransmitterLineInterfaceSignal)?.LineInterface == lineSetting.Index)
                            .Select(imos => new DigitalProcessUnitServiceSignal(imos.Name_Param, imos.FSAddress, true));

                        // Interface 0 takes the first service-signal set and any other index takes
                        // the second; SFP-only signals are kept only when DDM in/out is enabled on
                        // that interface.
                        lineSetting.GeneralParams.LineInterfaceSignals = (lineSetting.Index == 0
                            ? czgConfig.LZGConfig.LineInterfaceBlock.FirstLineInterfaceServiceSignals
                            : czgConfig.LZGConfig.LineInterfaceBlock.SecondLineInterfaceServiceSignals)
                            .Where(s => !s.EnabledOnlySFPModule || lineSetting.SfpModuleParams.DDMInOutFunctionEnabled).ToList();
                        // Called after the lists are set, with this corrector passed as the
                        // sender.
                        lineSetting.GeneralParams.OnTypeLineInterfaceChanged(this, null);
                    }

                }

                // Clears UsedByMatrixCommand on every receiver line-interface row, whether or not
                // DIU is supported.
                czgConfig.Matrix.ImosList.Where(i => i.DiscreteSignal is CzgReceiverLineInterfaceSignal)
                    .Each(imos => imos.UsedByMatrixCommand = false);
            }
        }

        /// <summary>
        /// Virtual so that later algorithm versions can change how these signal rows are ordered.
        /// </summary>
        protected virtual void CorrectDiagErrExtStateSignals(CzgConfig2 config)
        {
            config.Matrix.SortImosDiagErrExtStatusSignals();
        }

    }
}
