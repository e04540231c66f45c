/*
 * Extends the 4_5_0_5 save with a BaseFrequency part and a SynchSrc part, matching what the
 * 4_5_0_7 loader reads. SaveSynchSrc picks one source index by priority and writes it one-based,
 * writing 0 when no rule applies.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSoftSettingsSaveAlgorithm_4_5_0_7 : CzgSoftSettingsSaveAlgorithm_4_5_0_5
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSoftSettings2 czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);

            IETALWriter czgSaver = componentWriter.DocumentWriter;
            string componentName = componentWriter.SectionName;

            czgSaver.NewComponentPart(componentName, "BaseFrequency");
            czgSaver.WriteElementParameter(componentName, "BaseFrequency", 0, czgComponent.BaseFrequency);

            czgSaver.NewComponentPart(componentName, "SynchSrc");
            SaveSynchSrc(czgSaver, componentName, "SynchSrc", czgComponent);
        }

        protected virtual void SaveSynchSrc(IETALWriter etalSaver, string componentName,
            string elementKey, CzgSoftSettings2 czgSoft)
        {
            // If no branch matches, -1 remains and 0 is written; the loader turns that back into
            // -1 and ignores it.
            int syncSrc = -1;

            // Priority order: enabled hard sync with an available hardware source comes first.
            // Next is an enabled sync block with an available IRIG-B source. Last is a
            // software-compatible LzgSensorSmv2 SV block with an available hardware source.
            if (czgSoft.HardTimeSyncSettings.SyncEnabled && czgSoft.SynchSrcHardware != null &&
                czgSoft.CheckAvailabilitySyncSource(czgSoft.SynchSrcHardware))
                syncSrc = czgSoft.SynchSrcHardware.Index;
            else if (czgSoft.Owner.BlockList?.SyncBlock != null && czgSoft.Owner.BlockList.SyncBlock.IsSyncEnabled &&
                     czgSoft.SynchSrcIRIGB != null && czgSoft.CheckAvailabilitySyncSource(czgSoft.SynchSrcIRIGB))
                syncSrc = czgSoft.SynchSrcIRIGB.Index;
            else if (czgSoft.Owner.BlockList?.SvBlock?.LzgBlock is LzgSensorSmv2 lzgSmv && lzgSmv.IsSoftwareCompatibility &&
                     czgSoft.SynchSrcHardware != null && czgSoft.CheckAvailabilitySyncSource(czgSoft.SynchSrcHardware))
                syncSrc = czgSoft.SynchSrcHardware.Index;

            // For example, a hardware source with Index 2 is written as 3.
            etalSaver.WriteElementParameter(componentName, elementKey, 0, syncSrc + 1);
        }
    }
}
