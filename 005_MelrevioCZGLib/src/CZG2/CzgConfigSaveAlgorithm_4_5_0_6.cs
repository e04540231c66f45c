using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Iec61850.ReportBlocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм сохранения конфигурации устройства 4.5.0.6
    /// </summary>
    internal class CzgConfigSaveAlgorithm_4_5_0_6 : CzgConfigSaveAlgorithm_4_5_0_5
    {
        protected override CalculatedMeasuringListSaveAlgorithm_4_1_0_0 GetCalculatedMeasuringListSaveAlgorithm()
        {
            return new CalculatedMeasuringListSaveAlgorithm_4_5_0_6();
        }

        protected override CzgChainsSaveAlgorithm_4_1_0_0 GetChainListSaveAlgorithm()
        {
            return new CzgChainsSaveAlgorithm_4_5_0_6();
        }

        protected override CzgMatrixSaveAlgorithm_4_1_0_0 GetMatrixSaveAlgorithm()
        {
            return new CzgMatrixSaveAlgorithm_4_5_0_6();
        }

        protected override CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
        {
            return new CzgBlocksSaveAlgorithm_4_5_0_6();
        }

        /// <summary>
        /// Unlike the other factories this one is public, because an override must keep the
        /// accessibility of the member it overrides. Code outside the class hierarchy can therefore
        /// also obtain the report block writer.
        /// </summary>
        public override ReportBlockListSaveAlgorithm GetIec61850ReportBlockListSaveAlgorithm()
        {
            return new ReportBlockListSaveAlgorithm_4_5_0_6();
        }
    }
}
