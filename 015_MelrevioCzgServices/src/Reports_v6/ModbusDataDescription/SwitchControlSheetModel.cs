using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    /// <summary>
    /// Модель класса для генерации состояния СД
    /// </summary>
    internal class SwitchControlSheetModel : ExcelReportSheetModel
    {
        #region Fields

        /// <summary>
        /// Состояния СД
        /// </summary>
        public CzgSwitchControls SwitchControls;

        /// <summary>
        /// Конфигурационный файл
        /// </summary>
        public CzgConfig2 CzgConfig;
        #endregion

        #region Overrides of ExcelReportSheetModel

        /// <summary>
        /// Наименование листа, необходимое для генерации отчета.
        /// </summary>
        public override string SheetName
        {
            get { return Resources.ModbusSheetName_SDControl; }
        }


        /// <summary>
        /// Заполнить модель данными.
        /// </summary>
        /// <param name="config">Конфигурация.</param>
        public override void Initialize(CzgConfig2 config)
        {
            CzgConfig = config;
            // SwitchControls is taken directly from the config. When it is null, the generator
            // writes nothing to the sheet.
            SwitchControls = config.SwitchControls;
        }
        #endregion
    }
}
