/*
 * Keeps the elements of a mnemo scheme together with the pages they are placed on, and raises
 * events when elements are added or removed. Add and Remove wrap the base list: each call raises
 * the matching event and, for a user dynamic element, attaches or detaches handlers on two of its
 * parameters. Changes to those parameters are passed on through MnemoUserDynamicElementChanged.
 * The constructor registers the page list as a child entity and then adds one page. Clear and
 * RemoveAll call the base directly, so they raise no events and detach no handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;

namespace Melrevio.CZGLib.CZG2.MnemoScheme
{
    [Serializable]
    public class MnemoSchemeElementList : CzgElementListComponent2<MnemoSchemeElement>
    {
        public const string _ComponentName = "Mnemopict";
        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        public bool ImageError = false;

        public bool ContainsStaticMnemoElements {
            get
            {
                // True when any element is neither a SwitchElementBase nor a MeasureElement. This
                // differs from ElementIsStatic: a switch is never counted here, even one with no
                // calculated measuring, while a user dynamic element is counted.
                return this.Where(item => !(item is SwitchElementBase) && !(item is MeasureElement)).Any();
            }
        }

        public MnemoSchemePageList Pages { get; private set; }

        /// <summary>
        /// Handlers are not serialized, so after deserialization this field is null until a handler
        /// is attached; raising the event skips it while null.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<MnemoSchemeElement>> MnemoElementAdded = (a, b) => { };

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<MnemoSchemeElement>> MnemoElementRemoved = (a, b) => { };

        public MnemoSchemeElementList(CzgConfig2 czgConfig) : base(czgConfig)
        {
            // The page list is owned by this list and is registered as a child entity before any
            // page is added to it.
            this.RegisterChildEntities(this.Pages = new MnemoSchemePageList(this));

            // A new list therefore always starts with one page.
            Pages.Add(new MnemoSchemePage());
        }

        public void Add(MnemoSchemeElement element)
        {
            base.Add(element);
            this.OnMnemoElementAdded(element);

            var userElement = element as UserDynamicElement;
            if (userElement != null)
            {
                // Unsubscribing before subscribing keeps one handler per parameter if the same
                // element is added twice, so each change is passed on once rather than once per
                // Add.
                userElement.EditEnabledMeasuring_param.ChangedCZGParameterEvent -= EditEnabledMeasuring_paramOnChangedCZGParameterEvent;
                userElement.EditEnabledMeasuring_param.ChangedCZGParameterEvent += EditEnabledMeasuring_paramOnChangedCZGParameterEvent;

                userElement.Name_Param.CzgParameterChanged -= Name_ParamOnCzgParameterChanged;
                userElement.Name_Param.CzgParameterChanged += Name_ParamOnCzgParameterChanged;
            }
        }

        /// <summary>
        /// The parameter that raised the event is passed on as the sender, not this list.
        /// </summary>
        void Name_ParamOnCzgParameterChanged(object sender, CzgParameterEventArgs e)
        {
            OnMnemoUserDynamicElementChanged(sender, e);
        }

        void EditEnabledMeasuring_paramOnChangedCZGParameterEvent(object sender, EventArgs e)
        {
            OnMnemoUserDynamicElementChanged(sender, e);
        }

        public void Remove(MnemoSchemeElement element)
        {
            base.Remove(element);
            // Handlers run after the element has already left the base list.
            this.OnMnemoElementRemoved(element);

            var userElement = element as UserDynamicElement;
            if (userElement != null)
            {
                userElement.EditEnabledMeasuring_param.ChangedCZGParameterEvent -= EditEnabledMeasuring_paramOnChangedCZGParameterEvent;
                userElement.Name_Param.CzgParameterChanged -= Name_ParamOnCzgParameterChanged;
            }
        }

        public void RemoveRange(IEnumerable<MnemoSchemeElement> elements)
        {
            // Each element goes through Remove, so each one raises MnemoElementRemoved and has its
            // handlers detached.
            foreach (var element in elements) this.Remove(element);
        }

        public void Clear()
        {
            // Unlike Remove, this raises no removed events and leaves handlers attached to user
            // dynamic elements.
            base.Clear();
        }

        /// <summary>
        /// An element counts as static unless it is a measure element, a user dynamic element, or a
        /// switch with a non-null CalculatedMeasuring. For example, a switch whose
        /// CalculatedMeasuring is null counts as static.
        /// </summary>
        public static bool ElementIsStatic(MnemoSchemeElement element)
        {
            return !(element is SwitchElementBase && element.As<SwitchElementBase>().CalculatedMeasuring != null) &&
                   !(element is MeasureElement) &&
                   element.IsNot<UserDynamicElement>();
        }

        public void RemoveAll(Predicate<MnemoSchemeElement> match)
        {
            base.RemoveAll(match);
        }

        public void AddRange(IEnumerable<MnemoSchemeElement> elements)
        {
            foreach (var element in elements)
            {
                this.Add(element);
            }

        }

        public void ClearElementVisualScheme(List<MnemoSchemeElement> elements = null)
        {
            // A null argument means every element in this list, copied with ToList.
            var clenElements = elements ?? this.ToList();

            clenElements.ForEach(elem =>
            {
                // User elements keep their own visual scheme.
                if (elem as UserElement == null)
                    elem.ElementVisualScheme = null;

                var el = elem as UserDynamicElement;
                if (el != null)
                    el.States.Each(s => s.Elements.Each(b => b.ElementVisualScheme = null));
            });
        }

        #region MnemoPict Events

        protected virtual void OnMnemoElementAdded(MnemoSchemeElement element)
        {
            // Copying the delegate to a local means the null check and the call use the same
            // handler, even if the event is changed in between.
            var handler = this.MnemoElementAdded;
            if (handler != null) handler(this, new CzgElementEventArgs<MnemoSchemeElement>(element));
        }

        protected virtual void OnMnemoElementRemoved(MnemoSchemeElement element)
        {
            var handler = this.MnemoElementRemoved;
            if (handler != null) handler(this, new CzgElementEventArgs<MnemoSchemeElement>(element));
        }

        [field: NonSerialized]
        public event EventHandler<EventArgs> MnemoUserDynamicElementChanged;

        protected virtual void OnMnemoUserDynamicElementChanged(object sender, EventArgs e)
        {
            var handler = this.MnemoUserDynamicElementChanged;
            if (handler != null) handler(sender, e);
        }

        #endregion
    }
}
