using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Blocks.SV.Services.Interfaces;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks.SV;

namespace Melrevio.CZGLib.CZG2.Blocks.SV.Services {
    /// <summary>
    /// Сервис для валидации добавления и изменения ASDU
    /// </summary>
    public class CzgSvValidationService : ICzgSvValidationService {

        #region CurrentVariables

        /// <summary>
        /// Сервис, отвечающий за работу со средствами реализации АСДУ
        /// </summary>
        private readonly ICzgSvService _svService;

        /// <summary>
        /// Конифигурация САРА
        /// </summary>
        private readonly CzgConfig2 _config;

        #endregion

        #region Constructors

        public CzgSvValidationService(ICzgSvService svService, CzgConfig2 config)
        {
            _svService = svService;
            _config = config;
        }

        #endregion

        /// <summary>
        /// Валидация того, можно ли добавлять новый ASDU
        /// </summary>
        /// <param name="frequency">Частота</param>
        /// <param name="svBlocks">Блоки САРА</param>
        /// <returns>false - нельзя добавить</returns>
        public bool ValidationAddNewAsdu(int frequency, IEnumerable<CzgSvBlock> svBlocks)
        {
            // Stays 0 for any frequency other than the four DSP values, so then only the current
            // counts are checked against the limits.
            int sensorOutputsAddCount = 0;
            
            // Если частота 600 и 1200, то кол-во сигналов увеличивается на 3, иначе на 8
            if (frequency.In(Features.DspFrequency600, Features.DspFrequency1200))
                sensorOutputsAddCount = 3;
            else if (frequency.In(Features.DspFrequency500, Features.DspFrequency1000))
                sensorOutputsAddCount = 8;

            // True only if some block can take the added signals on top of the signals its owned
            // ASDUs already carry, and the whole configuration stays within its total. For
            // example, a block holding 20 signals needs 20 + 8 = 28 to be within
            // MaxSensorOutputsInSvBlock at 500 or 1000.
            return svBlocks.FirstOrDefault(svb => (svb.ASDUsOwners.Sum(a => a.GetSensorOutputsEnableCountByTypeChannelMaskEnable()) + sensorOutputsAddCount) <= CzgFeaturesSv.MaxSensorOutputsInSvBlock) != null &&
                ValidationAllSignalOutputsCount(svBlocks, sensorOutputsAddCount);
        }

        /// <summary>
        /// Валидация того, можно ли изменить кол-во сигналов в ASDU
        /// </summary>
        /// <param name="allSvBlocks">Все SV блоки</param>
        /// <param name="asdu">ASDU</param>
        /// <param name="block">Владельца блок</param>
        /// <param name="svSensorOutputsCount">Кол-во сигналов в SV блоке</param>
        /// <returns>false - SV блок не может вместить такое кол-во сигналов</returns>
        public bool ValidationChangeSensorOutputsCount(IEnumerable<CzgSvBlock> allSvBlocks, CzgSvBlockASDU asdu, CzgSvBlock block, int svSensorOutputsCount = 0)
        {
            // Кол-во сигналов в блоке
            var svSensorOutputsCountByBlock = block.ASDUsOwners.Sum(a => a.GetSensorOutputsEnableCountByTypeChannelMaskEnable());

            // Если текущий блок являетя владельцем текущей, то проверяем может ли она вместить стоько сигналов, иначе разницу,
            // В остальных случаях проверяем может ли блок вместить разницу в сигналах.
            return block == asdu.OwnerBlock ? 
                svSensorOutputsCountByBlock + (svSensorOutputsCount - asdu.GetSensorOutputsEnableCountByTypeChannelMaskEnable()) <= CzgFeaturesSv.MaxSensorOutputsInSvBlock 
                && ValidationAllSignalOutputsCount(allSvBlocks, svSensorOutputsCount - asdu.GetSensorOutputsEnableCountByTypeChannelMaskEnable()) 
                : svSensorOutputsCountByBlock + (asdu.GetSensorOutputsEnableCountByTypeChannelMaskEnable()) <= CzgFeaturesSv.MaxSensorOutputsInSvBlock;
        }

