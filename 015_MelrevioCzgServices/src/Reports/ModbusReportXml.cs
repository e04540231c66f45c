/*
 * Builds an XML map of a device's Modbus registers from a device configuration, for either of two
 * configuration series. CreateReport checks the series and calls one of two builders; each builder
 * casts the configuration, writes a Device root with fixed and configuration-derived addresses,
 * and then appends one Group element per signal category. Within a group, binary signals are
 * packed sixteen to a register, with a bit Offset, while Float signals take two registers each.
 * Each Signal also gets an EventGroup and EventNumber and an IsRegistered flag read from the
 * configuration's registrator. Groups that end up with no children are left out of the document.
 */
using System;
using System.Linq;
using System.Xml;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZG.Registrator;
using System.Xml.Xsl;
using System.Data;
using Melrevio.CZGLib.CZG.Matrix;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using Melrevio.CzgServices;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CzgServices.Reports_v6;
using Syrotec.AltFXtension;

namespace Melrevio.CzgServices.Reports
{
    /// <summary>
    /// Stateless report builder: every call makes a new XmlDocument, and nothing is shared between
    /// calls.
    /// </summary>
    public class ModbusReportXml
    {
        /// <summary>
        /// Sends series-100 configurations to CreateReportV100 and all others to CreateReportV200.
        /// Either builder returns null when the object is not the concrete configuration type it
        /// expects, so the caller gets null if the series and the runtime type disagree.
        /// </summary>
        public XmlDocument CreateReport(CzgConfigBase czgConfigBase)
        {
            if (czgConfigBase.CzgVersion.IsSeries100())
                return CreateReportV100(czgConfigBase);
            else
                return CreateReportV200(czgConfigBase);
        }

        /// <summary>
        /// Builds the report for non-100-series configurations. Start addresses for most groups
        /// come from ModbusDataDescription.ModBusAddresses, so signals in each group are numbered
        /// from their own base register. The user-data group uses each item's own address, and the
        /// switch-command group uses fixed bases.
        /// </summary>
        public XmlDocument CreateReportV200(CzgConfigBase czgConfigBase)
        {
            // A failed cast gives null rather than an exception, and no document is built.
            var czgConfig = czgConfigBase as CzgConfig2;

            if (czgConfig == null)
                return null;

            XmlDocument xmlDocument = new XmlDocument();
            // The declaration has to be the document's first child, so it is appended before the
            // root element.
            xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0",
                                                                     "UTF-8",
                                                                     null));
            var root = xmlDocument.CreateElement("Device");
            root.SetAttribute("ModbusAddress", czgConfig.Soft.TerminalNetworkSettings.NetworkAddress.ToString());
            root.SetAttribute("Name", czgConfig.Client.Name);
            root.SetAttribute("BcdTimeAddress", "4");
            root.SetAttribute("PointerResetAddress", "8");
            root.SetAttribute("AckAddress", "9");
            root.SetAttribute("AnalogPrepareAddress", "139");
            // A null map entry means there is no mapping, and the fixed fallback address is used
            // instead. Otherwise CodeLibMapIndex is 1-based, so it is reduced by one before
            // indexing CodeLibMap.
            var idx = czgConfig.LZGConfig.ModBusCodeLibMap[160];
            var codeLibBlock = idx != null ? czgConfig.LZGConfig.CodeLibMap[idx.CodeLibMapIndex - 1].Address : 2316;
            root.SetAttribute("EventCounterAddress", codeLibBlock.ToString());
            // Resolved the same way as the event counter: the map entry's 1-based index is used,
            // or the fixed fallback when the entry is null.
            idx = czgConfig.LZGConfig.ModBusCodeLibMap[161];
            codeLibBlock = idx != null ? czgConfig.LZGConfig.CodeLibMap[idx.CodeLibMapIndex - 1].Address : 2317;
            root.SetAttribute("RegistratorAddress", codeLibBlock.ToString());
            root.SetAttribute("OscReadAlgorithm", "2");
            root.SetAttribute("OscFolder", @"c:\oscill");
            // The root is attached before any group, so groups that are appended later become its
            // children in the order they are built.
            xmlDocument.AppendChild(root);
			
			// Supplies the start register for each group below. Every group resets the running
			// address variable to its own base instead of continuing from the previous group.
			var addr = Reports_v6.ModbusDataDescription.ModBusAddresses.From (czgConfig);
            var signalsGroup = xmlDocument.CreateElement("Group");
            signalsGroup.SetAttribute("Name", "Сигналы защит и приемные цепи");
            signalsGroup.SetAttribute("Path", "Измерения\\Дискретные сигналы\\Дискретные величины\\Выходы логики");

