/*
 * Each public method lazily yields the rows of one report table as string arrays: usually a header
 * row of localized labels, then one row per data item. The values come from the `_config` object,
 * `Data` or `DspIdleTimes91`. Several methods choose columns or sources by version: the first from
 * the first `Data` entry, `CzgNS` from `IsVersionBelow4400`. Because these are iterators, their
 * null and empty checks run only when the result is enumerated, and an empty source yields no
 * rows, not even a header.
 */
using System;
using System.Collections.Generic;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG;
using Melrevio.CzgServices.DocxGenerator;
using Melrevio.CzgServices.Properties;
using Melrevio.CzgServices.Utils;

namespace Melrevio.CzgServices.Reports{
	/// <summary>
	///     Отчет терминала из docx
	/// </summary>
	public partial class DocxSettingReportCreator : DocxCreator{
		public IEnumerable<IEnumerable<string>> Melrevio_ARM_ReportS80_2() {
			if (Data == null || Data.IsEmpty()) {
				yield break;
			}
			// The column layout is chosen from the first entry alone. If its `Version` is empty,
			// every row gets three columns, even when later entries have versions. The header and
			// every data row must keep the same column count.
			bool version4400 = !String.IsNullOrEmpty(Data[0].Version);
			if (version4400){
				yield return new string[]{
					Resources.TerminalSettingsDocXReportGenerator_GenerateReport_FileName,
					Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Version,
					Resources.TerminalSettingsDocXReportGenerator_GenerateReport_FileSize,
					Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_ModificationTime
				};
			}
			else{
				yield return new string[]{
					Resources.TerminalSettingsDocXReportGenerator_GenerateReport_FileName,
					Resources.TerminalSettingsDocXReportGenerator_GenerateReport_FileSize,
					Resources.TerminalSettingsDocXReportGenerator_GenerateReport_CreationTime
				};
			}
			// Each row repeats the branch used for the header, so its width matches. `ModifyTime`
			// is written day-first with a 24-hour clock, for example 05.03.2021 14:07:09.
			foreach (TermFileVersionInfo item in Data){
				if (version4400){
					yield return new string[]{
						item.Name,
						item.Version,
						item.Size.ToString(),
						item.ModifyTime.ToString("dd.MM.yyyy HH:mm:ss")
					};
				}
				else{
					yield return new string[]{
						item.Name,
						item.Size.ToString(),
						item.ModifyTime.ToString("dd.MM.yyyy HH:mm:ss")
					};
				}
			}
		}

		public IEnumerable<IEnumerable<string>> Melrevio_ARM_ReportS82_3() {
			if (DspIdleTimes91 == null || DspIdleTimes91.IsEmpty()){
				yield break;
			}
			yield return new string[]{
				Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SelectionNum,
				Resources.TerminalSettingsDocXReportGenerator_GenerateReport_DSPWaitTime
			};
			// Rows are numbered from 0 here, unlike the chain table, which numbers from 1. Values
			// get one decimal in the current culture, for example 3 becomes "3.0".
			for (int i = 0; i < DspIdleTimes91.Count; i++){
				yield return new string[]{
					i.ToString(),
					DspIdleTimes91[i].ToString("F1")
				};
			}
		}

		public IEnumerable<IEnumerable<string>> CzgNS() {
			// Below version 4400 the port count comes from the network settings' `ComPorts`;
			// otherwise it comes from `SerialPorts`. The speed column below makes the same choice
			// per row. A count of zero yields no table.
			int comPortsCount = _config.IsVersionBelow4400() ? _config.Soft.TerminalNetworkSettings.ComPorts.Count : _config.SerialPorts.Count;
			if (comPortsCount == 0){
				yield break;
			}
			yield return new string[]{
				Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Port,
				Resources.TerminalSettingsDocXReportGenerator_GenerateReport_NetworkAddress,
				Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Speed
			};
			// The name column indexes `LZGConfig.InterfaceList` with the same `i`, so that list
			// needs at least `comPortsCount` entries. The network address is identical in every
			// row.
			for (int i = 0; i < comPortsCount; i++){
				yield return new string[]{
					_config.LZGConfig.InterfaceList[i].Name,
					_config.Soft.TerminalNetworkSettings.NetworkAddress.ToString(),
					(!_config.IsVersionBelow4400() ? _config.SerialPorts[i].PortSpeed.ToString() : _config.Soft.TerminalNetworkSettings.ComPorts[i].Speed.ToString())
				};
			}
		}

