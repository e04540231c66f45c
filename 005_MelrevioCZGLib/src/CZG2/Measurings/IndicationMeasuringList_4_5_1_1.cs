/*
 * Loading and saving of indication measurings in the 4_5_1_1 format, built on the 4_5_0_9 steps,
 * with parameter 6 added as a menu-item measuring's position inside its group. On load, the item
 * number in parameter 3 is combined with parameter 6 and mapped onto the owner's LZG menu item
 * list. On save, parameter 3 receives the item's IndexInLzg and parameter 6 its IndexInGroup.
 */
using System;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    /// <summary>
    /// Алгоритм загрузки измерений индикации 4_5_1_1
    /// </summary>
    class IndicationMeasuringsLoadAlgorithm_4_5_1_1 : IndicationMeasuringsLoadAlgorithm_4_5_0_9
    {
        /// <summary>
        /// Номер элемента ЛЗГ в который необходимо осуществить вставку ЭЦН
        /// </summary>
        private const Int32 RegistratorECKMenuItemIndex = 13;

        /// <summary>
        /// Загрузка данных элемента
        /// </summary>
        protected override void LoadElementData(IETALElementReader elementReader, IndicationMeasuring element)
        {
            base.LoadElementData(elementReader, element);
            // Only menu-item measurings carry parameter 6. If it is absent, IndexInGroup loads as
            // 0.
            if (element is IndicationECKMenuItemMeasuring indicationECKMenuItemMeasuring)
                indicationECKMenuItemMeasuring.IndexInGroup = elementReader.ParameterAsInt(6, 0);
        }

        protected override void LoadECKMenuItemMeasuring(IndicationMeasuringList component, IETALElementReader elementReader, Int32 buttonIndex)
        {
            Int32 eckMenuItemIndex = elementReader.ParameterAsInt(3);
            Int32 subMenuIndex= elementReader.ParameterAsInt(6);
            // Stored number 13 stands for a group: with sub-index s it maps to entry 12 + s, so
            // sub-index 2 gives entry 14. Numbers above 13 shift by 4, so 15 becomes 19. Numbers
            // below 13 are used unchanged.
            Int32 menuItemIndex = eckMenuItemIndex == RegistratorECKMenuItemIndex
                ? eckMenuItemIndex + subMenuIndex - 1
                : eckMenuItemIndex > RegistratorECKMenuItemIndex
                    ? eckMenuItemIndex + 4
                    : eckMenuItemIndex;
            // The mapped entry from the owner's LZG menu items is registered under the button
            // index passed in by the caller.
            component.AddECKMenuItemMeasuring(component.Owner.LZGConfig.ECKMenuItems[menuItemIndex], buttonIndex);
        }
    }

    /// <summary>
    /// Алгоритм сохранения измерений индикации 4_5_1_1
    /// </summary>
    class IndicationMeasuringsSaveAlgorithm_4_5_1_1 : IndicationMeasuringsSaveAlgorithm_4_5_0_9
    {
        /// <summary>
        /// Сохранение данных элемента
        /// </summary>
        protected override void SaveElementData(IETALElementWriter elementWriter, IndicationMeasuring element)
        {
            base.SaveElementData(elementWriter, element);
            // Mirrors the load side: parameter 6 is written only for menu-item measurings.
            if (element is IndicationECKMenuItemMeasuring indicationECKMenuItemMeasuring)
                elementWriter.WriteParameter(6, indicationECKMenuItemMeasuring.IndexInGroup);
        }

        protected override void SaveECKMenuItemMeasuring(IETALElementWriter elementWriter,
            IndicationECKMenuItemMeasuring indicationECKMenuItemMeasuring)
        {
            // Parameter 3 receives IndexInLzg as it is. The group position goes separately into
            // parameter 6 through SaveElementData.
            elementWriter.WriteParameter(3, indicationECKMenuItemMeasuring.MenuItemMeasuring.IndexInLzg);
        }
    }
}