			// Bit packing: signal i lives in register base + i / 16 at bit i % 16. For example, i
			// = 35 gives base + 2, offset 3.
			var address = addr. ImosAddress; ;
            var binSignalList = czgConfig.Matrix.ImosList;

            for (int i = 0; i < binSignalList.Count; i++)
            {
                // The i > 0 guard keeps the first signal at the base register. After that, the
                // register advances exactly when the bit offset wraps back to 0.
                if (i > 0 && i % 16 == 0)
                    address++;

                var node = xmlDocument.CreateElement("Signal");
                node.SetAttribute("Name", binSignalList[i].Name);
                node.SetAttribute("SchemeName", binSignalList[i].Name);
                node.SetAttribute("Address", address.ToString());
                node.SetAttribute("AddressHex", "0x" + address.ToString("X4"));
                node.SetAttribute("Offset", (i % 16).ToString());
                node.SetAttribute("EventGroup", "2");
                node.SetAttribute("EventNumber", i.ToString());
                // A signal without a registrator event counts as not registered, thanks to the
                // null-conditional and the false fallback.
                node.SetAttribute("IsRegistered", (binSignalList[i].RegistratorEvent?.RegistrationState.GetRegistration() ?? false) ? "true" : "false");
                node.SetAttribute("Type", "Bit");
                signalsGroup.AppendChild(node);
            }

            // Omitting empty groups means a consumer cannot expect a fixed set of groups.
            if (signalsGroup.HasChildNodes) root.AppendChild(signalsGroup);


			signalsGroup = xmlDocument.CreateElement("Group");
			signalsGroup.SetAttribute("Name", "Выходные цепи");
			signalsGroup.SetAttribute("Path", "Измерения\\Дискретные сигналы\\Дискретные величины\\Состояние блоков\\Блок сигнализации + Блоки дискретных выходов");

			// Output circuits are packed per block. Each block starts on a fresh register, while
			// EventNumber k keeps counting across all blocks.
			address = addr.MatrixOutputsAddress;
			var blocks = czgConfig.BlockList.DigitalOutputCircuitBlockList.ToList ();
			int k = 0;
            // Example: a block of 20 circuits fills bits 0–15 of A and bits 0–3 of A+1, and the
            // next block then starts at A+2.
            for (int blockIndex = 0; blockIndex < blocks.Count; blockIndex++)
            {
                // A block's circuits are picked from the shared circuit list by reference to their
                // owner, so the order of names follows that shared list.
                var circuitNames = czgConfig.BlockList.DigitalOutputCircuits
                                                .Where(item => ReferenceEquals(item.Owner, blocks[blockIndex]))
                                                .Select(item => item.Name).ToList();

                for (int i = 0; i < circuitNames.Count; i++)
                {
                    // Inside a block, a register wraps every 16 circuits, just as in the other bit
                    // groups.
                    if (i > 0 && i % 16 == 0)
                        address++;

                    var node = xmlDocument.CreateElement("Signal");
                    node.SetAttribute("Name", circuitNames[i]);
                    node.SetAttribute("SchemeName", circuitNames[i]);
                    node.SetAttribute("Address", address.ToString());
                    node.SetAttribute("AddressHex", "0x" + address.ToString("X4"));
                    node.SetAttribute("Offset", (i % 16).ToString());
                    node.SetAttribute("EventGroup", "5");
                    // k is not reset per block, so event numbers run continuously over all output
                    // circuits in block order.
                    node.SetAttribute("EventNumber", k.ToString());
                    // Registration is taken from the i-th digital output circuit in the block's
                    // own Circuits list. This relies on that order matching the order of names
                    // gathered above. A null from Maybe counts as not registered.
                    var item = blocks[blockIndex].Circuits.OfType<CzgDigitalOutputBlockCircuit>()
                                                .ToList()[i].Maybe(x => x.RegistratratorEvent);
                    node.SetAttribute("IsRegistered", ((item != null) && item.RegistrationState.GetRegistration()) ? "true" : "false");
                    node.SetAttribute("Type", "Bit");
                    signalsGroup.AppendChild(node);
                    k++;
                }

                // Moves to a new register after each block, even when its last register was only
                // partly used. A block with no circuits still uses up one register.
                address++;
            }

            if (signalsGroup.HasChildNodes) root.AppendChild(signalsGroup);

            signalsGroup = xmlDocument.CreateElement("Group");
            signalsGroup.SetAttribute("Name", "Дискретные входы");
            signalsGroup.SetAttribute("Path", "Измерения\\Дискретные сигналы\\Приемные цепи\\Аппаратные дискретные входы");

            // Receiving blocks come first and combined blocks follow, which fixes the order of
            // both their registers and their event numbers.
            var blocksRc = czgConfig.BlockList.ReceptCircuitBlockList.ToList()
                                   .Concat(czgConfig.BlockList.CombiBlockList.ToList()).ToList();

