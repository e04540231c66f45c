namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Алгоритм сохранения конфигурации версии 4.0.5.0
    /// </summary>
    [SupportedCZGVersions("4.0.5.0")]
    class CZGConfigSaveAlgorithm_4_0_5_0:CZGConfigSaveAlgorithm_4_0_4_0
    {
        protected override CZGLib.CZG.Chains.CZGChainListSaveAlgorithm GetChainListSaveAlgorithm()
        {
            return new CZGLib.CZG.Chains.CZGChainListSaveAlgorithm_4_0_5_0();
        }
        protected virtual CZGLib.CZG.Chains.CzgAnalogInputsSaveAlgorithm_4_0_5_0 GetAnalogInputsSaveAlgorithm()
        {
            return new CZGLib.CZG.Chains.CzgAnalogInputsSaveAlgorithm_4_0_5_0();
        }
        protected override CZGLib.CZG.Blocks.CZGBlockListSaveAlgorithm GetBlockListSaveAlgorithm()
        {
            return new CZGLib.CZG.Blocks.CzgBlockListSaveAlgorithm_4_0_5_0();
        }
        protected virtual CZGLib.CZG.Blocks.CzgDigitalCabinetInputListSaveAlgorithm_4_0_5_0 GetDigitalCabinetInputListSaveAlgorithm()
        {
            return new CZGLib.CZG.Blocks.CzgDigitalCabinetInputListSaveAlgorithm_4_0_5_0();
        }
        protected virtual CZGLib.CZG.Blocks.CzgDigitalCabinetOutputListSaveAlgorithm_4_0_5_0 GetDigitalCabinetOutputListSaveAlgorithm()
        {
            return new CZGLib.CZG.Blocks.CzgDigitalCabinetOutputListSaveAlgorithm_4_0_5_0();
        }

        public override void Save(ETAL.IETALWriter saver, CZGConfig czgConfig)
        {
            // Must run first so that the three new components are written after all earlier ones.
            base.Save(saver, czgConfig);
            GetAnalogInputsSaveAlgorithm().Save(saver, czgConfig.AnalogInputs);
            GetDigitalCabinetInputListSaveAlgorithm().Save(saver, czgConfig.DigitalCabinetInputList);
            GetDigitalCabinetOutputListSaveAlgorithm().Save(saver, czgConfig.DigitalCabinetOutputList);
        }
    }
}
