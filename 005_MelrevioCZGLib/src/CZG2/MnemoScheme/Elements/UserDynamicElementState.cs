/*
 * Holds one state of a user dynamic element: a child list of scheme elements that make up its
 * picture, an optional dialog parameter, and an activation condition that records which signals
 * are true for this state. Elements is a read-only view, so additions and clearing go through
 * AddElement, AddElements and Clear. The image-name strings are plain properties with no parameter
 * behind them.
 */
using Melrevio.CZGLib.CZG;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Пользовательское состояние динамического пользовательского элемента
    /// </summary>
    [System.Serializable]
    public class UserDynamicElementState : CZGObject
    {
        private readonly CzgChildObjectList<MnemoSchemeElement> _elements;

        public ICzgParameter<DialogElement> Dialog_Param;
        /// <summary>
        /// Диалог
        /// </summary>
        public DialogElement Dialog
        {
            get { return this.GetCzgParameterValue(Dialog_Param); }
            set { this.SetCzgParameterValue(Dialog_Param, value); }
        } 
        /// <summary>
        /// Состояние
        /// </summary>
        public ReadOnlyCollection<MnemoSchemeElement> Elements { get; private set; }
        /// <summary>
        /// Условие активации состояния
        /// </summary>
        public UserDynamicElementStateActivationCondition ActivarionCondition { get; private set; }

        public string StateImageName { get; set; }
        public string DialogImageName { get; set; }
        public string DialogNextImageName { get; set; }

        public UserDynamicElementState(IEnumerable<MnemoSchemeElement> elements = null)
        {
            // The element list and the activation condition are both registered as children of
            // this state in a single call.
            RegisterChildEntities(
                _elements = new CzgChildObjectList<MnemoSchemeElement>(this),
                ActivarionCondition = new UserDynamicElementStateActivationCondition());

            // AcceptChanges is called only for this initial set; later AddElement and AddElements
            // calls leave that to the caller.
            if (elements != null)
            {
                _elements.AddRange(elements);
                _elements.AcceptChanges();
            }
            Elements = _elements.AsReadOnly();

            Dialog_Param = this.CreateCzgParameter<DialogElement>();
        }

        public void AddElement(MnemoSchemeElement element)
        {
            _elements.Add(element);
        }
        public void AddElements(IEnumerable<MnemoSchemeElement> elements)
        {
            _elements.AddRange(elements);
        }
        /// <summary>
        /// Очищает список элементов данного состояния
        /// </summary>
        public void Clear()
        {
            _elements.Clear();
        }
    }
}