            // When the supply-and-control block carries digital inputs, it goes in front, and
            // every other block shifts one register higher.
            if(czgConfig.BlockList.IsSupplyAndControlContainsDigitalInputs)
                blocksRc.Insert(0, czgConfig.BlockList.SupplyAndControlBlock);

            address = addr. ReceptCircuitsAddress;
            k = 0;
            // Each block here takes exactly one register, and nothing wraps at 16.
            foreach (var blockIndex in Enumerable.Range(0, blocksRc.Count))
            {
                var circuitNames = czgConfig.BlockList.ReceptCircuits
                                                .Where(item => ReferenceEquals(item.Owner, blocksRc[blockIndex]))
                                                .Select(item => item.Name).ToList();

                for (var i = 0; i < circuitNames.Count; i++)
                {
                    var node = xmlDocument.CreateElement("Signal");
                    node.SetAttribute("Name", circuitNames[i]);
                    node.SetAttribute("SchemeName", circuitNames[i]);
                    node.SetAttribute("Address", address.ToString());
                    node.SetAttribute("AddressHex", "0x" + address.ToString("X4"));
                    // Offset is the raw index within the block, so a block with more than 16
                    // circuits would produce offsets of 16 and above on the same register.
                    node.SetAttribute("Offset", i.ToString());
                    node.SetAttribute("EventGroup", "3");
                    node.SetAttribute("EventNumber", k.ToString());
                    // As with the outputs, registration relies on the i-th receiving circuit in
                    // the block's Circuits matching the i-th name gathered above.
                    var item = blocksRc[blockIndex].Circuits.OfType<CzgReceptBlockCircuit2>().ToArray()[i]
                                                   .Maybe(x => x.RegistratratorEvent);
                    node.SetAttribute("IsRegistered", ((item != null) && item.RegistrationState.GetRegistration()) ? "true" : "false");
                    node.SetAttribute("Type", "Bit");
                    k++;
                    signalsGroup.AppendChild(node);
                }

                // One register per block, whatever the number of circuits.
                address++;
            }

            if (signalsGroup.HasChildNodes) root.AppendChild(signalsGroup);

            signalsGroup = xmlDocument.CreateElement("Group");
            signalsGroup.SetAttribute("Name", "Ввод-вывод защит");
            signalsGroup.SetAttribute("Path", "Измерения\\Дискретные сигналы\\Дискретные величины\\Ввод-вывод защит");

            address = addr.ProtectsInOutAddress;
            var protects = czgConfig.ProtectList;
            // Event registration for the protection list is read from the registrator group named
            // "InOutProt", indexed by the same position as the protection list.
            var regGrpProtectInOut = czgConfig.Registrator["InOutProt"];

            for (int i = 0; i < protects.Count; i++)
            {
                if (i > 0 && i % 16 == 0)
                    address++;

                var node = xmlDocument.CreateElement("Signal");
                node.SetAttribute("Name", protects[i].Name);
                node.SetAttribute("SchemeName", protects[i].Name);
                node.SetAttribute("Address", address.ToString());
                node.SetAttribute("AddressHex", "0x" + address.ToString("X4"));
                node.SetAttribute("Offset", (i % 16).ToString());
                node.SetAttribute("EventGroup", "4");
                node.SetAttribute("EventNumber", i.ToString());
                // This assumes the registrator group has at least as many entries as ProtectList,
                // because it is indexed by the protection's position.
                node.SetAttribute("IsRegistered", regGrpProtectInOut[i].RegistrationState.GetRegistration() ? "true" : "false");
                node.SetAttribute("Type", "Bit");
                signalsGroup.AppendChild(node);
            }

            if (signalsGroup.HasChildNodes) root.AppendChild(signalsGroup);

            signalsGroup = xmlDocument.CreateElement("Group");
            signalsGroup.SetAttribute("Name", "Диагностика шкафа");
            signalsGroup.SetAttribute("Path", "");

            // The number of signals here comes from the registrator group "SSF" itself, not from a
            // separate list.
            address = addr.PswAddress;
            var regGrpMeasuring = czgConfig.Registrator["SSF"];

