using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Versions;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм сохранения конфигурации устройства
    /// </summary>
    internal class CzgConfigSaveAlgorithm_4_5_0_3 : CzgConfigSaveAlgorithm_4_5_0_2
    {
        /// <summary>
        /// The later versions override this method again and call it through base.Save, so its tail
        /// sections sit in the middle of their output.
        /// </summary>
        public override void Save(IETALWriter saver, CzgConfig2 czgConfig)
        {
            // Inherited output comes first and the two new sections come after it, so moving these
            // calls changes where the sections sit in the written stream.
            base.Save(saver, czgConfig);
            GetUserDataSaveAlgorithm().Save(saver, czgConfig.UserData);
            GetIec103SlavesSaveAlgorithm().Save(saver, czgConfig.Iec103Slaves);
        }

        protected virtual CzgIec103SlavesSaveAlgorithm GetIec103SlavesSaveAlgorithm()
        {
            return new CzgIec103SlavesSaveAlgorithm();
        }

        protected virtual CzgUserDataSaveAlgorithm_4_5_0_3 GetUserDataSaveAlgorithm()
        {
            return new CzgUserDataSaveAlgorithm_4_5_0_3();
        }

        /// <summary>
        /// Each factory builds a new writer on every call and nothing is cached, so no writer
        /// instance is shared between two saves.
        /// </summary>
        protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
        {
            return new CzgSoftSettingsSaveAlgorithm_4_5_0_3();
        }

        protected override CzgMatrixSaveAlgorithm_4_1_0_0 GetMatrixSaveAlgorithm()
        {
            return new CzgMatrixSaveAlgorithm_4_5_0_3();
        }

        protected override CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
        {
            return new CzgBlocksSaveAlgorithm_4_5_0_3();
        }

        protected override CzgProtectsListSaveAlgorithm_4_1_0_0 GetProtectListSaveAlgorithm()
        {
            return new CzgProtectsListSaveAlgorithm_4_5_0_3();
        }

        protected override CalculatedMeasuringListSaveAlgorithm_4_1_0_0 GetCalculatedMeasuringListSaveAlgorithm()
        {
            return new CalculatedMeasuringListSaveAlgorithm_4_5_0_3();
        }

        protected override CzgChainsSaveAlgorithm_4_1_0_0 GetChainListSaveAlgorithm()
        {
            return new CzgChainsSaveAlgorithm_4_5_0_3();
        }

        protected override CzgDspStatesSaveAlgorithm GetCzgDspStateSaveAlgorithm()
        {
            return new CzgDspStatesSaveAlgorithm_4_5_0_3();
        }

        protected override CzgSSFStatesSaveAlgorithm GetCzgSSFStateSaveAlgorithm()
        {
            return new CzgSsfStatesSaveAlgorithm_4_5_0_3();
        }

        protected override CZGClientSaveAlgorithm GetClientSaveAlgorithm()
        {
            return new CzgClientSaveAlgorithm_4_5_0_3();
        }

        protected override CzgNetworkSaveAlgorithm_4_5_0_2 GetNetworkSaveAlgorithm()
        {
            return new CzgNetworkSaveAlgorithm_4_5_0_3();
        }

        protected override CzgLogicElementsSaveAlgorithm_4_1_0_0 GetLogicElementsSaveAlgorithm()
        {
            return new CzgLogicElementsSaveAlgorithm_4_5_0_3();
        }

        /// <summary>
        /// The type names are written out in full because this file does not import the FuncBlocks
        /// namespace.
        /// </summary>
        protected override Melrevio.CZGLib.CZG2.FuncBlocks.CzgFunctionalBlockSaveAlgorithm GetCzgFunctionalBlockSaveAlgorithm()
        {
            return new Melrevio.CZGLib.CZG2.FuncBlocks.CzgFunctionalBlockSaveAlgorithm_4_5_0_3();
        }

        protected override CzgSwitchControlsSaveAlgorithm GetCzgSwitchControlsSaveAlgoritm()
        {
            return new CzgSwitchControlsSaveAlgorithm_4_5_0_3();
        }

        protected override CzgSerialProtocolListSaveAlgorithm GetCzgSerialProtocolsSaveAlgorithm()
        {
            return new CzgSerialProtocolListSaveAlgorithm_4_5_0_3();
        }

        protected override CzgEthernetProtocolListSaveAlgorithm GetCzgEthernetProtocolsSaveAlgorithm()
        {
            return new CzgEthernetProtocolListSaveAlgorithm_4_5_0_3();
        }
    }
}
