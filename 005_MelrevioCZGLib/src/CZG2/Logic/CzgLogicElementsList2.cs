/*
 * Keeps a device's logic elements in a single list and raises events when elements are added,
 * removed, change type or change a setting value. Elements are split by their IsFlex flag: each
 * Get method filters by concrete type and takes only non-flex elements, its GetFlex twin takes
 * only flex ones, and GetAnalogConstants takes both. Loading first creates each element from the
 * numeric code in file parameter 0, then fills in its name, linked protection, changeability and
 * settings. ProtectList must already have its elements created at that point. Saving writes the
 * same layout: code, name, one-based protection number, changeability, two "r" markers, the
 * setting count, then the settings from parameter 7.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Logic
{
    /// <summary>
    /// Список логических элементов устройства.
    /// Примечание: не содержит список logic reset.
    /// </summary>
    [Serializable]
    public class CzgLogicElementsList2 : CzgElementListComponent2<CzgLogicElement2>
    {
        public const string _ComponentName = "LE";
        public override string ComponentName { get { return _ComponentName; } }

        public CzgLogicElementsList2(CzgConfig2 owner) : base(owner) { }

        /// <summary>
        /// Добавляет логический элемент в список.
        /// </summary>
        /// <param name="logicElement">Добавляемый логический элемент.</param>
        public void Add(CzgLogicElement2 logicElement)
        {
            // The event is raised after the element is in the list, so handlers can already find
            // it there.
            base.Add(logicElement);
            OnLogicElementAdded(logicElement);
        }

        public void Insert(int index, CzgLogicElement2 logicElement)
        {
            base.Insert(index, logicElement);
            OnLogicElementAdded(logicElement);
        }

        /// <summary>
        /// A flex element still used by flex logic stays in the list and only has IsUseInFlexLogic
        /// cleared. LogicElementRemoved is raised in both cases.
        /// </summary>
        public void Remove(CzgLogicElement2 logicElement)
        {
            if (logicElement.IsFlex && logicElement.IsUseInFlexLogic)
            {
                logicElement.IsUseInFlexLogic = false;
            }
            else
                base.Remove(logicElement);
            OnLogicElementRemoved(logicElement);
        }

        /// <summary>
        /// Only reorders the list; neither LogicElementAdded nor LogicElementRemoved is raised.
        /// </summary>
        public void Move(int newIndex, CzgLogicElement2 logicElement)
        {
            MoveTo(newIndex, logicElement);
        }

        public void RemoveAll(Predicate<CzgLogicElement2> match)
        {
            // Removals are wrapped in one batch, and the finally block ends the batch even if
            // match or Remove throws.
            this.BeginBatchChanging();
            try
            {
                // ToList takes a snapshot first, because Remove changes the collection and would
                // break an enumeration that is still running.
                foreach (CzgLogicElement2 logicElement in this.Where(item => match(item)).ToList())
                {
                    this.Remove(logicElement);
                }
            }
            finally
            {
                this.EndBatchChanging();
            }
        }

        /// <summary>
        /// Covers both DelayType.Work and DelayType.Return delays. Like the other getters, it
        /// returns an array copy that does not follow later list changes.
        /// </summary>
        public IList<CzgLogicElement2> GetDTs()
        {
            return this.OfType<Delay>()
                .Where(delay => !delay.IsFlex).ToArray();
        }

        public IList<CzgLogicElement2> GetAnalogConstants()
        {
            // Unlike the other getters, this one applies no IsFlex filter.
            return this.OfType<AnalogConstant>().ToArray();
        }

        public IList<CzgLogicElement2> GetProgramLinings()
        {
            return this.OfType<ProgramLining>()
                .Where(pl => !pl.IsFlex).ToArray();
        }

        public IList<CzgLogicElement2> GetCounters()
        {
            return this.OfType<Counter>()
                .Where(counter => !counter.IsFlex).ToArray();
        }

        public IList<CzgLogicElement2> GetMonostableConstants()
        {
            // Only NotInterrupted monostables; the interrupted ones come from the method below.
            return this.OfType<MonostableConstant>()
                .Where(item => !item.IsFlex && item.MonostableConstantType == MonostableConstantType.NotInterrupted).ToArray();
        }

        public IList<CzgLogicElement2> GetMonostableConstantInterruptedList()
        {
            return this.OfType<MonostableConstant>()
                .Where(item => !item.IsFlex && item.MonostableConstantType == MonostableConstantType.Interrupted).ToArray();
        }

        public IList<PulseGenerator> GetPulseGenerators()
        {
            return this.OfType<PulseGenerator>()
                .Where(pulseGen => !pulseGen.IsFlex).ToArray();
        }

        public IList<ChRom> GetChroms()
        {
            return this.OfType<ChRom>()
                .Where(chrom => !chrom.IsFlex).ToArray();
        }
    

        public IList<Trigger> GetTriggers()
        {
            // Includes both FTrig and RTrig triggers.
            return this.OfType<Trigger>()
                .Where(trig => !trig.IsFlex).ToArray();
        }

        public IList<Trigger> GetFlexTriggers()
        {
            return this.OfType<Trigger>()
                .Where(trig => trig.IsFlex).ToArray();
        }

        public IList<CzgLogicElement2> GetFlexDTs()
        {
            return this.OfType<Delay>()
                .Where(delay => delay.IsFlex).ToArray();
        }

        public IList<CzgLogicElement2> GetFlexProgramLinings()
        {
            return this.OfType<ProgramLining>()
                .Where(pl => pl.IsFlex).ToArray();
        }

        public IList<CzgLogicElement2> GetFlexCounters()
        {
            return this.OfType<Counter>()
                .Where(counter => counter.IsFlex).ToArray();
        }

        public IList<CzgLogicElement2> GetFlexMonostableConstants()
        {
            return this.OfType<MonostableConstant>()
                .Where(item => item.IsFlex && item.MonostableConstantType == MonostableConstantType.NotInterrupted).ToArray();
        }

        public IList<CzgLogicElement2> GetFlexMonostableConstantInterruptedList()
        {
            return this.OfType<MonostableConstant>()
                .Where(item => item.IsFlex && item.MonostableConstantType == MonostableConstantType.Interrupted).ToArray();
        }

        public IList<PulseGenerator> GetFlexPulseGenerators()
        {
            return this.OfType<PulseGenerator>()
                .Where(pulseGen => pulseGen.IsFlex).ToArray();
        }

        public IList<ChRom> GetFlexChroms()
        {
            return this.OfType<ChRom>()
                .Where(chrom => chrom.IsFlex).ToArray();
        }


        /// <summary>
        /// The class is [Serializable], so the event's backing field is marked NonSerialized to
        /// keep subscribers out of serialized data.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgLogicElement2>> LogicElementAdded;

        protected virtual void OnLogicElementAdded(CzgLogicElement2 logicElement)
        {
            // Copying the handler to a local keeps the null check and the call on the same
            // delegate, even if a subscriber detaches in between.
            var handler = LogicElementAdded;
            if (handler != null) handler(this, new CzgElementEventArgs<CzgLogicElement2>(logicElement));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgLogicElement2>> LogicElementRemoved;

        protected virtual void OnLogicElementRemoved(CzgLogicElement2 logicElement)
        {
            var handler = LogicElementRemoved;
            if (handler != null) handler(this, new CzgElementEventArgs<CzgLogicElement2>(logicElement));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgLogicElement2>> LogicElementTypeChanged;

        /// <summary>
        /// Protected internal, so code elsewhere in the assembly can raise the event.
        /// </summary>
        protected internal virtual void OnLogicElementTypeChanged(CzgLogicElement2 logicElement)
        {
            var handler = LogicElementTypeChanged;
            if (handler != null) handler(this, new CzgElementEventArgs<CzgLogicElement2>(logicElement));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgLogicElement2>> LogicElementSettingValueChanged;

        protected internal virtual void OnLogicElementSettingValueChanged(CzgLogicElement2 logicElement)
        {
            var handler = LogicElementSettingValueChanged;
            if (handler != null) handler(this, new CzgElementEventArgs<CzgLogicElement2>(logicElement));
        }

        /// <summary>
        /// Создает логический элемент заданного типа 
        /// </summary>
        public static CzgLogicElement2 CreateLogicElementByCode(int logicElementCode)
        {
            // Maps file codes to element types. For example, code 5 gives an Interrupted
            // MonostableConstant and code 9 gives an RTrig Trigger. Any code outside 0 to 10 gives
            // null, which the load algorithm turns into an exception.
            switch (logicElementCode)
            {
                case 0:
                    return new Delay(DelayType.Work);
                case 1:
                    return new Delay(DelayType.Return);
                case 2:
                    return new Counter();
                case 3:
                    return new MonostableConstant(MonostableConstantType.NotInterrupted);
                case 4:
                    return new ProgramLining();
                case 5:
                    return new MonostableConstant(MonostableConstantType.Interrupted);
                case 6:
                    return new PulseGenerator();
                case 7:
                    return new ChRom();
                case 8:
                    return new Trigger(TriggerType.FTrig);
                case 9:
                    return new Trigger(TriggerType.RTrig);
                case 10:
                    return new AnalogConstant(0);
            }
            return null;
        }

        #region Методы расчета флажка загрузки в устройство
        /// <summary>
        /// Получить состояние, нужен ли рестарт устройства после загрузки.
        /// </summary>
        /// <returns>true - требуется рестарт, false в ином случае.</returns>
        public bool IsNeedRestartAfterUpdateConfig
        {
            // True if any element's name or description parameter has changed, or if any ChRom,
            // flex or not, has a changed DeadLevelCount, NMax, NMin or NStart. The two ChRom
            // queries together cover every ChRom in the list.
            get { return (this.Any(elem => elem.Descriprion_Param.IsChanged || elem.Name_Param.IsChanged) || 
                GetChroms().Any(chrom => chrom.DeadLevelCount_Param.IsChanged || chrom.NMax_Param.IsChanged || chrom.NMin_Param.IsChanged || chrom.NStart_Param.IsChanged) ||
                GetFlexChroms().Any(chrom => chrom.DeadLevelCount_Param.IsChanged || chrom.NMax_Param.IsChanged || chrom.NMin_Param.IsChanged || chrom.NStart_Param.IsChanged)); }
        }
        #endregion
    }

    internal class CzgLogicElementsLoadAlgorithm_4_1_0_0 : CzgElementListComponentLoadAlgorithm2<CzgLogicElementsList2, CzgLogicElement2>
    {
        protected override void CreateElements(IETALSectionReader componentReader, CzgLogicElementsList2 component)
        {
            int logElementCount = componentReader.GetElementsCount();

            for (int logElementIndex = 0; logElementIndex < logElementCount; logElementIndex++)
            {
                // Element keys in the file are one-based, so loop index 0 reads element 1.
                IETALElementReader elementReader = componentReader.Element(logElementIndex + 1);
                int logicElementCode = elementReader.ParameterAsInt(0);

                CzgLogicElement2 logicElement = CzgLogicElementsList2.CreateLogicElementByCode(logicElementCode);
                if (logicElement == null)
                {
                    throw new CzgElementParameterOutOfRangeLoadExcepton(elementReader, 0, "Unrecognized logic element type.");
                }
                component.Add(logicElement);
            }
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgLogicElement2 element)
        {
            element.Name = elementReader.ParameterAsString(1);
            // The file stores the protection number one-based, with 0 for none. For example, 3
            // gives index 2, and 0 gives -1, which leaves LinkedProtect unset.
            int linkedProtectorNumber = elementReader.ParameterAsInt(2) - 1;
            if (linkedProtectorNumber >= 0)
            {
                // Depends on ProtectList elements already existing, which
                // DefineComponentsRequiredForLoad requests.
                element.LinkedProtect = element.Owner.Owner.ProtectList[linkedProtectorNumber];
            }
            element.SettingChangeable = elementReader.ParameterAsBool(3, true);
            // Settings start at parameter 7, after the "r" markers and the count written by the
            // save algorithm. Load ignores that stored count and reads as many settings as the
            // element type's SettingCount.
            int settingIndexInFile = 7;
            foreach (var settingNumber in Enumerable.Range(0, element.SettingCount))
            {
                element.SetSetting(settingNumber, elementReader.ParameterAsDouble(settingIndexInFile++));
            }
        }

        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
            // Защиты нужно создать заранее для создания связей логических элементов с ними.
            required.ComponentWithState(czgConfig.ProtectList, CzgComponentLoadState.ElementsCreated);
        }
    }

    internal class CzgLogicElementsSaveAlgorithm_4_1_0_0 : CzgElementListComponentSaveAlgorithm<CzgLogicElementsList2, CzgLogicElement2>
    {
        protected override void AlignParameters(IETALWriter saver, string componentName)
        {
            base.AlignParameters(saver, componentName);
            // Parameter 1 is the element name.
            saver.SetElementParameterAlignment(componentName, 1, ETALParameterAlignment.Left);
        }

        protected override void SaveElementData(IETALElementWriter elementWriter, CzgLogicElement2 element)
        {
			IETALWriter IETALDocumentWriter = elementWriter.DocumentWriter;
			string ETALsectionName = elementWriter.SectionName;
			string elementKey = elementWriter.ElementKey;

            // The load algorithm passes this code back to CreateLogicElementByCode to rebuild the
            // element.
            elementWriter.WriteParameter(0, element.ElementCode);
            elementWriter.WriteParameter(1, element.Name);
            // Written as Index + 1, with 0 for no link, which is the reverse of the load
            // algorithm's minus one.
            IETALDocumentWriter.WriteElementParameter(ETALsectionName, elementKey, 2, element.LinkedProtect != null ? element.LinkedProtect.Index + 1 : 0);
            elementWriter.WriteParameter(3, element.SettingChangeable);
            elementWriter.WriteParameter(4, "r");
            elementWriter.WriteParameter(5, "r");
            elementWriter.WriteParameter(6, element.SettingCount);
            int settingIndexInFile = 7;
            foreach (var settingNumber in Enumerable.Range(0, element.SettingCount))
            {
                double value = element.GetSetting(settingNumber);
                // A nonzero ProgramLining setting is saved as 1, so 0.5 or 7 is written as 1,
                // while 0 stays 0.
                if (element is ProgramLining && value != 0)
                {
                    value = 1;
                }
                elementWriter.WriteParameter(settingIndexInFile++, value, 0);
            }
        }
    }
}
