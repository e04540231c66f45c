/*
 * Exposes the validity of an incoming GOOSE packet as a signal source tied to the packet itself,
 * not to any of its entries. Its number is the packet's current 1-based position in
 * PacketSettings, recomputed on every access.
 */
using System;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration.Input
{
    public class InValidityGoosePacketSettings : ISignalSource
    {
        public InGoosePacketSettings PacketSetting;

        #region Implementation of ISignalSource

        public string IdSource
        {
            get { return string.Format("{0},{1},{2}", NumberIndex, NumberIndex2, (int) SourceType); }
        }

        public string SourceName
        {
            get { return "Validity Goose.In." + NumberIndex; }
        }

        public SignalSourceType SourceType
        {
            get { return SignalSourceType.ValidityGoose; }
        }

        public int NumberIndex
        {
            get
            {
                return PacketSetting.Owner.PacketSettings.IndexOf(PacketSetting) + 1;
            }
        }

        public int NumberIndex2
        {
            // No entry number applies, so the second field of IdSource is always -1; the second
            // packet gives "2,-1," followed by the source type's integer value.
            get { return -1; }
        }

        public string CreateCircuitIdSource(int sourceParam)
        {
            // Appends sourceParam as a fourth field, so a parameter of 1 adds ",1" to IdSource.
            return string.Format("{0},{1}", IdSource, sourceParam);
        }

        #endregion

        public InValidityGoosePacketSettings(InGoosePacketSettings inGoosePacketSettings)
        {
            this.PacketSetting = inGoosePacketSettings;
        }
    }
}
