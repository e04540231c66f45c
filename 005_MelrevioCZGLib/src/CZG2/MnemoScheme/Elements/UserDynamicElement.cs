/*
 * Models a user-defined dynamic element as an ordered list of states plus a list of signals. Each
 * state is a group of child elements with an optional dialog, and each state's activation
 * condition marks signals as true or not. Both lists are child collections exposed only as
 * read-only views, so changes go through AddState, RemoveState, AddSignal and the remove methods.
 * Removing a signal also clears it from every state's condition. Cloning rebuilds the states and
 * signals and maps each old signal's per-state values onto the new signal by index.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.Helpers;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Пользовательский динамический элемент
    /// </summary>
    [Serializable]
    public class UserDynamicElement : ResizeableSchemeElement
    {
        private readonly CzgChildObjectList<UserDynamicElementState> _states;

        private readonly CzgChildObjectList<UserDynamicElementSignal> _signals;

        private int _currentStateIndex;

        public ReadOnlyCollection<UserDynamicElementState> States { get; private set; }

        public int CurrentStateIndex
        {
            get
            {
                return _currentStateIndex;
            }
            set
            {
                // Out-of-range values are ignored rather than clamped: with 3 states, setting 5 or
                // -1 leaves the index unchanged, and with no states every assignment is ignored.
                if ((value < 0) || (value >= States.Count))
                    return;
                _currentStateIndex = value;
            }
        }

        public ReadOnlyCollection<UserDynamicElementSignal> Signals { get; private set; }

        public ICzgParameter<CalculatedMeasuring> StateMeasuring_param { get; private set; }
        public CalculatedMeasuring StateMeasuring
        {
            get { return this.GetCzgParameterValue(StateMeasuring_param); }
            set { this.SetCzgParameterValue(StateMeasuring_param, value); }
        }

        public ICzgParameter<CalculatedMeasuring> EditEnabledMeasuring_param;
        public CalculatedMeasuring EditEnabledMeasuring
        {
            get { return this.GetCzgParameterValue(EditEnabledMeasuring_param); }
            set { this.SetCzgParameterValue(EditEnabledMeasuring_param, value); }
        }

        public bool IsEditEnabled
        {
            // Edit is enabled only when a measuring is assigned and its Index is 0 or more.
            get { return EditEnabledMeasuring != null && EditEnabledMeasuring.Index >= 0; }
        }

        public LangStringParameter Name_Param { get; set; }
        public string ElementName
        {
            get
            {
                return GetCzgParameterValue(Name_Param);
            }
            set
            {
                SetCzgParameterValue(Name_Param, value);
            }
        }

        public int ImageWidth { get; set; }

        /// <summary>
        /// Группа управления доступна только если у всех сигналов есть источник
        /// </summary>
        public bool ControlEnabled
        {
            // All returns true for an empty sequence, so an element with no signals reports
            // control as enabled.
            get { return Signals.All(x => x.Source != null); }
        }

        public override string Description
        {
            get { return Resources.UserDynamicElement; }
        }

        public UserDynamicElement()
        {
            // Default size is 50 by 100; ImageWidth starts equal to Width, 50, and is kept as a
            // separate value from then on.
            Width = 50;
            Height = 100;
            ImageWidth = Width;

            // The assignments inside the call create both lists with this element as parent and
            // register them in a single step; the read-only views below are taken from these same
            // lists.
            RegisterChildEntities(
                _states = new CzgChildObjectList<UserDynamicElementState>(this), 
                _signals = new CzgChildObjectList<UserDynamicElementSignal>(this));
            States = _states.AsReadOnly();
            Signals = _signals.AsReadOnly();

            StateMeasuring_param = this.CreateCzgParameter<CalculatedMeasuring>();
            EditEnabledMeasuring_param = this.CreateCzgParameter<CalculatedMeasuring>();

            // The name is a language-dependent parameter seeded with the localized element name in
            // three languages, with OnNameChanged as its change callback.
            Name_Param = CreateLangStringParameter(Resources.Element_ru, Resources.Element_en, Resources.Element_es, OnNameChanged);
        }

        public UserDynamicElementState AddState()
        {
            var newState = new UserDynamicElementState();
            _states.Add(newState);
            return newState;
        }

        public UserDynamicElementState AddStateFrom(UserDynamicElementState userDynamicElementState)
        {
            // The new state is appended first and then filled with clones of the source's
            // elements, while the Dialog value is assigned as is rather than cloned.
            var newState = AddState();
            newState.AddElements(userDynamicElementState.Elements.Select(item => item.Clone()));
            newState.Dialog = userDynamicElementState.Dialog;
            return newState;
        }

        public void RemoveState(int stateIndex)
        {
            // Removes by position; later states move down one index.
            _states.RemoveAt(stateIndex);
        }

        public UserDynamicElementSignal AddSignal()
        {
            var newSignal = new UserDynamicElementSignal();
            _signals.Add(newSignal);
            return newSignal;
        }

        public void RemoveSignal(UserDynamicElementSignal signal)
        {
            // Each state's activation condition must drop the signal too, or it would keep listing
            // a signal that no longer belongs to this element.
            _signals.Remove(signal);
            foreach (var state in States)
                state.ActivarionCondition.RemoveSignal(signal);
        }

        public void RemoveSignalAt(int signalIndex)
        {
            // Indexes outside the range checked by InRange, from 0 to Count - 1, remove nothing.
            if (signalIndex.InRange(0, _signals.Count - 1))
                RemoveSignal(_signals[signalIndex]);
        }

        protected void CreateState(string imgFileName)
        {
            // Builds a state holding one image element sized to this element's current Width and
            // Height; with a null file name the image element keeps its initial empty path.
            UserDynamicElementState state = AddState();
            var userImageElement = new UserImageElement { Width = Width, Height = Height };
            if (imgFileName != null) 
                userImageElement.ImagePath = Path.Combine(GetImagePath(), imgFileName);
            state.AddElement(userImageElement);
        }

        protected override void LoadPropertiesFrom(MnemoSchemeElement element)
        {
            base.LoadPropertiesFrom(element);
            var userDynamicElement = element as UserDynamicElement;
            if (userDynamicElement == null)
                return;
            
            // Clearing first discards any states already present, so the clone ends with exactly
            // the source's states, in the same order.
            _states.Clear();
            foreach (UserDynamicElementState state in userDynamicElement.States)
            {
                AddStateFrom(state);
            }

            // The rebuilt states have fresh, empty activation conditions, so every true value must
            // be copied over explicitly below.
            _signals.Clear();
            foreach (UserDynamicElementSignal signal in userDynamicElement.Signals)
            {
                UserDynamicElementSignal newSignal = AddSignal();
                // Перенос номеров сигналов
                for (int i = 0; i < States.Count; i++)
                {
                    // States were rebuilt in the same order, so index i pairs each new state with
                    // its source; if source state 1 has signal 0 true, new state 1 gets the new
                    // signal 0 marked true.
                    UserDynamicElementState oldState = userDynamicElement.States[i];
                    States[i].ActivarionCondition.SetValueOfSignal(newSignal, oldState.ActivarionCondition.GetValueOfSignal(signal));
                }
            }

            ImageWidth = userDynamicElement.ImageWidth;

            StateMeasuring = userDynamicElement.StateMeasuring;
            EditEnabledMeasuring = userDynamicElement.EditEnabledMeasuring;
            // Set last, after the states exist, because the setter ignores any index not below
            // States.Count.
            CurrentStateIndex = userDynamicElement.CurrentStateIndex;
        }

        public override void Paint(IMnemoSchemeElementPainter mnemoSchemeElementPainter, int stateIndex)
        {
            mnemoSchemeElementPainter.Paint(this, stateIndex);
        }
    }
}
