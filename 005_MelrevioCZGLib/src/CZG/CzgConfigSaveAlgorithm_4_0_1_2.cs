namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Алгоритм сохранения конфигурации версии 4.0.1.2
    /// </summary>
    [SupportedCZGVersions(From = "4.0.1.2", To = "4.0.1.3")]
    class CZGConfigSaveAlgorithm_4_0_1_2 : CZGConfigSaveAlgorithm
    {
        protected override CZGLib.CZG.Matrix.CZGMatrixSaveAlgorithm GetIMOSListSaveAlgorithm()
        {
            return new CZGLib.CZG.Matrix.CZGMatrixSaveAlgorithm_4_0_1_3();
        }

        /// <summary>
        /// Declared virtual here so that later layouts can substitute the interface list writer.
        /// This class uses the plain one.
        /// </summary>
        protected virtual CZGInterfaceListSaveAlgorithm GetInterfaceListSaveAlgorithm()
        {
            return new CZGInterfaceListSaveAlgorithm();
        }

        protected virtual CZGLib.CZG.Registrator.CZGRegistratorSaveAlgorithm GetRegistratorSaveAlgorithm()
        {
            return new CZGLib.CZG.Registrator.CZGRegistratorSaveAlgorithm();
        }

        protected override CZGLib.CZG.Chains.CZGVectorListSaveAlgorithm GetVectorListSaveAlgorithm()
        {
            return new CZGLib.CZG.CZGVectorListSaveAlgorithm_4_0_1_3();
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
            GetChainListSaveAlgorithm().Save(saver, czgConfig.ChainList);
            GetVectorListSaveAlgorithm().Save(saver, czgConfig.VectorList);
            GetProtectListSaveAlgorithm().Save(saver, czgConfig.ProtectList);
            GetCabinetMeasurandsSaveAlgorithm().Save(saver, czgConfig.CabinetMeasurands);
            GetCallIzmSaveAlgorithm().Save(saver, czgConfig.CallIzmList);
            // A second instance from GetProtectListSaveAlgorithm writes the protect list's
            // additional data. This happens after CabinetMeasurands and CallIzmList, not together
            // with the main protect data.
            GetProtectListSaveAlgorithm().SaveAdditionalData(saver, czgConfig.ProtectList);

            //Параметры IMOS матрицы с одним блоком реле
            GetIMOSListSaveAlgorithm().Save(saver, czgConfig.Matrix);


            // The block list is written last, after the matrix.
            GetBlockListSaveAlgorithm().Save(saver, czgConfig.BlockList);
        }
    }
}
