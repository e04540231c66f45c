using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.LZG2
{
    class LZGConfigLoadAlgorithm_4_1_1_2 : LZGConfigLoadAlgorithm_4_1_1_1
    {
        public new static bool LZGVersionSupported(CZGVersion lzgVersion)
        {
            return lzgVersion == new CZGVersion("4.1.1.2");
        }

        public override void Load(ETAL.IETALReader lzgReader, LzgConfig2 lzgConfig)
        {
            base.Load(lzgReader, lzgConfig);
            lzgConfig.WaveFaultCalcBlocks.Load(lzgReader);
            lzgConfig.WaveFaultIzmerBlocks.Load(lzgReader);
            lzgConfig.ESwitchKeysDefaultNameSection.Load(lzgReader);
            lzgConfig.ESwitchKeyBlocksList.Load(lzgReader);
            lzgConfig.ModuleIndicationBinding.Load(lzgReader);
            // Unlike the plain component Load calls above, these four lists go through factory
            // methods, so a subclass can change how they are read without repeating this sequence.
            this.GetWaveFaultDiscreteInputsSignalLoadAlgorithm().Load(lzgReader, lzgConfig.WaveFaultDiscreteInputsSignals);
            this.GetWaveFaultDiscreteOutputsSignalLoadAlgorithm().Load(lzgReader, lzgConfig.WaveFaultDiscreteOutputsSignals);
            this.LzgDigitalInputsBlocksLoadAlgorithm().Load(lzgReader, lzgConfig.DigitalInputsBlocks);
            this.LzgDigitalOutputBlocksLoadAlgorithm().Load(lzgReader, lzgConfig.DigitalOutputsBlocks);
            lzgConfig.DiagErrorsNames.Load(lzgReader);
        }

        /// <summary>
        /// Each factory call returns a new loader instance. No loader state carries over between
        /// calls.
        /// </summary>
        protected virtual ILZGComponentLoadAlgorithm GetWaveFaultDiscreteOutputsSignalLoadAlgorithm()
        {
            return new LzgWaveFaultDiscreteOutputsSignalLoadAlgorithm();
        }

        protected virtual ILZGComponentLoadAlgorithm GetWaveFaultDiscreteInputsSignalLoadAlgorithm()
        {
            return new LzgWaveFaultDiscreteInputsSignalLoadAlgorithm();
        }

        protected virtual ILZGComponentLoadAlgorithm LzgDigitalInputsBlocksLoadAlgorithm()
        {
            return new LzgDigitalInputsBlocksListLoadAlgorithm_4_1_1_2();
        }

        protected virtual ILZGComponentLoadAlgorithm LzgDigitalOutputBlocksLoadAlgorithm()
        {
            return new LzgDigitalOutputsBlocksLoadAlgorithm_4_1_1_2();
        }

        protected override ILZGComponentLoadAlgorithm GetProgramProtocolLoadAlgorithm()
        {
            return new LzgProgramProtocolsLoadAlgorithm_4_1_1_2();
        }

        protected override ILZGComponentLoadAlgorithm LzgAnalogInputBlocksLoadAlgorithm()
        {
            return new LzgSensorBlocksLoadAlgorithm_4_1_1_2();
        }

        protected override ILZGComponentLoadAlgorithm GetEthernetInterfaceListLoadAlgorithm()
        {
            return new LzgEthernetInterfaceListLoadAlgorithm_4_1_1_2();
        }

        protected override ILZGComponentLoadAlgorithm GetInternalDspCommandListLoadAlgorithm()
        {
            return new LzgInternalDspCommandLoadAlgorithm_4_1_1_2();
        }

        protected override ILZGComponentLoadAlgorithm GetProtectsLoadAlgorithm()
        {
            return new LzgProtectListLoadAlgorithm_4_1_1_2();
        }
    }
}
