/*
 * Creates, removes and updates incoming SV ASDU entries in a configuration. New entries get an
 * SVID, MAC address and AppId that do not clash with other streams, and an ASDU can be removed
 * together with its reservation partners or paired with a new reservation copy. When the DSP
 * working frequency changes, the slice frequency, LSB and data-set masks are applied again. Most
 * methods read the working frequency from the shared _config and branch on the 600/1200 or
 * 500/1000 group. Creation and reservation both call Add on the owning configuration's
 * SmvBlockAddressIdentifiers and then take its last element, so Add must come first. The bit
 * helpers feed SetDataSetAndMaskAsdu, which copies each result onto the owner and child
 * reservation ASDUs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

using Melrevio.CZGLib.CZG2.Blocks.SV.Services.Interfaces;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.LZG2;
using System;
using Melrevio.CZGLib.LZG2.Blocks.SV;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.Blocks.SV.Services
{
    public class CzgSvService : ICzgSvService
    {
        /// <summary>
        /// Supplies the working frequency, the LZGConfig frequency, data-set and protocol lists,
        /// EthernetProtocols and BlockList that every frequency- or protocol-dependent method
        /// reads.
        /// </summary>
        private readonly CzgConfig2 _config;

        public CzgSvService(CzgConfig2 config)
        {
            _config = config;
        }

        /// <summary>
        /// Builds a new array on every read, so changing the returned array has no effect on later
        /// reads.
        /// </summary>
        public CzgFeaturesSv.SignalTypes[] Amperage
        {
            get => new[]
            {
                CzgFeaturesSv.SignalTypes.I,
                CzgFeaturesSv.SignalTypes.Ia,
                CzgFeaturesSv.SignalTypes.Ib,
                CzgFeaturesSv.SignalTypes.Ic,
                CzgFeaturesSv.SignalTypes.In
            };
        }

        /// <summary>
        /// Maps LSB labels to the LsbI codes that AddAsduIncomingSv and
        /// UpdateSvWhenChangeDSPFrequency store in LsbI. A new dictionary is built on every read.
        /// </summary>
        public DictionaryReversible<string, int> LsbIDictionary
        {
            get => new DictionaryReversible<string, int>
            {
                { "0", 0 },
                { "0.001А", CzgFeaturesSv.LsbI001 },
                { "0.0001А", CzgFeaturesSv.LsbI0001 }
            };
        }

        /// <summary>
        /// Voltage counterpart with a single nonzero entry, also rebuilt on every read.
        /// </summary>
        public DictionaryReversible<string, int> LsbUDictionary
        {
            get => new DictionaryReversible<string, int>
            {
                { "0", 0 },
                { "0.01В", 1 }
            };
        }

        /// <summary>
        /// The new ASDU gets a fresh identifier and non-clashing address fields, then
        /// frequency-dependent masks and a name. The ASDU is returned after the 61850_SV_IN
        /// protocol is made sure to be present.
        /// </summary>
        public CzgSvBlockASDU AddAsduIncomingSv(CzgSvBlock svBlock, IEnumerable<CzgSvBlock> AllSvBlocks)
        {
            // создания блока (Asdu) глобально, со всеми дефолтными полями, потом присвоить и добавить в блок
            var newSvBlockASDU = new CzgSvBlockASDU(svBlock);

            // Добавляем новый блок
            svBlock.Owner.Owner.SmvBlockAddressIdentifiers.Add();

            // Works only because Add on the line above appends at the end of the list.
            var newSV = svBlock.Owner.Owner.SmvBlockAddressIdentifiers.LastOrDefault(); // новый блок, добавленный строкой выше
            newSvBlockASDU.SVID = newSV; // присвоить добавленный i-нный блок новому блоку SVID
            // A provisional SMV_ID. SetSvFields overwrites it whenever any ASDU already exists in
            // AllSvBlocks.
            newSvBlockASDU.SVID.SMV_ID = svBlock.GenerateSMV_ID(0);

            // Runs before AddASDU, so the search for clashes sees only the existing ASDUs. If none
            // exist, SetSvFields returns at once and the constructor's MAC and AppId values stay.
            SetSvFields(svBlock, newSvBlockASDU, AllSvBlocks, CzgConfigExtension.IsCpSvVersion(_config));

            // Добавляем новый блок Asdu в блок SV
            svBlock.AddASDU(newSvBlockASDU);

            var currentFrequency = _config.Soft.WorkingFrequency.Frequency;

            // In the 600/1200 group, enable mask 7 turns on the three low channels and no channel
            // is typed as voltage. A frequency outside both groups leaves every field below at the
            // constructor's values.
            if (currentFrequency.In(Features.DspFrequency600, Features.DspFrequency1200))
            {
                newSvBlockASDU.TypeChannelMask = 0;
                newSvBlockASDU.TypeChannelMaskEnable = 7;
                // The entry with 96 slices is used. If the list has no such entry, SliceFrequency
                // becomes 0.
                newSvBlockASDU.SliceFrequency =
                    _config.LZGConfig.SvFrequencyList.FirstOrDefault(x => x.SliceCount == 96)?.Value ?? 0;
                newSvBlockASDU.LsbI = CzgFeaturesSv.LsbI0001;
                newSvBlockASDU.DataSetType = CzgConfigExtension.IsCpSvVersion(_config) ? SVDataSetType.Three_I : SVDataSetType.IU;
            }
            else if (currentFrequency.In(Features.DspFrequency500, Features.DspFrequency1000))
            {
                // 240 (0b11110000) and 255 (0b11111111) are the same value and enable masks that
                // GetChannelsMaskAtDataSet gives for IU.
                newSvBlockASDU.TypeChannelMask = 240;
                newSvBlockASDU.TypeChannelMaskEnable = 255;
                newSvBlockASDU.SliceFrequency =
                    _config.LZGConfig.SvFrequencyList.FirstOrDefault(x => x.SliceCount == 80)?.Value ?? 0;
                newSvBlockASDU.LsbI = CzgFeaturesSv.LsbI001;
                newSvBlockASDU.DataSetType = SVDataSetType.IU;
            }

            // Имя для нового SV потока
            newSvBlockASDU.GenerateNewSvName(AllSvBlocks);

            // Включить секцию 61850_SV_IN 
            var programProtocol =
                _config.LZGConfig.ProgramProtocols.Where(x => x.Name == "61850_SV_IN").Except(_config.EthernetProtocols.Select(item => item.LzgProgramProtocol)).FirstOrDefault();

            // Except removes the protocols already in EthernetProtocols, so repeated calls add the
            // 61850_SV_IN entry at most once.
            if (programProtocol != null) _config.EthernetProtocols.Add(new CzgEthernetProtocol(programProtocol));

            return newSvBlockASDU;
        }

        /// <summary>
        /// Returns null without changes when no block in allBlock holds asdu. Otherwise asdu and
        /// any reservation partner are removed, with their identifiers, and asdu is returned.
        /// </summary>
        public CzgSvBlockASDU RemoweAsduIncomingSv(IEnumerable<CzgSvBlock> allBlock, CzgSvBlockASDU asdu)
        {
            // The owning block is found by a search rather than through asdu.OwnerBlock, so an
            // ASDU outside allBlock is not touched.
            CzgSvBlock owner = allBlock.FirstOrDefault(x => x.ASDUs.Contains(asdu));

            if (owner == null)
                return null;

            // The identifier is removed before the ASDU, and the same holds for each partner
            // below.
            owner.Owner.Owner.SmvBlockAddressIdentifiers.RemoveObj(asdu.SVID);

            // Whichever side of a reservation pair asdu is on, the partner is removed with it.
            if (asdu.ChildReservationSv != null)
            {
                owner.Owner.Owner.SmvBlockAddressIdentifiers.RemoveObj(asdu.ChildReservationSv.SVID);
                owner.RemoveASDU(asdu.ChildReservationSv);
            }

            if (asdu.OwnerReservationSv != null)
            {
                owner.Owner.Owner.SmvBlockAddressIdentifiers.RemoveObj(asdu.OwnerReservationSv.SVID);
                owner.RemoveASDU(asdu.OwnerReservationSv);
            }

            owner.RemoveASDU(asdu);

            return asdu;
        }

        /// <summary>
        /// Handles three cases. If asdu is a reservation copy (it has an owner), the flag is
        /// mirrored on the owner and false is returned. If asdu already has a child, the flag is
        /// mirrored on the child and the flag is returned. Otherwise a new reservation ASDU is
        /// inserted right after asdu and false is returned.
        /// </summary>
        public bool ReservationAddSv(bool isReservationSV, CzgSvBlockASDU svBlockASDU, IEnumerable<CzgSvBlock> allSvBlocks)
        {
            svBlockASDU.IsReservationSV = isReservationSV;

            if (svBlockASDU.OwnerReservationSv != null)
            {
                svBlockASDU.OwnerReservationSv.IsReservationSV = isReservationSV;
                // The return delay is 100 while reservation is on and 0 when it is off.
                svBlockASDU.OwnerReservationSv.DelayReturnToMainStream = isReservationSV ? 100 : 0; // 100 pri reservation
                svBlockASDU.GenerateNewSvName(allSvBlocks, true); // Резервный SV поток
                return false;
            }
            else if (svBlockASDU.ChildReservationSv != null)
            {
                svBlockASDU.ChildReservationSv.IsReservationSV = isReservationSV;
                svBlockASDU.ChildReservationSv.DelayReturnToMainStream = isReservationSV ? 100 : 0; // 100 pri reservation
                svBlockASDU.GenerateNewSvName(allSvBlocks, true); // Резервный SV поток
                return isReservationSV;
            }

            // A nonzero delay the user already set is kept; only 0 is replaced by 100.
            svBlockASDU.DelayReturnToMainStream = svBlockASDU.DelayReturnToMainStream == 0 ? 100 : svBlockASDU.DelayReturnToMainStream;

            var blockSvSensors = svBlockASDU.OwnerBlock;
            var newSvBlockASDU = new CzgSvBlockASDU(svBlockASDU);

            // The new ASDU is placed directly after the source ASDU. Its own Index depends on that
            // position.
            blockSvSensors.InsertASDU(svBlockASDU.Index + 1, newSvBlockASDU);

            var config = blockSvSensors.Owner.Owner;

            // Добавляем новый блок
            config.SmvBlockAddressIdentifiers.Add();

            var newSV = config.SmvBlockAddressIdentifiers.LastOrDefault(); // новый блок, который добавили выше
            newSvBlockASDU.SVID = newSV; // присвоить добавленный i-нный блок новому блоку SVID

            // The new identifier moves from the end of the list to Index + 1, matching the ASDU
            // insertion above.
            config.SmvBlockAddressIdentifiers.MoveTo(svBlockASDU.Index + 1, config.SmvBlockAddressIdentifiers.Last()); // перемещаем его на i+1 позицию
            svBlockASDU.GenerateNewSvName(allSvBlocks, true); // Резервный SV поток
            newSvBlockASDU.GenerateNewSvName(allSvBlocks, true); // Резервный SV поток

            // The total ASDU count across all blocks, minus one. For example, three ASDUs in total
            // give n1 = 2, which offsets the MAC and AppId below.
            var n1 = allSvBlocks.Sum(block => block.ASDUsOnOwnersAndReservsCount) - 1;

            // Новый сгенерированный поток
            if (newSvBlockASDU.SVID != null)
            {
                newSvBlockASDU.SVID.SMV_ID = blockSvSensors.GenerateSMV_ID(n1);

                // The last MAC byte is raised by n1. Byte addition wraps past 0xFF in C#'s default
                // unchecked context. The address is written back as 12 hex digits, because the
                // dashes from BitConverter.ToString are removed.
                var arrayReplace = PhysicalAddress.Parse(newSvBlockASDU.SVID.MAC_Address).GetAddressBytes();

                if (n1 > 0) arrayReplace[5] += (byte) n1;

                newSvBlockASDU.SVID.MAC_Address = BitConverter.ToString(arrayReplace).Replace("-", "");
            }

            if (n1 > 0)
            {
                // AppId goes down by n1 in both forms. For example, hex 4001 with n1 = 2 gives
                // 0x3FFF, written as "3FFF", and AppIdDec drops by 2.
                var nn1 = Convert.ToInt32(newSvBlockASDU.AppIdHex, 16);
                newSvBlockASDU.AppIdHex = (nn1 - n1).ToString("X4");
                newSvBlockASDU.AppIdDec -= n1;
            }

            // Включить секцию 61850_SV_IN
            var programProtocol =
                _config.LZGConfig.ProgramProtocols.Where(x => x.Name == "61850_SV_IN").Except(_config.EthernetProtocols.Select(item => item.LzgProgramProtocol)).FirstOrDefault();

            if (programProtocol != null) _config.EthernetProtocols.Add(new CzgEthernetProtocol(programProtocol));

            // This branch creates the pair but still reports false.
            return false;
        }

        /// <summary>
        /// Three outputs are needed for the 600/1200 group and eight for 500/1000, matching the
        /// Three_I and IU counts. The first block is returned whose enabled-output count is at
        /// least that far from MaxSensorOutputsInSvBlock, or that has no owner ASDUs. Null is
        /// returned if none qualifies. A block whose count is 6 below the maximum accepts a
        /// 3-output ASDU but not an 8-output one. At other frequencies the required count is 0, so
        /// the first block matches.
        /// </summary>
        public CzgSvBlock DefineBlockForNewAsdu(IEnumerable<CzgSvBlock> svBlocks)
        {
            var currentFrequency = _config.Soft.WorkingFrequency.Frequency;
            var SensorOutputsAddCount = 0;
            if (currentFrequency.In(Features.DspFrequency600, Features.DspFrequency1200))
                SensorOutputsAddCount = 3;
            else if (currentFrequency.In(Features.DspFrequency500, Features.DspFrequency1000))
                SensorOutputsAddCount = 8;
            return svBlocks.FirstOrDefault(svb =>
                Math.Abs(svb.ASDUsOwners.SelectMany(a => a.SensorOutputs).Count(s => s.CheckEnableSignal()) - CzgFeaturesSv.MaxSensorOutputsInSvBlock) >=
                SensorOutputsAddCount
                || svb.ASDUsOwners.IsEmpty());
        }

        /// <summary>
        /// Tries p = 1, 2, 3… For each p, the last MAC byte is the default plus p, AppId is the
        /// default minus p, and SMV_ID depends on p only when IsCpSv is set. The loop stops at the
        /// first p where no other ASDU shares the MAC, AppIdDec, AppIdHex or SMV_ID. If p = 1 is
        /// taken and p = 2 is free, the result is default MAC + 2 and AppId − 2.
        /// </summary>
        private void SetSvFields(CzgSvBlock svBlock, CzgSvBlockASDU asdu, IEnumerable<CzgSvBlock> AllSvBlocks, bool IsCpSv)
        {
            var svAsduEnum = AllSvBlocks.SelectMany(x => x.ASDUs);
            // When no ASDU exists anywhere, asdu keeps its current SVID, MAC and AppId values.
            if (svAsduEnum.IsEmpty()) return;

            var p = 1;
            do
            {
                // Сгенерированный новый поток

                if (asdu.SVID == null) throw new NullReferenceException("SVID");

                asdu.SVID.SMV_ID = IsCpSv ? svBlock.GenerateSMV_ID(p) : svBlock.GenerateSMV_ID();

                var arrayReplace = PhysicalAddress.Parse(CzgFeaturesSv.DefaultMacAddressSv).GetAddressBytes();

                // формула по которой идёт MAC и генерация новых адресов у новых потоков
                arrayReplace[5] += (byte)p; // 1, 2, 3...
                if (asdu.SVID != null) asdu.SVID.MAC_Address = BitConverter.ToString(arrayReplace).Replace("-", "");

                var startSvId = Convert.ToInt32(CzgFeaturesSv.DefaultAppIdHexSv, 16);
                asdu.AppIdHex = (startSvId - p).ToString("X4");
                asdu.AppIdDec = CzgFeaturesSv.DefaultAppIdDecSv - (p);

                p++;
            }
            // An ASDU that has an owner reservation while IsReservationSV is false does not count
            // as a clash, and neither does asdu itself.
            while (AllSvBlocks.Any(x =>
                x.ASDUs.Any(y => (y.SVID.MAC_Address == asdu.SVID.MAC_Address || y.AppIdDec == asdu.AppIdDec || y.AppIdHex == asdu.AppIdHex || y.SVID.SMV_ID == asdu.SVID.SMV_ID)
                    && (!(y.OwnerReservationSv != null && !y.IsReservationSV)) && y != asdu)));
        }

        /// <summary>
        /// Sensor-output count per data set. Any type not listed returns 0.
        /// </summary>
        public int GetSensorOutputsCountByDataSetType(SVDataSetType dataSetType)
        {
            switch (dataSetType)
            {
                case SVDataSetType.IU:
                    return 8;
                case SVDataSetType.Four_I:
                case SVDataSetType.Four_U:
                    return 4;
                case SVDataSetType.Three_I:
                case SVDataSetType.Three_U:
                    return 3;
                case SVDataSetType.One_I:
                case SVDataSetType.One_U:
                    return 1;
            }

            return 0;
        }

        // Изменить значения в SV при смене частоты дискретизации на приборе, а также для каждого потока
        // изменить DataSet для каждого потока, поменять текст у выбранных значений
        public void UpdateSvWhenChangeDSPFrequency()
        {
            var dspFrequency = _config.Soft.WorkingFrequency.Frequency;
            IList<CzgSvBlock> svBlocks = _config.BlockList.SVSensorBlocks;

            ICzgSvValidationService svValidationService = new CzgSvValidationService(this, _config);

            // For the CpSv version, a true result from the validation service ends the method
            // before any ASDU changes.
            if (_config.IsCpSvVersion() && svValidationService.ValidationChangeDspFrequency(dspFrequency, svBlocks))
                return;

            // Every ASDU in the SV sensor blocks is updated, and each one passes its slice, LSB
            // and mask values on to its reservation partners.
            foreach (var asdu in svBlocks.SelectMany(x => x.ASDUs))
            {
                var tmpSliceFrequencies = GetSliceFrequency();
                // A working frequency outside both groups gives null, so the method returns on the
                // first ASDU and nothing changes.
                if (tmpSliceFrequencies == null) return;

                var tmpFrequency = tmpSliceFrequencies.FirstOrDefault();
                // An empty match list means SvFrequencyList lacks the needed slice count, and that
                // case throws.
                if (tmpFrequency == null) throw new NullReferenceException("GetSliceFrequency");

                // The first match is used. In the 600/1200 group both the 96 and 288 entries
                // qualify, so the list order decides between them.
                var sliceFrequency = tmpFrequency.Value;
                asdu.SliceFrequency = sliceFrequency;

                // The coarser LsbI001 is used only when the slice count is 80; any other count
                // gets LsbI0001.
                var lsbI = asdu.LsbI = tmpFrequency.SliceCount == CzgFeaturesSv.SliceFrequency80
                    ? CzgFeaturesSv.LsbI001
                    : CzgFeaturesSv.LsbI0001;

                if (asdu.OwnerReservationSv != null)
                {
                    asdu.OwnerReservationSv.SliceFrequency = sliceFrequency;
                    asdu.OwnerReservationSv.LsbI = lsbI;
                }

                if (asdu.ChildReservationSv != null)
                {
                    asdu.ChildReservationSv.SliceFrequency = sliceFrequency;
                    asdu.ChildReservationSv.LsbI = lsbI;
                }

                // For CpSv, the 600/1200 group forces Three_I, and the 500/1000 group turns any
                // non-IU data set into IU. Every other case takes the first GetDataSet entry. For
                // CpSv at 500/1000 that list holds only IU, so an ASDU already on IU stays IU, and
                // it throws if the list is empty.
                if (dspFrequency.In(Features.DspFrequency600, Features.DspFrequency1200)
                    && _config.IsCpSvVersion())
                    asdu.DataSetType = SVDataSetType.Three_I;
                else
                    if (dspFrequency.In(Features.DspFrequency500, Features.DspFrequency1000)
                    && asdu.DataSetType != SVDataSetType.IU && _config.IsCpSvVersion())
                    asdu.DataSetType = SVDataSetType.IU;
                else asdu.DataSetType = GetDataSet()?.FirstOrDefault()?.DataSetType ?? throw new NullReferenceException("GetDataSet");

                SetDataSetAndMaskAsdu(asdu, asdu.DataSetType);
                // The owner block is notified with a null sender after the masks are applied.
                asdu.OwnerBlock.AsduUpdate(null, EventArgs.Empty);
            }
        }

        // Унификация потоков в зависимости от конфигурации 
        public void SetDataSetAndMaskAsdu(CzgSvBlockASDU asdu, SVDataSetType dataset)
        {
            // Both stay 0 when the data set has no case in GetChannelsMaskAtDataSet.
            ushort valueChanel = 0;
            ushort enableChanel = 0;

            // получить данные по dataSet из котоаqrого будет формироваться тип поля
            GetChannelsMaskAtDataSet(dataset, ref valueChanel, ref enableChanel);

            // Старая маска типа
            var maskTypeEnable = asdu.TypeChannelMaskEnable;

            // Новая маска типа
            var dataSetTypeEnable = enableChanel;

            // скопировать + leadingZeros
            var newMaskTypChannel = CopyBits(maskTypeEnable, dataSetTypeEnable, false);

            // Фильтр каналов 
            var oldFltChMask = asdu.FilterChannelMask;
            var newFiltMask = enableChanel;
            // Filter bits come in pairs per channel, so CopyTwoBits doubles the new length. Enable
            // 0b111 gives 6 bits. An old 16-bit mask such as 0xFFFF is then shifted right by 10 to
            // 0x3F.
            var newFltChMas = CopyTwoBits(oldFltChMask, newFiltMask, true);

            // CurrentMask - старая маска
            // VoltageMask - старая маска
            var oldCurrMask = asdu.CurrentMask;
            var oldVoltagMask = asdu.VoltageMask;
            var maskBlockCur = enableChanel;
            // With leading zeros, a shorter enable mask shifts the old mask right, and a longer or
            // equal one keeps it. An old 0b11111111 with a new 0b111 gives 0b111.
            var newMaskCurr = CopyBits(oldCurrMask, maskBlockCur, true);
            var oldSizeLength = Convert.ToString(enableChanel, 2).Length;
            // The voltage mask is kept (and shifted) only when the enable mask has more bits than
            // IndexStartVoltageMask. Otherwise it resets to DefaultMaskCurrentAndVoltage.
            var newMaskVoltag = oldSizeLength > CzgFeaturesSv.IndexStartVoltageMask
                ? CopyBits(oldVoltagMask, maskBlockCur, true) : CzgFeaturesSv.DefaultMaskCurrentAndVoltage;

            // The type-enable mask comes from CopyBits without leading zeros. An old 0b111 with a
            // new 0b11111111 gives ((255>>3)<<3)|7 = 0b11111111. An old 0b11111111 with a new
            // 0b111 gives 0b11111111 & 0b111 = 0b111.
            asdu.DataSetType = dataset;
            asdu.TypeChannelMaskEnable = newMaskTypChannel;
            asdu.TypeChannelMask = valueChanel;
            asdu.FilterChannelMask = newFltChMas;
            asdu.CurrentMask = newMaskCurr;
            asdu.VoltageMask = newMaskVoltag;

            // Both reservation partners receive exactly the same data set and masks, so each pair
            // stays consistent.
            if (asdu.OwnerReservationSv != null)
            {
                asdu.OwnerReservationSv.DataSetType = dataset;

                asdu.OwnerReservationSv.TypeChannelMaskEnable = newMaskTypChannel;
                asdu.OwnerReservationSv.TypeChannelMask = valueChanel;
                asdu.OwnerReservationSv.FilterChannelMask = newFltChMas;
                asdu.OwnerReservationSv.CurrentMask = newMaskCurr;
                asdu.OwnerReservationSv.VoltageMask = newMaskVoltag;
            }

            if (asdu.ChildReservationSv != null)
            {
                asdu.ChildReservationSv.DataSetType = dataset;

                asdu.ChildReservationSv.TypeChannelMaskEnable = newMaskTypChannel;
                asdu.ChildReservationSv.TypeChannelMask = valueChanel;
                asdu.ChildReservationSv.FilterChannelMask = newFltChMas;
                asdu.ChildReservationSv.CurrentMask = newMaskCurr;
                asdu.ChildReservationSv.VoltageMask = newMaskVoltag;
            }
        }

        /// <summary>
        /// Compares binary lengths; 0 counts as one bit, and sizeBitData multiplies the new length.
        /// With leadingZeros, a shorter new mask shifts the old mask right by the difference,
        /// otherwise the old mask is kept. Without it, a longer new mask supplies the bits above
        /// the old mask's length, an equal length keeps the old mask, and a shorter one ANDs the
        /// two masks.
        /// </summary>
        public ushort CopyBits(ushort oldMask, ushort newMask, bool leadingZeros = false, int sizeBitData = 1)
        {
            //Найти длину старого значения типа канала
            int oldSize = Convert.ToString(oldMask, 2).Length;

            // Найти длину нового значения типа канала
            int newSize = Convert.ToString(newMask, 2).Length * sizeBitData;

            // Найти разительную длину между старым и новым значениями типа каналов
            int difference = Math.Abs(oldSize - newSize);
            if (leadingZeros) // если true, у нас ведущие нули. иначе пустота или незначащие нули
            {
                if (newSize > oldSize || newSize == oldSize)
                    return oldMask;

                if (newSize < oldSize) // сдвиг, значит старое больше
                    return (ushort)(oldMask >> difference); // перенести ведущие нули, сдвинуть
            }

            // 0xF000 = 1111 0000 0000 0000 тоже самое и << а дальше обратный на &
            if (newSize > oldSize)
            {
                return (ushort)(((newMask >> oldSize) << oldSize) | oldMask); // скопировать ведущие нули
            }
            else if (newSize == oldSize)
            {
                return oldMask;
            }

            return (ushort)(oldMask & newMask); // меньше = маску
        }

        /// <summary>
        /// Works like CopyBits with the new length doubled, for masks that use two bits per
        /// channel. The shift, merge and AND results go through a ushort cast and keep only their
        /// low 16 bits.
        /// </summary>
        public uint CopyTwoBits(uint oldMask, uint newMask, bool leadingZeros = false)
        {
            //Найти длину старого значения типа канала
            int oldSize = Convert.ToString(oldMask, 2).Length;

            // Найти длину нового значения типа канала
            int newSize = Convert.ToString(newMask, 2).Length * 2;

            // Найти разительную длину между старым и новым значениями типа каналов
            int difference = Math.Abs(oldSize - newSize);
            if (leadingZeros) // если true, у нас ведущие нули. иначе пустота или незначащие нули
            {
                if (newSize > oldSize || newSize == oldSize)
                    return oldMask;
                if (newSize < oldSize) // сдвиг, значит старое больше
                    return (ushort)(oldMask >> difference); // перенести ведущие нули, сдвинуть
            }

            // 0xF000 = 1111 0000 0000 0000 тоже самое и << а дальше обратный на &
            if (newSize > oldSize)
            {
                return (ushort)(((newMask >> oldSize) << oldSize) | oldMask); // скопировать ведущие нули
            }
            else if (newSize == oldSize)
            {
                return oldMask;
            }

            return (ushort)(oldMask & newMask); // меньше = маску
        }

        // Доступные для выбора варианты отправки кадра (число/секунда):  600/120/96   1200/240/288  500/100/80  1000/200/160.
        //  в зависимости от DSP выдаются разные значения - 120/96, 240/288, 100/80, 200/240   --- 80/160/240/288 передавать
        // Узнать текущую частоту DSP, 80/160/240/288 - frequency
        public List<LzgSVFrequency> GetSliceFrequency()
        {
            // 500/1000 gives the entries with 80 slices. 600/1200 gives those with 96 or 288. Any
            // other frequency gives null, which callers treat as a reason to stop.
            var storageFrequency = _config.Soft.WorkingFrequency.Frequency;
            if (storageFrequency.In(Features.DspFrequency500, Features.DspFrequency1000))
                return _config.LZGConfig.SvFrequencyList.Where(x => x.SliceCount == CzgFeaturesSv.SliceFrequency80).ToList();
            if (storageFrequency.In(Features.DspFrequency600, Features.DspFrequency1200))
                return _config.LZGConfig.SvFrequencyList.Where(x => x.SliceCount == CzgFeaturesSv.SliceFrequency96 || x.SliceCount == CzgFeaturesSv.SliceFrequency288).ToList();

            return null;
        }

        // поля DataSet в зависимости от конфигурации устройства
        // для 500/1000Гц - IU/Чтение токов и напряжений
        // для 600/1200Гц – три тока или ток и напряжение / чтение токов и напряжений
        public List<LzgSVDataSetValue> GetDataSet()
        {
            // Only the 500/1000 group takes the first branch; any other frequency uses the second.
            // In the first branch, CpSv gets IU only and other versions get Four_I, Four_U and IU.
            // In the second, CpSv gets every type except Four_I and Four_U, and other versions get
            // IU only.
            var storageFrequency = _config.Soft.WorkingFrequency.Frequency;

            return (storageFrequency.In(Features.DspFrequency500, Features.DspFrequency1000)
                    ? (CzgConfigExtension.IsCpSvVersion(_config)
                        ? _config.LZGConfig.SVDataSetValueList.Where(x =>
                            x.DataSetType == SVDataSetType.IU)
                        : _config.LZGConfig.SVDataSetValueList.Where(x =>
                            x.DataSetType.In(SVDataSetType.Four_I, SVDataSetType.Four_U, SVDataSetType.IU)))
                    : (CzgConfigExtension.IsCpSvVersion(_config)
                        ? _config.LZGConfig.SVDataSetValueList.Where(x =>
                            x.DataSetType.NotIn(SVDataSetType.Four_U, SVDataSetType.Four_I))
                        : _config.LZGConfig.SVDataSetValueList.Where(x =>
                            x.DataSetType == SVDataSetType.IU)))
                .ToList();
        }

        // Маска IU в зависимости от DataSet
        public void GetChannelsMaskAtDataSet(SVDataSetType dataset, ref ushort valueIU,
             ref ushort enableIU)
        {
            // The _I types set no value bits, and the _U types set value bits equal to the enable
            // bits. IU marks the upper four of its eight channels in the value mask. An unlisted
            // type leaves both refs unchanged.
            switch (dataset)
            {
                case SVDataSetType.IU:
                    valueIU = 0b11110000; //фильтр вкл или выкл
                    enableIU = 0b11111111; //вкл какие то каналы
                    break;
                case SVDataSetType.Four_U:
                    valueIU = enableIU = 0b00001111;
                    break;
                case SVDataSetType.Four_I:
                    valueIU = 0b00000000;
                    enableIU = 0b00001111;
                    break;
                case SVDataSetType.Three_I:
                    valueIU = 0b00000000; //фильтр вкл или выкл
                    enableIU = 0b00000111; //вкл какие то каналы
                    break;
                case SVDataSetType.Three_U:
                    valueIU = enableIU = 0b00000111;
                    break;
                case SVDataSetType.One_I:
                    valueIU = 0b00000000; //фильтр вкл или выкл
                    enableIU = 0b00000001; //вкл какие то каналы
                    break;
                case SVDataSetType.One_U:
                    valueIU = enableIU = 0b00000001;
                    break;
            }
        }

        public void SetTypeChannelEnabledMask(ref ushort typeMaskEnable, int svSensorOutputIndex, CzgFeaturesSv.SignalTypes types)
        {
            // None clears the output's bit; any other signal type sets it.
            if (types == CzgFeaturesSv.SignalTypes.None) // Делаем выключения 
            {
                ushort notValue = (ushort)~(1 << svSensorOutputIndex); // Сброс бита
                typeMaskEnable &= notValue;
            } else // Иначе включаем 
            {
                ushort value = (ushort)(1 << svSensorOutputIndex);
                typeMaskEnable |= value;
            }
        }

        /// <summary>
        /// Each element uses bit indexSvElement for current and the next bit for voltage. 0 clears
        /// both bits, while 1, 2 and 3 only set bits, so choosing 1 after 3 leaves the voltage bit
        /// set. Other values change nothing.
        /// </summary>
        public void SetFilterChannelTypeMask(ref uint filterMask, int indexSvElement, uint value)
        {
            uint newMask = 0;
            switch (value)
            {
                case 0: // --- сбросить
                    // With index 2, this ANDs with ~0b1100 and clears bits 2 and 3.
                    newMask = (uint)~(1 << indexSvElement | 1 << (indexSvElement + 1));
                    filterMask &= newMask;
                    break;
                case 1: // Ток
                    newMask = (uint)(1 << indexSvElement);
                    filterMask |= newMask;
                    break;
                case 2: // Напряжение
                    // + binds tighter than <<, so this shifts by indexSvElement + 1.
                    newMask = (uint)(1 << indexSvElement + 1);
                    filterMask |= newMask;
                    break;
                case 3: // Ток + Напряжение
                    newMask = (uint)(1 << indexSvElement | 1 << (indexSvElement + 1));
                    filterMask |= newMask;
                    break;
            }
        }

        // Формирование Current & Voltage Mask
        public void SetCurrenAndVoltageMask(ref ushort currentMask, ref ushort voltageMask, SVDataSetType dataSetType, int svSensorOutputIndex, bool value)
        {
            // In IU, indexes 0–3 address current bits and 4–7 address voltage bits moved down by
            // four. Only the low four bits of either mask are ever set. Setting index 5 leaves
            // current unchanged, since 0b100000 & 0x0F is 0, and sets voltage bit 1.
            switch (dataSetType) // Current + Voltage (IU)
            {
                case SVDataSetType.IU:
                
                    if (value)
                    {
                        // Current
                        ushort valueCurrent = (ushort)(1 << svSensorOutputIndex);

                        currentMask |=  (ushort)(valueCurrent & 0x0F);

                        // Voltage
                        ushort valueVoltage = (ushort)((1 << svSensorOutputIndex) >> 4);

                        voltageMask |= (ushort)(voltageMask | (valueVoltage & 0x0F));
                    } else
                    {
                        // Сбросить бит тока и напряжения

                        // Current
                        ushort valueCurrent = (ushort)~(1 << svSensorOutputIndex);

                        // Clearing also drops any current bits above bit 3. At index 5 the voltage
                        // AND mask is 0xFFDF >> 4 & 0x0F = 0xD, which clears voltage bit 1 and the
                        // bits above bit 3.
                        currentMask &= (ushort)(valueCurrent & 0x0F);

                        // Voltage
                        ushort valueVoltage = (ushort)(valueCurrent >> 4);
                        voltageMask &= (ushort)(valueVoltage & 0x0F);
                    }
                    break;

                // Current-only data sets change only the low four bits of the current mask, and
                // the voltage mask stays as it is.
                case SVDataSetType.Four_I:
                case SVDataSetType.Three_I:
                case SVDataSetType.One_I:

                    if (value)
                    {
                        ushort valueCurrent = (ushort)(1 << svSensorOutputIndex);

                        currentMask |= (ushort)(valueCurrent & 0x0F);
                    } else
                    {
                        ushort valueCurrent = (ushort)~(1 << svSensorOutputIndex);

                        currentMask &= (ushort)(valueCurrent & 0x0F);
                    }

                    break;

                // Voltage-only data sets use the index directly, without the IU shift by four, on
                // the low four bits of the voltage mask.
                case SVDataSetType.Four_U:
                case SVDataSetType.Three_U:
                case SVDataSetType.One_U:

                    if (value)
                    {
                        ushort valueVoltage = (ushort)(1 << svSensorOutputIndex);

                        voltageMask |= (ushort)(valueVoltage & 0x0F);
                    }
                    else
                    {
                        ushort valueVoltage = (ushort)~(1 << svSensorOutputIndex);

                        voltageMask &= (ushort)(valueVoltage & 0x0F);
                    }

                    break;
            }
        }
    }
}
