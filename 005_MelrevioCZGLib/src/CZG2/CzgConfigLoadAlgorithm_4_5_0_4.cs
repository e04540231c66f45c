/*
 * Extends CzgConfigLoadAlgorithm_4_5_0_3 in two ways. It appends a calculated-measuring settings
 * loader after all inherited registrations. It also swaps in _4_5_0_4 loaders for the registrator,
 * matrix, calculated measurings, soft settings, logic elements and chains.
 */
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgConfigLoadAlgorithm_4_5_0_4 : CzgConfigLoadAlgorithm_4_5_0_3
    {
        /// <summary>
        /// CalculatedMeasuringSettingList becomes the final entry, after Iec103Slaves.
        /// CzgConfigLoadAlgorithm_4_5_0_6 keeps it last when it rebuilds the list by hand.
        /// </summary>
        protected override void BuildConfigLoadAlogrithm(IETALReader reader, CzgConfig2 config)
        {
            base.BuildConfigLoadAlogrithm(reader, config);
            AddLoadingComponent(config.CalculatedMeasuringSettingList, GetCalculatedMeasuringSettingsListLoadAlgorithm());
        }

        /// <summary>
        /// Virtual so that CzgConfigLoadAlgorithm_4_5_0_7 can return its own settings loader, which
        /// must therefore derive from CalculatedMeasuringSettingsListLoadAlgorithm.
        /// </summary>
        protected virtual CalculatedMeasuringSettingsListLoadAlgorithm GetCalculatedMeasuringSettingsListLoadAlgorithm()
        {
            return new CalculatedMeasuringSettingsListLoadAlgorithm();
        }

        protected override CZGRegistratorLoadAlgorithm GetRegistratorLoadAlgorithm()
        {
            return new CzgRegistratorLoadAlgorithm_4_5_0_4();
        }

        protected override CzgMatrixLoadAlgorithm_4_1_0_0 GetMatrixLoadAlgorithm()
        {
            return new CzgMatrixLoadAlgorithm_4_5_0_4();
        }

        protected override CalculatedMeasuringListLoadAlgorithm_4_1_0_0 GetCalculatedMeasuringListLoadAlgorithm()
        {
            return new CalculatedMeasuringListLoadAlgorithm_4_5_0_4();
        }

        protected override CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm()
        {
            return new CzgSoftSettingsLoadAlgorithm_4_5_0_4();
        }

        protected override CzgLogicElementsLoadAlgorithm_4_1_0_0 GetLogicElementsLoadAlgorithm()
        {
            return new CzgLogicElementsLoadAlgorithm_4_5_0_4();
        }

        protected override CzgChainsLoadAlgorithm_4_1_0_0 GetChainListLoadAlgorithm()
        {
            return new CzgChainsLoadAlgorithm_4_5_0_4();
        }
    }
}