            for (int i = 0; i < regGrpMeasuring.EventCount; i++)
            {
                if (i > 0 && i % 16 == 0)
                    address++;
                var node = xmlDocument.CreateElement("Signal");
                node.SetAttribute("Name", regGrpMeasuring[i].Name);
                node.SetAttribute("SchemeName", regGrpMeasuring[i].Name);
                node.SetAttribute("Address", address.ToString());
                node.SetAttribute("AddressHex", "0x" + address.ToString("X4"));
                node.SetAttribute("Offset", (i % 16).ToString());
                node.SetAttribute("EventGroup", "6");
                node.SetAttribute("EventNumber", i.ToString());
                node.SetAttribute("IsRegistered", regGrpMeasuring[i].RegistrationState.GetRegistration() ? "true" : "false");
                // Three fixed positions get special Type values: index 0, index 30 and index 31,
                // which is the last bit of the second register. All other positions are plain
                // bits.
                if (i == 0)
                    node.SetAttribute("Type", "Working");
                else if (i == 30)
                    node.SetAttribute("Type", "Fault");
                else if (i == 31)
                    node.SetAttribute("Type", "Trigger");
                else
                    node.SetAttribute("Type", "Bit");

                signalsGroup.AppendChild(node);
            }

            if (signalsGroup.HasChildNodes) root.AppendChild(signalsGroup);

            signalsGroup = xmlDocument.CreateElement("Group");
            signalsGroup.SetAttribute("Name", "Аналоговые входы");
            signalsGroup.SetAttribute("Path", "Измерения\\Аналоговые величины");

            address = addr.AnalogInputsAddress;

            // The analog sheet model decides how many inputs are visible and how each signal is
            // named.
            var analogMeasurands = new Reports_v6.ModbusDataDescription.AnalogInputsSheetModel();
            analogMeasurands.Initialize(czgConfig);

            // Each visible input produces three signals, one for each typeIndex from 0 to 2, in
            // that order.
            foreach (int measureIndex in Enumerable.Range(0, analogMeasurands.AnalogInputVisibleCount))
                foreach (var typeIndex in Enumerable.Range(0, 3))
                {
                    var node = xmlDocument.CreateElement("Signal");
                    var signalName = analogMeasurands.GetAnalogInputSignalName(measureIndex, typeIndex);
                    node.SetAttribute("Name", signalName);
                    node.SetAttribute("SchemeName", signalName);
                    node.SetAttribute("Address", address.ToString());
                    node.SetAttribute("AddressHex", "0x" + address.ToString("X4"));
                    node.SetAttribute("EventGroup", "0");
                    node.SetAttribute("EventNumber", "0");
                    node.SetAttribute("IsRegistered", "false");
                    node.SetAttribute("Type", "Float");
                    // A Float takes two registers. With two visible inputs, the six signals sit at
                    // A, A+2, A+4, A+6, A+8 and A+10.
                    address += 2;
                    signalsGroup.AppendChild(node);
                }

            if (signalsGroup.HasChildNodes) root.AppendChild(signalsGroup);
            signalsGroup = xmlDocument.CreateElement("Group");
            signalsGroup.SetAttribute("Name", "Вычисляемые величины");
            signalsGroup.SetAttribute("Path", "Измерения\\Вычисляемые величины");

            // Calculated values are laid out one after another as two-register floats. k gives
            // each one its EventNumber.
            address = addr.CalcMeasurandsAddress;
            k = 0;
            foreach (var measuring in czgConfig.CalculatedMeasuringList)
            {
                var node = xmlDocument.CreateElement("Signal");
                node.SetAttribute("Name", measuring.Name);
                node.SetAttribute("SchemeName", measuring.Name);
                node.SetAttribute("Address", address.ToString());
                node.SetAttribute("AddressHex", "0x" + address.ToString("X4"));
                node.SetAttribute("EventGroup", "7");
                node.SetAttribute("EventNumber", k.ToString());
                node.SetAttribute("IsRegistered", ((measuring.RegistratratorEvent != null) && measuring.RegistratratorEvent.RegistrationState.GetRegistration()) ? "true" : "false");
                node.SetAttribute("Type", "Float");
                // The next calculated value starts two registers further on.
                address += 2;
                k++;
                signalsGroup.AppendChild(node);
            }

            if (signalsGroup.HasChildNodes) root.AppendChild(signalsGroup);

            signalsGroup = xmlDocument.CreateElement("Group");
            signalsGroup.SetAttribute("Name", "Флаги DSP");
            signalsGroup.SetAttribute("Path", "");

