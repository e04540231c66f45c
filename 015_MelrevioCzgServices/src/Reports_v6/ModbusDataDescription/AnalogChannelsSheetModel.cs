using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    /// <summary>
    /// Модель для работы с листем аналоговыми данными ОШ Modbus
    /// </summary>
    internal class AnalogChannelsSheetModel : ExcelReportSheetModel
    {
        #region Fields

        /// <summary>
        /// Конфигурация
        /// </summary>
        private CzgConfig2 _config;
        #endregion

        /// <summary>
        /// Список обозначений ГВИ и вычисляемых величин в новой нумерации аналоговых каналов
        /// </summary>
        public List<string> ImosList;

        #region Overrides of ExcelReportSheetModel

        /// <summary>
        /// Заполнить модель данными.
        /// </summary>
        /// <param name="czgConfig">Конфигурация.</param>
        public override void Initialize(CzgConfig2 czgConfig)
        {
            _config = czgConfig;

            if (_config.VerCore >= "7.1.0.9" && _config.VerCore != "8.0.0.0")
                ImosList = czgConfig.ChainList
                    .Where(chain => chain.Oscillography)
                    .Select(ch => ch.FullName)
                    .Concat(czgConfig.CalculatedMeasuringList
                    .Where(calc => calc.Oscillography)
                    .Select(clc => clc.Name)).ToList();
        }

        /// <summary>
        /// Наименование листа, необходимое для генерации отчета.
        /// </summary>
        public override string SheetName
        {
            get { return Resources.ModbusSheetName_AnalogChannels; }
        }
        #endregion
    }
}
