using System.Collections.Generic;
using Melrevio.CZGLib.CZGConceptModel.Blocks;

namespace Melrevio.CZGLib.CZGConceptModel.Matrix
{
    /// <summary>
    /// Интерфейс матрицы
    /// </summary>
    public interface ICzgMatrix
    {
        /// <summary>
        /// Получить значение связи ИМОСа и цепи блока.
        /// </summary>
        /// <param name="imos">ИМОС.</param>
        /// <param name="blockCircuit">Цепь блока.</param>
        /// <returns>Значение связи.</returns>
        bool GetMatrixValue(ICzgImos imos, ICzgOutputBlockCircuit blockCircuit);
        /// <summary>
        /// Установить значение связи ИМОСа и цепи блока.
        /// </summary>
        /// <param name="imos">ИМОС.</param>
        /// <param name="blockCircuit">Цепь блока.</param>
        /// <param name="value">Значение.</param>
        void SetMatrixValue(ICzgImos imos, ICzgOutputBlockCircuit blockCircuit, bool value);
        /// <summary>
        /// Получить значение связи ИМОСа и цепи блока в указанной группе.
        /// </summary>
        /// <param name="imos">ИМОС.</param>
        /// <param name="blockCircuit">Цепь блока.</param>
        /// <param name="group">Индекс группы (0-3).</param>
        /// <returns>Значение связи.</returns>
        bool GetMatrixValue(ICzgImos imos, ICzgOutputBlockCircuit blockCircuit, int group);
        /// <summary>
        /// Установить значение связи ИМОСа и цепи блока в указанной группе.
        /// </summary>
        /// <param name="imos">ИМОС.</param>
        /// <param name="blockCircuit">Цепь блока.</param>
        /// <param name="value">Значение.</param>
        /// <param name="group">Индекс группы (0-3).</param>
        void SetMatrixValue(ICzgImos imos, ICzgOutputBlockCircuit blockCircuit, bool value, int group);
        /// <summary>
        /// Возвращает список ИМОСов, используемых в маске терминала (*.off)
        /// </summary>
        IList<ICzgImos> GetImosUsedByOffMatrix();
        /*Общее количество - 63. При этом аппарат УПАСК не может использовать 32 линейных перехода. Т.е. 
   * Sybenor-31 = 31 ИМОС (не считая сигнализации вентиляторов при подключенном УПАСК)
Sybenor-32 = 32 ИМОС (не считая сигнализации вентиляторов при подключенном УПАСК)
Sybenor-33 = 31 ИМОС (не считая сигнализации вентиляторов при подключенном УПАСК)
Sybenor-37 = 63 ИМОС
Sybenor-38 = 31 ИМОС (не считая сигнализации вентиляторов при подключенном УПАСК)
(выше указано значение номинальное!!!! значения для регистратора (с учетом подключенного выключателя) нужно вычитать 2)*/
        /// <summary>
        /// Общее количество ИМОСов.
        /// </summary>
        int ImosCount { get; }
        /// <summary>
        /// These split ImosCount into fixed and flexible ИМОСы, which are read through GetHardImos
        /// and GetFlexImos.
        /// </summary>
        int HardImosCount { get; }
        int FlexImosCount { get; }
        /// <summary>
        /// Получить ИМОС по индексу.
        /// </summary>
        /// <param name="index">Индекс ИМОС.</param>
        /// <returns>ИМОС или NULL, если индекс вне диапазона.</returns>
        ICzgImos GetImos(int index);
        /// <summary>
        /// Each index here is counted within its own subset, not within the full index range of
        /// GetImos.
        /// </summary>
        ICzgImos GetHardImos(int index);
        ICzgImos GetFlexImos(int index);
        /// <summary>
        /// Проверить наличие ИМОСа.
        /// </summary>
        /// <param name="imos">ИМОС.</param>
        /// <returns>true, если ИМОС содержится.</returns>
        bool ContainsImos(ICzgImos imos);
        /// <summary>
        /// Коллекция ИМОСов.
        /// </summary>
        IEnumerable<ICzgImos> Imoses { get; }
    }
}
