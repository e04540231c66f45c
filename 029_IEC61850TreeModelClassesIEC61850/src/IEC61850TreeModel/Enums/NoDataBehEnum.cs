using System.ComponentModel;

namespace IEC61850TreeModel.Enums {
    /// <summary>
    /// Корректирует Данные которые при отсутствии спецификации инициализации значения берет
    /// NoDataBehEnum.PreviousValue значение либо NoDataBehEnum.DefaultValue тогда при создании беретса 0 каждый раз
    /// </summary>
    [TypeConverter(typeof(NoDataBehEnumTypeConverter))]
    public enum NoDataBehEnum {
        PreviousValue,
        DefaultValue
    }
}
