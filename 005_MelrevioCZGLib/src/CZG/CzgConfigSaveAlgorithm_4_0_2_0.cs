namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Алгоритм сохранения конфигурации версии 4.0.2.0
    /// </summary>
    [SupportedCZGVersions("4.0.2.0")]
    class CZGConfigSaveAlgorithm_4_0_2_0 : CZGConfigSaveAlgorithm_4_0_1_2
    {
        protected override CZGLib.CZG.Chains.CZGChainListSaveAlgorithm GetChainListSaveAlgorithm()
        {
            return new CZGLib.CZG.Chains.CZGChainListSaveAlgorithm_4_0_2_0();
        }

        protected override CZGLib.CZG.Protects.CZGProtectListSaveAlgorithm GetProtectListSaveAlgorithm()
        {
            return new CZGLib.CZG.Protects.CZGProtectListSaveAlgorithm_4_0_2_0();
        }

        protected override CZGLib.CZG.Chains.CZGVectorListSaveAlgorithm GetVectorListSaveAlgorithm()
        {
            return new CZGLib.CZG.CZGVectorListSaveAlgorithm_4_0_2_0();
        }

        protected virtual CZGFrequncyGroupListSaveAlgorithm GetFrequncyGroupListSaveAlgorithm()
        {
            return new CZGFrequncyGroupListSaveAlgorithm();
        }

        protected override CZGLib.CZG.Blocks.CZGBlockListSaveAlgorithm GetBlockListSaveAlgorithm()
        {
            return new CZGLib.CZG.Blocks.CZGBlockListSaveAlgorithm_4_0_2_0();
        }

        protected virtual CZGLib.CZG.Matrix.CZGOffMatrixSaveAlgorithm GetOffMatrixSaveAlgorithm()
        {
            return new CZGLib.CZG.Matrix.CZGOffMatrixSaveAlgorithm();
        }

        protected override CZGLib.CZG.Matrix.CZGMatrixSaveAlgorithm GetIMOSListSaveAlgorithm()
        {
            return new CZGLib.CZG.Matrix.CZGMatrixSaveAlgorithm_4_0_2_0();
        }

        public override void Save(ETAL.IETALWriter saver, CZGConfig czgConfig)
        {
            GetVersionsSaveAlgorithm().Save(saver, czgConfig.Versions);
            GetClientSaveAlgorithm().Save(saver, czgConfig.Client);
            GetSoftSaveAlgorithm().Save(saver, czgConfig.Soft);
            GetProjectSaveAlgorithm().Save(saver, czgConfig.Project);

            GetADCBlockChannelListSaveAlgorithm().Save(saver, czgConfig.ADCBlockChannelList);
            GetCheckListSaveAlgorithm().Save(saver, czgConfig.CheckList);
            GetCounterListSaveAlgorithm().Save(saver, czgConfig.CounterList);

            GetInterfaceListSaveAlgorithm().Save(saver, czgConfig.InterfaceList);
            GetRegistratorSaveAlgorithm().Save(saver, czgConfig.Registrator);

            GetDTListSaveAlgorithm().Save(saver, czgConfig.DTList);
            GetFrequncyGroupListSaveAlgorithm().Save(saver, czgConfig.FrequecyGroupList);
            GetChainListSaveAlgorithm().Save(saver, czgConfig.ChainList);
            GetVectorListSaveAlgorithm().Save(saver, czgConfig.VectorList);
            GetProtectListSaveAlgorithm().Save(saver, czgConfig.ProtectList);
            GetCabinetMeasurandsSaveAlgorithm().Save(saver, czgConfig.CabinetMeasurands);
            GetCallIzmSaveAlgorithm().Save(saver, czgConfig.CallIzmList);
            GetProtectListSaveAlgorithm().SaveAdditionalData(saver, czgConfig.ProtectList);

            //Параметры IMOS матрицы с одним блоком реле
            GetIMOSListSaveAlgorithm().Save(saver, czgConfig.Matrix);


            GetBlockListSaveAlgorithm().Save(saver, czgConfig.BlockList);
            // The off matrix follows the block list and is the last step of this layout.
            GetOffMatrixSaveAlgorithm().Save(saver, czgConfig.OffMatrix);
        }
    }
}
