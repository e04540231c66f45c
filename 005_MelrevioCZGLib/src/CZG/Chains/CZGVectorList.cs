using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG.Chains;
using System.Xml.Linq;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>
    /// The list is kept ordered by vector type: Real, then Calculated, Protect, Average, Virtual.
    /// Add, Insert and MoveTo all keep that order. Event handlers are marked NonSerialized, so
    /// serializing the list does not drag subscribers along.
    /// </summary>
    [Serializable]
    public class CZGVectorList : CzgElementListComponent<CZGVector, CZGConfig>
    {
        public const string _ComponentName = "Vectors";

        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        public CZGVector this[string vectorName]
        {
            get
            {
                return this.FirstOrDefault(vector => string.CompareOrdinal(vector.Name, vectorName) == 0);
            }
        }

        public CZGVectorList(CZGConfig owningConfig)
            : base(owningConfig)
        {
        }

        public CZGRealVector CreateRealVector(string name)
        {
            return new CZGRealVector(this, name);
        }

        public CZGCalculatedVector CreateCalculatedVector(string name)
        {
            return new CZGCalculatedVector(this, name);
        }

        public CZGProtectVector CreateProtectVector(string name)
        {
            return new CZGProtectVector(this, name);
        }

        public CZGVirtualVector CreateVirtualVector(string name)
        {
            return new CZGVirtualVector(this, name);
        }

        public CZGAverageVector CreateAverageVector(string name)
        {
            return new CZGAverageVector(this, name);
        }

        public CZGVector GetFirstOfType(CZGVectorType vectorType)
        {
            return this.FirstOrDefault(vector => vector.VectorType == vectorType);
        }

        /// <summary>
        /// Обновляет отсчеты векторов необходимые для работы защиты и присваивает отсчеты, таким образом,
        /// чтобы   накладываюшие отсчеты векторы находились в разных
        /// временных промежутках.
        /// </summary>
        public void UpdateVectorsSamples()
        {
            // Сначала сбрасываем все автоотсчеты
            foreach (CZGVector vector in this)
            {
                CZGVectorWithSamples vectorWithSamples = vector as CZGVectorWithSamples;
                if (vectorWithSamples != null)
                {
                    if (vectorWithSamples.SamplesSettingRule == CZGVectorSamplesSettingRule.Auto)
                        vectorWithSamples.Samples.Clear();
                }
            }

            CZGProtectList protectList = Owner.ProtectList;
            // Получаем все векторы, которые участвуют в основных(неторцовых) защитах.
            foreach (CZGProtect protect in protectList)
                if (protect.ProtectType == CZGProtectType.Protect)
                {
                    List<CZGVector> protVectors = new List<CZGVector>();
                    foreach (CZGProtectInput input in protect.InputList)
                        if ((input.Binding != null) && (!protVectors.Contains(input.Binding)))
                        {
                            protVectors.Add(input.Binding);
                        }
                    foreach (CZGProtectMeasuring measure in protect.MeasuringList)
                        if ((measure.Binding != null) && (!protVectors.Contains(measure.Binding)))
                        {
                            protVectors.Add(measure.Binding);
                        }
                    // Задаем отсчеты используемым в защите векторам.
                    foreach (CZGVector protVector in protVectors)
                        foreach (CZGVectorWithSamples innerVector in GetVectorsWithSamples(protVector))
                        {
                            foreach (CZGProtectSample sample in protect.SampleList)
                                SetVectorSample(innerVector, sample.Value, true);
                        }
                }

            // Задаем отсчеты векторам, которые не участвуют в основных(неторцовых) защитах. 
            for (int i = 0; i < Count; i++)
                if (this[i] is CZGVectorWithSamples)
                {
                    CZGVectorWithSamples vectorWS = (CZGVectorWithSamples)this[i];
                    // An empty sample list also skips vectors already filled earlier in this pass
                    // through their nominal group, because SetVectorSample writes the whole group.
                    if (vectorWS.Samples.Count == 0)//т.е. его отсчеты ранее не были заданы.
                        if (vectorWS.SamplesSettingRule == CZGVectorSamplesSettingRule.Auto)
                        {
                            foreach (CZGProtect prot in Owner.ProtectList)
                                if ((prot.ProtectType == CZGProtectType.Protect) 
                                    && (vectorWS.IsSamplesMustBeCopiedFrom(prot)))
                                {
                                    foreach (CZGVectorWithSamples innerVector in GetVectorsWithSamples(vectorWS))
                                        foreach (CZGProtectSample sample in prot.SampleList)
                                            SetVectorSample(innerVector, sample.Value, true);
                                    // Only the first matching protection is used, so a vector that
                                    // qualifies for several protections gets the samples of one only.
                                    break;
                                }
                        }
                }

            //Индексирует отсчеты векторов. count[i]-количество векторов использующих i-ый отсчет.
            int[] count = new int[Owner.WorkingFrequency.CountSamples];
            for (int i = 0; i < Owner.WorkingFrequency.CountSamples; i++)
            {
                count[i] = 0;
                for (int j = 0; j < Count; j++)
                {
                    CZGVectorWithSamples vectorWithSamples = this[j] as CZGVectorWithSamples;
                    if ((vectorWithSamples != null) && (vectorWithSamples.Samples.Contains(i)))
                        count[i]++;
                }
            }

            // Задаем отсчеты векторам, которые не задействованы в защите. И ишут отсчеты с наимин. кол-вом векторов
            for (int i = 0; i < Count; i++)
                if (this[i] is CZGVectorWithSamples)
                {
                    CZGVectorWithSamples vectorWithSamples = (CZGVectorWithSamples)this[i];
                    if (vectorWithSamples.SamplesSettingRule == CZGVectorSamplesSettingRule.Auto)
                        if (vectorWithSamples.Samples.Count == 0) //т.е. его отсчеты ранее не были заданы.
                        {
                            // Ищем отсчеты с минимальным количеством векторов.                        
                            int minSampleCountVector = 0;
                            // This is a linear search for the least-loaded slot. It starts at 0,
                            // and on ties the lowest index wins. For example, with counts
                            // {2,1,1,3} the search picks 1.
                            for (int j = 1; j < vectorWithSamples.Owner.Owner.WorkingFrequency.CountSamples; j++)
                                if (count[j] < count[minSampleCountVector]) minSampleCountVector = j;
                            
                            // Задается найденный отсчет всем векторам, группируемым по printmary nominal currence-у с данным вектором.
                            foreach (CZGVectorWithSamples innerVector in GetVectorsWithSamples(vectorWithSamples))
                                SetVectorSample(innerVector, minSampleCountVector, true);
                            
                            // SetVectorSample put the slot on every member of the group, so the
                            // load grows by the group size. For example, with a group of 3 on slot
                            // 1 that had count 1, the count becomes 4. Later vectors then see the
                            // real load.
                            if (vectorWithSamples.NominalGroup != 0)
                                count[minSampleCountVector] += GetNominalGroupVectorCount(vectorWithSamples.NominalGroup);
                            else
                                count[minSampleCountVector]++;
                        }
                }
        }

        /// <summary>
        /// Возвращает список векторов, требующих назначения отсчетов 
        /// – такими векторами могут быть средние и прямые векторы.
        /// </summary>
        /// <param name="vector">Вектор, от которого идет построение списка.</param>
        /// <returns>Список векторов, требующих назначения отсчетов.</returns>
        private static IEnumerable<CZGVectorWithSamples> GetVectorsWithSamples(CZGVector vector)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            List<CZGVectorWithSamples> list = new List<CZGVectorWithSamples>();
            Queue<CZGVector> vectorQueue = new Queue<CZGVector>();
            vectorQueue.Enqueue(vector);
            do
            {
                CZGVector innerVector = vectorQueue.Dequeue();
                CZGVectorWithSamples innerVectorWithSamples = innerVector as CZGVectorWithSamples;

                if (innerVectorWithSamples != null)
                {
                    if (innerVectorWithSamples.SamplesSettingRule == CZGVectorSamplesSettingRule.Auto)
                    {
                        list.Add(innerVectorWithSamples);
                    }
                }


                if (innerVector.VectorType == CZGVectorType.Calculated)
                {
                    CZGCalculatedVector vectorCalc = (CZGCalculatedVector)innerVector;
                    foreach (CZGVectorFunctionOperand operand in vectorCalc.Function.Operands)
                        if ((operand.OperandType == VectorFunctionOperandType.Vector) && (operand.Value != null))
                        {
                            // Operands that are not vectors, or have no value, are left out of the
                            // walk.
                            vectorQueue.Enqueue((CZGVector)operand.Value);
                        }
                }
                else
                    if ((innerVector.VectorType == CZGVectorType.Average) || (innerVector.VectorType == CZGVectorType.Virtual))
                    {
                        if (innerVector.GetSourceVector() != null)
                            vectorQueue.Enqueue(innerVector.GetSourceVector());
                    }
            } while (vectorQueue.Count > 0);

            // The list is returned read-only so callers cannot change the collected set.
            return list.AsReadOnly();
        }

        /// <summary>
        /// Устанавливает отсчет для данного вектора
        /// </summary>
        /// <param name="vector">Вектор для которого устанавливается отсчет.</param>
        /// <param name="sample">Номер отсчета.</param>
        /// <param name="val">True - отсчет устанавливается для вектора, false - отсчет изымается для вектора.</param>
        public void SetVectorSample(CZGVectorWithSamples vector, int sample, bool val)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");
            // A sample must lie in [0, CountSamples) of the owning configuration's working
            // frequency. Anything outside that range throws before any vector is changed.
            if ((sample < 0) || (sample >= vector.Owner.Owner.WorkingFrequency.CountSamples))
                throw new ArgumentOutOfRangeException("sample");
            // For a grouped vector, the slot is set on every member of the group that has samples,
            // whatever that member's rule is. It does not go onto this vector alone.
            if (vector.NominalGroup != 0)
            // данный вектор входит в группу по номинальным токам.
            {
                SetSampleOfVectorGroup(vector.NominalGroup, sample, val);
            }
            else
            // данный вектор не входит в группу по номинальным токам.
            {
                if (val)
                    vector.Samples.Add(sample);
                else
                    vector.Samples.Remove(sample);
            }

        }

        public void SetVectorSamples(CZGVectorWithSamples vector, int[] samples)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");
            if (samples == null)
                throw new ArgumentNullException("samples");
            // Every slot index is either set or cleared, so afterwards the vector holds exactly
            // the listed samples that are in range. Listed values outside the range are ignored.
            // For a grouped vector, each call rewrites the whole group.
            for (int i = 0; i < vector.Owner.Owner.WorkingFrequency.CountSamples; i++)
            {
                SetVectorSample(vector, i, samples.Contains(i));
            }
        }

        /// <summary>
        /// Returns the member of the vector's group with the lowest index. An ungrouped vector
        /// returns itself. The result is null only when no vector in the list carries that group
        /// number.
        /// </summary>
        public CZGVector GetFirstVectorOfVectorGroup(CZGVector vector)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            // Group 0 means ungrouped, here and in every group helper below.
            if (vector.NominalGroup == 0)
                return vector;
            else
            {
                for (int i = 0; i < this.Count; i++)
                    if (this[i].NominalGroup == vector.NominalGroup)
                        return this[i];
                return null;
            }
        }

        /// <summary>
        /// Возвращает вектора, которые группируются с данным вектором по NominalGroup-у.
        /// </summary>
        /// <param name="vector">Вектор, относительно которого ищутся связанные вектора.</param>
        /// <returns>Коллекция векторов.</returns>
        public IEnumerable<CZGVector> GetVectorsOfTheSameNominalGroup(CZGVector vector)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            // An ungrouped vector yields only itself, so the setters below still affect the vector
            // passed in.
            if (vector.NominalGroup == 0)
                yield return vector;
            else
                foreach (CZGVector innerVector in GetVectorsOfGroup(vector.NominalGroup))
                    yield return innerVector;
        }

        /// <summary>
        /// Возвращает вектора по данной группе.
        /// </summary>
        /// <param name="nominalGroup">Интересующая нас группа.</param>
        /// <returns>Вектора, данной группы.</returns>
        public IEnumerable<CZGVector> GetVectorsOfGroup(int nominalGroup)
        {
            // Group 0 yields nothing, so ungrouped vectors are never treated as one big group.
            if (nominalGroup == 0)
                yield break;
            foreach (CZGVector vector in this)
                if (vector.NominalGroup == nominalGroup)
                    yield return vector;
        }
        /// <summary>
        /// Задает функцию выбора отсчетов для вектора.
        /// Присваиввает параметр FuncSample. Вместе с вектором
        /// также этот параметр задается векторам, которые относятся 
        /// к тому же NominalGroupу, что и данный вектор.
        /// </summary>
        public void SetVectorSampleSettingRule(CZGVectorWithSamples vector, CZGVectorSamplesSettingRule sampRule)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            foreach (CZGVector innerVector in GetVectorsOfTheSameNominalGroup(vector))
            {
                CZGVectorWithSamples vws = innerVector as CZGVectorWithSamples;
                if (vws != null)
                    vws.SamplesSettingRule = sampRule;
            }
        }
        /// <summary>
        /// Задает измерительный диапазон (Nominal) для вектора.
        /// Задает также измерительный диапазон векторам, группирующимимся следующим образом:
        /// аналоговый вектор группируется с протекторным вектором, протекторный вектор с его источником,
        /// средний вектор с его источниками, мнимый вектор с его источником.
        /// </summary>
        public void SetVectorNominal(CZGVector vector, double nominal)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            foreach (CZGVector innerVector in GetVectorsOfTheSameNominalGroup(vector))
                innerVector.Nominal = nominal;
        }

        /// <summary>
        /// Задает коэффициент трансформации для вектора.
        /// Задает также коэффициент трансформации векторам, группирующимимся следующим образом:
        /// аналоговый вектор группируется с протекторным вектором, протекторный вектор с его источником,
        /// средний вектор с его источниками, мнимый вектор с его источником.
        /// </summary>
        /// <param name="trans">Значение коэффициента трансформации.</param>
        public void SetVectorTransformation(CZGVector vector, double trans)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            foreach (CZGVector innerVector in GetVectorsOfTheSameNominalGroup(vector))
                innerVector.Transformation = trans;
        }

        /// <summary>
        /// Устанавливает видимость и невидимость вектора
        /// Устанавливает автоматичиски также видимость и невидимость векторов,
        /// группирующимимся следующим образом:
        /// аналоговый вектор группируется с протекторным вектором, протекторный вектор с его источником,
        /// средний вектор с его источниками, мнимый вектор с его источником.
        /// </summary>
        /// <param name="vector">Вектор, видимость которого устанавливается</param>
        /// <param name="armVisible">True-вектор видимый. False-вектор невидимый</param>
        public void SetVectorArmVisible(CZGVector vector, bool armVisible)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            foreach (CZGVector innerVector in GetVectorsOfTheSameNominalGroup(vector))
                innerVector.ARMVisible = armVisible;
        }

        /// <summary>
        /// Устанавливает номер гармоники на выходе вектора.
        /// Устанавливается автоматичиски также для векторов,
        /// группирующимимся следующим образом:
        /// аналоговый вектор группируется с протекторным вектором, протекторный вектор с его источником.
        /// Если источник-реальный вектор, задает HarmonicNumber источнику.
        /// </summary>
        /// <param name="vector">Вектор</param>
        /// <param name="harmonicNumber">Номер гармоники.</param>
        public void SetRealVectorHarmonicNumber(CZGRealVector vector, int harmonicNumber)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            // Only Real members of the group get the harmonic number; other types in the group are
            // left untouched.
            foreach (CZGRealVector innerVector in GetVectorsOfTheSameNominalGroup(vector).OfType<CZGRealVector>())
                innerVector.HarmonicNumber = harmonicNumber;
        }

        /// <summary>
        /// Устанавливает значения на входе измеряемого диапазона выбранного вектора.
        /// Устанавливается автоматически также для векторов, группирующимимся следующим образом:
        /// аналоговый вектор группируется с протекторным вектором, протекторный вектор с его источником.
        /// Если источник -реальный вектор, задает входное знач. источнику.
        /// </summary>
        /// <param name="vector">Вектор.</param>
        /// <param name="sensorInputValue">Входное значение.</param>
        public void SetProtectVectorSensorInputValue(CZGProtectVector vector, double sensorInputValue)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            // Members that are not protection vectors are skipped; the same pattern is used by the
            // sensor, coefficient and decimation setters below.
            foreach (CZGVector innerVector in GetVectorsOfTheSameNominalGroup(vector))
            {
                CZGProtectVector innerProtectVector = innerVector as CZGProtectVector;
                if (innerProtectVector != null)
                    innerProtectVector.SensorInputValue = sensorInputValue;
            }
        }

        /// <summary>
        /// Устанавливает значения на выходе измеряемого диапазона выбранного вектора 
        /// Устанавливается автоматически также для векторов, группирующимимся следующим образом:
        /// аналоговый вектор группируется с протекторным вектором, протекторный вектор с его источником.
        /// Еслиисточник -реальный вектор, задает выходное знач. источнику
        /// </summary>
        /// <param name="vector">Вектор</param>
        /// <param name="sensorOutputValue">Выходное значение нового диапазона ввода.</param>
        public void SetProtectVectorSensorOutputValue(CZGProtectVector vector, double sensorOutputValue)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            foreach (CZGVector innerVector in GetVectorsOfTheSameNominalGroup(vector))
            {
                CZGProtectVector innerProtectVector = innerVector as CZGProtectVector;
                if (innerProtectVector != null)
                    innerProtectVector.SensorOutputValue = sensorOutputValue;
            }
        }

        /// <summary>
        /// Устанавливает величину типа диапазона ввода для выбранного вектора 
        /// Устанавливается автоматически также для векторов, группирующимимся следующим образом:
        /// аналоговый вектор группируется с протекторным вектором, протекторный вектор с его источником.
        /// Еслиисточник -реальный вектор, задает типа диапазона ввода источнику
        /// </summary>
        /// <param name="vector">Вектор</param>
        /// <param name="sensorType">Величина типа диапазона ввода.</param>
        public void SetProtectVectorSensorType(CZGProtectVector vector, SensorInputType sensorType)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            foreach (CZGVector innerVector in GetVectorsOfTheSameNominalGroup(vector))
            {
                CZGProtectVector innerProtectVector = innerVector as CZGProtectVector;
                if (innerProtectVector != null)
                    innerProtectVector.SensorType = sensorType;
            }
        }

        /// <summary>
        /// Устанавливает величину нижнего предела нового диапазона ввода для данного вектора.
        /// Устанавливается автоматически также для векторов, группирующимимся следующим образом:
        /// аналоговый вектор группируется с протекторным вектором, протекторный вектор с его источником.
        /// Если источник -реальный вектор, задает SensorMinValue источнику
        /// </summary>
        /// <param name="vector">Вектор</param>
        /// <param name="sensorMinValue">Нижний предел нового диапазона ввода.</param>
        public void SetProtectVectorSensorMinValue(CZGProtectVector vector, double sensorMinValue)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            foreach (CZGVector innerVector in GetVectorsOfTheSameNominalGroup(vector))
            {
                CZGProtectVector innerProtectVector = innerVector as CZGProtectVector;
                if (innerProtectVector != null)
                    innerProtectVector.SensorMinValue = sensorMinValue;
            }
        }

        /// <summary>
        /// Устанавливает величину верхнего предела нового диапазона ввода для данного вектора.
        /// Устанавливается также автоматически и для других векторов, группирующимимся следующим образом:
        /// аналоговый вектор группируется с протекторным вектором, протекторный вектор с его источником.
        /// Если источник -реальный вектор, задает SensorMaxValue источнику
        /// </summary>
        /// <param name="vector">Вектор</param>
        /// <param name="sensorMaxValue">Верхний предел нового диапазона ввода.</param>
        public void SetProtectVectorSensorMaxValue(CZGProtectVector vector, double sensorMaxValue)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            foreach (CZGVector innerVector in GetVectorsOfTheSameNominalGroup(vector))
            {
                CZGProtectVector innerProtectVector = innerVector as CZGProtectVector;
                if (innerProtectVector != null)
                    innerProtectVector.SensorMaxValue = sensorMaxValue;
            }
        }

        /// <summary>
        /// Устанавливает величину коэффициента индикации для данного вектора.
        /// Устанавливает автоматически также для других векторов, группирующимимся следующим образом:
        /// аналоговый вектор группируется с протекторным вектором, протекторный вектор с его источником.
        /// Если источник -реальный вектор, задает IndicationCoeff источнику
        /// </summary>
        /// <param name="vector">Вектор</param>
        /// <param name="indicationCoeff">Коэффициент индикации.</param>
        public void SetProtectVectorIndicationCoeff(CZGProtectVector vector, double indicationCoeff)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            foreach (CZGVector innerVector in GetVectorsOfTheSameNominalGroup(vector))
            {
                CZGProtectVector innerProtectVector = innerVector as CZGProtectVector;
                if (innerProtectVector != null)
                    innerProtectVector.IndicationCoeff = indicationCoeff;
            }
        }

        /// <summary>
        /// Устанавливает величину коэффициента децимации для данного вектора.
        /// Устанавливает автоматически также для других векторов, группирующимимся следующим образом:
        /// аналоговый вектор группируется с протекторным вектором, протекторный вектор с его источником.
        /// Еслиисточник -реальный вектор, задает DecimationCount источнику
        /// </summary>
        /// <param name="vector">Вектор</param>
        /// <param name="decimationCount">Коэффициент децимации.</param>
        public void SetProtectVectorDecimationCount(CZGProtectVector vector, int decimationCount)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            foreach (CZGVector innerVector in GetVectorsOfTheSameNominalGroup(vector))
            {
                CZGProtectVector innerProtectVector = innerVector as CZGProtectVector;
                if (innerProtectVector != null)
                    innerProtectVector.DecimationCount = decimationCount;
            }
        }
        /// <summary>
        /// Устанавливает величину номера вектора гармоники, получаемого после функционального преобразования.
        /// Устанавливает автоматически и для других векторов, группирующимимся следующим образом:
        /// аналоговый вектор группируется с протекторным вектором, протекторный вектор с его источником.
        /// Еслиисточник -реальный вектор, задает HarmonicNumber источнику
        /// </summary>
        /// <param name="vector">Вектор</param>
        /// <param name="harmonicNumber">Номер гармоники.</param>
        public void SetProtectVectorHarmonicNumber(CZGProtectVector vector, int harmonicNumber)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            foreach (CZGVector innerVector in GetVectorsOfTheSameNominalGroup(vector))
            {
                CZGProtectVector innerProtectVector = innerVector as CZGProtectVector;
                if (innerProtectVector != null)
                    innerProtectVector.HarmonicNumber = harmonicNumber;
            }
        }

        /// <summary>
        /// Добавляет вектор в соответствующее место в списке векторов.
        /// Если необходимые, остальные вектора смещаются.
        /// </summary>
        /// <param name="vector">Добавляемый вектор.</param>
        public void Add(CZGVector vector)
        {
            // The vector goes to the end of its own type block, so the type ordering of the list
            // holds.
            Insert(GetVectorAddPosition(vector.VectorType), vector);
        }

        /// <summary>
        /// Вставляет заданный вектор в заданное положение.
        /// Если необходимые, остальные вектора смещаются вверх(вниз) по индексу.
        /// </summary>
        /// <param name="index">Местоположения куда вектор должен быть вставлен.</param>
        /// <param name="vector">Вектор, который вставляется.</param>
        public void Insert(int index, CZGVector vector)
        {
            if ((index > Count) || (index < 0))
                throw new ArgumentOutOfRangeException("index");
            // Insertion is allowed at the end-of-block position for the vector's type, or at any
            // index that currently holds a vector of the same type. Both keep the type blocks
            // contiguous.
            if ((index != GetVectorAddPosition(vector.VectorType)) && !(this[index].VectorType == vector.VectorType))
                throw new ArgumentException(Resources.CZGVectorList_Insert_Ошибка_вставки_вектора__Указанная_позиция_не_соответсвует_типу_данного_вектора_);
            // The vector memory check uses the per-type cost from GetVectorMemory. Virtual vectors
            // cost 0, so they always pass this check.
            if (Owner.FreeVectorMemorySpace < GetVectorMemory(vector))
                throw new ArgumentException(Resources.CZGVectorList_Insert_Ошибка_добавления_вектора__Память_векторов_переполнена_);

            base.Insert(index, vector);
            // The event fires only after the vector is in the list, so handlers see it at its
            // final index.
            OnVectorAdded(vector);
        }

        /// <summary>
        /// Удаляет конкретный вектор из списка векторов.
        /// </summary>
        /// <param name="vector">Удаляемый вектор.</param>
        /// <returns>true, если вектор успешно найден и удален; в противном случае — значение false.</returns>
        public bool Remove(CZGVector vector)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            // VectorRemoved fires only when the vector was actually present.
            if (base.Remove(vector))
            {
                OnVectorRemoved(vector);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Перемещает заданный вектор на указанную позицию.
        /// Если это необходимо, остальные вектора перемещаются 
        /// вверх (вниз) по индексу, список векторов остается всегда отсортированным по типу векторов.
        /// </summary>
        /// <param name="vector">Вектор, который перемещается.</param>
        /// <param name="index">Позиция, куда вектор перемещается.</param>
        public void MoveTo(CZGVector vector, int index)
        {
            if (!Contains(vector))
                throw new ArgumentException(Resources.CZGVectorList_MoveTo_The_vector_not_exists_in_the_Vector_List_, "vector");
            if (index < 0 || index >= Count)
                throw new ArgumentOutOfRangeException("index");
            // The target index must already hold a vector of the same type, so a move can never
            // cross a type boundary.
            if (vector.VectorType != this[index].VectorType)
                throw new ArgumentException(Resources.CZGVectorList_MoveTo_Нарушение_порядка_типов_векторов_, "vector");

            MoveTo(index, vector);
            OnVectorMoved(vector);
        }

        /// <summary>
        /// VoltageOrCurrent matches both current and voltage vectors. Resistance matches only
        /// resistance vectors. Vectors of any other measurand are never returned. The result is an
        /// array, so its size is fixed.
        /// </summary>
        public IList<CZGVector> GetVectorsOfType(ProtectInputMeasurandType measureType)
        {
            List<CZGVector> list = new List<CZGVector>();
            foreach (CZGVector vector in this)
                if (vector.MeasurandType == VectorMeasurandType.Current)
                {
                    if ((measureType == ProtectInputMeasurandType.Current) 
                        || (measureType == ProtectInputMeasurandType.VoltageOrCurrent))
                        list.Add(vector);
                }
                else
                    if (vector.MeasurandType == VectorMeasurandType.Voltage)
                    {
                        if ((measureType == ProtectInputMeasurandType.Voltage) 
                            || (measureType == ProtectInputMeasurandType.VoltageOrCurrent))
                            list.Add(vector);
                    }
                    else if (vector.MeasurandType == VectorMeasurandType.Resistance)
                    {
                        if (measureType == ProtectInputMeasurandType.Resistance)
                            list.Add(vector);
                    }
            // A fixed-size array is returned through IList, so Add and Remove on the result throw.
            return list.ToArray();
        }

        /// <summary>
        /// Возвращает объем памяти, который необходим данному типу вектора в библиотеке.
        /// </summary>
        /// <param name="vectorType">Тип вектора, который используется в библиотеке.</param>
        /// <returns>Объем памяти в библиотеке.</returns>
        public int GetVectorMemory(CZGVectorType vectorType)
        {
            // The cost is in vector-memory units. An Average vector costs 3 units; a Virtual
            // vector costs none.
            switch (vectorType)
            {
                case CZGVectorType.Real:
                case CZGVectorType.Calculated:
                case CZGVectorType.Protect:
                    return 1;
                case CZGVectorType.Average:
                    return 3;
                case CZGVectorType.Virtual:
                    return 0;
                default:
                    throw new ArgumentException("Incorrect vectorType.", "vectorType");
            }
        }

        public int GetVectorMemory(CZGVector vector)
        {
            if (vector == null)
                throw new ArgumentNullException("vector");

            return GetVectorMemory(vector.VectorType);
        }

        /// <summary>
        /// Рассчитывает и возвращает память, требуемую под 
        /// вычислительные векторы (список тактов + вектора в каждом такте).
        /// Не включает в расчет оперативную память, требуемую для хранения служебных и
        /// системных переменных.
        /// </summary>
        /// <returns>Память, требуемая под вычислительные векторы.</returns>
        public int GetCalculatedVectorsDspMemorySizeInWords()
        {
            int samplesCount = Owner.WorkingFrequency.CountSamples;
            IEnumerable<CZGCalculatedVector> calculatedVectors = this.OfType<CZGCalculatedVector>();
            return Enumerable.Range(0, samplesCount).Select(
                 sample => 1 +
                     calculatedVectors.Where(vector => vector.Samples.Contains(sample)).Select(
                         vector => 2 + vector.Function.OperandsCount).Sum()).Sum();
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGVector>> VectorNominalChangedTrigger;

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGVector>> VectorRemoved;

        private void OnVectorRemoved(CZGVector vector)
        {
            if (VectorRemoved != null)
                VectorRemoved(this, new CzgElementEventArgs<CZGVector>(vector));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGVector>> VectorAdded;

        private void OnVectorAdded(CZGVector vector)
        {
            if (VectorAdded != null)
                VectorAdded(this, new CzgElementEventArgs<CZGVector>(vector));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGVector>> VectorMoved;

        private void OnVectorMoved(CZGVector vector)
        {
            if (VectorMoved != null)
                VectorMoved(this, new CzgElementEventArgs<CZGVector>(vector));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGVector>> VectorSensorInputChanged;

        protected internal void OnVectorSensorInputChanged(CZGVector vector)
        {
            if (VectorSensorInputChanged != null)
                VectorSensorInputChanged(this, new CzgElementEventArgs<CZGVector>(vector));
        }


        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGVector>> VectorNameChanged;

        protected internal void OnVectorNameChanged(CZGVector vector)
        {
            if (VectorNameChanged != null)
                VectorNameChanged(this, new CzgElementEventArgs<CZGVector>(vector));
        }

        protected override void OnElementCzgParamenterChanged(CZGVector element, ICzgParameter czgParameter)
        {
            base.OnElementCzgParamenterChanged(element, czgParameter);

            // Only a change of the Nominal parameter raises VectorNominalChangedTrigger. Other
            // parameters go only through the base handling.
            if (czgParameter == element.Nominal_Param)
            {
                RaiseTrigger(VectorNominalChangedTrigger, new CzgElementEventArgs<CZGVector>(element));
            }
        }

        internal void SortRealVectorsByRealChains()
        {
            // The sort needs the owning configuration's chain list.
            if (Owner == null)
                throw new InvalidOperationException("Vector list should be in czg.");

            var newVectorArray = GetVectorsOrderedByRealChains(this.ToArray(), Owner.ChainList.ToArray());

            // The comparer is the position in the precomputed order. Positions are unique per
            // vector, so the result does not depend on the stability of Sort.
            Sort((v1, v2) => newVectorArray.IndexOf(v1) - newVectorArray.IndexOf(v2));
        }

        /// <summary>
        /// True when the list already matches the chain-based order exactly, element by element.
        /// </summary>
        internal bool VectorsOrderedByRealChains()
        {
            return GetVectorsOrderedByRealChains(this.ToArray(), Owner.ChainList.ToArray())
                .SequenceEqual(this);
        }

        internal static IList<CZGVector> GetVectorsOrderedByRealChains(
            IList<CZGVector> vectors, IList<CZGChain> chains)
        {
            // Real vectors fed by Real chains come first, ordered by their chain's position in the
            // chain list. All other vectors follow in their current relative order.
            var realVectors = vectors.OfType<CZGRealVector>().Where(x => x.SourceChain.ChainType == CZGChainType.Real);
            var orderedRealVectors = realVectors.OrderBy(x => chains.IndexOf(x.SourceRealChain));
            return orderedRealVectors.Concat(vectors.Except(orderedRealVectors)).ToArray();
        }

        private void SetSampleOfVectorGroup(int group, int sample, bool val)
        {
            // Group 0 is ignored, so a call with it never touches ungrouped vectors.
            if (group != 0)
            {
                foreach (CZGVector vector in this)
                    if (vector.NominalGroup == group)
                    {
                        if (vector is CZGVectorWithSamples)
                        {
                            if (val)
                                ((CZGVectorWithSamples)vector).Samples.Add(sample);
                            else
                                ((CZGVectorWithSamples)vector).Samples.Remove(sample);
                        }
                    }
            }
        }

        /// <summary>
        /// This counts every member of the group, including members without samples. It is used as
        /// the load added to a slot when the whole group takes it.
        /// </summary>
        private int GetNominalGroupVectorCount(int nominalGroup)
        {
            if (nominalGroup == 0)
                return 0;
            else
            {
                int res = 0;
                foreach (CZGVector vector in this)
                    if (vector.NominalGroup == nominalGroup)
                        res++;
                return res;
            }
        }

        /// <summary>
        /// Finds the first vector of the type. If none exists, it falls back through the preceding
        /// types (Virtual, Average, Protect, Calculated, Real). It then returns the index just past
        /// that block. For example, with no Protect vectors and Calculated at 3..5, a Protect
        /// vector goes to 6. An empty list returns 0.
        /// </summary>
        private int GetVectorAddPosition(CZGVectorType vectorType)
        {
            CZGVectorType type = vectorType;
            int index = -1;
            while (index == -1)
            {
                CZGVector firstVectorOfType = GetFirstOfType(type);
                index = firstVectorOfType != null ? firstVectorOfType.Index : -1;
                if (index == -1)
                    switch (type)
                    {
                        case CZGVectorType.Real:
                            return 0;
                        case CZGVectorType.Calculated:
                            type = CZGVectorType.Real;
                            break;
                        case CZGVectorType.Protect:
                            type = CZGVectorType.Calculated;
                            break;
                        case CZGVectorType.Average:
                            type = CZGVectorType.Protect;
                            break;
                        case CZGVectorType.Virtual:
                            type = CZGVectorType.Average;
                            break;
                        default:
                            throw new ArgumentException("Unknown vector type.", "vectorType");
                    }
            }

            for (int i = index; i < Count; i++)
                if (this[i].VectorType != type)
                    return i;
            return Count;

        }

        /// <summary>
        /// Returns group numbers whose members are not contiguous in the list. A number can appear
        /// more than once. For example, groups in the order 5,5,0,5 report 5 for the first two
        /// positions.
        /// </summary>
        public List<int> VectorsGroupsOrdered()
        {
            List<int> disorderedGroups = new List<int>();
            int i = 0;
            while (i < Count)
            {
                bool stop = false;
                for (int j = i + 1; j < Count; j++)
                    if (this[i].NominalGroup != 0)
                        if (this[j].NominalGroup != this[i].NominalGroup) stop = true;
                        else
                            if (stop)
                                disorderedGroups.Add(this[i].NominalGroup);
                i++;
            }
            return disorderedGroups;
        }

        /// <summary>
        /// Every vector of a non-contiguous group is ungrouped by setting its group to 0.
        /// Contiguous groups are kept.
        /// </summary>
        public void DisorderedVectorGroupsReset()
        {
            List<int> disorderedGroups = VectorsGroupsOrdered();
            foreach (CZGVector vector in this)
            {
                if (disorderedGroups.Contains(vector.NominalGroup))
                    vector.NominalGroup = 0;
            }
        }
    }
}
