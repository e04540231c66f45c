/*
 * Holds the byte codes used for transmitter tests, receiver tests and control buttons, plus lookup
 * tables that pair those codes with localized text from Resources or with remote-device codes.
 * Three dictionaries give one display name per enum value. Two lists supply combo-box options for
 * the AC work mode, grouped by RemoteDeviceCodes. A further dictionary,
 * ControlsCommandsButtonsAllows, lists which ControlCommands each remote-device code permits.
 * HFTCommandShaper casts the enum values straight to bytes when it builds work-mode and
 * remote-control packets, so these numbers are what goes on the wire.
 */
using System;
using System.Collections.Generic;
using HFTransceiverClasses.Properties;
using static HFTransceiverClasses.SettingsEnums;

namespace HFTransceiverClasses
{
	// Файл содержит в себе коды управления прибором с КДУ
	public static class ControlEnums
	{
		#region Словарь код передача + его имя
		/// <summary>
		/// Only the seven test values 0x01–0x07 have entries. Indexing with NoTransmission or Equal
		/// throws KeyNotFoundException, so check with TryGetValue or ContainsKey when either of
		/// those can occur.
		/// </summary>
		public static Dictionary<TransmitterTestTypes, string> TransmitterTestTypesNames { get; } = new Dictionary
			<TransmitterTestTypes, string>
			{
				{
					TransmitterTestTypes.TransmissionSignalHfRz1,
					Resources.ControlEnums_TransmitterTest_0x01
				},
				{
					TransmitterTestTypes.TransmissionSignalHfRz2,
					Resources.ControlEnums_TransmitterTest_0x02
				},
				{
					TransmitterTestTypes.TransmissionSignalHfRz3,
					Resources.ControlEnums_TransmitterTest_0x03
				},
				{
					// The resource suffix is the enum value: TransmissionSignalHfKch1 is 0x04 and
					// uses the 0x04 resource.
					TransmitterTestTypes.TransmissionSignalHfKch1,
					Resources.ControlEnums_TransmitterTest_0x04
				},
				{
					TransmitterTestTypes.TransmissionSignalHfKch2,
					Resources.ControlEnums_TransmitterTest_0x05
				},
				{
					TransmitterTestTypes.TransmissionSignalHfKch3,
					Resources.ControlEnums_TransmitterTest_0x06
				},
				{
					TransmitterTestTypes.TransmissionSignalHfKch4,
					Resources.ControlEnums_TransmitterTest_0x07
				}
			};

		/// <summary>
		/// The keys are the single flag bits, and each resource suffix equals the bit value: 0x01,
		/// 0x02, 0x04, 0x08, 0x10. A combined value such as ReceivingSignalHfRz |
		/// ReceivingSignalHfKch2 (0x05) is not a key, and neither is NoReceiving, so split a flag
		/// value into bits before looking up names.
		/// </summary>
		public static Dictionary<ReceiverTestTypes, string> ReceiverTestTypesNames { get; } = new Dictionary
			<ReceiverTestTypes, string>
			{
				{
					ReceiverTestTypes.ReceivingSignalHfRz,
					Resources.ControlEnums_ReceiverTest_0x01
				},
				{
					ReceiverTestTypes.ReceivingSignalHfKch1,
					Resources.ControlEnums_ReceiverTest_0x02
				},
				{
					ReceiverTestTypes.ReceivingSignalHfKch2,
					Resources.ControlEnums_ReceiverTest_0x04
				},
				{
					ReceiverTestTypes.ReceivingSignalHfKch3,
					Resources.ControlEnums_ReceiverTest_0x08
				},
				{
					ReceiverTestTypes.ReceivingSignalHfKch4,
					Resources.ControlEnums_ReceiverTest_0x10
				}
			};

