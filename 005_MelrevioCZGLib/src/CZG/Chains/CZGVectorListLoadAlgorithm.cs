using System;
using System.Linq;
using MementoMaster;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.ETAL;
using NLog;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>
    /// Загрузчик векторов
    /// </summary>
    internal class CZGVectorListLoadAlgorithm : CzgElementListComponentLoadAlgorithm<CZGVectorList, CZGVector>
    {
        /// <summary>
        /// Создаёт элементы в загружаемом компоненте.
        /// </summary>
        /// <param name="czgLoader">Загрузчик файлов ЦЗГ.</param>
        /// <param name="componentName">Имя загружаемого компонента.</param>
        /// <param name="сomponent">Загружаемый компонент.</param>
        protected sealed override void CreateElements(IETALReader czgLoader, string componentName, CZGVectorList сomponent)
        {
            // Both vector creation and type-specific loading happen in two passes: this pass only
            // creates every vector with its name and type, so that later passes can resolve
            // references between vectors by index regardless of their order in the file.
            if (czgLoader == null) throw new ArgumentNullException("czgLoader");
            if (сomponent == null) throw new ArgumentNullException(Resources.CZGVectorListLoadAlgorithm_CreateElements_component);

            CZGVectorList loadedList = сomponent;
            int vectorsCount = czgLoader.GetElementsCount(componentName);
            for (int i = 0; i < vectorsCount; i++)
            {
                // Vector keys in the file are one-based decimal numbers, so the vector at list
                // position 0 is read under key "1".
                string vectorKey = (i + 1).ToString(ETALFormatInfo.NumberFormat);
                string vectorName = czgLoader.ReadElementParameterAsString(componentName, vectorKey, 0, string.Empty);
                CZGVector loadedVector;
                // Parameter 1 holds the vector type; when it is absent the default 1 is used and
                // cast to CZGVectorType, and any value outside the handled cases aborts the whole
                // load.
                switch ((CZGVectorType)czgLoader.ReadElementParameterAsInt(componentName, vectorKey, 1, 1))
                {
                    case CZGVectorType.Real:
                        loadedVector = loadedList.CreateRealVector(vectorName);
                        break;
                    case CZGVectorType.Calculated:
                        loadedVector = loadedList.CreateCalculatedVector(vectorName);
                        break;
                    case CZGVectorType.Protect:
                        loadedVector = loadedList.CreateProtectVector(vectorName);
                        break;
                    case CZGVectorType.Virtual:
                        loadedVector = loadedList.CreateVirtualVector(vectorName);
                        break;
                    case CZGVectorType.Average:
                        loadedVector = loadedList.CreateAverageVector(vectorName);
                        break;
                    default:
                        throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, vectorKey, 1, "Incorrect Vector Type");
                }
                // Vectors are appended in key order, so list position i always matches file key i
                // + 1; the index lookups in the later load methods rely on this.
                loadedList.Add(loadedVector);
            }

            // Accepting changes here marks the freshly created list as the unmodified baseline, so
            // the load itself is not reported as a user edit.
            loadedList.AcceptChanges();
        }

        /// <summary>
        /// Загружает данные элемента.
        /// </summary>
        /// <param name="czgLoader">Загрузчик файлов ЦЗГ.</param>
        /// <param name="componentName">Имя загружаемого компонента.</param>
        /// <param name="elementKey">Ключ загружаемого элемента.</param>
        /// <param name="element">Загружаемый элемент.</param>
        protected sealed override void LoadElementData(IETALReader czgLoader, string componentName, string elementKey, CZGVector element)
        {
            if (czgLoader == null) throw new ArgumentNullException("czgLoader");
            if (element == null) throw new ArgumentNullException("element");

            CZGVector loadedVector = element;
            // Common parameters 2 to 5 are read for every type before the type-specific
            // parameters, which start at 8.
            LoadVectorCommonData(czgLoader, elementKey, loadedVector);
            // The cast in each case relies on the type recorded at creation matching the concrete
            // class made by the corresponding Create method.
            switch (loadedVector.VectorType)
            {
                case CZGVectorType.Real:
                    LoadRealVector(czgLoader, elementKey, (CZGRealVector)loadedVector);
                    break;
                case CZGVectorType.Calculated:
                    LoadCalculatedVector(czgLoader, elementKey, (CZGCalculatedVector)loadedVector);
                    break;
                case CZGVectorType.Protect:
                    LoadProtectVector(czgLoader, elementKey, (CZGProtectVector)loadedVector);
                    break;
                case CZGVectorType.Virtual:
                    LoadVirtualVector(czgLoader, elementKey, (CZGVirtualVector)loadedVector);
                    break;
                case CZGVectorType.Average:
                    LoadAverageVector(czgLoader, elementKey, (CZGAverageVector)loadedVector);
                    break;
                default:
                    throw new ArgumentException("Vector has invalid type.", "element");
            }
        }

        /// <summary>
        /// Определяет компоненты, которые должны быть загружены до загрузки текущего компонента.
        /// </summary>
        /// <param name="czgConfig">Конфигурация ЦЗГ, в состав которой входит загружаемый компонент.</param>
        /// <param name="required">Объект, которому нужно сообщить о необходимости загрузки компонента перед загрузкой текущего.</param>
        protected override void DefineComponentsRequiredForLoad(CZGConfig czgConfig, IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);

            // Real vectors resolve their chain by index into ChainList, so the chain list must be
            // fully loaded before this component.
            required.ComponentWithState(czgConfig.ChainList, CzgComponentLoadState.Loaded);
        }

        /// <summary>
        /// Выполняет загрузку общих параметров вектора.
        /// </summary>
        /// <param name="czgLoader">Загрузчик файлов ЦЗГ.</param>
        /// <param name="vectorKey">Ключ загружаемого вектора в файле ЦЗГ.</param>
        /// <param name="loadedVector">Загружаемый вектор.</param>
        protected virtual void LoadVectorCommonData(IETALReader czgLoader, string vectorKey, CZGVector loadedVector)
        {
            string componentName = loadedVector.Owner.ComponentName;

            // Nominal and transformation default to 1 when absent, matching the defaults the
            // vector constructor gives these parameters.
            double nominal = czgLoader.ReadElementParameterAsDouble(componentName, vectorKey, 2, 1);
            loadedVector.Nominal = nominal;

            double transformation = czgLoader.ReadElementParameterAsDouble(componentName, vectorKey, 3, 1);
            loadedVector.Transformation = transformation;

            int nominalGroup = czgLoader.ReadElementParameterAsInt(componentName, vectorKey, 4, 0);
            loadedVector.NominalGroup = nominalGroup;

            bool armVisible = czgLoader.ReadElementParameterAsBool(componentName, vectorKey, 5, true);
            loadedVector.ARMVisible = armVisible;
        }

        /// <summary>
        /// Выполняет загрузку веторов типа Реальный.
        /// </summary>
        /// <param name="czgLoader">Загрузчик файлов ЦЗГ.</param>
        /// <param name="vectorKey">Ключ загружаемого вектора в файле ЦЗГ.</param>
        /// <param name="realVector">Загружаемый вектор.</param>
        protected virtual void LoadRealVector(IETALReader czgLoader, string vectorKey, CZGRealVector realVector)
        {
            string componentName = realVector.Owner.ComponentName;

            //Синхронизируем список векторов с мгновенными значениями
            int chainIndex = czgLoader.ReadElementParameterAsInt(componentName, vectorKey, 8, 0) - 1; //Номер цепи, с которой считывается сигнал
            CZGChainList chainList = realVector.Owner.Owner.ChainList;
            // Out-of-range chain numbers are reported as a load error naming the vector rather
            // than surfacing as an index exception.
            if (chainIndex < 0 || chainIndex >= chainList.Count) //Проверка валидности номера цепи
                throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, vectorKey, 8, Resources.CZGVectorListLoadAlgorithm_LoadRealVector_Вектор__ + vectorKey + ":" + realVector.Name + ">" + Resources.CZGVectorListLoadAlgorithm_LoadRealVector__ссылается_на_несуществующую_цепь_);
            CZGChain chain = chainList[chainIndex];
            
            realVector.SourceChain = chain; //Инициализируем имя цепи

            int harmonicNumber = czgLoader.ReadElementParameterAsInt(componentName, vectorKey, 9, 0); //Номер гармоники
            realVector.HarmonicNumber = harmonicNumber; //Инициализируем номер гармоники

            // For real vectors the sample description starts at parameter 12: the count, then one
            // parameter per sample index.
            LoadVectorSamples(czgLoader, vectorKey, 12, realVector);
        }

        /// <summary>
        /// Выполняет загрузку веторов типа Вычисляемый.
        /// </summary>
        /// <param name="czgLoader">Загрузчик файлов ЦЗГ.</param>
        /// <param name="vectorKey">Ключ загружаемого вектора в файле ЦЗГ.</param>
        /// <param name="calculatedVector">Загружаемый вектор.</param>
        protected virtual void LoadCalculatedVector(IETALReader czgLoader, string vectorKey, CZGCalculatedVector calculatedVector)
        {
            string componentName = calculatedVector.Owner.ComponentName;

            // The operation code is one-based in the file. Unlike the chain number, it is used as
            // an index without a range check.
            int operationCode = czgLoader.ReadElementParameterAsInt(componentName, vectorKey, 10, 0) - 1;
            LZGVectorFunction vectorFunction = calculatedVector.Owner.Owner.LZGConfig.VectorFunctionList[operationCode];

            object[] operands = new object[vectorFunction.OperandsCount];

            for (int i = 0; i < vectorFunction.OperandsCount; i++)
            {
                // Each operand uses parameter 11 + i; a numeric operand defaults to 1, while a
                // vector operand is a one-based vector number. For example, a file value of 3
                // refers to the vector at list position 2.
                if (vectorFunction.GetOperandType(i) == VectorFunctionOperandType.Number)
                {
                    double operand = czgLoader.ReadElementParameterAsDouble(componentName, vectorKey, 11 + i, 1);
                    operands[i] = operand; //Инициализируем число
                }
                else
                {
                    int operandIndex = czgLoader.ReadElementParameterAsInt(componentName, vectorKey, 11 + i, 0) - 1;
                    // A vector operand may refer to any vector in the list, including one later in
                    // the file, because the first pass created every vector before any data was
                    // loaded.
                    CZGVector operand = calculatedVector.Owner[operandIndex];
                    operands[i] = operand; //Инициализируем вектор
                }
            }
            calculatedVector.Function = new CZGVectorFunction(vectorFunction, operands);
        }

        /// <summary>
        /// Выполняет загрузку веторов типа Защитный вектор.
        /// </summary>
        /// <param name="czgLoader">Загрузчик файлов ЦЗГ.</param>
        /// <param name="vectorKey">Ключ загружаемого вектора в файле ЦЗГ.</param>
        /// <param name="protectVector">Загружаемый вектор.</param>
        protected virtual void LoadProtectVector(IETALReader czgLoader, string vectorKey, CZGProtectVector protectVector)
        {
            protectVector.SensorInputValue = czgLoader.ReadElementParameterAsDouble(protectVector.Owner.ComponentName, vectorKey, 8, 1);
            protectVector.SensorOutputValue = czgLoader.ReadElementParameterAsDouble(protectVector.Owner.ComponentName, vectorKey, 9, 1);
            // The sensor type is stored as an integer and cast directly, so it is not validated
            // against the enumeration.
            protectVector.SensorType = (SensorInputType)czgLoader.ReadElementParameterAsInt(protectVector.Owner.ComponentName, vectorKey, 10, 1);
            protectVector.IndicationCoeff = czgLoader.ReadElementParameterAsDouble(protectVector.Owner.ComponentName, vectorKey, 11, 1);
            protectVector.DecimationCount = czgLoader.ReadElementParameterAsInt(protectVector.Owner.ComponentName, vectorKey, 12, 1);
            protectVector.HarmonicNumber = czgLoader.ReadElementParameterAsInt(protectVector.Owner.ComponentName, vectorKey, 13, 1);
            protectVector.SensorMinValue = czgLoader.ReadElementParameterAsDouble(protectVector.Owner.ComponentName, vectorKey, 14, 0);
            protectVector.SensorMaxValue = czgLoader.ReadElementParameterAsDouble(protectVector.Owner.ComponentName, vectorKey, 15, 0);
        }

        /// <summary>
        /// Выполняет загрузку веторов типа Виртуальный.
        /// </summary>
        /// <param name="czgLoader">Загрузчик файлов ЦЗГ.</param>
        /// <param name="vectorKey">Ключ загружаемого вектора в файле ЦЗГ.</param>
        /// <param name="virtualVector">Загружаемый вектор.</param>
        protected virtual void LoadVirtualVector(IETALReader czgLoader, string vectorKey, CZGVirtualVector virtualVector)
        {
            string componentName = virtualVector.Owner.ComponentName;

            // The one-based source vector number is converted to a list position without a range
            // check.
            int vectorIndex = czgLoader.ReadElementParameterAsInt(componentName, vectorKey, 8, 0) - 1; //Номер исходного вектора
            CZGVector sourceVector = virtualVector.Owner[vectorIndex];

            virtualVector.SourceVector = sourceVector; //Инициализируем исходный вектор
        }

        /// <summary>
        /// Выполняет загрузку веторов типа Операционный.
        /// </summary>
        /// <param name="czgLoader">Загрузчик файлов ЦЗГ.</param>
        /// <param name="vectorKey">Ключ загружаемого вектора в файле ЦЗГ.</param>
        /// <param name="averageVector">Загружаемый вектор.</param>
        protected virtual void LoadAverageVector(IETALReader czgLoader, string vectorKey, CZGAverageVector averageVector)
        {
            string componentName = averageVector.Owner.ComponentName;

            // The same one-based source vector lookup as for virtual vectors, also without a range
            // check.
            int vectorIndex = czgLoader.ReadElementParameterAsInt(componentName, vectorKey, 8, 0) - 1; //Номер исходного вектора
            CZGVector sourceVector = averageVector.Owner[vectorIndex];

            averageVector.SourceVector = sourceVector; //Инициализируем исходный вектор
        }

        /// <summary>
        /// Выполняет загрузку семплов вектора, обладающего семплами.
        /// </summary>
        /// <param name="czgLoader">Загрузчик файлов ЦЗГ.</param>
        /// <param name="vectorKey">Ключ загружаемого вектора в файле ЦЗГ.</param>
        /// <param name="startIndex">Номер первого параметра, содержащего информацию о семплах вектора.</param>
        /// <param name="vector">Загружаемый вектор.</param>
        protected virtual void LoadVectorSamples(IETALReader czgLoader, string vectorKey, int startIndex, CZGVectorWithSamples vector)
        {
            string componentName = vector.CzgComponent.ComponentName;

            // Three cases are handled: fewer samples than CountSamples reads each index, exactly
            // CountSamples selects all samples, and a larger count leaves the cleared set empty.
            int samplesCount = czgLoader.ReadElementParameterAsInt(componentName, vectorKey, startIndex, 0);
            vector.Samples.Clear();
            if (samplesCount < vector.Owner.Owner.WorkingFrequency.CountSamples)
            {
                for (int i = 0; i < samplesCount; i++)
                {
                    // Each stored index is reduced modulo CountSamples. For example, with 20
                    // samples per period, a stored 23 becomes sample 3.
                    int sampleIndex = czgLoader.ReadElementParameterAsInt(componentName, vectorKey, startIndex + 1 + i, 0) % vector.Owner.Owner.WorkingFrequency.CountSamples;
                    vector.Samples.Add(sampleIndex);
                }
            }
            else if (samplesCount == vector.Owner.Owner.WorkingFrequency.CountSamples)
            {
                vector.Samples.SetAll();
            }

            // Accepting changes makes the loaded sample set the baseline, so it is not seen as an
            // edit.
            vector.Samples.AcceptChanges();
        }
    }
}
