using System;
using System.Globalization;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Алгоритм аозагрузки данных макета интерфейсов для конфигурации
    /// не ранее версии 4.5.1.3, используемой в v.3.0.10.
    /// </summary>
    internal class CzgInterfacesLoadAlgorithm_4_5_1_3 : CzgInterfacesLoadAlgorithm_4_5_1_2
    {
        /// <summary>
        /// Загрузить макет интерфейса с именем <paramref name="elementKey"/> из
        /// файла конфигурации, читаемого регистратором <paramref name="czgLoader"/>.
        /// </summary>
        /// <param name="czgLoader">Регистратор файла конфигурации.</param>
        /// <param name="componentName">Имя секции в файле конфигурации, из которой осуществляется загрузка.</param>
        /// <param name="elementKey">Имя макета интерфейса</param>
        /// <param name="interf">Объект БА МП ЭРА, содержащий макет.</param>
        protected override void LoadInterface(IETALReader czgLoader, string componentName, string elementKey, CZGInterface interf)
        {
            // The owning configuration may be null. The null check below then treats the block as
            // absent.
            CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(interf);

            // Если БА МП не содержит исполнительных дискретных блоков и этот интерфейс содержит только синхронизацию командного
            // регистра дискретных выхоов (ТС), игнорируем его.
            if (config?.BlockList.WaveFaultBlock == null && interf.IsOnlyWaveFaultBlock) return;

            // An interface that only synchronises the command register is read under its 1-based
            // LZG index instead of the given key, which matches how the save algorithm writes it.
            elementKey = interf.IsOnlyWaveFaultBlock ? (interf.LzgInterface.Index + 1).ToString(CultureInfo.CurrentCulture) : elementKey;

            // Загружаем включение и синхронизацию интерфейса
            interf.TurnEnable = interf.Enable = czgLoader.ReadElementParameterAsBool(componentName, elementKey, (UInt16)CZGInterfaceParameters.Id.Enable, true);
            interf.SyncEnable = czgLoader.ReadElementParameterAsBool(componentName, elementKey, (UInt16)CZGInterfaceParameters.Id.Syncronization, false);

            LzgProgramProtocolsList lzgProgramProtocolsList = ((LzgConfig2)interf.Owner.Owner.LZGConfig).ProgramProtocols;
            // The stored protocol number is 1-based. Zero or a missing value yields -1 and no
            // program protocol.
            int protocolIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, (UInt16)CZGInterfaceParameters.Id.SerialProtocol) - 1;

            interf.ProgramProtocol = protocolIndex >= 0 ? lzgProgramProtocolsList[protocolIndex] : null;

            // Загрузить индекс для порта из каталога ПЛК
            interf.SerialProtocolIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, (UInt16)CZGInterfaceParameters.Id.SerialProtocol);

            interf.SWConfServiceEnabled = czgLoader.ReadElementParameterAsBool(componentName, elementKey, (UInt16)CZGInterfaceParameters.Id.SWConfService, false);

            interf.EditParamsServiceEnabled = czgLoader.ReadElementParameterAsBool(componentName, elementKey, (UInt16)CZGInterfaceParameters.Id.EditParams, false);
            // The testing service defaults to enabled when absent, and the other services default
            // to disabled.
            interf.ISTestingServiceEnabled = czgLoader.ReadElementParameterAsBool(componentName, elementKey, (UInt16)CZGInterfaceParameters.Id.ISTestService, true);
            interf.IsDynamicEnabled = czgLoader.ReadElementParameterAsBool(componentName, elementKey, (UInt16)CZGInterfaceParameters.Id.Dynamic, false);
        }
    }
}
