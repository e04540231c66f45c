/*
 * Extends the 4_5_0_4 soft-settings load with a base frequency string and a sync-source choice.
 * The base load runs first, then BaseFrequency is read with "50" as its default. LoadSynchSrc then
 * turns the stored SynchSrc number into a list index and assigns both the hardware and the IRIG-B
 * source, either from that index or from the first available source of the matching kind.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSoftSettingsLoadAlgorithm_4_5_0_7 : CzgSoftSettingsLoadAlgorithm_4_5_0_4
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, CzgSoftSettings2 czgComponent)
        {
            base.LoadComponentData(czgLoader, sectionName, czgComponent);

            czgComponent.BaseFrequency = czgLoader.ReadElementParameterAsString(sectionName, "BaseFrequency", 0, "50");

            LoadSynchSrc(czgLoader, sectionName, "SynchSrc", czgComponent);
        }

        protected virtual void LoadSynchSrc(IETALReader czgLoader, string sectionName,
            string elementKey, CzgSoftSettings2 czgSoft)
        {
            // The stored number is one-based, and the saver writes 0 for no source. So 0 becomes
            // -1 and fails the range check below, while 3 selects list index 2.
            int syncSourceInd = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 0, 0) - 1;

            // If the config is not a CzgConfig2, nothing is assigned and both sources keep their
            // previous values.
            var czgConfig = czgSoft.CzgConfig as CzgConfig2;

            if (czgConfig != null)
            {
                LzgSyncSourceList syncSourceList = czgConfig.LZGConfig.SyncSourceList;

                // Both sources are assigned only when the index falls inside the list; otherwise
                // they are left untouched.
                if (syncSourceList != null && syncSourceList.Any() && syncSourceList.Count > syncSourceInd && syncSourceInd >= 0)
                {
                    // && binds tighter than ||, so the stored index is used when hard sync is
                    // enabled or the SV block is a software-compatible LzgSensorSmv2. Otherwise
                    // the first available source with SourceFlag false is taken, which may be
                    // null.
                    if (czgSoft.HardTimeSyncSettings.SyncEnabled || (czgSoft.Owner.BlockList?.SvBlock?.LzgBlock as LzgSensorSmv2) is LzgSensorSmv2 lzgSmv &&
                        lzgSmv.IsSoftwareCompatibility)
                        czgSoft.SynchSrcHardware = syncSourceList[syncSourceInd];
                    else
                        czgSoft.SynchSrcHardware = czgConfig.LZGConfig.SyncSourceList.FirstOrDefault(source => !source.SourceFlag &&
                            czgConfig.Soft.CheckAvailabilitySyncSource(source));

                    // The IRIG-B source takes the stored index only when a sync block exists with
                    // sync enabled. Otherwise it gets the first available source with SourceFlag
                    // true.
                    if (czgSoft.Owner.BlockList?.SyncBlock != null && czgSoft.Owner.BlockList.SyncBlock.IsSyncEnabled)
                        czgSoft.SynchSrcIRIGB = syncSourceList[syncSourceInd];
                    else
                        czgSoft.SynchSrcIRIGB = czgConfig.LZGConfig.SyncSourceList.FirstOrDefault(source => source.SourceFlag &&
                            czgConfig.Soft.CheckAvailabilitySyncSource(source));
                }
            }
        }
    }
}
