namespace Melrevio.CZGLib.CZG {

    /// <summary>
    /// Тип файлов конфигурации
    /// </summary>
    public enum CzgConfigType {
        /// <summary>
        /// CZG и LZG версий 1.х под DOS
        /// </summary>
        v01_Cf_mb_DOS = 0,

        /// <summary>
        /// CZG и LZG версий 2.x с целевой платформой DSP фиксированной частоты 50Гц
        /// </summary>
        v02_Cf_Target_Old_50Hz = 1,

        /// <summary>
        /// CZG и LZG версий 3.x с целевой платформой DSP фиксированной частоты 50Гц
        /// </summary>
        v03_Cf_Target_FreqIndependent = 2,

        /// <summary>
        /// CZG и LZG версий 4.x...5.x с целевой платформой DSP фиксированной частоты 50Гц или 60Гц
        /// </summary>
        v04_Cf_Target_FreqIndependent = 3,

        /// <summary>
        /// CZG и LZG версий 6.x с целевой платформой DSP фиксированной частоты 50Гц или 60Гц
        /// </summary>
        v05_Cf_Target_FreqIndependent = 4,

        /// <summary>
        /// CZG и LZG версий 7.x...14.x
        /// </summary>
        v06_Cf_Target_FreqIndependent = 5,

        /// <summary>
        /// CZG и LZG версий 15.x
        /// </summary>
        v07_Cf_Target_FreqIndependent = 6,

        /// <summary>
        /// CZG и LZG версий 300.х - платформа М300
        /// </summary>
        v08_M300_Platform = 7,

        /// <summary>
        /// Мини-логика (named by the ARM main form; no value shown anywhere, so the next free value)
        /// </summary>
        eMiniLogic = 8,
    };

    /// <summary>
    /// Состояние загрузки компонента
    /// </summary>
    internal enum CzgComponentLoadState {
        /// <summary>
        /// Начало загрузки
        /// </summary>
        Start = 0,

        /// <summary>
        /// Элементы созданы
        /// </summary>
        ElementsCreated = 1,

        /// <summary>
        /// Загружен
        /// </summary>
        Loaded = 2
    }

    /// <summary>
    /// Половина
    /// </summary>
    public enum EHalf {
        /// <summary>
        /// Which half of a paired element this belongs to; Unique means it is not split into
        /// halves.
        /// </summary>
        Unique = 0,
        Top = 1,
        Bottom = 2
    }

    /// <summary>
    /// Тип источника физической величины
    /// </summary>
    public enum PhysicalValueSourceTypes : byte {
        /// <summary>
        /// Защита
        /// </summary>
        Protect = 1,

        /// <summary>
        /// Блок
        /// </summary>
        Block = 2
    }

    /// <summary>
    /// Тип даты
    /// </summary>
    public enum TypeDate {
        /// <summary>
        /// Дата изготовления
        /// </summary>
        DateFactory = 0,

        /// <summary>
        /// Дата выпуска
        /// </summary>
        DateRelease = 1,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        Release = 2
    }
}
