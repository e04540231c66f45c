using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Switch
{
    internal class CzgSwitchListSaveAlgorithm_4_3_0_0 : CzgSwitchListSaveAlgorithm_4_0_5_1
    {
        /// <summary>
        /// Выполняет сохранение выключателя в ЧЗГ.
        /// </summary>
        /// <param name="etalSaver">Интерфейс, обеспечивающий запись ETAL файла.</param>
        /// <param name="componentName">Имя компонента, в который надо сохранить выключатель.</param>
        /// <param name="elementKey">Ключ в компоненте, в который надо сохранить выключатель.</param>
        /// <param name="czgswitch">Сохраняемый выключатель.</param>
        protected override void SaveSwitch(IETALWriter etalSaver, string componentName, string elementKey, CZGSwitch czgswitch)
        {
            // The base writes its columns first; columns 0 and 3 are then written with the Russian
            // and English names.
            base.SaveSwitch(etalSaver, componentName, elementKey, czgswitch);

            etalSaver.WriteElementParameter(componentName, elementKey, 0, czgswitch.Name_Param.Ru);
            etalSaver.WriteElementParameter(componentName, elementKey, 3, czgswitch.Name_Param.En);
        }
    }
}