        /// <summary>
        /// Валидация того, можно ли изменить тип сигнала в ASDU
        /// </summary>
        /// <param name="block">Владелец</param>
        /// <returns>false - SV блок не может вместить такое кол-во сигналов</returns>
        public bool ValidationChangeSensorOutputType(CzgSvBlock block)
        {
            var svSensorOutputsCountByBlock = block.ASDUsOwners.Sum(a => a.GetSensorOutputsEnableCountByTypeChannelMaskEnable());

            // A type change is counted as one extra signal in the block, so a block already at the
            // limit rejects it.
            return svSensorOutputsCountByBlock + 1 <= CzgFeaturesSv.MaxSensorOutputsInSvBlock;
        }

        /// <summary>
        /// Валидация того, можно ли изменить кол-во виртуальных блоков
        /// </summary>
        /// <param name="svBlocks">Блоки САРА</param>
        /// <returns>false - кол-во виртуальных блоков не изменится</returns>
        public bool ValidationChangeVirtualBlockCount(IEnumerable<CzgSvBlock> svBlocks)
        {
            // True when any block's virtual block count differs from the count it had when the CZG
            // was loaded.
            return svBlocks.Any(b => b.VirtualBlocksOnLoadingFromCzgCount != b.VirtualBlocksCount);
        }

        /// <summary>
        /// Валидация того, можно ли изменить частоту квантования в ASDU блока
        /// </summary>
        /// <param name="block">Блок, где хотят поменять частоту квантования в ASDU</param>
        /// <param name="modifiedAsdu">ASDU, в котором хотят поменять частоту квантования</param>
        /// <param name="modifiedSliceFrequency">Частота квантования, которую хотят применить</param>
        /// <returns>false - трафик сети в SV блоке превысил допустимый</returns>
        public bool ValidationTraffiсInBlockWhenSliceFrequencyChange(CzgSvBlock block, CzgSvBlockASDU modifiedAsdu = null, int modifiedSliceFrequency = 0)
        {
            // Traffic is summed over owner and reserve ASDUs, while the signal-count checks above
            // use owner ASDUs only.
            double trafficInBlock = 0;

            bool flag;

            foreach (var addingAsdu in block.ASDUsOnOwnersAndReservs)
            {
                // Reference comparison. With the default null no ASDU matches, so every ASDU uses
                // its stored frequency.
                if (modifiedAsdu == addingAsdu)
                {
                    // modifiedSliceFrequency goes straight to the traffic table as a slice count;
                    // it is not mapped through SvFrequencyList the way stored values are.
                    trafficInBlock += GetAsduNetworkTraffic(modifiedSliceFrequency, addingAsdu.GetSensorOutputsEnableCountByTypeChannelMaskEnable());
                }
                else
                {
                    // Stored SliceFrequency is one-based, while SvFrequencyList indices start at
                    // 0. Both 0 and 1 map to index 0, and 3 maps to index 2.
                    int sliceFrequencyIndex = addingAsdu.SliceFrequency == 0 ? 0 : addingAsdu.SliceFrequency - 1;
                    // Throws when the stored index has no entry in the frequency list, so a
                    // missing entry aborts the check instead of counting as zero traffic.
                    var sl = _config.LZGConfig.SvFrequencyList.FirstOrDefault(s => s.Index == sliceFrequencyIndex) ?? throw new System.NullReferenceException("SvFrequencyList");
                    int sliceFrequency = sl.SliceCount;
                    trafficInBlock += GetAsduNetworkTraffic(sliceFrequency, addingAsdu.GetSensorOutputsEnableCountByTypeChannelMaskEnable());
                }
            }

            flag = trafficInBlock <= CzgFeaturesSv.MaxNetworkTrafficInBlock;
            return flag;
        }

