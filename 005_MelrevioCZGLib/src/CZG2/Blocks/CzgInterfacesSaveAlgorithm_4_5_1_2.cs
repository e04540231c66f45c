using System;
using System.Globalization;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG;
// ReSharper disable SuggestBaseTypeForParameter

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Алгоритм сохранения данных макета интерфейсов для конфигурации от версии 4.5.1.2.
    /// </summary>
    internal class CzgInterfacesSaveAlgorithm_4_5_1_2 : CzgInterfacesSaveAlgorithm_4_5_0_9
    {
        /// <summary>
        /// Сохранить данные макета интерфейса в файл ЗИП от версии 4.5.1.2.
        /// </summary>
        /// <param name="elementWriter">
        /// Объект-запись элемента файла конфигурации, с которым ведется работа.
        /// </param>
        /// <param name="interf">Сохраняемый макет интерфейса</param>
        protected override void SaveInterface(IETALElementWriter elementWriter, CZGInterface interf)
        {
            // Unlike the loader, this code dereferences config without a null check.
            CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(interf);

            // Если БА МП не содержит исполнительных дискретных блоков и этот интерфейс
            // содержит только синхронизацию командного регистра дискретных выхоов (ТС),
            // игнорируем его.
            if (interf.IsOnlyWaveFaultBlock && config.BlockList.WaveFaultBlock == null) return;

            IETALWriter saver = elementWriter.DocumentWriter;
            string section = elementWriter.SectionName;
            // An interface that only synchronises the command register is written under its
            // 1-based LZG index, which matches the key the loader reads.
            string elementKey = interf.IsOnlyWaveFaultBlock ? (interf.LzgInterface.Index + 1).ToString(CultureInfo.CurrentCulture) : elementWriter.ElementKey;

            // Such an interface is turned off unless the configured sync interface is also
            // register-only. This changes the object itself, not only the saved value.
            if (interf.IsOnlyWaveFaultBlock && !(config.InterfaceList.SyncInterface?.IsOnlyWaveFaultBlock ?? false))
                interf.TurnEnable = false;

            // Сохраняем значения для всех интерфейсов, включая включен или нет рассматриваемый интерфейс.
            saver.WriteElementParameter(section, elementKey,
                                        (UInt16)CZGInterfaceParameters.Id.Enable, interf.Enable && interf.TurnEnable);
            saver.WriteElementParameter(section, elementKey,
                                        (UInt16)CZGInterfaceParameters.Id.Syncronization, interf.SyncEnable);
            saver.WriteElementParameter(section, elementKey,
                                        (UInt16)CZGInterfaceParameters.Id.ServiceEnable, interf.ServiceEnable);
            // Имя с/в.
            saver.SetElementShortDescription(section, elementKey, interf.Name);

            // Сохранить индекс для порта из каталога ПЛК
            elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName, elementKey, (UInt16)CZGInterfaceParameters.Id.SerialProtocol, interf.SerialProtocolIndex);
        }
    }
}
