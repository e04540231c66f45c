/*
 * Writes each registrator group into a section named after the component plus "1", keyed by the
 * one-based group index. Parameter 0 holds Mask32Count. Each 32-bit slot then adds two hexadecimal
 * parameters: the enable mask, then the registration mask, each combined across the enabled
 * interfaces. Display masks are not written.
 */
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.ETAL;
using System;
using System.Globalization;

namespace Melrevio.CZGLib.CZG2.Registrator {
    /// <summary>
    /// Алгоритм сохранения регистратора ИЭД "Сириус-2".
    /// </summary>
    internal class CzgRegistratorSaveAlgorithm_4_5_0_2 : CzgRegistratorSaveAlgorithm_4_1_0_0 {
        #region protected methods

        /// <summary>
        /// Сохраняет данные группы регистратора.
        /// </summary>
        /// <param name="etalSaver">Сохранитель в файл конфигурации.</param>
        /// <param name="componentName">Имя компонента группы.</param>
        /// <param name="interfaceList">Список интерфейсов конфигурации.</param>  
        /// <param name="regGroup">Сохраняемая группа.</param>      
        protected override void SaveRegistratorGroup(IETALWriter etalSaver, string componentName, CZGInterfaceList interfaceList, CZGRegistratorGroup regGroup) {
            string index = (regGroup.Index + 1).ToString(CultureInfo.InvariantCulture);
            string maskName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", componentName, 1);
            // Parameter 0 holds the count, so mask parameters start at 1.
            etalSaver.WriteElementParameter(maskName, index, 0, regGroup.Mask32Count);
            int parameterNumber = 1;
            for (int i = 0; i < regGroup.Mask32Count; i++) {
                uint regEnableMask = 0;
                uint regMask = 0;

                // The masks are ORed across interfaces: 0x1 on one interface and 0x4 on another
                // save as 0x5. With no enabled interfaces, both masks are 0.
                foreach (var czgInterface in interfaceList.EnabledInterfaces) {
                    regEnableMask |= regGroup.GetRegistrationEnableMask32(i, czgInterface); // объединение масок
                    regMask |= regGroup.GetRegistrationMask32(i, czgInterface); // объединение масок
                }
                
                // "0x{0:X8}" writes eight uppercase hex digits, so 5 becomes "0x00000005".
                etalSaver.WriteElementParameter(maskName, index, parameterNumber++, string.Format(CultureInfo.InvariantCulture, "0x{0:X8}", regEnableMask));
                etalSaver.WriteElementParameter(maskName, index, parameterNumber++, string.Format(CultureInfo.InvariantCulture, "0x{0:X8}", regMask));
                
            }
            etalSaver.SetComponentType(maskName, "RegistratorMasks");
        }
        #endregion
    }
}
