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
        Average = 5,
        // Named by the configurator's views (031).
        UA = 6,
        UB = 7,
        UC = 8,
        Frequency = 9,
        DiffCurrentProjection = 10,
        OtherProtect = 11,
        RestrainCurrentProjection = 12,
        CZG_VECTOR_GENERATED = 13,
        CZG_VECTOR_INTEGRAL = 14,
        DefFreqAndZNorm = 15,
        CurrentPhasor = 16,
        VoltagePhasor = 17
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
