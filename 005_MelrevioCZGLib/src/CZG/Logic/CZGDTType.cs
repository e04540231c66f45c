namespace Melrevio.CZGLib.CZG.Logic {

    /// <summary>
    /// Тип АПВ
    /// </summary>
    public enum CZGDTType {

        /// <summary>
        /// АПВ работы
        /// </summary>
        Work = 0,

        /// <summary>
        /// АПВ возврата
        /// </summary>
        Return = 1
    }
}
