/*
 * Saves settlement cycle settings into the component's section as a series of named parts. In
 * order, these are sync enable, sync role, GOOSE link, blocking signal and network interface. Each
 * part is opened with NewComponentPart and followed by its parameters. References to other
 * elements are stored as numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    /// <summary>
    /// Алгоритм сохранения настроек ЦУС
    /// </summary>
    class CzgSettlementCycleParamsSaveAlgorithm : CzgComponentSaveAlgorithm<Melrevio.CZGLib.CZG2.SettlementCycle.SettlementCycle>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, Melrevio.CZGLib.CZG2.SettlementCycle.SettlementCycle settlementCycle)
        {
            IETALWriter documentWriter = componentWriter.DocumentWriter;
            String sectionName = componentWriter.SectionName;

            documentWriter.NewComponentPart(sectionName, "SCSyncEnabled");
            documentWriter.WriteElementParameter (sectionName, "Enable", 0, settlementCycle.SyncEnabled);

            documentWriter.NewComponentPart(sectionName, "SCSyncRole");
            documentWriter.WriteElementParameter(sectionName, "Master", 0, (int)settlementCycle.SyncRole);

            documentWriter.NewComponentPart(sectionName, "SCSyncGOOSE");
            // Stored one-based, with 0 meaning none: a GOOSE at Index 2 is written as 3. The
            // blocking signal below follows the same rule.
            documentWriter.WriteElementParameter(sectionName, "Param", 0, (settlementCycle.Goose == null)? 0: settlementCycle.Goose.Index + 1);
            documentWriter.WriteElementParameter(sectionName, "Param", 1, 2);
            documentWriter.WriteElementParameter(sectionName, "Param", 2, 1);
            documentWriter.WriteElementParameter(sectionName, "Param", 3, 0);

            documentWriter.NewComponentPart(sectionName, "SCSyncBLockSignal");
            documentWriter.WriteElementParameter(sectionName, "LockParam", 0, (settlementCycle.BlockSignal == null)? 0: settlementCycle.BlockSignal.Index + 1);

            var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(settlementCycle);
            // With no owning config, the interface part is not written, although every earlier
            // part is.
            if (czgConfig == null) return;
            List<CZGInterface> ethernetInterfaces = czgConfig.InterfaceList.Where(i => i.IsEthernet).ToList();
            // The index counts only Ethernet interfaces and is zero-based. With [Ethernet, serial,
            // Ethernet] and the third interface selected, 1 is written; an interface not in the
            // list gives -1.
            int index = ethernetInterfaces.IndexOf(settlementCycle.EthernetInterface);
            documentWriter.NewComponentPart(sectionName, "SCSyncInterface");
            documentWriter.WriteElementParameter(sectionName, "NetworkInterface", 0, index);
        }
    }
}
