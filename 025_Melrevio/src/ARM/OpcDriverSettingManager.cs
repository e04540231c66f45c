/*
 * Keeps the configuration's program-lining logic elements in a list and serves byte-encoded OPC
 * requests that read or set one of them by position. Assigning a terminal rebuilds the list from
 * its configuration. ChangeSetting and UpdateSetting both take the setting group from byte 0 and a
 * two-byte index from bytes 1 and 2, handle only the ProgramLinings group and log each access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Logic;
using Properties = Melrevio.ARMLib.Properties;

namespace Melrevio.ARM
{
	/// <summary>
	/// OPC Driver Setting manager
	/// </summary>
	public class OpcDriverSettingManager
	{
		public OpcDriverSettingManager(Terminal terminal)
		{
			Terminal = terminal;
		}

		private Terminal m_Terminal;

		private Terminal Terminal
		{
			get => m_Terminal;
			set
			{
				// Reassigning the same terminal keeps the list as it is, and assigning null also
				// leaves the old list in place.
				if (ReferenceEquals(m_Terminal,value))
					return;
				m_Terminal = value;
				if (m_Terminal != null)
				{
					InitializeSettings(m_Terminal.Config);
				}
			}
		}

		/// <summary>
		/// Program linings
		/// </summary>
		private readonly List<CzgLogicElement2> m_ProgramLinings = new List<CzgLogicElement2>();

		private void InitializeSettings(CzgConfigBase config)
		{
			// Configurations of any other type leave the list untouched rather than cleared.
			if (!(config is CzgConfig2 config2))
				return;
			m_ProgramLinings.Clear();
			// Order follows the configuration's logic elements, so an OPC index is a position
			// among program linings only, not among all elements.
			m_ProgramLinings.AddRange(config2.LogicElements.ToArray().
				Where(logEl => logEl is ProgramLining));
		}
		

		/// <summary>
		/// change setting value
		/// </summary>
		public void ChangeSetting(byte[] data)
		{
			if (data == null || data.Length == 0)
				throw new ArgumentNullException("[OpcDriverSettingManager.ChangeSetting]: Data array is empty!");
			var settingGroup = (OpcSettingGroups) data[0];
			if (settingGroup != OpcSettingGroups.ProgramLinings)
				return;
			if (data.Length < 3)
				throw new ArgumentException("[OpcDriverSettingManager.ChangeSetting]: index less than format(no index)!");
			// [2] + [1]<<8
			ushort index = BitConverter.ToUInt16(new[] {data[2], data[1]}, 0);
			// With the high byte first, data {group, 0x01, 0x02, ...} gives index 0x0102 = 258,
			// which needs at least 259 linings.
			if (m_ProgramLinings.Count <= index)
				throw new ArgumentOutOfRangeException("[OpcDriverSettingManager.ChangeSetting]: index is out of range!");
			if (data.Length < 4)
				throw new ArgumentException("[OpcDriverSettingManager.ChangeSetting]: index less than format(no value)!");
			// Any nonzero byte 3 sets the value to 1 and zero sets it to 0; bytes after it are
			// ignored.
			m_ProgramLinings[index].SettingValue = BitConverter.ToBoolean(data, 3) ? 1 : 0;
			DebugManager.AppendDebugMessageWithLevel(
				String.Format(Properties.Resources.OpcDriverSettingManager_ChangeSetting,
					m_ProgramLinings[index].Name,m_ProgramLinings[index].SettingValue),
					DebugLevel.SystemMessage);
		}

		/// <summary>
		/// update setting value
		/// </summary>
		public byte[] UpdateSetting(byte[] data)
		{
			// Groups other than ProgramLinings get a single zero byte instead of an error.
			byte[] result = new byte[1];
			if (data == null || data.Length == 0)
				throw new ArgumentNullException("[OpcDriverSettingManager.UpdateSetting]: Data array is empty!");
			var settingGroup = (OpcSettingGroups) data[0];
			if (settingGroup != OpcSettingGroups.ProgramLinings)
				return result;
			if (data.Length < 3)
				throw new ArgumentException("[OpcDriverSettingManager.UpdateSetting]: index less than format!");
			// [2] + [1]<<8
			ushort index = BitConverter.ToUInt16(new[] {data[2], data[1]}, 0);
			if (m_ProgramLinings.Count <= index)
				throw new ArgumentOutOfRangeException(String.Format("[OpcDriverSettingManager.UpdateSetting]: index is out of range - {0}. Max is {1}.",index,m_ProgramLinings.Count-1));
			// Any nonzero stored value is reported as 1, so every reply is one byte holding 0 or
			// 1.
			result[0] = m_ProgramLinings[index].SettingValue != 0?(byte)1:(byte)0;
			DebugManager.AppendDebugMessageWithLevel(
				String.Format(Properties.Resources.OpcDriverSettingManager_UpdateSetting,
					m_ProgramLinings[index].Name,m_ProgramLinings[index].SettingValue),
					DebugLevel.SystemMessage);
			return result;
		}
	}
}
