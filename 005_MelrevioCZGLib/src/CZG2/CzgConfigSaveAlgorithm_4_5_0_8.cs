using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Comtrade;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
	/// <summary>
	/// Алгоритм сохранения конфигурации устройства 4.5.0.8
	/// </summary>
	internal class CzgConfigSaveAlgorithm_4_5_0_8 : CzgConfigSaveAlgorithm_4_5_0_7
	{
		public override void Save(IETALWriter saver, CzgConfig2 czgConfig)
		{
			base.Save(saver, czgConfig);
		    // These four sections follow the control mode source written by 4.5.0.7. Each is fed
		    // its own list from the configuration, and the order of these calls is the order of
		    // the sections in the output.
		    GetEquipmentListSaveAlgorithm().Save(saver, czgConfig.EquipmentList);
            GetHdrEquipmentImosSettingListSaveAlgorithm().Save(saver, czgConfig.HdrEquipmentImosSettingList);
            GetInfEquipmentImosSettingListSaveAlgorithm().Save(saver, czgConfig.InfEquipmentImosSettingList);
			GetVectorGroupCorrectorListSaveAlgorithm().Save(saver, czgConfig.VectorGroupCorrectorList);
		}

		protected override InGooseSettingsSaveAlgorithm GetIec61850InGooseSettingsSaveAlgorithm()
		{
			return new InGooseSettingsSaveAlgorithm_4_5_0_8();
		}

		protected override IndicationMeasuringsSaveAlgorithm_4_1_1_0 GetIndicationMeasuringsSaveAlgorithm()
		{
			return new IndicationMeasuringsSaveAlgorithm_4_5_0_8();
		}

		protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
		{
			return new CzgSoftSettingsSaveAlgorithm_4_5_0_8();
		}

		protected override CZGProjectSaveAlgorithm GetProjectSaveAlgorithm()
		{
			return new CZGProjectSaveAlgorithm_4_5_0_8();
		}

        protected virtual EquipmentListSaveAlgorithm GetEquipmentListSaveAlgorithm()
        {
            return new EquipmentListSaveAlgorithm();
        }

        /// <summary>
        /// Hdr and Inf each contain a class named EquipmentImosSettingListSaveAlgorithm, and the
        /// namespace prefix is the only thing that tells the two writers apart.
        /// </summary>
        protected virtual Hdr.EquipmentImosSettingListSaveAlgorithm GetHdrEquipmentImosSettingListSaveAlgorithm()
        {
            return new Hdr.EquipmentImosSettingListSaveAlgorithm();
        }

        protected virtual Inf.EquipmentImosSettingListSaveAlgorithm GetInfEquipmentImosSettingListSaveAlgorithm()
        {
            return new Inf.EquipmentImosSettingListSaveAlgorithm();
        }

	    protected virtual CzgVectorGroupCorrectorListSaveAlgorithm GetVectorGroupCorrectorListSaveAlgorithm()
        {
            return new CzgVectorGroupCorrectorListSaveAlgorithm_4_5_0_8();
        }

		protected override CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
		{
			return new CzgBlocksSaveAlgorithm_4_5_0_8();
		}
	}
}
