/*
 * Keeps the scheme's elements in one list and relays each element's SchemeObjectRegionChanged
 * through the list's own ElementListRegionChanged event, so a listener subscribes once instead of
 * per element. It also pushes the list's UseOneLabelName flag onto the inputs and outputs of every
 * InOutElement it holds, both when the flag changes and when an element is added or inserted.
 * Remove and Clear unsubscribe from elements and dispose them, so a removed element should not be
 * reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using System.Drawing;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor.Graph
{
    public class LogicElementsList : List<LogicSchemeElement>
    {
        public event Action<Rectangle> ElementListRegionChanged;

        /// <summary>
        /// Copies the delegate to a local before the null check so a listener detaching in between
        /// cannot cause a null call.
        /// </summary>
        private void OnElementsListRegionChanged(Rectangle rectangle)
        {
            Action<Rectangle> handler = ElementListRegionChanged;
            if (handler != null) handler(rectangle);
        }


        private bool useOneLabelName = false;

        public bool UseOneLabelName
        {
            get { return useOneLabelName; }
            set
            {
                // Returns early when the value is unchanged, so the walk over every connector runs
                // only on a real change.
                if (value == useOneLabelName) return;
                useOneLabelName = value;

                this.OfType<InOutElement>().SelectMany(x => x.Inputs.Concat(x.Outputs))
                       .ToList().ForEach(x => x.UseOneLabelName = UseOneLabelName);
            }
        }

        public void Add(LogicSchemeElement element)
        {
            base.Add(element);
            // Detaching before attaching means adding the same element twice still leaves a single
            // subscription.
            element.SchemeObjectRegionChanged -= OnElementsListRegionChanged;
            element.SchemeObjectRegionChanged += OnElementsListRegionChanged;
            InOutElement te = element as InOutElement;
            if (te != null) te.Inputs.Concat(te.Outputs).ToList().ForEach(x => x.UseOneLabelName = UseOneLabelName);
        }

        public void Insert(LogicSchemeElement element, int insertIndex)
        {
            base.Insert(insertIndex, element);
            element.SchemeObjectRegionChanged += OnElementsListRegionChanged;
            InOutElement te = element as InOutElement;
            if (te != null) te.Inputs.Concat(te.Outputs).ToList().ForEach(x => x.UseOneLabelName = UseOneLabelName);
        }

        /// <summary>
        /// Sends each element through Add, so every one gets the event subscription and the label
        /// setting.
        /// </summary>
        public void AddRange(IEnumerable<LogicSchemeElement> elements)
        {
            elements.Each(Add);
        }

        public new void Remove(LogicSchemeElement element)
        {
            base.Remove(element);
            element.SchemeObjectRegionChanged -= OnElementsListRegionChanged;
            // Disposes the element even when it was not found in the list.
            element.Dispose();
        }

        public new void Clear()
        {
            // The copy is taken first because base.Clear empties the list; Remove then finds
            // nothing to remove and only unsubscribes and disposes each former element.
            var tempList = this.ToList();
            base.Clear();
            tempList.Each(Remove);
        }
    }
}
