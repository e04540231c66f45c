using System;
using System.IO;
using System.Text;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.Registrator.Properties;
using System.Collections.Generic;
using System.Linq;


namespace Melrevio.Registrator.TermainalRegistratorReader
{
	public class RegistratorHeader_3_0_0_x
	{
		public string Signature;
		public CZGVersion Version;
		public uint CurrentRecordPosition;
		public uint EventSize;
		public uint MaxEventsCount;
		public uint CountsPerSecond;
		public uint UsersCount;
		public List<uint> OldEventPositionFromUser;
		public List<uint> EventsCountFromUser;
		public uint GroupsCount;
		public List<long> GroupsSize;
		public List<byte> CurrentSlice;
		public List<byte> OldSlice;
		public uint EventsBeginning;
		public uint ActualEventBeginning;
		public uint ActualEventPositionGroup0_6;
		public uint ActualEventPositionGroup7_12;//+
		public uint ActualEventGroup7_12Count;//+

		public static Encoding Encoding = Encoding.GetEncoding(866);
		/// <summary>
		/// Signature fills bytes 0–15 and the version text fills bytes 16–23, so fields after the
		/// sign start at offset 24.
		/// </summary>
		public static int SSignature = 16, SVersion = 8, SSign = SSignature + SVersion;
		public static int SCurrentRecordPosition = 4;

		public int GetSize(CZGVersion version)
		{
			var rver = eventRegistratorAddress.Keys.LastOrDefault(x => x <= version);
			return eventRegistratorAddress[rver];
		}

		public int GetSize()
		{
			return GetSize(Version);
		}

		public int GetEventSize(CZGVersion version)
		{
			var rver = eventRegistratorSize.Keys.LastOrDefault(x => x <= version);
			return eventRegistratorSize[rver];
		}

		/// <summary>
		/// Must run before Load, because Load, GetSize and every width and address property read
		/// Version. Streams shorter than the 24-byte sign are rejected.
		/// </summary>
		public virtual void LoadSign(BinaryReader binaryReader)
		{
			if (binaryReader == null || binaryReader.BaseStream == null)
				throw new ArgumentNullException(Resources.RegistratorHeader_Error);
			if (binaryReader.BaseStream.Length < SSign)
				throw new ArgumentException(Resources.RegistratorHeader_SizeError, Resources.RegistratorHeader_TooSmallSize);

			binaryReader.BaseStream.Seek(0, SeekOrigin.Begin);

			var buff = binaryReader.ReadBytes(SSign);
			int i = 0;
			Signature = new string(Encoding.GetChars(buff, i, SSignature));
			i += SSignature;
			// Only the first seven version bytes are decoded, and the eighth is skipped.
			Version = new string(Encoding.GetChars(buff, i, SVersion - 1));
		}

		protected int GetSEventSize { get { return Version >= "3.0.0.9" ? 4 : 2; } }
		protected int GetSMaxEventsCount { get { return Version >= "3.0.0.9" ? 4 : 2; } }
		protected int GetSCountsPerSecond { get { return Version >= "3.0.0.9" ? 4 : 2; } }
		protected int GetSUsersCount { get { return Version >= "3.0.0.9" ? 4 : 2; } }
		protected int GetSGroupsCount { get { return Version >= "3.0.0.9" ? 4 : 2; } }
		protected int GetSGroupSize { get { return Version >= "3.0.0.9" ? 4 : 2; } }

		public int GetEventQualityBitCount
		{
			get { return 13; }
		}

		public virtual void Load(BinaryReader br)
		{
			if (br == null || br.BaseStream == null)
				throw new ArgumentNullException(Resources.RegistratorHeader_Error);
			// The length check uses the header size for the current Version, so a shorter stream
			// throws before any field is read.
			if (br.BaseStream.Length < GetSize())
				throw new ArgumentException(Resources.RegistratorHeader_SizeError, Resources.RegistratorHeader_TooSmallSize);

			br.BaseStream.Seek(SSignature + SVersion, SeekOrigin.Begin);
			CurrentRecordPosition = br.ReadUInt32();
			EventSize = ReadUInt32(br, GetSEventSize);
			MaxEventsCount = ReadUInt32(br, GetSMaxEventsCount);
			CountsPerSecond = Version >= "3.0.0.3" ? ReadUInt32(br, GetSCountsPerSecond) : 1200;

		    if (Version <= VERSION_3_0_2_3)
			{
				UsersCount = ReadUInt32(br, GetSUsersCount);
				

				if (Version < "3.0.0.8" && UsersCount > 10 || Version >= "3.0.0.8" && UsersCount > 20)
					throw new ArgumentException(UsersCount + Resources.RegistratorHeader_WrongUserCount);

				OldEventPositionFromUser = new List<uint>(); //10 или 20
				for (int i = 0; i < UsersCount; ++i)
					OldEventPositionFromUser.Add(br.ReadUInt32());

				br.BaseStream.Seek(GetEventsCountStartAddr, SeekOrigin.Begin);
				EventsCountFromUser = new List<uint>();
				for (int i = 0; i < UsersCount; ++i)
					EventsCountFromUser.Add(br.ReadUInt32());

				br.BaseStream.Seek(GetGroupsCountStartAddr, SeekOrigin.Begin);
			}

			GroupsCount = ReadUInt32(br, GetSGroupsCount);
			GroupsSize = new List<long>();
			for (int i = 0; i < GroupsCount; ++i)
				GroupsSize.Add(ReadUInt32(br, GetSGroupSize));

			// Both slices use the version's slice size. BinaryReader.ReadBytes returns fewer bytes
			// near the end of the stream, so a slice can come out shorter.
			var ver = GetEventSize(Version);
			CurrentSlice = new List<byte>(ver);
			OldSlice = new List<byte>(ver);

			// Newer headers need no seek, because the slices follow the group sizes directly.
			if (Version <= VERSION_3_0_2_3)
				br.BaseStream.Seek(GetCurrentSliceStartAddr, SeekOrigin.Begin);
			CurrentSlice.AddRange(br.ReadBytes(ver));
			OldSlice.AddRange(br.ReadBytes(ver));

			if (Version >= VERSION_3_0_2_2 && Version <= VERSION_3_0_2_3) //доп. слайс гуза
			{
				br.BaseStream.Seek(GooseSliceStart, SeekOrigin.Begin);
				OldSlice.AddRange(br.ReadBytes(GooseSize));
			}

			EventsBeginning = Version >= VERSION_3_0_2_4 ? br.ReadUInt32() : (uint) GetSize(Version);
		}

