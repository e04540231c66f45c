/*
 * Models the configuration's program protocol list and its entries. The list reports a fixed
 * component name and owns a counter types list created with the same owner. Each protocol decides
 * its kind by comparing its Name ordinally against known spellings, with several spellings
 * accepted for one kind. It keeps additional parameters and interface numbers in private lists
 * exposed as read-only views. It also holds counters, control model sections and a display name
 * stored as a language string parameter.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melrevio.CZGLib.LZG;

#endregion

namespace Melrevio.CZGLib.LZG2
{
	[Serializable]
	public class LzgProgramProtocolsList : LzgElementListComponent2<LzgProgramProtocol>
	{
		private const string _ComponentName = "ProgramProtokol";
		public override string ComponentName
		{
			get { return _ComponentName; }
		}

		public LzgProgramProtocolCounterTypesList CounterTypes { get; set; }

		public LzgProgramProtocolsList(LzgConfig2 owner)
			: base(owner)
		{
			// The counter types list is created with the list and shares its owner.
			CounterTypes = new LzgProgramProtocolCounterTypesList(owner);
		}
	}

	[Serializable]
	public class LzgProgramProtocol : LzgElement<LzgProgramProtocolsList>
	{
		private readonly List<LzgProgramProtocolAdditionalParameter> _additionalParameters;
		/// <summary>
		/// The read-only view wraps the private list, so items added through AddAdditionalParameter
		/// appear in it. Callers cannot add items through the view itself.
		/// </summary>
		public ReadOnlyCollection<LzgProgramProtocolAdditionalParameter> AdditionalParameters;
		private readonly List<int> _interfaces;
		public ReadOnlyCollection<int> Interfaces;

		/// <summary>
		/// Returns the same text as ProtocolNames.SPAbus, available outside this class.
		/// </summary>
		public static string StringSPAbus { get { return "SPA-bus"; } }

		/// <summary>
		/// Spellings grouped by protocol. The Is properties below accept any spelling in their
		/// group.
		/// </summary>
		private static class ProtocolNames
		{
			public const string Iec61850 = "61850";
			public const string Iec61850_ = "IEC 61850";
			public const string Iec61850_8_1 = "IEC 61850-8-1";
			public const string Iec61850_MMS = "IEC 61850-MMS Client";

			public const string Protocol_61850_SV_IN = "61850_SV_IN";
			public const string Protocol_61850_SV_IN_ = "61850_SV";

			public const string Iec103 = "60870-5-103";
			public const string Iec103_ = "IEC 60870-5-103";
			public const string Iec103Primary = "IEC 60870-5-103 Primary";
			public const string Iec103Master = "IEC103Master";
			public const string Iec103Master_ = "IEC 60870-5-103 Master";
			public const string Iec103Secondary = "IEC 60870-5-103 Secondary";

			public const string Iec104 = "60870-5-104";
			public const string Iec104Client = "60870-5-104 Client";
			public const string Iec104_ = "IEC 60870-5-104";
			public const string Iec104Client_ = "IEC 60870-5-104 Client";
			public const string Iec104Server = "IEC 60870-5-104 Server";

			public const string ModBusTCP = "ModbusTCP";
			public const string ModBusTCP_ = "Modbus TCP";
			public const string ModBusTCPServer = "Modbus TCP Server";
			public const string ModBusTCPClient = "ModbusTCP c-t";
			public const string ModBusTCPClient_ = "Modbus TCP Client";
			public const string ModBusTCPClient__ = "ModbusTCP Client";

			public const string ModBusRTU = "ModbusRTU";
			public const string ModBusRTU_ = "Modbus RTU";
			public const string ModBusRTUSecondary = "Modbus RTU Secondary";
			public const string ModBusRTUClient = "ModbusRTU c-t";
			public const string ModBusRTUClient_ = "Modbus RTU Master";
			public const string ModBusRTUClient__ = "ModbusRTU Client";
			public const string ModBusRTUPrimary = "Modbus RTU Primary";

			public const string Syslog = "SYSLOG";
			public const string Sntp = "SNTP";
			public const string PTP = "PTP";
			public const string DDTSensor = "DDT sensor";
			public const string SPAbus = "SPA-bus";

			public const string SYBENOR = "SYBENOR";
			public const string NMEA = "NMEA";
		}
		
		public int InterfaceCount { get; set; }
		public int TypeBlock;

		/// <summary>
		/// A name can make more than one property true. For example, "60870-5-103" sets both
		/// IsIec103Secondary and IsIec103, and "IEC 60870-5-103 Primary" sets both IsIec103Master
		/// and IsIec103.
		/// </summary>
		public bool IsSntp { get { return HasName(ProtocolNames.Sntp); } }
		public bool IsIec103Master { get { return HasName(ProtocolNames.Iec103Master) || HasName(ProtocolNames.Iec103Master_) || HasName(ProtocolNames.Iec103Primary); } }
		public bool IsIec103Secondary { get { return HasName(ProtocolNames.Iec103Secondary) || HasName(ProtocolNames.Iec103); } }
		/// <summary>
		/// The matches are exact, so "IEC 61850-MMS Client" sets only IsIec61850MMS and not
		/// IsIec61850.
		/// </summary>
		public bool IsIec61850 { get { return HasName(ProtocolNames.Iec61850) || HasName(ProtocolNames.Iec61850_) || HasName(ProtocolNames.Iec61850_8_1); } }
		public bool IsIec61850MMS { get { return HasName(ProtocolNames.Iec61850_MMS); } }

		/// <summary>
		/// "60870-5-104 Client" does not match any spelling here, so it sets only IsIec104Client.
		/// </summary>
		public bool IsIec104 { get { return HasName(ProtocolNames.Iec104) || HasName(ProtocolNames.Iec104_) || HasName(ProtocolNames.Iec104Server); } }
		public bool IsIec104Client { get { return HasName(ProtocolNames.Iec104Client) || HasName(ProtocolNames.Iec104Client_); } }
		public bool IsIec103 { get { return HasName(ProtocolNames.Iec103) || HasName(ProtocolNames.Iec103_)|| HasName(ProtocolNames.Iec103Primary); } }

		public bool IsModbusTcpClient { get { return HasName(ProtocolNames.ModBusTCPClient) || HasName(ProtocolNames.ModBusTCPClient_) || HasName(ProtocolNames.ModBusTCPClient__); } }
		public bool IsModbusRTUClient { get { return HasName(ProtocolNames.ModBusRTUClient) || HasName(ProtocolNames.ModBusRTUClient_) || HasName(ProtocolNames.ModBusRTUClient__) || HasName(ProtocolNames.ModBusRTUPrimary); } }

		public bool IsModbusTcp { get { return HasName(ProtocolNames.ModBusTCP) || HasName(ProtocolNames.ModBusTCP_) || HasName(ProtocolNames.ModBusTCPServer); } }
		public bool IsModbusRTU { get { return HasName(ProtocolNames.ModBusRTU) || HasName(ProtocolNames.ModBusRTU_) || HasName(ProtocolNames.ModBusRTUSecondary); } }

		public bool IsPTP { get { return HasName(ProtocolNames.PTP); } }
		public bool IsSyslog { get { return HasName(ProtocolNames.Syslog); } }
		public bool Is61850_SV_IN { get { return HasName(ProtocolNames.Protocol_61850_SV_IN) || HasName(ProtocolNames.Protocol_61850_SV_IN_); } }
		public bool IsDDTSensor { get { return HasName(ProtocolNames.DDTSensor); } }
		public bool IsSPAbus { get { return HasName(ProtocolNames.SPAbus); } }
		public bool IsWaveFaultProtocol { get { return HasName(ProtocolNames.SYBENOR) || HasName(ProtocolNames.NMEA); } } //NMEA=RMC+ECG

		/// <summary>
		/// CountersList starts empty, and Counters1 and Counters2 stay null until assigned.
		/// </summary>
		public List<LzgProgramProtocolCounters> CountersList = new List<LzgProgramProtocolCounters>();
		public LzgProgramProtocolCounters Counters1;
		public LzgProgramProtocolCounters Counters2;
		public bool CanControlSwitch;
		public LzgCtlModelList ControlModelSection;
		public LzgCtlModelMbList ControlModelMbSection;
		/// <summary>
		/// The Mb section takes priority, and the other section is the fallback for an index beyond
		/// it. With 2 Mb entries and 5 plain entries, index 1 returns Mb[1], index 3 returns the
		/// plain section's [3], and index 5 returns null.
		/// </summary>
		public LzgCtlModelBase GetControlModelSection(int index)
		{
			if (ControlModelMbSection != null && index < ControlModelMbSection.Count)
				return ControlModelMbSection[index];
			else if (ControlModelSection != null && index < ControlModelSection.Count)
				return ControlModelSection[index];
			else
				return null;
		}


		public bool IsAutomaticAdditions;		// преобразование PsAuto
		public bool ProtocolStatusEnabledDisabled;		// статус Enabled/Disabled (EN/DIS)


		/// <summary>
		/// Starts with three empty strings. Name_Display reads and writes this value through the
		/// LzgObject helpers.
		/// </summary>
		public LZGLangStringParameter Name_Display_Param = new LZGLangStringParameter("", "", "");

		/// <summary>
		/// Each view is created once here over its backing list, so the view and the list stay
		/// linked for the object's lifetime.
		/// </summary>
		public LzgProgramProtocol()
		{
			this._additionalParameters = new List<LzgProgramProtocolAdditionalParameter>();
			this.AdditionalParameters = _additionalParameters.AsReadOnly();
			this._interfaces = new List<int>();
			this.Interfaces = _interfaces.AsReadOnly();
		}

		/// <summary>
		/// Internal, so only code in this assembly can add parameters.
		/// </summary>
		internal void AddAdditionalParameter(LzgProgramProtocolAdditionalParameter parameter)
		{
			this._additionalParameters.Add(parameter);
		}

		/// <summary>
		/// Interface numbers are appended in call order, and duplicates are kept.
		/// </summary>
		internal void AddInterface(int interf)
		{
			this._interfaces.Add(interf);
		}

		/// <summary>
		/// Only the argument is trimmed, and the comparison is ordinal. Case differences or
		/// surrounding spaces in Name cause a miss, so "sntp" or "SNTP " does not satisfy IsSntp.
		/// </summary>
		private bool HasName(string name)
		{
			return String.CompareOrdinal(Name, name.Trim()) == 0;
		}

		public string Name_Display
		{
			get { return LzgObject.GetLzgLangStringParameterValue(Name_Display_Param); }
			set { LzgObject.SetLzgLangStringParameterValue(Name_Display_Param, value); }
		}
	}
}
