namespace Melrevio.CZGLib.CZG.Chains {

    /// <summary>
    /// Тип вектора
    /// </summary>
    public enum CZGVectorType {

        /// <summary>
        /// значение по умолчанию
        /// </summary>
        None = 0,

        /// <summary>
        /// Вектор, полученный путем измерений
        /// </summary>
        Real = 1,

        /// <summary>
        /// Вектор, формируемый путем вычислений
        /// </summary>
        Calculated = 2,

        /// <summary>
        /// Вектор, формируемый на основе канала защиты
        /// </summary>
        Protect = 3,

        /// <summary>
        /// Вектор, формируемый на основе виртуального канала
        /// </summary>
        Virtual = 4,

        /// <summary>
        /// Вектор, средних значений между сетью и нагрузкой
        /// </summary>
        Average = 5
    }

    /// <summary>
    /// Метод установки количества отсчетов
    /// </summary>
    public enum CZGVectorSamplesSettingRule {

        /// <summary>
        /// Автоматически
        /// </summary>
        Auto = 0,

        /// <summary>
        /// Вручную
        /// </summary>
        Manual = 1
    }
}
