using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Registrator;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм сохранения конфигурации устройства
    /// </summary>
    internal class CzgConfigSaveAlgorithm_4_5_0_4 : CzgConfigSaveAlgorithm_4_5_0_3
    {
        public override void Save(IETALWriter saver, CzgConfig2 czgConfig)
        {
            base.Save(saver, czgConfig);
            // This section is written last for this version; versions that derive from this one
            // write their own sections after it.
            GetCalculatedMeasuringSettingsListSaveAlgorithm().Save(saver, czgConfig.CalculatedMeasuringSettingList);
        }

        protected virtual CalculatedMeasuringSettingsListSaveAlgorithm GetCalculatedMeasuringSettingsListSaveAlgorithm()
        {
            return new CalculatedMeasuringSettingsListSaveAlgorithm();
        }

        /// <summary>
        /// The registrator writer is swapped in for this version; its position in the file is set
        /// by the base Save.
        /// </summary>
        protected override CZGRegistratorSaveAlgorithm GetRegistratorSaveAlgorithm()
        {
            return new CzgRegistratorSaveAlgorithm_4_5_0_4();
        }

        protected override CzgMatrixSaveAlgorithm_4_1_0_0 GetMatrixSaveAlgorithm()
        {
            return new CzgMatrixSaveAlgorithm_4_5_0_4();
        }

        protected override CalculatedMeasuringListSaveAlgorithm_4_1_0_0 GetCalculatedMeasuringListSaveAlgorithm()
        {
            return new CalculatedMeasuringListSaveAlgorithm_4_5_0_4();
        }

        protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
        {
            return new CzgSoftSettingsSaveAlgorithm_4_5_0_4();
        }
        protected override CzgLogicElementsSaveAlgorithm_4_1_0_0 GetLogicElementsSaveAlgorithm()
        {
            return new CzgLogicElementsSaveAlgorithm_4_5_0_4();
        }

        protected override CzgChainsSaveAlgorithm_4_1_0_0 GetChainListSaveAlgorithm()
        {
            return new CzgChainsSaveAlgorithm_4_5_0_4();
        }
    }
}
