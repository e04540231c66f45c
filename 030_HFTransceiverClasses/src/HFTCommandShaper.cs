/*
 * Builds the payload bytes for an HFTModbusCommand from a terminal's state. CreateCommand picks a
 * payload builder by the command's major code. Read commands carry an empty payload, and write
 * commands take their values from the terminal's DataModel, LocalDataModel, States or Control.
 * Group 2, group 3 and info payloads begin with a 16-bit mask made by comparing TermDataModel with
 * LocalDataModel field by field, one bit per field that differs. Multi-byte numbers go through
 * BitConverter and so follow the platform byte order, which is little-endian on x86 and x64.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using HFTProtocols.Classes;
using static HFTProtocols.Dictionaries;
using static HFTProtocols.Enums;

namespace HFTransceiverClasses
{
	public static class HFTCommandShaper
	{
		#region Create command
		/// <summary>
		/// The switch uses cmd.MajorCommand(), but the full cmd is what is stored in the result. A
		/// major code that is not listed leaves packet null. Most builders return null when
		/// terminal is null, whereas GetDateTimePacket and GetInfoChangedFlags dereference it
		/// directly.
		/// </summary>
		public static HFTModbusCommand CreateCommand
			(HFTModbusCommands cmd, HFTTerminal terminal, IHFTConnection connection = null)
		{
			byte[] packet = null;

			switch (cmd.MajorCommand())
			{
				case HFTModbusCommands.READ_CURRENT_STATE:
				case HFTModbusCommands.READ_PASSWORDS:
				case HFTModbusCommands.READ_WARNING_EVENTS:
				case HFTModbusCommands.READ_OPERATIONAL_EVENTS:
				case HFTModbusCommands.READ_INFO:
				case HFTModbusCommands.READ_GROUP2_PARAMS:
				case HFTModbusCommands.READ_GROUP3_PARAMS:
				case HFTModbusCommands.READ_TECHNOLOGICAL_EVENTS:
				case HFTModbusCommands.READ_AC_EVENTS:
				case HFTModbusCommands.READ_OSCILL_PARAMS:
				case HFTModbusCommands.READ_OSCILL:
					// Read requests carry no data bytes; the payload is an empty array, which is
					// different from null.
					packet = new byte[]
					{
					};
					break;
				case HFTModbusCommands.WRITE_WORK_MODE:
					packet = HFTCommandShaper.GetWorkModePacket(terminal);
					break;
				case HFTModbusCommands.WRITE_GROUP2_PARAMS:
					packet = HFTCommandShaper.GetGroup2Packet(terminal);
					break;
				case HFTModbusCommands.WRITE_GROUP3_PARAMS:
					packet = HFTCommandShaper.GetGroup3Packet(terminal);
					break;
				case HFTModbusCommands.SET_DATE_TIME:
					packet = HFTCommandShaper.GetDateTimePacket(terminal);
					break;
				case HFTModbusCommands.WRITE_PASSWORDS:
					packet = HFTCommandShaper.GetPasswordPacket(terminal);
					break;
				case HFTModbusCommands.REMOTE_CONTROL:
					packet = HFTCommandShaper.GetRemoteControlPacket(terminal);
					break;
				case HFTModbusCommands.WRITE_INFO:
					packet = HFTCommandShaper.GetInfoPacket(terminal);
					break;
			}

			return new HFTModbusCommand(cmd, packet, connection);
		}
		#endregion
		#region Частные методы

		/// <summary>
		/// The year goes out as an offset from 2000 in one byte, so year 2000+n is sent as n. Years
		/// below 2000 or from 2256 on wrap when cast to byte.
		/// </summary>
		private static byte[] GetDateTimePacket(HFTTerminal terminal)
		{
			DateTime dt = terminal.States.DateTimeToSet;
			return new byte[]
			{
				(byte) (dt.Year - 2000),
				(byte) dt.Month,
				(byte) dt.Day,
				(byte) dt.Hour,
				(byte) dt.Minute,
				(byte) dt.Second
			};
		}

		/// <summary>
		/// The layout is 2 mask bytes, ObjectName padded to 30, LineName padded to 30,
		/// FactoryNumber padded to 6, the 7-character manufacture month, the 10-character work
		/// date, SwVersion padded to 5, then two 10-character dates. That totals 110 bytes when
		/// each character encodes to one byte.
		/// </summary>
		private static byte[] GetInfoPacket(HFTTerminal terminal)
		{
			if (terminal == null)
				return null;

			List<byte> packet = new List<byte>();

			HFTInfoSettings info = terminal.DataModel.Settings.HftInfo;
			packet.AddRange(GetInfoChangedFlags(terminal));
			byte[] stringBytes = System.Text.Encoding.Default.GetBytes(info.ObjectName);
			packet.AddRange(stringBytes);
			// The padding length is 30 minus the encoded length. A string that encodes to more
			// than 30 bytes makes the length negative, and array creation then throws
			// OverflowException. The same holds for the 6- and 5-byte fields below.
			packet.AddRange(new byte[30 - stringBytes.Length]);
			stringBytes = System.Text.Encoding.Default.GetBytes(info.LineName);
			packet.AddRange(stringBytes);
			packet.AddRange(new byte[30 - stringBytes.Length]);
			stringBytes = System.Text.Encoding.Default.GetBytes(info.FactoryNumber);
			packet.AddRange(stringBytes);
			packet.AddRange(new byte[6 - stringBytes.Length]);
			// The date fields are not padded. Their width comes only from the custom format, where
			// "." is a literal character, so "MM.yyyy" always yields 7 characters and "dd.MM.yyyy"
			// yields 10.
			stringBytes = System.Text.Encoding.Default.GetBytes(info.ManufactureDate.ToString("MM.yyyy"));
			packet.AddRange(stringBytes);
			stringBytes = System.Text.Encoding.Default.GetBytes(info.WorkDate.ToString("dd.MM.yyyy"));
			packet.AddRange(stringBytes);
			stringBytes = System.Text.Encoding.Default.GetBytes(info.SwVersion);
			packet.AddRange(stringBytes);
			packet.AddRange(new byte[5 - stringBytes.Length]);
			stringBytes = System.Text.Encoding.Default.GetBytes(info.LastUpdateDate.ToString("dd.MM.yyyy"));
			packet.AddRange(stringBytes);
			stringBytes = System.Text.Encoding.Default.GetBytes(info.LastChangeParamDate.ToString("dd.MM.yyyy"));
			packet.AddRange(stringBytes);

			return packet.ToArray();
		}

		/// <summary>
		/// The payload is two bytes: the work mode, then the selected test.
		/// </summary>
		private static byte[] GetWorkModePacket(HFTTerminal terminal)
		{
			if (terminal == null)
				return null;

			List<byte> packet = new List<byte>();
			byte testStateVal = 0x00;
			// The second byte stays 0x00 unless the mode is a test mode. For example,
			// TestTransmitter with TransmissionSignalHfKch2 gives 0x05, and TestReceiver with Rz
			// and Kch1 gives 0x03.
			switch (terminal.Control.WorkMode)
			{
				case StateEnums.WorkModeTypes.TestTransmitter:
					testStateVal = (byte) terminal.Control.TransmitterTest;
					break;
				case StateEnums.WorkModeTypes.TestReceiver:
					testStateVal = (byte) terminal.Control.ReceiverTestState;
					break;
			}

			packet.Add((byte) terminal.Control.WorkMode);
			packet.Add(testStateVal);

			return packet.ToArray();
		}

		/// <summary>
		/// The field values come from LocalDataModel, and their order matches bits 0–11 of the
		/// change mask built by GetGroupParamBits.
		/// </summary>
		private static byte[] GetGroup2Packet(HFTTerminal terminal)
		{
			if (terminal == null)
				return null;

			List<byte> packet = new List<byte>();
			BitArray flags = new BitArray(12);
			HFTParamtersSettings settings = terminal.LocalDataModel.Settings.HftParameters;
			GetGroupParamBits(terminal, flags, GroupType.Second);
			ushort bits = GetUShortFromBitArray(flags);

			// The mask comes first as 2 bytes, then CenteralFrequency as wide as its type, then
			// the eleven one-byte fields.
			packet.AddRange(BitConverter.GetBytes(bits));
			packet.AddRange(BitConverter.GetBytes(settings.CenteralFrequency));
			packet.AddRange(new byte[]
			{
				(byte) settings.LineType,
				settings.DeviceNumber,
				(byte) (settings.ClockHFSynchronization ? 0x01 : 0x00),
				(byte) settings.ProtectionType,
				(byte) settings.RemoteDevice,
				settings.ImpulseOverlap,
				settings.LineDelay,
				settings.ManipulationType,
				settings.ParameterAC1,
				settings.ParameterAC2,
				settings.ParameterAC3
			});

			return packet.ToArray();
		}

		/// <summary>
		/// Each info field that differs between the terminal's copy and the local copy sets one
		/// bit. For example, if only LineName and SwVersion differ, flags is 2|32 = 34, which is
		/// sent as bytes 0x22 0x00.
		/// </summary>
		private static byte[] GetInfoChangedFlags(HFTTerminal terminal)
		{
			ushort flags = 0;
			HFTInfoSettings remote = terminal.TermDataModel.Settings.HftInfo;
			HFTInfoSettings local = terminal.LocalDataModel.Settings.HftInfo;
			flags |= (ushort) (remote.ObjectName != local.ObjectName ? 1 : 0);
			flags |= (ushort) (remote.LineName != local.LineName ? 2 : 0);
			flags |= (ushort) (remote.FactoryNumber != local.FactoryNumber ? 4 : 0);
			// Dates are compared by their default ToString text, which omits milliseconds, so
			// differences below one second do not set a bit.
			flags |= (ushort) (remote.ManufactureDate.ToString() != local.ManufactureDate.ToString() ? 8 : 0);
			flags |= (ushort) (remote.WorkDate.ToString() != local.WorkDate.ToString() ? 16 : 0);
			flags |= (ushort) (remote.SwVersion != local.SwVersion ? 32 : 0);
			flags |= (ushort) (remote.LastUpdateDate.ToString() != local.LastUpdateDate.ToString() ? 64 : 0);
			flags |= (ushort) (remote.LastChangeParamDate.ToString() != local.LastChangeParamDate.ToString() ? 128 : 0);

			return BitConverter.GetBytes(flags);
		}

		/// <summary>
		/// Returns false, leaving the array untouched, when it is shorter than the group needs. For
		/// any group other than Second or Third, length is 0 and no bit is written, yet the method
		/// returns true.
		/// </summary>
		private static bool GetGroupParamBits(HFTTerminal terminal, BitArray bitArray, GroupType group)
		{
			int length = 0;
			if (group == GroupType.Second)
				length = 12;
			else if (group == GroupType.Third)
				length = 11;
			HFTParamtersSettings remote = terminal.TermDataModel.Settings.HftParameters;
			HFTParamtersSettings local = terminal.LocalDataModel.Settings.HftParameters;

			if (bitArray.Length < length)
				return false;

			switch (group)
			{
				case GroupType.Second:
					bitArray[0] = remote.CenteralFrequency != local.CenteralFrequency;
					bitArray[1] = remote.LineType != local.LineType;
					bitArray[2] = remote.DeviceNumber != local.DeviceNumber;
					bitArray[3] = remote.ClockHFSynchronization != local.ClockHFSynchronization;
					bitArray[4] = remote.ProtectionType != local.ProtectionType;
					bitArray[5] = remote.RemoteDevice != local.RemoteDevice;
					bitArray[6] = remote.ImpulseOverlap != local.ImpulseOverlap;
					bitArray[7] = remote.LineDelay != local.LineDelay;
					bitArray[8] = remote.ManipulationType != local.ManipulationType;
					bitArray[9] = remote.ParameterAC1 != local.ParameterAC1;
					bitArray[10] = remote.ParameterAC2 != local.ParameterAC2;
					bitArray[11] = remote.ParameterAC3 != local.ParameterAC3;
					break;
				case GroupType.Third:
					bitArray[0] = remote.ACWarningLevel != local.ACWarningLevel;
					bitArray[1] = remote.ProtectionSignalsWarning != local.ProtectionSignalsWarning;
					bitArray[2] = remote.AllowedTimeWithoutManipulation != local.AllowedTimeWithoutManipulation;
					bitArray[3] = remote.CoarseStepSensivity != local.CoarseStepSensivity;
					bitArray[4] = remote.SmoothStepSensivity != local.SmoothStepSensivity;
					bitArray[5] = remote.AdjustOutputVoltage != local.AdjustOutputVoltage;
					bitArray[6] = remote.CorrectOutputVoltage != local.CorrectOutputVoltage;
					bitArray[7] = remote.CorrectOutputCurrent != local.CorrectOutputCurrent;
					// Bit 8 is always cleared; it lines up with the fixed 0x00 byte that
					// GetGroup3Packet writes in the same position.
					bitArray[8] = false;
					bitArray[9] = remote.RecordTime != local.RecordTime;
					bitArray[10] = remote.PreRecordTime != local.PreRecordTime;
					bitArray[11] = remote.ACWorkMode != local.ACWorkMode;
					break;
			}

			return true;
		}

		/// <summary>
		/// Unlike group 2, the mask compares TermDataModel with LocalDataModel, but the values sent
		/// come from DataModel.
		/// </summary>
		private static byte[] GetGroup3Packet(HFTTerminal terminal)
		{
			if (terminal == null)
				return null;

			List<byte> packet = new List<byte>();
			BitArray flags = new BitArray(12);
			GetGroupParamBits(terminal, flags, GroupType.Third);
			ushort bits = GetUShortFromBitArray(flags);
			packet.AddRange(BitConverter.GetBytes(bits));
			HFTParamtersSettings settings = terminal.DataModel.Settings.HftParameters;
			packet.AddRange(new byte[]
			{
				settings.ACWarningLevel,
				(byte) (settings.ProtectionSignalsWarning ? 0x01 : 0x00),
				settings.AllowedTimeWithoutManipulation,
				settings.CoarseStepSensivity,
				settings.SmoothStepSensivity,
				(byte) settings.AdjustOutputVoltage
			});
			packet.AddRange(BitConverter.GetBytes(settings.CorrectOutputVoltage));
			packet.AddRange(BitConverter.GetBytes(settings.CorrectOutputCurrent));
			// RecordTime and PreRecordTime are sent divided by 10, so 250 becomes 25. The fixed
			// 0x00 byte fills the slot that matches mask bit 8.
			packet.AddRange(new byte[]
			{
				0x00,
				(byte) (settings.RecordTime/10),
				(byte) (settings.PreRecordTime/10),
				terminal.DataModel.Settings.HftParameters.ACWorkMode
			});

			return packet.ToArray();
		}

		/// <summary>
		/// The three passwords are sent back to back, each as wide as its field's type, in the
		/// order admin, service, user.
		/// </summary>
		private static byte[] GetPasswordPacket(HFTTerminal terminal)
		{
			if (terminal == null)
				return null;

			HFTParamtersSettings settings = terminal.DataModel.Settings.HftParameters;
			List<byte> packet = new List<byte>();
			packet.AddRange(BitConverter.GetBytes(settings.AdminPassword));
			packet.AddRange(BitConverter.GetBytes(settings.ServicePassword));
			packet.AddRange(BitConverter.GetBytes(settings.UserPassword));

			return packet.ToArray();
		}

		/// <summary>
		/// The payload is the single command byte, for example 0x05 for Start1.
		/// </summary>
		private static byte[] GetRemoteControlPacket(HFTTerminal terminal)
		{
			return terminal == null ? null : new[] {(byte) terminal.Control.Control};
		}

		/// <summary>
		/// Bit i of the array becomes 1 &lt;&lt; i, so bits 0 and 5 give 0x0021 = 33. An empty
		/// array gives 0, and more than 16 bits throws.
		/// </summary>
		private static ushort GetUShortFromBitArray(BitArray bitArray)
		{
			if (bitArray.Length > 16)
				throw new ArgumentException("Argument length shall be at most 16 bits.");

			ushort val = 0;
			for (int i = 0; i < bitArray.Count; i++)
				if (bitArray[i])
					val |= (ushort) (1 << i);

			return val;
		}

		#endregion
	}
}
