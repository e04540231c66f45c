using System;
using System.IO;
using System.Collections.Generic;

namespace Melrevio.Registrator.TermainalRegistratorReader
{
	class RegistratorHeader_3_0_2_6 : RegistratorHeader_3_0_0_x
	{
		public override void Load(BinaryReader br)
		{
			if (br == null || br.BaseStream == null)
				throw new ArgumentNullException(Properties.Resources.RegistratorHeader_Error);
			if (br.BaseStream.Length < GetSize())
				throw new ArgumentException(Properties.Resources.RegistratorHeader_SizeError, Properties.Resources.RegistratorHeader_TooSmallSize);

			br.BaseStream.Seek(SSign, SeekOrigin.Begin);
			EventSize = br.ReadUInt32();
			GroupsCount = br.ReadUInt32();
			GroupsSize = new List<long>();
			for (int i = 0; i < GroupsCount; ++i)
				GroupsSize.Add(br.ReadUInt32());
			var ver = GetEventSize(Version);
			CurrentSlice = new List<byte>(ver);
			OldSlice = new List<byte>(ver);
			// Only the current slice is read in this layout; OldSlice stays empty.
			CurrentSlice.AddRange(br.ReadBytes(ver));

			if (Version == "3.0.2.6")
				br.BaseStream.Seek(4*1024 - 4, SeekOrigin.Begin);
			ActualEventBeginning = br.ReadUInt32();
		}
	}
}