		public IEnumerable<IEnumerable<string>> Melrevio_ARM_ReportS84_5() {
			// This row is yielded unconditionally, so the table always has at least the hardware
			// and software sync status rows.
			yield return new string[]{
				Resources.TerminalSettingsDocXReportGenerator_GenerateReport_HardwareSynchronization,
				_config.Soft.HardTimeSyncSettings.SyncEnabled ? Resources.TerminalSettingsDocXReportGenerator_GenerateReport_HWSyncAllowed
				: Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SyncForbidden
			};
			// The circuit, edge, delay and calibration rows appear only when hardware sync is
			// enabled and a source circuit is set. Enabled without a circuit yields just the
			// status row.
			if (_config.Soft.HardTimeSyncSettings.SyncEnabled && _config.Soft.HardTimeSyncSettings.SyncSignalSourceReceptCircuit != null){
				yield return new string[]{
					Resources.TerminalSettingsDocXReportGenerator_GenerateReport_RecvChainNumber,
					_config.Soft.HardTimeSyncSettings.SyncSignalSourceReceptCircuit.Name
				};
				// Only `Negative` and `Positive` produce a reaction row; any other edge value
				// leaves that row out.
				switch (_config.Soft.HardTimeSyncSettings.SyncSignalFixingEdge){
					case HardwareSyncSignalEdge.Negative:
						yield return new string[]{
							Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Reaction,
							Resources.TerminalSettingsDocXReportGenerator_GenerateReport_OnFall
						};
						break;
					case HardwareSyncSignalEdge.Positive:
						yield return new string[]{
							Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Reaction,
							Resources.TerminalSettingsDocXReportGenerator_GenerateReport_OnFront
						};
						break;
				}
				yield return new string[]{
					Resources.TerminalSettingsDocXReportGenerator_GenerateReport_DelayTimeValue,
					_config.Soft.HardTimeSyncSettings.TimeDelay.ToString()
				};
				yield return new string[]{
					Resources.TerminalSettingsDocXReportGenerator_GenerateReport_CalibrationValue,
					_config.Soft.HardTimeSyncSettings.Calibration.ToString()
				};
			}
			// Software sync counts as enabled only when a sync interface is present; there is no
			// separate flag. If present, the interface name and the time correction follow.
			if (_config.InterfaceList.SyncInterface != null){
				yield return new string[]{
					Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SoftwareSync,
					Resources.TerminalSettingsDocXReportGenerator_GenerateReport_HWSyncAllowed
				};
				yield return new string[]{
					Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SyncAfter,
					_config.InterfaceList.SyncInterface.Name
				};
				yield return new string[]{
					Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Correction,
					_config.Soft.SoftTimeSyncSettings.TimeCorrection.ToString()
				};
			}
			else{
				yield return new string[]{
					Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SoftwareSync,
					Resources.TerminalSettingsDocXReportGenerator_GenerateReport_SyncForbidden
				};
			}
		}

		/// <summary>
		/// Exactly three rows, with no header. Times use the parameters' `OldValue` as seconds with
		/// two decimals plus a unit resource, so 1.5 s gives "1.50" followed by the suffix.
		/// </summary>
		public IEnumerable<IEnumerable<string>> Melrevio_ARM_ReportS86_7() {
			yield return new string[]{
				Resources.Melrevio_ARM_ReportStr62 + ":",
				_config.Soft.OscillographySettings.TimeAfterCrash_Param.OldValue.TotalSeconds.ToString("F2") + Resources.Melrevio_ARM_ReportStr65
			};
			yield return new string[]{
				Resources.Melrevio_ARM_ReportStr63 + ":",
				_config.Soft.OscillographySettings.TimeBeforeCrash_Param.OldValue.TotalSeconds.ToString("F2") + Resources.Melrevio_ARM_ReportStr65
			};
			yield return new string[]{
				Resources.Melrevio_ARM_ReportStr64 + ":",
				_config.Soft.OscillographySettings.OscillogramsCount_Param.ToString()
			};
		}

		public IEnumerable<IEnumerable<string>> Melrevio_ARM_Report12() {
			if (_config.ChainList.IsEmpty()){
				yield break;
			}
			yield return new string[]{
				Resources.TerminalSettingsDocXReportGenerator_GenerateReport_CircuitName,
				Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Oscillographing
			};
			// Numbering starts at 1. The chain group name is converted from the terminal encoding
			// given in `Versions.CzgEncoding`, then joined with the chain name. For example, i =
			// 0, group "G" and name "N" give "1. G N".
			for (int i = 0; i < _config.ChainList.Count; i++){
				yield return new string[]{
					(i + 1) + string.Format(
						". {0} {1}",EncodingHelper.ConvertTerminalEncodingToUnicode(_config.ChainList[i].ChainGroup.Name, _config.Versions.CzgEncoding)
						,_config.ChainList[i].Name_Param.OldValue
						),_config.ChainList[i].Oscillography_Param.OldValue ? Resources.TerminalSettingsDocXReportGenerator_GenerateReport_Yes : Resources.TerminalSettingsDocXReportGenerator_GenerateReport_No
				};
			}
		}
	}
}
