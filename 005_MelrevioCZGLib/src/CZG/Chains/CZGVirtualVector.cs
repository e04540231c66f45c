using System;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>
    /// Виртуальный вектор
    /// </summary>
    [Serializable]
    public class CZGVirtualVector : CZGVector
    {
        /// <summary>
        /// Исходный вектор
        /// </summary>
        private CZGVector m_SourceVector;

        /// <summary>
        /// Исходный вектор
        /// </summary>
        public CZGVector SourceVector
        {
            get { return m_SourceVector; }
            set { m_SourceVector = value; }
        }

        /// <summary>
        /// Группа вычислителей
        /// </summary>
        public override int FrequencyGroup
        {
            // Without a source vector the group reads as 0 and writes are ignored; with one, the
            // group is read from and written to the source vector, so changing it here changes the
            // source.
            get { return SourceVector != null ? SourceVector.FrequencyGroup : 0; }
            set { if (SourceVector != null) SourceVector.FrequencyGroup = value; }
        }

        /// <summary>
        /// Тип измеряемой величины
        /// </summary>
        public override VectorMeasurandType MeasurandType
        {
            // Without a source vector, -1 cast to the enum is returned; MeasurandUnit then finds
            // no matching case and yields null.
            get { return m_SourceVector != null ? m_SourceVector.MeasurandType : (VectorMeasurandType)(-1); }
        }

        /// <summary>
        /// Создает новый объект класса <see cref="CZGVirtualVector"/>
        /// </summary>
        /// <param name="owningVectorList">Список вектором во владении которого будет новый вектор</param>
        /// <param name="vectorName">Имя вектора</param>
        public CZGVirtualVector(CZGVectorList owningVectorList, string vectorName) : 
            base(owningVectorList, vectorName, CZGVectorType.Virtual)
	    {
	    }

        /// <summary>
        /// Получает исходный вектор
        /// </summary>
        /// <returns>Исходный вектор</returns>
        public override CZGVector GetSourceVector()
        {
            return SourceVector;
        }

        /// <summary>
        /// Получает исходную цепь
        /// </summary>
        /// <returns>Исходная цепь</returns>
        public override CZGChain GetSourceChain()
        {
            return GetSourceVector() != null ? GetSourceVector().GetSourceChain() : null;
        }

        /// <summary>
        /// Получает тип датчика, от которого считывается мгновенное значение
        /// </summary>
        /// <returns>Тип датчика, от которого считывается мгновенное значение</returns>
        public override SensorInputType GetSensorType()
        {
            // Unlike FrequencyGroup and GetSourceChain, the sensor getters from here on
            // dereference SourceVector without a null check.
            return SourceVector.GetSensorType();
        }

        /// <summary>
        /// Получает минимальное возможное мгновенное значение
        /// </summary>
        /// <returns>Минимальное возможное мгновенное значение</returns>
        public override double GetSensorMinValue()
        {
            return SourceVector.GetSensorMinValue();
        }

        /// <summary>
        /// Получает максимальное возможное мгновенное значение
        /// </summary>
        /// <returns>Максимальное возможное мгновенное значение</returns>
        public override double GetSensorMaxValue()
        {
            return SourceVector.GetSensorMaxValue();
        }

        /// <summary>
        /// Получает текущее мгновенное входное значение
        /// </summary>
        /// <returns>Текущее мгновенное входное значение</returns>
        public override double GetSensorInputValue()
        {
            return SourceVector.GetSensorInputValue();
        }

        /// <summary>
        /// Получает текущее мгновенное выходное значение
        /// </summary>
        /// <returns>Текущее мгновенное выходное значение</returns>
        public override double GetSensorOutputValue()
        {
            return SourceVector.GetSensorOutputValue();
        }

        /// <summary>
        /// Получает количество децимаций
        /// </summary>
        /// <returns>Количество децимаций</returns>
        public override int GetDecimationCount()
        {
            return SourceVector.GetDecimationCount();
        }

        /// <summary>
        /// Получает номер гармоники
        /// </summary>
        /// <returns>Номер гармоники</returns>
        public override int GetHarmonicNumber()
        {
            return SourceVector.GetHarmonicNumber();
        }

        /// <summary>
        /// Проверяет зависимость от вектора
        /// </summary>
        /// <param name="vector">Вектор</param>
        /// <returns>Состояние зависимости от вектора</returns>
        public override bool DependsOnVector(CZGVector vector)
        {
            // A virtual vector depends only on its direct source, not on the vectors that source
            // itself depends on.
            if (vector == null) return false;
            return SourceVector == vector;
        }

        /// <summary>
        /// Возвращает вектор, обладающий семплами
        /// </summary>
        /// <returns>Вектор, обладающий семплами</returns>
        internal override CZGVector GetVectorWithSamples()
        {
            // The request is forwarded through the source chain until a vector that holds samples
            // answers; null means no source is set.
            if (m_SourceVector != null)
                return m_SourceVector.GetVectorWithSamples();

            return null;
        }
    }
}
