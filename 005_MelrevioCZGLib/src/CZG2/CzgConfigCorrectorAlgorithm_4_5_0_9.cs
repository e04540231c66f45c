using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.Properties;
using System;
using System.Text;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм корректировки конфигурации цифровой защиты, v2, 4.5.0.9.
    /// Корректировка имен входных сигналов, настроек UPASK и кодировки.
    /// </summary>
    internal class CzgConfigCorrectorAlgorithm_4_5_0_9 : CzgConfigCorrectorAlgorithm_4_5_0_8
    {
        private const int _1kHz = 1000;

        /// <summary>
        /// Корректировка конфигурации цз.
        /// </summary>
        /// <param name="czgConfig">Конфигурация цз.</param>
        protected override void Correct(CzgConfig2 czgConfig)
        {
            if (czgConfig == null)
                throw new ArgumentNullException("czgConfig");
            // The UPASK correction and the encoding change run after every inherited correction.
            // The encoding is set last.
            base.Correct(czgConfig);
            CorrectUpaskData(czgConfig);
            CorrectCzgConfigEncoding(czgConfig);
        }

        /// <summary>
        /// Корректировка кодировки файла цз.
        /// </summary>
        /// <param name="czgConfig">Конфигурация цз.</param>
        public virtual void CorrectCzgConfigEncoding(CzgConfig2 czgConfig)
        {
            // Each call assigns a new UTF8Encoding, replacing whatever encoding the configuration
            // was loaded with.
            czgConfig.Versions.CzgEncoding = new UTF8Encoding();
        }

        /// <summary>
        /// Корректировка понятных имен вх. сигналов.
        /// </summary>
        /// <param name="czgConfig">Конфигурация цз.</param>
        protected override void CorrectImosNames(CzgConfig2 czgConfig)
        {
            foreach (var imos in czgConfig.Matrix.ImosList)
            {
                var discreteSignal = imos.DiscreteSignal;

                // Signals without a discrete signal are skipped, and so are discrete signals of
                // any type other than the three listed, so their names are never changed.
                if (discreteSignal == null)
                    continue;

                switch (discreteSignal.SignalType)
                {
                    case CzgDiscreteSignalType.ServiceSignal:
                    case CzgDiscreteSignalType.ProtectOnOff:
                    case CzgDiscreteSignalType.ReceptCircuit:
                        var newName = imos.PreferredName;

                        // The name is compared ordinally and assigned only when it differs from
                        // the preferred name, so names that already match are not written again.
                        if (string.CompareOrdinal(imos.Name, newName) != 0)
                        {
                            imos.Name = newName;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Корректировка настроек UPASK.
        /// </summary>
        /// <param name="czgConfig">Конфигурация цз.</param>
        protected virtual void CorrectUpaskData(CzgConfig2 czgConfig)
        {
            // A missing configuration, block list or transceiver block ends the correction with no
            // change.
            if (czgConfig?.BlockList?.TransceiverBlock == null)
                return;

            var upask = czgConfig.BlockList.TransceiverBlock;

            // The receiver list is resynchronised only when its count differs from SignalsCount
            // and the block's function includes the Receiver flag. The change handler is called
            // directly, with the block as sender and null as the event arguments.
            if (upask.SignalsCount != czgConfig.UpaskSettings.Receiver.Signals.Count &&
               (upask.Function & UPASKFunction.Receiver) != UPASKFunction.None)
            {
                czgConfig.UpaskSettings.Receiver.OnSignalsCountChanged(upask, null);
                LogInfo(Resources.CorrectUpaskData_SignalListCorrected);

            }

            // The transmitter side is checked on its own, so a single call can correct and log
            // both lists.
            if (upask.SignalsCount != czgConfig.UpaskSettings.Transmitter.Signals.Count &&
               (upask.Function & UPASKFunction.Transmitter) != UPASKFunction.None)
            {
                czgConfig.UpaskSettings.Transmitter.OnSignalsCountChanged(upask, null);
                LogInfo(Resources.CorrectUpaskData_SignalListCorrected);
            }
        }
    }
}
