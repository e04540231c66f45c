/*
 * Keeps, for one registrator event, on/off flags per interface for registration enable,
 * registration and display, plus one flag per journal, each held as a bool CZG parameter owned by
 * this object. Setters cascade downwards: turning enable off clears registration and display,
 * turning registration off clears display, and clearing the last journal that is on clears every
 * display flag. Most setters then raise RegistrationStateEventHandler. Interfaces are addressed by
 * index, by a CZGInterface's Index, or by a 32-bit mask whose readers return 0, 1 or 2. Journal
 * work relies on the CzgConfig2 found through the owner chain.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CZGLib.CZG.Registrator
{
    [Serializable]
    public class CZGRegistratorEventRegistrationState : CZGObject
    {
        /// <summary>
        /// Number of mask bits scanned, one per bit of the uint mask, so an interface at index 32
        /// or above can't be reached through a mask.
        /// </summary>
        const int MaxClientCount = 1*32;
        /// <summary>
        /// This list and the next two hold one entry per item of the event's InterfacesList, in the
        /// same order, so a CZGInterface's Index selects the same interface in all three.
        /// </summary>
        private CzgList<ICzgParameter<bool>> m_RegistrationEnable;
        private CzgList<ICzgParameter<bool>> m_Registration;
        private CzgList<ICzgParameter<bool>> m_Display;
        /// <summary>
        /// One entry per journal; position x matches Config.RegistratorParameters.JournalItems[x],
        /// whose Index is that position plus one.
        /// </summary>
        private CzgList<ICzgParameter<bool>> m_Journaly;
        ICZGRegistratorEvent m_RegistratorEvent;

        private CzgConfig2 Config
        {
            // Resolved through the owner chain on every read. It is null when no CzgConfig2 owner
            // exists; then journal setters do nothing and GetRegistration ignores interface enable
            // state.
            get { return OwnerHelper.GetOwner<CzgConfig2>(Owner); }
        }

        /// <summary>
        /// Text forms that ChangeParameter writes into a parameter's ValueString and
        /// OldValueString.
        /// </summary>
        private string _addRegistration = "True", _deleteRegistration = "False";
        /// <summary>
        /// Subscribers are not serialized with the object, so after deserialization the event stays
        /// null until handlers attach again.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler RegistrationStateEventHandler = null;

        public CZGRegistratorEventRegistrationState(ICZGRegistratorEvent registratorEvent, bool enable, bool registration, CZGObject owner)
            : base(null)
        {
            // Owner must be set before anything reads Config, because Config is resolved from
            // Owner.
            Owner = owner;
            m_RegistratorEvent = registratorEvent;
            m_RegistrationEnable = new CzgList<ICzgParameter<bool>>(this);

            m_Registration = new CzgList<ICzgParameter<bool>>(this);

            m_Display = new CzgList<ICzgParameter<bool>>(this);

            m_Journaly = new CzgList<ICzgParameter<bool>>(this);
            // With no interface list the constructor stops here, leaving all four lists empty:
            // every getter then returns false and every mask reader returns 2.
            if(registratorEvent.InterfacesList == null) return;
            for (int i = 0; i < m_RegistratorEvent.InterfacesList.Count; i++)
            {
                // Display starts from the registration argument, not from enable. The handlers
                // attached below rewrite a changed parameter's value strings with the value
                // aggregated over all interfaces.
                m_RegistrationEnable.Add(CreateCzgParameter<bool>(enable));
                m_Registration.Add(CreateCzgParameter<bool>(registration));
                m_Display.Add(CreateCzgParameter<bool>(registration));

                //Забивка для событий от интерфейсов
                m_RegistrationEnable[i].ChangedCZGParameterEvent += OnChangeRegistrationEnable;
                m_Registration[i].ChangedCZGParameterEvent += OnChangeRegistration;
                m_Display[i].ChangedCZGParameterEvent += OnChangeDisplay;

            }
            if(Config != null)
            {
                // Only the first journal can start on, and only for an owner named "StateDSP" or
                // "SSF". The loop starts at 1, so CountJournal 3 gives [first, false, false], and
                // one journal still exists when CountJournal is 0.
                m_Journaly.Add(CreateCzgParameter<bool>(owner.Name.Equals("StateDSP")||  owner.Name.Equals("SSF")));
                for (int i = 1; i < Config.RegistratorParameters.CountJournal; i++) m_Journaly.Add(CreateCzgParameter<bool>(false));
                
            }
            
        }

        /// <summary>
        /// An index past the end yields false rather than an exception.
        /// </summary>
        bool GetRegistrationEnable(int interfaceIndex)
        {
            return ((m_RegistrationEnable.Count > 0) && (interfaceIndex < m_RegistrationEnable.Count) && (m_RegistrationEnable[interfaceIndex].Value));
        }

        void SetRegistrationEnable(int interfaceIndex, bool value)
        {
            if ((m_RegistrationEnable.Count > 0)
                && (m_Registration.Count > 0)
                && (m_Display.Count > 0 || interfaceIndex < m_RegistrationEnable.Count)
                && (interfaceIndex < m_Registration.Count)
                && (interfaceIndex < m_Display.Count)
                )
            {
                // Disabling clears this interface's registration and display and also every
                // journal, not just one tied to this interface. The event is raised only when the
                // guard passes.
                if (value)
                {
                    SetCzgParameterValue<bool>(m_RegistrationEnable[interfaceIndex], true);
                }
                else
                {
                    SetCzgParameterValue<bool>(m_RegistrationEnable[interfaceIndex], false);
                    SetCzgParameterValue<bool>(m_Registration[interfaceIndex], false);
                    SetCzgParameterValue<bool>(m_Display[interfaceIndex], false);
                    foreach (var journal in m_Journaly)
                        SetCzgParameterValue<bool>(journal, false);

                }
                OnRegistrationStateChanged();

            }
        }

        bool RegistrationEnableChanged(int interfaceIndex)
        {
            // True when the last assignment changed this interface's enable flag, judged by the
            // parameter's OldValue.
            return ((m_RegistrationEnable.Count > 0) && (m_RegistrationEnable[interfaceIndex].Value != m_RegistrationEnable[interfaceIndex].OldValue));
        }

        bool GetRegistration(int interfaceIndex)
        {
            return ((m_Registration.Count > 0) && (interfaceIndex < m_Registration.Count) && (m_Registration[interfaceIndex].Value));
        }

        bool GetDisplay(int interfaceIndex)
        {
            return ((m_Display.Count > 0) && (interfaceIndex < m_Display.Count) && (m_Display[interfaceIndex].Value));
        }

        void SetRegistration(int interfaceIndex, bool registration)
        {

            if (
                (m_Registration.Count > 0)
                && (m_Display.Count > 0)
                && interfaceIndex < m_Registration.Count
                && interfaceIndex < m_Display.Count
                )
            {
                // Turning registration off also turns display off; turning it on leaves display as
                // it was.
                if (registration)
                {
                    SetCzgParameterValue<bool>(m_Registration[interfaceIndex], true);

                }
                else
                {
                    SetCzgParameterValue<bool>(m_Registration[interfaceIndex], false);
                    SetCzgParameterValue<bool>(m_Display[interfaceIndex], false);
                }

                OnRegistrationStateChanged();

            }
        }

        void SetDisplay(int interfaceIndex, bool value)
        {
            // The guard checks only that the list is non-empty, so interfaceIndex must be in
            // range.
            if (m_Display.Count > 0)
            {
                SetCzgParameterValue<bool>(m_Display[interfaceIndex], value);
                OnRegistrationStateChanged();
            }

        }

        bool RegistrationChanged(int interfaceIndex)
        {
            return ((m_Registration.Count > 0) && (interfaceIndex < m_Registration.Count) && (m_Registration[interfaceIndex].Value != m_Registration[interfaceIndex].OldValue));
        }

        bool DisplayChanged(int interfaceIndex)
        {
            return ((m_Display.Count > 0) && (interfaceIndex < m_Display.Count) && (m_Display[interfaceIndex].Value != m_Display[interfaceIndex].OldValue));
        }

        void OnRegistrationStateChanged()
        {
            // Raised with this as sender and null event args.
            if (RegistrationStateEventHandler != null)
                RegistrationStateEventHandler(this, null);
        }

        public bool GetRegistrationEnable()
        {
            // True if any interface is enabled; an empty list gives false.
            return m_RegistrationEnable.Any(x => x.Value);
        }

        public void SetRegistrationEnable(bool value)
        {
            // Sets every enable flag. Unlike the per-index setter, turning them off does not clear
            // registration, display or journals.
            foreach (var item in m_RegistrationEnable)
                SetCzgParameterValue<bool>(item, value);
            OnRegistrationStateChanged();
        }

        public bool GetRegistration()
        {
            // Будем определять наличие регистрации по включенным интерфейсам
            if (Config != null)
            {
                // With a Config, an interface counts only if it is also enabled in
                // Config.InterfaceList at the same index. For example, registration [true, false]
                // with interface 0 disabled gives false.
                for (int i = 0; i < m_Registration.Count; i++)
                {
                    if (m_Registration[i].Value)
                        if (Config.InterfaceList[i].Enable)
                            return true;
                }
                return false;
            }
            return  m_Registration.Any(x => x.Value);
        }

        public bool GetJournalRegistration(int index)
        {
            // An index past the last journal gives false.
            return  m_Journaly.Count > index
                    && m_Journaly[index].Value;
        }
        public void SetRegistration(bool registration)
        {
            // Unlike the per-index setter, clearing here leaves display flags untouched.
            foreach (var item in m_Registration)
                SetCzgParameterValue<bool>(item, registration);
            OnRegistrationStateChanged();
        }

        /// <summary>
        /// Sets the registration in every journal.
        /// </summary>
        public void SetJournalRegistration(bool registration)
        {
            // Each call below raises the event separately, so subscribers are notified once per
            // journal.
            for (var index = 0; index < m_Journaly.Count; index++)
                SetJournalRegistration(registration, index);
        }

        public void SetJournalRegistration(bool registration, int index)
        {
            // Without a Config nothing changes and no event is raised.
            if (Config != null)
            {

                SetCzgParameterValue<bool>(m_Journaly[index], registration);
                // When a journal is turned off and none is left on, every interface's display is
                // cleared. For example, journals [false, true] with index 1 cleared become all
                // off, so all displays go off.
                if ((!registration) && (!m_Journaly.Any(this.GetCzgParameterValue<bool>)))
                    foreach (var item in m_Display)
                    {
                        SetCzgParameterValue<bool>(item, false);
                    }
                OnRegistrationStateChanged();
            }
        }

        public void SetRegistrationInEnabledJournals(bool flag = true)
        {
            // JournalItems indices are one-based, hence the minus one. Journals not enabled are
            // left as they are. Config must be present.
            foreach (int v in Config.RegistratorParameters.JournalItems.Where(j => j.EnabledJournal).Select(j => j.Index - 1))
                SetJournalRegistration(flag, v);
        }

        #region Для реализации события из Кео
        public bool RegistrationChanged()
        {
            var a = m_Registration.Any(x => x.Value);
            var b = m_Registration.Any(x => x.OldValue);

            // Compares "any interface on" now with "any on" before; the expression is an exclusive
            // or. Old [true, false] and new [false, true] both have one on, so the result is false
            // even though both flags moved.
            return ((a && !b) || (!a && b));
        }
        public bool JournalRegistrationChanged(int index)
        {
            var a = m_Journaly[index].Value;
            var b = m_Journaly[index].OldValue;

            // Exclusive or of this journal's current and previous values.
            return ((a && !b) || (!a && b));
        }
        #endregion
        public bool GetDisplay()
        {
            // True if any interface shows display; an empty list gives false.
            return m_Display.Any(x => x.Value);
        }
        public void SetDisplay(bool value)
        {
            foreach (var item in m_Display)
                SetCzgParameterValue(item, value);
            OnRegistrationStateChanged();
        }

        public bool GetRegistrationEnable(CZGInterface interf)
        {
            return (GetRegistrationEnable(interf.Index));
        }

        public void SetRegistrationEnable(CZGInterface interf, bool enable)
        {
            // The inner setter already raises the event when its guard passes, so subscribers can
            // be notified twice for one call.
            SetRegistrationEnable(interf.Index, enable);
            OnRegistrationStateChanged();
        }

        public bool RegistrationEnableChanged(CZGInterface interf)
        {
            return RegistrationEnableChanged(interf.Index);
        }

        public bool GetRegistration(CZGInterface interf)
        {
            return GetRegistration(interf.Index);
        }

        public bool GetDisplay(CZGInterface interf)
        {
            return GetDisplay(interf.Index);
        }

        public bool GetAnyValueTrueJournal()
        {
            // A journal counts only if it is on and its JournalItems entry at the same position is
            // enabled. JournalItems must have at least as many entries as there are journals.
            return Enumerable.Range(0, m_Journaly.Count).Any(x => GetJournalRegistration(x) && Config.RegistratorParameters.JournalItems[x].EnabledJournal);
        }

        public void SetRegistrationAllJournal(bool value)
        {
            for (int i = 0; i < m_Journaly.Count; i++)
                SetCzgParameterValue(m_Journaly[i], value && Config.RegistratorParameters.JournalItems[i].EnabledJournal);
            OnRegistrationStateChanged();
        }

        public int GetJournalCount()
        {
            return m_Journaly.Count;
        }

        /// <summary>
        /// Получить число журналов, в которые осуществляется запись
        /// </summary>
        /// <returns>размер счетчика журналов</returns>
        public int GetRegJournalTrueCount()
        {
            // Uses the same filter as GetAnyValueTrueJournal: the journal is on and enabled in
            // JournalItems.
            return Enumerable.Range(0, m_Journaly.Count).Count(x => m_Journaly[x].Value && Config.RegistratorParameters.JournalItems[x].EnabledJournal);
        }

        #region Методы, работающие с CZGInterface
        public void SetRegistration(CZGInterface interf, bool registration)
        {
            SetRegistration(interf.Index, registration);
            OnRegistrationStateChanged();
        }

        public void SetDisplay(CZGInterface interf, bool value)
        {
            SetDisplay(interf.Index, value);
            OnRegistrationStateChanged();
        }

        public void CreateJournal(int index, bool value)
        {
            // Replaces the journal's parameter with a fresh one holding value. An out-of-range
            // index is ignored, and no event is raised.
            if (index < m_Journaly.Count)
                m_Journaly[index] = CreateCzgParameter(value);
        }

        public bool RegistrationChanged(CZGInterface interf)
        {
            return RegistrationChanged(interf.Index);
        }

        public bool DisplayChanged(CZGInterface interf)
        {
            return DisplayChanged(interf.Index);
        }
        #endregion
        #region Методы, работающие с CZGInterfaceList

        public void SetRegistrationEnableForInterfaces(CZGInterfaceList interfaceList, bool enable)
        {
            // The mask is the list's EnableInterfacesMask, where bit i selects interface i.
            SetRegistrationEnableForInterfaces(interfaceList.EnableInterfacesMask, enable);
            OnRegistrationStateChanged();
        }

        public int GetRegistrationForInterfaces(CZGInterfaceList interfaceList)
        {
            return GetRegistrationForInterfaces(interfaceList.EnableInterfacesMask);
        }

        public void SetRegistrationForInterfaces(CZGInterfaceList interfaceList, bool registration)
        {
            SetRegistrationForInterfaces(interfaceList.EnableInterfacesMask, registration);
            OnRegistrationStateChanged();
        }
        #endregion
        #region Методы, работающие с флагами
        /// <summary>
        /// Tri-state result: 0 when every selected interface is off, 1 when all are on, 2 when they
        /// are mixed, when the mask is empty or when the list is empty. With mask 0b101 and flags
        /// [true, false, true] the result is 1; with flags [true, true, false] the result is 2,
        /// returned as soon as the conflict appears. Each set bit must have an entry in the list.
        /// </summary>
        internal int GetRegistrationEnableForInterfaces(uint intrfacesMask)
        {
            if (m_RegistrationEnable.Count <= 0)
                return 2;

            int cnt0 = 0; int cnt1 = 0;
            for (int i = 0; i < MaxClientCount; i++)
                if ((intrfacesMask & (1 << i)) != 0)
                {
                    bool value = m_RegistrationEnable[i].Value;
                    if (value) cnt1++; else cnt0++;
                    if (cnt0 > 0 && cnt1 > 0) return 2;
                }

            if (cnt0 > 0) return 0;
            if (cnt1 > 0) return 1;
            return 2;

        }

        /// <summary>
        /// For each selected interface, disabling also clears its registration and display, but
        /// unlike the per-index setter it leaves journals alone. One event is raised per call, even
        /// when the mask is empty.
        /// </summary>
        internal void SetRegistrationEnableForInterfaces(uint intrfacesMask, bool enable)
        {
            if (m_RegistrationEnable.Count <= 0)
                return;

            for (int i = 0; i < MaxClientCount; i++)
                if ((intrfacesMask & (1 << i)) != 0)
                {
                    if (enable)
                    {
                        SetCzgParameterValue<bool>(m_RegistrationEnable[i], true);
                    }
                    else
                    {
                        SetCzgParameterValue<bool>(m_RegistrationEnable[i], false);
                        SetCzgParameterValue<bool>(m_Registration[i], false);
                        SetCzgParameterValue<bool>(m_Display[i], false);
                    }
                }
            OnRegistrationStateChanged();
        }

        /// <summary>
        /// Same 0, 1 or 2 rule as GetRegistrationEnableForInterfaces, applied to the registration
        /// flags.
        /// </summary>
        internal int GetRegistrationForInterfaces(uint intrfacesMask)
        {
            if (m_Registration.Count <= 0)
                return 2;

            int cnt0 = 0; int cnt1 = 0;
            for (int i = 0; i < MaxClientCount; i++)
                if ((intrfacesMask & (1 << i)) != 0)
                {
                    if (m_Registration[i].Value) cnt1++; else cnt0++;
                    if (cnt0 > 0 && cnt1 > 0) return 2;
                }

            if (cnt0 > 0) return 0;
            if (cnt1 > 0) return 1;
            return 2;
        }

        /// <summary>
        /// Sets registration only; display flags of the selected interfaces are not cascaded.
        /// </summary>
        internal void SetRegistrationForInterfaces(uint intrfacesMask, bool registration)
        {
            if (m_Registration.Count <= 0)
                return;

            for (int i = 0; i < MaxClientCount; i++)
                if ((intrfacesMask & (1 << i)) != 0)
                    SetCzgParameterValue<bool>(m_Registration[i], registration);

            OnRegistrationStateChanged();
        }

        /// <summary>
        /// Same 0, 1 or 2 rule, applied to the display flags.
        /// </summary>
        internal int GetDisplayForInterfaces(uint intrfacesMask)
        {
            if (m_Display.Count <= 0)
                return 2;

            int cnt0 = 0; int cnt1 = 0;
            for (int i = 0; i < MaxClientCount; i++)
                if ((intrfacesMask & (1 << i)) != 0)
                {
                    if (m_Display[i].Value) cnt1++; else cnt0++;
                    if (cnt0 > 0 && cnt1 > 0) return 2;
                }

            if (cnt0 > 0) return 0;
            if (cnt1 > 0) return 1;
            return 2;
        }

        /// <summary>
        /// The parameter named registration is the value written into the display flags.
        /// </summary>
        internal void SetDisplayForInterfaces(uint intrfacesMask, bool registration)
        {
            if (m_Display.Count <= 0)
                return;

            for (int i = 0; i < MaxClientCount; i++)
                if ((intrfacesMask & (1 << i)) != 0)
                    SetCzgParameterValue<bool>(m_Display[i], registration);

            OnRegistrationStateChanged();
        }
        #endregion
        #region Переопределенные методы из базового класса
        public override string GetPath()
        {
            // Reports the owning registrator event's path as its own.
            return m_RegistratorEvent.GetPath();
        }
        #endregion

        #region CZGParameter
        private void OnChangeRegistration(object sender, System.EventArgs e)
        {
            // Handlers are attached to bool parameters, so a sender that is not a
            // CZGParameter<bool> is ignored here.
            CZGParameter<bool> parameter = sender as CZGParameter<bool>;
            if (parameter == null) return;
            // The aggregate comes from GetRegistration, so with a Config it counts only interfaces
            // enabled there.
            ChangeParameter(parameter, GetRegistration() );
        }

        private void OnChangeDisplay(object sender, System.EventArgs e)
        {
            CZGParameter<bool> parameter = sender as CZGParameter<bool>;
            if (parameter == null) return;
            ChangeParameter(parameter, GetDisplay());
        }

         private void OnChangeRegistrationEnable(object sender, System.EventArgs e)
        {
            CZGParameter<bool> parameter = sender as CZGParameter<bool>;
            if (parameter == null) return;
            ChangeParameter(parameter, GetRegistrationEnable());
        }

         /// <summary>
         /// ValueString gets the aggregate as "True" or "False", and OldValueString always gets the
         /// opposite, so the parameter reports a transition. For example, val true gives old
         /// "False" and new "True".
         /// </summary>
         private void ChangeParameter(CZGParameter<bool> parameter, bool val)
         {
             parameter.OldValueString = !val ? _addRegistration : _deleteRegistration;
             parameter.ValueString = val ? _addRegistration : _deleteRegistration;;
         }


         #endregion

        }
}
