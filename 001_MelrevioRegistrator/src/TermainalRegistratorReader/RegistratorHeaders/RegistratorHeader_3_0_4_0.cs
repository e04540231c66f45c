using System;
using System.Collections.Generic;
using System.IO;
using Melrevio.Registrator.Properties;

namespace Melrevio.Registrator.TermainalRegistratorReader.RegistratorHeaders
{
    internal class RegistratorHeader_3_0_4_0 : RegistratorHeader_3_0_2_6
    {
        public override void Load(BinaryReader br)
        {
            if (br == null || br.BaseStream == null)
                throw new ArgumentNullException(Resources.RegistratorHeader_Error);
            if (br.BaseStream.Length < GetSize())
                throw new ArgumentException(Resources.RegistratorHeader_SizeError,
                    Resources.RegistratorHeader_TooSmallSize);
            // Reading restarts at SSign from the stream start, whatever position the reader was
            // left at.
            br.BaseStream.Seek(SSign, SeekOrigin.Begin);
            EventSize = br.ReadUInt32();
            GroupsCount = br.ReadUInt32();

            GroupsSize = new List<long>();
            for (int i = 0; i < GroupsCount; i++)
                GroupsSize.Add(br.ReadUInt32());

            int eventSize = GetEventSize(Version);
            br.BaseStream.Seek(br.BaseStream.Position, SeekOrigin.Begin);

            // Both lists are sized for eventSize bytes, but only CurrentSlice is filled here;
            // OldSlice stays empty.
            CurrentSlice = new List<byte>(eventSize);
            OldSlice = new List<byte>(eventSize);

            CurrentSlice.AddRange(br.ReadBytes(eventSize));

            ActualEventPositionGroup0_6 = br.ReadUInt32();
            ActualEventPositionGroup7_12 = br.ReadUInt32();
            ActualEventGroup7_12Count = br.ReadUInt32();

            // The start of the events is taken from the size computed for this header version, not
            // from a value read from the file.
            EventsBeginning = (uint) GetSize(Version);
        }
    }
}
