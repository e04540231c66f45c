using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Comtrade;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Hdr;
using Melrevio.CZGLib.CZG2.Inf;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Switch;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.CZG2.Versions;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigLoadAlgorithm_4_5_0_8 : CzgConfigLoadAlgorithm_4_5_0_7
    {
        protected override void BuildConfigLoadAlogrithm(IETALReader reader, CzgConfig2 config)
        { 
            // The base list is registered first, so in this method the four components below
            // always follow every inherited one; the reader is only passed on to the base.
            base.BuildConfigLoadAlogrithm(reader, config);
            AddLoadingComponent(config.EquipmentList, GetEquipmentListLoadAlgorithm());
            AddLoadingComponent(config.HdrEquipmentImosSettingList, GetHdrEquipmentImosSettingListLoadAlgorithm());
            AddLoadingComponent(config.InfEquipmentImosSettingList, GetInfEquipmentImosSettingListLoadAlgorithm());
            AddLoadingComponent(config.VectorGroupCorrectorList, GetVectorGroupCorrectorListLoadAlgorithm());
        }
       
        protected override InGooseSettingsLoadAlgorithm GetIec61850InGooseSettingsLoadAlgorithm()
        {
            return new InGooseSettingsLoadAlgorithm_4_5_0_8();
        }

        protected override IndicationMeasuringsLoadAlgorithm_4_1_1_0 GetIndicationMeasuringsLoadAlgorithm()
        {
            return new IndicationMeasuringsLoadAlgorithm_4_5_0_8();
        }

        protected override CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm()
        {
            return new CzgSoftSettingsLoadAlgorithm_4_5_0_8();
        }

        protected override CZGProjectLoadAlgorithm GetProjectLoadAlgorithm()
        {
            return new CZGProjectLoadAlgorithm_4_5_0_8();
        }
        protected override CzgMatrixLoadAlgorithm_4_1_0_0 GetMatrixLoadAlgorithm()
        {
            return new CzgMatrixLoadAlgorithm_4_5_0_8();
        }

        protected override CzgOffMatrixLoadAlgorithm_4_1_0_0 GetOffMatrixLoadAlgorithm()
        {
            return new CzgOffMatrixLoadAlgorithm_4_5_0_8();
        }

        protected virtual EquipmentListLoadAlgorithm GetEquipmentListLoadAlgorithm()
        {
            return new EquipmentListLoadAlgorithm();
        }

        protected virtual Hdr.EquipmentImosSettingListLoadAlgorithm GetHdrEquipmentImosSettingListLoadAlgorithm()
        {
            return new Hdr.EquipmentImosSettingListLoadAlgorithm();
        }

        protected virtual Inf.EquipmentImosSettingListLoadAlgorithm GetInfEquipmentImosSettingListLoadAlgorithm()
        {
            return new Inf.EquipmentImosSettingListLoadAlgorithm();
        }
        protected virtual CzgVectorGroupCorrectorListLoadAlgorithm GetVectorGroupCorrectorListLoadAlgorithm()
        {
            return new CzgVectorGroupCorrectorListLoadAlgorithm_4_5_0_8();
        }
        protected override CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm()
        {
            return new CzgBlocksLoadAlgorithm_4_5_0_8();
        }
    }
}
