/*
 * Reads hardware time-sync settings from the element's first five parameters and converts the
 * stored integers to TimeSpans. The period is in seconds, and the delay and calibration are in
 * milliseconds. The fixing edge and the enabled flag are read as they are.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSoftSettingsLoadAlgorithm_4_2_0_0 : CzgSoftSettingsLoadAlgorithm_4_1_0_0
    {
        protected override void LoadHardTimeSyncSettings(IETALReader czgLoader, string componentName, string elementKey, CzgHardTimeSyncSettings2 hardSync)
        {
            IETALElementReader elementReader = czgLoader.Section(componentName).Element(elementKey);

            // The default comes from the class default cast to int, so a fractional default is
            // truncated; 1.5 seconds, for example, becomes 1.
            hardSync.SyncSignalPeriod = TimeSpan.FromSeconds((double)elementReader.Parameter(0).AsInt((int)CzgHardTimeSyncSettings2.DefaultSyncSignalPeriod.TotalSeconds));
            hardSync.SyncSignalFixingEdge = (HardwareSyncSignalEdge)elementReader.Parameter(1).AsInt(0);
            hardSync.TimeDelay = TimeSpan.FromMilliseconds((double)elementReader.Parameter(2).AsInt(0));
            hardSync.Calibration = TimeSpan.FromMilliseconds((double)elementReader.Parameter(3).AsInt(0));
            hardSync.SyncEnabled = elementReader.Parameter(4).AsBool(false);
        }
    }
}
