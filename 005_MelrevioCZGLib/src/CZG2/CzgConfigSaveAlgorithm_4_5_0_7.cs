using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм сохранения конфигурации устройства 4.5.0.7
    /// </summary>
    internal class CzgConfigSaveAlgorithm_4_5_0_7 : CzgConfigSaveAlgorithm_4_5_0_6
    {

        public override void Save(IETALWriter saver, CzgConfig2 czgConfig)
        {
            base.Save(saver, czgConfig);
            // This call reaches through ElectronicKeysSettings, so that object must be non-null or
            // a NullReferenceException is thrown. Only its key list is written, not the whole
            // settings object.
            GetElectronicKeyListSaveAlgorithm().Save(saver, czgConfig.ElectronicKeysSettings.ElectronicKeyList);
            // The control mode source follows the key list, and later versions append their
            // sections after it.
            GetControlModeSourceSaveAlgorithm().Save(saver, czgConfig.ControlModeSource);
        }

        protected virtual CzgElectronicKeyListSaveAlgorithm GetElectronicKeyListSaveAlgorithm()
        {
            return new CzgElectronicKeyListSaveAlgorithm();
        }

        protected virtual CzgControlModeSourceSaveAlgorithm GetControlModeSourceSaveAlgorithm()
        {
            return new CzgControlModeSourceSaveAlgorithm();
        }

		protected override CZGProjectSaveAlgorithm GetProjectSaveAlgorithm()
		{
			return new CZGProjectSaveAlgorithm_4_5_0_7();
		}

		protected override CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
		{
			return new CzgBlocksSaveAlgorithm_4_5_0_7();
		}

		protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
		{
			return new CzgSoftSettingsSaveAlgorithm_4_5_0_7();
		}

		protected override CZGClientSaveAlgorithm GetClientSaveAlgorithm()
		{
			return new CzgClientSaveAlgorithm_4_5_0_7();
		}

		protected override CZGSettingSuiteListSaveAlgorithm GetSettingSuiteListSaveAlgorithm()
		{
			return new CZGSettingSuiteListSaveAlgorithm_4_5_0_7();
		}

		protected override CalculatedMeasuringSettingsListSaveAlgorithm GetCalculatedMeasuringSettingsListSaveAlgorithm()
		{
			return new CalculatedMeasuringSettingsListSaveAlgorithm_4_5_0_7();
		}

		protected override CzgProtectsListSaveAlgorithm_4_1_0_0 GetProtectListSaveAlgorithm()
		{
			return new CzgProtectsListSaveAlgorithm_4_5_0_7();
		}

		protected override InGooseSettingsSaveAlgorithm GetIec61850InGooseSettingsSaveAlgorithm()
		{
			return new InGooseSettingsSaveAlgorithm_4_5_0_7();
		}

		protected override OutGooseSettingsSaveAlgorithm GetIec61850OutGooseSettingsSaveAlgorithm()
		{
			return new OutGooseSettingsSaveAlgorithm_4_5_0_7();
		}

		protected override CzgMatrixSaveAlgorithm_4_1_0_0 GetMatrixSaveAlgorithm()
		{
			return new CzgMatrixSaveAlgorithm_4_5_0_7();
		}

		protected override CzgLogicElementsSaveAlgorithm_4_1_0_0 GetLogicElementsSaveAlgorithm()
		{
			return new CzgLogicElementsSaveAlgorithm_4_5_0_7();
		}
	}
}
