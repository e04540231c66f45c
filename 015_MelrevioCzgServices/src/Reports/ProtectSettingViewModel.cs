using Melrevio.CZGLib.CZG2.Protects;
namespace Melrevio.CzgServices.Reports
{
    /// <summary>
    /// Содержит способ доступа к значениям защитных уставок, необходимый для подготовки отчета.
    /// </summary>
    public class ProtectSettingViewModel : ParameterViewModelBase
    {
        #region Fields
        /// <summary>
        /// Ссылка на объект <see cref="CzgProtectSetting2"/>, значения которого необходимо получить.
        /// </summary>
        protected CzgProtectSetting2 ProtectSetting2 { get; private set; }

        #endregion

        /// <summary>
        /// Конструктор класса <see cref="ProtectSettingViewModel"/>.
        /// </summary>
        /// <param name="protectSetting2">Уставка, значения которой необходимо получить.</param>
        /// <param name="name">Название свойства.</param>
        /// <param name="group">Группа свойств.</param>
        /// <param name="subGroupObject">Объект, определяющий подгруппу свойств. По умолчанию - null.</param>
        /// <param name="unit">Единица измерения свойства. По умолчанию - пустая строка.</param>
        /// <param name="description">Описание свойства. По умолчанию - пустая строка.</param>
        /// <param name="isCheckBox">Признак того, что значения является битом.</param>
        public ProtectSettingViewModel(CzgProtectSetting2 protectSetting2, string name, string group, object subGroupObject = null,
                                    string unit = "", string description = "", bool isCheckBox = false) 
            : base(name, group, subGroupObject, unit, description, isCheckBox)
        {
            ProtectSetting2 = protectSetting2;
        }

        /// <summary>
        /// Получает значение свойства по указанному индексу.
        /// </summary>
        /// <param name="index">Индекс свойства, который необходимо получить.</param>
        public override object GetValue(int index)
        {
            // Three decimal places apply unless ValueStep is positive. Only then does the
            // setting's own Precision decide the rounding.
            int precision = 3;
            if (ProtectSetting2.ValueStep > 0) precision = ProtectSetting2.Precision;
            // Math.Round rounds midpoints to even, so 2.5 with precision 0 gives 2. A precision
            // outside the range Math.Round accepts throws ArgumentOutOfRangeException.
            return System.Math.Round(ProtectSetting2.Value_Param.GetValue(index), precision);
        }
    }
}
