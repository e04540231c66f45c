namespace Melrevio.CZGLib.LZG2
{
    /// <summary>
    /// Перечисление типов логических элементов
    /// </summary>
    public enum LogicElementTypes
    {
        /// <summary>
        /// Реле
        /// </summary>
        DT = 1,

        /// <summary>
        /// Таймер на срабатывание
        /// </summary>
        CH = 2,

        /// <summary>
        /// Таймер однократный
        /// </summary>
        TMO = 3,

        /// <summary>
        /// ВХН
        /// </summary>
        VXN = 4,

        /// <summary>
        /// Генератор импульсов
        /// </summary>
        GEN = 5,
        
        /// <summary>
        /// Хром
        /// </summary>
        CHRom = 6,

        /// <summary>
        /// Передний фронт
        /// </summary>
        F_Trig = 7,

        /// <summary>
        /// Задний фронт
        /// </summary>
        R_Trig = 8,
        MonostableConstant = 9, // named by 031's LogicView2
        FlexDT = 10,
        FlexProgramLining = 11,
        FlexCnt = 12
    }
}
