/*
 * Picks, for each configuration component, which versioned save algorithm writes it. It does this
 * through a chain of three classes: 5_0_0_2 derives from 5_0_0_1, which derives from 5_0_0_0,
 * which derives from CzgConfigSaveAlgorithm_4_5_0_9. Every override is a factory that builds a new
 * instance on each call and keeps no state, so the classes differ only in the type each getter
 * returns. A getter that a class does not override falls through to the nearest ancestor's choice.
 * The effective set for 5_0_0_2 is therefore its own overrides, plus whatever 5_0_0_1, 5_0_0_0 and
 * the base pick for the rest.
 */
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Switch;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Baseline of the 5_0_0_x chain. Only four getters here return 5_0_0_0 types: blocks, inbound
    /// GOOSE settings, switch controls and switch phase. The others return algorithms of 4_x
    /// versions or unversioned ones.
    /// </summary>
    internal class CzgConfigSaveAlgorithm_5_0_0_0 : CzgConfigSaveAlgorithm_4_5_0_9
    {
        /// <summary>
        /// Each getter's return type is the oldest versioned base of its algorithm family, such as
        /// 4_1_0_0 here. Any newer subclass of that base can be returned without changing the
        /// signature.
        /// </summary>
        protected override CzgChainsSaveAlgorithm_4_1_0_0 GetChainListSaveAlgorithm()
        {
            return new CzgChainsSaveAlgorithm_4_5_0_6();
        }

        /// <summary>
        /// Block list saving uses the 5_0_0_0 variant, and neither subclass below overrides it, so
        /// the whole chain keeps it.
        /// </summary>
        protected override CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
        {
            return new CzgBlocksSaveAlgorithm_5_0_0_0();
        }

        /// <summary>
        /// Registrator saving stays on the 4_5_0_4 variant for the whole chain, because neither
        /// subclass overrides this getter.
        /// </summary>
        protected override CZGRegistratorSaveAlgorithm GetRegistratorSaveAlgorithm()
        {
            return new CzgRegistratorSaveAlgorithm_4_5_0_4();
        }
        /// <summary>
        /// 5_0_0_1 replaces this choice with its own inbound GOOSE variant.
        /// </summary>
        protected override InGooseSettingsSaveAlgorithm GetIec61850InGooseSettingsSaveAlgorithm()
        {
            return new InGooseSettingsSaveAlgorithm_5_0_0_0();
        }
        protected override CzgSwitchControlsSaveAlgorithm GetCzgSwitchControlsSaveAlgoritm()
        {
            return new CzgSwitchControlsSaveAlgorithm_5_0_0_0();
        }
        /// <summary>
        /// 5_0_0_1 keeps this choice, and 5_0_0_2 replaces it with a 5_0_0_2 variant.
        /// </summary>
        protected override CzgDigitalCabinetOutputListSaveAlgorithm_4_1_0_0 GetDigitalCabinetOutputListSaveAlgorithm()
        {
            return new CzgDigitalCabinetOutputListSaveAlgorithm4300();
        }
        protected override CzgChainFrequencyGroupsListSaveAlgorithm_4_1_0_0 GetFrequncyGroupListSaveAlgorithm()
        {
            return new CzgChainFrequencyGroupsListSaveAlgorithm_4_5_0_2();
        }

        /// <summary>
        /// Returns the unversioned Modbus client list algorithm. It stays in effect for 5_0_0_1 and
        /// is replaced in 5_0_0_2.
        /// </summary>
        protected override CzgModbusClientListSaveAlgorithm GetModbusClientsSaveAlgorithm()
        {
            return new CzgModbusClientListSaveAlgorithm();
        }
        /// <summary>
        /// Client saving changes in each class of the chain: 4_5_0_7 here, then 5_0_0_1 and 5_0_0_2
        /// further down.
        /// </summary>
        protected override CZGClientSaveAlgorithm GetClientSaveAlgorithm()
        {
            return new CzgClientSaveAlgorithm_4_5_0_7();
        }

        protected override CZGSettingSuiteListSaveAlgorithm GetSettingSuiteListSaveAlgorithm()
        {
            return new CZGSettingSuiteListSaveAlgorithm_4_5_0_7();
        }
        
        protected override CzgUserDataSaveAlgorithm_4_5_0_3 GetUserDataSaveAlgorithm()
        {
            return new CzgUserDataSaveAlgorithm_4_5_0_3();
        }
        protected override CzgUserFunctionsSaveAlgorithm GetCzgUserFunctionSaveAlgorithm()
        {
            return new CzgUserFunctionsSaveAlgorithm();
        }

        protected override CzgElectronicKeyListSaveAlgorithm GetElectronicKeyListSaveAlgorithm()
        {
            return new CzgElectronicKeyListSaveAlgorithm();
        }
        protected override CzgFunctionalBlockSaveAlgorithm GetCzgFunctionalBlockSaveAlgorithm()
        {
            return new CzgFunctionalBlockSaveAlgorithm_4_5_0_3();
        }

        /// <summary>
        /// The getter named GetSwitchListLoadAlgorithm returns the switch list save algorithm.
        /// Subclasses must override it under this exact name, or the ancestor's choice is used.
        /// </summary>
        protected override CZGSwitchListSaveAlgorithm GetSwitchListLoadAlgorithm()
        {
            return new CzgSwitchListSaveAlgorithm_4_3_0_0();
        }
        protected override CzgOffMatrixSaveAlgorithm_4_1_0_0 GetOffMatrixSaveAlgorithm()
        {
            return new CzgOffMatrixSaveAlgorithm_4_4_0_1();
        }
        protected override CzgIec103SlavesSaveAlgorithm GetIec103SlavesSaveAlgorithm()
        {
            return new CzgIec103SlavesSaveAlgorithm();
        }

        /// <summary>
        /// Matrix and off-matrix saving keep these 4_x variants in 5_0_0_1; only 5_0_0_2 moves them
        /// to newer types.
        /// </summary>
        protected override CzgMatrixSaveAlgorithm_4_1_0_0 GetMatrixSaveAlgorithm()
        {
            return new CzgMatrixSaveAlgorithm_4_5_0_7();
        }
        protected override IndicationMeasuringsSaveAlgorithm_4_1_1_0 GetIndicationMeasuringsSaveAlgorithm()
        {
            return new IndicationMeasuringsSaveAlgorithm_4_5_0_8();
        }
        protected override CalculatedMeasuringSettingsListSaveAlgorithm GetCalculatedMeasuringSettingsListSaveAlgorithm()
        {
            return new CalculatedMeasuringSettingsListSaveAlgorithm_4_5_0_7();
        }
        protected override CalculatedMeasuringListSaveAlgorithm_4_1_0_0 GetCalculatedMeasuringListSaveAlgorithm()
        {
            return new CalculatedMeasuringListSaveAlgorithm_4_5_0_6();
        }
        /// <summary>
        /// The protect group getter returns the same 4_3_0_0 type that its declared return type
        /// names, and 5_0_0_2 replaces it.
        /// </summary>
        protected override CZGProtectGroupSaveAlgorithm_4_3_0_0 GetCzgProtectGroupSaveAlgorithm()
        {
            return new CZGProtectGroupSaveAlgorithm_4_3_0_0();
        }
        protected override CzgProtectsListSaveAlgorithm_4_1_0_0 GetProtectListSaveAlgorithm()
        {
            return new CzgProtectsListSaveAlgorithm_4_5_0_7();
        }
        protected override CzgLogicElementsSaveAlgorithm_4_1_0_0 GetLogicElementsSaveAlgorithm()
        {
            return new CzgLogicElementsSaveAlgorithm_4_5_0_7();
        }
        /// <summary>
        /// Switch phase saving is set only in this class. Neither 5_0_0_1 nor 5_0_0_2 overrides it,
        /// so both use the 5_0_0_0 variant.
        /// </summary>
        protected override CZGSwitchPhaseSaveAlgorithm GetSwitchPhaseSaveAlgorithm()
        {
            return new CZGSwitchPhaseSaveAlgorithm_5_0_0_0();
        }
        /// <summary>
        /// The unversioned vector group corrector algorithm stays in effect for both subclasses
        /// below.
        /// </summary>
        protected override CzgVectorGroupCorrectorListSaveAlgorithm GetVectorGroupCorrectorListSaveAlgorithm()
        {
            return new CzgVectorGroupCorrectorListSaveAlgorithm();
        }
    }



    /// <summary>
    /// Differs from 5_0_0_0 only in soft settings, network, outbound and inbound GOOSE settings,
    /// and client saving, all moved to 5_0_0_1 variants. Everything else is inherited.
    /// </summary>
    internal class CzgConfigSaveAlgorithm_5_0_0_1 : CzgConfigSaveAlgorithm_5_0_0_0
    {
        /// <summary>
        /// Soft settings and network are getters that 5_0_0_0 does not override; this class is the
        /// first in the chain to set them.
        /// </summary>
        protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
        {
            return new CzgSoftSettingsSaveAlgorithm_5_0_0_1();
        }
        protected override CzgNetworkSaveAlgorithm_4_5_0_2 GetNetworkSaveAlgorithm()
        {
            return new CzgNetworkSaveAlgorithm_5_0_0_1();
        }
        protected override OutGooseSettingsSaveAlgorithm GetIec61850OutGooseSettingsSaveAlgorithm()
        {
            return new Melrevio.CZGLib.CZG2.Iec61850.OutGooseSettingsSaveAlgorithm_5_0_0_1();
        }
        /// <summary>
        /// Replaces the InGooseSettingsSaveAlgorithm_5_0_0_0 chosen by the parent. 5_0_0_2 does not
        /// override this getter again, so it keeps the 5_0_0_1 variant.
        /// </summary>
        protected override InGooseSettingsSaveAlgorithm GetIec61850InGooseSettingsSaveAlgorithm()
        {
            return new Melrevio.CZGLib.CZG2.Iec61850.InGooseSettingsSaveAlgorithm_5_0_0_1();
        }

        protected override CZGClientSaveAlgorithm GetClientSaveAlgorithm()
        {
            return new CzgClientSaveAlgorithm_5_0_0_1();
        }
    }


    /// <summary>
    /// Every getter this class overrides returns a 5_0_0_2 type, and several of them re-override
    /// choices made by 5_0_0_1 or 5_0_0_0. Inbound GOOSE settings, network, blocks, registrator,
    /// switch phase and vector group correctors are left as inherited.
    /// </summary>
    internal class CzgConfigSaveAlgorithm_5_0_0_2 : CzgConfigSaveAlgorithm_5_0_0_1
    {
        protected override CzgDigitalCabinetOutputListSaveAlgorithm_4_1_0_0 GetDigitalCabinetOutputListSaveAlgorithm()
        {
            return new CzgDigitalCabinetOutputListSaveAlgorithm_5_0_0_2();
        }
        protected override CzgChainsSaveAlgorithm_4_1_0_0 GetChainListSaveAlgorithm()
        {
            return new CzgChainsSaveAlgorithm_5_0_0_2();
        }

        protected override CzgChainFrequencyGroupsListSaveAlgorithm_4_1_0_0 GetFrequncyGroupListSaveAlgorithm()
        {
            return new CzgChainFrequencyGroupsListSaveAlgorithm_5_0_0_2();
        }
        protected override CzgModbusClientListSaveAlgorithm GetModbusClientsSaveAlgorithm()
        {
            return new CzgModbusClientListSaveAlgorithm_5_0_0_2();
        }
        /// <summary>
        /// Third client variant in the chain, replacing the 5_0_0_1 one from the parent.
        /// </summary>
        protected override CZGClientSaveAlgorithm GetClientSaveAlgorithm()
        {
            return new CzgClientSaveAlgorithm_5_0_0_2();
        }

        protected override CZGSettingSuiteListSaveAlgorithm GetSettingSuiteListSaveAlgorithm()
        {
            return new CZGSettingSuiteListSaveAlgorithm_5_0_0_2();
        }
        protected override CzgSwitchControlsSaveAlgorithm GetCzgSwitchControlsSaveAlgoritm()
        {
            return new CzgSwitchControlsSaveAlgorithm_5_0_0_2();
        }
        /// <summary>
        /// The declared return type stays CzgUserDataSaveAlgorithm_4_5_0_3, so the 5_0_0_2 variant
        /// returned here must derive from it.
        /// </summary>
        protected override CzgUserDataSaveAlgorithm_4_5_0_3 GetUserDataSaveAlgorithm()
        {
            return new CzgUserDataSaveAlgorithm_5_0_0_2();
        }
        protected override CzgUserFunctionsSaveAlgorithm GetCzgUserFunctionSaveAlgorithm()
        {
            return new CzgUserFunctionsSaveAlgorithm_5_0_0_2();
        }

        protected override CzgElectronicKeyListSaveAlgorithm GetElectronicKeyListSaveAlgorithm()
        {
            return new CzgElectronicKeyListSaveAlgorithm_5_0_0_2();
        }
        protected override CzgFunctionalBlockSaveAlgorithm GetCzgFunctionalBlockSaveAlgorithm()
        {
            return new CzgFunctionalBlockSaveAlgorithm_5_0_0_2();
        }

        protected override CZGSwitchListSaveAlgorithm GetSwitchListLoadAlgorithm()
        {
            return new CzgSwitchListSaveAlgorithm_5_0_0_2();
        }
        protected override CzgOffMatrixSaveAlgorithm_4_1_0_0 GetOffMatrixSaveAlgorithm()
       {
           return new CzgOffMatrixSaveAlgorithm_5_0_0_2();
       }
        protected override CzgIec103SlavesSaveAlgorithm GetIec103SlavesSaveAlgorithm()
        {
            return new CzgIec103SlavesSaveAlgorithm_5_0_0_2();
        }
        protected override CzgMatrixSaveAlgorithm_4_1_0_0 GetMatrixSaveAlgorithm()
        {
            return new CzgMatrixSaveAlgorithm_5_0_0_2();
        }
        protected override IndicationMeasuringsSaveAlgorithm_4_1_1_0 GetIndicationMeasuringsSaveAlgorithm()
        {
            return new IndicationMeasuringsSaveAlgorithm_5_0_0_2();
        }
        protected override CalculatedMeasuringSettingsListSaveAlgorithm GetCalculatedMeasuringSettingsListSaveAlgorithm()
        {
            return new CalculatedMeasuringSettingsListSaveAlgorithm_5_0_0_2();
        }
        protected override CalculatedMeasuringListSaveAlgorithm_4_1_0_0 GetCalculatedMeasuringListSaveAlgorithm()
        {
            return new CalculatedMeasuringListSaveAlgorithm_5_0_0_2();
        }
        protected override CZGProtectGroupSaveAlgorithm_4_3_0_0 GetCzgProtectGroupSaveAlgorithm()
        {
            return new CZGProtectGroupSaveAlgorithm_5_0_0_2();
        }
        protected override CzgProtectsListSaveAlgorithm_4_1_0_0 GetProtectListSaveAlgorithm()
        {
            return new CzgProtectsListSaveAlgorithm_5_0_0_2();
        }
        protected override CzgLogicElementsSaveAlgorithm_4_1_0_0 GetLogicElementsSaveAlgorithm()
        {
            return new CzgLogicElementsSaveAlgorithm_5_0_0_2();
        }
        /// <summary>
        /// Outbound GOOSE settings move from the parent's 5_0_0_1 variant to 5_0_0_2, while inbound
        /// settings keep the 5_0_0_1 variant.
        /// </summary>
        protected override OutGooseSettingsSaveAlgorithm GetIec61850OutGooseSettingsSaveAlgorithm()
        {
            return new Melrevio.CZGLib.CZG2.Iec61850.OutGooseSettingsSaveAlgorithm_5_0_0_2();
        }
        /// <summary>
        /// Soft settings saving changes again, replacing the 5_0_0_1 variant set by the parent.
        /// </summary>
        protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
        {
            return new CzgSoftSettingsSaveAlgorithm_5_0_0_2();
        }
    }
}
