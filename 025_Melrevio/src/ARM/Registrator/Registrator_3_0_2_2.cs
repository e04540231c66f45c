using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.Common;
using Melrevio.Registrator.TermainalRegistratorReader;
using Melrevio.ARMLib.Registrator.RegParser;

namespace Melrevio.ARM.Registrator
{
    public class Registrator_3_0_2_2 : Registrator_3_0_0_1
    {
        public Registrator_3_0_2_2()
        {
            Version = RegVersion.REG_3_0_2_2;
        }

        public override void LoadNames()
        {
            base.LoadNames();
            var config = Terminal.Config as CzgConfig2;

            // Если 2ой МЭК61850, то разархивируем большие пакеты GOOSE в группе "Вход 61850" и выставляем для них тип отображения "Аналоговый"
            if (config != null && config.Registrator != null && config.Registrator.GooseInGroup != null)
            {
                var groupno = config.Registrator.GooseInGroup.Index;
                // Every channel of the GOOSE input group takes two bits in a slice, whatever its
                // display type.
                var listGooseInSysChannels = RegDatas.Where(x => x.GroupNo == groupno).ToList();
                listGooseInSysChannels.Each(x => x.SliceSize = 2);
                var indexGooseInData = 0;
                // Data entries of all input packets are paired in order with the group's channels;
                // entries beyond the channel count still advance the counter but change nothing.
                foreach (var packetSetting in config.Iec61850Settings.InGooseSettings.PacketSettings)
                    foreach (var dataEntry in packetSetting.DataEntries)
                    {
                        if (listGooseInSysChannels.Count > indexGooseInData && (dataEntry.DataType == InGoosePacketDataEntryType.dps || dataEntry.DataType == InGoosePacketDataEntryType.bitstring2))
                            listGooseInSysChannels[indexGooseInData].SliceType = SliceType.TwoBits;
                        indexGooseInData++;
                    }
            }
        }

        public override void AddEvent(byte[] regevent)
        {
            RegEvent_3 evt;
            try
            {
                evt = new RegEvent_3(regevent);
            }
            catch (ARMException)
            {
                return;
            }
            var ind = GroupBaseIndex(evt.GroupNo);
            ind += evt.Offset;
            // Unparsable events and those whose channel lies past RegDatas are dropped without
            // being added.
            if (RegDatas.Count <= ind)
                return;
            evt.Name = RegDatas[ind].Name;
            evt.Visible = RegDatas[ind].Visible;
            // The byte position is the bit width of all earlier channels divided by 8. For
            // example, channel 5 with all channels two bits wide gives byte 10 / 8 = 1, shift (5 %
            // 4) * 2 = 2 and mask 0x0C, so only those two bits of the state are written.
            var index = RegDatas.Take(ind).Sum(regData => regData.SliceSize) / 8;
            var shift = ((ind % (8 / RegDatas[ind].SliceSize)) * RegDatas[ind].SliceSize);
            var mask = (byte)((RegDatas[ind].SliceSize == 1 ? 1 : 3) << shift);
            m_CurrentSlice[index] = (byte)((m_CurrentSlice[index] & ~mask) | (((evt.State) << shift) & mask));
            // The slice is copied so each event keeps the channel states as they were after it,
            // while m_CurrentSlice keeps accumulating.
            evt.slice = m_CurrentSlice.ToArray();
            evt.Owner = this;
            Events.Add(evt);
        }

        protected override byte GetEventSliceValue(RegEvent regEvent, int index)
        {
            if (RegDatas.Count <= index)
                throw new ArgumentOutOfRangeException("index");
            // Same arithmetic as AddEvent, reading the bits back and shifting them down to 0..1 or
            // 0..3.
            var bytepos = RegDatas.Take(index).Sum(regData => regData.SliceSize) / 8;
            var shift = ((index % (8 / RegDatas[index].SliceSize)) * RegDatas[index].SliceSize);
            var mask = (byte)((RegDatas[index].SliceSize == 1 ? 1 : 3) << shift);
            return (byte)((regEvent.slice[bytepos] & mask) >> shift);
        }

        public override EventState GetEventSliceState(RegEvent regEvent, int index, bool isOffline = false)
        {
            if (RegDatas.Count <= index)
                throw new ArgumentOutOfRangeException("index");

            var regData = RegDatas[index];
            var value = isOffline ? GetEventOfflineSliceValue(regEvent, regData.GroupNo, regData.Index) : GetEventSliceValue(regEvent, index);
            // A TwoBits value is cast to EventState unchanged; any other channel is On for any
            // nonzero value.
            if (RegDatas[index].SliceType == SliceType.TwoBits)
                return (EventState)value;

            return value > 0 ? EventState.On : EventState.Off;
        }

        public override EventState GetEventState(RegEvent regEvent)
        {
            var evt = regEvent as RegEvent_3;
            if (evt != null)
            {
                var ind = GroupBaseIndex(evt.GroupNo);
                ind += evt.Offset;
                if (RegDatas.Count <= ind)
                    throw new ArgumentOutOfRangeException("index");
                // For a RegEvent_3 on a TwoBits channel, the event's own state is returned
                // directly; other events use the base rule.
                if (RegDatas[ind].SliceType == SliceType.TwoBits)
                    return (EventState)regEvent.State;
            }
            return base.GetEventState(regEvent);
        }
    }
}
