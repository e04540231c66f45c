using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    internal class OutGooseSettingsLoadAlgorithm_4_5_0_9 : OutGooseSettingsLoadAlgorithm_4_5_0_7
    {
        protected override void LoadParams(OutGoosePacketSettings outGoosePacketSettings, IETALElementReader element)
        {
            base.LoadParams(outGoosePacketSettings, element);
            outGoosePacketSettings.FixedEncoding = element.Parameter(7).AsBool(false);
            outGoosePacketSettings.GooseClass = (GooseClassType)element.Parameter(8).AsInt(0);
            outGoosePacketSettings.GooseSendingMinPeriod = TimeSpan.FromMilliseconds(element.Parameter(9).AsInt((int)OutGoosePacketSettings.DefaultGooseSendingMinPeriod.TotalMilliseconds));
            // GooseClass must be assigned on the line above first, because this default depends on
            // it: class value 0 gets DefaultMessageGooseMinPeriodCountNoneClass and any other
            // class gets DefaultMessageGooseMinPeriodCount.
            outGoosePacketSettings.MessageGooseMinPeriodCount = element.Parameter(10).AsInt((int)outGoosePacketSettings.GooseClass == 0 ? OutGoosePacketSettings.DefaultMessageGooseMinPeriodCountNoneClass : OutGoosePacketSettings.DefaultMessageGooseMinPeriodCount);
            outGoosePacketSettings.DoubleIncreasePeriodEnabled = element.Parameter(11).AsBool(true);
            outGoosePacketSettings.MessageGooseDoubleIncreasePeriodCount = element.Parameter(12).AsInt(OutGoosePacketSettings.DefaultMessageDoubleIncreasePeriodCount);
        }
    }
}
