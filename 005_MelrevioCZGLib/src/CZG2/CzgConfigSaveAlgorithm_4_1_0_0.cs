using System;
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
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Versions;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigSaveAlgorithm_4_1_0_0 : ICzgConfigSaveAlgorithm
    {
        /// <summary>
        /// Writes twenty components, one save algorithm call each, from Versions to
        /// EthernetProtocols. If called directly it skips CorrectCZGConfigForSaving, which the
        /// interface Save below runs first.
        /// </summary>
        public virtual void Save(IETALWriter saver, CzgConfig2 czgConfig)
        {
            GetVersionsSaveAlgorithm().Save(saver, czgConfig.Versions);
            GetUserSaveAlgorithm().Save(saver, czgConfig.User);
            GetClientSaveAlgorithm().Save(saver, czgConfig.Client);
            GetSoftSaveAlgorithm().Save(saver, czgConfig.Soft);
            GetProjectSaveAlgorithm().Save(saver, czgConfig.Project);
            GetInterfaceListSaveAlgorithm().Save(saver, czgConfig.InterfaceList);
            GetRegistratorSaveAlgorithm().Save(saver, czgConfig.Registrator);
            GetLogicElementsSaveAlgorithm().Save(saver, czgConfig.LogicElements);
            // Analog inputs are written before the block list, whereas the loader registers the
            // block list first.
            GetAnalogInputsSaveAlgorithm().Save(saver, czgConfig.AnalogInputs);            
            GetBlockListSaveAlgorithm().Save(saver, czgConfig.BlockList);
            GetChainListSaveAlgorithm().Save(saver, czgConfig.ChainList);
            GetFrequncyGroupListSaveAlgorithm().Save(saver, czgConfig.FrequecyGroupList);
            GetMatrixSaveAlgorithm().Save(saver, czgConfig.Matrix);
            GetProtectListSaveAlgorithm().Save(saver, czgConfig.ProtectList);
            GetDigitalCabinetInputListSaveAlgorithm().Save(saver, czgConfig.DigitalCabinetInputList);
            GetDigitalCabinetOutputListSaveAlgorithm().Save(saver, czgConfig.DigitalCabinetOutputList);
            GetOffMatrixSaveAlgorithm().Save(saver, czgConfig.OffMatrix);
            GetCalculatedMeasuringListSaveAlgorithm().Save(saver, czgConfig.CalculatedMeasuringList);
            GetMnemoSchemeElementsSaveAlgorithm().Save(saver, czgConfig.MnemoSchemeElements);
            GetCzgEthernetProtocolsSaveAlgorithm().Save(saver, czgConfig.EthernetProtocols);
        }

        /// <summary>
        /// Changes the config before it is written: the blocks are sorted, and every protect input
        /// that is not visible loses its binding. Example: an input with Visible false and a
        /// binding set is saved with a null binding, and the in-memory config keeps that null
        /// afterwards.
        /// </summary>
        protected virtual void CorrectCZGConfigForSaving(CzgConfig2 czgConfig)
        {
            czgConfig.BlockList.SortBlocks();
            foreach (var protect in czgConfig.ProtectList)
                foreach (var input in protect.Inputs)
                    if (input.Binding != null && !input.Visible) input.Binding = null;
        }
        /// <summary>
        /// Each factory below creates a new save algorithm on every call. Its declared return type
        /// is a base writer type, so later versions can override it and return their own subclass.
        /// </summary>
        protected virtual CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
        {
            return new CzgBlocksSaveAlgorithm_4_1_0_0();
        }

        protected virtual CZGUserSaveAlgorithm GetUserSaveAlgorithm()
        {
            return new CZG.CZGUserSaveAlgorithm();
        }

        protected virtual CzgChainsSaveAlgorithm_4_1_0_0 GetChainListSaveAlgorithm()
        {
            return new CzgChainsSaveAlgorithm_4_1_0_0();
        }

        protected virtual CzgMatrixSaveAlgorithm_4_1_0_0 GetMatrixSaveAlgorithm()
        {
            return new CzgMatrixSaveAlgorithm_4_1_0_0();
        }

        protected virtual CZGVersionsSaveAlgorithm GetVersionsSaveAlgorithm()
        {
            return new CzgVersionsSaveAlgorithm_4_1_0_0();
        }

        protected virtual CzgProtectsListSaveAlgorithm_4_1_0_0 GetProtectListSaveAlgorithm()
        {
            return new CzgProtectsListSaveAlgorithm_4_1_0_0();
        }

        protected virtual CZGInterfaceListSaveAlgorithm GetInterfaceListSaveAlgorithm()
        {
            return new CzgInterfacesSaveAlgorithm_4_1_0_0();
        }

        protected virtual CZGRegistratorSaveAlgorithm GetRegistratorSaveAlgorithm()
        {
            return new CzgRegistratorSaveAlgorithm_4_1_0_0();
        }

        protected virtual CzgChainFrequencyGroupsListSaveAlgorithm_4_1_0_0 GetFrequncyGroupListSaveAlgorithm()
        {
            return new CzgChainFrequencyGroupsListSaveAlgorithm_4_1_0_0();
        }

        protected virtual CzgLogicElementsSaveAlgorithm_4_1_0_0 GetLogicElementsSaveAlgorithm()
        {
            return new CzgLogicElementsSaveAlgorithm_4_1_0_0();
        }

        protected virtual CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
        {
            return new CzgSoftSettingsSaveAlgorithm_4_1_0_0();
        }

        protected virtual CZGClientSaveAlgorithm GetClientSaveAlgorithm()
        {
            return new CzgClientSaveAlgorithm_4_1_0_0();
        }

        /// <summary>
        /// This is the only factory here whose writer stays at 4.0.5.0.
        /// </summary>
        protected virtual CzgDigitalCabinetInputListSaveAlgorithm_4_0_5_0 GetDigitalCabinetInputListSaveAlgorithm()
        {
            return new CzgDigitalCabinetInputListSaveAlgorithm_4_0_5_0();
        }

        protected virtual CzgAnalogInputsSaveAlgorithm_4_1_0_0 GetAnalogInputsSaveAlgorithm()
        {
            return new CzgAnalogInputsSaveAlgorithm_4_1_0_0();
        }

        protected virtual CzgDigitalCabinetOutputListSaveAlgorithm_4_1_0_0 GetDigitalCabinetOutputListSaveAlgorithm()
        {
            return new CzgDigitalCabinetOutputListSaveAlgorithm_4_1_0_0();
        }

        protected virtual CzgOffMatrixSaveAlgorithm_4_1_0_0 GetOffMatrixSaveAlgorithm()
        {
            return new CzgOffMatrixSaveAlgorithm_4_1_0_0();
        }

        protected virtual CalculatedMeasuringListSaveAlgorithm_4_1_0_0 GetCalculatedMeasuringListSaveAlgorithm()
        {
            return new CalculatedMeasuringListSaveAlgorithm_4_1_0_0();
        }

        protected virtual CZGProjectSaveAlgorithm GetProjectSaveAlgorithm()
        {
            return new CZG.CZGProjectSaveAlgorithm();
        }

        protected virtual MnemoSchemeSaveAlgorithm GetMnemoSchemeElementsSaveAlgorithm()
        {
            return new MnemoSchemeSaveAlgorithm();
        }

        protected virtual CzgEthernetProtocolListSaveAlgorithm GetCzgEthernetProtocolsSaveAlgorithm()
        {
            return new CzgEthernetProtocolListSaveAlgorithm();
        }

        #region ICzgConfigSaveAlgorithm Members

        /// <summary>
        /// Entry point for the ICzgConfigSaveAlgorithm interface. It is not virtual, so subclasses
        /// change behaviour through the typed Save and the factories instead.
        /// </summary>
        public void Save(IETALWriter saver, ICzgConfig czgConfig)
        {
            // A null writer or config raises ArgumentNullException naming the parameter, before
            // anything is changed.
            if (saver == null) throw new ArgumentNullException("saver");
            if (czgConfig == null) throw new ArgumentNullException("czgConfig");
            // The as cast yields null for a config of another type, which is reported as
            // ArgumentException rather than InvalidCastException.
            var c2Config = czgConfig as CzgConfig2;
            if (c2Config == null) { throw new ArgumentException("Should be of CzgConfig2 type.", "czgConfig"); }
            // The correction runs before the typed Save so that the sorted blocks and cleared
            // bindings are what gets written. The caller's config stays changed after the call.
            CorrectCZGConfigForSaving(c2Config);
            Save(saver, c2Config);
        }

        #endregion
    }
}
