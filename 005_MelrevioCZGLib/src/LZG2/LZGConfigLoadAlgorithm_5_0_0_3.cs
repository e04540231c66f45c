using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.LZG2
{
    class LZGConfigLoadAlgorithm_5_0_0_3 : LZGConfigLoadAlgorithm_5_0_0_2
    {
        /// <summary>
        /// Проверяет поддержку группы версий
        /// </summary>
        /// <param name="lzgVersion"></param>
        /// <returns></returns>
        public new static bool LZGVersionSupported(CZGVersion lzgVersion)
        {
            return lzgVersion == new CZGVersion("5.0.0.3");
        }
        public override void Load(ETAL.IETALReader lzgReader, LzgConfig2 lzgConfig)
        {
            base.Load(lzgReader, lzgConfig);
            this.GetInternalDspCommandListLoadAlgorithm().Load(lzgReader, lzgConfig.InternalDspCommandList);
            this.GetServiceListLoadAlgorithm().Load(lzgReader, lzgConfig.ServiceList);
            this.GetTerminalInfoBitsListLoadAlgorithm().Load(lzgReader, lzgConfig.TerminalInfoBitsList);
        }

        protected override ILZGComponentLoadAlgorithm GetRegStateDspListLoadAlgorithm()
        {
            return new LzgRegStateDspListLoadAlgorithm_4_1_1_1();
        }

        protected override ILZGComponentLoadAlgorithm GetRegSsfListLoadAlgorithm()
        {
            return new LzgRegSsfListLoadAlgorithm_4_1_1_1();
        }

        /// <summary>
        /// Returns the unversioned loader, not one of the numbered variants.
        /// </summary>
        protected virtual ILZGComponentLoadAlgorithm GetInternalDspCommandListLoadAlgorithm()
        {
            return new LzgInternalDspCommandLoadAlgorithm();
        }

        protected virtual ILZGComponentLoadAlgorithm GetServiceListLoadAlgorithm()
        {
            return new LzgServiceListLoadAlgorithm();
        }

        protected virtual ILZGComponentLoadAlgorithm GetTerminalInfoBitsListLoadAlgorithm()
        {
            return new LzgTerminalInfoBitsListLoadAlgorithm();
        }
    }
}
