namespace Melrevio.CZGLib.CZG.Switch {

    /// <summary>
    /// Тип условной разновидности логических ключей
    /// </summary>
    public enum SwitchResourceType {

        /// <summary>
        /// Значение по умолчанию
        /// </summary>
        None = 0,

        /// <summary>
        /// Механический выключатель
        /// </summary>
        Mechanical = 1,

        /// <summary>
        /// Коммутационный элемент
        /// </summary>
        Switching = 2,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        TableByDefault = 3,
        TableOnOff = 4,
        // Named by the configurator's views (031).
        CircuitRelay = 5
    }

    /// <summary>
    /// Тип расчета ресурса
    /// </summary>
    public enum StartResourceCalcType {

        /// <summary>
        /// По сигналу управления
        /// </summary>
        ByControlSignal = 0,

        /// <summary>
        /// По изменению положения
        /// </summary>
        ByChangeOfPosition = 1,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        ResourseByImos = 2,
        ResourseByTable = 3,
        // Named by the configurator's views (031).
        Synchronization = 4
    }

    /// <summary>
    /// Zero is the default, meaning the condition is not analysed.
    /// </summary>
    public enum SwitchConditionType {
        None = 0,
        ImosAnalyzing = 1,
        GooseAnalyzing = 2
    }
}
