/*
 * Defines the measurement entries that point at a protection's inputs, outputs or measurings, or
 * at a switch phase, and the algorithms that load and save a CZGCallIzmList as numbered elements
 * with up to four integer parameters. Each protection entry reports an IzmIndex. The saver writes
 * that index one-based, adding one more for outputs, and the loader subtracts the same offsets
 * before calling the list's Add methods. For input entries, the index is a position in a sequence
 * of slots over the protection's bound inputs and phases. The IzmIndex getter and the index-taking
 * constructor must walk these slots identically for a save and load to restore the same input,
 * phase and measuring type.
 */
using System;
using System.Globalization;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Protects
{
    //Измерения защиты для входа
    [Serializable]
    public class CzgProtectInputCallIzm : CZGProtectCallIzm
    {
        public ICzgParameter<CzgCallIzmVectorModuleUnitType> ProtectInputModuleUnitType_Param { get; private set; }
        
        public override int IzmIndex
        {
            get
            {
                // Slots are counted in input-list order, and only inputs with a Binding count. For
                // example, a bound three-phase VectorOrAvarage input gives slots 0 to 5 (phase 0
                // angle 0 and frequency 1, phase 1 angle 2 and frequency 3, phase 2 angle 4 and
                // frequency 5), and a following bound single-phase Vector input gives slot 6. The
                // first slot matching this entry's input, phase and measuring type is returned.
                int index = 0;
                foreach (CZGProtectInput input in Protect.InputList)
                {
                    if (input.Binding != null)
                    {
                        if (Protect.ProtectType == CZGProtectType.Protect)
                        {
                            //Для входов защиты
                            int phasesCount = (input.PhaseUsing == ProtectInputPhaseUsingType.Three) ? 3 : 1;
                            for (int phaseIndex = 0; phaseIndex < phasesCount; phaseIndex++)
                            {
                                // VectorOrAvarage passes both tests, so it adds an angle slot and
                                // then a frequency slot per phase; Vector gives only the angle and
                                // Avarage only the frequency.
                                if (input.LZGProtectInput.BindVectorType == ProtectInputBindVectorType.Vector || input.LZGProtectInput.BindVectorType == ProtectInputBindVectorType.VectorOrAvarage)
                                {
                                    if (ProtectInput == input && ProtectInputPhaseIndex == phaseIndex && MeasuringType == CzgCallIzmVectorMeasuringType.ModuleAngle)
                                    {
                                        return index;
                                    }
                                    index++;
                                }
                                if (input.LZGProtectInput.BindVectorType == ProtectInputBindVectorType.Avarage || input.LZGProtectInput.BindVectorType == ProtectInputBindVectorType.VectorOrAvarage)
                                {
                                    if (ProtectInput == input && ProtectInputPhaseIndex == phaseIndex && MeasuringType == CzgCallIzmVectorMeasuringType.ModuleFrequency)
                                    {
                                        return index;
                                    }
                                    index++;
                                }
                            }
                        }
                        else
                        {
                            //Для входов reacting body
                            CZGReactingBody reactingBody = (CZGReactingBody)Protect;
                            // Here the phase count comes from the reacting body type (three for
                            // TRO and TROF), not from the input's PhaseUsing.
                            int phasesCount = (reactingBody.ROType == CZGReactingBodyType.TRO || reactingBody.ROType == CZGReactingBodyType.TROF) ? 3 : 1;
                            for (int phaseIndex = 0; phaseIndex < phasesCount; phaseIndex++)
                            {
                                // Exactly one slot per phase: frequency when the bound vector is
                                // of Average type, angle otherwise.
                                if (input.Binding.VectorType != CZGVectorType.Average)
                                {
                                    if (ProtectInput == input && ProtectInputPhaseIndex == phaseIndex && MeasuringType == CzgCallIzmVectorMeasuringType.ModuleAngle)
                                    {
                                        return index;
                                    }
                                    index++;
                                }
                                else
                                {
                                    if (ProtectInput == input && ProtectInputPhaseIndex == phaseIndex && MeasuringType == CzgCallIzmVectorMeasuringType.ModuleFrequency)
                                    {
                                        return index;
                                    }
                                    index++;
                                }
                            }
                        }
                    }
                }
                // -1 when no slot matches, for instance once the referenced input has lost its
                // Binding.
                return -1;
            }
        }
        
        public CZGProtectInput ProtectInput { get; private set; }
        
        public int ProtectInputPhaseIndex { get; private set; }

        public CzgCallIzmVectorMeasuringType MeasuringType { get; private set; }

        public CzgCallIzmVectorModuleUnitType ProtectInputModuleUnitType
        {
            get { return GetCzgParameterValue(ProtectInputModuleUnitType_Param); }
            set { SetCzgParameterValue(ProtectInputModuleUnitType_Param, value); }
        }

        /// <summary>
        /// The base receives the protection that owns the input, reached through the input list's
        /// owner.
        /// </summary>
        public CzgProtectInputCallIzm(CZGCallIzmList owner, CZGProtectInput protectInput, int protectInputPhaseIndex, CzgCallIzmVectorMeasuringType measuringType) 
            : base(owner, protectInput.Owner.Owner, CZGProtectCallIzmType.ProtectInput)
        {
            ProtectInputModuleUnitType_Param = CreateCzgParameter(CzgCallIzmVectorModuleUnitType.Absolute);
            ProtectInput = protectInput;
            ProtectInputPhaseIndex = protectInputPhaseIndex;
            MeasuringType = measuringType;
        }

        /// <summary>
        /// Works the reverse way from IzmIndex: it walks the same slots and stops at measureIndex,
        /// taking the input, phase and measuring type from that slot. The loader calls it with the
        /// saved value minus one. If measureIndex matches no slot, ProtectInput stays null, the
        /// phase stays 0 and MeasuringType keeps its default.
        /// </summary>
        public CzgProtectInputCallIzm(CZGCallIzmList owner, CZGProtect protect, int measureIndex) 
            : base(owner, protect, CZGProtectCallIzmType.ProtectInput)
        {
            ProtectInputModuleUnitType_Param = CreateCzgParameter(CzgCallIzmVectorModuleUnitType.Absolute);
            int index = 0;
            foreach (CZGProtectInput input in protect.InputList)
            {
                if (input.Binding != null)
                {
                    if (protect.ProtectType == CZGProtectType.Protect)
                    {
                        //Для входов защиты
                        int phasesCount = (input.PhaseUsing == ProtectInputPhaseUsingType.Three) ? 3 : 1;
                        for (int phaseIndex = 0; phaseIndex < phasesCount; phaseIndex++)
                        {
                            if (input.LZGProtectInput.BindVectorType == ProtectInputBindVectorType.Vector || input.LZGProtectInput.BindVectorType == ProtectInputBindVectorType.VectorOrAvarage)
                            {
                                if (index == measureIndex)
                                {
                                    ProtectInput = input;
                                    ProtectInputPhaseIndex = phaseIndex;
                                    MeasuringType = CzgCallIzmVectorMeasuringType.ModuleAngle;
                                    return;
                                }
                                index++;
                            }
                            if (input.LZGProtectInput.BindVectorType == ProtectInputBindVectorType.Avarage || input.LZGProtectInput.BindVectorType == ProtectInputBindVectorType.VectorOrAvarage)
                            {
                                if (index == measureIndex)
                                {
                                    ProtectInput = input;
                                    ProtectInputPhaseIndex = phaseIndex;
                                    MeasuringType = CzgCallIzmVectorMeasuringType.ModuleFrequency;
                                    return;
                                }
                                index++;
                            }
                        }
                    }
                    else
                    {
                        //Для входов reacting body
                        CZGReactingBody reactingBody = (CZGReactingBody)protect;
                        int phasesCount = (reactingBody.ROType == CZGReactingBodyType.TRO || reactingBody.ROType == CZGReactingBodyType.TROF) ? 3 : 1;
                        for (int phaseIndex = 0; phaseIndex < phasesCount; phaseIndex++)
                        {
                            if (input.Binding.VectorType != CZGVectorType.Average)
                            {
                                if (index == measureIndex)
                                {
                                    ProtectInput = input;
                                    ProtectInputPhaseIndex = phaseIndex;
                                    MeasuringType = CzgCallIzmVectorMeasuringType.ModuleAngle;
                                    return;
                                }
                                index++;
                            }
                            else
                            {
                                if (index == measureIndex)
                                {
                                    ProtectInput = input;
                                    ProtectInputPhaseIndex = phaseIndex;
                                    MeasuringType = CzgCallIzmVectorMeasuringType.ModuleFrequency;
                                    return;
                                }
                                index++;
                            }
                        }
                    }
                }
            }
        }
    }

    //Измерение по выходу защиты
    [Serializable]
    public class CzgProtectOutputCallIzm : CZGProtectCallIzm
    {
        public CZGProtectOutput ProtectOutput { get; private set; }

        /// <summary>
        /// Показывает, что данное измерение относится к специальному измерению "Срабатывание" (все) защиты
        /// </summary>
        public bool Pluses { get; private set; }

        public override int IzmIndex
        {
			// The entry for all operations has no output and reports -1. The saver writes it as 1
			// and an output with Index 0 as 2, and the loader maps both back.
			get { return Pluses ? -1 : ProtectOutput.Index; }
        }

        public CzgProtectOutputCallIzm(CZGCallIzmList owner, CZGProtectOutput protectOutput)
            : base(owner, protectOutput.Owner.Owner, CZGProtectCallIzmType.ProtectOutput)
        {
            ProtectOutput = protectOutput;
        }

        /// <summary>
        /// Creates the all-operations entry; ProtectOutput stays null, and IzmIndex never reads it
        /// because Pluses is checked first.
        /// </summary>
        public CzgProtectOutputCallIzm(CZGCallIzmList owner, CZGProtect protect)
            : base(owner, protect, CZGProtectCallIzmType.ProtectOutput)
        {
           Pluses = true;
        }
    }

    //Измерения защиты
    [Serializable]
    public class CzgProtectMeasuringCallIzm : CZGProtectCallIzm
    {
        public CZGProtectMeasuring ProtectMeasuring { get; private set; }

        public override int IzmIndex
        {
			// Uses the measuring's position in MeasuringList directly; it is saved as Index + 1.
			get { return ProtectMeasuring.Index; }
        }

        public CzgProtectMeasuringCallIzm(CZGCallIzmList owner, CZGProtectMeasuring protectMeasuring)
            : base(owner, protectMeasuring.Owner.Owner, CZGProtectCallIzmType.ProtectMeasuring)
        {
            ProtectMeasuring = protectMeasuring;
        }
    }

    //Измерения выключателей
    [Serializable]
    public class CzgSwitchResourceCallIzm : CZGCallIzm
    {
        public ICzgParameter<SwitchCallIzmCurrentMeasuringUnit> CurrentMeasuringUnit_Param { get; private set; }
        
        public override int IzmIndex
        {
			// Switch entries have no protection-relative index, and the saver writes only their
			// type parameter.
			get { return -1; }
        }

        public Melrevio.CZGLib.CZG.Switch.CZGSwitch Switch { get; private set; }

        public Melrevio.CZGLib.CZG.Switch.CZGSwitchPhase SwitchPhase { get; private set; }

        public SwitchCallIzmType SwitchCallIzmType { get; private set; }

		public int PointIndex { get; private set; }

        public SwitchCallIzmCurrentMeasuringUnit CurrentMeasuringUnit
        {
            get { return GetCzgParameterValue(CurrentMeasuringUnit_Param); }
            set { SetCzgParameterValue(CurrentMeasuringUnit_Param, value); }
        }

        public CzgSwitchResourceCallIzm(CZGCallIzmList owner, Melrevio.CZGLib.CZG.Switch.CZGSwitchPhase switchPhase, SwitchCallIzmType switchCallIzmType, int pointIndex)
            : base(owner, CZGCallIzmType.SwitchResource)
        {
            SwitchPhase = switchPhase;
            // The switch is read from the phase, so switchPhase must be non-null.
            Switch = switchPhase.OwningSwitch;
            SwitchCallIzmType = switchCallIzmType;
			PointIndex = pointIndex;
            CurrentMeasuringUnit_Param = CreateCzgParameter(SwitchCallIzmCurrentMeasuringUnit.Nominal);
        }

        /// <summary>
        /// A plain resource measurement with no point, marked by PointIndex -1.
        /// </summary>
        public CzgSwitchResourceCallIzm(CZGCallIzmList owner, Melrevio.CZGLib.CZG.Switch.CZGSwitchPhase switchPhase)
            : this(owner, switchPhase, SwitchCallIzmType.Resource, -1)
        {
        }
    }

    //Список CZGCallIzm
    //Десериализация класса CZGCallIzmList
    internal class CZGCallIzmLoadAlgorithm : CzgElementListComponentLoadAlgorithm<CZGCallIzmList, CZGCallIzm>
    {
        /// <summary>
        /// Empty because CreateElements reads every parameter while it creates the elements.
        /// </summary>
        protected override void LoadElementData(IETALReader czgLoader, string componentName, string elementKey, CZGCallIzm element)
        {
        }

        protected override void CreateElements(IETALReader czgLoader, string componentName, CZGCallIzmList component)
        {
            // Vectors and protections are looked up by index in components of the same owner, so
            // those lists must already hold their elements.
            CZGCallIzmList callIzmList = component;
            //Список векторов для добавления измерений аналоговых сигналов
            var vectorList = callIzmList.Owner.GetComponent<CZGVectorList>();
            //Список защит для получения ссылок на защиту
            var protectList = callIzmList.Owner.GetComponent<CZGProtectList>();
            
            //Чтение CZGCallIzm
            int callIzmCount = czgLoader.GetElementsCount(componentName);
            // Element keys are one-based ordinals formatted with the invariant culture, so they
            // run from "1" to the count on any machine culture.
            for (int i = 0; i < callIzmCount; i++)
            {
                //Номер-НАиМЕнование очередного измерения
                string elementName = (i + 1).ToString(CultureInfo.InvariantCulture);
                // Parameter 0 holds the entry type; any type other than Analog or Protect creates
                // nothing for that element.
                CZGCallIzmType callIzmType = (CZGCallIzmType) czgLoader.ReadElementParameterAsInt(componentName, elementName, 0, 0);
                //Если измерение аналогового сигнала
                if (callIzmType == CZGCallIzmType.Analog)
                {
                    //Получение индекса сигнала из параметра
                    int vectorIndex = czgLoader.ReadElementParameterAsInt(componentName, elementName, 1, 0) - 1;
                    // The stored vector number is one-based. After subtracting one it must lie in
                    // 0 to Count - 1, so a stored 0 or a number above the list size aborts the
                    // load.
                    if (vectorIndex < 0 || vectorIndex >= vectorList.Count)
                    {
                        throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, elementName, 1, string.Empty);
                    }
                    CZGVector vector = vectorList[vectorIndex];
                    callIzmList.AddAnalogCallIzm(vector);
                }
                    //Если измерение защиты
                else if (callIzmType == CZGCallIzmType.Protect)
                {
                    //Получение индекса защиты из параметра
                    int protectIndex = czgLoader.ReadElementParameterAsInt(componentName, elementName, 1, 0) - 1;
                    if (protectIndex < 0 || protectIndex >= protectList.Count)
                    {
                        throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, elementName, 1, Resources.CZGCallIzmLoadAlgorithm_CreateElements_Неверный_номер_защиты_);
                    }
                    CZGProtect protect = protectList[protectIndex];
                    //Чтение типа измерения
                    CZGProtectCallIzmType usageIndex = (CZGProtectCallIzmType)czgLoader.ReadElementParameterAsInt(componentName, elementName, 2, 0);
                    //Чтение параметра измерения
                    int param = czgLoader.ReadElementParameterAsInt(componentName, elementName, 3, 0) - 1;
                    //Если измерение входа защиты
                    if (usageIndex == CZGProtectCallIzmType.ProtectInput)
                    {
                        // param is the saved value minus one and goes straight to the slot-walking
                        // constructor, which resolves it against the protection's current bound
                        // inputs.
                        callIzmList.AddProtectInputCallIzm(protect, param);
                    }
                    //Если измерение параметра защиты, то "3-й параметр" - индекс параметра защиты
                    else if (usageIndex == CZGProtectCallIzmType.ProtectMeasuring)
                    {
                        //Получение ссылки на параметр защиты
                        if (param < 0 || !(param < protect.MeasuringList.Count))
                            throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, elementName, 3, Resources.CZGCallIzmLoadAlgorithm_CreateElements_Неверный_номер_измерения_защиты_);
                        // param indexes MeasuringList directly, matching the saver's Index + 1.
                        callIzmList.AddProtectCallIzm(protect.MeasuringList[param]);
                    }
                    //Если измерение выхода защиты, то "3-й параметр" - индекс выхода защиты (при "0" - "все срабатывания")
                    else if (usageIndex == CZGProtectCallIzmType.ProtectOutput)
                    {
                        // Outputs carry one more offset: a stored 1 means the all-operations
                        // entry, and a stored n of 2 or more means output n - 2. For example, a
                        // stored 3 gives param 2 and outputIndex 1.
                        if (param == 0)
                        {
                            callIzmList.AddProtectOuputPlusesCallIzm(protect);
                        }
                        else
                        {
                            int outputIndex = param - 1;
                            if (outputIndex < 0 || outputIndex >= protect.OutputList.Count)
                            {
                                throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, elementName, 3, Resources.CZGCallIzmLoadAlgorithm_CreateElements_Неверый_номер_выхода_защиты_);
                            }
                            callIzmList.AddProtectCallIzm(protect.OutputList[outputIndex]);
                        }
                    }
                }
			}//for (int i = 0; i < callIzmCount; i++)

            // Resets change tracking, so a freshly loaded list is not reported as modified.
            callIzmList.AcceptChanges();
        }
    }
    
    //Сериализация класса CZGCallIzmList
    internal class CZGCallIzmSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CZGCallIzmList, CZGCallIzm>
    {
        /// <summary>
        /// Parameter 0 is always the type. Analog adds the one-based vector number. Protect adds
        /// the one-based protection number, the protection entry type and the shifted IzmIndex.
        /// Other types get nothing more.
        /// </summary>
        protected override void SaveElementData(IETALElementWriter elementWriter, CZGCallIzm element)
        {
            IETALWriter czgWriter = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string currentElementName = elementWriter.ElementKey;

            CZGCallIzm writeCallIzm = element;
            czgWriter.WriteElementParameter(sectionName, currentElementName, 0, (int)writeCallIzm.CallIzmType);
            if (writeCallIzm.CallIzmType == CZGCallIzmType.Analog)
            {
                //Параметр: {Индекс вектора}
                CZGAnalogCallIzm czgCallIzm = (CZGAnalogCallIzm) writeCallIzm;
                czgWriter.WriteElementParameter(sectionName, currentElementName, 1, czgCallIzm.Vector.Index + 1);
            }
            else if (writeCallIzm.CallIzmType == CZGCallIzmType.Protect)
            {
                //Параметры: {Индекс защиты; Номер использования (см. CzgCallIzmUsageIndex); Индекс параметра использования}
                CZGProtectCallIzm czgCallIzm = (CZGProtectCallIzm) writeCallIzm;
				int protectIndex = czgCallIzm.Protect.Index;
				int izmIndex = czgCallIzm.IzmIndex;
				//Если выход
				if (czgCallIzm.ProtectCallIzmType == CZGProtectCallIzmType.ProtectOutput)
				{
					// Outputs are shifted one further, so the all-operations entry (-1) is stored
					// as 1 and output 0 as 2.
					izmIndex++;
				}
                czgWriter.WriteElementParameter(sectionName, currentElementName, 1, protectIndex + 1);
                czgWriter.WriteElementParameter(sectionName, currentElementName, 2, (int)czgCallIzm.ProtectCallIzmType);
                // An input entry whose IzmIndex is -1 is written as 0, which the loader turns back
                // into measureIndex -1.
                czgWriter.WriteElementParameter(sectionName, currentElementName, 3, izmIndex + 1);
            }
        }
    }
}