            address = addr.StateDSPAddress;
            var iterator = 0;
            var regGrpStateDSP = czgConfig.Registrator["StateDSP"];
            // Only registrator entries with ShowInARM are written, and they are packed densely, so
            // a hidden entry takes no bit position.
            foreach (var measuring in regGrpStateDSP.Where(r => r.ShowInARM))
            {
                var node = xmlDocument.CreateElement("Signal");
                node.SetAttribute("Name", measuring.Name);
                node.SetAttribute("SchemeName", measuring.Name);
                node.SetAttribute("Address", address.ToString());
                node.SetAttribute("AddressHex", "0x" + address.ToString("X4"));
                // iterator is the bit position within the current register. It restarts at 0 with
                // each new register, so Offset, EventNumber and Type all come from that position.
                node.SetAttribute("Offset", iterator.ToString());
                node.SetAttribute("EventGroup", "1");
                node.SetAttribute("EventNumber", iterator.ToString());
                node.SetAttribute("IsRegistered", measuring.RegistrationState.GetRegistration() ? "true" : "false");
                // The Type depends on the bit position in the register: 0, 8 and 9 get special
                // values and every other position is a plain bit.
                if (iterator == 0)
                    node.SetAttribute("Type", "Working");
                else if (iterator == 8)
                    node.SetAttribute("Type", "Fault");
                else if (iterator == 9)
                    node.SetAttribute("Type", "Trigger");
                else
                    node.SetAttribute("Type", "Bit");

                iterator++;
                // The register moves on after every sixteenth shown entry. The node just built
                // already has its address, so the next entry starts the new register at position
                // 0.
                if (iterator == 16)
                {
                    address++;
                    iterator = 0;
                }
                signalsGroup.AppendChild(node);
            }

            if (signalsGroup.HasChildNodes) root.AppendChild(signalsGroup);

            signalsGroup = xmlDocument.CreateElement("Group");
            signalsGroup.SetAttribute("Name", "Пользовательские данные");
            signalsGroup.SetAttribute("Path", "");

            var list = czgConfig.UserData.DataItems;
            for(int i = 0; i < list.Count; i++)
            {
                // Items whose DstType is zero or negative are skipped and get no Signal.
                if (list[i].DstType <= 0) continue;

                var node = xmlDocument.CreateElement("Signal");
                node.SetAttribute("Name", list[i].Name);
                node.SetAttribute("SchemeName", list[i].Name);
                // User data keeps the address each item is configured with, rather than one
                // computed from a running base.
                node.SetAttribute("Address", list[i].Address.ToString());
                node.SetAttribute("AddressHex", "0x" + list[i].Address.ToString("X4"));
                node.SetAttribute("EventGroup", "0");
                node.SetAttribute("EventNumber", "0");
                node.SetAttribute("IsRegistered", "false");

                // A destination type whose Num is 1 is written as "Bit". Any other type is written
                // under its own Name.
                if (list[i].LzgDstDataType.Num == 1)
                    node.SetAttribute("Type", "Bit");
                else
                    node.SetAttribute("Type", list[i].LzgDstDataType.Name);

                signalsGroup.AppendChild(node);
            }

            if (signalsGroup.HasChildNodes) root.AppendChild(signalsGroup);

            signalsGroup = xmlDocument.CreateElement("Group");
            signalsGroup.SetAttribute("Name", "Управление КА");
            signalsGroup.SetAttribute("Path", "");

            // Indexed by the switch SubType cast to int, so SubType has to be 0, 1 or 2.
            var driveTypes = new string[] { "OnePhaseOneDrive", "ThreePhaseOneDrive", "ThreePhaseThreeDrive" };

            var switches = czgConfig.SwitchControls;
            for (int i = 0; i < switches.Count; i++)
            {
                var node = xmlDocument.CreateElement("Command");
                node.SetAttribute("Name", switches[i].SwitchName);
                // The operate and select addresses are fixed bases plus the switch's position. For
                // example, the third switch (i = 2) gets 142 and 6524.
                node.SetAttribute("OperateAddress", (140 + i).ToString());
                node.SetAttribute("OperateAddressHex", ToHex(140 + i));
                node.SetAttribute("SelectAddress", (6522 + i).ToString());
                node.SetAttribute("SelectAddressHex", ToHex(6522 + i));

                string operateType = string.Empty;
                // The originator's Protocol number is one more than the protocol's Index, so
                // Protocol 1 matches Index 0.
                var protocol = czgConfig.LZGConfig.ProgramProtocols.FirstOrDefault(p => p.Index + 1 == switches[i].Originator.Protocol);
                // With no matching protocol, the OperateType stays empty. A Modbus RTU or TCP
                // protocol gives the control model's XmlName when the model is LzgCtlModelMb, and
                // empty otherwise. Any other protocol gives "Blocked".
                if (protocol != null)
                    operateType = protocol.IsModbusRTU || protocol.IsModbusTcp
                        ? (switches[i].CtlModel is LzgCtlModelMb ? (switches[i].CtlModel as LzgCtlModelMb).XmlName : string.Empty)
                        : "Blocked";

                node.SetAttribute("OperateType", operateType);
                // SubType chooses one of the three drive-type names listed above.
                node.SetAttribute("DriveType", driveTypes[(int)switches[i].SubType]);
                signalsGroup.AppendChild(node);
            }

            if (signalsGroup.HasChildNodes) root.AppendChild(signalsGroup);

