using System;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>
    /// Вектор
    /// </summary>
    [Serializable]
    public abstract class CZGVector : CZGElement<CZGVectorList>, ICzgProtectInputBinding
    {
        /// <summary>
        /// Тип вектора
        /// </summary>
        private readonly CZGVectorType m_VectorType;

        /// <summary>
        /// Номер вектора в коллекции векторов для отображения в АРМ .csx
        /// </summary>
        private int m_ARMVisibleIndex;

        /// <summary>
        /// Номинал вектора
        /// </summary>
        public ICzgParameter<double> Nominal_Param { get; private set; }

        /// <summary>
        /// Коэффициент преобразования
        /// </summary>
        public ICzgParameter<double> Transformation_Param { get; private set; }

        /// <summary>
        /// Признак отображения вектора в АРМ наладчика .csx
        /// </summary>
        public ICzgParameter<bool> ARMVisible_Param { get; private set; }

        /// <summary>
        /// Номер номинальной группы
        /// </summary>
        public ICzgParameter<int> NominalGroup_Param { get; private set; }

        /// <summary>
        /// Номинал вектора
        /// </summary>
        public double Nominal
        {
            get { return this.GetCzgParameterValue(Nominal_Param); }
            set { this.SetCzgParameterValue(Nominal_Param, value); }
        }

        /// <summary>
        /// Коэффициент преобразования
        /// </summary>
        public double Transformation
        {
            get { return this.GetCzgParameterValue(Transformation_Param); }
            set { this.SetCzgParameterValue(Transformation_Param, value); }
        }

        /// <summary>
        /// Текущее мгновенное входное значение
        /// </summary>
        public double SensorInputValue
        {
            get { return GetSensorInputValue(); }
        }

        /// <summary>
        /// Признак отображения вектора в АРМ наладчика .csx
        /// </summary>
        public bool ARMVisible
        {
            get { return this.GetCzgParameterValue(ARMVisible_Param); }
            set { this.SetCzgParameterValue(ARMVisible_Param, value); }
        }

        /// <summary>
        /// Номер номинальной группы
        /// </summary>
        public int NominalGroup
        {
            get { return this.GetCzgParameterValue(NominalGroup_Param); }
            set { this.SetCzgParameterValue(NominalGroup_Param, value); }
        }

        /// <summary>
        /// Группа вычислителей
        /// </summary>
        public abstract int FrequencyGroup { get; set; }

        /// <summary>
        /// Тип измеряемой величины
        /// </summary>
        public abstract VectorMeasurandType MeasurandType { get; }

        /// <summary>
        /// Исходная реальная цепь вектора
        /// </summary>
        public CZGRealChain SourceRealChain { get { return GetSourceChain() != null ? GetSourceChain().GetSourceRealChain() : null; } }

        /// <summary>
        /// Исходная цепь
        /// </summary>
        /// <returns>Исходная цепь</returns>
        public abstract CZGChain GetSourceChain();

        /// <summary>
        /// Исходный вектор
        /// </summary>
        /// <returns>Исходный вектор</returns>
        public abstract CZGVector GetSourceVector();

        /// <summary>
        /// Получает тип датчика, от которого считывается мгновенное значение
        /// </summary>
        /// <returns>Тип датчика, от которого считывается мгновенное значение</returns>
        public abstract SensorInputType GetSensorType();

        /// <summary>
        /// Получает минимальное возможное мгновенное значение
        /// </summary>
        /// <returns>Минимальное возможное мгновенное значение</returns>
        public abstract double GetSensorMinValue();

        /// <summary>
        /// Получает максимальное возможное мгновенное значение
        /// </summary>
        /// <returns>Максимальное возможное мгновенное значение</returns>
        public abstract double GetSensorMaxValue();

        /// <summary>
        /// Получает текущее мгновенное входное значение
        /// </summary>
        /// <returns>Текущее мгновенное входное значение</returns>
        public abstract double GetSensorInputValue();

        /// <summary>
        /// Получает текущее мгновенное выходное значение
        /// </summary>
        /// <returns>Текущее мгновенное выходное значение</returns>
        public abstract double GetSensorOutputValue();

        /// <summary>
        /// Получает количество децимаций
        /// </summary>
        /// <returns>Количество децимаций</returns>
        public abstract int GetDecimationCount();

        /// <summary>
        /// Получает номер гармоники
        /// </summary>
        /// <returns>Номер гармоники</returns>
        public abstract int GetHarmonicNumber();

        /// <summary>
        /// Возвращает тип вектора
        /// </summary>
        public CZGVectorType VectorType { get { return m_VectorType; } }

        /// <summary>
        /// Проверяет зависимость от вектора
        /// </summary>
        /// <param name="vector">Вектор</param>
        /// <returns>Состояние зависимости от вектора</returns>
        public abstract bool DependsOnVector(CZGVector vector);

        /// <summary>
        /// Возвращает вектор, обладающий семплами
        /// </summary>
        /// <returns>Вектор, обладающий семплами</returns>
        internal abstract CZGVector GetVectorWithSamples();

        /// <summary>
        /// Номер вектора в коллекции векторов для отображения в АРМ .csx
        /// </summary>
        public int ARMVisibleIndex
        {
            get { return m_ARMVisibleIndex; }
            set { m_ARMVisibleIndex = value; }            
        }

        /// <summary>
        /// Создает новый объект класса <see cref="CZGVector"/>
        /// </summary>
        /// <param name="owningVectorList">Будущий владелец</param>
        /// <param name="name">Имя вектора</param>
        /// <param name="vectorType">Тип вектора</param>
        protected CZGVector(CZGVectorList owningVectorList, string name, CZGVectorType vectorType) : base(owningVectorList)
        {
            m_VectorType = vectorType;

            // Nominal and transformation default to 1 and ARM visibility to true, the same
            // defaults the loader uses when the parameters are absent.
            Nominal_Param = this.CreateCzgParameter<double>(1);
            Transformation_Param = this.CreateCzgParameter<double>(1);
            ARMVisible_Param = this.CreateCzgParameter<bool>(true);
            NominalGroup_Param = this.CreateCzgParameter<int>();

            // Name is set before AcceptChanges, so the initial name and defaults form the
            // unmodified baseline.
            Name = name;
            AcceptChanges();
        }

        /// <summary>
        /// Возвращает строку, представляющую текущий объект
        /// </summary>
        /// <returns>Строка, представляющая текущий объект</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Единица измерения величины
        /// </summary>
        public LZGUnit MeasurandUnit
        {
            get
            {
                LZGUnitList unitList = null;
                // Owner.Owner is dereferenced without a null check, so this assumes an owned list
                // always has a config.
                if (Owner != null) unitList = Owner.Owner.LZGConfig.UnitList;
                if (unitList != null)
                {
                    switch (MeasurandType)
                    {
                        case VectorMeasurandType.Current:
                            return unitList[Unit.A];
                        case VectorMeasurandType.Voltage:
                            return unitList[Unit.V];
                        case VectorMeasurandType.Resistance:
                            return unitList[Unit.Ohm];
                        case VectorMeasurandType.DimensionlessQuantity:
                            return unitList[Unit.DimensionlessQuantity];
                    }
                }

                // Null when there is no owner or unit list, or when the measurand type has no
                // matching case, such as a virtual vector with no source.
                return null;
            }            
        }

        /// <summary>
        /// Обрабатывает изменение имени вектора
        /// </summary>
        protected override void OnNameChanged()
        {
            base.OnNameChanged();

            // The owning list is notified after the base handling so it can react to the name
            // change.
            if (Owner != null) Owner.OnVectorNameChanged(this);
        }

        /// <summary>
        /// The measured vector this one is built on: a real vector is its own, a virtual,
        /// averaged or calculated vector follows its source; null when none stands behind it
        /// (a protect vector).
        /// </summary>
        public CZGVector GetRealVector()
        {
            CZGVector vector = this;
            while (vector != null && !(vector is CZGRealVector))
                vector = vector.GetSourceVector();
            return vector;
        }

        /// <summary>
        /// True when the vector's real chain is one phase of a three-phase group (see
        /// CZGChainList.SettleChainsPhaseGroups).
        /// </summary>
        public bool IsPhaseVector()
        {
            return SourceRealChain != null && SourceRealChain.PhaseGroup > 0;
        }
    }
}
