using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    /// <summary>
    /// Verifies a configuration for hardware sync settings consistency.
    /// </summary>
    class HardTimeSyncSettingsVerificationRule : CzgConfigVerificationRule
    {
        #region Overrides of CzgConfigVerificationRule

        /// <summary>
        /// Verifies a configuration for consistency. Stores the result into <paramref name="verificationResult"/>.
        /// </summary>
        /// <param name="czgConfig">Configuration for verification.</param>
        /// <param name="verificationResult">Verification result.</param>
        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            CzgConfig2 cfg = czgConfig as CzgConfig2;

            // Without a CzgConfig2, Ethernet protocols, Soft or its hardware sync settings, the
            // rule does nothing.
            if (cfg == null ||
                cfg.EthernetProtocols == null ||
                cfg.Soft == null ||
                cfg.Soft.HardTimeSyncSettings == null)
                return;

            bool needWarning = false;
            // The corrections apply only when the program sync protocol exists, is PTP and is
            // enabled.
            if (cfg.EthernetProtocols.ProgramSyncProtocol != null &&
                cfg.EthernetProtocols.ProgramSyncProtocol.IsPTP && cfg.EthernetProtocols.ProgramSyncProtocol.Enabled)
            {
                // Each Soft_PPS_Sinch entry is optional, and a missing entry leaves its setting
                // untouched. Here DefaultValue is read as seconds with Double.Parse, which follows
                // the current culture and throws on text that does not parse.
                if (cfg.LZGConfig.LimitsList.Soft_PPS_Sinch_0 != null && cfg.Soft.HardTimeSyncSettings.SyncSignalPeriod != TimeSpan.FromSeconds(Double.Parse(cfg.LZGConfig.LimitsList.Soft_PPS_Sinch_0.DefaultValue)))
                {
                    cfg.Soft.HardTimeSyncSettings.SyncSignalPeriod = TimeSpan.FromSeconds(Double.Parse(cfg.LZGConfig.LimitsList.Soft_PPS_Sinch_0.DefaultValue));
                    needWarning = true;
                }

                // For the signal edge, DefaultValue is an index into Values; that entry's Value is
                // parsed as an integer and cast to HardwareSyncSignalEdge, so with DefaultValue
                // "1" the edge comes from Values[1].
                if (cfg.LZGConfig.LimitsList.Soft_PPS_Sinch_1 != null && (int)cfg.Soft.HardTimeSyncSettings.SyncSignalFixingEdge != Int32.Parse(cfg.LZGConfig.LimitsList.Soft_PPS_Sinch_1.Values[Int32.Parse(cfg.LZGConfig.LimitsList.Soft_PPS_Sinch_1.DefaultValue)].Value))
                {
                    cfg.Soft.HardTimeSyncSettings.SyncSignalFixingEdge =
                        (HardwareSyncSignalEdge)Int32.Parse(cfg.LZGConfig.LimitsList.Soft_PPS_Sinch_1.Values[Int32.Parse(cfg.LZGConfig.LimitsList.Soft_PPS_Sinch_1.DefaultValue)].Value);
                    needWarning = true;
                }

                // The delay, calibration and allowed period deviation defaults are whole
                // milliseconds parsed with Int32.Parse.
                if (cfg.LZGConfig.LimitsList.Soft_PPS_Sinch_2 != null && cfg.Soft.HardTimeSyncSettings.TimeDelay != TimeSpan.FromMilliseconds(Int32.Parse(cfg.LZGConfig.LimitsList.Soft_PPS_Sinch_2.DefaultValue)))
                {
                    cfg.Soft.HardTimeSyncSettings.TimeDelay = TimeSpan.FromMilliseconds(Int32.Parse(cfg.LZGConfig.LimitsList.Soft_PPS_Sinch_2.DefaultValue));
                    needWarning = true;
                }

                if (cfg.LZGConfig.LimitsList.Soft_PPS_Sinch_3 != null && cfg.Soft.HardTimeSyncSettings.Calibration != TimeSpan.FromMilliseconds(Int32.Parse(cfg.LZGConfig.LimitsList.Soft_PPS_Sinch_3.DefaultValue)))
                {
                    cfg.Soft.HardTimeSyncSettings.Calibration = TimeSpan.FromMilliseconds(Int32.Parse(cfg.LZGConfig.LimitsList.Soft_PPS_Sinch_3.DefaultValue));
                    needWarning = true;
                }

                // Sync is switched on without reference to any limits entry.
                if (!cfg.Soft.HardTimeSyncSettings.SyncEnabled)
                {
                    cfg.Soft.HardTimeSyncSettings.SyncEnabled = true;
                    needWarning = true;
                }

                if (cfg.LZGConfig.LimitsList.Soft_PPS_Sinch_5 != null && cfg.Soft.HardTimeSyncSettings.SyncPeriodDeviation != TimeSpan.FromMilliseconds(Int32.Parse(cfg.LZGConfig.LimitsList.Soft_PPS_Sinch_5.DefaultValue)))
                {
                    cfg.Soft.HardTimeSyncSettings.SyncPeriodDeviation = TimeSpan.FromMilliseconds(Int32.Parse(cfg.LZGConfig.LimitsList.Soft_PPS_Sinch_5.DefaultValue));
                    needWarning = true;
                }

                if (cfg.CzgVersion >= "5.0.0.1" && (cfg.Soft.CheckAvailabilitySyncSource(cfg.LZGConfig.SyncSourceList[1]) && cfg.Soft.SynchSrcHardware != cfg.LZGConfig.SyncSourceList[1]))
                {
                    cfg.Soft.SynchSrcHardware = cfg.LZGConfig.SyncSourceList[1];
                    needWarning = true;
                }
            }

            // One warning covers all the corrections above.
            if (needWarning)
                verificationResult.AddWarningMessage(Resources.HardTimeSyncSettingsVerificationRule_Verify_HardwareSync);

            // Warns when hardware sync is on without an available hardware source, or when the
            // sync block has sync enabled without an available IRIGB source; because SyncEnabled
            // may just have been forced on, a PTP configuration can reach this warning in the same
            // run.
            if (czgConfig.CzgVersion >= "4.5.0.7" && (
                (cfg.Soft.HardTimeSyncSettings.SyncEnabled && (cfg.Soft.SynchSrcHardware == null || !cfg.Soft.CheckAvailabilitySyncSource(cfg.Soft.SynchSrcHardware))) ||
                (cfg.Soft.Owner.BlockList.SyncBlock != null && cfg.Soft.Owner.BlockList.SyncBlock.IsSyncEnabled && (cfg.Soft.SynchSrcIRIGB == null || !cfg.Soft.CheckAvailabilitySyncSource(cfg.Soft.SynchSrcIRIGB))) 
            ))
            {
                verificationResult.AddWarningMessage(Resources.HardTimeSyncSettingsVerificationRule_SourceIsNotSelected);
            }
        }

        #endregion
    }
}
