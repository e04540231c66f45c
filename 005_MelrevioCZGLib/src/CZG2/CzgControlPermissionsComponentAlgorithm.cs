/*
 * Loads and saves the control-permission list of a component. The layout is a useIpAddrList flag,
 * an ipAddrCount value, and then one block per entry named ip1, ip2 and so on, each holding seven
 * positional parameters plus a resource-backed name. The load and save classes must keep the same
 * parameter order and the same block numbering, or a saved file will not read back correctly.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Helpers;
using IPAddress = System.Net.IPAddress;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgControlPermissionLoadAlgorithm : CzgComponentLoadAlgorithm2<CzgControlPermissions>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, CzgControlPermissions component)
        {
            component.UseIpAddrList = czgLoader.ReadElementParameterAsBool(componentName, "useIpAddrList", 0, false);

			// With no stored count the default is 0, so the loop does not run and no permissions
			// are added.
			int ipAddrCount = czgLoader.ReadElementParameterAsInt(componentName, "ipAddrCount", 0, 0);
		    // Block numbers start at 1 to match the save side, which writes i + 1 for list
		    // position i.
		    for (int j = 1; j <= ipAddrCount; j++)
			{
				string ipComponentBlockName = string.Format("ip{0}", j);

				CzgControlPermission permission = new CzgControlPermission();
				permission.IpAddress = czgLoader.ReadElementParameterAsIpAddress(componentName, ipComponentBlockName, 0, IPAddress.Parse("0.0.0.0"));
				permission.ControlAllowed = czgLoader.ReadElementParameterAsBool(componentName, ipComponentBlockName, 1, false);
				permission.EthernetInterfaceIndex = czgLoader.ReadElementParameterAsInt(componentName, ipComponentBlockName, 2, 0);
				// The protocol mask is stored as hex text. An optional 0x or 0X prefix is stripped
				// first, so "0x0005" becomes "0005" and parses to 5.
				string protocolsString = czgLoader.ReadElementParameterAsString(componentName, ipComponentBlockName, 3, "0x0");
				if (protocolsString.StartsWith("0x", StringComparison.CurrentCultureIgnoreCase))
					protocolsString = protocolsString.Substring(2);

				int protocols = 0;
				// If the text is not valid hex, ProgramProtocolsAllowed is not assigned and keeps
				// whatever value the new permission already holds.
				if (int.TryParse(
					protocolsString, 
					System.Globalization.NumberStyles.HexNumber, 
					System.Globalization.CultureInfo.InvariantCulture, 
					out protocols))
				    permission.ProgramProtocolsAllowed = protocols;

				permission.ManagementLevel = czgLoader.ReadElementParameterAsBool(componentName, ipComponentBlockName, 4, false);
				permission.Name_Param.Ru = czgLoader.ReadElementParameterAsString(componentName, ipComponentBlockName, 5, string.Empty);
				permission.Name_Param.En = czgLoader.ReadElementParameterAsString(componentName, ipComponentBlockName, 6, string.Empty);
				// This runs after the plain Ru and En reads and uses the same slot 5 as the Ru
				// text, passing the whole Name_Param object.
				czgLoader.ReadElementNamedParameterFromResource(componentName, ipComponentBlockName, 5, string.Empty, permission.Name_Param);

			    component.AddIp(permission);
			}
        }
    }
    internal class CzgControlPermissionSaveAlgorithm : CzgComponentSaveAlgorithm<CzgControlPermissions>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgControlPermissions czgComponent)
        {
			IETALWriter czgSaver = componentWriter.DocumentWriter;
			string blockName = componentWriter.SectionName;

			czgSaver.NewComponentPart(blockName, "useIpAddrList");
            czgSaver.WriteElementParameter(blockName, "useIpAddrList", 0, czgComponent.UseIpAddrList);

			czgSaver.NewComponentPart(blockName, "ipAddrCount");
			// Count is written here so the loader's ipAddrCount loop recreates exactly this many
			// ip blocks.
			czgSaver.WriteElementParameter(blockName, "ipAddrCount", 0, czgComponent.Count);

			// A single part named "ip" is opened, while the parameters themselves go under the
			// per-entry names ip1..ipN.
			czgSaver.NewComponentPart(blockName, "ip");
			for (int i = 0; i < czgComponent.Count; i++)
			{
				string componentPartName = string.Format("ip{0}", i + 1);
				string ipAddress = czgComponent[i].IpAddress.ToString().RemoveLeadingZerosFromIpAddress();
				czgSaver.WriteElementParameter(blockName, componentPartName, 0, ipAddress);
				czgSaver.WriteElementParameter(blockName, componentPartName, 1, czgComponent[i].ControlAllowed);
				czgSaver.WriteElementParameter(blockName, componentPartName, 2, czgComponent[i].EthernetInterfaceIndex);
				// X4 pads the mask to at least four hex digits, so 5 is written as "0x0005". The
				// loader strips the prefix and parses this back.
				czgSaver.WriteElementParameter(blockName, componentPartName, 3, string.Format("0x{0:X4}", czgComponent[i].ProgramProtocolsAllowed));
				czgSaver.WriteElementParameter(blockName, componentPartName, 4, czgComponent[i].ManagementLevel);
				czgSaver.WriteElementParameter(blockName, componentPartName, 5, czgComponent[i].Name_Param.Ru);
				czgSaver.WriteElementParameter(blockName, componentPartName, 6, czgComponent[i].Name_Param.En);
				czgSaver.WriteElementNamedParameterToResource(blockName, componentPartName, 5, czgComponent[i].Name_Param);
			}
        }
    }
}