		protected int GooseSliceStart
		{
			get { return Version == VERSION_3_0_2_3 ? 51572 : Version == VERSION_3_0_2_2 ? 45056 : 0; }
		}
		protected int GooseSize
		{
			get { return Version == VERSION_3_0_2_3 ? 4096 : Version == VERSION_3_0_2_2 ? 1024 : 0; }
		}

		/// <summary>
		/// Fixed offsets used only for headers up to 3.0.2.3. Each property picks the first
		/// threshold the version reaches.
		/// </summary>
		protected int GetEventsCountStartAddr
		{
			get
			{
				return Version >= "3.0.0.9" ? 124 : Version >= "3.0.0.8" ? 116 : Version >= "3.0.0.3" ? 76 : 74;
			}
		}
		protected int GetGroupsCountStartAddr
		{
			get
			{
				return Version >= "3.0.0.9" ? 204 : Version >= "3.0.0.8" ? 196 : Version >= "3.0.0.3" ? 116 : 114;
			}
		}
		protected int GetCurrentSliceStartAddr
		{
			get
			{
				return Version >= "3.0.0.9" ? 248 : Version >= "3.0.0.8" ? 218 : Version >= "3.0.0.3" ? 138 : 136;
			}
		}

		/// <summary>
		/// Reads a 2- or 4-byte little-endian unsigned field as uint, and any other width throws
		/// ArgumentException.
		/// </summary>
		protected uint ReadUInt32(BinaryReader br, int size)
		{
			switch (size)
			{
				case 2: return br.ReadUInt16();
				case 4: return br.ReadUInt32();
				default:
					throw new ArgumentException("size");
			}
		}

		public static CZGVersion VERSION_DEFAULT = "0.0.0.0";
		protected static CZGVersion VERSION_3_0_0_1 = "3.0.0.1";
		protected static CZGVersion VERSION_3_0_0_2 = "3.0.0.2";
		protected static CZGVersion VERSION_3_0_0_5 = "3.0.0.5";
		protected static CZGVersion VERSION_3_0_0_6 = "3.0.0.6";
		protected static CZGVersion VERSION_3_0_0_7 = "3.0.0.7";
		protected static CZGVersion VERSION_3_0_1_0 = "3.0.1.0";
		protected static CZGVersion VERSION_3_0_1_1 = "3.0.1.1";
		protected static CZGVersion VERSION_3_0_2_0 = "3.0.2.0";
		protected static CZGVersion VERSION_3_0_2_1 = "3.0.2.1";
		protected static CZGVersion VERSION_3_0_2_2 = "3.0.2.2";
		protected static CZGVersion VERSION_3_0_2_3 = "3.0.2.3";
		protected static CZGVersion VERSION_3_0_2_4 = "3.0.2.4";
		protected static CZGVersion VERSION_3_0_2_6 = "3.0.2.6";
		protected static CZGVersion VERSION_3_0_4_0 = "3.0.4.0";

		/// <summary>
		/// Keys are thresholds: every version from a key up to the next key shares that key's
		/// header size.
		/// </summary>
		public static readonly Dictionary<CZGVersion, int> eventRegistratorAddress = new Dictionary<CZGVersion, int>()
		{
			{VERSION_DEFAULT, 1*1024},
			{VERSION_3_0_0_5, 2*1024},
			{VERSION_3_0_1_0, 4*1024},
			{VERSION_3_0_1_1, 9588},
			{VERSION_3_0_2_0, 11*4096},
			{VERSION_3_0_2_1, 51572},
			{VERSION_3_0_2_2, 11*4096 + 1024},
			{VERSION_3_0_2_3, 55668},
			{VERSION_3_0_2_4, 252*11+4},
			{VERSION_3_0_2_6, 4096},
			{VERSION_3_0_4_0, 4*1024}
		};
		
		protected static readonly Dictionary<CZGVersion, int> eventRegistratorSize = new Dictionary<CZGVersion, int>()
		{
			{VERSION_DEFAULT, 0},
			{VERSION_3_0_0_1, 256},
			{VERSION_3_0_0_2, 384},
			{VERSION_3_0_0_5, 944},
			{VERSION_3_0_0_6, 584},
			{VERSION_3_0_0_7, 596},
			{VERSION_3_0_1_0, 1596},
			{VERSION_3_0_2_0, 1880},
			{VERSION_3_0_2_1, 5180},
			{VERSION_3_0_2_2, 1364},
			{VERSION_3_0_2_3, 4668},
			{VERSION_3_0_2_4, 1364},
			{VERSION_3_0_4_0, 1492}
		};
	}
}
