/*
 * Checks and corrects, in place, the Ethernet redundancy settings of a CzgConfig2 network: switch
 * mode with primary and secondary ports, and PRP with LAN A and LAN B ports. With Hirshmann
 * hardware whose CPU interface mask has both 16 and 32 set, the only check is for an Ethernet
 * conflict with the indication block. In every other case three fixers run in order. Switch modes
 * go first, so the index fixers see any flags it cleared. Each fixer edits the configuration
 * directly and adds one warning if anything changed.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    /// <summary>
    /// Правило верификации переключения интерфейсов
    /// </summary>
    public class InterfaceSwitchingVerificationRule : CzgConfigVerificationRule
    {
        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var cfg = czgConfig as CzgConfig2;

            if (cfg?.Network == null) return;

            // Requiring CpuBlock to be non-null here also keeps the later CpuBlock access from
            // running on null, because that access is reached only through hirshman.
            bool hirshman = cfg.BlockList.CpuBlock != null
                && cfg.BlockList.CpuBlock.LzgBlock.HirshmannExists
                && cfg.CzgVersion >= "4.5.0.1";

            // The stored port indexes refer to positions in this filtered Ethernet-only list, not
            // in InterfaceList.
            var ethernetPorts = cfg.InterfaceList.Where(i => i.IsEthernet).ToList();
            
            // 48 is 16 plus 32, and both bits must be set: a mask of 0x31 passes, 0x10 does not.
            bool twoSwitching = hirshman
                && (cfg.BlockList.CpuBlock.LzgBlock.InterfacesMask & 48) == 48;

            if (twoSwitching)
            {
                CheckEthernetIndicationBlockConflict(cfg, verificationResult);
                return;
            }

            CheckAndFixSwitchModes(cfg, hirshman, verificationResult);
            CheckAndFixPrimarySecondaryInterfaceIndexes(cfg, ethernetPorts, verificationResult);
            CheckAndFixLanALanBInterfaceIndexes(cfg, ethernetPorts, verificationResult);
        }
        private static void CheckEthernetIndicationBlockConflict(
            CzgConfig2 cfg,
            CzgConfigVerificationResult verificationResult)
        {
            if (cfg.BlockList.IndicationBlock != null && cfg.BlockList.IndicationBlock.LzgBlock.HasEthernet)
            {
                verificationResult.AddErrorMessage(Resources.InterfaceSwitchingVerificationRule_Verify_Error);
            }
        }


        private static void CheckAndFixSwitchModes(
            CzgConfig2 cfg, bool hirshman, CzgConfigVerificationResult verificationResult)
        {
            // With Hirshmann hardware, switch mode and PRP are both turned off if either of them
            // is on.
            if (hirshman
                && (cfg.Network.EnableSwitchMode
                    || cfg.Network.EnablePRP))
            {
                cfg.Network.EnableSwitchMode = false;
                cfg.Network.EnablePRP = false;
                verificationResult.AddWarningMessage(Resources.InterfaceSwitchingVerificationRule_IncorrectData);
            }
        }

        private static void CheckAndFixPrimarySecondaryInterfaceIndexes(
            CzgConfig2 cfg, IList<CZGInterface> ethernetPorts, CzgConfigVerificationResult verificationResult)
        {
            bool changed = false;
            // && binds tighter than ||, so equal primary and secondary indexes count as invalid
            // only while switch mode is on.
            if (cfg.CzgVersion >= "4.5.0.2")
            {
                if (cfg.Network.PrimaryInterfaceIndex < 0 || cfg.Network.PrimaryInterfaceIndex >= ethernetPorts.Count
                    || !ethernetPorts[cfg.Network.PrimaryInterfaceIndex].Enable
                    || cfg.Network.PrimaryInterfaceIndex == cfg.Network.SecondaryInterfaceIndex
                        && cfg.Network.EnableSwitchMode)
                {
                    // The first enabled port's position is used; with no enabled port,
                    // FirstOrDefault yields null and IndexOf gives -1.
                    cfg.Network.PrimaryInterfaceIndex = ethernetPorts.IndexOf(ethernetPorts.FirstOrDefault(x => x.Enable));
                    changed = true;
                }
                if (cfg.Network.SecondaryInterfaceIndex < 0 || cfg.Network.SecondaryInterfaceIndex >= ethernetPorts.Count
                    || !ethernetPorts[cfg.Network.SecondaryInterfaceIndex].Enable
                    || cfg.Network.PrimaryInterfaceIndex == cfg.Network.SecondaryInterfaceIndex
                        && cfg.Network.EnableSwitchMode)
                {
                    // Picks the first enabled port other than the primary, which may have just
                    // been corrected. Example: ports [off, on, on] with primary 0, secondary 1 and
                    // switch mode on. Primary becomes 1, then secondary equals it and becomes 2.
                    cfg.Network.SecondaryInterfaceIndex = ethernetPorts.IndexOf(ethernetPorts.FirstOrDefault(
                        x => x.Enable && ethernetPorts.IndexOf(x) != cfg.Network.PrimaryInterfaceIndex));
                    changed = true;
                }
                if (ethernetPorts.Count(x => x.Enable) < 2
                    || !cfg.Network.EnableSwitchMode)
                {
                    // The reset runs whenever fewer than two ports are enabled or switch mode is
                    // off. It counts as a change only if switch mode was on, so an already
                    // disabled mode with valid indexes gives no warning.
                    changed |= cfg.Network.EnableSwitchMode;
                    cfg.Network.ResetLinkBackupParams();
                }
            }
            if (changed) verificationResult.AddWarningMessage(Resources.InterfaceSwitchingVerificationRule_IncorrectData);
        }

        private static void CheckAndFixLanALanBInterfaceIndexes(
            CzgConfig2 cfg, IList<CZGInterface> ethernetPorts, CzgConfigVerificationResult verificationResult)
        {
            bool changed = false;
            if (cfg.CzgVersion >= "4.5.0.3" && cfg.CzgVersion < "5.0.0.1")
            {
                if (cfg.Network.LanAIndex < 0 || cfg.Network.LanAIndex >= ethernetPorts.Count
                    || !ethernetPorts[cfg.Network.LanAIndex].Enable
                    || cfg.Network.LanAIndex == cfg.Network.LanBIndex
                        && cfg.Network.EnablePRP)
                {
                    cfg.Network.LanAIndex = ethernetPorts.IndexOf(ethernetPorts.FirstOrDefault(x => x.Enable));
                    changed = true;
                }
                if (cfg.Network.LanBIndex < 0 || cfg.Network.LanBIndex >= ethernetPorts.Count
                    || !ethernetPorts[cfg.Network.LanBIndex].Enable
                    || cfg.Network.LanAIndex == cfg.Network.LanBIndex
                        && cfg.Network.EnablePRP)
                {
                    cfg.Network.LanBIndex = ethernetPorts.IndexOf(ethernetPorts.FirstOrDefault(
                        x => x.Enable && ethernetPorts.IndexOf(x) != cfg.Network.LanAIndex));
                    changed = true;
                }
                if (ethernetPorts.Count(x => x.Enable) < 2
                    || !cfg.Network.EnablePRP)
                {
                    changed |= cfg.Network.EnablePRP;
                    cfg.Network.ResetPrpBackupParams();
                }
            }
            if (changed) verificationResult.AddWarningMessage(Resources.InterfaceSwitchingVerificationRule_Verify_PRPReservingDataWasCorrected);
        }
    }
}
