/*
 * Defines the abstract base for a settlement-cycle signal, whose settings live in parameter
 * objects created in the constructor and exposed through properties. Most setters skip the write
 * when the value is unchanged. Read-only "Enabled" flags decide which options apply; some are
 * virtual and false in the base, and others combine the signal class, sync modes and diagnostic
 * settings. GetRequiredSettlementCycleSignalsTypes starts from every key of SignalsOrder and drops
 * the connection types these flags rule out. GetSettlementCycleSignalsTypes then also drops the
 * types recorded through AddToRemovedType, and GetSignalTypeName gives each type a display text
 * that depends on the signal class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{

    /// <summary>
    /// Сигнал прибора
    /// </summary>
    [Serializable]
    public abstract class SettlementCycleSignal : CZGElement<SettlementCycleSignalsList>
    {

        #region Основные поля

        /// <summary>
        /// Backing store for Name, created with an empty string in the constructor.
        /// </summary>
        public LangStringParameter SignalNameParam;
        
        /// <summary>
        /// Режим синхронизации
        /// </summary>
        public CZGParameter<TSSyncMode> SyncModeParam;
        
        /// <summary>
        /// Сигнал
        /// </summary>
        public ICzgParameter<CzgSlowLogicOutputItem> SlowLogicOutput_Parameter;

        /// <summary>
        /// Элемент схемы
        /// </summary>
        public ICzgParameter<CalculationBlockDataFrame> SchemeElements_Parameter;

        /// <summary>
        /// These backing parameters are all created with their defaults in the constructor and are
        /// read and written through the matching properties below. Several of them feed the Enabled
        /// flags and the connection-type filter.
        /// </summary>
        public CZGParameter<bool> ManualEnterParam;
        public CZGParameter<CzgImos2> UnreliabilitySignalParameter;
        public CZGParameter<bool> SourceLinkParam;
        public CZGParameter<bool> QualityFlagParam;
        public CZGParameter<int> LastFixParam;
        public CZGParameter<TSActionAfterFix> ActionAfterFixParam;
        public CZGParameter<CzgImos2> AllowSignalParameter;
        public CZGParameter<CzgImos2> ManualEnterSignalParameter;
        public CZGParameter<string> UnitParameter;
        public CZGParameter<ProcessingMethod> ProcessingMethodParameter;
        public CZGParameter<int> TimeIntervalParam;
        public CZGParameter<TISyncMode> TISyncModeParam;
        /// <summary>
        /// The constructor starts the range at -9999 to 9999 with the check switched off. The
        /// bounds take part in the filter only through TechnologicalRrangeEnable.
        /// </summary>
        public CZGParameter<int> TechnologicalRrangeMinParam;
        public CZGParameter<bool> TechnologicalRrangeEnableParam;
        public CZGParameter<int> TechnologicalRrangeMaxParam;
        /// <summary>
        /// For NonChangeControl and DifferenceBetweenKits, a delta of 0 (the default) switches the
        /// check off. In the connection-type filter, DifferenceBetweenKitsTime plays no part.
        /// </summary>
        public CZGParameter<int> NonChangeControlDeltaParam;
        public CZGParameter<int> NonChangeControlTimeParam;
        public CZGParameter<int> DifferenceBetweenKitsDeltaParam;
        public CZGParameter<int> DifferenceBetweenKitsTimeParam;

        /// <summary>
        /// Вид телесигнала (информационный или управляющий).
        /// </summary>
        public CycleSignalType SignalType { get; protected set; }

        /// <summary>
        /// Класс телесигнала (телеизмерение, телесигнал, интегральный режим).
        /// </summary>
        public CycleSignalClass SignalClass { get; protected set; }

        /// <summary>
        /// Название
        /// </summary>
        public override string Name
        {
            // The display name is kept in the language-string parameter rather than in a plain
            // field.
            get { return GetCzgParameterValue(SignalNameParam); }
            set
            {
                // Returning early on an equal name also skips refreshing the linked output's
                // description.
                if (Name == value) return;
                SetCzgParameterValue(SignalNameParam, value);
                // When a slow logic output is linked, its description is kept in step with the
                // name. Name is read back after the write, so the description gets the stored
                // value.
                if (SlowLogicOutput != null)
                    SlowLogicOutput.Description = Name;
            }
        }

        /// <summary>
        /// Режим синхронизации
        /// </summary>
        public TSSyncMode SyncMode
        {
            get { return GetCzgParameterValue(SyncModeParam); }
            set
            {
                if (SyncMode == value) return;
                SetCzgParameterValue(SyncModeParam, value);
            }
        }

        /// <summary>
        /// Base section name; derived types may override it to place their elements elsewhere.
        /// </summary>
        public virtual string ElementSectionName
        {
            get { return "TelemetrySignals"; }
        }

        /// <summary>
        /// Сигнал
        /// </summary>
        public CzgSlowLogicOutputItem SlowLogicOutput
        {
            // The linked slow logic output may be null; the Name setter checks for that before
            // mirroring the name.
            get { return GetCzgParameterValue(SlowLogicOutput_Parameter); }
            set { SetCzgParameterValue(SlowLogicOutput_Parameter, value); }
        }

        /// <summary>
        /// Элемент схемы
        /// </summary>
        public CalculationBlockDataFrame Scheme
        {
            get { return GetCzgParameterValue(SchemeElements_Parameter); }
            set { SetCzgParameterValue(SchemeElements_Parameter, value); }
        }

        /// <summary>
        /// Доступен ручной ввод значения.
        /// </summary>
        public bool ManualEnter
        {
            get { return GetCzgParameterValue(ManualEnterParam); }
            set
            {
                if (ManualEnter == value) return;
                SetCzgParameterValue(ManualEnterParam, value);
            }
        }

        /// <summary>
        /// Сигнал недостоверности
        /// </summary>
        public CzgImos2 UnreliabilitySignal
        {
            get { return GetCzgParameterValue(UnreliabilitySignalParameter); }
            set
            {
                if (UnreliabilitySignal == value) return;
                SetCzgParameterValue(UnreliabilitySignalParameter, value);
            }
        }

        /// <summary>
        /// Доступен "Сигнал недостоверности"
        /// </summary>
        public virtual bool UnreliabilitySignalEnabled
        {
            // The base class offers no unreliability option. A derived type must override this
            // before UnreliabilitySignal counts in LastFixEnabled or in the filter.
            get { return false; }
        }

        /// <summary>
        /// Обрыв связи с источником.
        /// </summary>
        public bool SourceLink
        {
            get { return GetCzgParameterValue(SourceLinkParam); }
            set
            {
                if (SourceLink == value) return;
                SetCzgParameterValue(SourceLinkParam, value);
            }
        }

        /// <summary>
        /// Доступен "Обрыв связи"
        /// </summary>
        public virtual bool SourceLinkEnabled
        {
            // The base returns false, so SourceLink has no effect unless a derived type enables
            // it.
            get { return false; }
        }

        /// <summary>
        /// Флаг качества ТС.
        /// </summary>
        public bool QualityFlag
        {
            get { return GetCzgParameterValue(QualityFlagParam); }
            set
            {
                if ((bool)QualityFlagParam == value) return;
                SetCzgParameterValue(QualityFlagParam, value);
            }
        }

        /// <summary>
        /// Доступен "Плохое качество"
        /// </summary>
        public virtual bool QualityFlagEnabled
        {
            // The base returns false, so QualityFlag has no effect unless a derived type enables
            // it.
            get { return false; }
        }

        /// <summary>
        /// Срок фиксации последнего достоверного состояния (в кол-во расчётов).
        /// </summary>
        public int LastFix
        {
            get { return GetCzgParameterValue(LastFixParam); }
            set
            {
                if (LastFix == value) return;
                SetCzgParameterValue(LastFixParam, value);
            }
        }

        /// <summary>
        /// Доступен "Срок фиксации последнего достоверного состояния"
        /// </summary>
        public virtual bool LastFixEnabled
        {
            get
            {
                // True when at least one diagnostic is both available and configured. Because &&
                // binds tighter than ||, each line is its own pair. For example, a measurement
                // with NonChangeControlDelta 5 but NonChangeControlTime 0 gets nothing from that
                // line. The same signal with both values non-zero enables LastFix.
                return UnreliabilitySignalEnabled && UnreliabilitySignal != null 
                    || SourceLinkEnabled && SourceLink
                    || QualityFlagEnabled && QualityFlag
                    || TechnologicalRrangeParametersEnabled && TechnologicalRrangeEnable
                    || NonChangeControlParametersEnabled && NonChangeControlDelta != 0 && NonChangeControlTime != 0
                    || DifferenceBetweenKitsParametersEnabled && DifferenceBetweenKitsDelta != 0;
            }
        }

        /// <summary>
        /// Действие после фиксации.
        /// </summary>
        public TSActionAfterFix ActionAfterFix
        {
            get { return GetCzgParameterValue(ActionAfterFixParam); }
            set
            {
                if (ActionAfterFix == value) return;
                SetCzgParameterValue(ActionAfterFixParam, value);
            }
        }

        /// <summary>
        /// Доступен "Действие после фиксации"
        /// </summary>
        public bool ActionAfterFixEnabled
        {
            get
            {
                // Only signalization signals can choose an action after fixing. Among them, only
                // the unreliability, source-link and quality diagnostics count; range, non-change
                // and kit-difference checks apply to measurements and are left out here.
                return SignalClass == CycleSignalClass.Signalization
                       && (UnreliabilitySignalEnabled && UnreliabilitySignal != null
                           || SourceLinkEnabled && SourceLink
                           || QualityFlagEnabled && QualityFlag);
            }
        }

        /// <summary>
        /// Сигнал разрешения
        /// </summary>
        public CzgImos2 AllowSignal
        {
            get { return GetCzgParameterValue(AllowSignalParameter); }
            set
            {
                if (AllowSignal == value) return;
                SetCzgParameterValue(AllowSignalParameter, value);
            }
        }

        /// <summary>
        /// Сигнал ручного задания
        /// </summary>
        public CzgImos2 ManualEnterSignal
        {
            get { return GetCzgParameterValue(ManualEnterSignalParameter); }
            set
            {
                if (ManualEnterSignal == value) return;
                SetCzgParameterValue(ManualEnterSignalParameter, value);
            }
        }

        /// <summary>
        /// Размерность
        /// </summary>
        public string Unit
        {
            get { return GetCzgParameterValue(UnitParameter); }
            set
            {
                if ((string)UnitParameter == value) return;
                SetCzgParameterValue(UnitParameter, value);
            }
        }
        
        /// <summary>
        /// Метод обработки
        /// </summary>
        public ProcessingMethod ProcessingMethod
        {
            get { return GetCzgParameterValue(ProcessingMethodParameter); }
            set
            {
                if ((ProcessingMethod)ProcessingMethodParameter == value) return;
                SetCzgParameterValue(ProcessingMethodParameter, value);
            }
        }

        /// <summary>
        /// Интервал окна обработки телесигнала
        /// </summary>
        public int TimeInterval
        {
            get { return GetCzgParameterValue(TimeIntervalParam); }
            set
            {
                if ((int)TimeIntervalParam == value) return;
                SetCzgParameterValue(TimeIntervalParam, value);
            }
        }
        
        /// <summary>
        /// Режим синхронизации для телеизмерений.
        /// </summary>
        public TISyncMode TISyncMode
        {
            get { return GetCzgParameterValue(TISyncModeParam); }
            set
            {
                if ((TISyncMode)TISyncModeParam == value) return;
                SetCzgParameterValue(TISyncModeParam, value);
            }
        }

        /// <summary>
        /// Нижняя граница технологического диапазона.
        /// </summary>
        public int TechnologicalRrangeMin
        {
            get { return GetCzgParameterValue(TechnologicalRrangeMinParam); }
            set
            {
                if ((int)TechnologicalRrangeMinParam == value) return;
                SetCzgParameterValue(TechnologicalRrangeMinParam, value);
            }
        }

        /// <summary>
        /// Использование проверки технологического диапазона.
        /// </summary>
        public bool TechnologicalRrangeEnable
        {
            get { return GetCzgParameterValue(TechnologicalRrangeEnableParam); }
            set
            {
                if ((bool)TechnologicalRrangeEnableParam == value) return;
                SetCzgParameterValue(TechnologicalRrangeEnableParam, value);
            }
        }

        /// <summary>
        /// Параметры проверки технологического диапазона доступны для измерений.
        /// </summary>
        public bool TechnologicalRrangeParametersEnabled
        {
            // Same class test as NonChangeControlParametersEnabled; the range check is offered to
            // measurements only.
            get { return SignalClass == CycleSignalClass.Measurements; }
        }

        /// <summary>
        /// Верхняя граница технологического диапазона.
        /// </summary>
        public int TechnologicalRrangeMax
        {
            get { return GetCzgParameterValue(TechnologicalRrangeMaxParam); }
            set
            {
                if ((int)TechnologicalRrangeMaxParam == value) return;
                SetCzgParameterValue(TechnologicalRrangeMaxParam, value);
            }
        }

        /// <summary>
        /// Величина допустимой нестабильности в процентах или абсолютных единицах. 0 - неактивно.
        /// </summary>
        public int NonChangeControlDelta
        {
            get { return GetCzgParameterValue(NonChangeControlDeltaParam); }
            set
            {
                if ((int)NonChangeControlDeltaParam == value) return;
                SetCzgParameterValue(NonChangeControlDeltaParam, value);
            }
        }

        /// <summary>
        /// Параметры контроля неизменности значения доступны для измерений.
        /// </summary>
        public bool NonChangeControlParametersEnabled
        {
            get { return SignalClass == CycleSignalClass.Measurements; }
        }

        /// <summary>
        /// В течении последних NonChangeControlTime значений измеряемой величины, ее колебания не превышают NonChangeControlDelta %.
        /// </summary>
        public int NonChangeControlTime
        {
            get { return GetCzgParameterValue(NonChangeControlTimeParam); }
            set
            {
                if ((int)NonChangeControlTimeParam == value) return;
                SetCzgParameterValue(NonChangeControlTimeParam, value);
            }
        }

        /// <summary>
        /// Параметры контроля разницы между комплектами доступны для измерений.
        /// </summary>
        public bool DifferenceBetweenKitsParametersEnabled
        {
            // Comparing kits needs a second set, so the check is also off when TISyncMode is None,
            // even for measurements.
            get { return SignalClass == CycleSignalClass.Measurements && TISyncMode != TISyncMode.None; }
        }

        /// <summary>
        /// A value of 0 removes DifferenceBetweenSets from the required connection types, whatever
        /// DifferenceBetweenKitsTime holds.
        /// </summary>
        public int DifferenceBetweenKitsDelta
        {
            get { return GetCzgParameterValue(DifferenceBetweenKitsDeltaParam); }
            set
            {
                if ((int)DifferenceBetweenKitsDeltaParam == value) return;
                SetCzgParameterValue(DifferenceBetweenKitsDeltaParam, value);
            }
        }

        public int DifferenceBetweenKitsTime
        {
            get { return GetCzgParameterValue(DifferenceBetweenKitsTimeParam); }
            set
            {
                if ((int)DifferenceBetweenKitsTimeParam == value) return;
                SetCzgParameterValue(DifferenceBetweenKitsTimeParam, value);
            }
        }

        #endregion Основные поля
        

        #region Поля для работы с МЭК

        /// <summary>
        /// Выходной пакет GOOSE для контроля состояния
        /// </summary>
        private CZGParameter<OutGoosePacketSettings> StatusOutGoose_Param;

        /// <summary>
        /// Выходной пакет GOOSE для контроля достоверности
        /// </summary>
        private CZGParameter<OutGoosePacketSettings> InauthenticityOutGoose_Param;

        /// <summary>
        /// Сигнал МЭК для контроля состояния
        /// </summary>
        private CZGParameter<IecSignal> StatusIecSignal_Param;

        /// <summary>
        /// Сигнал МЭК для контроля достоверности
        /// </summary>
        private CZGParameter<IecSignal> InauthenticitIecSignal_Param;

        /// <summary>
        /// Входной элемент GOOSE для контроля состояния
        /// </summary>
        private CZGParameter<InGoosePacketDataEntry> StatusInGooseDataEntry_Param;

        /// <summary>
        /// Входной элемент GOOSE для контроля достоверности
        /// </summary>
        private CZGParameter<InGoosePacketDataEntry> inauthenticityInGooseDataEntry_Param;

        /// <summary>
        /// Выходной пакет GOOSE для контроля состояния
        /// </summary>
        public OutGoosePacketSettings StatusOutGoose
        {
            // The IEC block keeps two parallel channels, one for state and one for validity. Each
            // channel has an outgoing GOOSE packet, an IEC signal and an incoming GOOSE entry.
            // These settings are not consulted by the connection-type filter.
            get { return GetCzgParameterValue(StatusOutGoose_Param); }
            set { SetCzgParameterValue(StatusOutGoose_Param, value); }
        }

        /// <summary>
        /// Выходной пакет GOOSE для контроля достоверности
        /// </summary>
        public OutGoosePacketSettings InauthenticityOutGoose
        {
            get { return GetCzgParameterValue(InauthenticityOutGoose_Param); }
            set { SetCzgParameterValue(InauthenticityOutGoose_Param, value); }
        }

        /// <summary>
        /// Сигнал МЭК для контроля состояния
        /// </summary>
        public IecSignal StatusIecSignal
        {
            get { return GetCzgParameterValue(StatusIecSignal_Param); }
            set { SetCzgParameterValue(StatusIecSignal_Param, value); }
        }

        /// <summary>
        /// Сигнал МЭК для контроля достоверности
        /// </summary>
        public IecSignal InauthenticitIecSignal
        {
            get { return GetCzgParameterValue(InauthenticitIecSignal_Param); }
            set { SetCzgParameterValue(InauthenticitIecSignal_Param, value); }
        }

        /// <summary>
        /// Входной элемент GOOSE для контроля состояния
        /// </summary>
        public InGoosePacketDataEntry StatusInGooseDataEntry
        {
            get { return GetCzgParameterValue(StatusInGooseDataEntry_Param); }
            set { SetCzgParameterValue(StatusInGooseDataEntry_Param, value); }
        }

        /// <summary>
        /// Входной элемент GOOSE для контроля достоверности
        /// </summary>
        public InGoosePacketDataEntry InauthenticityInGooseDataEntry
        {
            get { return GetCzgParameterValue(inauthenticityInGooseDataEntry_Param); }
            set { SetCzgParameterValue(inauthenticityInGooseDataEntry_Param, value); }
        }

        #endregion Поля для работы с МЭК


        #region Поля, обьявленные не в CZG параметр, а в класс для понимания

        /// <summary>
        /// Пути к неиспользуемым сигналам подключения телесигналов. Enum телесигнала к FlatItem.LinkSignalPath
        /// </summary>
        public CzgList<CycleSignalsImosType> RemovedCycleSignalsImosTypes { get; set; }

        #endregion Поля, обьявленные не в CZG параметр, а в класс для понимания

        /// <summary>
        /// Очередность интерфейсных элементов
        /// </summary>
        public static readonly Dictionary<CycleSignalsImosType, int> SignalsOrder = new Dictionary<CycleSignalsImosType, int>()
        {
            {CycleSignalsImosType.Status0, 0},
            {CycleSignalsImosType.Inauthenticity0, 1},
            {CycleSignalsImosType.InvalidSignal, 2},
            {CycleSignalsImosType.SourceFailure, 3},
            {CycleSignalsImosType.PoorQuality, 4},
            {CycleSignalsImosType.OutOfRange, 5},
            {CycleSignalsImosType.NoChangeInValue, 6},
            {CycleSignalsImosType.DifferenceBetweenSets, 7},
            {CycleSignalsImosType.Status1, 8},
            {CycleSignalsImosType.Inauthenticity1, 9},
            {CycleSignalsImosType.Status2, 10},
            {CycleSignalsImosType.Inauthenticity2, 11},
            {CycleSignalsImosType.SettingPresetState, 12},
            {CycleSignalsImosType.RecordingLastValidState, 13},
            {CycleSignalsImosType.ManualStateSetting, 14},
        };

        /// <summary>
        /// Индекс сигнала в списке сигналов
        /// </summary>
        public virtual int IndexOfType
        {
            // Base value 0; derived types may override it to give their own position.
            get { return 0; }
        }

        /// <summary>
        /// Defaults matter for the filter: LastFix 0, every diagnostic off and ActionAfterFix
        /// ExtendFix. With these, a fresh signal keeps at most the state and sync types plus
        /// ManualStateSetting once ManualEnter is set.
        /// </summary>
        protected SettlementCycleSignal()
        {
            SignalNameParam = CreateLangStringParameter(String.Empty);
            SyncModeParam = CreateCzgParameter(TSSyncMode.None);
            ManualEnterParam = CreateCzgParameter(false);
            // The typed null cast picks the value overload with an explicit null initial value.
            // AllowSignal and ManualEnterSignal below use the parameterless overload instead.
            UnreliabilitySignalParameter = CreateCzgParameter((CzgImos2)null);
            SourceLinkParam = CreateCzgParameter(false);
            QualityFlagParam = CreateCzgParameter(false);
            LastFixParam = CreateCzgParameter(0);
            // With ExtendFix as the default, SettingPresetState is filtered out until another
            // action is chosen.
            ActionAfterFixParam = CreateCzgParameter(TSActionAfterFix.ExtendFix);
            AllowSignalParameter = CreateCzgParameter<CzgImos2>();
            ManualEnterSignalParameter = CreateCzgParameter<CzgImos2>();
            UnitParameter = CreateCzgParameter(string.Empty);
            ProcessingMethodParameter = CreateCzgParameter(ProcessingMethod.None);
            TimeIntervalParam = CreateCzgParameter<int>();
            TISyncModeParam = CreateCzgParameter(TISyncMode.None);
            TechnologicalRrangeEnableParam = CreateCzgParameter(false);
            TechnologicalRrangeMinParam = CreateCzgParameter(-9999);
            TechnologicalRrangeMaxParam = CreateCzgParameter(9999);
            NonChangeControlDeltaParam = CreateCzgParameter(0);
            NonChangeControlTimeParam = CreateCzgParameter(0);
            DifferenceBetweenKitsDeltaParam = CreateCzgParameter(0);
            DifferenceBetweenKitsTimeParam = CreateCzgParameter(0);
            SchemeElements_Parameter = CreateCzgParameter((CalculationBlockDataFrame)null);
            SlowLogicOutput_Parameter = CreateCzgParameter((CzgSlowLogicOutputItem)null);
            // This list holds the user's exclusions, not the computed set. It is applied on top of
            // the required types in GetSettlementCycleSignalsTypes.
            RemovedCycleSignalsImosTypes = CreateCZGSimpleList<CycleSignalsImosType>();

            // The IEC parameters are built directly with new rather than through the factory
            // methods used above.
            StatusOutGoose_Param = new CZGParameter<OutGoosePacketSettings>();
            StatusIecSignal_Param = new CZGParameter<IecSignal>();
            StatusInGooseDataEntry_Param = new CZGParameter<InGoosePacketDataEntry>();
            InauthenticityOutGoose_Param = new CZGParameter<OutGoosePacketSettings>();
            InauthenticitIecSignal_Param = new CZGParameter<IecSignal>();
            inauthenticityInGooseDataEntry_Param = new CZGParameter<InGoosePacketDataEntry>();
        }

        /// <summary>
        /// Получить название типа телесигнала в зависимости от его класса.
        /// </summary>
        /// <param name="type"> Тип сигнала. </param>
        /// <returns> Название типа телесигнала. </returns>
        public string GetSignalTypeName(CycleSignalsImosType type)
        {
            // Each of the 15 keys in SignalsOrder has a case here. Five of them (Status0, Status1,
            // Status2, RecordingLastValidState, ManualStateSetting) are worded as a state for
            // Signalization and as a value for any other class.
            switch (type)
            {
                case CycleSignalsImosType.InvalidSignal:
                    return Resources.CalculationCycleSignalsExtensions_Sign_of_non_overall;
                case CycleSignalsImosType.SourceFailure:
                    return Resources.CalculationCycleSignalsExtensions_Source_failure;
                case CycleSignalsImosType.PoorQuality:
                    return Resources.CalculationCycleSignalsExtensions_Poor_quality;
                case CycleSignalsImosType.Status0:
                    return SignalClass == CycleSignalClass.Signalization ? Resources.CalculationCycleSignalsExtensions_State : Resources.SettlementCycleSignal_GetSignalTypeName_0_Value;
                case CycleSignalsImosType.Inauthenticity0:
                    return Resources.CalculationCycleSignalsExtensions_Inauthenticity;
                case CycleSignalsImosType.Status1:
                    return SignalClass == CycleSignalClass.Signalization ? Resources.CalculationCycleSignalsExtensions_1_State : Resources.SettlementCycleSignal_GetSignalTypeName_1_Value;
                case CycleSignalsImosType.Inauthenticity1:
                    return Resources.CalculationCycleSignalsExtensions_1_Inauthenticity;
                case CycleSignalsImosType.Status2:
                    return SignalClass == CycleSignalClass.Signalization ? Resources.CalculationCycleSignalsExtensions_2_Status : Resources.SettlementCycleSignal_GetSignalTypeName_2_Value;
                case CycleSignalsImosType.Inauthenticity2:
                    return Resources.CalculationCycleSignalsExtensions_2_Inauthenticity;
                case CycleSignalsImosType.RecordingLastValidState:
                    return SignalClass == CycleSignalClass.Signalization ? Resources.CalculationCycleSignalsExtensions_Recording_the_last_valid_state : Resources.SettlementCycleSignal_GetSignalTypeName_2_Fixing_the_last_reliable_value;
                case CycleSignalsImosType.SettingPresetState:
                    return Resources.CalculationCycleSignalsExtensions_Setting_a_Preset_State;
                case CycleSignalsImosType.ManualStateSetting:
                    return SignalClass == CycleSignalClass.Signalization ? Resources.CalculationCycleSignalsExtensions_Manual_state_setting : Resources.SettlementCycleSignal_GetSignalTypeName_2_Manual_value_setting;
                case CycleSignalsImosType.OutOfRange:
                    return Resources.SettlementCycleSignal_GetSignalTypeName_0_Out_of_range;
                case CycleSignalsImosType.NoChangeInValue:
                    return Resources.SettlementCycleSignal_GetSignalTypeName_0_immutable_value;
                case CycleSignalsImosType.DifferenceBetweenSets:
                    return Resources.SettlementCycleSignal_GetSignalTypeName_0_The_difference_between_the_sets;
                default:
                    // Any enum value outside the handled set throws ArgumentOutOfRangeException
                    // carrying the offending value.
                    throw new ArgumentOutOfRangeException("type", type, Resources.TelealarmTypeExtensions_Unknown_signal_type);
            }
        }

        /// <summary>
        /// Restores a type to the effective set. The Contains check makes a call for a type that is
        /// not excluded a no-op.
        /// </summary>
        public void RemoveFromRemovedType(CycleSignalsImosType type)
        {
            if (RemovedCycleSignalsImosTypes.Contains(type))
                RemovedCycleSignalsImosTypes.Remove(type);
        }

        /// <summary>
        /// The Contains check keeps the exclusion list free of duplicates, so one
        /// RemoveFromRemovedType call fully restores a type.
        /// </summary>
        public void AddToRemovedType(CycleSignalsImosType type)
        {
            if (!RemovedCycleSignalsImosTypes.Contains(type))
                RemovedCycleSignalsImosTypes.Add(type);
        }

        /// <summary>
        /// Returns the required types minus the user's exclusions. An excluded type that is not
        /// required anyway is simply skipped.
        /// </summary>
        public List<CycleSignalsImosType> GetSettlementCycleSignalsTypes()
        {
            // Each call gets a fresh list from ToList in the helper, so removing items here never
            // touches SignalsOrder.
            var signalsTypes = GetRequiredSettlementCycleSignalsTypes();
            foreach (var imosType in RemovedCycleSignalsImosTypes)
            {
                if (signalsTypes.Contains(imosType))
                    signalsTypes.Remove(imosType);
            }
            return signalsTypes;
        }

        /// <summary>
        /// Works by subtraction: it starts from every key of SignalsOrder and removes each type
        /// whose feature is unavailable or unconfigured. The result depends on the signal's current
        /// settings and on the owning cycle's sync switch.
        /// </summary>
        public List<CycleSignalsImosType> GetRequiredSettlementCycleSignalsTypes()
        {
            var signalsTypes = SignalsOrder.Keys.ToList();
            // Only a receiving signal has a source type; every other derived type is treated as
            // none, and so never counts as GOOSE.
            var sourceSignalType = (this as ReceivingSettlementCycleSignal)?.SourceSignalType ?? TelealarmType.none;

            // If either owner is missing, the comparison with true yields false, and the signal is
            // treated as unsynchronised. SettlementCycle itself is not null-checked.
            var synch = Owner?.Owner?.SettlementCycle.SyncEnabled == true;
            // Precedence groups this as four alternatives, the last being "LastFix not enabled and
            // source not GOOSE". For example, take a synchronised measurement with TISyncMode set,
            // no diagnostics and a non-GOOSE source. The first three alternatives are false and
            // the fourth is true, so Status0 and Inauthenticity0 are dropped.
            if (!synch || SignalClass == CycleSignalClass.Signalization && SyncMode == TSSyncMode.None
                     || SignalClass == CycleSignalClass.Measurements && TISyncMode == TISyncMode.None
                     || !LastFixEnabled 
                     && sourceSignalType != TelealarmType.GOOSE)
            {
                signalsTypes.Remove(CycleSignalsImosType.Status0);
                signalsTypes.Remove(CycleSignalsImosType.Inauthenticity0);
            }
            // The option must be available and a signal must be assigned; either missing drops
            // InvalidSignal.
            if (!UnreliabilitySignalEnabled || UnreliabilitySignal == null)
                signalsTypes.Remove(CycleSignalsImosType.InvalidSignal);
            if (!SourceLinkEnabled || SourceLink == false)
                signalsTypes.Remove(CycleSignalsImosType.SourceFailure);
            if (!QualityFlagEnabled || QualityFlag == false)
                signalsTypes.Remove(CycleSignalsImosType.PoorQuality);
            if (!TechnologicalRrangeParametersEnabled || TechnologicalRrangeEnable == false)
                signalsTypes.Remove(CycleSignalsImosType.OutOfRange);
            // Both the time and the delta must be non-zero. This is the same test LastFixEnabled
            // uses for this diagnostic.
            if (!NonChangeControlParametersEnabled || NonChangeControlTime == 0 || NonChangeControlDelta == 0)
                signalsTypes.Remove(CycleSignalsImosType.NoChangeInValue);
            if (!DifferenceBetweenKitsParametersEnabled || DifferenceBetweenKitsDelta == 0)
                signalsTypes.Remove(CycleSignalsImosType.DifferenceBetweenSets);
            // Unlike the Status0 test above, this one has no LastFix or GOOSE clause. In the
            // example above, Status1 and Inauthenticity1 therefore stay while Status0 and
            // Inauthenticity0 go.
            if (!synch || SignalClass == CycleSignalClass.Signalization && SyncMode == TSSyncMode.None
                     || SignalClass == CycleSignalClass.Measurements && TISyncMode == TISyncMode.None)
            {
                signalsTypes.Remove(CycleSignalsImosType.Status1);
                signalsTypes.Remove(CycleSignalsImosType.Inauthenticity1);
            }
            // Status2 depends only on the option being available, not on an unreliability signal
            // being assigned as InvalidSignal requires.
            if (!UnreliabilitySignalEnabled)
                signalsTypes.Remove(CycleSignalsImosType.Status2);
            if (!LastFixEnabled)
                signalsTypes.Remove(CycleSignalsImosType.Inauthenticity2);
            // With ActionAfterFix enabled, this test and the next one are mutually exclusive.
            // ExtendFix keeps RecordingLastValidState, while any other action keeps
            // SettingPresetState.
            if (!ActionAfterFixEnabled || ActionAfterFix == TSActionAfterFix.ExtendFix)
                signalsTypes.Remove(CycleSignalsImosType.SettingPresetState);
            // When LastFix is enabled but ActionAfterFix is not, as for measurements,
            // RecordingLastValidState is kept and SettingPresetState was already removed above.
            if (!LastFixEnabled || ActionAfterFixEnabled && ActionAfterFix != TSActionAfterFix.ExtendFix)
                signalsTypes.Remove(CycleSignalsImosType.RecordingLastValidState);
            // The manual setting type follows ManualEnter alone; AllowSignal and ManualEnterSignal
            // are not checked here.
            if (!ManualEnter)
                signalsTypes.Remove(CycleSignalsImosType.ManualStateSetting);

            return signalsTypes;
        }
    }
}
