/*
 * Builds the registrator settings from an IETALReader: default journal names, and groups of
 * registrator events whose enable, registration and display flags are packed 32 to a uint word.
 * LZGRegistrator.Load creates each LZGRegistratorGroup, gives it its owner and name, adds it, and
 * then calls the group's Load, which reads the mask words and then the group's events. Each
 * LZGRegistratorEvent keeps a reference to its group and does not store these three flags itself.
 * It gets them by asking the group with its own position in the group's event list, so an event's
 * flags depend on that position and on the mask words the group loaded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.LZG.Registrator
{
    [Serializable]
    public class LZGRegistratorParameters : LzgElementListComponent<RegistratorParameters>
    {
        private const String _componentName = "RegDefaultNames";
        public override String ComponentName
        {
            get { return _componentName; }
        }
        public List<RegistratorParameters> LzgRegParam { get; private set; }
        public int CountJournals { get; private set; }

        public LZGRegistratorParameters(LZGConfig owner)
            : base(owner)
        {
            LzgRegParam = new List<RegistratorParameters>();
        }

        /// <summary>
        /// Reads the journal count from parameter 2 of the "DefaultParams" element and creates that
        /// many entries, each name ending in a 1-based ": n" suffix; a count of zero or less leaves
        /// the list unchanged.
        /// </summary>
        public void Load(IETALReader lzgLoader)
        {
            String elementKey = "DefaultParams";
            CountJournals = lzgLoader.ReadElementParameterAsInt(ComponentName, elementKey, 2, 0);
            if (CountJournals > 0)
            {
                for (Int32 i = 0; i < CountJournals; i++)
                {
                    LzgRegParam.Add(new RegistratorParameters { Name_param = new LZGLangStringParameter("", "", "") });
                    // The Russian name is parameter 0 plus the number, so a base text "X" with i =
                    // 2 gives "X: 3".
                    LzgRegParam[i].Name_param.Ru = lzgLoader.ReadElementParameterAsString(ComponentName, elementKey, 0, String.Empty) + ": " + (i + 1);
                    // English and Spanish both start from parameter 1 with the same suffix; the
                    // Spanish value is replaced on the next line.
                    LzgRegParam[i].Name_param.En = LzgRegParam[i].Name_param.Es = lzgLoader.ReadElementParameterAsString(ComponentName, elementKey, 1, String.Empty) + ": " + (i + 1);
                    // The Spanish text comes from the resource, with the English base (suffix
                    // stripped) as the fallback, and then gets the suffix back.
                    LzgRegParam[i].Name_param.Es = lzgLoader.ReadElementNamedParameterFromResource(ComponentName, 0, 0, "Es", LzgRegParam[i].Name_param.Es.Replace(": " + (i + 1), String.Empty)) + ": " + (i + 1);
                }

                // The first journal loses its ": 1" suffix in all three languages, so three
                // journals end up named "X", "X: 2" and "X: 3".
                LzgRegParam[0].Name_param.Ru = LzgRegParam[0].Name_param.Ru.Replace(": 1", String.Empty);
                LzgRegParam[0].Name_param.En = LzgRegParam[0].Name_param.En.Replace(": 1", String.Empty);
                LzgRegParam[0].Name_param.Es = LzgRegParam[0].Name_param.Es.Replace(": 1", String.Empty);
            }
        }
    }

    /// <summary>
    /// A single journal's localized name; Name reads and writes it through Name_param with the
    /// LzgElement helpers.
    /// </summary>
    public class RegistratorParameters : LzgElement
    {
        public String Name
        {
            get { return GetLzgLangStringParameterValue(Name_param); }
            set { SetLzgLangStringParameterValue(Name_param, value); }
        }
        
        public LZGLangStringParameter Name_param = new LZGLangStringParameter("", "", "");
    }

    [Serializable]
    public class LZGRegistrator : LzgElementListComponent<LZGRegistratorGroup>
    {
        public override String ComponentName
        {
            get { return "RegDefaultMask"; }
        }

        public LZGRegistrator(LZGConfig owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Group keys are the 1-based strings "1".."n", where n is the element count of
        /// "RegDefaultMask"; parameter 0 is the group name and parameter 1 its enabled flag,
        /// defaulting to true.
        /// </summary>
        internal void Load(IETALReader loader)
        {
            int regGroupCount = loader.GetElementsCount(ComponentName);

            for (int index = 0; index < regGroupCount; index++)
            {
                String regGroupKey = Convert.ToString(index + 1, CultureInfo.InvariantCulture);

                String name = loader.ReadElementParameterAsString(ComponentName, regGroupKey, 0, string.Empty);
                bool enabled = loader.ReadElementParameterAsBool(ComponentName, regGroupKey, 1, true);

                // Owner and Name are set before Load because the group's Load builds its event
                // element name from Name and looks up the LZGConfig from the group through
                // OwnerHelper to choose the mask layout by version.
                LZGRegistratorGroup newRegGroup = new LZGRegistratorGroup(enabled)
                {
                    Owner = this,
                    Name = name
                };

                Add(newRegGroup);

                newRegGroup.Load(loader, ComponentName, regGroupKey);
            }
        }
    }

    /// <summary>
    /// One registrator event: localized full and LCD names plus flags fixed at construction, while
    /// the enable, registration and display flags are read from the owning group's mask words.
    /// </summary>
    [Serializable]
    public class LZGRegistratorEvent
    {
        private LZGRegistratorGroup m_Owner;

        public bool EditingAllowed;

        LZGLangStringParameter Name_param = new LZGLangStringParameter("", "", "");
        LZGLangStringParameter LCDName_param = new LZGLangStringParameter("", "", "");

        public String Name
        {
            get { return LzgObject.GetLzgLangStringParameterValue(Name_param); }
            set { LzgObject.SetLzgLangStringParameterValue(Name_param, value); }
        }

        public String LCDName
        {
            get { return LzgObject.GetLzgLangStringParameterValue(LCDName_param); }
            set { LzgObject.SetLzgLangStringParameterValue(LCDName_param, value); }
        }

        public bool ShowInARM { get; private set; }

        public bool Registerable { get; private set; }

        /// <summary>
        /// Found by a linear search of the group's list; this position is the bit number used by
        /// the three flag properties below, for example index 37 reads bit 5 of mask word 1.
        /// </summary>
        public int Index
        {
            get { return m_Owner.IndexOf(this); }
        }

        public bool RegistrationEnable
        {
            get { return m_Owner.GetRegistrationEnable(Index); }
        }

        public bool Registration
        {
            get { return m_Owner.GetRegistration(Index); }
        }

        public bool Display
        {
            get { return m_Owner.GetDisplay(Index); }
        }

        /// <summary>
        /// The Spanish texts are set from the English arguments, since no separate Spanish names
        /// are passed in.
        /// </summary>
        public LZGRegistratorEvent(LZGRegistratorGroup owner, String name, String lcdName, bool show, 
            String nameEn, String lcdNameEn, bool registerable, bool editingAllowed)
        {
            m_Owner = owner;
            Name_param.Ru_Param = name;
            Name_param.En_Param = nameEn;
            Name_param.Es_Param = nameEn;
            LCDName_param.Ru_Param = lcdName;
            LCDName_param.En_Param = lcdNameEn;
            LCDName_param.Es_Param = lcdNameEn;
            ShowInARM = show;
            Registerable = registerable;
            this.EditingAllowed = editingAllowed;
        }
    }

    /// <summary>
    /// An ordered list of events plus three parallel lists of 32-bit masks, where bit k of word w
    /// belongs to event 32*w + k.
    /// </summary>
    [Serializable]
    public class LZGRegistratorGroup : LzgElement, IEnumerable<LZGRegistratorEvent>
    {
        private readonly List<LZGRegistratorEvent> _eventList;
        readonly List<uint> _event32RegistrationEnableList;
        readonly List<uint> _event32RegistrationList;
        readonly List<uint> _event32DisplayList;

        //flag определяющий включен или нет функционал регистратора данного сигнала
        public bool Enabled { get; private set; }

        /// <summary>
        /// Number of 32-bit mask words, read from group parameter 3; MaxEventCount is this times
        /// 32, no matter how many events are actually loaded.
        /// </summary>
        public int Mask32Count { get; private set; }

        public int Mask32Size { get; private set; }

        public int MaxEventCount
        {
            get { return Mask32Count * 32; }
        }

        public int EventCount
        {
            get { return _eventList.Count; }
        }

        /// <summary>
        /// Indices at or past EventCount throw here; a negative index reaches List&lt;T&gt;, which
        /// also throws ArgumentOutOfRangeException.
        /// </summary>
        public LZGRegistratorEvent this[int index]
        {
            get 
            {
                if (index >= EventCount)
                    throw new ArgumentOutOfRangeException("index");
                else
                    return _eventList[index];
            }
        }

        public LZGRegistratorGroup(bool enable)
        {
            _eventList = new List<LZGRegistratorEvent>();
            _event32RegistrationEnableList = new List<uint>();
            _event32RegistrationList = new List<uint>();
            _event32DisplayList = new List<uint>();
            this.Enabled = enable;
        }

        /// <summary>
        /// Reads the mask words first and the events second; for some groups the event loop appends
        /// more mask words to the same lists, after the ones read here.
        /// </summary>
        internal void Load(IETALReader loader, String componentName, String regGroupKey)
        {
            //загружаем размерность масок из параметров
            Int32 mask32Count = loader.ReadElementParameterAsInt(componentName, regGroupKey, 3, 0);
            Mask32Count = mask32Count;
            Mask32Size = loader.ReadElementParameterAsInt(componentName, regGroupKey, 2, 0);
            Int32 eventOffset = 2;

            LZGConfig owner = OwnerHelper.GetOwner<LZGConfig>(this);
            if ((owner?.LZGVersion >= "4.1.0.4"))
                eventOffset = 3;

            // Mask blocks start at parameter 4, so two words with stride 3 occupy 4,5,6 and 7,8,9;
            // with stride 2 they occupy 4,5 and 6,7, and the display list stays empty.
            int indicationEventOffset = 4;
            for (int i = 0; i < mask32Count; i++)
            {
                String strMask32RE = loader.ReadElementParameterAsString(componentName, regGroupKey, indicationEventOffset, "0x00000000");
                // Convert.ToUInt32 with base 16 accepts the "0x" prefix; text that is not hex
                // throws FormatException, and a value wider than 32 bits throws OverflowException.
                _event32RegistrationEnableList.Add(Convert.ToUInt32(strMask32RE, 16));
                String strMask32Reg = loader.ReadElementParameterAsString(componentName, regGroupKey, indicationEventOffset + 1, "0x00000000");
                _event32RegistrationList.Add(Convert.ToUInt32(strMask32Reg, 16));
                if (eventOffset == 3)
                {
                    string strMask32Display = loader.ReadElementParameterAsString(componentName, regGroupKey, indicationEventOffset + 2, "0x00000000");
                    _event32DisplayList.Add(Convert.ToUInt32(strMask32Display, 16));
                }
                indicationEventOffset += eventOffset;
            }

            // Events live in a separate element named "Reg" followed by the group name, keyed
            // "1".."n".
            String eventGroupName = "Reg" + Name;
            int eventCount = loader.GetElementsCount(eventGroupName);

            // Accumulators for the enable, registration and display words of the current block of
            // 32 events; only the StateDSP/SSF branch below uses them.
            uint d = 0; 
            uint r = 0; 
            uint dsp = 0;
            for (int index = 0; index < eventCount; index++)
            {
                string regEventKey = Convert.ToString(index + 1, CultureInfo.InvariantCulture);
                string name = loader.ReadElementParameterAsString(eventGroupName, regEventKey, 0, string.Empty);
                String lcdName = loader.ReadElementParameterAsString(eventGroupName, regEventKey, 1, string.Empty);
                bool show = loader.ReadElementParameterAsBool(eventGroupName, regEventKey, 2, true);
                String nameEn = loader.ReadElementParameterAsString(eventGroupName, regEventKey, 3, string.Empty);
                String lcdNameEn = loader.ReadElementParameterAsString(eventGroupName, regEventKey, 4, string.Empty);
                bool edit = loader.ReadElementParameterAsBool(eventGroupName, regEventKey, 9, false);
                bool reg = loader.ReadElementParameterAsBool(eventGroupName, regEventKey, 7, true);
                LZGRegistratorEvent newRegEvt = new LZGRegistratorEvent(this, name, lcdName, show, nameEn, lcdNameEn, 
                    edit, reg);
                _eventList.Add(newRegEvt);

                if (Name.In(new[] { "StateDSP", "SSF" }) &&
                    owner?.LZGVersion >= "4.1.0.7")
                {
                    bool registrationEnable = loader.ReadElementParameterAsBool(eventGroupName, regEventKey, 8, false);

                    // C# masks an int shift count to its low five bits, so 1 << index sets bit
                    // index % 32, and index 33 sets bit 1 of the second word; 1 << 31 is negative
                    // but casts to 0x80000000.
                    if (registrationEnable) d |= (uint)(1 << index);
                    else d &= ~(uint)(1 << index);
                    if (edit) r |= (uint)(1 << index);
                    else r &= ~(uint)(1 << index);
                    if (show) dsp |= (uint)(1 << index);
                    else dsp &= ~(uint)(1 << index);

                    // нарастание 32*index и чек на последний элемент
                    if ((index + 1) % 32 == 0 || index + 1 == eventCount)
                    {
                        // Words are flushed after every 32nd event and after the last one: 40
                        // events give words at index 31 and 39, the second holding events 32 to 39
                        // in bits 0 to 7, and then the accumulators reset.
                        _event32RegistrationEnableList.Add(d);
                        _event32RegistrationList.Add(r);
                        _event32DisplayList.Add(dsp);
                        d = 0; r = 0; dsp = 0;
                    }
                }
            }
        }

        internal int IndexOf(LZGRegistratorEvent regEvent)
        {
            return _eventList.IndexOf(regEvent);
        }

        public IEnumerator<LZGRegistratorEvent> GetEnumerator()
        {
            return _eventList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _eventList.GetEnumerator();
        }

        internal uint GetRegistrationEnableMask32(int event32Index)
        {
            return _event32RegistrationEnableList.ItemAtOrDefault(event32Index);
        }

        internal uint GetRegistrationMask32(int event32Index)
        {
            return _event32RegistrationList.ItemAtOrDefault(event32Index);
        }

        internal uint GetDisplay32(int event32Index)
        {
            return _event32DisplayList.ItemAtOrDefault(event32Index);
        }

        /// <summary>
        /// Picks word eventIndex / 32 and bit eventIndex % 32; GetRegistration and GetDisplay do
        /// the same on their own lists.
        /// </summary>
        internal bool GetRegistrationEnable(int eventIndex)
        {
            uint registrationEnableMask32 = GetRegistrationEnableMask32(eventIndex / 32);

            return (registrationEnableMask32 & (1 << (eventIndex % 32))) != 0;
        }

        internal bool GetRegistration(int eventIndex)
        {
            uint registrationMask32 = GetRegistrationMask32(eventIndex / 32);

            return (registrationMask32 & (1 << (eventIndex % 32))) != 0;
        }

        internal bool GetDisplay(int eventIndex)
        {
            uint display32 = GetDisplay32(eventIndex / 32);

            return (display32 & (1 << (eventIndex % 32))) != 0;
        }
    }
}
