/*
 * Builds a landscape Word (.docx) settings report for a terminal configuration, using the Novacode
 * DocX library. GenerateReport handles the older CZGConfig model and GenerateReport2 handles
 * CzgConfig2 for one setting group. Each section collects rows in a shared List<IList<string>>,
 * inserts a header row at index 0 when there is data, and turns the rows into tables through
 * DocxTable.WriteDataToTable or CreateTable. AddText keeps the current paragraph in instance
 * fields, so every table insertion must reset currentParagraph to null before more text is added.
 * The public fields and properties are inputs and must be set before generating; a non-null
 * ServVersion enables the sections that come from the connected device. GenerateReport2 builds its
 * protection, switch and delay sections in separate documents named in the temp folder and inserts
 * them into the main one before saving.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Syrotec.AltFXtension;
using Melrevio.CzgServices.Utils;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Memory;
using Novacode;
using Melrevio.CzgServices.Reports_v6;

namespace Melrevio.CzgServices.Reports
{
	/// <summary>
	/// The paragraph state used by AddText lives in instance fields, so one instance builds one
	/// document at a time; text from two reports built at once on the same instance would
	/// interleave.
	/// </summary>
	public class CzgConfigUstavkaDocXReportGenerator
	{
		public object ActiveSetting;
		/// <summary>
		/// When its ToString is non-empty, it is shown as the server version. When it is null, the
		/// file list, DSP diagnostics and (in GenerateReport2) block hardware sections are skipped
		/// entirely.
		/// </summary>
		public object ServVersion;

		/// <summary>
		/// File rows for the system files table. They are read only when ServVersion is non-null,
		/// and a null list skips the file and DSP sections together.
		/// </summary>
		public List<TermFileVersionInfo> Data { get; set; }

		/// <summary>
		/// In GenerateReport only its Count and the index of its minimum are used; the printed
		/// values come from DspIdleTimes. GenerateReport2 prints these values directly with one
		/// decimal.
		/// </summary>
		public List<double> DspIdleTimes91 { get; set; }

		/// <summary>
		/// Raw counts scaled by 0.03125 in GenerateReport. Its loop runs to DspIdleTimes91.Count,
		/// so this list needs at least that many entries.
		/// </summary>
		public List<ushort> DspIdleTimes { get; set; }

		/// <summary>
		/// Key/value pairs looked up by fixed keys such as "StructVersion" or "Revision". A missing
		/// key yields a default pair whose null Value becomes an empty cell.
		/// </summary>
		public List<KeyValuePair<string, string>> SystemInfo { get; set; }

		/// <summary>
		/// Indexed by each block's Index. A block whose Index is at or beyond the list's Count gets
		/// only its name, type and check-state cells.
		/// </summary>
		public IList<BlockHardwareConfigurationData> BlockHardwareConfigurationDataList { get; set; }

		/// <summary>
		/// Добавление в документ вывода после вывода информации про дискретные каналы.
		/// </summary>
		private void SwitchResReport(DocX document, CzgConfigBase cfg)
		{
			// Returns without output on null input, so it can be called unconditionally from both
			// generators.
			if (document is null || cfg is null) return;

			// Either configuration model can carry switches. Any other CzgConfigBase subtype
			// yields a null list, and the method returns.
			var cfg2 = cfg as CzgConfig2;
			var switchList = cfg2 != null ? cfg2.SwitchList : (cfg as CZGConfig)?.SwitchList;

			if (switchList is null || switchList.Count == 0) return;

			// The empty line is left-aligned and the title is centred. Changing the alignment
			// makes AddText start a new paragraph, so the title gets its own paragraph.
			AddText(document, "", 14, true, "Courier New", 1);
			AddText(document, Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_StrSwitchRes, 14, true, "Courier New", 0);

			// One list is reused for every table of every switch, so it is cleared before each new
			// table is built.
			List<IList<string>> tableData = new List<IList<string>>();

			string phaseCaption = Properties.Resources.SwitchPhase + ": ";
			string vectorCaption = "   " + Properties.Resources.SwitchVectors;

			// The foreach casts each element to CZGSwitch, so an element of another type throws
			// InvalidCastException.
			foreach (CZGSwitch item in switchList)
			{
				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, item.Name.Trim(), 14, true, "Courier New", 1);
				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, item.On ? Properties.Resources.SwitchStateOn : Properties.Resources.SwitchStateOff, 11, true, "Courier New", 1);

				// For each phase, this lists its name and then the names of the input bindings
				// under SwitchVectors, indented by six spaces.
				for (int i = 0; i < item.PhaseCount; i++)
				{
					AddText(document, "", 14, true, "Courier New", 1);
					AddText(document, phaseCaption + item.GetPhase(i).Name, 11, true, "Courier New", 1);
					AddText(document, vectorCaption, 11, true, "Courier New", 1);

					foreach (ICzgProtectInputBinding binding in item.GetPhase(i).SwitchVectors)
					{
						AddText(document, "      " + binding.Name, 11, true, "Courier New", 1);
					}
				}

				// Iterates the enum values 1 and 2. The value equal to SwitchTableInfoType.On
				// selects the on-table captions and data. Any other value selects the off-table
				// captions and data.
				foreach (SwitchTableInfoType type in Enumerable.Range(1, 2).Select(t => (SwitchTableInfoType)t))
				{
					AddText(document, "", 14, true, "Courier New", 1);
					AddText(document,
						type == SwitchTableInfoType.On
						? Properties.Resources.SwitchOnTable
						: Properties.Resources.SwitchOffTable
						, 11, true, "Courier New", 1);

					tableData.Clear();

					// This header row fixes the table at five columns: switch value, count, and
					// phases A, B and C.
					tableData.Add(new string[] {
						Properties.Resources.SwitchCurrent_kA,
						type == SwitchTableInfoType.On
						? Properties.Resources.SwitchOnCount
						: Properties.Resources.SwitchOffCount,
						Properties.Resources.SwitchPhaseA,
						Properties.Resources.SwitchPhaseB,
						Properties.Resources.SwitchPhaseC
					});

					// The row count comes from the switch's own table, and each phase column reads
					// the same row index from that phase's start table. Each existing phase's
					// table therefore needs at least as many entries.
					var phaseSwitchTable = type == SwitchTableInfoType.On
						? item.SwitchTableOn
						: item.SwitchTableOff;

					for (int tableNumber = 0; tableNumber < phaseSwitchTable.Count; tableNumber++)
					{
						var tablerow = phaseSwitchTable[tableNumber];
						// Phases that the switch does not have get a single space, so every row
						// keeps five cells. For example, a two-phase switch leaves the phase C
						// column blank.
						tableData.Add(new string[] {
							tablerow.SwitchValue.ToString(),
							tablerow.SwitchesCount.ToString(),
							(item.PhaseCount > 0) ? item.GetPhase(0).GetStartSwitchTable(type)[tableNumber].ToString() : " ",
							(item.PhaseCount > 1) ? item.GetPhase(1).GetStartSwitchTable(type)[tableNumber].ToString() : " ",
							(item.PhaseCount > 2) ? item.GetPhase(2).GetStartSwitchTable(type)[tableNumber].ToString() : " "
						});
					}

					AddText(document, "", 14, true, "Courier New", 1);
					DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
				}

				AddText(document, "", 14, true, "Courier New", 1);
				// Starts the per-phase table of the switch-condition parameters, which are shown
				// by their ICzgImos names.
				AddText(document, Properties.Resources.SwitchBreakerOperTag, 12, true, "Courier New", 1);
				tableData.Clear();

				tableData.Add(new string[]{
					Properties.Resources.SwitchPhase,
					Properties.Resources.SwitchIMOSOff,
					Properties.Resources.SwitchIMOSOn,
					Properties.Resources.SwitchIMOSOffCommand,
					Properties.Resources.SwitchIMOSOnCommand
				});

				int switchConditionTypeCount = (cfg.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.0.5.1") ? 4 : 2;

				for (int i = 0; i < item.PhaseCount; i++)
				{
					// Only the first entry of SwitchConditions is read for each phase.
					CzgList<object> parameters = item.GetPhase(i).SwitchConditions[0].Parameters;

					// Each index is read only when the list is long enough to hold it. A missing
					// entry gives an empty cell.
					tableData.Add(new string[]{
						item.GetPhase(i).Name,
						(parameters.Any() && parameters[0] != null)
							? ((ICzgImos)parameters[0]).Name
							: string.Empty,
						(parameters.Count > 1 && parameters[1] != null)
							? ((ICzgImos)parameters[1]).Name
							: string.Empty,
						(switchConditionTypeCount == 4 && parameters.Count > 2 && parameters[2] != null)
							? ((ICzgImos)parameters[2]).Name
							: string.Empty,
						(switchConditionTypeCount == 4 && parameters.Count > 3 && parameters[3] != null)
							? ((ICzgImos)parameters[3]).Name
							: string.Empty
					});
				}

				AddText(document, "", 14, true, "Courier New", 1);
				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));

				tableData.Clear();
				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.SwitchLevelsOfOperation, 11, true, "Courier New", 1);
                
				tableData.Add(new string[]{
					Properties.Resources.SwitchSwitchingDegree,
					Properties.Resources.SwitchPhaseA,
					Properties.Resources.SwitchPhaseB,
					Properties.Resources.SwitchPhaseC
				});

				// Produces one row per degree, from 1 to OperationDegreesCount. Invariant culture
				// keeps the decimal separator a dot whatever the machine's locale.
				for (int i = 0; i < CZGSwitchPhase.OperationDegreesCount; i++)
				{
					tableData.Add(new string[]{
						Properties.Resources.SwitchDegree + (i + 1),
						(item.PhaseCount > 0) ? item.GetPhase(0).GetOperationDegreeValue(i).ToString(CultureInfo.InvariantCulture) : string.Empty,
						(item.PhaseCount > 1) ? item.GetPhase(1).GetOperationDegreeValue(i).ToString(CultureInfo.InvariantCulture) : string.Empty,
						(item.PhaseCount > 2) ? item.GetPhase(2).GetOperationDegreeValue(i).ToString(CultureInfo.InvariantCulture) : string.Empty
					});
				}

				AddText(document, "", 14, true, "Courier New", 1);
				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));

				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.SwitchTimesOfSignal, 12, true, "Courier New", 1);

				AddText(document, "", 14, true, "Courier New", 1);
				// The four DT values of the switch are printed as "caption = value". The last line
				// adds a trailing newline to separate it from the next switch.
				AddText(document, $"{Properties.Resources.SwitchDisabledOrientation} = {item.DT1}", 11, true, "Courier New", 1);
				AddText(document, $"{Properties.Resources.SwitchEnabledOrientation} = {item.DT2}", 11, true, "Courier New", 1);
				AddText(document, $"{Properties.Resources.SwitchDisableCommand} = {item.DT3}", 11, true, "Courier New", 1);
				AddText(document, $"{Properties.Resources.SwitchEnableCommand} = {item.DT4}" + System.Environment.NewLine, 11, true, "Courier New", 1);
			}
		}

		/// <summary>
		/// Each table is preceded by an empty paragraph so that consecutive tables do not join.
		/// </summary>
		private void DocumentInsertTables(DocX document, List<Table> tables)
		{
			foreach (Table t in tables)
			{
				document.InsertParagraph();
				document.InsertTable(t);
			}

			//Обнуляем текущий параграф, чтобы следующая вставка не использовала старый параграф.
			currentParagraph = null;
		}

		#region GenerateReport(CZGConfig config, string fileName)
		/// <summary>
		/// Fills and saves the report for the older configuration model, section by section: system
		/// information, files and DSP, ports, synchronization, oscillography, chains, DT list, ADC
		/// coefficients, nominals, switching matrix, per-block matrices, protections, off-matrix,
		/// switches and delay times. The file at fileName is written only at Save.
		/// </summary>
		public void GenerateReport(CZGConfig config, string fileName)
		{
			List<IList<string>> tableData = new List<IList<string>>();

			DocX document = DocX.Create(fileName);

			document.PageLayout.Orientation = Orientation.Landscape;

			Melrevio.CzgServices.Reports_v6.DocxTable.SetDocumentMargins(document, 36, 36, 36, 36);

			AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Title, 24, true, "Courier New", 0);

			// The creation timestamp uses a fixed day.month.year pattern with the invariant
			// culture. This row always exists, so the system information table is never empty.
			tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_CreationDate, DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture) });

			tableData.AddRange(config.GetClientReport().Select(record => new string[] { record.Key, record.Value }));

			if(ActiveSetting != null)
                tableData.Add(new string[] { string.Format(Properties.Resources.TerminalSettingsTxtReportGenerator_GenerateReport2_ActiveSettingSet, ""), ActiveSetting.ToString() });

			if(!string.IsNullOrEmpty(ServVersion?.ToString()))
				tableData.Add(new string[] { Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_ServerVersion, ServVersion.ToString() });

			// The product name and version come from the running Windows Forms application, not
			// from the configuration.
			tableData.Add(new string[] { Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SettingsGenerationProgram, System.Windows.Forms.Application.ProductName });

			tableData.Add(new string[] { Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_GenaratorVersion, System.Windows.Forms.Application.ProductVersion });

			if (config.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.0.3.0")
			{
				tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_ConfigCreatedIn, config.User.OwnerUser.AppName });
				tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_GeneratorVer, config.User.OwnerUser.AppVersion });
				tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_User, config.User.OwnerUser.UserName });
			}

			// This check is always true here because the creation date row was added
			// unconditionally.
			if (tableData.Any())
			{
				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SystemInformation, 14, true, "Courier New", 1);

				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
			}

			if (ServVersion != null)
			{
				tableData.Clear();
				// Files and DSP diagnostics need both ServVersion and Data. A null Data skips both
				// sections.
				if (Data != null)
				{
					foreach (TermFileVersionInfo item in Data)
					{
						tableData.Add(new List<string>() {item.Name,
						item.Size.ToString(),
						item.ModifyTime.ToString("dd.MM.yyyy HH:mm:ss")});
					}

					if (tableData.Any())
					{
						AddText(document, "", 14, true, "Courier New", 1);
						AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SystemFilesInformation, 14, true, "Courier New", 1);

						// The header is inserted only after the rows are built, so an empty file
						// list produces no title and no table.
						tableData.Insert(0, new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_FileName,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_FileSize,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_CreationTime});

						DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
					}

					tableData.Clear();

					// Both DSP lists must be present. The loop bound comes from DspIdleTimes91
					// while the values come from DspIdleTimes.
					if (DspIdleTimes91 != null && DspIdleTimes != null)
					{
						for (int i = 0; i < DspIdleTimes91.Count; i++)
						{
							// Converts a raw count to the printed value. For example, 64 × 0.03125
							// = 2, printed as "2.0".
							tableData.Add(new List<string>() { i.ToString(), (DspIdleTimes[i] * 0.03125).ToString("F1") });
						}
					}

					if (tableData.Any())
					{
						tableData.Insert(0, new List<string>()
						{
							Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SelectionNum,
							Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_DSPWaitTime
						});

						AddText(document, "", 14, true, "Courier New", 1);
						AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_DSP_Diagnostics, 14, true, "Courier New", 1);
						DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));

						if (DspIdleTimes != null)
						{
							// Searches from index 1 for the first entry equal to DspIdleTimes[0]
							// and reports i − 1 with the scaled value. For example, [5, 7, 5]
							// matches at i = 2 and prints 1 and 0.15625. When nothing matches, no
							// line is printed.
							for (int i = 1; i < DspIdleTimes.Count; i++)
							{
								if (DspIdleTimes[i] != DspIdleTimes[0]) continue;
								AddText(document, string.Format(Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_MinSelectionNumber, i - 1, DspIdleTimes[i] * 0.03125), 14, false, "Courier New", 1);
								break;
							}
						}

						if (DspIdleTimes91 != null && DspIdleTimes91.Count > 0)
						{
							// Min followed by IndexOf reports the first index holding the smallest
							// value. For example, [3.0, 1.5, 1.5] reports 1.
							var min = DspIdleTimes91.Min();
							var idx = DspIdleTimes91.IndexOf(min);
							AddText(document, string.Format(Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_MinSelectionNumber1, idx), 14, false, "Courier New", 1);
						}
					}
				}
			}

			tableData.Clear();
			// Always produces exactly two rows, COM1 and COM2. Both rows show the same terminal
			// address, and each shows the speed of the port at COMPortIndex 0 or 1.
			for (int i = 0; i < 2; i++)
			{
				tableData.Add(new List<string>
				{
					"COM" + (i + 1),
					config.Soft.TerminalAddress.ToString(),
					config.Soft.GetComPort((COMPortIndex)i).Speed.ToString()
				});
			}

			if (tableData.Any())
			{
				tableData.Insert(0, new List<string>()
				{
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Port,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_NetworkAddress,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Speed
				});

				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_LAN_Settings, 14, true, "Courier New", 1);

				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
			}

			tableData.Clear();
			// The hardware synchronization state is always shown. Its details appear only when
			// sync is enabled and a source receptor circuit is set.
			tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_HardwareSynchronization,
				$"{(config.Soft.HardwareSynchronization.SyncEnable ? Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_HWSyncAllowed : Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SyncForbidden)}" });

			if (config.Soft.HardwareSynchronization.SyncEnable && config.Soft.HardwareSynchronization.SyncSignalSourceReceptCircuit != null)
			{
				tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_RecvChainNumber,
					config.Soft.HardwareSynchronization.SyncSignalSourceReceptCircuit.Name});
				// Edge values other than Negative and Positive add no reaction row.
				switch (config.Soft.HardwareSynchronization.FixSyncSignalEdge)
				{
					case HardwareSyncSignalEdge.Negative:
						tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Reaction,
							Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_OnFall});
						break;
					case HardwareSyncSignalEdge.Positive:
						tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Reaction,
							Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_OnFront});
						break;
				}

				tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_DelayTimeValue,
					config.Soft.HardwareSynchronization.TimeDelay.ToString()});
				tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_CalibrationValue,
					config.Soft.HardwareSynchronization.Calibration.ToString()});
			}

			// A configured sync interface means software sync is shown as allowed, with the
			// interface name and time correction. Otherwise a single row shows it as forbidden.
			if (config.InterfaceList.SyncInterface != null)
			{
				tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SoftwareSync,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_HWSyncAllowed});
				tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SyncAfter,
					config.InterfaceList.SyncInterface.Name});
				tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Correction,
					config.Soft.SoftwareSynchronization.TimeCorrection.ToString()});
			}
			else
				tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SoftwareSync,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SyncForbidden});

			if (tableData.Any())
			{
				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SyncParams, 14, true, "Courier New", 1);
				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
			}

			tableData.Clear();

			// The oscillography time values are formatted with two decimals and followed by the
			// unit text from the resources.
			string value = config.Soft.OscillographParameters.OscillographyTime_Param.OldValue.ToString("F2");
			tableData.Add(new List<string>() { Properties.Resources.Melrevio_ARM_ReportStr62 + ":", value + Properties.Resources.Melrevio_ARM_ReportStr65 });

			value = config.Soft.OscillographParameters.PreModeOscillographyTime_Param.OldValue.ToString("F2");
			tableData.Add(new List<string>() { Properties.Resources.Melrevio_ARM_ReportStr63 + ":", value + Properties.Resources.Melrevio_ARM_ReportStr65 });

			value = config.Soft.OscillographParameters.MaxOscillogramCount_Param.ToString();
			tableData.Add(new List<string>() { Properties.Resources.Melrevio_ARM_ReportStr64 + ":", value });

			if (tableData.Any())
			{
				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_OscParams, 14, true, "Courier New", 1);

				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
			}

			tableData.Clear();
			// Chains are numbered from 1 in list order, with Yes/No for their oscillography flag.
			if (config.ChainList.Count > 0)
			{
				for (int i = 0; i < config.ChainList.Count; i++)
				{

					tableData.Add(new List<string>() { (i + 1) + ". " + config.ChainList[i].Name_Param.OldValue, config.ChainList[i].Oscillography_Param.OldValue ? Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Yes : Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_No });
				}

				if (tableData.Any())
				{
					tableData.Insert(0, new List<string>
					{
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_CircuitName,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Oscillographing
					});

					AddText(document, "", 14, true, "Courier New", 1);
					AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_OscillographingAnalogCircuits, 14, true, "Courier New", 1);

					DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
				}

			}

			// Each DT row is inserted at index 0, so the table lists the last DT first. For
			// example, three items appear as DT3, DT2, DT1 under the header. Work type maps to
			// ReportStr13 and any other type maps to ReportStr14.
			int dtNumber = 0;

			tableData.Clear();
			if (config.DTList.Count > 0)
			{
				foreach (CZGLib.CZG.Program.CZGDT item in config.DTList)
				{
					tableData.Insert(0, new List<string> { "DT" + (dtNumber + 1),
						item.DTValue_Param.OldValue.ToString(),
						item.DTType_Param.OldValue == CZGDTType.Work ? Properties.Resources.Melrevio_ARM_ReportStr13 : Properties.Resources.Melrevio_ARM_ReportStr14 });
					dtNumber++;
				}
			}

			if (tableData.Any())
			{
				tableData.Insert(0, new List<string>{
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Name,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Value,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Type});

				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_DelayTime, 14, true, "Courier New", 1);

				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
			}

			tableData.Clear();
			// The section appears when the first ADC block has channels. It then reads exactly 48
			// channels from both the first and the second block side by side, so both must supply
			// indexes 0 to 47.
			if (config.ADCBlockChannelList.GetAdcChannels(CZGADCBlockIndex.First).Count > 0)
			{
				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_ADC_Coefficients, 14, true, "Courier New", 1);

				tableData.Add(new List<string>
				{
					Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr16,
					Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr17,
					Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr16,
					Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr17
				});
				for (int i = 0; i < 48; i++)
				{
					// Coefficients are printed with four decimals. The left pair of cells is block
					// 1 and the right pair is block 2, labelled "1 - n" and "2 - n".
					tableData.Add(new List<string>() {
						"1 - " + (i + 1),
						config.ADCBlockChannelList.GetADCChannel(CZGADCBlockIndex.First , i).Coeff_Param.OldValue.ToString("F4"),
						"2 - " + (i + 1),
						config.ADCBlockChannelList.GetADCChannel(CZGADCBlockIndex.Second , i).Coeff_Param.OldValue.ToString("F4")
					});
				}
				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
				AddText(document, "", 14, true, "Courier New", 1);
			}

			tableData.Clear();
			// The section appears only when ChainList is non-empty, but its rows come from
			// VectorList.
			if (config.ChainList.Count > 0)
			{
				AddText(document, Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_AnalogInputNominals, 14, true, "Courier New", 1);
				tableData.Add(new List<string>
				{
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Vector,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Nominal,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_CoeffTrans
				});

				for (int i = 0; i < config.VectorList.Count; i++)
				{
					tableData.Add(new List<string>
					{
						(i + 1) + ". " + config.VectorList[i].Name_Param.OldValue,
						config.VectorList[i].Nominal_Param.OldValue.ToString("F4"),
						config.VectorList[i].Transformation_Param.OldValue.ToString("F2")
					});
				}

				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
			}

			tableData.Clear();

			// Declared outside the matrix branch because the per-block section below reuses it.
			// When the matrix is empty, the list stays empty and that section prints only its
			// legend.
			var matrixBlocks = new List<CZGBlock>();

			if (config.Matrix.Count > 0)
			{
				matrixBlocks.AddRange(config.BlockList.GetBlocksSortedByName());

				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Matrix, 14, true, "Courier New", 1);

				// The first header row holds eight cells plus one blank per block after the first,
				// which gives 7 + block count. This matches the second header row. For example,
				// three blocks give 10 columns in both rows.
				IList<string> head1 = new List<string>()
				{
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_MatrixInputs,
					"",
					"",
					"", "",
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_ASU,
					"",
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_MatrixInputs_hex_
				};

				for (int i1 = 0; i1 < matrixBlocks.Count - 1; i1++)
				{
					head1.Add("");
				}

				tableData.Add(head1);

				var head2 = new List<string>()
				{
					"N",
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_InputName1,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Registrator,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Oscilloscope,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Start,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Input,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Fixation
				};

				foreach (var matrixBlock in matrixBlocks)
				{
					head2.Add((Properties.Resources.Melrevio_ARM_ReportStr31 + matrixBlock.Name_Param.OldValue).Trim());
				}

				tableData.Add(head2);

				// Коммутационная матрица
				for (int i = 0; i < config.Matrix.Count; i++)
				{
					// Each input row starts with its number, its name and five "+"/space flags.
					// Registration is checked against the first interface in InterfaceList.
					var row = new List<string>()
						{
							"I" + (i + 1),
							config.Matrix[i].Name_Param.OldValue,
							config.Matrix[i].RegistrationState.GetRegistration(config.InterfaceList[0]) ? "+" : " ",
							config.Matrix[i].OscillographyEnable_Param.OldValue ? "+" : " ",
							config.Matrix[i].OscillographyStart_Param.OldValue ? "+" : " ",
							config.Matrix[i].ASUEnable_Param.OldValue ? "+" : " ",
							config.Matrix[i].ASUFixing_Param.OldValue ? "+" : " "
						};

					foreach (var matrixBlock in matrixBlocks)
					{
						// Each block column holds the input's output bits as eight hex digits. A
						// missing row entry for the block is shown as zero.
						if (config.Matrix[i].MatrixRow[matrixBlock] != null) row.Add("0x" + config.Matrix[i].MatrixRow[matrixBlock].OutputBits_Param.OldValue.ToString("X8"));
						else row.Add("0x00000000");
					}

					tableData.Add(row);
				}

				// Three closing rows hold each block's fix, enable and relay masks. Their label is
				// trimmed of spaces and '|' characters and followed by six blanks, so the masks
				// line up with the block columns.
				var auxiliaryMatrixRows = Enumerable.Range(0, 3).Select(x => new List<String>()).ToArray();
				auxiliaryMatrixRows[0].AddItems(new[] { Properties.Resources.Melrevio_ARM_ReportStr32.Trim(new char[] { ' ', '|' }), "", "", "", "", "", "" });
				auxiliaryMatrixRows[1].AddItems(new[] { Properties.Resources.Melrevio_ARM_ReportStr33.Trim(new char[] { ' ', '|' }), "", "", "", "", "", "" });
				auxiliaryMatrixRows[2].AddItems(new[] { Properties.Resources.Melrevio_ARM_ReportStr34.Trim(new char[] { ' ', '|' }), "", "", "", "", "", "" });

				foreach (var matrixBlock in matrixBlocks)
				{
					auxiliaryMatrixRows[0].Add("0x" + matrixBlock.OutputFixMask.ToString("X8"));
					auxiliaryMatrixRows[1].Add("0x" + matrixBlock.OutputEnableMask.ToString("X8"));
					auxiliaryMatrixRows[2].Add("0x" + matrixBlock.RelayMask.ToString("X8"));
				}

				foreach (var row in auxiliaryMatrixRows)
				{
					tableData.Add(row);
				}

				// CreateTable takes the column count from the first header row, so all rows must
				// have at least that many cells.
				var table1 = CreateTable(document, tableData);

				// The header cells are merged from right to left so that each merge leaves the
				// column indexes of the next merge unchanged: 7..last for the hex caption, 5–6 for
				// the ASU caption, and 0–1 for the inputs caption.
				table1.Rows[0].MergeCells(7, table1.ColumnCount - 1);
				table1.Rows[0].MergeCells(5, 6);
				table1.Rows[0].MergeCells(0, 1);

				// In each of the three mask rows, the label spans the seven leading columns.
				table1.Rows[table1.RowCount - 1].MergeCells(0, 6);
				table1.Rows[table1.RowCount - 2].MergeCells(0, 6);
				table1.Rows[table1.RowCount - 3].MergeCells(0, 6);

				document.InsertTable(table1);

				// InsertTable bypasses DocumentInsertTables, so the paragraph state is reset here
				// by hand.
				currentParagraph = null;

				AddText(document, Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr35, 8, false, "Courier New", 1);
				AddText(document, Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr36, 8, false, "Courier New", 1);
				AddText(document, Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr37, 8, false, "Courier New", 1);
				AddText(document, "", 8, false, "Courier New", 1);
				AddText(document, Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr38, 8, false, "Courier New", 1);
				AddText(document, Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr39, 8, false, "Courier New", 1);
				AddText(document, Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr40, 8, false, "Courier New", 1);
			}

			tableData.Clear();
			if (config.BlockList.Count > 0)
			{
				foreach (var matrixBlock in matrixBlocks)
				{
					// Blocks with an Address of zero or less get no table of their own.
					if (matrixBlock.Address <= 0) continue;
					tableData.Clear();

					var head1 = new List<string>()
					{
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_MatrixInputs,
						"",
						"",
						"",
						"",
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_ASU,
						""
					};

					// The first header row numbers the block's circuits from 1.
					for (int i1 = 0; i1 < matrixBlock.Circuits.Count; i1++) head1.Add((i1 + 1).ToString());

					var head2 = new List<string>()
					{
						"N",
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_InputName,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Registrator,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Oscilloscope,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Start,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Input,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Fixation
					};

					// Each circuit's header letter comes from its bit in the block masks: X when
					// the enable bit is clear, S when both the enable and fix bits are set, and R
					// when only the enable bit is set. For example, enable 0b101 and fix 0b001
					// give S, X, R.
					for (int i1 = 0; i1 < matrixBlock.Circuits.Count; i1++)
					{
						if ((matrixBlock.OutputEnableMask & (1 << i1)) > 0)
						{
							if ((matrixBlock.OutputFixMask & (1 << i1)) > 0)
								head2.Add("S");
							else
								head2.Add("R");
						}
						else
							head2.Add("X");
					}

					tableData.Add(head1);
					tableData.Add(head2);

					for (int i = 0; i < config.Matrix.Count; i++)
					{
						var row = new List<string>();

						row.Clear();

						row = new List<string>
						{
							"I" + (i + 1),
							config.Matrix[i].Name,
							config.Matrix[i].RegistrationState.GetRegistration(config.InterfaceList[0])?"+":" ",
							config.Matrix[i].OscillographyEnable_Param.OldValue?"+":" ",
							config.Matrix[i].OscillographyStart_Param.OldValue?"+":" ",
							config.Matrix[i].ASUEnable_Param.OldValue?"+":" ",
							config.Matrix[i].ASUFixing_Param.OldValue?"+":" "
						};

						for (int i1 = 0; i1 < matrixBlock.Circuits.Count; i1++)
						{
							// Each circuit column shows "+" when that bit of the input's output
							// bits for this block is set.
							if ((config.Matrix[i].MatrixRow[matrixBlock].OutputBits_Param.OldValue & (1 << i1)) > 0)
								row.Add("+");
							else
								row.Add(" ");
						}

						tableData.Add(row);
					}

					AddText(document, "", 14, true, "Courier New", 1);
					AddText(document, Properties.Resources.Melrevio_ARM_ReportStr41 + matrixBlock.Name, 14, true, "Courier New", 1);

					var table1 = CreateTable(document, tableData);
					table1.Rows[0].MergeCells(5, 6);
					table1.Rows[0].MergeCells(0, 1);
					document.InsertTable(table1);
					// The table was inserted directly with InsertTable, so the next AddText must
					// start a new paragraph after it.
					currentParagraph = null;
				}

				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr35, 8, false, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr36, 8, false, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr37, 8, false, "Courier New", 1);
				AddText(document, "", 8, false, "Courier New", 1);
				AddText(document, Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr44, 8, false, "Courier New", 1);
				AddText(document, Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr45, 8, false, "Courier New", 1);
				AddText(document, Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr46, 8, false, "Courier New", 1);
				AddText(document, "", 8, false, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr38, 8, false, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr39, 8, false, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr40, 8, false, "Courier New", 1);
			}

			tableData.Clear();
			// The protection table has five columns. The state column is "+" for On and "-"
			// otherwise, and the other four cells each hold several newline-joined lines.
			if (config.ProtectList.Count > 0)
			{
				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr47, 14, true, "Courier New", 1);

				tableData.Add(new[] { Properties.Resources.Melrevio_ARM_ReportStr48, Properties.Resources.Melrevio_ARM_ReportStr49, Properties.Resources.Melrevio_ARM_ReportStr50, Properties.Resources.Melrevio_ARM_ReportStr51, Properties.Resources.Melrevio_ARM_ReportStr52 });

				foreach (CZGProtect item in config.ProtectList)
				{
					// These accumulate the protection name with its bound inputs, the setting
					// names, the values and the units. Line k of each of the last three cells
					// belongs to the same setting.
					string[] values = new string[] { "", "", "", "" };

					values[0] += $"{item.Name_Param.OldValue}\n ";

					foreach (CZGProtectInput input in item.InputList)
					{
						if (input.Binding != null)
						{
							// Each bound input adds its name and nominal in parentheses. Unbound
							// inputs are left out.
							values[0] += $"{input.Binding.Name_Param.OldValue}({input.Binding.Nominal_Param.OldValue})\n ";
						}
					}

					foreach (CZGProtectUstavka ustavka in item.UstavkaList)
					{
						string ustavkaUnit = ustavka.Unit.Name;
						// Nominal-based settings change the displayed unit. A Protect takes the
						// nominal name from its LZG setting. Any other type is cast to
						// CZGReactingBody and uses "In" or "Un" depending on the measurand of its
						// first input. Other measurands keep ustavka.Unit.Name.
						if (ustavka.UnitType_Param.OldValue == ProtectUstavkaUnitType.Nominal)
						{
							if (item.ProtectType == CZGProtectType.Protect)
								ustavkaUnit = ustavka.LZGUstavka.Unit.NominalName;
							else
							{
								switch ((item as CZGReactingBody).InputList[0].Binding.MeasurandType)
								{
									case VectorMeasurandType.Current:
										ustavkaUnit = "In";
										break;
									case VectorMeasurandType.Voltage:
										ustavkaUnit = "Un";
										break;
								}
							}
						}

						values[1] += $"{ustavka.Name}\n";
						values[2] += $"{ustavka.Value_Param.OldValue.ToString("F4")}\n";
						values[3] += $"{ustavkaUnit}\n";
					}

					tableData.Add(new[] { item.WorkState_Param.OldValue == CZGProtectWorkState.On ? "+" : "-", values[0], values[1], values[2], values[3] });
				}
			}

			// tableData was cleared before the protection block, so this is true only when
			// protections exist.
			if (tableData.Any())
				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));

			if (config.OffMatrix != null && config.OffMatrix.Count > 0)
			{
				tableData.Clear();
				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStrOffCircuit, 14, true, "Courier New", 1);
				tableData.Add(new[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Label, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_LabelName });

				// Null short names or names become empty cells.
				var offMatrixCircuits = config.OffMatrix.Select(offCircuit => new[] { offCircuit.ShortName, offCircuit.Name }).Cast<IList<string>>().ToList();

				for (int i = 0; i < offMatrixCircuits.Count; i++)
				{
					var row = new List<string>();
					foreach (var val in offMatrixCircuits[i])
					{
						if (val ==null)
							row.Add("");
						else
							row.Add(val);
					}

					tableData.Add(row);
				}
				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));

				tableData.Clear();
				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_MatrixOff, 14, true, "Courier New", 1);

				List<ICzgImos> imosUsedByOffMatrix = new List<ICzgImos>();
				imosUsedByOffMatrix.Clear();
				// Only the inputs that GetImosUsedByOffMatrix returns get a row. There is one
				// column per off-circuit.
				imosUsedByOffMatrix.AddRange(config.Matrix.GetImosUsedByOffMatrix());

				var head = new List<string>(new[] { "#", Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_LabelName });
				foreach (var offCircuit in config.OffMatrix)
				{
					head.Add(offCircuit.ShortName);
				}
				tableData.Add(head);

				foreach (ICzgImos imOs in imosUsedByOffMatrix)
				{
					IList<string> row = new List<string>(new[] { "I" + (imOs.Index + 1) });
					row.Add(imOs.Name);
					foreach (var offCircuit in config.OffMatrix)
					{
						// The three matrix states become an empty cell, "+" or "?". Any other
						// value adds no cell, which shortens that row.
						switch (config.OffMatrix.GetValue(imOs, offCircuit))
						{
							case CZGOffMatrixValue.False:
								row.Add("");
								break;
							case CZGOffMatrixValue.True:
								row.Add("+");
								break;
							case CZGOffMatrixValue.ThirdState:
								row.Add("?");
								break;
						}
					}
					tableData.Add(row);
				}

				var entireMatrixTable = CreateTable(document, tableData);

				document.InsertTable(entireMatrixTable);
				currentParagraph = null;
			}

			// The switch and delay sections are appended directly to the main document, after all
			// the tables above.
			SwitchResReport(document, config);

			DTReport(document, config);

			try
			{
				document.Save();
			}
			catch (UnauthorizedAccessException)
			{
				throw;
			}
			catch
			{
				if (System.IO.File.Exists(fileName)) System.IO.File.Delete(fileName);
				throw;
			}
		}
		#endregion

		/// <summary>
		/// Builds the report for the newer configuration model. groupIndex selects which setting
		/// group supplies the delay, element, protection and off-matrix values. The
		/// settings-difference section is added only when groupIndex is the active group.
		/// </summary>
		public void GenerateReport2(CzgConfig2 config, string fileName, int groupIndex = 0)
		{
			List<IList<string>> tableData = new List<IList<string>>();

			DocX document = DocX.Create(fileName);

			document.PageLayout.Orientation = Orientation.Landscape;

			Melrevio.CzgServices.Reports_v6.DocxTable.SetDocumentMargins(document, 36, 36, 36, 36);

			AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Title, 24, true, "Courier New", 0);

			tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_CreationDate, DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture) });

			tableData.AddRange(config.GetClientReport().Select(record => new string[] { record.Key, record.Value }));

			if (config.CzgVersion < (CZGVersion)"4.5.0.7")
				tableData.Add(new string[] { string.Format(Properties.Resources.TerminalSettingsTxtReportGenerator_GenerateReport2_ActiveSettingSet, ""), ActiveSetting != null ? ActiveSetting.ToString() : string.Empty });
			else
				tableData.Add(new string[] { string.Format(Properties.Resources.TerminalSettingsTxtReportGenerator_GenerateReport2_ActiveSettingSet, ""), config.SettingSuiteList.Count > 1 ? config.SettingSuiteList[config.SettingSuiteList.ActiveSettingsIndex].Name : "0" });

			if (!string.IsNullOrEmpty(ServVersion?.ToString()))
				tableData.Add(new string[] { Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_ServerVersion, ServVersion.ToString() });

			tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SettingsGenerationProgram, System.Windows.Forms.Application.ProductName });

			tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_GenaratorVersion, System.Windows.Forms.Application.ProductVersion });

			if (config.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.0.3.0")
			{
				tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_ConfigCreatedIn, config.User.OwnerUser.AppName });
				tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_GeneratorVer, config.User.OwnerUser.AppVersion });
				tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_User, config.User.OwnerUser.UserName });
			}

			// Device information rows are added only when SystemInfo is set. The temperature rows
			// depend on the sensors the configuration declares.
			if (SystemInfo != null)
			{
				tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_StructVersion, SystemInfo.FirstOrDefault(a => a.Key.Equals("StructVersion")).Value ?? string.Empty });
				tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_TurnOffTime, SystemInfo.FirstOrDefault(a => a.Key.Equals("TurnOffTime")).Value ?? string.Empty });
				tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_TurnOnTime, SystemInfo.FirstOrDefault(a => a.Key.Equals("TurnOnTime")).Value ?? string.Empty });
				tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_FreeMem, SystemInfo.FirstOrDefault(a => a.Key.Equals("MemSize")).Value ?? string.Empty });
				tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_AvailMem, SystemInfo.FirstOrDefault(a => a.Key.Equals("FreeMemory")).Value ?? string.Empty });
				tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_CFSize, SystemInfo.FirstOrDefault(a => a.Key.Equals("CFSize")).Value ?? string.Empty });
				tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_CFFreeMem, SystemInfo.FirstOrDefault(a => a.Key.Equals("FreeCFSpace")).Value ?? string.Empty });
				if (config.HasCPUTempSensor)
				{
					tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_CPUTemperature, SystemInfo.FirstOrDefault(a => a.Key.Equals("CPUTemperature")).Value ?? string.Empty });
				}
				if (config.HasBoardTempSensor)
				{
					tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_BoardTemperature, SystemInfo.FirstOrDefault(a => a.Key.Equals("BoardTemperature")).Value ?? string.Empty });
				}
				// The build version is VerCore joined by a dot to the "Revision" value. A missing
				// revision leaves nothing after the dot.
				tableData.Add(new string[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Версия_сборки_программы__, $"{config.VerCore}.{SystemInfo.FirstOrDefault(a => a.Key.Equals("Revision")).Value}" });
			}

			if (tableData.Any())
			{
				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SystemInformation, 14, true, "Courier New", 1);

				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
			}

			if (ServVersion != null)
			{
				tableData.Clear();
				if (Data != null)
				{
					// Only the first file's Version decides which header is used. The rows always
					// carry four cells: name, version, size and modification time.
					bool hasVersion = false;
					if (Data.Count > 0 && !string.IsNullOrEmpty(Data[0].Version)) hasVersion = true;
					foreach (TermFileVersionInfo item in Data)
					{
						tableData.Add(new List<string>() {item.Name,
						item.Version,
						item.Size.ToString(),
						item.ModifyTime.ToString("dd.MM.yyyy HH:mm:ss")});
					}

					if (tableData.Any())
					{
						AddText(document, "", 14, true, "Courier New", 1);
						AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SystemFilesInformation, 14, true, "Courier New", 1);

						if (hasVersion)
							tableData.Insert(0, new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_FileName,
							Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Version,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_FileSize,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_ModificationTime});
						else
							tableData.Insert(0, new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_FileName,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_FileSize,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_CreationTime});

						DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
					}

					tableData.Clear();

					// Unlike GenerateReport, the values are printed as they are, with one decimal,
					// and no scaling is applied.
					if (DspIdleTimes91 != null)
					{
						for (int i = 0; i < DspIdleTimes91.Count; i++)
						{
							tableData.Add(new List<string>() { i.ToString(), DspIdleTimes91[i].ToString("F1") });
						}
					}

					if (tableData.Any())
					{
						tableData.Insert(0, new List<string>()
						{
							Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SelectionNum,
							Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_DSPWaitTime
						});

						AddText(document, "", 14, true, "Courier New", 1);
						AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_DSP_Diagnostics, 14, true, "Courier New", 1);

						DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));

						if (DspIdleTimes91 != null && DspIdleTimes91.Count > 0)
						{
							var min = DspIdleTimes91.Min();
							var idx = DspIdleTimes91.IndexOf(min);
							AddText(document, string.Format(Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_MinSelectionNumber1, idx), 14, false, "Courier New", 1);
						}
					}
				}
			}

			tableData.Clear();

			// Параметры портов

			int portCount = config.Versions[CZGVersionType.CZG] < (CZGVersion)"4.4.0.0"
				? config.Soft.TerminalNetworkSettings.ComPorts.Count
				: config.SerialPorts.Count;

			for (int i = 0; i < portCount; i++)
			{
				tableData.Add(new List<string>
				{
					config.LZGConfig.InterfaceList[i].Name,
					config.Soft.TerminalNetworkSettings.NetworkAddress.ToString(),
					config.Versions[CZGVersionType.CZG] < (CZGVersion)"4.4.0.0"
						? config.Soft.TerminalNetworkSettings.ComPorts[i].Speed.ToString()
						: config.SerialPorts[i].PortSpeed.ToString()
				});
			}

			if (tableData.Any())
			{
				tableData.Insert(0, new List<string>()
				{
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Port,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_NetworkAddress,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Speed
				});

				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_LAN_Settings, 14, true, "Courier New", 1);

				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
			}

			tableData.Clear();
			tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_HardwareSynchronization,
				$"{(config.Soft.HardTimeSyncSettings.SyncEnabled ? Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_HWSyncAllowed : Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SyncForbidden)}" });

			if (config.Soft.HardTimeSyncSettings.SyncEnabled && config.Soft.HardTimeSyncSettings.SyncSignalSourceReceptCircuit != null)
			{
				tableData.Add(new List<string>()
				{
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_RecvChainNumber,
					config.Soft.HardTimeSyncSettings.SyncSignalSourceReceptCircuit.Name
				});

				switch (config.Soft.HardTimeSyncSettings.SyncSignalFixingEdge)
				{
					case HardwareSyncSignalEdge.Negative:
						tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Reaction,
							Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_OnFall});
						break;
					case HardwareSyncSignalEdge.Positive:
						tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Reaction,
							Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_OnFront});
						break;
				}

				tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_DelayTimeValue,
					config.Soft.HardTimeSyncSettings.TimeDelay.ToString()});
				tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_CalibrationValue,
					config.Soft.HardTimeSyncSettings.Calibration.ToString()});
			}

			if (config.InterfaceList.SyncInterface != null)
			{
				tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SoftwareSync,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_HWSyncAllowed});
				tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SyncAfter,
					config.InterfaceList.SyncInterface.Name});
				tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Correction,
					config.Soft.SoftTimeSyncSettings.TimeCorrection.ToString()});
			}
			else
				tableData.Add(new List<string>() {Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SoftwareSync,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SyncForbidden});

			if (tableData.Any())
			{
				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SyncParams, 14, true, "Courier New", 1);

				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
			}

			tableData.Clear();

			// The oscillography times are TimeSpans printed as total seconds. For example, 1.5 s
			// becomes "1.50".
			string value = config.Soft.OscillographySettings.TimeAfterCrash_Param.OldValue.TotalSeconds.ToString("F2");
			tableData.Add(new List<string>() { Properties.Resources.Melrevio_ARM_ReportStr62 + ":", value + Properties.Resources.Melrevio_ARM_ReportStr65 });

			value = config.Soft.OscillographySettings.TimeBeforeCrash_Param.OldValue.TotalSeconds.ToString("F2");
			tableData.Add(new List<string>() { Properties.Resources.Melrevio_ARM_ReportStr63 + ":", value + Properties.Resources.Melrevio_ARM_ReportStr65 });

			value = config.Soft.OscillographySettings.OscillogramsCount_Param.ToString();
			tableData.Add(new List<string>() { Properties.Resources.Melrevio_ARM_ReportStr64 + ":", value });

			if (tableData.Any())
			{
				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_OscParams, 14, true, "Courier New", 1);

				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
			}

			tableData.Clear();
			if (config.ChainList.Count > 0)
			{
				for (int i = 0; i < config.ChainList.Count; i++)
				{
					// Chain group names are stored in the terminal's encoding and converted to
					// Unicode before they are joined with the chain name.
					tableData.Add(new List<string>()
					{
						$"{i + 1}. {EncodingHelper.ConvertTerminalEncodingToUnicode(config.ChainList[i].ChainGroup.Name, config.Versions.CzgEncoding)} {config.ChainList[i].Name_Param.OldValue}",
						config.ChainList[i].Oscillography_Param.OldValue ? Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Yes : Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_No }
					);
				}

				if (tableData.Any())
				{
					tableData.Insert(0, new List<string>
					{
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_CircuitName,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Oscillographing
					});

					AddText(document, "", 14, true, "Courier New", 1);
					AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_OscillographingAnalogCircuits, 14, true, "Courier New", 1);

					DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
				}

			}

			tableData.Clear();

			// Время срабатывания формирователей импульса.
			if (config.LogicElements.Count(logicElement => logicElement is Delay) > 0)
			{
				foreach (var delay in config.LogicElements)
				{
					if (!(delay is Delay delayItem)) continue;

					switch (delayItem.DelayType_Param.OldValue)
					{
						case DelayType.Return:
							tableData.Insert(0, new List<string>()
							{
								delay.Name,
								delay.SettingValue_Param.GetOldValue(groupIndex).ToString("F3"),
								Properties.Resources.Melrevio_ARM_ReportStr13
							});
							break;
						case DelayType.Work:
							tableData.Insert(0, new List<string>()
							{
								delay.Name,
								delay.SettingValue_Param.GetOldValue(groupIndex).ToString("F3"),
								Properties.Resources.Melrevio_ARM_ReportStr14
							});
							break;
					}
				}
			}

			if (tableData.Any())
			{
				tableData.Insert(0, new List<string>{
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Name,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Value,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Type});

				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_DelayTime, 14, true, "Courier New", 1);

				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
			}

			tableData.Clear();

			if (config.LogicElements.Any(logicElement => logicElement is MonostableConstant))
			{
				foreach (var monostableConstant in config.LogicElements.Where(le => le is MonostableConstant).ToList())
				{
					if (!(monostableConstant is MonostableConstant monostableConstantItem)) continue;
					// Belonging is looked up in the "LE_Belonging" limit, using the element's
					// Belonging value as the index. Without that limit, every element is labelled
					// with the hard-logic resource text.
					var limit = (config.LZGConfig.LimitsList["LE_Belonging"] as LzgLimitEnumWithValue);
					var belonging = limit is null ? Melrevio.CzgServices.Properties.Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_жесткая_логика : limit.Values[(int)monostableConstantItem.Belonging].Name;
					tableData.Add(new List<string>()
					{
						monostableConstant.Name,
						monostableConstantItem.SettingValue_Param.GetValue(groupIndex).ToString(),
						belonging,
						monostableConstantItem.MonostableConstantType == MonostableConstantType.Interrupted
							? Melrevio.CzgServices.Properties.Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_с_прерыванием
							: Melrevio.CzgServices.Properties.Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_без_прерывания
					});
				}
			}

			if (tableData.Any())
			{
				tableData.Insert(0, new List<string>{
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Name1,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Value,
						Properties.Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Принадлежность,
						Properties.Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Тип});

				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Melrevio.CzgServices.Properties.Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Формирователи_импульсов__с_прерыванием_, 14, true, "Courier New", 1);

				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
			}

			tableData.Clear();

			// Время срабатывания счётчиков.
			if (config.LogicElements.Any(logicElement => logicElement is Melrevio.CZGLib.CZG2.Logic.Counter))
			{
				// Counters follow the same belonging lookup as the pulse formers, but have no type
				// column.
				foreach (var counter in config.LogicElements.OfType<Melrevio.CZGLib.CZG2.Logic.Counter>().ToList())
				{
					var limit = (config.LZGConfig.LimitsList["LE_Belonging"] as LzgLimitEnumWithValue);
					var belonging = limit is null ? Melrevio.CzgServices.Properties.Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_жесткая_логика : limit.Values[(int)counter.Belonging].Name;
					tableData.Add(new List<string>()
					{
						counter.Name,
						counter.SettingValue_Param.GetValue(groupIndex).ToString(),
						belonging
					});
				}
			}

			if (tableData.Any())
			{
				tableData.Insert(0, new List<string>{
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Name1,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Value,
						Properties.Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Принадлежность});

				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Melrevio.CzgServices.Properties.Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Счётчики, 14, true, "Courier New", 1);

				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
			}

			tableData.Clear();

			// Значения программных перемычек.
			if (config.LogicElements.Any(logicElement => logicElement is ProgramLining))
			{
				// A program lining shows "1" for any non-zero value in the group and "0" for zero.
				foreach (var programDelay in config.LogicElements.Where(le => le is ProgramLining))
				{
					tableData.Add(new List<string>()
					{
						programDelay.Name,
						programDelay.SettingValue_Param.GetOldValue(groupIndex) != 0 ? "1" : "0",
					});
				}
			}

			if (tableData.Any())
			{
				tableData.Insert(0, new List<string>{
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Name1,
						Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Value
						});

				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_ProgramLinings, 14, true, "Courier New", 1);

				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
			}


			// The ADC section title is printed even when there are no sensor blocks. Each sensor
			// block then gets its own titled table.
			int unitNumber = 0;
			AddText(document, "", 14, true, "Courier New", 1);
			AddText(document, Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_ADC_Coefficients, 14, true, "Courier New", 1);

			foreach (CzgSensorBlock2 unit in config.BlockList.OfType<CzgSensorBlock2>())
			{
				tableData.Clear();

				//Выводим заголовок #номер_идентификатор имя_макроса.
				AddText(document, string.Format(Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Unit,
					unitNumber + 1,
					unit.Name,
					unit.LzgBlock.Name), 14, true, "Courier New", 1);

				//Выводим шапку таблицы.
				tableData.Add(new[]
				{
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2___ADC_ChannelNum,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_ADC_Coef,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_ZeroOffset
				});

				//Выводим строки таблицы.
				int outputNumber = 0;

				// Each sensor output yields two consecutively numbered rows, precise first and
				// then rough. For example, output 1 gives rows 1 and 2, and output 2 gives rows 3
				// and 4.
				foreach (CzgSensorOutput2 output in unit.Outputs)
				{
					//Точные каналы АЦП.
					tableData.Add(new[]
					{
						(outputNumber++ + 1).ToString(),
						output.PreciseAdcChannelCoeff_Param.OldValue.ToString("F4"),
						output.PreciseAdcChannelZeroOffset_Param.OldValue.ToString("F0")
					});

					//Грубые каналы АЦП.
					tableData.Add(new[]
					{
						(outputNumber++ + 1).ToString(),
						output.RoughAdcChannelCoeff_Param.OldValue.ToString("F4"),
						output.RoughAdcChannelZeroOffset_Param.OldValue.ToString("F0")
					});
				}

				unitNumber++;

				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
				AddText(document, "", 14, true, "Courier New", 1);
			}

			tableData.Clear();
			if (config.ChainList.Count > 0)
			{
				AddText(document, Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_AnalogInputNominals, 14, true, "Courier New", 1);
				tableData.Add(new List<string>
				{
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Vector,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Nominal,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_CoeffTrans
				});

				for (int i = 0; i < config.ChainList.Count; i++)
				{
					tableData.Add(new List<string>
					{
						(i + 1) + ". " +config.ChainList[i].ChainGroup.Name +" "+ config.ChainList[i].Name_Param.OldValue,
						config.ChainList[i].Nominal.ToString("F4"),
						config.ChainList[i].Transformation.ToString("F2")
					});
				}

				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
			}

			// Инверсия тока на 180
			if (config.CzgVersion >= (CZGVersion)"4.5.0.9" && config.CzgVersion != (CZGVersion)"5.0.0.0" && config.CzgVersion != (CZGVersion)"5.0.0.1")
			{
				tableData.Clear();
				// Only real chains whose sensor output is a current input are listed.
				var reverseCurrentChainGroups = config.ChainList
					.Where(c => c.ChainGroup.ChainType == CzgChainType2.Real &&
								c.SensorOutput is CzgSensorOutput2 output &&
								output.LzgSensorOutput.Parameters.InputType == SensorInputType.Current).ToList();
				if (reverseCurrentChainGroups.Any())
				{
					// Rows keep each chain's position in the full ChainList, so the numbering can
					// skip chains that are not listed.
					for (int i = 0; i < config.ChainList.Count; i++)
					{
						if (!reverseCurrentChainGroups.Contains(config.ChainList[i])) continue;
						tableData.Add(new List<string>
						{
							(i + 1) + ". " + config.ChainList[i].ChainGroup.Name + " " + config.ChainList[i].Name_Param.OldValue,
							((CzgSensorOutput2)config.ChainList[i].SensorOutput).ReverseCurrent_Param.OldValue ? "1" : "0"
						});
					}

					if (tableData.Any())
					{
						tableData.Insert(0, new List<string>()
						{
							Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Vector,
							Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Value
						});

						AddText(document, "", 14, true, "Courier New", 1);
						AddText(document, Properties.Resources.ReverseCurrent180, 14, true, "Courier New", 1);

						DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
					}
				}
			}

			// The block hardware table needs ServVersion, like the other device-read sections.
			if (ServVersion != null)
			{
				tableData.Clear();

				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Units, 14, true, "Courier New", 1);

				AddText(document, $"{Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr67}: {(config.Checks.ChecksEnabled ? Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr68 : Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr69)}",
					10, true, "Courier New", 1);
				tableData.Add(new List<string>()
				{
					Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_MemMapParamName,
					Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr12,
					Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr70,
					Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Barcode,
					Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Code,
					Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2__Group_UnitNum,
					Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2__ModUnit,
					Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_BoardVersion,
					Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_LoaderVersion,
					Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_AK_Version
				});

				foreach (CzgBlock2 item in config.BlockList)
				{
					// Blocks with hardware data get ten cells. The loader version is printed in
					// hex. Blocks without data get three cells.
					if (BlockHardwareConfigurationDataList != null && item.Index < BlockHardwareConfigurationDataList.Count)
					{
						BlockHardwareConfigurationData data = BlockHardwareConfigurationDataList[item.Index];
						tableData.Add(new List<string>() {
							item.Name, item.LzgBlock.Name,
							item.CheckEnabled_Param.OldValue ? Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr68 : Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr69,
							data.BarCode.ToString(),
							data.Code.ToString(),
							data.BlockType2.ToString(),
							data.BlockSubType2.ToString(),
							data.CardVersion.ToString(),
							data.BlockLoaderVersion.ToString("X"),
							data.BlockAKVersion.ToString()
						});
					}
					else
					{
						tableData.Add(new List<string>() {
						item.Name, item.LzgBlock.Name,
							item.CheckEnabled_Param.OldValue ? Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr68 : Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr69
						});
					}
				}

				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));

				AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_UnitVer0, 8, true, "Courier New", 1);
				AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_UnitVer1, 8, true, "Courier New", 1);
			}

			// When all setting groups share one matrix, group 0 is read for the per-block tables.
			// The combined table below reads the same group.
			int matrixGroup = config.SettingSuiteList.CommonMatrixForAllSettingGroups ? 0 : groupIndex;

			tableData.Clear();

			var matrixBlocks = new List<CzgBlock2>();

			// Список блоков для коммутационной матрицы: блоки индикации и комбинированные блоки.
			if (config.Matrix.Count > 0)
			{
				// Indication blocks are added before binary output blocks. This order fixes the
				// column order in both matrix sections.
				matrixBlocks.AddRange(config.BlockList.GetBlocksOfType(LzgBlockType2.Module_Indication).ToArray());

				matrixBlocks.AddRange(config.BlockList.GetBlocksOfType(LzgBlockType2.Module_BinaryOutput).ToArray());

				AddText(document, "", 14, true, "Courier New", 1);
				AddText(document, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Matrix, 14, true, "Courier New", 1);

				IList<string> head1 = new List<string>()
				{
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_MatrixInputs,
					"",
					"",
					"", "",
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_ASU,
					"",
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_MatrixInputs_hex_
				};

				// An indication block adds one blank per LED column and any other block adds one.
				// The final RemoveAt makes the first row 7 + total columns, matching the second
				// row. For example, one three-column indication block plus one output block gives
				// 11 cells in each row.
				foreach (var matrixBlock in matrixBlocks)
				{
					if (matrixBlock.BlockType == LzgBlockType2.Module_Indication)
					{
						((LzgIndicationBlock)matrixBlock.LzgBlock).ColumnsCount.Times(() => head1.Add(""));
					}
					else
					{
						head1.Add("");
					}
				}

				head1.RemoveAt(head1.Count - 1);
				tableData.Add(head1);

				var head2 = new List<string>()
				{
					"N",
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_InputName1,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Registrator,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Oscilloscope,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Start,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Input,
					Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Fixation
				};

				foreach (var matrixBlock in matrixBlocks)
				{
					if (matrixBlock.BlockType == LzgBlockType2.Module_Indication)
					{
						CzgIndicationBlock block = matrixBlock as CzgIndicationBlock;
						int columnsCount = block.LzgBlock.ColumnsCount;
						string linePrefix = $"{matrixBlock.Name_Param}.";
						for (int j = 0; j < columnsCount; j++)
						{
							head2.Add(linePrefix + block.GetLedColumnName(j));
						}
					}
					else
						head2.Add((Properties.Resources.Melrevio_ARM_ReportStr31 + matrixBlock.Name_Param.OldValue).Trim()); // Отсекаем лишние символы, если не задано имя макроса.
				}

				tableData.Add(head2);

				// Коммутационная матрица
				for (int imosIndex = 0; imosIndex < config.Matrix.Count; imosIndex++)
				{
					var imos = config.Matrix[imosIndex].Imos;
					var row = new List<string>()
						{
							"I" + (imosIndex + 1),
							EncodingHelper.ConvertTerminalEncodingToUnicode(imos.Name, config.Versions.CzgEncoding),
							imos.RegistratorEvent?.RegistrationState.GetRegistration() == true ? "+" : " ",
							imos.Oscillography_Param.OldValue ? "+" : " ",
							imos.OscillographyStart0to1_Param.OldValue ? "+" : " ",
							imos.TransferingToAsu_Param.OldValue ? "+" : " ",
							imos.FixingInAsu_Param.OldValue ? "+" : " "
						};

					// Для каждого блока записываем битовую маску, соответствующую дискретам, на которые идёт выход.
					foreach (var matrixBlock in matrixBlocks)
					{
						// Для блоков индикации у нас не одно слово, а одно или несколько.
						if (matrixBlock.BlockType == LzgBlockType2.Module_Indication)
						{
							CzgIndicationBlock block = matrixBlock as CzgIndicationBlock;

							int columnsCount = block.LzgBlock.ColumnsCount;

							CzgOutputBlockMatrixRowValues blockMatrixValuers = config.Matrix[imosIndex].GetBlockMatrixValues(block);

							// Reads every bit of the block's row for matrixGroup into a flat list.
							// The LED columns then take consecutive slices of it.
							List<bool> matrixBits = 0.UpTo(blockMatrixValuers.BitsCount - 1).Select(x => blockMatrixValuers[matrixGroup, x]).ToList();

							for (int columnIndex = 0; columnIndex < columnsCount; columnIndex++)
							{
								int bitCount = block.LzgBlock.Columns[columnIndex].LedsCount;
								
								int matrixValue = 0;

								// The first bit of this column is the sum of the LED counts of all
								// earlier columns. For example, columns of 8, 8 and 4 LEDs put the
								// third column at bits 16–19.
								int bitCountSoFar = block.LzgBlock.Columns.TakeWhile((clmn, idx) => idx < columnIndex).Sum(x => x.LedsCount);

								for (int bitIndex = 0; bitIndex < bitCount; bitIndex++)
								{
									// Packs the column's bits into bits 0 and up of one value. For
									// example, true, false, true give 0x5, printed as
									// "0x00000005".
									matrixValue = matrixBits[bitCountSoFar + bitIndex]
										? matrixValue | (1 << bitIndex)
										: matrixValue & ~(1 << bitIndex);
								}

								row.Add("0x" + matrixValue.ToString("X8"));
							}
						}
						else if (matrixBlock.BlockType == LzgBlockType2.Module_BinaryOutput)
						{
							var blockValues = config.Matrix[imosIndex].GetBlockMatrixValues(matrixBlock as CzgDigitalBlock);
							// A binary output block shows one 16-bit word of the selected group as
							// four hex digits.
							row.Add("0x" + blockValues.GetUInt16(0, matrixGroup).ToString("X4"));
						}
					}
					tableData.Add(row);
				}

				var table1 = CreateTable(document, tableData);

				// Merged from right to left, as in GenerateReport, so the earlier column indexes
				// stay valid.
				table1.Rows[0].MergeCells(7, table1.ColumnCount - 1);
				table1.Rows[0].MergeCells(5, 6);
				table1.Rows[0].MergeCells(0, 1);

				document.InsertTable(table1);

				currentParagraph = null;

				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr35, 8, false, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr36, 8, false, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr37, 8, false, "Courier New", 1);
				AddText(document, "", 8, false, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr38, 8, false, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr39, 8, false, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr40, 8, false, "Courier New", 1);
			}

			tableData.Clear();
			if (config.BlockList.Count > 0)
			{
				// Indication blocks get one table per LED column. Binary output blocks get a
				// single table.
				foreach (CzgBlock2 matrixBlock in matrixBlocks)
				{
					switch(matrixBlock.BlockType)
					{
						case LzgBlockType2.Module_Indication:
							var indicationBlock = matrixBlock as CzgIndicationBlock;
							var columnCount = indicationBlock.LzgBlock.ColumnsCount;
							for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
							{
								tableData.Clear();

								// Сосчитаем число выводов.
								var numLedsPerColumn = indicationBlock.LzgBlock.Columns[columnIndex].LedsCount;

								var head1 = new List<string>()
								{
									Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_MatrixInputs,
									"",
									"","",
									"",
									Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_ASU,
									""
								};

								// This is the same offset as bitOffset below. It makes the header
								// numbers continue across columns, so after a first column of 8
								// LEDs, the second column starts at 9.
								int previousColumnsLedCount = 0;

								for (int i1 = 0; i1 < columnIndex; i1++)
								{
									previousColumnsLedCount += indicationBlock.LzgBlock.Columns[i1].LedsCount;
								}

								for (int i1 = 0; i1 < numLedsPerColumn; i1++) head1.Add((previousColumnsLedCount + i1 + 1).ToString());

								var head2 = new List<string>()
								{
									"N",
									Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_InputName,
									Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Registrator,
									Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Oscilloscope,
									Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Start,
									Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Input,
									Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Fixation
								};

								// The circuit range starts after the LEDs of all earlier columns,
								// like the bit offset below. Indices past
								// CircuitCount get a blank header.
								for (int i1 = previousColumnsLedCount; i1 < previousColumnsLedCount + numLedsPerColumn; i1++)
								{
									if (i1 > indicationBlock.CircuitCount - 1)
									{
										head2.Add(" ");
										continue;
									}
									if (indicationBlock.Circuits[i1].SignalSettingChangeEnabled_Param.OldValue)
									{
										if (indicationBlock.Circuits[i1].SignalFixing_Param.OldValue)
											head2.Add("S");
										else
											head2.Add("R");
									}
									else
										head2.Add("X");
								}

								tableData.Add(head1);
								tableData.Add(head2);


								for (int imosIndex = 0; imosIndex < config.Matrix.Count; imosIndex++)
								{
									var row = new List<string>();

									row.Clear();

									var imos = config.Matrix[imosIndex].Imos;
									row = new List<string>()
									{
										"I" + (imosIndex + 1),
										EncodingHelper.ConvertTerminalEncodingToUnicode(imos.Name, config.Versions.CzgEncoding),
										imos.RegistratorEvent.RegistrationState.GetRegistration()?"+":" ",
										imos.Oscillography_Param.OldValue?"+":" ",
										imos.OscillographyStart0to1_Param.OldValue?"+":" ",
										imos.TransferingToAsu_Param.OldValue?"+":" ",
										imos.FixingInAsu_Param.OldValue?"+":" "
									};

									var blockMatrixValuers = config.Matrix[imosIndex].GetBlockMatrixValues(matrixBlock as CzgDigitalBlock);
									List<bool> matrixBits = 0.UpTo(blockMatrixValuers.BitsCount - 1).Select(x => blockMatrixValuers[matrixGroup, x]).ToList();

									// Each column shows only its own slice of the block's bits,
									// starting after the LEDs of all earlier columns.
									int bitOffset = indicationBlock.LzgBlock.Columns.TakeWhile((clmn, idx) => idx < columnIndex).Sum(x => x.LedsCount);

									for (int bitIndex = bitOffset; bitIndex < bitOffset + numLedsPerColumn; bitIndex++)
									{
										row.Add(matrixBits[bitIndex] ? "+" : " ");
									}

									tableData.Add(row);
								}

								AddText(document, "", 14, true, "Courier New", 1);

								//Далее выводим имя макроса и 'Выведен: индикация.макроса'
								AddText(document, Properties.Resources.Melrevio_ARM_ReportStr41 + $"{matrixBlock.Name}.{indicationBlock.GetLedColumnName(columnIndex)}", 14, true, "Courier New", 1);

								var table1 = CreateTable(document, tableData);
								table1.Rows[0].MergeCells(5, 6);
								table1.Rows[0].MergeCells(0, 1);

								document.InsertTable(table1);

								currentParagraph = null;
							}
							break;

						case LzgBlockType2.Module_BinaryOutput:
							{
								tableData.Clear();
								AddText(document, "", 14, true, "Courier New", 1);
								AddText(document, $"{Properties.Resources.Melrevio_ARM_ReportStr41} {matrixBlock.Name}", 14, true, "Courier New", 1);

								var digitalBlock = matrixBlock as CzgDigitalOutputsBlock;
								var head1 = new List<string>()
								{
									Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_MatrixInputs,
									"",
									"",
									"", "",
									Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_ASU,
									""
								};

								// One column per circuit, numbered from 1. The letters use the
								// same S/R/X rule as indication circuits.
								for (int i1 = 0; i1 < digitalBlock.CircuitCount; i1++) head1.Add((i1 + 1).ToString());

								var head2 = new List<string>()
								{
									"N",
									Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_InputName,
									Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Registrator,
									Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Oscilloscope,
									Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Start,
									Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Input,
									Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Fixation
								};

								for (int i1 = 0; i1 < digitalBlock.CircuitCount; i1++)
								{
									if (digitalBlock.Circuits[i1].SignalSettingChangeEnabled_Param.OldValue)
									{
										if (digitalBlock.Circuits[i1].SignalFixing_Param.OldValue)
											head2.Add("S");
										else
											head2.Add("R");
									}
									else
										head2.Add("X");
								}

								tableData.Add(head1);
								tableData.Add(head2);

								for (int imosIndex = 0; imosIndex < config.Matrix.Count; imosIndex++)
								{
									var row = new List<string>();

									row.Clear();

									var imos = config.Matrix[imosIndex].Imos;
									row = new List<string>()
									{
										"I" + (imosIndex + 1),
										EncodingHelper.ConvertTerminalEncodingToUnicode(imos.Name, config.Versions.CzgEncoding),
										imos.RegistratorEvent.RegistrationState.GetRegistration() ? "+" : " ",
										imos.Oscillography_Param.OldValue ? "+" : " ",
										imos.OscillographyStart0to1_Param.OldValue ? "+" : " ",
										imos.TransferingToAsu_Param.OldValue ? "+" : " ",
										imos.FixingInAsu_Param.OldValue ? "+" : " "
									};

									for (int i1 = 0; i1 < digitalBlock.CircuitCount; i1++)
									{
										// Each circuit tests its own bit of the block's row.
										var blockValues = config.Matrix[imosIndex].GetBlockMatrixValues(digitalBlock as CzgDigitalBlock);
										// Circuits beyond the stored bit count are shown blank
										// instead of being read.
										if (i1 < blockValues.BitsCount && blockValues[matrixGroup, i1]) row.Add("+");

										else
											row.Add(" ");
									}

									tableData.Add(row);
								}

								var table1 = CreateTable(document, tableData);
								table1.Rows[0].MergeCells(5, 6);
								table1.Rows[0].MergeCells(0, 1);
								document.InsertTable(table1);
								currentParagraph = null;
							}
							break;
					}
				}

				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr35, 8, false, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr36, 8, false, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr37, 8, false, "Courier New", 1);
				AddText(document, "", 8, false, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr44, 8, false, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr45, 8, false, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr46, 8, false, "Courier New", 1);
				AddText(document, "", 8, false, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr38, 8, false, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr39, 8, false, "Courier New", 1);
				AddText(document, Properties.Resources.Melrevio_ARM_ReportStr40, 8, false, "Courier New", 1);
			}
			
			// The protection and off-matrix sections are built in a separate document and copied
			// into the main one with InsertDocument. The using block disposes the temporary
			// document afterwards.
			using (DocX protsDoc = DocX.Create(Path.Combine(_tempPath, ProtectionsMatrixTempFileName)))
			{
				protsDoc.PageLayout.Orientation = Orientation.Landscape;
				Melrevio.CzgServices.Reports_v6.DocxTable.SetDocumentMargins(protsDoc, 36, 36, 36, 36);

				tableData.Clear();
				if (config.ProtectList.Count > 0)
				{
					AddText(protsDoc, "", 14, true, "Courier New", 1);
					AddText(protsDoc, Properties.Resources.Melrevio_ARM_ReportStr47, 14, true, "Courier New", 1);

					tableData.Add(new[] { Properties.Resources.Melrevio_ARM_ReportStr48, Properties.Resources.Melrevio_ARM_ReportStr49, Properties.Resources.Melrevio_ARM_ReportStr50, Properties.Resources.Melrevio_ARM_ReportStr51, Properties.Resources.Melrevio_ARM_ReportStr52 });

					foreach (CzgProtect2 protectionItem in config.ProtectList)
					{
						string[] values = new string[] { "", "", "", "" };

						// The name is converted together with the "\n " suffix, so the bound
						// inputs that follow start on their own lines in the same cell.
						values[0] += EncodingHelper.ConvertTerminalEncodingToUnicode(protectionItem.Name + "\n ", config.Versions.CzgEncoding);

						for (int inputIindex = 0; inputIindex < protectionItem.InputCount; inputIindex++)
						{
							// Inputs are listed only when both a binding and its chain group
							// exist. Each shows the group name and its nominal with four decimals.
							if (protectionItem.Inputs[inputIindex].Binding != null && protectionItem.Inputs[inputIindex].Binding.ChainGroup != null)
								values[0] += $"{EncodingHelper.ConvertTerminalEncodingToUnicode(protectionItem.Inputs[inputIindex].Binding.ChainGroup.Name, config.Versions.CzgEncoding)}({protectionItem.Inputs[inputIindex].Binding.ChainGroup.Nominal_Param.OldValue:F4})\n ";
						}

						foreach (CzgProtectSetting2 protectSettings in protectionItem.Settings)
						{
							string protectSettingUnit = protectSettings.Unit.Name;
							if (protectSettings.UnitMode == Melrevio.CZGLib.LZG.Units.UnitMode.Nominal)
							{
								protectSettingUnit = protectSettings.Unit.NominalName;
							}

							values[1] += $"{protectSettings.Name}\n";
							values[2] += $"{protectSettings.Value_Param.GetOldValue(groupIndex).ToString("F4")}\n";
							values[3] += $"{protectSettingUnit}\n";
						}

						// Enabled and disabled protections are shown as " +" and " -", read for
						// the selected group.
						tableData.Add(new[] { protectionItem.ProtectEnabled_Param.GetOldValue(groupIndex) ? " +" : " -", values[0], values[1], values[2], values[3] });
					}
				}

				if (tableData.Any())
				{
					DocumentInsertTables(protsDoc, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(protsDoc, tableData));
				}


				if (config.OffMatrix != null && config.OffMatrix.Count > 0)
				{
					tableData.Clear();
					AddText(protsDoc, "", 14, true, "Courier New", 1);
					AddText(protsDoc, Properties.Resources.Melrevio_ARM_ReportStrOffCircuit, 14, true, "Courier New", 1);
					tableData.Add(new[] { Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Label, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_LabelName });

					var offMatrixCircuits = config.OffMatrix.Select(offCircuit => new[] { offCircuit.ShortName, offCircuit.Name }).Cast<IList<string>>().ToList();

					for (int i = 0; i < offMatrixCircuits.Count; i++)
					{
						var row = new List<string>();
						foreach (var val in offMatrixCircuits[i])
						{
							if (val == null)
								row.Add("");
							else
								row.Add(val);
						}

						tableData.Add(row);
					}
					DocumentInsertTables(protsDoc, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(protsDoc, tableData));

					tableData.Clear();
					AddText(protsDoc, "", 14, true, "Courier New", 1);
					AddText(protsDoc, Properties.Resources.Melrevio_ARM_MatrixOff, 14, true, "Courier New", 1);

					List<ICzgImos> imosUsedByOffMatrix = new List<ICzgImos>();
					imosUsedByOffMatrix.Clear();
					imosUsedByOffMatrix.AddRange(config.Matrix.GetImosUsedByOffMatrix());

					var head = new List<string>(new[] { "#", Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport_LabelName });
					foreach (var offCircuit in config.OffMatrix)
					{
						// An empty short name becomes a space, so the rotated header cell is not
						// empty.
						head.Add(string.IsNullOrEmpty(offCircuit.ShortName) ? " " : offCircuit.ShortName);
					}
					tableData.Add(head);

					foreach (ICzgImos imOs in imosUsedByOffMatrix)
					{
						IList<string> row = new List<string>(new[] { "I" + (imOs.Index + 1) });
						row.Add(EncodingHelper.ConvertTerminalEncodingToUnicode(imOs.Name, config.Versions.CzgEncoding));
						foreach (var offCircuit in config.OffMatrix)
						{
							// Off-matrix values are read for the selected setting group.
							switch (config.OffMatrix.GetValue(imOs, offCircuit, groupIndex))
							{
								case CZGOffMatrixValue.False:
									row.Add("");
									break;
								case CZGOffMatrixValue.True:
									row.Add("+");
									break;
								case CZGOffMatrixValue.ThirdState:
									row.Add("?");
									break;
							}
						}
						tableData.Add(row);
					}

					List<Table> entireMatrixTable = Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(protsDoc, tableData, 2, 44);
					foreach (Table t in entireMatrixTable)
					{
						// Each generated table has zero margins on its circuit columns and fixed
						// widths for the number, name and circuit columns. Its header cells are
						// rotated to read bottom to top.
						t.AutoFit = AutoFit.ColumnWidth;
						foreach (Novacode.Row r in t.Rows)
						{
							for (int j = 2; j < t.ColumnCount; ++j)
							{
								r.Cells[j].MarginLeft = r.Cells[j].MarginRight = r.Cells[j].MarginTop = r.Cells[j].MarginBottom = 0;
							}
						}
						
						Melrevio.CzgServices.Reports_v6.DocxTable.SetTableColumnWidth(t, 0, 855);
						Melrevio.CzgServices.Reports_v6.DocxTable.SetTableColumnWidth(t, 1, 2835);
						int maxLabelLength = 0;
						for (int j = 2; j < t.ColumnCount; ++j)
						{
							Melrevio.CzgServices.Reports_v6.DocxTable.SetTableCellTextDirection(t, 0, j, TableTextDirection.btLr);
							maxLabelLength = Math.Max(maxLabelLength, t.Rows[0].Cells[j].Paragraphs.First().Text.Length);
							Melrevio.CzgServices.Reports_v6.DocxTable.SetTableColumnWidth(t, j, 284);
						}
						// The header row height grows with the longest off-circuit label. For
						// example, a 6-character label gives 6 × 9 + 10 = 64.
						t.Rows[0].Height = maxLabelLength * 9 + 10;
					}

					DocumentInsertTables(protsDoc, entireMatrixTable);
				}

				// Copies the finished protection content into the main report at its current end.
				document.InsertDocument(protsDoc);
			}

			using (DocX comDoc = DocX.Create(System.IO.Path.Combine(_tempPath, SwitchesTempFileName)))
			{
				comDoc.PageLayout.Orientation = Orientation.Landscape;
				Melrevio.CzgServices.Reports_v6.DocxTable.SetDocumentMargins(comDoc, 36, 36, 36, 36);

				// The switch section is built in its own document and then appended.
				SwitchResReport(comDoc, config);

				document.InsertDocument(comDoc);
			}

			using (DocX diffDoc = DocX.Create(System.IO.Path.Combine(_tempPath, DTsBoardsDiffsTempFileName)))
			{
				diffDoc.PageLayout.Orientation = Orientation.Landscape;
				Melrevio.CzgServices.Reports_v6.DocxTable.SetDocumentMargins(diffDoc, 36, 36, 36, 36);

				DTReport(diffDoc, config);

				tableData.Clear();
				// Each Hirschmann parameter becomes a name/value row. An empty list adds no
				// section.
				foreach (CzgHirshmanParameter item in config.Hirschmann.Parameters)
				{
					tableData.Add(new string[] { item.Name, item.Value.ToString() });
				}

				if (tableData.Any())
				{
					AddText(diffDoc, "", 14, true, "Courier New", 1);
					AddText(diffDoc, Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Параметры_платы_резервирования_Ethernet, 14, true, "Courier New", 1);

					DocumentInsertTables(diffDoc, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(diffDoc, tableData));
				}

				// The settings-difference table is added only when the report is for the active
				// group.
				if (groupIndex == config.SettingSuiteList.ActiveSettingsIndex)
					DifferenceSettings(diffDoc, config, config.Versions.CzgEncoding);

				document.InsertDocument(diffDoc);
			}

			try
			{
				document.Save();
			}
			catch (UnauthorizedAccessException)
			{
				throw;
			}
			catch
			{
				if (File.Exists(fileName)) File.Delete(fileName);
				throw;
			}
			finally
			{
				// The document is disposed and a forced full collection runs whether Save succeeds
				// or throws.
				document?.Dispose();
				GC.Collect(2, GCCollectionMode.Forced);
			}
		}

		/// <summary>
		/// Lists the delay times of input blocks, and for the newer model also those of output
		/// blocks. Consecutive receptor circuits of one block form one table whose rows are
		/// numbered from DT1. A block whose circuits are not contiguous gets more than one table.
		/// </summary>
		private void DTReport(DocX document, CzgConfigBase cfg)
		{
			if (document is null || cfg is null) return;

			AddText(document, "", 14, true, "Courier New", 1);
			AddText(document, Properties.Resources.BlocksDelayTimes, 14, true, "Courier New", 0);

			List<IList<string>> tableData = new List<IList<string>>();

			if (cfg is CZGConfig)
			{
				var cfg1 = cfg as CZGConfig;
				// With no receptor circuits, only the section title is written.
				if (cfg1.BlockList.ReceptCircuits.Count == 0) return;
				CZGBlock prevblock = null;
				CZGBlock block = null;
				int i = 1;
				for (int j = 0; j < cfg1.BlockList.ReceptCircuits.Count; j++)
				{
					block = cfg1.BlockList.ReceptCircuits[j].Block;
					// A new block flushes the previous block's table, prints a heading with the
					// block names and restarts the numbering. For example, circuits of blocks A,
					// A, B give a table A with DT1 and DT2, then a table B with DT1.
					if (block != prevblock)
					{
						i = 1;
						if (tableData.Count > 0) DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
						prevblock = block;
						AddText(document, "", 14, true, "Courier New", 1);
						AddText(document, string.Format(Melrevio.CzgServices.Properties.Resources.InputBlockDelayTimes, block.Name, block.LzgName), 14, true, "Courier New", 1);
						tableData.Clear();
						tableData.Add(new[] { "N", Melrevio.CzgServices.Properties.Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Имя, Melrevio.CzgServices.Properties.Resources.DTOper, Melrevio.CzgServices.Properties.Resources.DTReturn });
					}

					tableData.Add(new[] {
				Properties.Resources.DT+i++,
				cfg1.BlockList.ReceptCircuits[j].Name,
				cfg1.BlockList.ReceptCircuits[j].WorkDtValueInMs.ToString() ,
				cfg1.BlockList.ReceptCircuits[j].ReturnDtValueInMs.ToString() });
				}

				// The last block's table is flushed after the loop, because the loop only writes a
				// table when the block changes.
				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
			}
			else if (cfg is CzgConfig2 cfg2)
			{
				if (cfg2.BlockList.ReceptCircuits.Count == 0) return;
				ICzgBlock prevblock = null;
				ICzgBlock block = null;
				int i = 1;
				for (int j = 0; j < cfg2.BlockList.ReceptCircuits.Count; j++)
				{
					block = cfg2.BlockList.ReceptCircuits[j].Owner;
					if (block != prevblock)
					{
						i = 1;
						if (tableData.Count > 0) DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
						prevblock = block;
						AddText(document, "", 14, true, "Courier New", 1);
						AddText(document, string.Format(Melrevio.CzgServices.Properties.Resources.InputBlockDelayTimes, block.Name, block.LzgName), 14, true, "Courier New", 1);
						tableData.Clear();
						tableData.Add(new[] { "N", Melrevio.CzgServices.Properties.Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Имя, Melrevio.CzgServices.Properties.Resources.DTOper, Melrevio.CzgServices.Properties.Resources.DTReturn });
					}

					// The newer model stores delays as TimeSpans, which are printed as total
					// milliseconds.
					tableData.Add(new[] {
				Properties.Resources.DT+i++,
				cfg2.BlockList.ReceptCircuits[j].Name,
				cfg2.BlockList.ReceptCircuits[j].WorkDt.TotalMilliseconds.ToString() ,
				cfg2.BlockList.ReceptCircuits[j].ReturnDt.TotalMilliseconds.ToString() });
				}

				DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));

                // Each real digital output block gets its own table with return delays only.
                var outputBlocks = cfg2.BlockList.GetRealDigitalOutputsBlocks;
				foreach (CzgDigitalBlock digOutB in outputBlocks)
				{
					AddText(document, "", 14, true, "Courier New", 1);
					AddText(document, string.Format(Melrevio.CzgServices.Properties.Resources.OutputBlockDelayTimes, digOutB.Name, digOutB.LzgName), 14, true, "Courier New", 1);
					tableData.Clear();
					tableData.Add(new[] { "N", Melrevio.CzgServices.Properties.Resources.CzgConfigUstavkaTxtReportGenerator_GenerateReport2_Имя, Melrevio.CzgServices.Properties.Resources.DTReturn });

					i = 1;

					// Only relay circuits are listed, numbered from DT1 within each block.
					foreach (CzgRelayBlockCircuit relayBlockCircuit in digOutB.Circuits.OfType<CzgRelayBlockCircuit>())
					{
						tableData.Add(new[] {
						  Properties.Resources.DT+i++,
						  relayBlockCircuit.Name,
						  relayBlockCircuit.ReturnDt.TotalMilliseconds.ToString() });
					}

					DocumentInsertTables(document, Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData));
				}
			}
		}

		private void DifferenceSettings(DocX document, CzgConfigBase cfg, Encoding encoding)
		{
			if (document is null) return;
			if (cfg.CzgVersion < (CZGVersion)"4.5.0.7") return;
			var groupsCount = (cfg as Melrevio.CZGLib.CZG2.CzgConfig2).SettingsGroupCount;
			if (groupsCount < 2) return;
			DifferenceSettingsViewModel differenceSettings = new DifferenceSettingsViewModel(cfg as CzgConfig2);
			differenceSettings.UpdateProperties();

			var parameters = differenceSettings.Parameters;
			if (!parameters.Any()) return;

			List<string> header = new List<string>()
			{
				  Melrevio.CzgServices.Properties.Resources.DifferenceSettingsView_Parameter
			};

			AddText(document, "", 14, true, "Courier New", 1);
			AddText(document, Melrevio.CzgServices.Properties.Resources.DifferenceSettingsView_DifferencesInSettingGroups, 14, true, "Courier New", 1);

			var tableData = new List<IList<string>>();

			int columnsCount = Melrevio.CZGLib.Features.MaxPageSettingsCount;
			// Group columns are split into chunks of MaxPageSettingsCount. For example, 10 columns
			// at 4 per chunk give ceil(2.5) = 3 chunks of 4, 4 and 2.
			int numberOfRepeats = (int)Math.Ceiling((decimal)differenceSettings.ColumnNames.Count / columnsCount);

			Enumerable.Range(0, numberOfRepeats).Each(number =>
			{
				IEnumerable<string> tempColumnNames = differenceSettings.ColumnNames.Skip(columnsCount * number).Take(columnsCount);

				// header is reassigned for every chunk. After the loop it holds the last chunk's
				// header, and its Count sets the merge width used below.
				header = new List<string>()
				{
				  Melrevio.CzgServices.Properties.Resources.DifferenceSettingsView_Parameter
				};

				header.AddRange(tempColumnNames);

				header.Add(Melrevio.CzgServices.Properties.Resources.DifferenceSettingsView_Units);
				header.Add(Melrevio.CzgServices.Properties.Resources.DifferenceSettingsView_Description);

				tableData.Add(header);

				// The group and subgroup trackers reset at each chunk, so every chunk repeats its
				// group heading rows.
				string groupName = string.Empty;
				string subGroupName = string.Empty;
				for (int i = 0; i < parameters.Count; ++i)
				{
					if (parameters[i].Group != groupName)
					{
						// Group and subgroup headings are one-cell rows. The merge pass below
						// recognises them by this single cell.
						tableData.Add(new List<string>() { parameters[i].Group });
						groupName = parameters[i].Group;
					}

					if (parameters[i].SubGroupObject != null && parameters[i].GetSubGroupName() != subGroupName)
					{
						subGroupName = parameters[i].GetSubGroupName();
						tableData.Add(new List<string>() { subGroupName });
					}

					List<string> row = new List<string>()
					{
						EncodingHelper.ConvertTerminalEncodingToUnicode(parameters[i].Name, encoding)
					};

					// Boolean values are shown as 1 or 0. The index is the group's overall number,
					// not the position within the chunk.
					row.AddRange(tempColumnNames.Select((c, index) => parameters[i].GetValue(columnsCount * number + index) is bool ? (((bool)parameters[i].GetValue(columnsCount * number + index)) ? "1" : "0") : parameters[i].GetValue(columnsCount * number + index).ToString()));
					row.Add(parameters[i].Unit);
					row.Add(parameters[i].Description);
					tableData.Add(row);
				}

				// An empty row separates chunks. Its count of zero keeps it out of the merge pass.
				tableData.Add(new List<string>());
			});

			List<Table> differenceSettingsTable = Melrevio.CzgServices.Reports_v6.DocxTable.WriteDataToTable(document, tableData);

			// Строки заголовков групп объединяются в одну ячейку на всю ширину таблицы.
			Table table = differenceSettingsTable[0];
			for (int i = 0; i < tableData.Count; i++)
			{
				if (tableData[i].Count == 1)
				{
					// The merge runs only when the row has at least as many cells as the last
					// header.
					if (table.Rows[i].Cells.Count >= header.Count)
					{
						table.Rows[i].MergeCells(0, header.Count - 1);
						List<Paragraph> list = table.Rows[i].Paragraphs;
						// Works backwards through the row's paragraph list so removals do not
						// shift the entries still to visit, keeping only the first paragraph.
						for (int j = list.Count - 1; j > 0; j--)
						{
							Paragraph p = list[j];
							list.Remove(p);
						}
					}
				}
			}
			document.InsertTable(table);
		}

		/// <summary>
		/// Builds a table that is added to the document but not placed in it; callers place it with
		/// InsertTable. The column count comes from the first row, so tabledata must not be empty
		/// and every row needs at least that many cells. Extra cells in later rows are ignored.
		/// </summary>
		private Table CreateTable(DocX document, List<IList<string>> tabledata)
		{
			// Starts from a one-by-one table, then adds rows and columns until the table matches
			// the data size, and removes any surplus columns.
			Table table = document.AddTable(1, 1);

			int cols = tabledata[0].Count;
			int rows = tabledata.Count;

			while (table.RowCount < rows)
			{
				table.InsertRow();
			}
			while (table.ColumnCount < cols)
			{
				table.InsertColumn();
			}
			while (table.ColumnCount > cols)
			{
				table.RemoveColumn();
			}

			for (int c = 0; c < cols; c++)
			{
				for (int r = 0; r < rows; r++)
				{
					// Every cell's text is appended to its first paragraph in Courier New.
					table.Rows[r].Cells[c].Paragraphs.First().Append(tabledata[r][c]).Font(new System.Drawing.FontFamily("Courier New"));
				}
			}
			return table;
		}

		#region AddText
		/// <summary>
		/// Добавляет текст в текущий абзац или начинает новый абзац при смене жирности или выравнивания.
		/// </summary>
		/// <param name="document">Документ Word</param>
		/// <param name="text">Вставляемый текст</param>
		/// <param name="fontsize">Размер шрифта</param>
		/// <param name="bold">Жирный</param>
		/// <param name="fontname">Шрифт</param>
		/// <param name="alignment">Выравнивание в абзаце</param>
		private void AddText(DocX document, string text, double fontsize, bool bold, string fontname, int alignment)
		{
			// A new paragraph starts only when there is none, or when the bold flag or alignment
			// differs from the previous call. Font and size changes are not compared, so a
			// 14-point line followed by an 11-point line with the same bold and alignment share
			// one paragraph, separated by a newline.
			if (currentParagraph == null || curBoldSetting != bold || curAligmentSetting != alignment)
			{
				currentParagraph = document.InsertParagraph();
				curBoldSetting = bold;
				curAligmentSetting = alignment;
				// The alignment codes are 0 for centre, 1 for left and 2 for right. Any other
				// value keeps the paragraph's default alignment.
				switch (alignment)
				{
					case 0:
						currentParagraph.Alignment = Alignment.center;
						break;
					case 1:
						currentParagraph.Alignment = Alignment.left;
						break;
					case 2:
						currentParagraph.Alignment = Alignment.right;
						break;
				}

				currentParagraph.Append(text).Font(new System.Drawing.FontFamily(fontname)).FontSize(fontsize);
			}
			else
				currentParagraph.Append(System.Environment.NewLine + text).Font(new System.Drawing.FontFamily(fontname)).FontSize(fontsize);
			if (bold) currentParagraph.Bold();
		}

		/// <summary>
		/// This is null after any table insertion, which forces the next AddText to open a new
		/// paragraph below the table.
		/// </summary>
		private Paragraph currentParagraph;
		private bool curBoldSetting;
		private int curAligmentSetting;
		#endregion

		/// <summary>
		/// The temporary documents used by GenerateReport2 are named in the user's temp folder with
		/// these fixed file names.
		/// </summary>
		private readonly string _tempPath = Path.GetTempPath();
		private const string ProtectionsMatrixTempFileName = "ProtsMatrix.tmp";
		private const string SwitchesTempFileName = "Switches.tmp";
		private const string DTsBoardsDiffsTempFileName = "DTsBoardsDiffs.tmp";
	}
}