		/// <summary>
		/// Covers all nine ControlCommands, and each resource suffix equals the command's byte
		/// value.
		/// </summary>
		public static Dictionary<ControlCommands, string> ControlButtonTypeNames { get; } = new Dictionary
			<ControlCommands, string>
			{
				{
					ControlCommands.Reset,
					Resources.ControlEnums_ControlButton_0x01
				},
				{
					ControlCommands.Start,
					Resources.ControlEnums_ControlButton_0x02
				},
				{
					ControlCommands.ManipStart,
					Resources.ControlEnums_ControlButton_0x03
				},
				{
					ControlCommands.Reset1,
					Resources.ControlEnums_ControlButton_0x04
				},
				{
					ControlCommands.Start1,
					Resources.ControlEnums_ControlButton_0x05
				},
				{
					ControlCommands.ManipStart1,
					Resources.ControlEnums_ControlButton_0x06
				},
				{
					ControlCommands.Reset2,
					Resources.ControlEnums_ControlButton_0x07
				},
				{
					ControlCommands.Start2,
					Resources.ControlEnums_ControlButton_0x08
				},
				{
					ControlCommands.ManipStart2,
					Resources.ControlEnums_ControlButton_0x09
				}
			};
		#endregion
		#region Источники данных для комбобоксов
		/// <summary>
		/// Each pair maps a group of remote-device codes to the options offered for them, as a byte
		/// value plus its text. Codes 0x00, 0x01, 0x02, 0x04 and 0x05 share one list. Code 0x03
		/// gets a list that differs only at value 2, which reads OneSided instead of Accelerated.
		/// Each of the six codes appears in exactly one pair, so a search for the pair whose key
		/// list contains a code finds at most one match. Value 1 is not offered here.
		/// </summary>
		public static readonly List<KeyValuePair<List<RemoteDeviceCodes>, List<KeyValuePair<byte, string>>>>
			ACWorkModeDatasources =
				new List<KeyValuePair<List<RemoteDeviceCodes>, List<KeyValuePair<byte, string>>>>
				{
					new KeyValuePair<List<RemoteDeviceCodes>, List<KeyValuePair<byte, string>>>
							(new List<RemoteDeviceCodes>
								{
									RemoteDeviceCodes.Code_0x00, RemoteDeviceCodes.Code_0x01,
									RemoteDeviceCodes.Code_0x02, RemoteDeviceCodes.Code_0x04,
									RemoteDeviceCodes.Code_0x05
								},
							new List<KeyValuePair<byte, string>>
								{
									new KeyValuePair<byte, string>(0, Resources.RemDevCode_Auto),
									new KeyValuePair<byte, string>(2,
									                               Resources.RemDevCode_Accelerated),
									new KeyValuePair<byte, string>(3, Resources.RemDevCode_Off)
								}),
					new KeyValuePair<List<RemoteDeviceCodes>, List<KeyValuePair<byte, string>>>
							(new List<RemoteDeviceCodes> {RemoteDeviceCodes.Code_0x03},
							new List<KeyValuePair<byte, string>>
								{
									new KeyValuePair<byte, string>(0, Resources.RemDevCode_Auto),
									new KeyValuePair<byte, string>
										(2, Resources.RemDevCode_OneSided),
									new KeyValuePair<byte, string>(3, Resources.RemDevCode_Off)
								})
				};

