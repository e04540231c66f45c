namespace Melrevio.CZGLib.LZG2
{
    /// <summary>
    /// Перечисление типов шаблонов файлов для сегмента ДНЯ
    /// </summary>
    public enum TemplateType
    {
        /// <summary>
        /// Общий
        /// </summary>
        General = 0,

        /// <summary>
        /// Шаблон для файлов терминала РПА
        /// </summary>
        RPA = 1,

        /// <summary>
        /// Шаблон для файлов модулей/ЭСКС
        /// </summary>
        ECS = 2,

        /// <summary>
        /// Шаблон для файлов АЭР
        /// </summary>
        AER = 3,

        /// <summary>
        /// Шаблон для файлов контроллеров на БЦ
        /// </summary>
        BC = 4,

        /// <summary>
        /// РПА
        /// </summary>
        RPA6_35kV = 5,

        /// <summary>
        /// ЭСКС ЛАПНУ
        /// </summary>
        ECS_LAPNU = 6,

        /// <summary>
        /// Коммуникационный процессор
        /// </summary>
        Communication = 7,

        /// <summary>
        /// Шаблоны файлов ПС
        /// </summary>
        PPS = 100,

        /// <summary>
        /// Шаблон создан пользователем
        /// </summary>
        User = 200
    }
}
