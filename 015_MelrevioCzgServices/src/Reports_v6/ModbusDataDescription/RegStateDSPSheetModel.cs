using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    /// <summary>
    /// Модель для работы с регистрацией состояния DSP
    /// </summary>
    internal class RegStateDSPSheetModel : ExcelConfigSheetModel
    {
        #region Fields
        /// <summary>
        /// Количество сигналов
        /// </summary>
        public int SignalsCount = 0;

        #endregion

        #region Overrides of ExcelReportSheetModel

        /// <summary>
        /// Наименование листа, необходимое для генерации отчета.
        /// </summary>
        public override string SheetName
        {
            get { return Resources.ModbusSheetName_DSPFlags; }
        }
        #endregion

        /// <summary>
        /// Начальный адрес Modbus флагов состояния DSP
        /// </summary>
        public int ModBusAddress { get; private set; }

        /// <summary>
        /// OPC-side starting Modbus address, taken from StateDSPAddressOpc in Initialize.
        /// </summary>
        public int ModBusAddressOpc { get; private set; }

        /// <summary>
        /// Number of 16-signal groups that get OPC addresses. The generator compares row offsets
        /// with this value shifted left by 4.
        /// </summary>
        public int OpcServerDspStateFlagsSize { get; private set; }

        /// <summary>
        /// Получить название сигнала
        /// </summary>
        /// <param name="index">Индекс сигнала</param>
        /// <returns>Название сигнала</returns>
        public string GetSignalName(int index)
        {
            // All accessors read the StateDSP registrator group, so index must be below
            // SignalsCount.
            return CzgConfig.Registrator["StateDSP"][index].Name;
        }

        /// <summary>
        /// Получить обозначение регистрации сигнала
        /// </summary>
        /// <param name="index">Индекс сигнала</param>
        /// <returns>«+»: если регистрация сигнала произошла, иначе «-»</returns>
        public string GetSignalRegistration(int index)
        {
            return CzgConfig.Registrator["StateDSP"][index].RegistrationState.GetRegistration() ? "+" : "-";
        }

        /// <summary>
        /// Проверка должен ли сигнал отображаться на АРМ
        /// </summary>
        /// <param name="index">Индекс сигнала</param>
        /// <returns><c>true</c> - если сигнал должен быть</returns>
        public bool SignalEnabled(int index)
        {
            return CzgConfig.Registrator["StateDSP"][index].ShowInARM;
        }

        public string GetRegistratorGroupName
        {
            get { return CzgConfig.Registrator["StateDSP"].Name; }
        }

        #region Overrides of ExcelReportSheetModel

        /// <summary>
        /// Инициализировать модель.
        /// </summary>
        /// <param name="czgConfig">Конфигурация.</param>
        public override void Initialize(CzgConfig2 czgConfig)
        {
            // CzgConfig is set first because every accessor reads it. SignalsCount comes from the
            // group's EventCount, which the generator pads to a multiple of 16.
            CzgConfig = czgConfig;
            var modBusAddresses = ModBusAddresses.From(czgConfig);

            ModBusAddress = modBusAddresses.StateDSPAddress;
            ModBusAddressOpc = modBusAddresses.StateDSPAddressOpc;
            OpcServerDspStateFlagsSize = modBusAddresses.OpcSizes.OpcServerDspStateFlagsSize;

            SignalsCount = czgConfig.Registrator["StateDSP"].EventCount;
        }

        #endregion
    }
}
