/*
 * Upgrades a CZG configuration to a newer LZG template version by rebuilding it one template at a
 * time. The public Convert reads the target version from an LZG file. The private Convert then
 * walks the critical-change list between the source and target versions, reopening the
 * configuration against each intermediate template and finally the target one. After each
 * intermediate reopen, protection inputs and settings that were added or moved are repaired from
 * the previous step's configuration. A configuration already at or above the target version is
 * returned as is.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG
{
    public class CzgConfigByLzgConverter
    {
        /// <summary>
        /// Looks up template file paths by LZG version and language for each conversion step.
        /// </summary>
        private readonly LZGFilesCollectionManager _lzgConfigCollectionManager;

        public CzgConfigByLzgConverter(LZGFilesCollectionManager lzgConfigCollectionManager)
        {
            if (lzgConfigCollectionManager == null)
                throw new ArgumentNullException("lzgConfigCollectionManager");
            _lzgConfigCollectionManager = lzgConfigCollectionManager;
        }

        /// <summary>
        /// The target version comes from the LZG file itself. The cast requires srcConfig to derive
        /// from CzgConfigBase, otherwise it throws InvalidCastException.
        /// </summary>
        public ICzgConfig Convert(ICzgConfig srcConfig, string dstLzgFileName)
        {
            if (srcConfig == null)
                throw new ArgumentNullException("srcConfig");
            if (dstLzgFileName == null)
                throw new ArgumentNullException("dstLzgFileName");
            if (!File.Exists(dstLzgFileName))
                throw new FileNotFoundException(Resources.CzgConfigByLzgConverter_Convert_Не_найден_файл_lzg, dstLzgFileName);

            var dstLzgVersion = LZGConfig.GetLzgFileVersion(dstLzgFileName);
            return Convert((CzgConfigBase)srcConfig, dstLzgVersion);
        }

        private static CzgConfigBase CreateConfigCopyByNewLzg(CzgConfigBase srcConfig, string lzgFileName)
        {
            // Each copy gets its own GUID-named temp directory, so repeated calls cannot collide,
            // while the saved CZG file keeps the source's file name.
            var czgFileName = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName, srcConfig.CzgFileName);

            var rsxnFileName = string.Empty;
            if (srcConfig.CzgVersion >= (CZGVersion)"4.5.0.9" && srcConfig.CzgVersion != (CZGVersion)"5.0.0.0" && srcConfig.CzgVersion != (CZGVersion)"5.0.0.1")
                rsxnFileName = Path.Combine(Path.GetDirectoryName(czgFileName), Path.GetFileNameWithoutExtension(czgFileName) + Features.Rsx_Xml);

            CzgConfigBase config;
            // The configuration is saved and reopened against the new template under the source's
            // file name in a temp folder, and the temporary files are deleted even if opening fails.
            try
            {
                srcConfig.SaveTo(czgFileName, rsxnFileName);
                config = CzgConfigFactory.Open(lzgFileName, czgFileName, srcConfig.FileName, srcConfig.MnemoElementsDirectory, true, true);
            }
            finally
            {
                if (File.Exists(czgFileName)) File.Delete(czgFileName);
                if (!string.IsNullOrEmpty(rsxnFileName) && File.Exists(rsxnFileName)) File.Delete(rsxnFileName);
                // The recursive delete also removes anything else left in the temp directory.
                Directory.Delete(Path.GetDirectoryName(czgFileName), true);
            }

            // Type and version entries are refreshed from the newly opened template, while
            // language and file name are carried over from the source.
            var lzgConfig = config.LZGConfig;
            config.ConfigType = LZGFilesCollectionManager.GetLzgConfigType(lzgConfig.LZGVersion);
            config.ConfigLanguage = srcConfig.ConfigLanguage;
            config.FileName = srcConfig.FileName;
            config.Versions[CZGVersionType.LZG] = lzgConfig.LZGVersion;
            config.Versions.LzgBuildNumber = lzgConfig.LzgBuildNumber;
            return config;
        }

        private CzgConfigBase Convert(CzgConfigBase srcConfig, CZGVersion dstLzgVersion)
        {
            // An equal or older target returns the same instance, with no copy made.
            if (dstLzgVersion <= srcConfig.LzgVersion)
                return srcConfig;

            var changelist = LzgConfigDifferencesManager.Instance.GetCriticalChangesBetweenLZGConfigVersions(srcConfig.LzgVersion, dstLzgVersion);

            var dstLanguage = srcConfig.ConfigLanguage;
            // dstConfig holds the previous step's result. Each iteration reopens it against the
            // next template and uses it as the reference for repairs. Language stays that of the
            // original.
            var dstConfig = srcConfig;
            foreach (var lzgConfigChanges in changelist)
            {
                var intermediateLzgFileName = _lzgConfigCollectionManager.GetLzgFilePath(lzgConfigChanges.LzgVersion, dstLanguage);

                var config = CreateConfigCopyByNewLzg(dstConfig, intermediateLzgFileName);
                // Repairs run only when the reopened config is a CZGConfig, and the cast then
                // requires the previous step's config to be a CZGConfig as well.
                var czgConfig = config as CZGConfig;
                if (czgConfig != null)
                    ApplyLzgConfigChanges(lzgConfigChanges, czgConfig, (CZGConfig)dstConfig);
                dstConfig = config;
            }

            // When the change list ends below the target, one final reopen against the target
            // template is still needed. A missing template path throws.
            if (dstLzgVersion > dstConfig.LzgVersion)
            {
                var targetLzgFileName = _lzgConfigCollectionManager.GetLzgFilePath(dstLzgVersion, dstLanguage);
                if (targetLzgFileName == null)
                {
                    throw new FileNotFoundException(
                        string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigByLzgConverter_Convert_Не_найден_lzg_файл_для_версии_lzg__0_, dstLzgVersion));
                }
                dstConfig = CreateConfigCopyByNewLzg(dstConfig, targetLzgFileName);
            }

            return dstConfig;
        }

        /// <summary>
        /// Protections are matched by LZG name. A protection absent from the new config is skipped,
        /// and if it is absent from the old one, the new protection is its own source.
        /// </summary>
        private static void ApplyLzgConfigChanges(LzgConfigChanges lzgConfigChanges, CZGConfig dstConfig, CZGConfig srcConfig)
        {
            ReadOnlyCollection<LzgProtectChanges> protectsChanges = lzgConfigChanges.ProtectsChanges;
            foreach (var protectChanges in protectsChanges)
            {
                var protect = dstConfig.ProtectList.GetProtectByLzgName(protectChanges.ProtectName);
                if (protect != null)
                    ApplyProtectChanges(protectChanges, protect, srcConfig.ProtectList.GetProtectByLzgName(protectChanges.ProtectName) ?? protect);
            }
        }

        private static void ApplyProtectChanges(LzgProtectChanges protectChanges, CZGProtect protect, CZGProtect srcProtect)
        {
            ApplyProtectInputsChanges(protectChanges, protect, srcProtect);
            ApplyProtectSettingsChanges(protectChanges, protect, srcProtect);
        }

        private static void ApplyProtectInputsChanges(LzgProtectChanges protectChanges, CZGProtect protect, CZGProtect srcProtect)
        {
            // Bindings are snapshotted before any change, so a Moved entry reads the original
            // binding even if this loop has already overwritten that index. Each snapshot entry is
            // resolved by index into the new config's vector list.
            var srcBinding = srcProtect.InputList.Select(input => input.Binding == null ? null : protect.Owner.Owner.VectorList[input.Binding.Index]).ToArray();
            foreach (var itemChange in protectChanges.InputsChanges)
            {
                // Change types other than New and Moved leave the reopened input untouched.
                switch (itemChange.ItemChange)
                {
                    case LzgItemChangeType.New:
                        protect.InputList[itemChange.Index].Binding = null;
                        break;
                    case LzgItemChangeType.Moved:
                        protect.InputList[itemChange.Index].Binding = srcBinding[itemChange.PreviousIndex];
                        break;
                }
            }
        }

        private static void ApplyProtectSettingsChanges(LzgProtectChanges protectChanges, CZGProtect protect, CZGProtect srcProtect)
        {
            // Values are snapshotted before the loop. For example, a Moved setting at index 3 with
            // PreviousIndex 1 gets the old value at index 1, while a New setting takes its
            // template default.
            var srcValues = srcProtect.UstavkaList.Select(setting => setting.Value).ToArray();
            foreach (var itemChange in protectChanges.SettingsChanges)
            {
                switch (itemChange.ItemChange)
                {
                    case LzgItemChangeType.New:
                        protect.UstavkaList[itemChange.Index].Value = protect.UstavkaList[itemChange.Index].LZGUstavka.DefaultValue;
                        break;
                    case LzgItemChangeType.Moved:
                        protect.UstavkaList[itemChange.Index].Value = srcValues[itemChange.PreviousIndex];
                        break;
                }
            }
        }
    }
}
