using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2.Switch;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Versions;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgConfigLoadAlgorithm_4_1_0_0 : CzgConfigLoadAlgorithmBase
    {
        /// <summary>
        /// This typed after-load step calls the base class's implementation directly, so the call
        /// does not come back through the sealed override below. It then runs the service-port
        /// correction.
        /// </summary>
        protected virtual void AfterLoaded(CzgConfig2 czgConfig)
        {
            base.AfterLoaded(czgConfig);
            CorrectServicePortName(czgConfig);
        }

        /// <summary>
        /// Does nothing at this level. A subclass can override it, and it runs only after the base
        /// after-load step has finished.
        /// </summary>
        protected virtual void CorrectServicePortName(CzgConfig2 czgConfig)
        {
        }


        /// <summary>
        /// Sealed so that subclasses extend the typed overload instead. The cast throws
        /// InvalidCastException for any config that is not a CzgConfig2.
        /// </summary>
        protected sealed override void AfterLoaded(ICzgConfig config)
        {
            AfterLoaded((CzgConfig2) config);
        }

        /// <summary>
        /// Uses the same cast-and-forward pattern as the after-load step and throws the same
        /// InvalidCastException for configs of another type.
        /// </summary>
        protected sealed override void BuildConfigLoadAlogrithm(IETALReader loader, ICzgConfig config)
        {
            BuildConfigLoadAlogrithm(loader, (CzgConfig2)config);
        }

        /// <summary>
        /// Registers twenty components, each with the loader that its factory returns, starting
        /// with Versions and ending with EthernetProtocols. Overrides for later versions call this
        /// first and then append their own components.
        /// </summary>
        protected virtual void BuildConfigLoadAlogrithm(IETALReader loader, CzgConfig2 config)
        {
            AddLoadingComponent(config.Versions, GetVersionsLoadAlgorithm());
            AddLoadingComponent(config.User, GetUserLoadAlgorithm());
            AddLoadingComponent(config.Client, GetClientLoadAlgorithm());
            AddLoadingComponent(config.Project, GetProjectLoadAlgorithm());
            AddLoadingComponent(config.InterfaceList, GetInterfaceLoadAlgorithm());
            AddLoadingComponent(config.DigitalCabinetInputList, GetDigitalCabinetInputListLoadAlgorithm());
            AddLoadingComponent(config.BlockList, GetBlockListLoadAlgorithm());
            AddLoadingComponent(config.DigitalCabinetOutputList, GetDigitalCabinetOutputListLoadAlgorithm());
            AddLoadingComponent(config.AnalogInputs, GetAnalogInputLoadAlgorithm());
            AddLoadingComponent(config.ChainList, GetChainListLoadAlgorithm());
            AddLoadingComponent(config.FrequecyGroupList, GetChainFrequencyGroupsLoadAlgorithm());
            AddLoadingComponent(config.ProtectList, GetProtectListLoadAlgorithm());
            // Later versions replace the matrix, protect, block, versions and soft loaders through
            // their factories, so each of those components keeps its position in this sequence.
            AddLoadingComponent(config.Matrix, GetMatrixLoadAlgorithm());
            AddLoadingComponent(config.LogicElements, GetLogicElementsLoadAlgorithm());
            AddLoadingComponent(config.Soft, GetSoftLoadAlgorithm());
            AddLoadingComponent(config.OffMatrix, GetOffMatrixLoadAlgorithm());
            AddLoadingComponent(config.CalculatedMeasuringList, GetCalculatedMeasuringListLoadAlgorithm());
            AddLoadingComponent(config.Registrator, GetRegistratorLoadAlgorithm());
            AddLoadingComponent(config.MnemoSchemeElements, GetMnemoSchemeElementsLoadAlgorithm());
            AddLoadingComponent(config.EthernetProtocols, GetEthernetProtocolsLoadAlgorithm());
        }

        protected virtual CZGProjectLoadAlgorithm GetProjectLoadAlgorithm()
        {
            return new CZGProjectLoadAlgorithm();
        }

        protected virtual CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm()
        {
            return new CzgBlocksLoadAlgorithm_4_1_0_0();
        }

        protected virtual CzgChainsLoadAlgorithm_4_1_0_0 GetChainListLoadAlgorithm()
        {
            return new CzgChainsLoadAlgorithm_4_1_0_0();
        }

        protected virtual CzgMatrixLoadAlgorithm_4_1_0_0 GetMatrixLoadAlgorithm()
        {
            return new CzgMatrixLoadAlgorithm_4_1_0_0();
        }

        protected virtual CZGVersionsLoadAlgorithm GetVersionsLoadAlgorithm()
        {
            return new CzgVersionsLoadAlgorithm_4_1_0_0();
        }

        protected virtual CzgChainFrequencyGroupsListLoadAlgorithm_4_1_0_0 GetChainFrequencyGroupsLoadAlgorithm()
        {
            return new CzgChainFrequencyGroupsListLoadAlgorithm_4_1_0_0();
        }

        protected virtual CzgProtectsListLoadAlgorithm_4_1_0_0 GetProtectListLoadAlgorithm()
        {
            return new CzgProtectsListLoadAlgorithm_4_1_0_0();
        }

        protected virtual CZGUserLoadAlgorithm GetUserLoadAlgorithm()
        {
            return new CZG.CZGUserLoadAlgorithm();
        }

        protected virtual CZGInterfaceListLoadAlgorithm GetInterfaceLoadAlgorithm()
        {
            return new CzgInterfacesLoadAlgorithm_4_1_0_0();
        }

        protected virtual CZGRegistratorLoadAlgorithm GetRegistratorLoadAlgorithm()
        {
            return new CZG2.Registrator.CzgRegistratorLoadAlgorithm_4_1_0_0();
        }

        protected virtual CzgLogicElementsLoadAlgorithm_4_1_0_0 GetLogicElementsLoadAlgorithm()
        {
            return new CzgLogicElementsLoadAlgorithm_4_1_0_0();
        }

        protected virtual CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm()
        {
            return new CzgSoftSettingsLoadAlgorithm_4_1_0_0();
        }

        protected virtual CZGClientLoadAlgorithm GetClientLoadAlgorithm()
        {
            return new CzgClientLoadAlgorithm_4_1_0_0();
        }

        protected virtual CzgDigitalCabinetInputListLoadAlgorithm_4_0_5_0 GetDigitalCabinetInputListLoadAlgorithm()
        {
            return new CzgDigitalCabinetInputListLoadAlgorithm_4_0_5_0();
        }

        protected virtual CzgAnalogInputsLoadAlgorithm_4_1_0_0 GetAnalogInputLoadAlgorithm()
        {
            return new CzgAnalogInputsLoadAlgorithm_4_1_0_0();
        }

        protected virtual CzgCabinetDigitalOutputListLoadAlgorithm_4_1_0_0 GetDigitalCabinetOutputListLoadAlgorithm()
        {
            return new CzgCabinetDigitalOutputListLoadAlgorithm_4_1_0_0();
        }

        protected virtual CzgOffMatrixLoadAlgorithm_4_1_0_0 GetOffMatrixLoadAlgorithm()
        {
            return new CzgOffMatrixLoadAlgorithm_4_1_0_0();
        }

        protected virtual CalculatedMeasuringListLoadAlgorithm_4_1_0_0 GetCalculatedMeasuringListLoadAlgorithm()
        {
            return new CalculatedMeasuringListLoadAlgorithm_4_1_0_0();
        }

        /// <summary>
        /// These last two factories are typed only as ICzgComponentLoadAlgorithm, so an override
        /// may return any component loader.
        /// </summary>
        protected virtual ICzgComponentLoadAlgorithm GetMnemoSchemeElementsLoadAlgorithm()
        {
            return new MnemoSchemeLoadAlgorithm();
        }

        protected virtual ICzgComponentLoadAlgorithm GetEthernetProtocolsLoadAlgorithm()
        {
            return new CzgEthernetProtocolListLoadAlgorithm();
        }
    }
}
