namespace Melrevio.CZGLib.CZG.Version
{
    /// <summary>
    /// Типы версий, для которых производится загрузка
    /// </summary>
    public enum CZGVersionType {
        /// <summary>
        /// Файл конфигурации САРА CZG
        /// </summary>
        CZG = 0,

        /// <summary>
        /// Файл конфигурации LZG
        /// </summary>
        LZG = 1,

        /// <summary>
        /// Файл конфигурации DZG
        /// </summary>
        DZG = 2,

        /// <summary>
        /// Осциллограмма
        /// </summary>
        Oscill = 3,
        /// <summary>
        /// Регистратор
        /// </summary>
        Reg = 4,

        /// <summary>
        /// версия файла DSP прошивки
        /// </summary>
        DSP = 5,
        /// <summary>
        /// версия ADV
        /// </summary>
        ADV = 6, 
        /// <summary>
        /// версия старого ADV
        /// </summary>
        SwReg = 7,
        /// <summary>
        /// версия ARM.dll
        /// </summary>
        VerCore = 8,
        Передаточный = 9 // named by 031's LogicView2
    }
}