        /// <summary>
        /// Валидация того, можно ли добавить ASDU резервирования в блок с учетом частоты квантования и кол-ва сигналов
        /// </summary>
        /// <param name="block">Блок, в котором хотят добавить ASDU резервирования</param>
        /// <param name="modifiedAsdu">ASDU, который хотят добавить</param>
        /// <param name="addingSliceFrequency">Частота квантования</param>
        /// <returns>false - трафик сети в SV блоке превысил допустимый</returns>
        public bool ValidationTraffiсInBlockWhenBlockChangedAndReservationSv(CzgSvBlock block, CzgSvBlockASDU modifiedAsdu, int addingSliceFrequency)
        {
            double trafficInBlock = 0;

            bool flag;

            foreach (var addingAsdu in block.ASDUsOnOwnersAndReservs)
            {
                int sliceFrequencyIndex = addingAsdu.SliceFrequency == 0 ? 0 : addingAsdu.SliceFrequency - 1;
                int sliceFrequency = _config.LZGConfig.SvFrequencyList.FirstOrDefault(s => s.Index == sliceFrequencyIndex)?.SliceCount
                                     ?? throw new System.NullReferenceException("SvFrequencyList");

                trafficInBlock += GetAsduNetworkTraffic(sliceFrequency, addingAsdu.GetSensorOutputsEnableCountByTypeChannelMaskEnable());
            }

            // The added ASDU's frequency uses the same one-based mapping as stored ASDUs, and its
            // traffic is added after all existing ones.
            int addingSliceFrequencyIndex = addingSliceFrequency == 0 ? 0 : addingSliceFrequency - 1;
            int addedSliceFrequency = _config.LZGConfig.SvFrequencyList.FirstOrDefault(s => s.Index == addingSliceFrequencyIndex)?.SliceCount
                                   ?? throw new System.NullReferenceException("SvFrequencyList");
            trafficInBlock += GetAsduNetworkTraffic(addedSliceFrequency, modifiedAsdu.GetSensorOutputsEnableCountByTypeChannelMaskEnable());

            flag = trafficInBlock <= CzgFeaturesSv.MaxNetworkTrafficInBlock;
            return flag;
        }

        /// <summary>
        /// Валидация того, можно ли изменить кол-во cигналов в ASDU
        /// </summary>
        /// <param name="block">Блок, в котором хотят отредактировать кол-во сигналов</param>
        /// <param name="modifiedAsdu">ASDU, в котором хотят отредактировать кол-во сигналов</param>
        /// <param name="modifiedSensorOutputs">Кол-во сигналов, которое хотят применить</param>
        /// <returns>false - трафик сети в SV блоке превысил допустимый</returns>
        public bool ValidationTraffiсInBlockWhenSensorOutputsChanged(CzgSvBlock block, CzgSvBlockASDU modifiedAsdu = null, int modifiedSensorOutputs = 0)
        {
            double trafficInBlock = 0;
            bool flag;

            foreach (var addingAsdu in block.ASDUsOnOwnersAndReservs)
            {
                int sliceFrequencyIndex = addingAsdu.SliceFrequency == 0 ? 0 : addingAsdu.SliceFrequency - 1;

                // Only the signal count is replaced for the matching ASDU; its own stored slice
                // frequency still applies.
                if (modifiedAsdu == addingAsdu)
                {
                    int sliceFrequency = _config.LZGConfig.SvFrequencyList.FirstOrDefault(s => s.Index == sliceFrequencyIndex)?.SliceCount
                                         ?? throw new System.NullReferenceException("SvFrequencyList");
                    trafficInBlock += GetAsduNetworkTraffic(sliceFrequency, modifiedSensorOutputs);
                }
                else
                {
                    int sliceFrequency = _config.LZGConfig.SvFrequencyList.FirstOrDefault(s => s.Index == sliceFrequencyIndex)?.SliceCount
                                         ?? throw new System.NullReferenceException("SvFrequencyList");
                    trafficInBlock += GetAsduNetworkTraffic(sliceFrequency, addingAsdu.GetSensorOutputsEnableCountByTypeChannelMaskEnable());
                }
            }

            flag = trafficInBlock <= CzgFeaturesSv.MaxNetworkTrafficInBlock;
            return flag;
        }

        /// <summary>
        /// Валидация того, можно ли добавить сигналов в САРА из интерфейса "Аналоговые сигналы(СТМ)"
        /// </summary>
        /// <param name="svBlocks">Все SV блоки для подсчета кол-ва</param>
        /// <param name="svSensorOutputsCount">Кол-во сигналов для добавление</param>
        /// <returns>false - нельзя добавить сигналы в САРА из интерефейса СТМ</returns>
        public bool ValidationAllSignalOutputsCount(IEnumerable<CzgSvBlock> svBlocks, int svSensorOutputsCount = 0)
        {
            // Кол-во всех сигналов в ASDU в САРА
            var signalsCount = svBlocks.Sum(s => s.ASDUsOwners.Sum(a => a.GetSensorOutputsEnableCountByTypeChannelMaskEnable()));
            // The extra count may be negative when signals are removed, which lowers the total
            // being checked.
            return signalsCount + svSensorOutputsCount <= CzgFeaturesSv.MaxAllSensorOutputsCount;
        }

