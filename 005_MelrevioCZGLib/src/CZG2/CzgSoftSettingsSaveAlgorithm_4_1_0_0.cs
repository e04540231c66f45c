using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Melrevio.CZGLib.CZG2
{
	internal class CzgSoftSettingsSaveAlgorithm_4_1_0_0 : CzgComponentSaveAlgorithm<CzgSoftSettings2>
	{
		protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSoftSettings2 czgComponent)
		{
			IETALWriter documentWriter = componentWriter.DocumentWriter;
			string sectionName = componentWriter.SectionName;
			// Parts are opened in a fixed order here, and the load side looks each one up by its
			// section and key name.
			documentWriter.NewComponentPart(sectionName, "Oscill");
			this.SaveOscillographySettings(documentWriter, sectionName, "Oscill", czgComponent.OscillographySettings);
			documentWriter.NewComponentPart(sectionName, "Serial");
			this.SaveComPortsSettings(documentWriter, sectionName, "Serial", czgComponent.TerminalNetworkSettings);
			documentWriter.NewComponentPart(sectionName, "CountWaitModbus");
			this.SaveModbusComPortsDelays(documentWriter, sectionName, "CountWaitModbus", czgComponent.TerminalNetworkSettings);
			documentWriter.NewComponentPart(sectionName, "SinchTimeCorrection");
			this.SaveSoftTimeSyncSettings(documentWriter, sectionName, "SinchTimeCorrection", czgComponent.SoftTimeSyncSettings);
			documentWriter.NewComponentPart(sectionName, "PPS_Sinch");
			this.SaveHardTimeSyncSettings(documentWriter, sectionName, "PPS_Sinch", czgComponent.HardTimeSyncSettings);
			documentWriter.NewComponentPart(sectionName, "RemoteReset");
			this.SaveRemoteResetEnabled(documentWriter, sectionName, "RemoteReset", czgComponent.AsuSettings);
			documentWriter.NewComponentPart(sectionName, "Language");
			this.SaveCzgConfigLanguage(documentWriter, sectionName, "Language", czgComponent.LangSettings);
			documentWriter.NewComponentPart(sectionName, "Bit_Test");
			this.SaveTestRelay(documentWriter, sectionName, "Bit_Test", czgComponent);
			documentWriter.NewComponentPart(sectionName, "TCP_IP");
			this.SaveTerminalTcpIpSettings(documentWriter, sectionName, "TCP_IP", czgComponent.TerminalNetworkSettings.TcpIpSettings);
			// Entries from index 1 onward go to TCP_IP1, TCP_IP2 and so on, the keys the load side
			// reads for the ports it adds. This loop does not write index 0.
			if (czgComponent.TerminalNetworkSettings.EthernetPorts.Count > 1)
			{
				for (int i = 1; i < czgComponent.TerminalNetworkSettings.EthernetPorts.Count; i++)
				{
					this.SaveTerminalTcpIpSettings(documentWriter, sectionName, "TCP_IP" + i, czgComponent.TerminalNetworkSettings.EthernetPorts[i]);
				}
			}
			documentWriter.NewComponentPart(sectionName, "SleepModeTime");
			this.SaveSleepModeWaitTime(documentWriter, sectionName, "SleepModeTime", czgComponent);
			documentWriter.NewComponentPart(sectionName, "Flash");
			this.SaveFlashMemorySettings(documentWriter, sectionName, "Flash", czgComponent);
		}

		/// <summary>
		/// The parameter order must stay in step with LoadOscillographySettings. Each address list
		/// is preceded by its count, so the reader knows how many hex parameters come before the
		/// next count.
		/// </summary>
		protected virtual void SaveOscillographySettings(IETALWriter etalSaver, string componentName, string elementKey, CzgOscillographySettings oscillographySettings)
		{
			// Durations are written as total seconds, the unit the load side turns back into a
			// TimeSpan with FromSeconds.
			etalSaver.WriteElementParameter(componentName, elementKey, 0, oscillographySettings.TimeBeforeCrash.TotalSeconds);
			etalSaver.WriteElementParameter(componentName, elementKey, 1, oscillographySettings.MaximumCrashTime.TotalSeconds);
			etalSaver.WriteElementParameter(componentName, elementKey, 2, oscillographySettings.TimeAfterCrash.TotalSeconds);
			etalSaver.WriteElementParameter(componentName, elementKey, 3, oscillographySettings.OscillogramsCount);
			etalSaver.WriteElementParameter(componentName, elementKey, 4, oscillographySettings.OverwrittngOscillogramsAvailability);
			int paramIndex = 5;
			etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, oscillographySettings.OscillogramsWrittingDebugAddresses.Count);
			foreach (int writeAddress in oscillographySettings.OscillogramsWrittingDebugAddresses)
			{
				// X4 pads to at least four hex digits, so 16 is written as "0x0010" and 0x12345 as
				// "0x12345". Invariant culture keeps the formatting independent of the current
				// culture.
				string writeAddressHex = string.Format(CultureInfo.InvariantCulture, "0x{0:X4}", new object[]
				{
					writeAddress
				});
				etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, writeAddressHex);
			}
			etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, oscillographySettings.OscillogramsReadingDebugAddresses.Count);
			foreach (int readAddress in oscillographySettings.OscillogramsReadingDebugAddresses)
			{
				string readAddressHex = string.Format(CultureInfo.InvariantCulture, "0x{0:X4}", new object[]
				{
					readAddress
				});
				etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, readAddressHex);
			}
		}

		protected virtual void SaveComPortsSettings(IETALWriter etalSaver, string componentName, string elementKey, CzgTerminalNetworkSettings networkSettings)
		{
			// Positions 0 and 3 receive the constants 0 and 1, which the load side skips. Only
			// positions 1, 2 and 4 carry settings.
			etalSaver.WriteElementParameter(componentName, elementKey, 0, 0);
			etalSaver.WriteElementParameter(componentName, elementKey, 1, networkSettings.ComPorts[0].Speed);
			etalSaver.WriteElementParameter(componentName, elementKey, 2, networkSettings.NetworkAddress);
			etalSaver.WriteElementParameter(componentName, elementKey, 3, 1);
			etalSaver.WriteElementParameter(componentName, elementKey, 4, networkSettings.ComPorts[1].Speed);
		}

		protected virtual void SaveModbusComPortsDelays(IETALWriter etalSaver, string componentName, string elementKey, CzgTerminalNetworkSettings networkSettings)
		{
			etalSaver.WriteElementParameter(componentName, elementKey, 0, networkSettings.ComPorts[0].ModbusDelay);
			etalSaver.WriteElementParameter(componentName, elementKey, 1, networkSettings.ComPorts[1].ModbusDelay);
		}

		protected virtual void SaveRemoteResetEnabled(IETALWriter etalSaver, string componentName, string elementKey, CzgAsuSettings asuSettings)
		{
			etalSaver.NewComponentPart(componentName, elementKey);
			etalSaver.WriteElementParameter(componentName, elementKey, 0, asuSettings.RemoteResetEnabled);
		}

		protected virtual void SaveSoftTimeSyncSettings(IETALWriter etalSaver, string componentName, string elementKey, CzgSoftTimeSyncSettings2 softTimeSyncSettings)
		{
			// The cast truncates, so a correction of 12.7 ms is saved as 12 and reloads as 12 ms.
			etalSaver.WriteElementParameter(componentName, elementKey, 0, (int)softTimeSyncSettings.TimeCorrection.TotalMilliseconds);
		}

		protected virtual void SaveHardTimeSyncSettings(IETALWriter etalSaver, string componentName, string elementKey, CzgHardTimeSyncSettings2 hardTimeSyncSettings)
		{
			// IndexOf returns -1 for a circuit not in the list, so both no source and a circuit
			// missing from the list are written as 0. A circuit at position 2 is written as 3.
			int syncSourceCircuitIndex = (hardTimeSyncSettings.SyncSignalSourceReceptCircuit != null) ? hardTimeSyncSettings.Owner.Owner.BlockList.ReceptCircuits.IndexOf(hardTimeSyncSettings.SyncSignalSourceReceptCircuit) : -1;
			etalSaver.WriteElementParameter(componentName, elementKey, 0, syncSourceCircuitIndex + 1);
			etalSaver.WriteElementParameter(componentName, elementKey, 1, (int)hardTimeSyncSettings.SyncSignalFixingEdge);
			// These casts drop fractional milliseconds from the delay and the calibration.
			etalSaver.WriteElementParameter(componentName, elementKey, 2, (int)hardTimeSyncSettings.TimeDelay.TotalMilliseconds);
			etalSaver.WriteElementParameter(componentName, elementKey, 3, (int)hardTimeSyncSettings.Calibration.TotalMilliseconds);
			etalSaver.WriteElementParameter(componentName, elementKey, 4, hardTimeSyncSettings.SyncEnabled);
		}

		protected virtual void SaveCzgConfigLanguage(IETALWriter etalSaver, string componentName, string elementKey, CzgLangSettings czgLangSettings)
		{
			string value;
			// Any language outside the three listed is saved as "ru", which the load side reads
			// back as Russian.
			switch (czgLangSettings.Language)
			{
			case CzgConfigLanguage.Russian:
				value = "ru";
				break;
			case CzgConfigLanguage.English:
				value = "en";
				break;
			case CzgConfigLanguage.Spanish:
				value = "es";
				break;
			default:
				value = "ru";
				break;
			}
			etalSaver.WriteElementParameter(componentName, elementKey, 0, value);
		}

		protected virtual void SaveTestRelay(IETALWriter etalSaver, string componentName, string elementKey, CzgSoftSettings2 czgSoft)
		{
			int testRelayBlockIndex = -1;
			int testRelayMask = 0;
			// With no test relay, the block value is written as 0 and the mask as "0x0000", which
			// the load side reads as no relay.
			if (czgSoft.TestRelay != null)
			{
				testRelayBlockIndex = czgSoft.TestRelay.Owner.Index;
				// Output index 3 gives mask 8, written as "0x0008". The loader recovers the index
				// from the lowest set bit.
				testRelayMask = 1 << czgSoft.TestRelay.OutputIndex;
			}
			etalSaver.WriteElementParameter(componentName, elementKey, 0, testRelayBlockIndex + 1);
			etalSaver.WriteElementParameter(componentName, elementKey, 1, "0x" + testRelayMask.ToString("X4"));
		}

		protected virtual void SaveTerminalTcpIpSettings(IETALWriter etalSaver, string componentName, string elementKey, CzgTerminalTcpIpSettings terminalTcpIpSettings)
		{
			// Addresses are written in their text form, which the load side reads back as IP
			// addresses.
			etalSaver.WriteElementParameter(componentName, elementKey, 0, terminalTcpIpSettings.Address.ToString());
			etalSaver.WriteElementParameter(componentName, elementKey, 1, terminalTcpIpSettings.NetworkMask.ToString());
			etalSaver.WriteElementParameter(componentName, elementKey, 2, terminalTcpIpSettings.GatewayAddress.ToString());
		}

		protected virtual void SaveSleepModeWaitTime(IETALWriter czgSaver, string componentName, string elementKey, CzgSoftSettings2 czgComponent)
		{
			// This writes position 0 of SleepModeTime through the section and element writer
			// chain. The load side reads it back with a default of 600.
			czgSaver.WriteSection(componentName).WriteElement(elementKey).WriteParameter(0, czgComponent.SleepModeWaitTimeInSeconds);
		}

		protected virtual void SaveFlashMemorySettings(IETALWriter czgSaver, string componentName, string elementKey, CzgSoftSettings2 czgComponent)
		{
			// Flash is saved 1-based with 0 meaning none, matching the range check the load side
			// applies.
			czgSaver.WriteElementParameter(componentName, elementKey, 0, (czgComponent.Flash != null) ? (czgComponent.Flash.Index + 1) : 0);
		}
	}
}
