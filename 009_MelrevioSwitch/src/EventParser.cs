/*
 * Reads a binary register file of switching events, choosing table sizes and record layout from a
 * version string at the start of the file. LoadReg checks the prefix and stores RswVersion before
 * it calls the getters, ParseEvent or ReadEvent, because all of them read that property. It first
 * reads two tables of per-phase start counts and subtracts the second from the first. It adds the
 * result to each phase's operation counts and recomputes its resource. It then reads fixed-size
 * event records in two passes and appends each one to the DeviceSwitch named by the record's
 * switch number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.UUtils;
using Melrevio.Switch.Properties;

#pragma warning disable 1591

namespace Melrevio.Switch
{
	[SuppressMessage("ReSharper", "UnusedMember.Global")]
	public class EventParser
	{
		#region Constants
		/// <summary>
		/// Byte offsets of the switch, phase, state and vector numbers inside an event record;
		/// ParseEvent adds 2 to each for versions after 1.3.0.1.
		/// </summary>
		private const int SwitchNoIndex = 8;
		private const int SwitchPhaseNoIndex = 9;
		private const int StateIndex = 10;
		private const int VectorNoIndex = 11;

		/// <summary>
		/// The file's first bytes must begin with this prefix, and the text after it is taken as
		/// the version.
		/// </summary>
		private const string StartVersionSignature = "SCH_REG SYBENOR_03 ";

		private const double KFIX = 32768.0;
		private const double FREQ_MAIN = 50;
		/// <summary>
		/// File offset of an Int32 that holds the position of the last written event record.
		/// </summary>
		private const int NextEventAddrOffset = 24;
		#endregion

		#region Fields
		/// <summary>
		/// Receives parsed events by switch number and supplies the phase objects that get the
		/// start counts.
		/// </summary>
		private readonly List<DeviceSwitch> _deviceSwitches;
		private readonly CzgConfigBase _config;

		#endregion

		#region Properties
		/// <summary>
		/// Set when an event names a switch number beyond _deviceSwitches; a later error overwrites
		/// it, and nothing here clears it.
		/// </summary>
		public string ErrorMessage { get; private set; }
		/// <summary>
		/// Assigned by LoadReg; every getter below and both parsers compare against it, so they
		/// only give meaningful results after the signature has been read.
		/// </summary>
		public CZGVersion RswVersion { get; private set; }
		#endregion

		#region Constructor
		public EventParser(CzgConfigBase config, List<DeviceSwitch> deviceSwitches)
		{
			_config = config;
			_deviceSwitches = deviceSwitches;
		}
		#endregion

		#region Getters

		/// <summary>
		/// Offset where event records begin; the second read pass in LoadReg starts here.
		/// </summary>
		private int GetHeaderSize
		{
			get
			{
				if (RswVersion >= (CZGVersion)"1.3.0.5") return 0x31400;
				if (RswVersion >= (CZGVersion)"1.3.0.0") return 0x8000;
				if (RswVersion >= (CZGVersion)"1.2.0.0") return 0x4000;

				return 0x1000;
			}
		}

		/// <summary>
		/// Number of count points per phase in each start table.
		/// </summary>
		private int GetMaxCountPoints
		{
			get
			{
				if (RswVersion >= (CZGVersion)"1.2.0.0") return 20;
				return 10;
			}
		}

		/// <summary>
		/// Number of phase blocks in each start table.
		/// </summary>
		private int GetMaxPhaseCount
		{
			get
			{
				if (RswVersion >= (CZGVersion)"1.3.0.5") return 900;
				if (RswVersion >= (CZGVersion)"1.3.0.0") return 120;
				if (RswVersion >= (CZGVersion)"1.2.0.0") return 60;
				return 18;
			}
		}

		/// <summary>
		/// File offset of the two start-count tables.
		/// </summary>
		private int GetExcludedTableOffset
		{
			get
			{
				if (RswVersion >= (CZGVersion)"1.3.0.4") return 0x025C;
				if (RswVersion >= (CZGVersion)"1.3.0.0") return 0x025A;
				if (RswVersion >= (CZGVersion)"1.2.0.0") return 0xF2;
				return 0x9E;
			}
		}

		private int GetEventSize
		{
			get
			{
				if (RswVersion >= (CZGVersion)"1.3.0.3") return 24;
				if (RswVersion >= (CZGVersion)"1.3.0.2") return 22;
				if (RswVersion >= (CZGVersion)"1.3.0.1") return 20;
				return 16;
			}
		}
		#endregion

		#region Parser Methods
		private SwitchEvent ParseEvent(byte[] data)
		{
			var e = new SwitchEvent();

			int shift = 0;

			if (RswVersion >= (CZGVersion)"1.3.0.1")
			{
				long dateTime = BitConverter.ToInt64(data, (0));

				e.Date = System.DateTime.FromBinary(dateTime);

				if (RswVersion != (CZGVersion)"1.3.0.1") shift += 2;
			}
			else e.Date = UUtils.DspHelper.SamplesDsp2Time(BitConverter.ToInt64(data, (0)), 0, _config.WorkingFrequency.Frequency);

			e.SwitchNo = data[SwitchNoIndex + shift];
			e.SwitchPhaseNo = data[SwitchPhaseNoIndex + shift];
			// How the state code is decoded depends on whether the version is at least 1.3.0.0.
			e.State = SwitchEvent.GetSwitchStateFromCode(data[StateIndex + shift], RswVersion >= (CZGVersion)"1.3.0.0");
			e.VectorIndex = data[VectorNoIndex + shift];

			return e;
		}

		/// <summary>
		/// Scans every switch's phases for the one whose position in its Owner list equals index,
		/// and returns it with its switch through deviceSwitch. The first match wins; a null result
		/// with a null deviceSwitch means nothing matched.
		/// </summary>
		private static SwitchPhaseInfo GetSwitchPhaseInfo(List<DeviceSwitch> deviceSwitches, int index,
			out DeviceSwitch deviceSwitch)
		{
			deviceSwitch = null;

			for (int i = 0; i < deviceSwitches.Count; i++)
			{
				int count = deviceSwitches[i].CZGSwitchPhases.Count;

				for (int j = 0; j < count; j++)
				{
					if (deviceSwitches[i].CZGSwitchPhases[j].SwitchPhase.Owner.IndexOf(deviceSwitches[i].CZGSwitchPhases[j].SwitchPhase) == index)
					{
						deviceSwitch = deviceSwitches[i];

						return deviceSwitches[i].CZGSwitchPhases[j];
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Decodes one record's value by version and hands the event to the switch it names; a
		/// short read at the end of the file drops the record.
		/// </summary>
		private void ReadEvent(BinaryReader binaryReader, int eventSize)
		{
			byte[] temp = binaryReader.ReadBytes(eventSize);
            if (temp.Length < eventSize) return;
			var e = ParseEvent(temp);

			if (RswVersion >= (CZGVersion)"1.3.0.6")
			{
				e.Value = BitConverter.ToDouble(temp, 14);
			}
			else if (RswVersion >= (CZGVersion)"1.3.0.2")
			{
				// Each component is an Int16 mantissa divided by KFIX and multiplied by 2 raised
				// to an Int16 exponent stored two bytes earlier. Mantissa 16384 with exponent 3
				// gives 16384/32768·8 = 4, and the value is the magnitude of the pair.
				var u = BitConverter.ToInt16(temp, 16) / KFIX * Math.Pow(2, BitConverter.ToInt16(temp, 14));
				var i = BitConverter.ToInt16(temp, 20) / KFIX * Math.Pow(2, BitConverter.ToInt16(temp, 18));

				e.Value = Math.Sqrt(u * u + i * i);
			}
			else if (RswVersion >= (CZGVersion)"1.3.0.1")
			{
				// Same decoding, with every field two bytes earlier.
				var u =  BitConverter.ToInt16(temp, 14) / KFIX * Math.Pow(2, BitConverter.ToInt16(temp, 12));
				var i =  BitConverter.ToInt16(temp, 18) / KFIX * Math.Pow(2, BitConverter.ToInt16(temp, 16));

				e.Value = Math.Sqrt(u * u + i * i);
			}
			else
			{
				// Older records hold a raw real and imaginary pair; if the config is not a
				// CZGConfig, the value stays at its default.
				var czgConfig = _config as CZGConfig;
				if (czgConfig != null)
				{
					double resReal = BitConverter.ToInt16(temp, 12);
					double resImag = BitConverter.ToInt16(temp, 14);
					// fsi starts as FREQ_MAIN times the vector's harmonic divided by its
					// decimation count. It is then replaced by a scale factor that contains
					// 1/sqrt(R²·(2π·C·fsi)²+1), taken from the LZG settings.
					var fsi = FREQ_MAIN * czgConfig.VectorList[e.VectorIndex].GetHarmonicNumber() / czgConfig.VectorList[e.VectorIndex].GetDecimationCount();
					var r1 = czgConfig.LZGConfig.R * czgConfig.LZGConfig.R;
					var c01 = 2.0 * Math.PI * czgConfig.LZGConfig.C * fsi;
					c01 *= c01;
					fsi = 1 / (1 / Math.Sqrt(r1 * c01 + 1) * 0.00625 * 12 * KFIX * Math.Sqrt(2));

					// The pair's magnitude is multiplied by the sensor input/output ratio, by that
					// scale and by 16; the ratio is 0 when the output value is 0.
					e.Value = Math.Sqrt(resReal * resReal + resImag * resImag) *
						(czgConfig.VectorList[e.VectorIndex].GetSensorOutputValue() == 0
						? 0
						: czgConfig.VectorList[e.VectorIndex].GetSensorInputValue() / czgConfig.VectorList[e.VectorIndex].GetSensorOutputValue()) *
						fsi * 16;
				}
			}

			if (RswVersion >= (CZGVersion)"1.3.0.2") e.DateQuality = BitConverter.ToUInt16(temp, 8);

			// SwitchNo is a byte, so only the upper bound needs a check; an out-of-range record is
			// dropped and reading goes on.
			if (e.SwitchNo < _deviceSwitches.Count) _deviceSwitches[e.SwitchNo].AddEvent(e);
			else ErrorMessage = Resources.DSSwIndexOutOfRange;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Counts and resources are added to in place, so a second call adds the start counts
		/// again.
		/// </summary>
		public void LoadReg(string rswFile)
		{
			var header = new SwitchHeaderInfo { NSwitch = _deviceSwitches.Count };

			using (var fileStream = new FileStream(rswFile, FileMode.Open, FileAccess.Read))
			using (var binaryReader = new BinaryReader(fileStream, Encoding.ASCII))
			{
				byte[] signatureData = new byte[0x17];
				fileStream.Read(signatureData, 0, 0x17);
				string signature = Encoding.UTF8.GetString(signatureData);

				// A file without the prefix throws VersionNotFoundException before any phase or
				// switch is changed.
				if (!signature.StartsWith(StartVersionSignature))
				{
					throw new VersionNotFoundException();
				}

				RswVersion = (CZGVersion)signature.Replace(StartVersionSignature, string.Empty);

				int headerSize = GetHeaderSize;
				int maxCountPoints = GetMaxCountPoints;
				int maxPhaseCount = GetMaxPhaseCount;
				int excludedTableOffset = GetExcludedTableOffset;
				int eventSize = GetEventSize;

				fileStream.Position = excludedTableOffset;

				int index = 0;
				int arraySize = 2 * 2 * maxPhaseCount * 2 * maxCountPoints;
				byte[] bytes = binaryReader.ReadBytes(arraySize);
				int arraySwitchOnOffIndex = maxCountPoints * 2;
				byte[] tempData = bytes.ToArray();

				for (int j = 0; j < maxPhaseCount; j++)
				{
					StartSwitchInfo startSwitchInfo = new StartSwitchInfo();

					int tempIndex = index;

					for (int k = 0; k < maxCountPoints; k++)
					{
						startSwitchInfo.SwitchOffs.Add(BitConverter.ToUInt16(tempData, tempIndex));
						startSwitchInfo.SwitchOns.Add(BitConverter.ToUInt16(tempData, tempIndex + arraySwitchOnOffIndex));

						tempIndex += 2;
					}

					index += maxCountPoints * 2 * 2;
					header.StartSwitchesInfo.Add(startSwitchInfo);
				}

				// Values in the second table are subtracted point by point from the first; ushort
				// arithmetic wraps modulo 65536 if the second value is larger.
				for (int j = 0; j < maxPhaseCount; j++)
				{
					var startSwitchInfo = header.StartSwitchesInfo[j];

					int tempIndex = index;

					for (int k = 0; k < maxCountPoints; k++)
					{
						startSwitchInfo.SwitchOffs[k] -= (ushort)BitConverter.ToUInt16(tempData, tempIndex);
						startSwitchInfo.SwitchOns[k] -= (ushort)BitConverter.ToUInt16(tempData, tempIndex + arraySwitchOnOffIndex);

						tempIndex += 2;
					}

					index += maxCountPoints * 2 * 2;
				}

				// A configured phase index with no matching phase object throws
				// ArgumentNullException; an index past the table's blocks keeps its existing
				// counts.
				for (int i = 0; i < _config.SwitchPhaseList.Count; i++)
				{
					SwitchPhaseInfo switchPhaseInfo = GetSwitchPhaseInfo(_deviceSwitches, i, out var deviceSwitch);

					if (switchPhaseInfo == null) throw new ArgumentNullException(nameof(switchPhaseInfo));

					if (header.StartSwitchesInfo.Count <= i)
					{
						continue;
					}

					// Only as many points as the phase has counters are used.
					for (int cLength = 0; cLength < switchPhaseInfo.SwitchOffCounts.Count; cLength++)
						switchPhaseInfo.SwitchOffCounts[cLength] +=
							header.StartSwitchesInfo[i].SwitchOffs[cLength];

					for (int cLength = 0; cLength < switchPhaseInfo.SwitchOnCounts.Count; cLength++)
						switchPhaseInfo.SwitchOnCounts[cLength] +=
							header.StartSwitchesInfo[i].SwitchOns[cLength];

					int currentValue = 0;

					for (int j = 0; j < switchPhaseInfo.SwitchOffCounts.Count; j++)
						currentValue += switchPhaseInfo.SwitchOffCounts[j];

					// The start total and the current total both get the summed count.
					switchPhaseInfo.StartSwitchOffCount = switchPhaseInfo.SwitchOffCount = currentValue;

					currentValue = 0;

					for (int j = 0; j < switchPhaseInfo.SwitchOnCounts.Count; j++)
						currentValue += switchPhaseInfo.SwitchOnCounts[j];

					switchPhaseInfo.StartSwitchOnCount = switchPhaseInfo.SwitchOnCount = currentValue;

					// Resource begins at 100 and, for each point, loses that point's count as a
					// percentage of its SwitchesCount in the switch's off or on table. 50
					// operations against 1000 remove 5, leaving 95.
					var resource = 100.0;

					for (int j = 0; j < switchPhaseInfo.SwitchOffCounts.Count; j++)
						resource -=
							100.0 * switchPhaseInfo.SwitchOffCounts[j] /
							deviceSwitch.CZGSwitch.SwitchTableOff[j].SwitchesCount;

					for (int j = 0; j < switchPhaseInfo.SwitchOnCounts.Count; j++)
						resource -=
							100.0 * switchPhaseInfo.SwitchOnCounts[j] /
							deviceSwitch.CZGSwitch.SwitchTableOn[j].SwitchesCount;

					switchPhaseInfo.StartResource = switchPhaseInfo.Resource = resource;
				}

				fileStream.Position = NextEventAddrOffset;

				var lastEventOffset = binaryReader.ReadInt32();
				// Records are read from the slot after the last written one to the end of the
				// file, then from the header end up to and including the last written one.
				fileStream.Position = lastEventOffset + eventSize;

				while (fileStream.Position < fileStream.Length)
				{
					ReadEvent(binaryReader, eventSize);
				}

				fileStream.Position = headerSize;

				while (fileStream.Position <= lastEventOffset)
				{
					ReadEvent(binaryReader, eventSize);
				}
			}
		}

		#endregion
	}
}
