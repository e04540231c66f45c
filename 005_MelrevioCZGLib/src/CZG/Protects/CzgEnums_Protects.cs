namespace Melrevio.CZGLib.CZG.Protects {
    /// <summary>
    /// Основные типы реагирующего тела
    /// </summary>
    public enum CZGReactingBodyType {

        /// <summary>
        /// РО, имеющий проток по «равно»
        /// </summary>
        PRO = 1,

        /// <summary>
        /// РО без протока
        /// </summary>
        FRO = 2,

        /// <summary>
        /// РО без протока по «равно»
        /// </summary>
        TRO = 3,

        /// <summary>
        /// РО с протоком и входом включения осциллографирования
        /// </summary>
        PROF = 4,

        /// <summary>
        /// РО без протока по «равно» и с входом включения осциллографирования
        /// </summary>
        TROF = 5,
        // named by 019 LogicEditor; only a name is known
        RON = 6,
        RO = 7,
        RONX = 8,
        FX = 9,
        // Named by the configurator's views (031).
        FarDetectingRO = 10,
        DelayedThermalRO_F = 11,
        ThermalRO_F = 12,
        ForwardRO = 13,
        RearRO = 14,
        Profiltering1 = 15,
        Profiltering3 = 16,
        PhaseRelay_Dif87T_3 = 17,
        PhaseRelay_Dif87T_2 = 18
    }

    /// <summary>
    /// Вид реагирующего тела
    /// </summary>
    public enum CZGReactingBodyKind {

        /// <summary>
        /// РО по минимальному напряжению
        /// </summary>
        ULess = 0,

        /// <summary>
        /// РО по минимальному току
        /// </summary>
        ILess = 1,

        /// <summary>
        /// РО по максимальному напряжению
        /// </summary>
        UMore = 2,

        /// <summary>
        /// РО по максимальному току
        /// </summary>
        IMore = 3
    }

    /// <summary>
    /// Типы защит
    /// </summary>
    public enum CZGProtectType {

        /// <summary>
        /// Простая защита
        /// </summary>
        ReactingBody = 0,

        /// <summary>
        /// Полная защита
        /// </summary>
        Protect = 1,
        // Named by the configurator's views (031).
        Z9 = 2,
        ROLogic = 3,
        RZA = 4,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        AnalogReactor,
        CZG,
        Measuring,
        // Named by 011 ProtectGraphForm (distance protections, drawn on the Z graph); next free value.
        Distantion
    }

    /// <summary>
    /// Состояния работы
    /// </summary>
    public enum CZGProtectWorkState {

        /// <summary>
        /// Выключена
        /// </summary>
        Off = 0,

        /// <summary>
        /// Включена
        /// </summary>
        On = 1
    }

    /// <summary>
    /// Тип выключения защиты сигналом Включения
    /// </summary>
    public enum CZGProtectOffSignalEdge {

        /// <summary>
        /// Отключается по спаду
        /// </summary>
        Falling = 0,

        /// <summary>
        /// Отключается по фронту
        /// </summary>
        Rising = 1,

        /// <summary>
        /// По спаду блокируется, становясь On
        /// </summary>
        On_Falling = 2,

        /// <summary>
        /// По фронту блокируется, становясь On
        /// </summary>
        On_Rising = 3,
        // Named by the configurator's views (031).
        Direct = 4,
        Inverted = 5
    }

    /// <summary>
    /// Тип вызова измерительной части защиты
    /// </summary>
    public enum CZGCallIzmType {

        /// <summary>
        /// Значение по умолчанию
        /// </summary>
        None = 0,

        /// <summary>
        /// Аналоговый вход
        /// </summary>
        Analog = 1,

        /// <summary>
        /// Защита
        /// </summary>
        Protect = 2,

        /// <summary>
        /// Ресурс ключа
        /// </summary>
        SwitchResource = 3,
    }

    /// <summary>
    /// Варианты вызывающей части защит
    /// </summary>
    public enum CZGProtectCallIzmType {

        /// <summary>
        /// Значение по умолчанию
        /// </summary>
        None = 0,

        /// <summary>
        /// Выходная защита
        /// </summary>
        ProtectOutput = 1,

        /// <summary>
        /// Измерительная защита
        /// </summary>
        ProtectMeasuring = 2,

        /// <summary>
        /// Входная защита
        /// </summary>
        ProtectInput = 3
    }

    /// <summary>
    /// Привязка защит к измерительным величинам
    /// </summary>
    public enum ProtectMeasuringBindingType {

        /// <summary>
        /// Вычисленный вектор защиты
        /// </summary>
        OwnProtectVectorBinding = 0,
        /// <summary>
        /// Общий вектор измеренных переменных
        /// </summary>
        CommonVectorBinding = 1,
        /// <summary>
        /// Не используется
        /// </summary>
        NoBinding = 2,
        // Named by the configurator's views (031).
        Reserved = 3,
        SelfDetermined = 4,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        Auto,
        Forbidden,
        ParentProtectMeasuringValue
    }

    /// <summary>
    /// Единица измерения для измерительных защит
    /// </summary>
    public enum CzgCallIzmVectorModuleUnitType {

        /// <summary>
        /// Номинальная величина
        /// </summary>
        Nominal = 0,

        /// <summary>
        /// Абсолютная величина
        /// </summary>
        Absolute = 1
    }

    /// <summary>
    /// Режим вызова входов измерительной защиты в режиме «модуль» или «угол»
    /// </summary>
    public enum CzgCallIzmVectorMeasuringType {

        /// <summary>
        /// Обычный режим
        /// </summary>
        ModuleAngle = 0,

        /// <summary>
        /// Режим "частота"
        /// </summary>
        ModuleFrequency = 1,
        // Named by the configurator's views (031).
        Module = 2,
        Phase = 3
    }

    /// <summary>
    /// Единица измерения тока для измерительных защит
    /// </summary>
    public enum SwitchCallIzmCurrentMeasuringUnit {
        /// <summary>
        /// Zero is the default, so nominal units apply unless another unit is set.
        /// </summary>
        Nominal = 0,
        SecondaryMeaning = 1,
        PrimaryMeaning = 2
    }

    /// <summary>
    /// Типы вызывающей части защит
    /// </summary>
    public enum SwitchCallIzmType {
        /// <summary>
        /// Zero is the default, meaning no calling part is set.
        /// </summary>
        None = 0,
        Resource = 1,
        OffTable = 2,
        OnTable = 3,
        // Named by the configurator's views (031).
        Switches = 4
    }

    /// <summary>
    /// Варианты визуализации напряжений фаз 
    /// </summary>
    public enum ROOutputVisiblePhasesInARMLogicEmulation {
        /// <summary>
        /// Zero is the default, so one phase is shown unless changed.
        /// </summary>
        OnePhase = 0,
        ThreePhases = 1,
        // named by 019 LogicEditor; only a name is known
        ZeroPhaseOnly = 2,
        No = 3,
        // Named by the configurator's views (031).
        All = 4
    }
}
