/*
 * Builds the list of ADC channel view-models from the configuration and refreshes them from
 * terminal memory on each timer tick. OnUpdate creates the channels and makes the first one the
 * base. OnUpdateTimer reads the AdcMeasuring block, takes the base channel's raw angle and passes
 * it to every channel, so each angle is shown relative to the base.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;
using Arm4.Model;

namespace Arm4.View
{
    /// <summary>
    /// View-модель для панели предаврительной обработки ADC-эквивалентов сигналов.
    /// </summary>
    class AdcMeasuringsViewModel : PageViewModel
    {
        /// <summary>
        /// Максимальное кол-во каналов АЦП.
        /// </summary>
        public const int MaxADCChannel = 32;
        /// <summary>
        /// Максимальное кол-во используемых каналов АЦП.
        /// </summary>
        public const int MaxUsingChannel = 26;
        
        /// <summary>
        /// Коллекция сигналов АЦП.
        /// </summary>
        public List<AdcInputViewModel> Signals { get; protected set; }
        /// <summary>
        /// Базовый канал для расчета фазы.
        /// </summary>
        public AdcInputViewModel BaseChannel { get; set; }

        protected override void OnUpdate(CzgConfig2 config)
        {
            Signals = new List<AdcInputViewModel>();
            var blockCount = config.BlockList.Count(czgBlock => czgBlock.BlockType == LzgBlockType2.AdcMeasuring);
            var blocksAdc = config.BlockList.Where(czgBlock => czgBlock.BlockType == LzgBlockType2.AdcMeasuring).ToList();
            // Blocks are walked in reverse order, with 26 of the 32 slots each. With two blocks
            // the list holds 52 channels, and the first 26 come from block index 1, which
            // therefore supplies the default base channel.
            for (int i = blockCount - 1; i >= 0; i--)
            {
                for (int j = 0; j < MaxUsingChannel; j++)
                {
                    Signals.Add(new AdcInputViewModel(this, j, i,
                        $"{blocksAdc[i].Name} ({blocksAdc[i].LzgName})"));
                }
            }

            OnPropertyChanged(() => Signals);
            if (Signals.Any())
                Signals.First().IsBase = true;
        }

        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            // If the read fails or returns fewer than 4 bytes, the error is reported and no
            // channel is updated.
            if (!connection.ReadMemoryIntoBlock(memoryMap.AdcMeasuring)
                || memoryMap.AdcMeasuring.Data.Length < 4)
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.AdcMeasuring);
                return;
            }

            // With no base channel the base angle is 0, so angles stay absolute. The base channel
            // itself always ends up at angle 0.
            var baseAngle = BaseChannel?.GetVectorAngle() ?? 0;
            foreach (var s in Signals)
                s.UpdateValues(baseAngle);
        }
    }
}
