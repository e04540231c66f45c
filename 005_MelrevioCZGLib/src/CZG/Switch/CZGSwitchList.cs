/*
 * Keeps the list of switches stored under component name Switch, owned by a configuration that
 * also holds the phase list. Removing a switch first removes its phases from that phase list.
 * CreateThreeSwitch builds a switch with three phases named A, B and C under a free name. Element
 * add and remove hooks are forwarded as SwitchAdded and SwitchRemoved events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Switch
{
    /// <summary>
    /// Список описателей выключателей.
    /// </summary>
    [Serializable]
    public class CZGSwitchList : CzgElementListComponent<CZGSwitch, CzgConfigBase>
    {
        public const string _ComponentName = "Switch";

        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        /// <summary>
        /// Конструктор списка описателей выключателей.
        /// </summary>
        /// <param name="owner">Запись конфигурации ЧЗГ [CONFIGURATION].</param>
        public CZGSwitchList(CzgConfigBase owner) : base(owner)
        {
        }

        /// <summary>
        /// Добавляет заданный описатель выключателя в список.
        /// </summary>
        /// <param name="czgswitch">Добавляемый описатель выключателя.</param>
        public void Add(CZGSwitch czgswitch)
        {
            base.Add(czgswitch);
        }

        public new void Remove(CZGSwitch czgSwich)
        {
            // The switch's phases are dropped first, while the switch is still in the list, and
            // then the switch itself is removed.
            Owner.GetComponent<CZGSwitchPhaseList>().RemoveAllPhasesOfSwitch(czgSwich);
            base.Remove(czgSwich);
        }

        /// <summary>
        /// Removes through Remove, so the switch's phases are removed from the phase list as well.
        /// </summary>
        public new void RemoveAt(int index)
        {
            Remove(this[index]);
        }

        public CZGSwitch CreateThreeSwitch()
        {
            // Reaches the configuration through the phase list's owner; the new switch is named
            // against, created in and added to that configuration's SwitchList.
            var switchList = Owner.GetComponent<CZGSwitchPhaseList>().Owner;
            var index = 1;
            // Picks the first free name of the form Switch1, Switch2, and so on. With Switch1 and
            // Switch3 present, index 2 is free, so the new switch becomes Switch2.
            while (switchList.SwitchList.ToList().Any(sw => sw.Name == _ComponentName + index))
                index++;

            var newSwitch = new CZGSwitch(switchList.SwitchList) { Name = _ComponentName + index };

            var newSwitchPhases = new CZGSwitchPhase[3];

            for (int i = 0; i < 3; i++)
            {
                // 'A' + i gives the phase names A, B and C for i = 0, 1 and 2.
                var newSwitchPhase = new CZGSwitchPhase(switchList.SwitchPhaseList, newSwitch) { Name = ((char)('A' + (char)i)).ToString() };
                newSwitchPhases[i] = newSwitchPhase;
            }           
            // The switch joins the switch list first, then the three phases are added in order.
            // Until then the new switch shows no phases, because PhaseCount reads the phase list.
            switchList.SwitchList.Add(newSwitch);
            for (int i = 0; i < 3; i++)
                switchList.SwitchPhaseList.Add(newSwitchPhases[i]);            
            return newSwitch;
        }

        #region Events

        /// <summary>
        /// Each event starts with an empty handler. Being NonSerialized, they come back null after
        /// deserialization, and the null checks below cover that case.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGSwitch>> SwitchAdded = (a, b) => { };

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGSwitch>> SwitchRemoved = (a, b) => { };

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGSwitch>> SwitchTablesChanged = (a, b) => { };

        protected override void OnElementAdded(CZGSwitch element)
        {
            base.OnElementAdded(element);
            if (SwitchAdded != null)
                SwitchAdded(this, new CzgElementEventArgs<CZGSwitch>(element));
        }

        protected override void OnElementRemoved(CZGSwitch element)
        {
            base.OnElementRemoved(element);
            if (SwitchRemoved != null)
                SwitchRemoved(this, new CzgElementEventArgs<CZGSwitch>(element));
        }

        internal void OnSwitchTablesChanged(CZGSwitch element)
        {
            if (SwitchTablesChanged != null) SwitchTablesChanged(this, new CzgElementEventArgs<CZGSwitch>(element));
        }

        #endregion
    }
}
