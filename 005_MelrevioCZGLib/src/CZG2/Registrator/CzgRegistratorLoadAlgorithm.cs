/*
 * Three chained load algorithms for the registrator, each derived from the one before, read 32-bit
 * masks stored as hexadecimal strings and pass them to the registrator groups. The 4_5_0_2 and
 * 4_5_0_4 variants read, for each interface and each group, an enable, registration and display
 * mask per 32-bit slot. The 4_5_1_1 variant first reads the journal count, names and enabled
 * flags. It then loads each group either from the single "RegMask1" section or from separate
 * per-journal sections, depending on which one the file holds. Every group load ends with
 * RefreshNames. The 4_5_1_1 variant also needs the matrix component to be loaded first.
 */
namespace Melrevio.CZGLib.CZG2.Registrator {
    using Melrevio.CZGLib;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG.Registrator;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Melrevio.CZGLib.ETAL;
    using Melrevio.CZGLib.LZG.Registrator;
    using Melrevio.CZGLib.Properties;
    using NLog;
    using System;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Алгоритм загрузки регистратора ИЭД "Сириус-2".
    /// </summary>
    internal class CzgRegistratorLoadAlgorithm_4_5_0_2 : CzgRegistratorLoadAlgorithm_4_1_0_0 {
        #region protected methods

