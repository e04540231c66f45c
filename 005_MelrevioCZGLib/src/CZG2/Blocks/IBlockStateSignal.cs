namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Сигнал состояния блока.
    /// </summary>
    public interface IBlockStateSignal
    {
        /// <summary>
        /// Имя.
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// Индекс блока.
        /// </summary>
        int BlockIndex { get; set; }
        /// <summary>
        /// Тип блока.
        /// </summary>
        CzgBlock2 BlockType { get; set; }
        /// <summary>
        /// Используется в логике.
        /// </summary>
        bool UseInLogic { get; set; }
        /// <summary>
        /// Метка.
        /// </summary>
        string Label { get; set; }
    }
}