            return xmlDocument;
        }

        /// <summary>
        /// Builds the report for series-100 configurations. Root addresses are read straight from
        /// fixed CodeLibMap positions, and each group's addresses, counts and names come from a
        /// dedicated data provider or registrator group.
        /// </summary>
        public XmlDocument CreateReportV100(CzgConfigBase czgConfigBase)
        {
            var czgConfig = czgConfigBase as CZGConfig;

            if (czgConfig == null)
                return null;

            XmlDocument xmlDocument = new XmlDocument();
            // This series declares Windows-1251 instead of UTF-8.
            xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0",
                                                                     "Windows-1251",
                                                                     null));
            var root = xmlDocument.CreateElement("Device");
            root.SetAttribute("ModbusAddress", czgConfig.Soft.TerminalAddress.ToString());
            root.SetAttribute("Name", czgConfig.Client.Name);
            root.SetAttribute("BcdTimeAddress", "4");
            root.SetAttribute("PointerResetAddress", "8");
            root.SetAttribute("AckAddress", "9");
            // CodeLibMap is indexed directly here, with no 1-based correction and no null fallback
            // as in the other series.
            var codeLibBlock = czgConfig.LZGConfig.CodeLibMap[20].Address;
            root.SetAttribute("EventCounterAddress", codeLibBlock.ToString());
            codeLibBlock = czgConfig.LZGConfig.CodeLibMap[21].Address;
            root.SetAttribute("RegistratorAddress", codeLibBlock.ToString());
            root.SetAttribute("OscReadAlgorithm", "1");
            codeLibBlock = czgConfig.LZGConfig.CodeLibMap[34].Address;
            root.SetAttribute("OscInfoAddress", codeLibBlock.ToString());
            root.SetAttribute("OscControlAddress", "12");
            // A single map entry supplies both the buffer's start address and its length.
            var oscBufferBlock = czgConfig.LZGConfig.CodeLibMap[35];
            root.SetAttribute("OscBufferAddress", oscBufferBlock.Address.ToString());
            root.SetAttribute("OscBufferLength", oscBufferBlock.Size.ToString());
            xmlDocument.AppendChild(root);

            var binSignals = xmlDocument.CreateElement("Group");
            binSignals.SetAttribute("Name", "Сигналы защит и приемные цепи");
            binSignals.SetAttribute("Path", "Измерения\\Дискретные сигналы\\Дискретные величины\\Выходы логики");


            // The IMOS bits start at the ARM code-lib address and use the same 16-bit packing as
            // the other bit groups.
            var address = czgConfig.LZGConfig.ARMCodeLibMap.OPCServerIMOSBlockAddress;
            var binSignalList = czgConfig.Matrix;

            var regGrpIMOS = czgConfig.Registrator["IMOS"];

            for (int i = 0; i < binSignalList.Count; i++)
            {
                if (i > 0 && i % 16 == 0)
                    address++;

                var node = xmlDocument.CreateElement("Signal");
                node.SetAttribute("Name", binSignalList[i].Name);
                node.SetAttribute("SchemeName", binSignalList[i].Name);
                node.SetAttribute("Address", address.ToString());
                node.SetAttribute("AddressHex", "0x" + address.ToString("X4"));
                node.SetAttribute("Offset", (i % 16).ToString());
                node.SetAttribute("EventGroup", "2");
                node.SetAttribute("EventNumber", i.ToString());
                // Registration is read from the registrator group "IMOS" at the same index as the
                // matrix entry.
                node.SetAttribute("IsRegistered", regGrpIMOS[i].RegistrationState.GetRegistration() ? "true" : "false");
                node.SetAttribute("Type", "Bit");
                binSignals.AppendChild(node);
            }

            if (binSignals.HasChildNodes) root.AppendChild(binSignals);

            // Default report options, passed only to the output-circuit provider.
            ReportOptions reportOptions = new ReportOptions();

            binSignals = xmlDocument.CreateElement("Group");
            binSignals.SetAttribute("Name", "Выходные цепи");
            binSignals.SetAttribute("Path", "Измерения\\Дискретные сигналы\\Дискретные величины\\Состояние блоков\\Блоки отключения и сигнализации");

            // outSignals is reused for each provider-driven group below. Each group takes its
            // start address, signal count and names from the provider assigned just before it.
            SignalsReportSheetDataProvider outSignals = new ModBusReportMatrixOutputDataProvider(czgConfig, reportOptions);
            var regGrpMatrixOut = czgConfig.Registrator["MatrixOut"];
            // The provider's start address becomes the base for packing this group's bits.
            address = outSignals.ModBusStartAddress;

            for (int i = 0; i < outSignals.SignalCount; i++)
            {
                if (i > 0 && i % 16 == 0)
                    address++;

                var node = xmlDocument.CreateElement("Signal");
                node.SetAttribute("Name", outSignals.GetSignalName(i));
                node.SetAttribute("SchemeName", outSignals.GetSignalName(i));
                node.SetAttribute("Address", address.ToString());
                node.SetAttribute("AddressHex", "0x" + address.ToString("X4"));
                node.SetAttribute("Offset", (i % 16).ToString());
                node.SetAttribute("EventGroup", "6");
                node.SetAttribute("EventNumber", i.ToString());
                node.SetAttribute("IsRegistered", regGrpMatrixOut[i].RegistrationState.GetRegistration() ? "true" : "false");
                node.SetAttribute("Type", "Bit");
                binSignals.AppendChild(node);
            }

            if (binSignals.HasChildNodes) root.AppendChild(binSignals);

            binSignals = xmlDocument.CreateElement("Group");
            binSignals.SetAttribute("Name", "Дискретные входы");
            binSignals.SetAttribute("Path", "Измерения\\Дискретные сигналы\\Приемные цепи");

            // The provider for the receiving circuits.
            outSignals = new ModBusReportPrcDataProvider(czgConfig);
            var regGrpPrc = czgConfig.Registrator["Prc"];
            address = outSignals.ModBusStartAddress;

            int k = 0;
            for (int i = 0; i < outSignals.SignalCount; i++)
            {
                if (i > 0 && i % 16 == 0)
                    address++;

                var node = xmlDocument.CreateElement("Signal");
                node.SetAttribute("Name", outSignals.GetSignalName(i));
                node.SetAttribute("SchemeName", outSignals.GetSignalName(i));
                node.SetAttribute("Address", address.ToString());
                node.SetAttribute("AddressHex", "0x" + address.ToString("X4"));
                node.SetAttribute("Offset", (i % 16).ToString());
                // Only some positions carry registered events: within each block of 32, positions
                // 0–4 are excluded, and so is every position whose index mod 8 is 7. That leaves
                // positions 5, 6, 8–14, 16–22 and 24–30, which is 23 of every 32.
                if (i % 32 > 4 && i % 8 != 7)
                {
                    node.SetAttribute("EventGroup", "4");
                    node.SetAttribute("EventNumber", k.ToString());
                    // k moves forward only for event-carrying positions, so the "Prc" registrator
                    // group is indexed densely. For example, i = 5 maps to k = 0, i = 6 to k = 1
                    // and i = 8 to k = 2.
                    node.SetAttribute("IsRegistered", regGrpPrc[k++].RegistrationState.GetRegistration() ? "true" : "false");
                }
                else
                {
                    node.SetAttribute("EventGroup", "0");
                    node.SetAttribute("EventNumber", "0");
                    node.SetAttribute("IsRegistered", "false");
                }
                node.SetAttribute("Type", "Bit");
                binSignals.AppendChild(node);
            }

            if (binSignals.HasChildNodes) root.AppendChild(binSignals);

            binSignals = xmlDocument.CreateElement("Group");
            binSignals.SetAttribute("Name", "Диагностика шкафа");
            binSignals.SetAttribute("Path", "");

            // Same bit packing as before, with registration from the "SSF" group at the matching
            // index.
            outSignals = new ModBusReportSsfDataProvider(czgConfig);
            var regGrpSsf = czgConfig.Registrator["SSF"];
            address = outSignals.ModBusStartAddress;

            for (int i = 0; i < outSignals.SignalCount; i++)
            {
                if (i > 0 && i % 16 == 0)
                    address++;

                var node = xmlDocument.CreateElement("Signal");
                node.SetAttribute("Name", outSignals.GetSignalName(i));
                node.SetAttribute("SchemeName", outSignals.GetSignalName(i));
                node.SetAttribute("Address", address.ToString());
                node.SetAttribute("AddressHex", "0x" + address.ToString("X4"));
                node.SetAttribute("Offset", (i % 16).ToString());
                node.SetAttribute("EventGroup", "3");
                node.SetAttribute("EventNumber", i.ToString());
                node.SetAttribute("IsRegistered", regGrpSsf[i].RegistrationState.GetRegistration() ? "true" : "false");
                node.SetAttribute("Type", "Bit");
                binSignals.AppendChild(node);
            }

            if (binSignals.HasChildNodes) root.AppendChild(binSignals);

            binSignals = xmlDocument.CreateElement("Group");
            binSignals.SetAttribute("Name", "Ввод-Вывод защит");
            binSignals.SetAttribute("Path", "Измерения\\Дискретные сигналы\\Дискретные величины\\Ввод-вывод защит");

            // Protection in/out bits, with registration from the "InOutProt" group at the same
            // index.
            outSignals = new ProtectInOutReportDataProvider(czgConfig);
            var regGrpInOutProt = czgConfig.Registrator["InOutProt"];
            address = outSignals.ModBusStartAddress;

            for (int i = 0; i < outSignals.SignalCount; i++)
            {
                if (i > 0 && i % 16 == 0)
                    address++;

                var node = xmlDocument.CreateElement("Signal");
                node.SetAttribute("Name", outSignals.GetSignalName(i));
                node.SetAttribute("SchemeName", outSignals.GetSignalName(i));
                node.SetAttribute("Address", address.ToString());
                node.SetAttribute("AddressHex", "0x" + address.ToString("X4"));
                node.SetAttribute("Offset", (i % 16).ToString());
                node.SetAttribute("EventGroup", "5");
                node.SetAttribute("EventNumber", i.ToString());
                node.SetAttribute("IsRegistered", regGrpInOutProt[i].RegistrationState.GetRegistration() ? "true" : "false");
                node.SetAttribute("Type", "Bit");
                binSignals.AppendChild(node);
            }

            if (binSignals.HasChildNodes) root.AppendChild(binSignals);

            binSignals = xmlDocument.CreateElement("Group");
            binSignals.SetAttribute("Name", "Аналоговые входы");
            binSignals.SetAttribute("Path", "Измерения\\Аналоговые величины");

            // The provider is asked for Float data. Each phase below therefore takes two registers
            // for its value and two for its angle.
            var analogInputs = new ModBusReportAnalogueInputsDataProvider(czgConfig, ModBusReportAnalogueInputDataType.Float);
            address = analogInputs.ModBusStartAddress;

            for (int i = 0; i < analogInputs.AnalogInputsCount; i++)
            {
                // The phase count decides how many value-and-angle pairs the chain produces, and
                // whether names include a phase.
                int phaseCount = analogInputs.GetChainPhaseCount(i);
                string chainName = analogInputs.GetChainName(i);
                string measurandType = analogInputs.GetChainSensorType(i) == SensorInputType.Current ? "Ток" : "Напряжение";

                for (int j = 0; j < phaseCount; j++)
                {
                    string phase = analogInputs.GetChainPhaseName(i, j);
                    // The phase name appears only for chains with more than one phase. The format
                    // uses the current culture.
                    string nameRmsValue = phaseCount > 1 ? string.Format(CultureInfo.CurrentCulture, "{0} {1}, фаза {2}, действующее значение", measurandType, chainName, phase) : string.Format(CultureInfo.CurrentCulture, "{0} {1}, действующее значение", measurandType, chainName);
                    string nameAngle = phaseCount > 1 ? string.Format(CultureInfo.CurrentCulture, "{0} {1}, фаза {2}, угол", measurandType, chainName, phase) : string.Format(CultureInfo.CurrentCulture, "{0} {1}, угол", measurandType, chainName);
                    var node = xmlDocument.CreateElement("Signal");
                    node.SetAttribute("Name", nameRmsValue);
                    node.SetAttribute("SchemeName", nameRmsValue);
                    node.SetAttribute("Address", address.ToString());
                    node.SetAttribute("AddressHex", "0x" + address.ToString("X4"));
                    node.SetAttribute("EventGroup", "0");
                    node.SetAttribute("EventNumber", "0");
                    node.SetAttribute("IsRegistered", "false");
                    node.SetAttribute("Type", "Float");
                    binSignals.AppendChild(node);
                    // For each phase, the angle directly follows its value. A three-phase chain
                    // therefore writes six signals across twelve registers.
                    address += 2;

                    node = xmlDocument.CreateElement("Signal");
                    node.SetAttribute("Name", nameAngle);
                    node.SetAttribute("SchemeName", nameAngle);
                    node.SetAttribute("Address", address.ToString());
                    node.SetAttribute("AddressHex", "0x" + address.ToString("X4"));
                    node.SetAttribute("EventGroup", "0");
                    node.SetAttribute("EventNumber", "0");
                    node.SetAttribute("IsRegistered", "false");
                    node.SetAttribute("Type", "Float");
                    binSignals.AppendChild(node);
                    address += 2;
                }
            }

            // The analog group is the last one in this series, so the document is returned once it
            // is added.
            if (binSignals.HasChildNodes) root.AppendChild(binSignals);

            return xmlDocument;
        }

        /// <summary>
        /// Formats a register number with the same "0x" and four-hex-digit pattern used inline
        /// above. For example, 140 becomes 0x008C and 6522 becomes 0x197A. Values above 0xFFFF
        /// simply get more digits.
        /// </summary>
        public static string ToHex(int num)
        {
            return "0x" + num.ToString("X4");
        }
    }
}