        /// <summary>
        /// Загружает данные регистратора.
        /// </summary>
        /// <param name="czgLoader">Загрузчик файла конфигурации.</param>
        /// <param name="componentName">Имя компонента.</param>
        /// <param name="component">Регистратор.</param>
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, CZGRegistrator component) {
            CZGRegistrator registrator = component;
            var czgInterfaceList = registrator.Owner.GetComponent<CZGInterfaceList>();

            foreach (var czgInterface in czgInterfaceList) {
                // The name does not depend on the interface, so every interface reads the same
                // section, and every group is loaded once per interface.
                string maskName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", componentName, 1);
                foreach (var czgRegistratorGroup in registrator)
                    LoadRegistratorGroup(czgLoader, maskName, czgInterface, czgRegistratorGroup);
            }
        }
        #endregion
    }

    /// <summary>
    /// Алгоритм загрузки регистратора ИЭД "Сириус-2".
    /// </summary>
    internal class CzgRegistratorLoadAlgorithm_4_5_0_4 : CzgRegistratorLoadAlgorithm_4_5_0_2 {
        #region protected methods

        /// <summary>
        /// Загружает данные групп регистратора.
        /// </summary>
        /// <param name="czgLoader">Загрузчик файла конфигурации.</param>
        /// <param name="componentName">Имя компонента регистратора.</param>
        /// <param name="interf">Интерфейс конфигурации.</param>
        /// <param name="regGroup">Группа регистратора.</param>
        protected override void LoadRegistratorGroup(IETALReader czgLoader, string componentName, CZGInterface interf, CZGRegistratorGroup regGroup) {
            // The group key is the one-based group index, so Index 0 gives "1". Parameters are
            // numbered from 1 and advance three times per mask, so mask i uses parameters 3i+1 to
            // 3i+3; mask 1, for example, uses 4, 5 and 6.
            string index = (regGroup.Index + 1).ToString(CultureInfo.InvariantCulture);
            int parameterNumber = 1;
            for (int i = 0; i < regGroup.Mask32Count; i++) {
                // == "RegistrationEnableMask"
                string regMaskEnableStr = czgLoader.ReadElementParameterAsString(componentName, index, parameterNumber++, "0x00000000");
                // With base 16, Convert.ToUInt32 accepts an optional "0x" prefix, so "0x00000000"
                // gives 0. A non-hex string throws FormatException, and a value above 0xFFFFFFFF
                // throws OverflowException.
                uint regMaskEnable = Convert.ToUInt32(regMaskEnableStr, 16);
                // The mask is set for one interface only, so each interface keeps its own copy of
                // the same stored value.
                regGroup.SetRegistrationEnableMask32(i, interf, regMaskEnable);

                // == "RegistrationMask"
                string regMaskStr = czgLoader.ReadElementParameterAsString(componentName, index, parameterNumber++, "0x00000000");
                uint regMask = Convert.ToUInt32(regMaskStr, 16);
                regGroup.SetRegistrationMask32(i, interf, regMask);

                // == "DisplayMask"
                string dispMaskStr = czgLoader.ReadElementParameterAsString(componentName, index, parameterNumber++, "0x00000000");
                uint dispMask = Convert.ToUInt32(dispMaskStr, 16);
                regGroup.SetDisplayMask32(i, interf, dispMask);
            }
            // Names are refreshed only after all masks of the group are set.
            regGroup.RefreshNames();
        }
        #endregion
    }

    /// <summary>
    /// Алгоритм загрузки регистратора ИЭД "Сириус-2".
    /// </summary>
    internal class CzgRegistratorLoadAlgorithm_4_5_1_1 : CzgRegistratorLoadAlgorithm_4_5_0_4 {
        #region protected methods

        /// <summary>
        /// Загружает данные регистратора.
        /// </summary>
        /// <param name="czgLoader">Загрузчик файла конфигурации.</param>
        /// <param name="componentName">Имя компонента.</param>
        /// <param name="component">Регистратор.</param>
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, CZGRegistrator component) {
            // The componentName argument is not used here. An owner that is not a CzgConfig2
            // becomes null through "as", and LoadRegMaskComponentData then returns without reading
            // anything.
            LoadRegMaskComponentData(czgLoader, component.Owner as CzgConfig2);
        }

        /// <summary>
        /// Загружает данные регистратора.
        /// </summary>
        /// <param name="czgLoader">Загрузчик файла конфигурации.</param>
        /// <param name="component">Регистратор.</param>
        protected virtual void LoadRegMaskComponentData(IETALReader czgLoader, CzgConfig2 component) {
            if (component == null) return;
            var parameters = component.RegistratorParameters;
            var registrator = component.Registrator;
            parameters.CountJournal = czgLoader.ReadElementParameterAsInt(parameters.ComponentName, "JournalsCount", 0, 5);

            var registratorConfigItems = component.LZGConfig.RegistratorDefaultNamesJournals.LzgRegParam;
            int countConfigItems = registratorConfigItems.Count;

            // A mismatch is only logged. The loop below takes the smaller count: with 5 journals
            // in the file and 3 LZG items, only 3 journals are read.
            if (countConfigItems != parameters.CountJournal)
                LogManager.GetCurrentClassLogger().Info(Common.Properties.Resources.ErrorOpenConfiguration_LzgNotCorrect, parameters.ComponentName);

            for (int i = 0; i < Math.Min(parameters.CountJournal, countConfigItems); i++) {
                // If the file has no name, the Russian name from the LZG item is used.
                var journalName = czgLoader.ReadElementParameterAsString(parameters.ComponentName, "JournalsNamesRu", i, registratorConfigItems[i].Name_param.Ru);
                czgLoader.ReadElementNamedParameterFromResource(parameters.ComponentName, i, 0, journalName, parameters.JournalItems[i].JournamName_Param);
                parameters.JournalItems[i].EnabledJournal = czgLoader.ReadElementParameterAsBool(parameters.ComponentName, "EnabledJournals", i, false);
            }
            // If no journal is enabled, the first one is forced on, so at least one journal stays
            // active. This relies on JournalItems holding at least one item.
            if (!parameters.JournalItems.Any(x => x.EnabledJournal)) parameters.JournalItems[0].EnabledJournal = true;
            string maskName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", "RegMask", 1);
            // When the "RegMask1" section exists, the file uses the layout read by
            // LoadRegistratorGroupOld. Otherwise the per-journal sections are read.
            var isOldMask = czgLoader.SectionExists(maskName);
            int counterRegGroup = 0;
            foreach (var czgRegistratorGroup in registrator) {
                // counterRegGroup increases once per group, so the n-th group reads item n of
                // "MaskDwordCount". In the new layout the mask count comes from the file and not
                // from the group's Mask32Count.
                var mask32Count = czgLoader.ReadElementParameterAsInt(parameters.ComponentName, "MaskDwordCount", counterRegGroup++, 5);// 5-для Sirius2
                if (isOldMask)
                    LoadRegistratorGroupOld(czgLoader, maskName, czgRegistratorGroup);
                else
                    LoadRegistratorGroup(czgLoader, parameters.ComponentName, czgRegistratorGroup, mask32Count);
            }
        }

        /// <summary>
        /// Загружает данные групп регистратора.
        /// </summary>
        /// <param name="czgLoader">Загрузчик файла конфигурации.</param>
        /// <param name="componentName">Имя компонента регистратора.</param>
        /// <param name="regGroup">Группа регистратора.</param>
        /// <param name="mask32Count">Количество 32-разрядных масок события.</param>
        protected virtual void LoadRegistratorGroup(IETALReader czgLoader, string componentName, CZGRegistratorGroup regGroup, int mask32Count) {
            // The bound is exclusive, so mask32Count masks are read; with the default 5, masks
            // 0 to 4 are read.
            for (int i = 0; i < mask32Count; i++) { // =="RegistrationEnableMask"
                // The element number is the one-based mask number and the parameter is the
                // zero-based group index. For example, group 2 reads mask 0 from element 1,
                // parameter 2.
                string regEnableMask32 = czgLoader
                    .ReadElementParameterAsString("RegMaskAllow", i + 1, regGroup.Index, "0x00000000");
                uint regGroupEnableMask = Convert.ToUInt32(regEnableMask32, 16);
                regGroup.SetRegistrationEnableMask32(i, regGroupEnableMask);

                // == "DisplayMask"
                string dispGroupMask32 = czgLoader
                    .ReadElementParameterAsString("RegMaskDisplay", i + 1, regGroup.Index, "0x00000000");
                uint dispEnableMask = Convert.ToUInt32(dispGroupMask32, 16);
                regGroup.SetDisplayMask32(i, dispEnableMask);

                // The cast throws InvalidCastException unless the group's owner's owner is a
                // CzgConfig2. This loop uses the full CountJournal, not the smaller count used for
                // journal names.
                for (int j = 0; j < ((CzgConfig2)regGroup.Owner.Owner).RegistratorParameters.CountJournal; j++) {
                    // Journal sections are numbered from 1, so journal 0 reads "RegMaskSignals1".
                    string regGroupSignalsMask32 = czgLoader
                        .ReadElementParameterAsString("RegMaskSignals" + (j + 1), i + 1, regGroup.Index, "0x00000000");
                    uint regMask = Convert.ToUInt32(regGroupSignalsMask32, 16);
                    regGroup.CreateJournalMask32(i, regMask, j);
                }
            }
            regGroup.RefreshNames();
        }

        /// <summary>
        /// Загружает данные групп регистратора.
        /// </summary>
        /// <param name="czgLoader">Загрузчик файла конфигурации.</param>
        /// <param name="componentName">Имя компонента регистратора.</param>
        /// <param name="regGroup">Группа регистратора.</param>
        protected virtual void LoadRegistratorGroupOld(IETALReader czgLoader, string componentName, CZGRegistratorGroup regGroup) {
            // This is the same three-parameters-per-mask layout as 4_5_0_4, but without an
            // interface. Here componentName is the "RegMask1" section name, and the mask count
            // comes from the group's Mask32Count.
            string index = (regGroup.Index + 1).ToString(CultureInfo.InvariantCulture);
            int parameterNumber = 1;
            for (int i = 0; i < regGroup.Mask32Count; i++) {
                // == "RegistrationEnableMask"
                string regMaskEnableStr = czgLoader.ReadElementParameterAsString(componentName, index, parameterNumber++, "0x00000000");
                uint regMaskEnable = Convert.ToUInt32(regMaskEnableStr, 16);
                regGroup.SetRegistrationEnableMask32(i, regMaskEnable);

                // == "RegistrationMask"
                string regMaskStr = czgLoader.ReadElementParameterAsString(componentName, index, parameterNumber++, "0x00000000");
                uint regMask = Convert.ToUInt32(regMaskStr, 16);
                // In the old layout, the single registration mask becomes the mask of journal 0.
                regGroup.CreateJournalMask32(i, regMask, 0);

                // == "DisplayMask"
                string dispMaskStr = czgLoader.ReadElementParameterAsString(componentName, index, parameterNumber++, "0x00000000");
                uint dispMask = Convert.ToUInt32(dispMaskStr, 16);
                regGroup.SetDisplayMask32(i, dispMask);
            }
            regGroup.RefreshNames();
        }

        /// <summary>
        /// Определяет компоненты требуемые для загрузки данного компонента.
        /// </summary>
        /// <param name="czgConfig">Конфигурация.</param>
        /// <param name="required">Коллекция требуемых компонентов.</param>
        protected override void DefineComponentsRequiredForLoad(CzgConfigBase czgConfig, CzgComponentLoadAlgorithmBase<CZGRegistrator, CzgConfigBase>.IRequiredComponentForLoadAccepter required) {
            base.DefineComponentsRequiredForLoad(czgConfig, required);
            // The matrix must already be Loaded before the registrator is loaded.
            required.ComponentWithState(czgConfig.GetComponent<CzgMatrix2>(), CzgComponentLoadState.Loaded);
        }
        #endregion
    }
}
