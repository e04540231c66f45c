/*
 * Chains LZG config loaders by version. Each class accepts exactly one version string and extends
 * its parent's Load, so a file is read with every step that older versions read, plus its own.
 * Component readers come from virtual factory methods, which subclasses override to swap in a
 * reader for a newer layout without changing Load.
 */
using Melrevio.CZGLib.LZG2.Protects;
using Version = Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.LZG2
{
    class LZGConfigLoadAlgorithm_4_0_2_1 : LZGConfigLoadAlgorithm_4_0_2_0
    {
        /// <summary>
        /// Because the method is static and declared with new, it hides the parent's check instead
        /// of overriding it, so it has to be called on the concrete class.
        /// </summary>
        public new static bool LZGVersionSupported(Version.CZGVersion lzgVersion)
        {
            return (lzgVersion == "4.0.2.1");
        }
    }

    class LZGConfigLoadAlgorithm_4_0_3_0 : LZGConfigLoadAlgorithm_4_0_2_1 
    {
        public new static bool LZGVersionSupported(Version.CZGVersion lzgVersion)
        {
            return (lzgVersion == "4.0.3.0");
        }

        public override void Load(ETAL.IETALReader lzgReader, LzgConfig2 lzgConfig)
        {
            base.Load(lzgReader, lzgConfig);

            GetSystemPermissionsListLoadAlgorithm().Load(lzgReader, lzgConfig.SystemPermissionsList);
            GetOpcBufferSizeListLoadAlgorithm().Load(lzgReader, lzgConfig.OpcBufferSizeList);
            lzgConfig.TempBufferLE.Load(lzgReader);
        }

        protected virtual ILZGComponentLoadAlgorithm GetOpcBufferSizeListLoadAlgorithm() { return new LzgOpcBufferSizeListLoadAlgorithm(); }

        protected virtual ILZGComponentLoadAlgorithm GetSystemPermissionsListLoadAlgorithm() { return new LzgSystemPermissionsListLoadAlgorithm(); }
    }

    class LZGConfigLoadAlgorithm_4_0_3_1 : LZGConfigLoadAlgorithm_4_0_3_0
    {
        public new static bool LZGVersionSupported(Version.CZGVersion lzgVersion)
        {
            return (lzgVersion == "4.0.3.1");
        }

        public override void Load(ETAL.IETALReader lzgReader, LzgConfig2 lzgConfig)
        {
            // Operational keys are read before all the inherited steps, while working frequency,
            // description and Hirschmann data are read after them. Changing this order changes
            // what each reader sees.
            lzgConfig.OperationalKeysList.Load(lzgReader);
            base.Load(lzgReader, lzgConfig);
            lzgConfig.WorkingFrequencyList.Load(lzgReader);
            GetDescriptionUstLELoadAlgorithm().Load(lzgReader, lzgConfig.DescriptionUstLE);
            GetHirsmanParamsLoadAlgorithm().Load(lzgReader, lzgConfig.HirschmannParams);
        }

        protected override ILZGComponentLoadAlgorithm GetProtectsLoadAlgorithm() { return new LzgProtectListLoadAlgorithm_4_0_3_1(); }

        protected virtual ILZGComponentLoadAlgorithm GetDescriptionUstLELoadAlgorithm() { return new LzgDescriptionUstLELoadAlgorithm_4_0_3_1(); }

        protected virtual ILZGComponentLoadAlgorithm GetHirsmanParamsLoadAlgorithm() { return new LZGHirsmanParamsLoadAlgorithm(); }
    }
}