		/// <summary>
		/// These are the options for showing the current state, with the same grouping as
		/// ACWorkModeDatasources. They add value 1 (AutoNormal) and use AutoAccelerated for value
		/// 0, so every value 0–3 has a name for both groups.
		/// </summary>
		public static readonly List<KeyValuePair<List<RemoteDeviceCodes>, List<KeyValuePair<byte, string>>>>
			ACWorkModeStateDatasources =
				new List<KeyValuePair<List<RemoteDeviceCodes>, List<KeyValuePair<byte, string>>>>
				{
					new KeyValuePair<List<RemoteDeviceCodes>, List<KeyValuePair<byte, string>>>
							(new List<RemoteDeviceCodes>
								{
									RemoteDeviceCodes.Code_0x00, RemoteDeviceCodes.Code_0x01,
									RemoteDeviceCodes.Code_0x02, RemoteDeviceCodes.Code_0x04,
									RemoteDeviceCodes.Code_0x05
								},
							new List<KeyValuePair<byte, string>>
								{
									new KeyValuePair<byte, string>
										(0, Resources.RemDevCode_AutoAccelerated),
									new KeyValuePair<byte, string>
										(1, Resources.RemDevCode_AutoNormal),
									new KeyValuePair<byte, string>(2,
									                               Resources.RemDevCode_Accelerated),
									new KeyValuePair<byte, string>(3, Resources.RemDevCode_Off)
								}),
					new KeyValuePair<List<RemoteDeviceCodes>, List<KeyValuePair<byte, string>>>
							(new List<RemoteDeviceCodes> {RemoteDeviceCodes.Code_0x03},
							new List<KeyValuePair<byte, string>>
								{
									new KeyValuePair<byte, string>
										(0, Resources.RemDevCode_AutoAccelerated),
									new KeyValuePair<byte, string>
										(1, Resources.RemDevCode_AutoNormal),
									new KeyValuePair<byte, string>
										(2, Resources.RemDevCode_OneSided),
									new KeyValuePair<byte, string>(3, Resources.RemDevCode_Off)
								})
				};
		#endregion
		#region Список доступных кнопок управления по типам ПДУ
		/// <summary>
		/// Список доступных режимов управления по типам ПДУ (код ПДУ + список кодов КДУ)
		/// </summary>
		public static readonly Dictionary<RemoteDeviceCodes, List<ControlCommands>>
			ControlsCommandsButtonsAllows =
				new Dictionary<RemoteDeviceCodes, List<ControlCommands>>
				{
					{
						RemoteDeviceCodes.Code_0x00,
						new List<ControlCommands>
							{
								ControlCommands.Reset1, ControlCommands.Start1,
								ControlCommands.ManipStart1, ControlCommands.Reset2,
								ControlCommands.Start2, ControlCommands.ManipStart2
							}
					},
					{RemoteDeviceCodes.Code_0x01, new List<ControlCommands>()},
					{
						RemoteDeviceCodes.Code_0x02, new List<ControlCommands>
							{
								ControlCommands.Reset1
							}
					},
					{
						RemoteDeviceCodes.Code_0x03, new List<ControlCommands>
							{
								ControlCommands.Reset1, ControlCommands.Start1,
								ControlCommands.ManipStart1
							}
					},
					{RemoteDeviceCodes.Code_0x04, new List<ControlCommands>()},
					{RemoteDeviceCodes.Code_0x05, new List<ControlCommands>()}
				};
		#endregion
		#region Enums
		/// <summary>
		/// The codes form three triples of Reset, Start and ManipStart: 0x01–0x03, 0x04–0x06 and
		/// 0x07–0x09. ControlsCommandsButtonsAllows uses only the second and third triples. Code
		/// 0x00 allows all six of them, 0x02 allows only Reset1, 0x03 allows the 0x04–0x06 triple,
		/// and 0x01, 0x04 and 0x05 allow none.
		/// </summary>
		public enum ControlCommands : byte
		{
			Reset = 0x01,
			Start = 0x02,
			ManipStart = 0x03,
			Reset1 = 0x04,
			Start1 = 0x05,
			ManipStart1 = 0x06,
			Reset2 = 0x07,
			Start2 = 0x08,
			ManipStart2 = 0x09
		}

		/// <summary>
		/// Each receiving channel is its own bit, so several channels can be selected at once.
		/// GetWorkModePacket sends the whole combined value as one byte; for example, Rz together
		/// with Kch3 is 0x09.
		/// </summary>
		[Flags]
		public enum ReceiverTestTypes : byte
		{
			NoReceiving = 0x00,
			ReceivingSignalHfRz = 0x01,
			ReceivingSignalHfKch1 = 0x02,
			ReceivingSignalHfKch2 = 0x04,
			ReceivingSignalHfKch3 = 0x08,
			ReceivingSignalHfKch4 = 0x10
		}

		/// <summary>
		/// Unlike ReceiverTestTypes, these values are sequential and not flags, so only one
		/// transmitter test can be selected at a time.
		/// </summary>
		public enum TransmitterTestTypes : byte
		{
			NoTransmission = 0x00,
			TransmissionSignalHfRz1 = 0x01,
			TransmissionSignalHfRz2 = 0x02,
			TransmissionSignalHfRz3 = 0x03,
			TransmissionSignalHfKch1 = 0x04,
			TransmissionSignalHfKch2 = 0x05,
			TransmissionSignalHfKch3 = 0x06,
			TransmissionSignalHfKch4 = 0x07,
			// Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
			Equal = 8
		}
		#endregion
	}
}
