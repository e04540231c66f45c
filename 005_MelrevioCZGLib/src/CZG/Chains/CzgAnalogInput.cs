/*
 * Models one analog input as a set of change-tracked parameters: a language-string name and phase,
 * slot names, connector numbers and terminal names. Each of these is exposed through a property
 * that reads or writes its parameter. A rename goes from the name parameter's callback into
 * OnNameChanged, which passes the change on to the owning CzgAnalogInputsList so that list can
 * raise its name-changed event. The load and save algorithms for this list address the same
 * properties by the fixed positions 0 to 8.
 */
using System;
using Melrevio.CZGLib.CZGConceptModel;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>
    /// Элемент коллекции аналоговых входов.
    /// </summary>
    [Serializable]
    public class CzgAnalogInput : CZGElement<CzgAnalogInputsList>
    {
        /// <summary>
        /// Фаза.
        /// </summary>
        public LangStringParameter PhaseName_Param { get; private set; }

        /// <summary>
        /// Наименование свободного слота для ДИ.
        /// </summary>
        public ICzgParameter<string> SensorSlotName_Param { get; private set; }

        /// <summary>
        /// Номер входного разъема ДИ (для соответствующего слота).
        /// </summary>
        public ICzgParameter<int> SensorSlotInputConnectorNumber_Param { get; private set; }

        /// <summary>
        /// Номер выходного разъема ДИ (для соответствующего слота).
        /// </summary>
        public ICzgParameter<int> SensorSlotOutputConnectorNumber_Param { get; private set; }

        /// <summary>
        /// Наименование свободного слота для схем подключения.
        /// </summary>
        public ICzgParameter<string> SGSlotName_Param { get; private set; }

        /// <summary>
        /// Номер входного разъема схема подключения (для соответствующего слота).
        /// </summary>
        public ICzgParameter<int> SGSlotInputConnectorNumber_Param { get; private set; }

        /// <summary>
        /// Номер выходного разъема схемы подключения (для соответствующего слота).
        /// </summary>
        public ICzgParameter<int> SGSlotOutputConnectorNumber_Param { get; private set; }
        
        /// <summary>
        /// Входные клеммы схемы подключения.
        /// </summary>
        public ICzgParameter<string> InputTerminalName_Param { get; private set; }

        /// <summary>
        /// Выходные клеммы схемы подключения
        /// </summary>
        public ICzgParameter<string> OutputTerminalName_Param { get; private set; }

        /// <summary>
        /// The phase is stored in a language-string parameter created without a callback, so
        /// changing the phase, unlike changing the name, sends nothing to the owner.
        /// </summary>
        public string PhaseName
        {
            get { return GetCzgParameterValue(PhaseName_Param); }
            set { SetCzgParameterValue(PhaseName_Param, value); }
        }

        /// <summary>
        /// This property and the slot, connector and terminal properties after it only forward to
        /// their parameters; the save and load algorithms map them to positions 1 to 8 in this
        /// order.
        /// </summary>
        public string SensorSlotName
        {
            get { return this.GetCzgParameterValue(SensorSlotName_Param); }
            set { this.SetCzgParameterValue(SensorSlotName_Param, value); }
        }

        public int SensorSlotInputConnectorNumber
        {
            get { return this.GetCzgParameterValue(SensorSlotInputConnectorNumber_Param); }
            set { this.SetCzgParameterValue(SensorSlotInputConnectorNumber_Param, value); }
        }

        public int SensorSlotOutputConnectorNumber
        {
            get { return this.GetCzgParameterValue(SensorSlotOutputConnectorNumber_Param); }
            set { this.SetCzgParameterValue(SensorSlotOutputConnectorNumber_Param, value); }
        }

        public string SGSlotName
        {
            get { return this.GetCzgParameterValue(SGSlotName_Param); }
            set { this.SetCzgParameterValue(SGSlotName_Param, value); }
        }

        public int SGSlotInputConnectorNumber
        {
            get { return this.GetCzgParameterValue(SGSlotInputConnectorNumber_Param); }
            set { this.SetCzgParameterValue(SGSlotInputConnectorNumber_Param, value); }
        }

        public int SGSlotOutputConnectorNumber
        {
            get { return this.GetCzgParameterValue(SGSlotOutputConnectorNumber_Param); }
            set { this.SetCzgParameterValue(SGSlotOutputConnectorNumber_Param, value); }
        }

        public string InputTerminalName
        {
            get { return this.GetCzgParameterValue(InputTerminalName_Param); }
            set { this.SetCzgParameterValue(InputTerminalName_Param, value); }
        }

        public string OutputTerminalName
        {
            get { return this.GetCzgParameterValue(OutputTerminalName_Param); }
            set { this.SetCzgParameterValue(OutputTerminalName_Param, value); }
        }
                
        /// <summary>
        /// Hides the base Name_Param with a language-string parameter and, unlike the other
        /// parameters, has a public setter; a replacement parameter carries only whatever callback
        /// it was created with, not the OnNameChanged callback set up in the constructor.
        /// </summary>
        public new LangStringParameter Name_Param { get; set; }

        /// <summary>
        /// This hides the base Name rather than overriding it, so code that holds the element
        /// through a base-typed reference reads and writes the base member, not this
        /// language-string value.
        /// </summary>
        public new string Name
        {
            get { return this.GetCzgParameterValue(Name_Param); }
            set { this.SetCzgParameterValue(Name_Param, value); }
        }

        /// <summary>
        /// Creates the name parameter with es, ru and en values and a callback to OnNameChanged,
        /// which is how a rename reaches the owning list.
        /// </summary>
        public CzgAnalogInput()
        {
            Name_Param = this.CreateLangStringParameter(
                                es: "",
                                ru: "",
                                en: "",
                                actionDelegate: () => OnNameChanged());

            PhaseName_Param = this.CreateLangStringParameter(
                                es: "",
                                ru: "",
                                en: "",
                                actionDelegate: null);

            SensorSlotName_Param = CreateCzgParameter<string>();
            
            SensorSlotInputConnectorNumber_Param = CreateCzgParameter<int>();
            SensorSlotOutputConnectorNumber_Param = CreateCzgParameter<int>();
            SGSlotName_Param = CreateCzgParameter<string>();
            SGSlotInputConnectorNumber_Param = CreateCzgParameter<int>();
            SGSlotOutputConnectorNumber_Param = CreateCzgParameter<int>();
            InputTerminalName_Param = CreateCzgParameter<string>();
            OutputTerminalName_Param = CreateCzgParameter<string>();
        }

        /// <summary>
        /// Runs the base handling first and then notifies the owning list; while the input belongs
        /// to no list, Owner is null and only the base handling runs.
        /// </summary>
        protected override void OnNameChanged()
        {            
            base.OnNameChanged();
            if (Owner != null)
            {
                Owner.OnAnalogInputNameChanged(this);
            }
        }
    }
}
