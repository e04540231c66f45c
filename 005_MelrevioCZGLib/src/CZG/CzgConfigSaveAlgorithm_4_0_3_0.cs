namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Алгоритм сохранения конфигурации версии 4.0.3.0
    /// </summary>
    [SupportedCZGVersions("4.0.3.0")]
    class CZGConfigSaveAlgorithm_4_0_3_0 : CZGConfigSaveAlgorithm_4_0_2_0
    {
        protected override CZGLib.CZG.Protects.CZGProtectListSaveAlgorithm GetProtectListSaveAlgorithm()
        {
            return new CZGLib.CZG.Protects.CZGProtectListSaveAlgorithm_4_0_3_0();
        }

        protected virtual CZGUserSaveAlgorithm GetUserSaveAlgorithm()
        {
            return new CZGUserSaveAlgorithm();
        }

        protected virtual CZGLib.CZG.Switch.CZGSwitchListSaveAlgorithm GetSwitchListSaveAlgorithm()
        {
            return new CZGLib.CZG.Switch.CZGSwitchListSaveAlgorithm();
        }

        protected virtual CZGLib.CZG.Switch.CZGSwitchPhaseSaveAlgorithm GetSwitchPhaseListSaveAlgorithm()
        {
            return new CZGLib.CZG.Switch.CZGSwitchPhaseSaveAlgorithm();
        }

        protected override CZGLib.CZG.Blocks.CZGBlockListSaveAlgorithm GetBlockListSaveAlgorithm()
        {
            return new CZGLib.CZG.Blocks.CZGBlockListSaveAlgorithm_4_0_3_0();
        }

        protected virtual CZGLib.CZG.Logic.CzgProgramLiningsSaveAlgorithm GetProgramLiningsSaveAlgorithm()
        {
            return new CZGLib.CZG.Logic.CzgProgramLiningsSaveAlgorithm();
        }

        public override void Save(ETAL.IETALWriter saver, CZGConfig czgConfig)
        {
            GetVersionsSaveAlgorithm().Save(saver, czgConfig.Versions);
            // User is new in this layout and goes directly after Versions, before Client.
            GetUserSaveAlgorithm().Save(saver, czgConfig.User);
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
            GetOffMatrixSaveAlgorithm().Save(saver, czgConfig.OffMatrix);

            //Выключатели
            GetSwitchListSaveAlgorithm().Save(saver, czgConfig.SwitchList);
            GetSwitchPhaseListSaveAlgorithm().Save(saver, czgConfig.SwitchPhaseList);

            GetProgramLiningsSaveAlgorithm().Save(saver, czgConfig.ProgramLinings);
        }
    }
}
