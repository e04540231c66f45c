using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.LZG2.Protects
{
    #region описание защит

    #region защита

    /// <summary>
    /// Describes one protection function. Every child item is created only through the internal Add
    /// methods, which set the item's owner and append it. The public collections are read-only
    /// views over the same lists.
    /// </summary>
    [Serializable]
    public class LzgProtect2 : LzgElement<LzgProtectsList2>
    {
        #region свойства
        /// <summary>
        /// Имя защиты на клиенте
        /// </summary>
        public LZGLangStringParameter ClientName_Param = new LZGLangStringParameter(string.Empty, string.Empty, string.Empty);

        /// <summary>
        /// Полное имя защиты на клиенте
        /// </summary>
        public LZGLangStringParameter FullName_Param = new LZGLangStringParameter(string.Empty, string.Empty, string.Empty);

        /// <summary>
        /// Ссылка на аппаратный блок
        /// </summary>
        public LzgProtectObject ProtectObject { get; internal set; }

        /// <summary>
        /// Имя защиты на клиенте
        /// </summary>
        public string ClientName
        {
            // The client name is stored per language in ClientName_Param. This property reads and
            // writes only the entry chosen by the base class helpers.
            get { return GetLzgLangStringParameterValue(ClientName_Param); }
            set { SetLzgLangStringParameterValue(ClientName_Param, value); }
        }

        /// <summary>
        /// Полное имя защиты на клиенте
        /// </summary>
        public string FullName
        {
            // The full name is stored per language in FullName_Param, with the entry chosen by the
            // base class helpers.
            get { return GetLzgLangStringParameterValue(FullName_Param); }
            set { SetLzgLangStringParameterValue(FullName_Param, value); }
        }

        /// <summary>
        /// Признак поддержки нестандартных значений частоты
        /// </summary>
        public bool EnabledWithNonstandartFrequency { get; internal set; }

        /// <summary>
        /// Признак неподдерживаемой защиты
        /// </summary>
        [Browsable(false)]
        public bool IsUnsupported { get; internal set; }

        /// <summary>
        /// Код защиты
        /// </summary>
        [Browsable(false)]
        public string Code { get; internal set; }

        /// <summary>
        /// Имя базовой защиты из данных FDS 
        /// </summary>
        [Category("Расширенный редактор"), Browsable(true)]
        [DisplayName("Имя базовой защиты")]
        [Description("Свойство используется при обработке файла LZG, используется при создании системодополнительных сигналов в FDS")]
        public string BaseProtectName { get; internal set; }
        /// <summary>
        /// Описание защиты
        /// </summary>
        public string Title { get; internal set; }

        /// <summary>
        /// Версия реализации защиты для протоколов
        /// </summary>
        public CZGVersion Version;
        /// <summary>
        /// Суммарное число тактов, затраченных библиотечными процедурами микропроцессора на вычисление защиты
        /// </summary>
        public int DspProcessingTimeInTacts { get { return CalledFunctions.Select(item => item.DspProcessingTimeInTacts).Sum() + Vectors.Count(item => item.VectorType == ProtectVectorType.Real) * Owner.Owner.LibFunctionList.DFTFunctionProcessingTimeInTacts; } }
        /// <summary>
        /// Настройки защиты
        /// </summary>
        private readonly List<LzgProtectSetting2> m_Settings;

        /// <summary>
        /// Callers outside the assembly can read the settings but cannot add or reorder them. The
        /// order in this list defines each setting's Index.
        /// </summary>
        public ReadOnlyCollection<LzgProtectSetting2> Settings { get; private set; }
        /// <summary>
        /// Выходные сигналы защиты
        /// </summary>
        private readonly List<LzgProtectOutput2> m_Outputs;
        /// <summary>
        /// Выходные сигналы защиты
        /// </summary>
        public ReadOnlyCollection<LzgProtectOutput2> Outputs { get; private set; }

        /// <summary>
        /// Входные сигналы защиты
        /// </summary>
        private readonly List<LzgProtectInput2> m_Inputs;
        /// <summary>
        /// Входные сигналы защиты
        /// </summary>
        public ReadOnlyCollection<LzgProtectInput2> Inputs { get; private set; }

        /// <summary>
        /// Входные физические сигналы защиты
        /// </summary>
        private readonly List<LzgProtectPhysInput> m_PhysInputs;
        /// <summary>
        /// Входные сигналы защиты
        /// </summary>
        public ReadOnlyCollection<LzgProtectPhysInput> PhysInputs { get; private set; }

        /// <summary>
        /// Выходные аналоговые сигналы защиты
        /// </summary>
        private readonly List<LzgProtectPhysOutput> m_PhyzOutputs;
        /// <summary>
        /// Выходные физические сигналы защиты
        /// </summary>
        public ReadOnlyCollection<LzgProtectPhysOutput> PhysOutputs { get; private set; }

        /// <summary>
        /// Выборки, расчитываемые по входным сигналам
        /// </summary>
        private readonly List<LzgProtectSample2> m_Samples;
        /// <summary>
        /// Выборки, расчитываемые по входным сигналам
        /// </summary>
        public ReadOnlyCollection<LzgProtectSample2> Samples { get; private set; }

        /// <summary>
        /// Логические входы защиты
        /// </summary>
        private readonly List<LzgProtectLogicInput> m_LogicInputs;
        /// <summary>
        /// Логические входы защиты
        /// </summary>
        public ReadOnlyCollection<LzgProtectLogicInput> LogicInputs { get; private set; }

        /// <summary>
        /// Векторы
        /// </summary>
        private readonly List<LzgProtectVector> m_Vectors;
        /// <summary>
        /// Векторы
        /// </summary>
        public ReadOnlyCollection<LzgProtectVector> Vectors { get; private set; }

        /// <summary>
        /// Внутренние цепи назначаемые фазам
        /// </summary>
        private readonly List<LzgProtectInternalCircuit> m_InternalCircuits;

        /// <summary>
        /// Внутренние цепи назначаемые фазам
        /// </summary>
        public ReadOnlyCollection<LzgProtectInternalCircuit> InternalCircuits { get; private set; }

        /// <summary>
        /// Расчитываемые измеряемые величины
        /// </summary>
        private readonly List<LzgProtectCalculatedMeasurand> _calculatedMeasurands;

        /// <summary>
        /// Расчитываемые измеряемые величины
        /// </summary>
        public ReadOnlyCollection<LzgProtectCalculatedMeasurand> CalculatedMeasurands { get; private set; }

        /// <summary>
        /// Настройки точной уставки
        /// </summary>
        public ProtectPointSettingsDescription PointSettingsDescription { get { return Owner.Owner.ProtectsWithPointSettings.GetProtectPointSettingsDescriptionByBaseProtectName(BaseProtectName); } }

        /// <summary>
        /// Правило использования выоброк
        /// </summary>
        public LzgSampleGenerationRule SampleGenerationRule = new LzgSampleGenerationRule();

        /// <summary>
        /// Вызываемые процедуры библиотеки
        /// </summary>
        private readonly List<LzgProtectCalledFunction> m_CalledFunctins;
        /// <summary>
        /// Вызываемые процедуры библиотеки
        /// </summary>
        public ReadOnlyCollection<LzgProtectCalledFunction> CalledFunctions { get; private set; }
        #endregion
        #region конструкторы
        public LzgProtect2()
        {
            //Настройки

            m_Settings = new List<LzgProtectSetting2>();
            // AsReadOnly wraps the live list rather than copying it, so items added later through
            // AddSetting also show up in Settings. The wrapper must be created after the list
            // field is assigned, and the field is readonly so the wrapper can never point at a
            // stale list.
            Settings = m_Settings.AsReadOnly();
            //Выходные сигналы
            m_Outputs = new List<LzgProtectOutput2>();
            // Same pattern as Settings: the read-only view follows every later AddOutput.
            Outputs = m_Outputs.AsReadOnly();
            //Входные сигналы
            m_Inputs = new List<LzgProtectInput2>();
            // The read-only view follows every later AddInput.
            Inputs = m_Inputs.AsReadOnly();
            //Входные физические сигналы
            m_PhysInputs = new List<LzgProtectPhysInput>();
            // The read-only view follows every later AddPhysInput.
            PhysInputs = m_PhysInputs.AsReadOnly();
            //Выходные физические сигналы
            m_PhyzOutputs = new List<LzgProtectPhysOutput>();
            // The read-only view follows every later AddPhysOutput.
            PhysOutputs = m_PhyzOutputs.AsReadOnly();
            //Выборки
            m_Samples = new List<LzgProtectSample2>();
            // The read-only view follows every later AddSample.
            Samples = m_Samples.AsReadOnly();
            //Логические входы
            m_LogicInputs = new List<LzgProtectLogicInput>();
            // The read-only view follows every later AddLogicInput.
            LogicInputs = m_LogicInputs.AsReadOnly();
            //Векторы
            m_Vectors = new List<LzgProtectVector>();
            // The read-only view follows every later AddProtectVector, so processing time computed
            // from Vectors always sees the current set.
            Vectors = m_Vectors.AsReadOnly();
            //Внутренние цепи
            m_InternalCircuits = new List<LzgProtectInternalCircuit>();
            // The read-only view follows every later AddInternalCircuit.
            InternalCircuits = m_InternalCircuits.AsReadOnly();
            //Вызываемые процедуры
            m_CalledFunctins = new List<LzgProtectCalledFunction>();
            // The read-only view follows every later AddCalledFunction, so the summed processing
            // time always includes newly added routines.
            CalledFunctions = m_CalledFunctins.AsReadOnly();
            //Расчитанные измерения
            _calculatedMeasurands = new List<LzgProtectCalculatedMeasurand>();
            // The read-only view follows every later AddCalculatedMeasurand.
            CalculatedMeasurands = _calculatedMeasurands.AsReadOnly();

            // An empty string rather than null is stored here, because PointSettingsDescription
            // passes this name straight into a lookup on the owning device.
            BaseProtectName = string.Empty;
            Version = new global::Melrevio.CZGLib.CZG.Version.CZGVersion(1, 0, 0, 0);
        }
        #endregion

        #region методы доступа к внутренним спискам

        /// <summary>
        /// This returns the position of the setting in insertion order, or -1 if this protection
        /// does not hold it. The items' Index properties are built on it, so an index is only a
        /// position and is not stored with the item.
        /// </summary>
        internal int IndexOf(LzgProtectSetting2 setting)
        {
            return m_Settings.IndexOf(setting);
        }

        internal int IndexOf(LzgProtectOutput2 output)
        {
            return m_Outputs.IndexOf(output);
        }

        internal int IndexOf(LzgProtectInput2 input)
        {
            return m_Inputs.IndexOf(input);
        }

        internal int IndexOf(LzgProtectPhysInput input)
        {
            return m_PhysInputs.IndexOf(input);
        }
        
        internal int IndexOf(LzgProtectSample2 sample)
        {
            return m_Samples.IndexOf(sample);
        }

        internal int IndexOf(LzgProtectLogicInput logicInput)
        {
            return m_LogicInputs.IndexOf(logicInput);
        }

        internal int IndexOf(LzgProtectVector lzgProtectVector)
        {
            return m_Vectors.IndexOf(lzgProtectVector);
        }


        /// <summary>
        /// Owner is set before the setting enters the list, so the new item's Index is already
        /// valid on return and equals the previous count. For example, the third setting added gets
        /// index 2.
        /// </summary>
        internal LzgProtectSetting2 AddSetting()
        {
            LzgProtectSetting2 setting = new LzgProtectSetting2 { Owner = this };
            m_Settings.Add(setting);
            return setting;
        }

        /// <summary>
        /// Owner is set first and the output is appended, so its Index equals the number of outputs
        /// present before the call.
        /// </summary>
        internal LzgProtectOutput2 AddOutput()
        {
            LzgProtectOutput2 output = new LzgProtectOutput2 { Owner = this };
            m_Outputs.Add(output);
            return output;
        }

        /// <summary>
        /// Owner is set first and the input is appended at the end, so its Index is the old count.
        /// </summary>
        internal LzgProtectInput2 AddInput()
        {
            LzgProtectInput2 input = new LzgProtectInput2 { Owner = this };
            m_Inputs.Add(input);
            return input;
        }

        /// <summary>
        /// The physical input is attached to this protection before it is stored.
        /// </summary>
        internal LzgProtectPhysInput AddPhysInput()
        {
            LzgProtectPhysInput input = new LzgProtectPhysInput { Owner = this };
            m_PhysInputs.Add(input);
            return input;
        }

        /// <summary>
        /// The physical output is attached to this protection before it is stored. Its order in the
        /// list is its insertion order.
        /// </summary>
        internal LzgProtectPhysOutput AddPhysOutput()
        {
            LzgProtectPhysOutput input = new LzgProtectPhysOutput { Owner = this };
            m_PhyzOutputs.Add(input);
            return input;
        }

        /// <summary>
        /// Owner is set first and the sample is appended, so its Index is the old sample count.
        /// </summary>
        internal LzgProtectSample2 AddSample()
        {
            LzgProtectSample2 sample = new LzgProtectSample2 { Owner = this };
            m_Samples.Add(sample);
            return sample;
        }

        /// <summary>
        /// Owner is set first and the logic input is appended, so its Index is the old count.
        /// </summary>
        internal LzgProtectLogicInput AddLogicInput()
        {
            LzgProtectLogicInput input = new LzgProtectLogicInput{ Owner = this};
            m_LogicInputs.Add(input);
            return input;
        }

        internal LzgProtectVector AddProtectVector(ProtectVectorType vectorType)
        {
            // The vector type must be chosen when the vector is added, because the vector offers
            // no later way to change it.
            var vector = new LzgProtectVector(vectorType) { Owner = this };
            m_Vectors.Add(vector);
            return vector;
        }

        /// <summary>
        /// The internal circuit is attached to this protection before it is stored.
        /// </summary>
        internal LzgProtectInternalCircuit AddInternalCircuit()
        {
            LzgProtectInternalCircuit circuit = new LzgProtectInternalCircuit { Owner = this };
            m_InternalCircuits.Add(circuit);
            return circuit;
        }

        /// <summary>
        /// Owner must be set here, because the called function later walks its owner chain to reach
        /// the unit list in SetOscillographyUnit.
        /// </summary>
        internal LzgProtectCalledFunction AddCalledFunction()
        {
            LzgProtectCalledFunction calledFunction = new LzgProtectCalledFunction { Owner = this };
            m_CalledFunctins.Add(calledFunction);
            return calledFunction;
        }

        /// <summary>
        /// The calculated measurand is attached to this protection before it is stored.
        /// </summary>
        internal LzgProtectCalculatedMeasurand AddCalculatedMeasurand()
        {
            LzgProtectCalculatedMeasurand calculatedMeasurand = new LzgProtectCalculatedMeasurand { Owner = this };
            _calculatedMeasurands.Add(calculatedMeasurand);
            return calculatedMeasurand;
        }
        #endregion
    }
    #endregion

    #region настройка защиты
    /// <summary>
    /// One setting of a protection. Its limits, default, step and visibility are held as
    /// expressions rather than fixed numbers.
    /// </summary>
    [Serializable]
    public class LzgProtectSetting2 : LzgObject<LzgProtect2>
    {
        #region свойства
        /// <summary>
        /// Индекс настройки защиты
        /// </summary>
        public int Index { get { return Owner != null ? Owner.IndexOf(this) : -1; } }

        /// <summary>
        /// Имя настройки защиты
        /// </summary>
        public LZGLangStringParameter Name_Param = new LZGLangStringParameter(string.Empty, string.Empty, string.Empty);

        /// <summary>
        /// Имя настройки защиты
        /// </summary>
        [DisplayName("Имя настройки")]
        public string Name
        {
            // The name is stored per language in Name_Param, and this property reads and writes
            // only the current entry.
            get { return GetLzgLangStringParameterValue(Name_Param); }
            set { SetLzgLangStringParameterValue(Name_Param, value); }
        }

        /// <summary>
        /// Значение настройки по умолчанию
        /// </summary>
        [DisplayName("Значение по умолчанию")]
        public ProtectParameterExpression DefaultValue { get; internal set; }

        /// <summary>
        /// Минимальное значение настройки
        /// </summary>
        [DisplayName("Минимум")]
        public ProtectParameterExpression Minimum { get; internal set; }

        /// <summary>
        /// Максимальное значение настройки
        /// </summary>
        [DisplayName("Максимум")]
        public ProtectParameterExpression Maximum { get; internal set; }

        /// <summary>
        /// Шаг изменения значений настройки
        /// </summary>
        [DisplayName("Шаг значения")]
        public ProtectParameterExpression ValueStep { get; internal set; }

        /// <summary>
        /// Номинальное значение
        /// </summary>
        [DisplayName("Номинальное значение")]
        public ProtectParameterExpression Nominal { get; internal set; }

        /// <summary>
        /// Выбранные Юниты
        /// </summary>
        [DisplayName("Режим")]
        public UnitMode UnitMode { get; internal set; }

        /// <summary>
        /// Доступные режимы единиц измерений
        /// </summary>
        public UnitMode AvailableUnitModes { get; internal set; }

        /// <summary>
        /// Единицы измерений
        /// </summary>
        [DisplayName("Единицы измерений")]
        public LZGUnit Unit{ get; internal set; }

        /// <summary>
        /// Доступна ли настройка для изменения клиентом 
        /// </summary>
        [DisplayName("Разрешена ли настройка для изменения клиентом?")]
        public ProtectParameterExpression EditableForClient { get; internal set; }

        /// <summary>
        /// Настройка показывается в перечне настроек защиты 
        /// </summary>
        [DisplayName("Отображается ли в окне настроек?")]
        public ProtectParameterExpression Visible { get; internal set; }

        /// <summary>
        /// Отображается ли настройка клиенту в перечне настроек защиты 
        /// </summary>
        [DisplayName("Показывают ли её клиенту")]
        public ProtectParameterExpression VisibleForClient { get; internal set; }

        /// <summary>
        /// Порядок отображения настроек
        /// </summary>
        [DisplayName("Порядок отображения в окне настроек")]
        public int DisplayOrder { get; internal set; }
        
        /// <summary>
        /// Описание настройки
        /// </summary>
        public LZGLangStringParameter Description_Param = new LZGLangStringParameter(string.Empty, string.Empty, string.Empty);
       
        /// <summary>
        /// Олисание настройки
        /// </summary>
        [DisplayName("Описание")]
        public string Description
        {
            // The description is stored per language, with the entry chosen by the base class
            // helpers.
            get { return GetLzgLangStringParameterValue(Description_Param); }
            set { SetLzgLangStringParameterValue(Description_Param, value); }
        }

        /// <summary>
        /// Имя элемента ограничения на значение настройки, для которого необходимо отображать блокировку для пользователя
        /// </summary>
        [DisplayName("Имя элемента ограничения")]
        public string SettingsLimitName { get; internal set; }

        /// <summary>
        /// Поддержка остановочного шага при импорте файлов с отличным типом данных чем у FPGA
        /// </summary>
        [DisplayName("Поддержка остановочного шага")]
        public bool NeedToUseValueStep { get; internal set; }

        /// <summary>
        /// Пересчет уровня выходного сигнала
        /// </summary>
        [DisplayName("Пересчет уровня выходного сигнала")]
        public ProtectParameterExpression TransFormation { get; internal set; }
        /// <summary>
        /// Выполнение действий после вычисления защиты
        /// </summary>
        [DisplayName("Выполнение действий после вычисления защиты") ]
        public ProtectParameterExpression ApplySettingValue { get; internal set; }
        #endregion
        #region конструкторы
        public LzgProtectSetting2() { }
        #endregion
    }
    #endregion

    #region выходной сигнал
    /// <summary>
    /// Тип выходного сигнала защиты
    /// </summary>
    [Serializable]
    public class LzgProtectOutput2 : LzgObject<LzgProtect2>
    {
        #region Свойства
        /// <summary>
        /// Индекс выходного сигнала
        /// </summary>
        public int Index { get { return Owner != null ? Owner.IndexOf(this) : -1; } }

        /// <summary>
        /// Является ли сигнал цифровым
        /// </summary>
        [DisplayName("Тип")]
        public ProtectOutputType OutputType { get; internal set; }

        /// <summary>
        /// Признак срабатывания в работу осциллографирования
        /// </summary>
        [DisplayName("Запускает регистрацию и осцил-ию И")]
        public bool RegistrationAndStartOscillographyEnabled { get; internal set; }

        /// <summary>
        /// Путь к сигналу в дереве IEC-61850.
        /// </summary>
        [DisplayName("Путь к LN.Dat.DataAttr")]
        public string Iec61850Name { get; internal set; }
        #endregion
        #region конструкторы
        public LzgProtectOutput2() { }
        #endregion
    }
    #endregion

    #region входной сигнал
    /// <summary>
    /// Тип входа защиты по назначению
    /// </summary>
    [Serializable]
    public class LzgProtectInput2 : LzgObject<LzgProtect2>
    {
        #region Свойства
        /// <summary>
        /// Индекс входного сигнала
        /// </summary>
        public int Index { get { return Owner != null ? Owner.IndexOf(this) : -1; } }

        /// <summary>
        /// Используемый тип фазы 
        /// </summary>
        [DisplayName("Схема включения")]
        public ProtectInputPhaseUsingType PhaseUsing { get; internal set; }

        /// <summary>
        /// Схема включения 
        /// </summary>
        [DisplayName("Способ очистки сигнала")]
        public ProtectInputChainMode ChainMode { get; internal set; }

        /// <summary>
        ///Измеряемая величина
        /// </summary>
        [DisplayName("Используемая величина")]
        public ProtectInputMeasurandType MeasurandType { get; internal set; }

        /// <summary>
        /// Режим работы входа
        /// </summary>
        [DisplayName("Режим обработки")]
        public InputSensorMode SensorMode { get; internal set; }

        /// <summary>
        /// Имя входного шаблона
        /// </summary>
        [DisplayName("Имя")]
        public string TemplateName { get; internal set; }

        /// <summary>
        /// Описание входа
        /// </summary>
        [DisplayName("Описание")]
        public string Description { get; internal set; }

        /// <summary>
        /// Правило для сигнала
        /// </summary>
        [DisplayName("Правило")]
        public string Rule { get; internal set; }

        /// <summary>
        /// Признак активности слоя
        /// </summary>
        [DisplayName("Признак активности слоя")]
        public ProtectParameterExpression Visible { get; internal set; }
        #endregion
        #region конструкторы
        public LzgProtectInput2() { }
        #endregion
    }
    #endregion

    #region физический вход
    /// <summary>
    /// A physical input of a protection. It has no Index property because the protection keeps no
    /// lookup for it.
    /// </summary>
    [Serializable]
    public class LzgProtectPhysInput : LzgObject<LzgProtect2>
    {
        /// <summary>
        /// The setter is internal, so only the loading code supplies the per-language name.
        /// </summary>
        public LZGLangStringParameter Name_Param { get; internal set; }
        /// <summary>
        /// The name is read-only here; to change it, change Name_Param.
        /// </summary>
        public string Name { get { return GetLzgLangStringParameterValue(Name_Param); } }
        public LZGUnit Unit { get; set; }

        #region конструкторы
        public LzgProtectPhysInput()
        {
            // Name_Param starts with empty strings, so Name is never null for a freshly created
            // input.
            Name_Param = new LZGLangStringParameter(string.Empty, string.Empty, string.Empty);
        }
        #endregion
    }
    #endregion

    #region физический выход
    /// <summary>
    /// A physical output of a protection, with its oscillography range and result address kept as
    /// loaded.
    /// </summary>
    [Serializable]
    public class LzgProtectPhysOutput : LzgObject<LzgProtect2>
    {
        public LZGLangStringParameter Name_Param { get; internal set; }
        public string Name { get { return GetLzgLangStringParameterValue(Name_Param); } }
        public LZGUnit Unit { get; internal set; }
        public int MinOscValue { get; internal set; }
        public int MaxOscValue { get; internal set; }
        public string ResultAddress { get; internal set; }
        public string QualityFlag { get; internal set; }

        #region конструкторы
        public LzgProtectPhysOutput()
        {
            // Name_Param starts with empty strings, so Name is never null for a freshly created
            // output.
            Name_Param = new LZGLangStringParameter(string.Empty, string.Empty, string.Empty);
        }
        #endregion
    }
    #endregion

    #region выборка
    /// <summary>
    /// Выборка с входного сигнала
    /// </summary>
    [Serializable]
    public class LzgProtectSample2 : LzgObject<LzgProtect2>
    {
        #region свойства
        /// <summary>
        /// Индекс выборки
        /// </summary>
        public int Index { get { return Owner != null ? Owner.IndexOf(this) : -1; } }

        /// <summary>
        /// Значение выборки по умолчанию
        /// </summary>
        [DisplayName("По умолчанию")]
        public int DefaultValue { get; internal set; }

        /// <summary>
        /// Максимально возможное значение
        /// </summary>
        [DisplayName("Максимум")]
        public int MaxValue { get; internal set; }

        /// <summary>
        /// Минимально возможное значение
        /// </summary>
        [DisplayName("Минимум")]
        public int MinValue { get; internal set; }

        /// <summary>
        /// Возможно ли пользователю изменять значение выборки
        /// </summary>
        [DisplayName("Редактируемое")]
        public bool IsEditable { get; internal set;}
        #endregion
        #region конструкторы
        public LzgProtectSample2() { }
        #endregion
    }
    #endregion

    #region входящий контакт
    /// <summary>
    /// Входной контакт
    /// </summary>
    [Serializable]
    public class LzgProtectLogicInput : LzgObject<LzgProtect2>
    {
        #region свойства
        /// <summary>
        /// Индекс логического входа
        /// </summary>
        public int Index { get { return Owner != null ? Owner.IndexOf(this) : -1; } }

        /// <summary>
        /// Значение логического входа по умолчанию
        /// </summary>
        [DisplayName("По умолчанию")]
        public int DefaultValue { get; internal set; }

        /// <summary>
        /// Комментарии к логическому входу
        /// </summary>
        [DisplayName("Описание")]
        public string Description { get; internal set; }
        #endregion
        #region конструкторы
        public LzgProtectLogicInput() { }
        #endregion
    }
    #endregion

    #region Вектор
    /// <summary>
    /// Вектор
    /// </summary>
    [Serializable]
    public class LzgProtectVector : LzgObject<LzgProtect2>
    {
        #region свойства
        /// <summary>
        /// Индекс вектора
        /// </summary>
        public int Index { get { return Owner != null ? Owner.IndexOf(this) : -1; } }

        /// <summary>
        /// The expression parameter starts with null values in all three slots, so Name can be null
        /// until the loader assigns it.
        /// </summary>
        public LZGLangExpressionParameter VectorName_Param = new LZGLangExpressionParameter(null, null, null);
        /// <summary>
        /// Имя вектора
        /// </summary>
        [DisplayName("Имя")]
        public ProtectParameterExpression Name
        {
            // The name is read through the language parameter, so its value depends on the
            // language selection handled by the base class.
            get { return GetLzgLangExpressionParameterValue(VectorName_Param); }
            set { SetLzgLangExpressionParameterValue(VectorName_Param, value); }
        }

        /// <summary>
        /// Имя вектора отображаемого фазе
        /// </summary>
        [DisplayName("Фаза")]
        public ProtectParameterExpression PhaseName { get; internal set; }

        /// <summary>
        /// Признак активности слоя
        /// </summary>
        [DisplayName("Признак активности слоя")]
        public ProtectParameterExpression Visible { get; internal set; }

        /// <summary>
        /// Тип расчета вектора
        /// </summary>
        [DisplayName("Тип расчета")]
        public ProtectVectorType VectorType { get; private set; }

        /// <summary>
        /// Номинальная величина
        /// </summary>
        [DisplayName("Номинальная величина")]
        public ProtectParameterExpression Nominal { get; internal set; }

        /// <summary>
        /// Пересчет величины вектора
        /// </summary>
        [DisplayName("Коэффициент пересчета")]
        public ProtectParameterExpression Transformation { get; internal set; }

        /// <summary>
        /// Число выборок в окне фильтра
        /// </summary>
        [DisplayName("Число выборок в окне фильтра")]
        public ProtectParameterExpression DecimationCount { get; internal set; }

        /// <summary>
        /// Номер выборочной гармоники
        /// </summary>        
        [DisplayName("Номер гармоники")]
        public int Harmonic { get; internal set; }

        /// <summary>
        /// Режим работы входа
        /// </summary>
        [DisplayName("Режим обработки")]
        public ProtectParameterExpression SensorInputType { get; internal set; }

        /// <summary>
        /// Входные диапазоны преобразования данных от входа
        /// </summary>
        [DisplayName("Входной диапазон")]
        public ProtectParameterExpression SensorInputValue { get; internal set; }

        /// <summary>
        /// выходные диапазоны преобразования данных от входа
        /// </summary>
        [DisplayName("Выходной диапазон")] 
        public ProtectParameterExpression SensorOutputValue { get; internal set; }

        /// <summary>
        /// Максимальное значение
        /// </summary>
        [DisplayName("Максимум")]
        public ProtectParameterExpression SensorMaxValue { get; internal set; }

        /// <summary>
        /// Минимальное значение
        /// </summary>
        [DisplayName("Минимум")]
        public ProtectParameterExpression SensorMinValue { get; internal set; }

        /// <summary>
        /// Цепь вычисления сигнала
        /// </summary>
        [DisplayName("Источник")]
        public ProtectParameterExpression SourceChain { get; internal set; }

        /// <summary>
        /// Признак того, что вектор реальный, а не синтезированный
        /// </summary>
        [DisplayName("Является ли вектором защиты")]
        public bool IsProtectVector { get; internal set; }
        #endregion
        #region конструкторы
        public LzgProtectVector(ProtectVectorType vectorType)
        {
            // The type is set only here and has a private setter, so it cannot change after
            // creation. This matters because the protection's processing time counts every Real
            // vector once more at the DFT cost, and that total is valid only while the types stay
            // fixed.
            VectorType = vectorType;
        }
        #endregion
    }
    #endregion

    #region внутренняя цепь
    /// <summary>
    /// Внутренняя цепь
    /// </summary>
    [Serializable]
    public class LzgProtectInternalCircuit : LzgObject<LzgProtect2>
    {
        #region свойства
        /// <summary>
        /// Both the name expression and its phase name come from the project. This parameter starts
        /// with null values in every slot.
        /// </summary>
        public LZGLangExpressionParameter NameExpression_Param = new LZGLangExpressionParameter(null, null, null);
        /// <summary>
        /// Имя внутренней цепи, задаваемое в проекте FDS
        /// </summary>
        [DisplayName("Имя")]
        public ProtectParameterExpression NameExpression
        {
            // The name is read through the language parameter selected by the base class.
            get { return GetLzgLangExpressionParameterValue(NameExpression_Param); }
            set { SetLzgLangExpressionParameterValue(NameExpression_Param, value); }
        }

        /// <summary>
        /// Имя внутренней цепи, отображаемое фазе, задаваемое в проекте FDS
        /// </summary>
        [DisplayName("Фаза")]
        public ProtectParameterExpression PhaseNameExpression { get; internal set; }
        #endregion
        #region конструкторы
        public LzgProtectInternalCircuit() { }
        #endregion
    }
    #endregion

    #region вызываемая процедура библиотеки
    /// <summary>
    /// Вызываемая процедура библиотеки
    /// </summary>
    [Serializable]
    public class LzgProtectCalledFunction : LzgObject<LzgProtect2>
    {
        #region свойства
        /// <summary>
        /// Номер функции, определяющий длину окна обработки входных сигналов
        /// </summary>
        public int N { get; internal set; }

        /// <summary>
        /// Результат функции для вызова библиотечной процедуры
        /// </summary>
        public double Max { get; internal set; }

        /// <summary>
        /// Результат функции для вызова библиотечной процедуры минимум
        /// </summary>
        public double Min { get; internal set; }

        /// <summary>
        /// Вызываемые процедуры библиотеки
        /// </summary>
        public LzgLibFunction LibFunction { get; internal set; }

        /// <summary>
        /// Время (в тактах ЦПОС), которое процедуре требуется для считывания и обработки поступающих функций
        /// </summary>
        public int DspProcessingTimeInTacts
        {
            get
            {
                // A call with no library routine adds zero tacts, so an unresolved routine lowers
                // the protection total without any error. Otherwise the cost depends on the window
                // number N, and the protection sums these results over its called functions.
                return LibFunction != null ? LibFunction.GetDspProcessingTimeInTacts(N) : 0;
            }
        }

        /// <summary>
        /// The result name starts empty in every language slot until the loader fills it.
        /// </summary>
        public LZGLangStringParameter ResultName_Param = new LZGLangStringParameter(string.Empty, string.Empty, string.Empty);
        /// <summary>
        /// Отображаемое имя результата работы вычисляемой процедуры
        /// </summary>
        [DisplayName("Сигнал")]
        public string ResultName
        {
            // Reads and writes the result name entry chosen by the base class helpers.
            get { return GetLzgLangStringParameterValue(ResultName_Param); }
            set { SetLzgLangStringParameterValue(ResultName_Param, value); }
        }

        /// <summary>
        /// Осциллографировать ли результат выполнения данной процедуры
        /// </summary>
        [DisplayName("Осциллографировать")]
        public bool OscillographyEnabled { get; internal set; }

        /// <summary>
        /// Выбранные единицы для осциллографирования
        /// </summary>
        public LZGUnit OscillographyUnit { get; set; }

        /// <summary>
        /// Установка единиц для осциллографирования по индексу в списке единиц
        /// </summary>
        public void SetOscillographyUnit(int indexoscillographyUnit)
        {
            LZGUnitList unitList = UnitList();
            // This empty unit is assigned before the index check so that every path ends with a
            // non-null OscillographyUnit.
            OscillographyUnit = new LZGUnit(new LZGLangStringParameter(String.Empty, String.Empty, ""), new LZGLangStringParameter(String.Empty, String.Empty, ""), false, String.Empty, null);
            // Index zero, and any negative index, leaves the empty unit set just above. A positive
            // index is one-based: index 3 selects unitList[2]. Either way the previous unit is
            // always replaced, never kept.
            if (indexoscillographyUnit > 0)
            {
                // The shift by one keeps index zero free for "no unit". Callers that pass a
                // zero-based list position would select the next unit instead.
                OscillographyUnit = unitList[indexoscillographyUnit - 1];
            }

        }

        private LZGUnitList UnitList()
        {
            // This walks three owners up: called function, protection, protection list, and then
            // the list's owner, which holds the unit list. It needs the function to be attached
            // through AddCalledFunction and the protection to sit in a list with an owner, or it
            // fails with a null reference.
            return Owner.Owner.Owner.UnitList;
        }

        /// <summary>
        /// Сгенерированный вектор на основе данной библиотечной процедуры
        /// </summary>
        [DisplayName("Генерируемый вектор")]
        public LzgProtectVector GeneratedVector { get; internal set; }
        #endregion
        #region конструкторы
        public LzgProtectCalledFunction() { }
        #endregion
    }
    #endregion

    #region рассчитанной измеряемой величины
    /// <summary>
    /// Рассчитываемая измеряемая величина
    /// </summary>
    [Serializable]
    public class LzgProtectCalculatedMeasurand : LzgObject<LzgProtect2>
    {
        #region свойства
        /// <summary>
        /// The name parameter starts with null in every slot, so NameExpression may be null until
        /// it is loaded.
        /// </summary>
        public LZGLangExpressionParameter NameExpression_Param = new LZGLangExpressionParameter(null, null, null);
        /// <summary>
        /// Имя вектора
        /// </summary>
        [DisplayName("Имя")]
        public ProtectParameterExpression NameExpression
        {
            get { return GetLzgLangExpressionParameterValue(NameExpression_Param); }
            set { SetLzgLangExpressionParameterValue(NameExpression_Param, value); }
        }

        /// <summary>
        /// Единицы измерений (V, A)
        /// </summary>
        [DisplayName("Единица измерения")]
        public ProtectParameterExpression Unit { get; internal set; }

        /// <summary>
        /// The format parameter starts with null in every slot, so Format may be null until it is
        /// loaded.
        /// </summary>
        public LZGLangExpressionParameter Format_Param = new LZGLangExpressionParameter(null, null, null);
        /// <summary>
        /// Тип отображения в окне измеряемых величин
        /// </summary>
        [DisplayName("Тип отображения")]
        public ProtectParameterExpression Format
        {
            // The format is read through the language parameter selected by the base class.
            get { return GetLzgLangExpressionParameterValue(Format_Param); }
            set { SetLzgLangExpressionParameterValue(Format_Param, value); }
        }

        /// <summary>
        /// Признак отображения рассчитываемой величины относительно номинального значения
        /// </summary>
        [DisplayName("Доступ по номинальному значению")]
        public ProtectParameterExpression ShowNominal { get; internal set; }

        /// <summary>
        /// Способ вычисления минимального и максимального значения нарастающим итогом
        /// </summary>
        [DisplayName("Доступ по мин/макс")]
        public ProtectParameterExpression MinMaxUsage { get; internal set; }

        /// <summary>
        /// Минимальное допустимое значение
        /// </summary>
        [DisplayName("Минимальное допустимое значение")]
        public ProtectParameterExpression Min { get; internal set; }

        /// <summary>
        /// Максимальное допустимое значение
        /// </summary>
        [DisplayName("Максимальное допустимое значение")]
        public ProtectParameterExpression Max { get; internal set; }

        /// <summary>
        /// Признак видимости
        /// </summary>
        [DisplayName("Как всегда, Visible и VisibleOnClient? Что в клиенте Visible используется для скрытия кнопок подтверждения команд")]
        public ProtectParameterExpression Visible { get; internal set; }
        #endregion
        #region конструкторы
        public LzgProtectCalculatedMeasurand() { }
        #endregion
    }
    #endregion

    #region Структура для правил получения значений выборок
    /// <summary>
    /// Набор правил использования выборки по умолчанию
    /// </summary>
    [Serializable]
    public class LzgSampleGenerationRule : LzgObject<LzgProtect2>
    {
        /// <summary>
        /// Можно ли генерировать выборки по умолчанию
        /// </summary>
        public bool RuleEnabled = false;

        /// <summary>
        /// Минимально возможное число выборок
        /// </summary>
        public int MinimumSamplesCount = 1;
    
        /// <summary>
        /// Максимальное число выборок
        /// </summary>
        public int MaximumSamplesCount = 24;

        /// <summary>
        /// Можно ли менять число выборок
        /// </summary>
        public bool UserChangeEnabled = false;
    }
    #endregion

    #endregion
}
