/*
 * Writes the settings of a CzgConfig2 configuration as a plain-text report to a TextWriter, one
 * section after another in a fixed order. The order is communication ports, time synchronization,
 * oscillography, the logic-element tables, sensor calibration, analog-input tables, block checks,
 * the signal matrix, per-block matrices, protections and the trip-blocking matrix, followed by
 * SwitchResReport, DTReport and DifferenceSettings. Many sections are switched on or off by
 * comparing the configuration version with CZGVersion values parsed from strings. Most tables
 * follow one pattern: column widths come from the header text and the longest data value, a dashed
 * border is padded to the same total length, and rows go through a composite format string built
 * from those widths. Several locals are shared between sections and must keep their order:
 * tableLine and nameWidth are reused, and outputBlocks and imosNameWidth are set by the
 * signal-matrix section and read by the per-block section.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Memory;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.Reports
{
	public partial class CzgConfigUstavkaTxtReportGenerator
	{
		/// <summary>
		/// Writes one whole report for config. blockHardwareConfigurationList is optional, and a
		/// null list leaves the hardware cells blank. useBlocks adds one matrix table per output
		/// block. groupIndex picks which setting group is read for group-dependent values.
		/// </summary>
		public void GenerateReport2(TextWriter textWriter, CzgConfig2 config, IList<BlockHardwareConfigurationData> blockHardwareConfigurationList, bool useBlocks, int groupIndex = 0)
		{
			if (config.CzgVersion < (CZGVersion)"4.5.0.7")
				groupIndex = 0;

			// The terminal encoding is passed to every ConvertTerminalEncodingToUnicode call
			// below, which covers chain group, protect and imos names.
			var encoding = config.Versions.CzgEncoding;

			// Communication ports
			textWriter.WriteLine(string.Format("{0,40:s}", Environment.NewLine + Resources.Melrevio_ARM_ReportStr6));
			int portCount = config.Versions[CZGVersionType.CZG] < (CZGVersion)"4.4.0.0"
				? config.Soft.TerminalNetworkSettings.ComPorts.Count
				: config.SerialPorts.Count;
			for (int port = 0; port < portCount; port++)
			{
				// Each port block is a name line, a network address line and a speed line. The
				// network address is the same for every port.
				textWriter.WriteLine(string.Format("{0,-40:s}  {1}", Resources.Melrevio_ARM_ReportStr7, config.LZGConfig.InterfaceList[port].Name));
				textWriter.WriteLine(string.Format("{0,-40:s}  {1:D}", Resources.Melrevio_ARM_ReportStr8, config.Soft.TerminalNetworkSettings.NetworkAddress));
				textWriter.WriteLine(string.Format("{0,-40:s}  {1:D}", Resources.Melrevio_ARM_ReportStr9,
					config.Versions[CZGVersionType.CZG] < (CZGVersion)"4.4.0.0"
						? config.Soft.TerminalNetworkSettings.ComPorts[port].Speed
						: config.SerialPorts[port].PortSpeed));
				// Writes a blank line after each port to separate the blocks.
				textWriter.WriteLine("");
			}

			// Time synchronization
			textWriter.WriteLine(string.Format("{0,40:s}", Environment.NewLine + Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Параметры_синхронизации));
			// Hardware sync details (receiving circuit, edge, delay, calibration) are written only
			// when sync is enabled and a source circuit is set. If it is disabled, only the
			// disabled label is written.
			var hardSync = config.Soft.HardTimeSyncSettings;
			textWriter.WriteLine(string.Format("{0,-40:s}  {1}", Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Аппаратная_синхронизация,
				hardSync.SyncEnabled ? Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_разрешена : Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_запрещена));
			if (hardSync.SyncEnabled && hardSync.SyncSignalSourceReceptCircuit != null)
			{
				textWriter.WriteLine(string.Format("{0,-40:s}  {1}", Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Номер_приемной_цепи_, hardSync.SyncSignalSourceReceptCircuit.Name));
				// A fixing edge other than Negative or Positive writes no reaction line, and the
				// delay and calibration lines still follow.
				switch (hardSync.SyncSignalFixingEdge)
				{
					case HardwareSyncSignalEdge.Negative:
						textWriter.WriteLine(string.Format("{0,-40:s}  {1}", Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Реакция_, Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_на_спад));
						break;
					case HardwareSyncSignalEdge.Positive:
						textWriter.WriteLine(string.Format("{0,-40:s}  {1}", Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Реакция_, Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_на_фронт));
						break;
				}
				textWriter.WriteLine(string.Format("{0,-40:s}  {1}", Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Значение_выдержки_времени_, hardSync.TimeDelay));
				textWriter.WriteLine(string.Format("{0,-40:s}  {1}", Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Калибровочное_значение_, hardSync.Calibration));
			}
			// Software synchronization counts as enabled exactly when the interface list has a
			// SyncInterface. Only then are the interface name and the time correction written.
			if (config.InterfaceList.SyncInterface != null)
			{
				textWriter.WriteLine(Environment.NewLine);
				textWriter.WriteLine(string.Format("{0,-40:s}  {1}", Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Программная_синхронизация, Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_разрешена));
				textWriter.WriteLine(string.Format("{0,-40:s}  {1}", Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Синхронизация_через_, config.InterfaceList.SyncInterface.Name));
				textWriter.WriteLine(string.Format("{0,-40:s}  {1}", Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Корректировка__в_мс__, config.Soft.SoftTimeSyncSettings.TimeCorrection));
			}
			else
			{
				textWriter.WriteLine(string.Format("{0,-40:s}  {1}", Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Программная_синхронизация, Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_запрещена));
			}

			// Oscillography
			textWriter.WriteLine(string.Format("{0,40:s}", Environment.NewLine + Resources.Melrevio_ARM_ReportStr61 + ":"));
			// The post-crash and pre-crash times are TimeSpans printed as seconds with two
			// decimals, for example 1.5 s becomes "1.50". They are left-aligned in an 8-character
			// column before the unit text.
			string value = config.Soft.OscillographySettings.TimeAfterCrash_Param.OldValue.TotalSeconds.ToString("F2");
			textWriter.WriteLine(string.Format("{0,-40:s}  {1,-8} {2}", Resources.Melrevio_ARM_ReportStr62 + ":", value, Resources.Melrevio_ARM_ReportStr65));
			value = config.Soft.OscillographySettings.TimeBeforeCrash_Param.OldValue.TotalSeconds.ToString("F2");
			textWriter.WriteLine(string.Format("{0,-40:s}  {1,-8} {2}", Resources.Melrevio_ARM_ReportStr63 + ":", value, Resources.Melrevio_ARM_ReportStr65));
			value = config.Soft.OscillographySettings.OscillogramsCount_Param.ToString();
			textWriter.WriteLine(string.Format("{0,-40:s}  {1,-8}", Resources.Melrevio_ARM_ReportStr64 + ":", value));

			// Delays
			string tableLine = "+";
			// nameWidth keeps 10 only if no delay table is built. Each table section below
			// recomputes it or uses its own width variables.
			int nameWidth = 10;
			if (config.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.3.0.0")
			{
				// Keeps every non-flex delay, and a flex delay only when it is used in flex logic.
				// The pulse-shaper, counter and program-lining tables below use the same filter.
				List<Delay> delays = config.LogicElements.OfType<Delay>().Where(le => !le.IsFlex || le.IsUseInFlexLogic).ToList();
				if (delays.Any())
				{
					// The group and description columns are at least 15 characters wide, and the
					// name column at least 3. The group column also widens to fit its own header
					// text.
					int groupNameWidth = Math.Max(delays.Max(le => le.LinkedProtectGroup?.Name.Length ?? 0), 15);
					int descriptionWidth = Math.Max(delays.Max(le => le.Description?.Length ?? 0), 15);
					nameWidth = Math.Max(delays.Max(el => el.Name.Length), 3);
					int groupWidth = Math.Max(groupNameWidth, Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_ProtectionGroup.Length);
					textWriter.WriteLine(string.Format("{0,-35:s}", Environment.NewLine + Resources.Melrevio_ARM_ReportStr10));
					// The border length matches a row. For example, with group 15, name 3 and
					// description 15, the fixed 10 and 16 columns and six bars give 65 characters,
					// and 31 + 3 + 15 + 15 dashes plus the closing "+" also give 65.
					tableLine = tableLine.PadRight(31 + nameWidth + groupWidth + descriptionWidth, '-') + "+";
					textWriter.WriteLine(tableLine);
					textWriter.WriteLine(string.Format("|{0, -" + groupWidth + "}|{1,-" + nameWidth + ":s}|{2,-10:s}|{3,-16:s}|{4,-" + descriptionWidth + ":s}|",
						Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_ProtectionGroup, "DT", Resources.Melrevio_ARM_ReportStr11, Resources.Melrevio_ARM_ReportStr12, Resources.DifferenceSettingsView_Description));
					textWriter.WriteLine(tableLine);
					string rowFormat = "|{0,-" + groupWidth + ":s}|{1,-" + nameWidth + ":s}|{2,-10:s}|{3,-16:s}|{4,-" + descriptionWidth + ":s}|";
					// Rows are grouped by LinkedProtectGroup in list order. Between groups a
					// border line is drawn, and the group name is printed only on the first row of
					// each run. If the same group appears again after another group, its name is
					// printed again.
					CzgProtectGroup previousGroup = null;
					foreach (Delay delay in delays)
					{
						// previousGroup is null before the first row, so no border is drawn above
						// it.
						if (previousGroup != delay.LinkedProtectGroup && previousGroup != null)
							textWriter.WriteLine(tableLine);

						string delayTypeName;
						// Only Work and Return delays produce a row. Other types print nothing but
						// still update previousGroup at the end of the loop.
						switch (delay.DelayType_Param.OldValue)
						{
							case DelayType.Work:
								delayTypeName = Resources.Melrevio_ARM_ReportStr13;
								break;
							case DelayType.Return:
								delayTypeName = Resources.Melrevio_ARM_ReportStr14;
								break;
							default:
								delayTypeName = null;
								break;
						}
						if (delayTypeName != null)
						{
							string groupName = delay.LinkedProtectGroup != null && previousGroup != delay.LinkedProtectGroup ? delay.LinkedProtectGroup.Name : string.Empty;
							// The setting is read for groupIndex with three decimals. A delay
							// without a SettingValue_Param yields null through the ?. chain, and
							// string.Format prints that cell empty.
							textWriter.WriteLine(string.Format(rowFormat, groupName, delay.Name, delay.SettingValue_Param?.GetOldValue(groupIndex).ToString("F3"), delayTypeName, delay.Description));
						}
						previousGroup = delay.LinkedProtectGroup;
					}
					textWriter.WriteLine(tableLine);
				}
			}
			else if (config.LogicElements.Any(logicElement => logicElement is Delay))
			{
				// Older configurations list every Delay with no flex filtering. The name column is
				// at least 3 wide, and the value is read from OldValue without a group index.
				nameWidth = Math.Max(config.LogicElements.Where(logicElement => logicElement is Delay).Max(el => el.Name.Length), 3);
				textWriter.WriteLine(string.Format("{0,-35:s}", Environment.NewLine + Resources.Melrevio_ARM_ReportStr10));
				// The row is 4 bars plus name, 10 and 16 columns, which is 30 + nameWidth. The
				// border of 29 + nameWidth dashes-and-plus plus the closing "+" has the same
				// length.
				tableLine = tableLine.PadRight(29 + nameWidth, '-') + "+";
				textWriter.WriteLine(tableLine);
				string rowFormat = "|{0,-" + nameWidth + ":s}|{1,-10:s}|{2,-16:s}|";
				textWriter.WriteLine(string.Format(rowFormat, "DT", Resources.Melrevio_ARM_ReportStr11, Resources.Melrevio_ARM_ReportStr12));
				textWriter.WriteLine(tableLine);
				foreach (CzgLogicElement2 element in config.LogicElements)
				{
					Delay delay = element as Delay;
					if (delay == null)
						continue;

					string delayTypeName;
					switch (delay.DelayType_Param.OldValue)
					{
						case DelayType.Work:
							delayTypeName = Resources.Melrevio_ARM_ReportStr13;
							break;
						case DelayType.Return:
							delayTypeName = Resources.Melrevio_ARM_ReportStr14;
							break;
						default:
							delayTypeName = null;
							break;
					}
					if (delayTypeName != null)
						textWriter.WriteLine(string.Format(rowFormat, element.Name, element.SettingValue_Param?.OldValue.ToString("F3"), delayTypeName));
				}
				textWriter.WriteLine(tableLine);
			}

			// Pulse shapers
			tableLine = "+";
			List<MonostableConstant> monostables = config.LogicElements.OfType<MonostableConstant>().Where(le => !le.IsFlex || le.IsUseInFlexLogic).ToList();
			if (monostables.Any())
			{
				// The name column is one wider than the longest name and at least 10. The border
				// of 45 + nameWidth plus "+" matches the row: bars, a leading space, and the 10,
				// 15 and 15 columns add 46.
				nameWidth = Math.Max(monostables.Max(el => el.Name.Length) + 1, 10);
				textWriter.WriteLine(string.Format("{0,-35:s}", Environment.NewLine + Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Формирователи_импульсов__с_прерыванием_));
				tableLine = tableLine.PadRight(45 + nameWidth, '-') + "+";
				textWriter.WriteLine(tableLine);
				string rowFormat = "|{0,-" + nameWidth + ":s}| {1,-10:s}|{2,-15:s}|{3,-15:s}|";
				textWriter.WriteLine(string.Format(rowFormat,
					Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Имя,
					Resources.Melrevio_ARM_ReportStr11,
					Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Принадлежность,
					Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Тип));
				textWriter.WriteLine(tableLine);
				foreach (MonostableConstant monostable in monostables)
				{
					// The belonging label comes from the "LE_Belonging" limit, indexed by the
					// element's Belonging value cast to int. If that limit is missing or of
					// another type, the fixed hard-logic label is used. The lookup is repeated for
					// each row.
					var belongingLimit = config.LZGConfig.LimitsList["LE_Belonging"] as LzgLimitEnumWithValue;
					string belonging = belongingLimit == null
						? Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_жесткая_логика
						: belongingLimit.Values[(int)monostable.Belonging].Name;
					textWriter.WriteLine(string.Format(rowFormat,
						monostable.Name,
						monostable.SettingValue_Param?.GetValue(groupIndex).ToString(CultureInfo.CurrentCulture),
						belonging,
						monostable.MonostableConstantType == MonostableConstantType.Interrupted
							? Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_с_прерыванием
							: Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_без_прерывания));
				}
				textWriter.WriteLine(tableLine);
			}

			// Counters
			tableLine = "+";
			List<Counter> counters = config.LogicElements.OfType<Counter>().Where(le => !le.IsFlex || le.IsUseInFlexLogic).ToList();
			if (counters.Any())
			{
				// Each counter column is as wide as the larger of its header and its longest
				// value. The value width measures the same culture-formatted strings that the rows
				// print, and belonging is at least 15 wide.
				int groupWidth = Math.Max(Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_ProtectionGroup.Length, counters.Max(czg => czg.LinkedProtectGroup?.Name.Length ?? 0));
				int counterNameWidth = Math.Max(Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Имя.Length, counters.Max(czg => czg.Name.Length));
				int valueWidth = Math.Max(Resources.Melrevio_ARM_ReportStr11.Length, counters.Max(czg => czg.SettingValue_Param?.GetValue(groupIndex).ToString(CultureInfo.CurrentCulture).Length ?? 0));
				int belongingWidth = Math.Max(Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Принадлежность.Length, 15);
				textWriter.WriteLine(string.Format("{0,-35:s}", Environment.NewLine + Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Счётчики));
				string header = string.Format("|{0,-" + groupWidth + ":s}| {1,-" + counterNameWidth + ":s}|{2,-" + valueWidth + "}|{3,-" + belongingWidth + "}|",
					Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_ProtectionGroup,
					Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Имя,
					Resources.Melrevio_ARM_ReportStr11,
					Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Принадлежность);
				// The border is built from the formatted header's own length, one dash short, plus
				// the closing "+", so the two always have equal length.
				tableLine = tableLine.PadRight(header.Length - 1, '-') + "+";
				textWriter.WriteLine(tableLine);
				textWriter.WriteLine(header);
				textWriter.WriteLine(tableLine);
				// The name cell is counterNameWidth + 1 wide with no leading space. This matches
				// the header's " {1,-w}" cell, so the row bars line up with the header bars.
				string rowFormat = "|{0," + groupWidth + ":s}|{1,-" + (counterNameWidth + 1) + ":s}|{2,-" + valueWidth + ":s}|{3,-" + belongingWidth + ":s}|";
				CzgProtectGroup previousGroup = null;
				foreach (Counter counter in counters)
				{
					if (previousGroup != counter.LinkedProtectGroup && previousGroup != null)
						textWriter.WriteLine(tableLine);
					var belongingLimit = config.LZGConfig.LimitsList["LE_Belonging"] as LzgLimitEnumWithValue;
					string belonging = belongingLimit == null
						? Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_жесткая_логика
						: belongingLimit.Values[(int)counter.Belonging].Name;
					// As in the delay table, the group name appears only on the first row of each
					// consecutive group, and a border separates the groups.
					string groupName = counter.LinkedProtectGroup != null && previousGroup != counter.LinkedProtectGroup ? counter.LinkedProtectGroup.Name : string.Empty;
					textWriter.WriteLine(string.Format(rowFormat,
						groupName,
						counter.Name,
						counter.SettingValue_Param?.GetValue(groupIndex).ToString(CultureInfo.CurrentCulture),
						belonging));
					previousGroup = counter.LinkedProtectGroup;
				}
				textWriter.WriteLine(tableLine);
			}

			// Program linings
			tableLine = "+";
			List<ProgramLining> linings = config.LogicElements.OfType<ProgramLining>().Where(le => !le.IsFlex || le.IsUseInFlexLogic).ToList();
			if (linings.Any())
			{
				textWriter.WriteLine(string.Format("{0,-35:s}", Environment.NewLine + Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Программные_накладки));
				int groupWidth = Math.Max(Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_ProtectionGroup.Length, linings.Max(e => e.LinkedProtectGroup?.Name?.Length ?? 0));
				// The name and description columns are one wider than their longest text and at
				// least 7. The border uses 17 extra characters because the row's bars, three
				// leading spaces and the 10-wide value column add 18, with the closing "+" making
				// up the last one.
				nameWidth = Math.Max(linings.Max(el => el.Name.Length) + 1, 7);
				int descriptionWidth = Math.Max(linings.Max(el => el.Description?.Length ?? 0) + 1, 7);
				tableLine = tableLine.PadRight(17 + groupWidth + nameWidth + descriptionWidth, '-') + "+";
				textWriter.WriteLine(tableLine);
				string rowFormat = "|{0,-" + groupWidth + ":s}| {1,-" + nameWidth + ":s}| {2,-10:s}| {3,-" + descriptionWidth + ":s}|";
				textWriter.WriteLine(string.Format(rowFormat,
					Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_ProtectionGroup,
					Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Имя,
					Resources.Melrevio_ARM_ReportStr11,
					Resources.DifferenceSettingsView_Description));
				textWriter.WriteLine(tableLine);
				CzgProtectGroup previousGroup = null;
				foreach (ProgramLining lining in linings)
				{
					if (previousGroup != lining.LinkedProtectGroup && previousGroup != null)
						textWriter.WriteLine(tableLine);
					string groupName = lining.LinkedProtectGroup != null && previousGroup != lining.LinkedProtectGroup ? lining.LinkedProtectGroup.Name : string.Empty;
					// A lining is shown as "1" when it has no setting parameter or when its group
					// value is non-zero, and "0" only when the value is exactly 0.
					bool enabled = lining.SettingValue_Param == null || lining.SettingValue_Param.GetOldValue(groupIndex) != 0d;
					textWriter.WriteLine(string.Format(rowFormat, groupName, lining.Name, enabled ? "1" : "0", lining.Description));
					previousGroup = lining.LinkedProtectGroup;
				}
				textWriter.WriteLine(tableLine);
			}

			// Sensor blocks calibration
			int sensorBlockNumber = 0;
			// The per-block calibration tables are written only for configurations older than
			// 4.5.0.5. sensorBlockNumber numbers them from 1 in the title.
			if (config.CzgVersion < (CZGVersion)"4.5.0.5")
			{
				foreach (CzgSensorBlock2 sensorBlock in config.BlockList.OfType<CzgSensorBlock2>())
				{
					textWriter.WriteLine(string.Format("{0,50:s} {1}({2})", Environment.NewLine + Resources.Melrevio_ARM_ReportStr15 + " #" + (sensorBlockNumber + 1), sensorBlock.Name, sensorBlock.LzgBlock.Name));
					// Each calibration column is at least 6 wide, and the border is built from "+"
					// plus that many dashes per column.
					int channelWidth = Math.Max(Resources.Melrevio_ARM_ReportStr58.Length, 6);
					int coeffWidth = Math.Max(Resources.Melrevio_ARM_ReportStr59.Length, 6);
					int offsetWidth = Math.Max(Resources.Melrevio_ARM_ReportStr60.Length, 6);
					tableLine = "+".PadRight(channelWidth + 1, '-') + "+".PadRight(coeffWidth + 1, '-') + "+".PadRight(offsetWidth + 1, '-') + "+";
					textWriter.WriteLine(tableLine);
					textWriter.WriteLine(string.Format("|{0,-" + channelWidth + ":s}|{1,-" + coeffWidth + ":s}|{2,-" + offsetWidth + ":s}|",
						Resources.Melrevio_ARM_ReportStr58, Resources.Melrevio_ARM_ReportStr59, Resources.Melrevio_ARM_ReportStr60));
					textWriter.WriteLine(tableLine);
					// The row format has no closing bar, so "|" is appended after each formatted
					// row.
					string rowFormat = "|{0,-" + channelWidth + "}|{1,-" + coeffWidth + ":s}|{2,-" + offsetWidth + ":s}";
					int channel = 0;
					// Each sensor output gives two consecutive channel rows, the precise ADC pair
					// and then the rough ADC pair. Outputs 1 and 2 therefore become channels 1–2
					// and 3–4. Coefficients get four decimals and zero offsets none.
					foreach (CzgSensorOutput2 output in sensorBlock.Outputs)
					{
						textWriter.WriteLine(string.Format(rowFormat, ++channel,
							output.PreciseAdcChannelCoeff_Param.OldValue.ToString("F4"),
							output.PreciseAdcChannelZeroOffset_Param.OldValue.ToString("F0")) + "|");
						textWriter.WriteLine(string.Format(rowFormat, ++channel,
							output.RoughAdcChannelCoeff_Param.OldValue.ToString("F4"),
							output.RoughAdcChannelZeroOffset_Param.OldValue.ToString("F0")) + "|");
					}
					textWriter.WriteLine(tableLine);
					sensorBlockNumber++;
				}
			}

			// Oscillography of analog inputs
			if (config.ChainList.Any())
			{
				// The chain column fits the longest "group name" text plus 6 characters, or the
				// header if that is longer. Rows prefix the 1-based list position and ". " to that
				// text.
				int chainWidth = Math.Max(Resources.Melrevio_ARM_ReportStr20.Length,
					config.ChainList.Max(c => string.Format("{0} {1}", ConvertTerminalEncodingToUnicode(c.ChainGroup.Name, encoding), c.Name_Param.OldValue).Length) + 6);
				textWriter.WriteLine(string.Format("{0,-50:s}", Environment.NewLine + Resources.Melrevio_ARM_ReportStr18));
				tableLine = "+";
				// The first part is "+" followed by 9 dashes, matching the 9-wide mark column. The
				// second part is "+" followed by chainWidth − 1 dashes, matching the chain column.
				tableLine = tableLine.PadRight(10, '-') + tableLine.PadRight(chainWidth, '-') + "+";
				textWriter.WriteLine(tableLine);
				string rowFormat = "|{0,-9:s}|{1,-" + (chainWidth - 1) + ":s}|";
				textWriter.WriteLine(string.Format(rowFormat, Resources.Melrevio_ARM_ReportStr19, Resources.Melrevio_ARM_ReportStr20));
				textWriter.WriteLine(tableLine);
				for (int chainIndex = 0; chainIndex < config.ChainList.Count; chainIndex++)
				{
					var chain = config.ChainList[chainIndex];
					textWriter.WriteLine(string.Format(rowFormat,
						chain.Oscillography_Param.OldValue ? "    +" : "",
						(chainIndex + 1) + ". " + string.Format("{0} {1}", ConvertTerminalEncodingToUnicode(chain.ChainGroup.Name, encoding), chain.Name_Param.OldValue)));
				}
				textWriter.WriteLine(tableLine);
			}

			// Analog input nominals
			if (config.ChainList.Any())
			{
				int chainWidth = Math.Max(Resources.Melrevio_ARM_ReportStr22.Length,
					config.ChainList.Max(c => string.Format("{0} {1}", ConvertTerminalEncodingToUnicode(c.ChainGroup.Name, encoding), c.Name_Param.OldValue).Length + 6));
				// The nominal and transformation widths fit the longest four-decimal string or
				// their header. The rows print nominals with four decimals and transformations
				// with two.
				int nominalWidth = Math.Max(Resources.Melrevio_ARM_ReportStr23.Length, config.ChainList.Max(c => c.Nominal.ToString("F4").Length));
				int transformationWidth = Math.Max(Resources.Melrevio_ARM_ReportStr24.Length, config.ChainList.Max(c => c.Transformation.ToString("F4").Length));
				textWriter.WriteLine(string.Format("{0,40:s}", Environment.NewLine + Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Номиналы_аналоговых_входов));
				tableLine = "+";
				tableLine = tableLine.PadRight(chainWidth, '-') + tableLine.PadRight(nominalWidth + 1, '-') + tableLine.PadRight(transformationWidth + 1, '-') + "+";
				textWriter.WriteLine(tableLine);
				string rowFormat = "|{0,-" + (chainWidth - 1) + ":s}|{1,-" + nominalWidth + ":s}|{2,-" + transformationWidth + ":s}|";
				textWriter.WriteLine(string.Format(rowFormat, Resources.Melrevio_ARM_ReportStr22, Resources.Melrevio_ARM_ReportStr23, Resources.Melrevio_ARM_ReportStr24));
				textWriter.WriteLine(tableLine);
				for (int chainIndex = 0; chainIndex < config.ChainList.Count; chainIndex++)
				{
					var chain = config.ChainList[chainIndex];
					textWriter.WriteLine(string.Format(rowFormat,
						(chainIndex + 1) + ". " + ConvertTerminalEncodingToUnicode(chain.ChainGroup.Name, encoding) + " " + chain.Name_Param.OldValue,
						chain.Nominal.ToString("F4"),
						chain.Transformation.ToString("F2")));
				}
				textWriter.WriteLine(tableLine);
			}

			// Reverse current inputs
			if (config.CzgVersion >= (CZGVersion)"4.5.0.9" && config.CzgVersion != (CZGVersion)"5.0.0.0" && config.CzgVersion != (CZGVersion)"5.0.0.1")
			{
				// Only real chains whose sensor output is a CzgSensorOutput2 with a current-type
				// input are listed. This check also makes the cast in the row loop succeed.
				List<CzgChain2> currentChains = config.ChainList
					.Where(c => c.ChainGroup.ChainType == CzgChainType2.Real
						&& c.SensorOutput is CzgSensorOutput2
						&& c.SensorOutput.LzgSensorOutput.Parameters.InputType == SensorInputType.Current)
					.ToList();
				if (currentChains.Any())
				{
					int chainWidth = Math.Max(Resources.Melrevio_ARM_ReportStr20.Length,
						currentChains.Max(c => string.Format("{0} {1}", ConvertTerminalEncodingToUnicode(c.ChainGroup.Name, encoding), c.Name_Param.OldValue).Length) + 6);
					textWriter.WriteLine(string.Format("{0,35:s}", Environment.NewLine + Resources.ReverseCurrent180));
					tableLine = "+";
					tableLine = tableLine.PadRight(chainWidth, '-') + tableLine.PadRight(13, '-') + "+";
					textWriter.WriteLine(tableLine);
					string rowFormat = "|{0,-" + (chainWidth - 1) + ":s}| {1,-11:s}|";
					textWriter.WriteLine(string.Format(rowFormat, Resources.Melrevio_ARM_ReportStr22, Resources.Melrevio_ARM_ReportStr17));
					textWriter.WriteLine(tableLine);
					// The loop walks the full ChainList, not currentChains, so each row keeps the
					// chain's position number from the earlier tables. Other chains are skipped.
					for (int chainIndex = 0; chainIndex < config.ChainList.Count; chainIndex++)
					{
						var chain = config.ChainList[chainIndex];
						if (!currentChains.Contains(chain))
							continue;
						textWriter.WriteLine(string.Format(rowFormat,
							(chainIndex + 1) + ". " + ConvertTerminalEncodingToUnicode(chain.ChainGroup.Name, encoding) + " " + chain.Name_Param.OldValue,
							((CzgSensorOutput2)chain.SensorOutput).ReverseCurrent_Param.OldValue ? "1" : "0"));
					}
					textWriter.WriteLine(tableLine);
				}
			}

			// Block checks
			textWriter.WriteLine();
			textWriter.WriteLine("{0}", Resources.Melrevio_ARM_ReportStr66);
			textWriter.WriteLine("{0,-30}{1}", Resources.Melrevio_ARM_ReportStr67 + ":", config.Checks.ChecksEnabled ? Resources.Melrevio_ARM_ReportStr68 : Resources.Melrevio_ARM_ReportStr69);
			// The block-check table gets ten headers and a ten-entry width array, and every row
			// built below also has ten cells.
			DrawTxtTable(textWriter,
				new[]
				{
					Resources.Melrevio_ARM_MemMapParamName,
					Resources.Melrevio_ARM_ReportStr12,
					Resources.Melrevio_ARM_ReportStr70,
					Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Штрихкод,
					Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Код,
					Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2__Группа___номер_блока,
					Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2__Модификация___номер_КВ_блока,
					Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Версия_платы,
					Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Версия_загрузчика__hex,
					Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Версия_АК_блока
				},
				new[] { -12, -10, -11, 1, 1, 1, 1, 1, 1, 1 },
				config.BlockList.Select(item =>
				{
					var cells = new List<string>
					{
						item.Name,
						item.LzgBlock.Name,
						item.CheckEnabled_Param.OldValue ? Resources.Melrevio_ARM_ReportStr68 : Resources.Melrevio_ARM_ReportStr69
					};
					// Hardware data is matched by the block's Index. If the list is null or too
					// short for that index, the seven hardware cells are filled with empty strings
					// so the row still has ten cells.
					if (blockHardwareConfigurationList != null && item.Index < blockHardwareConfigurationList.Count)
					{
						BlockHardwareConfigurationData hardware = blockHardwareConfigurationList[item.Index];
						cells.Add(hardware.BarCode.ToString());
						cells.Add(hardware.Code.ToString());
						cells.Add(hardware.BlockType2.ToString());
						cells.Add(hardware.BlockSubType2.ToString());
						cells.Add(hardware.CardVersion.ToString());
						// The loader version is written in hexadecimal, and the other hardware
						// values use their default ToString.
						cells.Add(hardware.BlockLoaderVersion.ToString("X"));
						cells.Add(hardware.BlockAKVersion.ToString());
					}
					else
					{
						cells.AddRange(Enumerable.Repeat("", 7));
					}
					return cells;
				}).ToArray());
			textWriter.WriteLine(Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_);
			textWriter.WriteLine(Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2__);

			// Signal matrix
			int matrixGroup = config.SettingSuiteList.CommonMatrixForAllSettingGroups ? 0 : groupIndex;
			int imosNameWidth = 0;
			string separator = string.Empty;
			// outputBlocks holds indication blocks first, then binary-output blocks. It stays
			// empty when the matrix has no rows, so the per-block section then writes only its
			// legend lines.
			var outputBlocks = new List<CzgBlock2>();
			if (config.Matrix.Any())
			{
				outputBlocks.AddRange(config.BlockList.GetBlocksOfType(LzgBlockType2.Module_Indication).ToArray());
				outputBlocks.AddRange(config.BlockList.GetBlocksOfType(LzgBlockType2.Module_BinaryOutput).ToArray());
				// imosNameWidth is still 0 inside the second argument, so that padding has no
				// effect. The width becomes the longer of the longest imos name plus 1 and 9 plus
				// the header text length, where 9 is the 8-character "| N" cell and a bar.
				imosNameWidth = Math.Max(config.Matrix.ImosList.Max(i => i.Name.Length) + 1,
					("| N".PadRight(8, ' ') + "|" + Resources.Melrevio_ARM_ReportStr29.PadRight(imosNameWidth, ' ')).Length);
				textWriter.WriteLine(string.Format("{0,50:s}", Environment.NewLine + Resources.Melrevio_ARM_ReportStr25));

				// Each indication column takes 11 characters, a 10-wide cell and a bar. A
				// binary-output block adds 11 for every full 16 circuits by integer division, so
				// 32 circuits give 22 and 8 circuits give 0.
				int blocksWidth = 0;
				foreach (CzgBlock2 block in outputBlocks)
				{
					switch (block.BlockType)
					{
						case LzgBlockType2.Module_Indication:
						{
							var indicationBlock = block as CzgIndicationBlock;
							if (indicationBlock != null)
								blocksWidth += indicationBlock.LzgBlock.ColumnsCount * 11;
							break;
						}
						case LzgBlockType2.Module_BinaryOutput:
							blocksWidth += (block as CzgDigitalOutputsBlock).CircuitCount / 16 * 11;
							break;
					}
				}
				// A zero width is raised to 1 because later steps pad to blocksWidth − 1, and a
				// negative pad width makes PadLeft and PadRight throw.
				if (blocksWidth == 0)
					blocksWidth++;

				separator = "+" + "-".PadLeft(imosNameWidth + 8, '-') + "+" + "-".PadLeft(blocksWidth + 17, '-') + "+";
				textWriter.WriteLine(separator);
				tableLine = "|" + Resources.Melrevio_ARM_ReportStr26.PadRight(imosNameWidth + 8, ' ') + Resources.Melrevio_ARM_ReportStr27 + Resources.Melrevio_ARM_ReportStr28.PadRight(blocksWidth - 1, ' ') + "|";
				textWriter.WriteLine(tableLine);
				textWriter.WriteLine(separator);

				// This column-header line is written here and again under the rows as the table
				// footer.
				tableLine = "| N".PadRight(8, ' ') + "|" + Resources.Melrevio_ARM_ReportStr29.PadRight(imosNameWidth, ' ') + Resources.Melrevio_ARM_ReportStr30;
				foreach (CzgBlock2 block in outputBlocks)
				{
					var indicationBlock = block as CzgIndicationBlock;
					if (block.BlockType == LzgBlockType2.Module_Indication && indicationBlock != null)
					{
						int columnsCount = indicationBlock.LzgBlock.ColumnsCount;
						for (int column = 0; column < columnsCount; column++)
							tableLine += (block.Name_Param + "." + indicationBlock.GetLedColumnName(column)).Trim().PadRight(10, ' ') + "|";
					}
					else
					{
						tableLine += (Resources.Melrevio_ARM_ReportStr31 + block.Name_Param.OldValue).Trim().PadRight(10, ' ') + "|";
					}
				}
				textWriter.WriteLine(tableLine);
				textWriter.WriteLine(separator);

				for (int rowIndex = 0; rowIndex < config.Matrix.Count; rowIndex++)
				{
					var imos = config.Matrix[rowIndex].Imos;
					// The registration flag comes from the same index of ImosList. A null anywhere
					// in the chain gives null, which prints as not registered.
					bool? registered = config.Matrix.ImosList[rowIndex]?.RegistratorEvent?.RegistrationState.GetRegistration();
					string line = ("| I" + (rowIndex + 1)).PadRight(8, ' ')
						+ "|"
						+ ConvertTerminalEncodingToUnicode(imos.Name, encoding).PadRight(imosNameWidth, ' ')
						+ (registered == true ? "|+ |" : "|  |")
						+ (imos.Oscillography_Param.OldValue ? "+ |" : "  |")
						+ (imos.OscillographyStart0to1_Param.OldValue ? "+ |" : "  |")
						+ (imos.TransferingToAsu_Param.OldValue ? "+ |" : "  |")
						+ (imos.FixingInAsu_Param.OldValue ? "+ |" : "  |");
					bool newSeriousnessFormat = config.CzgVersion >= (CZGVersion)"4.5.0.0";
					switch (imos.ImosSignalSeriousness)
					{
						case ImosSignalSeriousness.Warning:
							line += newSeriousnessFormat ? "  |" : Resources.WarningSignalName;
							break;
						case ImosSignalSeriousness.Abnormal:
							line += newSeriousnessFormat ? "+ |" : Resources.AlarmSignalName;
							break;
						case ImosSignalSeriousness.None:
							line += "  |";
							break;
					}

					foreach (CzgBlock2 block in outputBlocks)
					{
						switch (block.BlockType)
						{
							case LzgBlockType2.Module_Indication:
							{
								var indicationBlock = block as CzgIndicationBlock;
								if (indicationBlock == null)
									break;
								int columnsCount = indicationBlock.LzgBlock.ColumnsCount;
								CzgOutputBlockMatrixRowValues blockMatrixValues = config.Matrix[rowIndex].GetBlockMatrixValues(indicationBlock);
								if (blockMatrixValues == null)
									break;
								// Reads every bit of this block's row for matrixGroup into a list,
								// so each LED column can take its slice.
								List<bool> bits = FixnumExtension.UpTo(0, blockMatrixValues.BitsCount - 1).Select(x => blockMatrixValues[matrixGroup, x]).ToList();
								for (int column = 0; column < columnsCount; column++)
								{
									LzgIndicationBlockColumn ledColumn = indicationBlock.LzgBlock.Columns[column];
									int columnBits = 0;
									// The column's first bit is the total LED count of all earlier
									// columns.
									int firstLed = indicationBlock.LzgBlock.Columns.Take(column).Sum(x => x.LedsCount);
									for (int led = 0; led < ledColumn.LedsCount; led++)
										columnBits = bits[firstLed + led] ? columnBits | 1 << led : columnBits & ~(1 << led);
									line = line + "0x" + columnBits.ToString("X8") + "|";
								}
								break;
							}
							case LzgBlockType2.Module_BinaryOutput:
							{
								CzgOutputBlockMatrixRowValues outputValues = config.Matrix[rowIndex].GetBlockMatrixValues(block as CzgDigitalBlock);
								// A binary-output block shows its first 16-bit word for the group
								// as four hex digits, so 3 prints as "    0x0003". With no row
								// values, hex is null and only "0x", right-aligned in 10, is
								// printed.
								string hex = outputValues?.GetUInt16(0, matrixGroup).ToString("X4");
								line = line + ("0x" + hex).PadLeft(10, ' ') + "|";
								break;
							}
						}
					}
					textWriter.WriteLine(line);
				}

				// The closing border is recomputed with a different split between the name part
				// and the blocks part, then the saved column-header line is repeated as a footer.
				separator = "+" + "-".PadLeft(imosNameWidth + 26, '-') + "+" + "-".PadLeft(blocksWidth - 1, '-') + "+";
				textWriter.WriteLine(separator);
				textWriter.WriteLine(tableLine);
				textWriter.WriteLine(separator);
				textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr35);
				textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr36);
				textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr37 + Environment.NewLine);
				textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr38);
				textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr39);
				textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr40);
				textWriter.WriteLine(Resources.SignalTypeComment + Environment.NewLine);
			}

			// Per-block matrices
			if (useBlocks && config.BlockList.Any())
			{
				foreach (CzgBlock2 block in outputBlocks)
				{
					switch (block.BlockType)
					{
						case LzgBlockType2.Module_Indication:
						{
							var indicationBlock = block as CzgIndicationBlock;
							if (indicationBlock == null)
								break;
							int columnsCount = indicationBlock.LzgBlock.ColumnsCount;
							for (int column = 0; column < columnsCount; column++)
							{
								LzgIndicationBlockColumn ledColumn = indicationBlock.LzgBlock.Columns[column];
								int ledCount = ledColumn.LedsCount;
								textWriter.WriteLine(string.Format("{0,50:s}", Environment.NewLine + Resources.Melrevio_ARM_ReportStr41
									+ string.Format("{0}.{1}", indicationBlock.Name, indicationBlock.GetLedColumnName(column)) + Environment.NewLine));
								// The fixed part covers the row-number, name and flag columns, and
								// each LED adds a 4-character "---+" cell.
								separator = "+" + "-".PadLeft(imosNameWidth + 8, '-') + "+--+--+--+--------+";
								for (int led = 0; led < ledCount; led++)
									separator += "---+";
								textWriter.WriteLine(separator);

								string ledHeader = "|" + Resources.Melrevio_ARM_ReportStr42.PadRight(imosNameWidth + 8, ' ') + Resources.Melrevio_ARM_ReportStr27;
								// LED numbers continue across columns, so with two 8-LED columns
								// the second is headed 9 to 16.
								int firstLed = 0;
								for (int previousColumn = 0; previousColumn < column; previousColumn++)
									firstLed += indicationBlock.LzgBlock.Columns[previousColumn].LedsCount;
								for (int led = 0; led < ledCount; led++)
									ledHeader += (firstLed + led + 1).ToString().PadLeft(3, ' ') + "|";
								textWriter.WriteLine(ledHeader);
								textWriter.WriteLine(separator);

								// The second header row shows each circuit's mode: S or R when the
								// signal setting can be changed, depending on the fixing flag, and
								// X when it cannot.
								tableLine = "| N".PadRight(8, ' ') + "|" + Resources.Melrevio_ARM_ReportStr43.PadRight(imosNameWidth, ' ') + Resources.Melrevio_ARM_ReportStr30;
								// Circuits start after the LEDs of all earlier columns, like the
								// header numbers. Indices past the block's circuit count print a
								// blank cell instead of failing.
								for (int circuit = firstLed; circuit < firstLed + ledCount; circuit++)
								{
									if (circuit > indicationBlock.CircuitCount - 1)
										tableLine += "   |";
									else if (indicationBlock.Circuits[circuit].SignalSettingChangeEnabled_Param.OldValue)
										tableLine += indicationBlock.Circuits[circuit].SignalFixing_Param.OldValue ? " S |" : " R |";
									else
										tableLine += " X |";
								}
								textWriter.WriteLine(tableLine);
								textWriter.WriteLine(separator);

								for (int rowIndex = 0; rowIndex < config.Matrix.Count; rowIndex++)
								{
									var imos = config.Matrix[rowIndex].Imos;
									bool? registered = config.Matrix.ImosList[rowIndex]?.RegistratorEvent?.RegistrationState.GetRegistration();
									string line = ("| I" + (rowIndex + 1)).PadRight(8, ' ')
										+ "|"
										+ ConvertTerminalEncodingToUnicode(imos.Name, encoding).PadRight(imosNameWidth, ' ')
										+ "|"
										+ (registered == true ? "+ |" : "  |")
										+ (imos.Oscillography_Param.OldValue ? "+ |" : "  |")
										+ (imos.OscillographyStart0to1_Param.OldValue ? "+ |" : "  |")
										+ (imos.TransferingToAsu_Param.OldValue ? "+ |" : "  |")
										+ (imos.FixingInAsu_Param.OldValue ? "+ |" : "  |");
									bool newSeriousnessFormat = config.CzgVersion >= (CZGVersion)"4.5.0.0";
									switch (imos.ImosSignalSeriousness)
									{
										case ImosSignalSeriousness.Warning:
											line += newSeriousnessFormat ? "  |" : Resources.WarningSignalName;
											break;
										case ImosSignalSeriousness.Abnormal:
											line += newSeriousnessFormat ? "+ |" : Resources.AlarmSignalName;
											break;
										case ImosSignalSeriousness.None:
											line += "  |";
											break;
									}
									CzgOutputBlockMatrixRowValues blockMatrixValues = config.Matrix[rowIndex].GetBlockMatrixValues(indicationBlock);
									// A signal row is written only when this block has values in
									// that matrix row. Rows without values are left out of the
									// table entirely.
									if (blockMatrixValues != null)
									{
										List<bool> bits = FixnumExtension.UpTo(0, blockMatrixValues.BitsCount - 1).Select(x => blockMatrixValues[matrixGroup, x]).ToList();
										int firstBit = indicationBlock.LzgBlock.Columns.Take(column).Sum(x => x.LedsCount);
										// Prints one cell per LED of this column, starting at the
										// same bit offset as the LED numbering.
										for (int bit = firstBit; bit < firstBit + ledCount; bit++)
											line += bits[bit] ? "_+_|" : "___|";
										textWriter.WriteLine(line);
									}
								}
								textWriter.WriteLine(separator);
								textWriter.WriteLine(ledHeader);
								textWriter.WriteLine(separator);
							}
							break;
						}
						case LzgBlockType2.Module_BinaryOutput:
						{
							// If the block does not cast to CzgDigitalOutputsBlock, only its title
							// is written before leaving the case.
							var outputsBlock = block as CzgDigitalOutputsBlock;
							textWriter.WriteLine(string.Format("{0,50:s}", Environment.NewLine + Resources.Melrevio_ARM_ReportStr41 + string.Format("{0}", block.Name) + Environment.NewLine));
							separator = "+" + "-".PadLeft(imosNameWidth + 8, '-') + "+--+--+--+--------+";
							if (outputsBlock == null)
								break;
							for (int circuit = 0; circuit < outputsBlock.CircuitCount; circuit++)
								separator += "---+";
							textWriter.WriteLine(separator);

							string circuitHeader = "|" + Resources.Melrevio_ARM_ReportStr42.PadRight(imosNameWidth + 8, ' ') + Resources.Melrevio_ARM_ReportStr27;
							for (int circuit = 0; circuit < outputsBlock.CircuitCount; circuit++)
								circuitHeader += (circuit + 1).ToString().PadLeft(3, ' ') + "|";
							textWriter.WriteLine(circuitHeader);
							textWriter.WriteLine(separator);

							tableLine = "| N ".PadRight(8, ' ') + "|" + Resources.Melrevio_ARM_ReportStr43.PadRight(imosNameWidth, ' ') + Resources.Melrevio_ARM_ReportStr30;
							for (int circuit = 0; circuit < outputsBlock.CircuitCount; circuit++)
							{
								if (outputsBlock.Circuits[circuit].SignalSettingChangeEnabled_Param.OldValue)
									tableLine += outputsBlock.Circuits[circuit].SignalFixing_Param.OldValue ? " S |" : " R |";
								else
									tableLine += " X |";
							}
							textWriter.WriteLine(tableLine);
							textWriter.WriteLine(separator);

							for (int rowIndex = 0; rowIndex < config.Matrix.Count; rowIndex++)
							{
								var imos = config.Matrix[rowIndex].Imos;
								// Binary-output tables always leave the registration cell blank,
								// unlike the indication tables.
								string line = ("| I" + (rowIndex + 1)).PadRight(8, ' ')
									+ "|"
									+ ConvertTerminalEncodingToUnicode(imos.Name, encoding).PadRight(imosNameWidth, ' ')
									+ "|  |"
									+ (imos.Oscillography_Param.OldValue ? "+ |" : "  |")
									+ (imos.OscillographyStart0to1_Param.OldValue ? "+ |" : "  |")
									+ (imos.TransferingToAsu_Param.OldValue ? "+ |" : "  |")
									+ (imos.FixingInAsu_Param.OldValue ? "+ |" : "  |");
								bool newSeriousnessFormat = config.CzgVersion >= (CZGVersion)"4.5.0.0";
								switch (imos.ImosSignalSeriousness)
								{
									case ImosSignalSeriousness.Warning:
										line += newSeriousnessFormat ? "  |" : Resources.WarningSignalName;
										break;
									case ImosSignalSeriousness.Abnormal:
										line += newSeriousnessFormat ? "+ |" : Resources.AlarmSignalName;
										break;
									case ImosSignalSeriousness.None:
										line += "  |";
										break;
								}
								for (int circuit = 0; circuit < outputsBlock.CircuitCount; circuit++)
								{
									// Each circuit tests its own bit of the block's row. When the
									// block has no row values every cell prints empty.
									CzgOutputBlockMatrixRowValues rowValues = config.Matrix[rowIndex].GetBlockMatrixValues(outputsBlock);
									line += rowValues != null && circuit < rowValues.BitsCount && rowValues[matrixGroup, circuit] ? "_+_|" : "___|";
								}
								textWriter.WriteLine(line);
							}
							textWriter.WriteLine(separator);
							textWriter.WriteLine(circuitHeader);
							textWriter.WriteLine(separator);
							break;
						}
					}
				}
				// These legend lines follow the per-block tables and are written even when
				// outputBlocks is empty.
				textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr35);
				textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr36);
				textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr37 + Environment.NewLine);
				textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr44);
				textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr45);
				textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr46 + Environment.NewLine);
				textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr38);
				textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr39);
				textWriter.WriteLine(Resources.Melrevio_ARM_ReportStr40);
				textWriter.WriteLine(Resources.SignalTypeComment + Environment.NewLine);
			}

			// Protections
			if (config.ProtectList.Count > 0)
			{
				textWriter.WriteLine(string.Format("{0,50:s}", Environment.NewLine + Resources.Melrevio_ARM_ReportStr47));
				// The state column is at least 9 wide and the protect-name column at least 41. The
				// other widths fit the longest setting name, bound chain-group name, unit text and
				// description across all protections.
				int stateWidth = Math.Max(Resources.Melrevio_ARM_ReportStr48.Length, 9);
				int protectNameWidth = Math.Max(Resources.Melrevio_ARM_ReportStr49.Length, 41);
				int settingNameWidth = Math.Max(Resources.Melrevio_ARM_ReportStr50.Length, config.ProtectList.SelectMany(x => x.Settings).Max(x => x.Name.Length));
				int inputWidth = Math.Max(Resources.Melrevio_ARM_ReportStr51.Length, config.ProtectList.SelectMany(x => x.Inputs).Max(x => x.Binding?.ChainGroup?.Name.Length ?? 0));
				// The unit width uses NominalName for settings in Nominal mode and Name otherwise,
				// the same choice the rows make. Settings hidden from the client are also
				// measured.
				int unitWidth = Math.Max(Resources.Melrevio_ARM_ReportStr52.Length, config.ProtectList.SelectMany(x => x.Settings).Max(x => x.UnitMode == UnitMode.Nominal ? x.Unit.NominalName.Length : x.Unit.Name.Length));
				int descriptionWidth = Math.Max(Resources.DifferenceSettingsView_Description.Length, config.ProtectList.Max(p => p.Description?.Length ?? 0));
				tableLine = "+";
				tableLine = tableLine.PadRight(stateWidth + 1, '-')
					+ tableLine.PadRight(protectNameWidth + 1, '-')
					+ tableLine.PadRight(settingNameWidth + 1, '-')
					+ tableLine.PadRight(inputWidth + 1, '-')
					+ tableLine.PadRight(unitWidth + 1, '-')
					+ tableLine.PadRight(descriptionWidth + 1, '-')
					+ "+";
				textWriter.WriteLine(tableLine);
				textWriter.WriteLine(string.Format("|{0,-" + stateWidth + ":s}|{1,-" + protectNameWidth + ":s}|{2,-" + settingNameWidth + ":s}|{3,-" + inputWidth + ":s}|{4,-" + unitWidth + ":s}|{5,-" + descriptionWidth + ":s}|",
					Resources.Melrevio_ARM_ReportStr48,
					Resources.Melrevio_ARM_ReportStr49,
					Resources.Melrevio_ARM_ReportStr50,
					Resources.Melrevio_ARM_ReportStr51,
					Resources.Melrevio_ARM_ReportStr52,
					Resources.DifferenceSettingsView_Description));
				textWriter.WriteLine(tableLine);
				// The protect-name cell starts with a space and is one narrower than its column,
				// so the row is as wide as the header and border.
				string rowFormat = "|{0,-" + stateWidth + ":s}| {1,-" + (protectNameWidth - 1) + ":s}|{2,-" + settingNameWidth + ":s}|{3,-" + inputWidth + ":s}|{4,-" + unitWidth + ":s}|{5,-" + descriptionWidth + ":s}|";
				foreach (CzgProtect2 protect in config.ProtectList)
				{
					// Each protection starts with a row showing " +" or " -" for its enabled state
					// in the chosen group, its converted name and its description.
					textWriter.WriteLine(string.Format(rowFormat,
						protect.ProtectEnabled_Param.GetOldValue(groupIndex) ? " +" : " -",
						ConvertTerminalEncodingToUnicode(protect.Name, encoding),
						"", "", "",
						protect.Description));
					// Inputs without a bound chain group are skipped. Bound ones show the group
					// name padded to 25, then its nominal with four decimals right-aligned in 10
					// inside parentheses, 37 characters in all.
					for (int input = 0; input < protect.InputCount; input++)
					{
						var binding = protect.Inputs[input].Binding;
						if (binding != null && binding.ChainGroup != null)
						{
							textWriter.WriteLine(string.Format(rowFormat,
								"",
								ConvertTerminalEncodingToUnicode(binding.ChainGroup.Name, encoding).PadRight(25, ' ') + "(" + binding.ChainGroup.Nominal_Param.OldValue.ToString("F4").PadLeft(10, ' ') + ")",
								"", "", "", ""));
						}
					}
					foreach (CzgProtectSetting2 setting in protect.Settings)
					{
						string unitName = setting.Unit.Name;
						if (setting.UnitMode == UnitMode.Nominal)
							unitName = setting.Unit.NominalName;
						// Only client-visible settings are printed. The group value goes in the
						// fourth column with four decimals, followed by the unit.
						if (setting.VisibleForClient)
						{
							textWriter.WriteLine(string.Format(rowFormat,
								"", "",
								setting.Name,
								setting.Value_Param.GetOldValue(groupIndex).ToString("F4"),
								unitName,
								""));
						}
					}
					// A border closes each protection's block of rows.
					textWriter.WriteLine(tableLine);
				}
			}

			// Trip-blocking matrix
			IList<ICzgImos> offMatrixImos = config.Matrix.GetImosUsedByOffMatrix();
			CZGOffMatrix offMatrix = config.OffMatrix;
			// The trip-blocking matrix is written only when an off matrix exists with at least one
			// output and the signal matrix reports imos that use it.
			bool hasOffOutputs = offMatrix != null && offMatrix.Any();
			if (hasOffOutputs && offMatrixImos.Any())
			{
				// Each output is passed to AppendOffCircuits as a short-name and name pair, before
				// the matrix title.
				List<IList<string>> offCircuits = config.OffMatrix.Select(offCircuit => new[] { offCircuit.ShortName, offCircuit.Name }).Cast<IList<string>>().ToList();
				AppendOffCircuits(textWriter, offCircuits);
				textWriter.WriteLine(Resources.Melrevio_ARM_MatrixOff);
				var imosList = new List<ICzgImos>();
				string signalTitle = Resources.Melrevio_ARM_ReportStr16;
				imosList.AddRange(offMatrixImos);
				// The signal column fits the longest imos name or the title, plus 2. Each output
				// column is as wide as the longest short name.
				int imosWidth = Math.Max(imosList.Max(x => x.Name.Length), signalTitle.Length) + 2;
				int outputWidth = config.OffMatrix.Max(x => x.ShortName.Length);
				string offSeparator = "+-----+" + "-".PadLeft(imosWidth, '-') + "+";
				string offHeader = "|  #  |" + signalTitle.PadRight(imosWidth, ' ') + "|";
				foreach (CZGOffMatrixOutput output in config.OffMatrix)
				{
					// Centers each short name by padding on the left with half the spare width.
					// For a width of 5, "K1" becomes " K1  ".
					offHeader += ("".PadLeft((outputWidth - output.ShortName.Length) / 2) + output.ShortName).PadRight(outputWidth, ' ') + "|";
					offSeparator += "-".PadLeft(outputWidth, '-') + "+";
				}
				textWriter.WriteLine(offSeparator);
				textWriter.WriteLine(offHeader);
				textWriter.WriteLine(offSeparator);
				foreach (ICzgImos imos in imosList)
				{
					// The row number is the imos's own Index plus 1, padded so that "| I" plus the
					// number and the bar fill the 7-character "+-----+" column.
					string line = "| I" + (imos.Index + 1).ToString().PadRight(3, ' ') + "|";
					line = line + ConvertTerminalEncodingToUnicode(imos.Name, encoding).PadRight(imosWidth) + "|";
					foreach (CZGOffMatrixOutput output in config.OffMatrix)
					{
						// The cell is filled with underscores, and True puts "+" and ThirdState
						// puts "?" at position width / 2. For a width of 5, True gives "__+__".
						// Any other value appends no cell.
						switch (config.OffMatrix.GetValue(imos, output, matrixGroup))
						{
							case CZGOffMatrixValue.False:
								line = line + "".PadLeft(outputWidth / 2, '_').PadRight(outputWidth, '_') + "|";
								break;
							case CZGOffMatrixValue.True:
								line = line + ("".PadLeft(outputWidth / 2, '_') + "+").PadRight(outputWidth, '_') + "|";
								break;
							case CZGOffMatrixValue.ThirdState:
								line = line + ("".PadLeft(outputWidth / 2, '_') + "?").PadRight(outputWidth, '_') + "|";
								break;
						}
					}
					textWriter.WriteLine(line);
				}
				textWriter.WriteLine(offSeparator);
			}

			// The switching-resource and DT sections come after all the tables above and before
			// the board parameters.
			SwitchResReport(textWriter, config);
			DTReport(textWriter, config);

			// When the config flags the extra board as installed, each of its parameters is
			// written as "name: value" after a blank line and a title.
			if (config.HirschmannInstalled)
			{
				textWriter.WriteLine();
				textWriter.WriteLine(Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_EthernetReservingBoardParameters);
				foreach (CzgHirshmanParameter parameter in config.Hirschmann.Parameters)
					textWriter.WriteLine(parameter.Name + ": " + parameter.Value.ToString());
			}

			// DifferenceSettings writes the last part of the report.
			DifferenceSettings(textWriter, config);
		}
	}
}
