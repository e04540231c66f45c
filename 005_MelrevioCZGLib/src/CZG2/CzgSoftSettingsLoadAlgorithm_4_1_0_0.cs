using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using System;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;

namespace Melrevio.CZGLib.CZG2
{
	internal class CzgSoftSettingsLoadAlgorithm_4_1_0_0 : CzgComponentLoadAlgorithm2<CzgSoftSettings2>
	{
		protected override void LoadComponentData(IETALReader czgLoader, string sectionName, CzgSoftSettings2 czgComponent)
		{
			CzgConfig2 owner = czgComponent.Owner;
			// Each CPU Ethernet port after the first, and an indication block with Ethernet, adds
			// one port beyond the base TCP_IP element. For example, a CPU block with 3 ports plus
			// an Ethernet indication block gives 2 + 1 = 3 ports, read from TCP_IP1, TCP_IP2 and
			// TCP_IP3.
			int extraEthernetPortCount = 0;
			if (owner.BlockList.CpuBlock != null && owner.BlockList.CpuBlock.LzgBlock.EthernetPortsCount > 1)
			{
				extraEthernetPortCount += owner.BlockList.CpuBlock.LzgBlock.EthernetPortsCount - 1;
			}
			if (owner.BlockList.IndicationBlock != null && owner.BlockList.IndicationBlock.LzgBlock.HasEthernet)
			{
				extraEthernetPortCount++;
			}
			this.LoadOscillographySettings(czgLoader, sectionName, "Oscill", czgComponent.OscillographySettings);
			this.LoadTerminalTcpIpSettings(czgLoader, sectionName, "TCP_IP", czgComponent.TerminalNetworkSettings.TcpIpSettings);
			// The port just added is addressed as index i + 1, so this relies on EthernetPorts
			// holding exactly one entry before the loop. Key numbers start at 1 to match the keys
			// the save side writes.
			for (int i = 0; i < extraEthernetPortCount; i++)
			{
				czgComponent.TerminalNetworkSettings.EthernetPorts.Add(new CzgTerminalTcpIpSettings(czgComponent.TerminalNetworkSettings));
				this.LoadTerminalTcpIpSettings(czgLoader, sectionName, "TCP_IP" + (i + 1), czgComponent.TerminalNetworkSettings.EthernetPorts[i + 1]);
			}
			this.LoadModbusComPortsSettings(czgLoader, sectionName, "Serial", czgComponent.TerminalNetworkSettings);
			// Parameter 0 holds the Modbus delay of COM port 0 and parameter 1 that of COM port 1.
			this.LoadModbusComPortsDelays(czgLoader, sectionName, "CountWaitModbus", czgComponent.TerminalNetworkSettings);
			this.LoadSoftTimeSyncSettings(czgLoader, sectionName, "SinchTimeCorrection", czgComponent.SoftTimeSyncSettings);
			this.LoadHardTimeSyncSettings(czgLoader, sectionName, "PPS_Sinch", czgComponent.HardTimeSyncSettings);
			this.LoadRemoveResetEnabled(czgLoader, sectionName, "RemoteReset", czgComponent.AsuSettings);
			this.LoadCzgConfigLanguage(czgLoader, sectionName, "Language", czgComponent.LangSettings);
			this.LoadTestRelay(czgLoader, sectionName, "Bit_Test", czgComponent);
			this.LoadSleepModeWaitTime(czgLoader, sectionName, "SleepModeTime", czgComponent);
			this.LoadFlashMemorySettings(czgLoader, sectionName, "Flash", czgComponent);
		}