        /// <summary>
        /// Получить трафик для ASDU
        /// </summary>
        /// <param name="sliceFrequency">Частота квантования ASDU</param>
        /// <param name="sensorOutputsCount">Кол-во сигналов ASDU</param>
        /// <returns></returns>
        public double GetAsduNetworkTraffic(int sliceFrequency, int sensorOutputsCount)
        {
            // The lookup key is the pair of slice count and signal count, and both must match a
            // table entry exactly.
            var key = System.Tuple.Create(sliceFrequency, sensorOutputsCount);

            if (CzgFeaturesSv.TrafficValues.TryGetValue(key, out var trafficValue))
                return trafficValue;
            
            // A pair that is missing from the table adds no traffic, so such an ASDU never makes a
            // block exceed the traffic limit.
            return 0;
        }

        /// <summary>
        /// Валидация того, можно ли добавлять новый ASDU
        /// </summary>
        /// <param name="svBlocks"></param>
        /// <returns></returns>
        public bool ValidationMaxAsdu(IEnumerable<CzgSvBlock> svBlocks)
        {
            // Only owned ASDUs are counted. The new one must fit within half of
            // MaxStreamsForAllBlocks; for example, a limit of 16 allows at most 8 owned ASDUs.
            return svBlocks.SelectMany(s => s.ASDUsOwners).Count() + 1 <= CzgFeaturesSv.MaxStreamsForAllBlocks / 2;
        }

        /// <summary>
        /// Валидация того, можно ли добавлять новый ASDU в зависимости от частоты ДСП
        /// </summary>
        /// <param name="frequency">Частота</param>
        /// <param name="svBlocks">Блоки САРА</param>
        /// <returns></returns>
        public bool ValidationChangeDspFrequency(int frequency, IEnumerable<CzgSvBlock> svBlocks)
        {
            // Unlike the other checks, true here means some block would break a limit at the new
            // DSP frequency, and false means none would.
            var freqs = _config.LZGConfig.SvFrequencyList;
            
            foreach (var block in svBlocks)
            {
                int svCount = 0;
                double networkTraffic = 0;
                int minSlFreq = 0;
                int inCount = 0;

                if (frequency.In(Features.DspFrequency600, Features.DspFrequency1200))
                {
                    inCount = _svService.GetSensorOutputsCountByDataSetType(SVDataSetType.Three_I);
                    // Every owned and reserve ASDU is assumed to carry the signal count of the
                    // data set type for that frequency.
                    svCount = block.ASDUsOnOwnersAndReservsCount * inCount;
                    // Resolves to 0 when the list has no entry with that slice count.
                    minSlFreq = freqs.FirstOrDefault(x => x.SliceCount == CzgFeaturesSv.SliceFrequency80)?.SliceCount ?? 0;
                }
                else if (frequency.In(Features.DspFrequency500, Features.DspFrequency1000))
                {
                    inCount = _svService.GetSensorOutputsCountByDataSetType(SVDataSetType.IU);
                    svCount = block.ASDUsOnOwnersAndReservsCount * inCount;
                    minSlFreq = freqs.FirstOrDefault(x => x.SliceCount == CzgFeaturesSv.SliceFrequency96)?.SliceCount ?? 0;
                }
                else 
                    return true;

                if (svCount > CzgFeaturesSv.MaxSensorOutputsInSvBlock)
                    return true;

                // A missing 80 or 96 entry ends the check with false at the first block, so later
                // blocks are not examined.
                if (minSlFreq == 0)
                    return false;

                // Для каждого asdu посчитаем трафик по выбираемой частоте квантования
                for (var i = 0; i < block.ASDUsOnOwnersAndReservs.Count; i++)
                {
                    // Every ASDU gets the same traffic, so the block total is the ASDU count times
                    // the traffic of one ASDU.
                    networkTraffic += GetAsduNetworkTraffic(minSlFreq, inCount);
                }

                if (networkTraffic > CzgFeaturesSv.MaxNetworkTrafficInBlock)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Валидация того, принимает ли ДСП такую частоту
        /// </summary>
        /// <param name="frequency"></param>
        /// <returns></returns>
        public bool ValidationDspFrequency(int frequency)
        {
            // Only the four DSP frequencies are accepted.
            if (frequency.In(Features.DspFrequency500, Features.DspFrequency1000, Features.DspFrequency600, Features.DspFrequency1200)) 
                return true;
            return false;
        }
    }
}