		/// <summary>
		/// Parameters 0 to 4 are fixed: three durations in seconds, the oscillogram count and the
		/// overwrite flag. After them come a count N, then N hex write addresses, then a count M,
		/// then M hex read addresses, with paramIndex moving through them. For write addresses
		/// {0x10, 0x20} and read {0x30}, parameter 5 is 2, parameters 6 and 7 are the addresses,
		/// parameter 8 is 1 and parameter 9 is the read address.
		/// </summary>
		protected virtual void LoadOscillographySettings(IETALReader czgLoader, string componentName, string elementKey, CzgOscillographySettings oscillographySettings)
		{
			oscillographySettings.TimeBeforeCrash = TimeSpan.FromSeconds(czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 0, 0.0));
			oscillographySettings.MaximumCrashTime = TimeSpan.FromSeconds(czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 1, 0.0));
			oscillographySettings.TimeAfterCrash = TimeSpan.FromSeconds(czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 2, 0.0));
			oscillographySettings.OscillogramsCount = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 3, 0);
			oscillographySettings.OverwrittngOscillogramsAvailability = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 4, true);
			int paramIndex = 5;
			int writeAddressCount = czgLoader.ReadElementParameterAsInt(componentName, elementKey, paramIndex++, 0);
			// Clearing first means the list ends up holding only the addresses this section lists,
			// with nothing left from earlier contents.
			oscillographySettings.OscillogramsWrittingDebugAddresses.Clear();
			for (int i = 0; i < writeAddressCount; i++)
			{
				string writeAddressHex = czgLoader.ReadElementParameterAsString(componentName, elementKey, paramIndex++, "0x0");
				// Convert.ToInt32 with base 16 accepts the "0x" prefix the save side writes, so
				// "0x0010" becomes 16, and a missing parameter falls back to "0x0", which gives 0.
				oscillographySettings.OscillogramsWrittingDebugAddresses.Add(Convert.ToInt32(writeAddressHex, 16));
			}
			int readAddressCount = czgLoader.ReadElementParameterAsInt(componentName, elementKey, paramIndex++, 0);
			oscillographySettings.OscillogramsReadingDebugAddresses.Clear();
			for (int j = 0; j < readAddressCount; j++)
			{
				string readAddressHex = czgLoader.ReadElementParameterAsString(componentName, elementKey, paramIndex++, "0x0");
				oscillographySettings.OscillogramsReadingDebugAddresses.Add(Convert.ToInt32(readAddressHex, 16));
			}
		}

		protected virtual void LoadTerminalTcpIpSettings(IETALReader czgLoader, string sectionName, string elementKey, CzgTerminalTcpIpSettings terminalTcpIpSettings)
		{
			// When an address parameter is absent, the fixed default given here is used instead.
			terminalTcpIpSettings.Address = czgLoader.ReadElementParameterAsIpAddress(sectionName, elementKey, 0, IPAddress.Parse("127.0.0.1"));
			terminalTcpIpSettings.NetworkMask = czgLoader.ReadElementParameterAsIpAddress(sectionName, elementKey, 1, IPAddress.Parse("255.255.255.0"));
			terminalTcpIpSettings.GatewayAddress = czgLoader.ReadElementParameterAsIpAddress(sectionName, elementKey, 2, IPAddress.Parse("255.255.255.0"));
			// The owning CzgConfig2 is found from the settings object, and without one no
			// interface is linked. Every port loaded here gets the first Ethernet interface of the
			// configuration, not a separate one per port.
			CzgConfig2 owner = OwnerHelper.GetOwner<CzgConfig2>(terminalTcpIpSettings);
			terminalTcpIpSettings.LinkedInterface = (owner == null) ? null : owner.InterfaceList.EthernetInterfaces.FirstOrDefault((CZGInterface e) => e.IsEthernet);
		}

		protected virtual void LoadModbusComPortsSettings(IETALReader czgLoader, string componentName, string elementKey, CzgTerminalNetworkSettings terminalNetworkSettings)
		{
			// Only parameters 1, 2 and 4 are read: port 0 speed, network address and port 1 speed.
			// The constants the save side writes at positions 0 and 3 are ignored here.
			terminalNetworkSettings.ComPorts[0].Speed = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 1, 0);
			terminalNetworkSettings.NetworkAddress = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 2, 0);
			terminalNetworkSettings.ComPorts[1].Speed = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 4, 0);
		}

		protected virtual void LoadModbusComPortsDelays(IETALReader czgLoader, string componentName, string elementKey, CzgTerminalNetworkSettings terminalNetworkSettings)
		{
			terminalNetworkSettings.ComPorts[0].ModbusDelay = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 0, 0);
			terminalNetworkSettings.ComPorts[1].ModbusDelay = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 1, 0);
		}

		protected virtual void LoadRemoveResetEnabled(IETALReader czgLoader, string componentName, string elementKey, CzgAsuSettings asuSettings)
		{
			asuSettings.RemoteResetEnabled = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 0, false);
		}

		protected virtual void LoadSoftTimeSyncSettings(IETALReader czgLoader, string componentName, string elementKey, CzgSoftTimeSyncSettings2 softSyncSettings)
		{
			// The correction is stored in milliseconds and may be fractional here, but the save
			// side truncates it to whole milliseconds.
			softSyncSettings.TimeCorrection = TimeSpan.FromMilliseconds(czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 0, 0.0));
		}

		protected virtual void LoadHardTimeSyncSettings(IETALReader czgLoader, string componentName, string elementKey, CzgHardTimeSyncSettings2 hardSync)
		{
			// The stored value is 1-based, with 0 meaning no source. So 0 becomes -1 and a null
			// circuit, while 3 selects ReceptCircuits[2].
			int syncSourceCircuitIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 0, 0) - 1;
			hardSync.SyncSignalSourceReceptCircuit = ((syncSourceCircuitIndex < 0) ? null : hardSync.Owner.Owner.BlockList.ReceptCircuits[syncSourceCircuitIndex]);
			// The edge is stored as the integer value of the enum.
			hardSync.SyncSignalFixingEdge = (HardwareSyncSignalEdge)czgLoader.ReadElementParameterAsInt(componentName, elementKey, 1, 0);
			hardSync.TimeDelay = TimeSpan.FromMilliseconds((double)czgLoader.ReadElementParameterAsInt(componentName, elementKey, 2, 0));
			hardSync.Calibration = TimeSpan.FromMilliseconds((double)czgLoader.ReadElementParameterAsInt(componentName, elementKey, 3, 0));
			hardSync.SyncEnabled = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 4, false);
		}

		protected virtual void LoadCzgConfigLanguage(IETALReader czgLoader, string componentName, string elementKey, CzgLangSettings czgLangSettings)
		{
			CzgConfigLanguage czgConfigLanguage = CzgConfigLanguage.Russian;
			string text = czgLoader.ReadElementParameterAsString(componentName, elementKey, 0, "ru");
            // An unknown or missing code falls back to Russian, the same fallback the save side
            // uses for an unknown language.
            switch (text)
            {
                case "ru":
                    czgConfigLanguage = CzgConfigLanguage.Russian;
                    break;
                case "en":
                    czgConfigLanguage = CzgConfigLanguage.English;
                    break;
                case "es":
                    czgConfigLanguage = CzgConfigLanguage.Spanish;
                    break;
                default:
                    czgConfigLanguage = CzgConfigLanguage.Russian;
                    break;
            }
            czgLangSettings.Language = czgConfigLanguage;
		}

		protected virtual void LoadTestRelay(IETALReader czgLoader, string sectionName, string elementKey, CzgSoftSettings2 czgSoft)
		{
			CzgRelayBlockCircuit czgRelayBlockCircuit = null;

            // Parameter 0 is a 1-based block position, so 0 gives -1. ElementAtOrDefault returns
            // null for that, for a position past the end, and the cast gives null for a block that
            // is not a CzgDigitalBlock; each of these leaves TestRelay null.
            int index = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 0, 0) - 1;
            CzgBlocksList2 blockList = czgSoft.Owner.BlockList;
            CzgDigitalBlock digitalBlock;
            if ((digitalBlock = blockList.ElementAtOrDefault(index) as CzgDigitalBlock) != null)
			{
				string text = czgLoader.ReadElementParameterAsString(sectionName, elementKey, 1, "0x0000");
				int testRelayBitMask = Convert.ToInt32(text, 16);
				if (testRelayBitMask != 0)
				{
					// The output is the lowest set bit among bits 0 to 15, so "0x0008" gives mask
					// 8 and output index 3. A zero mask leaves TestRelay null.
					int testRelayOutputIndex = Enumerable.Range(0, 16).First((int i) => (testRelayBitMask & 1 << i) != 0);
					// If the output at that index is not a CzgRelayBlockCircuit, the cast yields
					// null.
					czgRelayBlockCircuit = (digitalBlock.OutputBufferCircuits[testRelayOutputIndex] as CzgRelayBlockCircuit);
				}
			}
			czgSoft.TestRelay = czgRelayBlockCircuit;
		}

		/// <summary>
		/// The loaders above read CpuBlock, IndicationBlock, ReceptCircuits and digital blocks from
		/// the block list, so the block list must reach the Loaded state before this component
		/// loads.
		/// </summary>
		protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, CzgComponentLoadAlgorithmBase<CzgSoftSettings2, CzgConfig2>.IRequiredComponentForLoadAccepter required)
		{
			base.DefineComponentsRequiredForLoad(czgConfig, required);
			required.ComponentWithState(czgConfig.BlockList, CzgComponentLoadState.Loaded);
		}

		protected virtual void LoadSleepModeWaitTime(IETALReader czgLoader, string sectionName, string elementKey, CzgSoftSettings2 czgComponent)
		{
			// When the element is absent, the wait time defaults to 600 seconds.
			czgComponent.SleepModeWaitTimeInSeconds = czgLoader.Section(sectionName).Element(elementKey).ParameterAsInt(0, 600);
		}

		protected virtual void LoadFlashMemorySettings(IETALReader czgLoader, string sectionName, string elementKey, CzgSoftSettings2 czgComponent)
		{
			// The value is stored 1-based. A value of 0, a missing value, or a position beyond the
			// compact flash list all leave Flash null.
			int flashIndex = czgLoader.Section(sectionName).Element(elementKey).Parameter(0).AsInt(0) - 1;
			CompactFlashList compactFlashList = czgComponent.Owner.LZGConfig.CompactFlashList;
			if (flashIndex >= 0 && flashIndex < compactFlashList.Count)
			{
				czgComponent.Flash = compactFlashList[flashIndex];
			}
			else
			{
				czgComponent.Flash = null;
			}
		}
	}
}
