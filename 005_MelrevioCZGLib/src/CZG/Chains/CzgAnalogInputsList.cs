/*
 * Keeps the analog inputs of a configuration and wraps adding, inserting and removing so that each
 * change raises a matching event after the base list has been updated. Name changes are not
 * detected here: CzgAnalogInput calls OnAnalogInputNameChanged, which raises the name event. The
 * events are marked NonSerialized, so their subscribers are not carried along when the list is
 * serialized.
 */
using System;

namespace Melrevio.CZGLib.CZG.Chains
{
    /// <summary>
    /// Представляет коллекцию эл-тов АИ.
    /// </summary>
    [Serializable]
    public class CzgAnalogInputsList :
                            CZGElementListComponent<CzgAnalogInput>
    {
        public const string _ComponentName = "AnalogIn";

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgAnalogInput>> AnalogInputAdded;

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgAnalogInput>> AnalogInputRemoved;

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgAnalogInput>> AnalogInputNameChanged;

        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        public CzgAnalogInputsList(CzgConfigBase owner)
            : base(owner)
        {
        }

        public void Add(CzgAnalogInput analogInput)
        {
            base.Add(analogInput);
            OnAnalogInputAdded(analogInput);
        }

        public void Insert(int index, CzgAnalogInput analogInput)
        {
            base.Insert(index, analogInput);
            OnAnalogInputAdded(analogInput);
        }


        /// <summary>
        /// An input that is not in the list is ignored: nothing changes and no event is raised.
        /// </summary>
        public void Remove(CzgAnalogInput analogInput)
        {
            if (Contains(analogInput))
            {
                base.Remove(analogInput);
                OnAnalogInputRemoved(analogInput);
            }
        }

        /// <summary>
        /// Removes from the front one element at a time through Remove, so AnalogInputRemoved fires
        /// once per element; on an empty list the loop does not run.
        /// </summary>
        public void Clear()
        {
            while (Count > 0)
                Remove(this[0]);
        }

        protected virtual void OnAnalogInputAdded(CzgAnalogInput analogInput)
        {
            if (AnalogInputAdded != null)
                AnalogInputAdded(this, new CzgElementEventArgs<CzgAnalogInput>(analogInput));
        }

        protected virtual void OnAnalogInputRemoved(CzgAnalogInput analogInput)
        {
            if (AnalogInputRemoved != null)
                AnalogInputRemoved(this, new CzgElementEventArgs<CzgAnalogInput>(analogInput));
        }

        protected internal virtual void OnAnalogInputNameChanged(CzgAnalogInput analogInput)
        {
            if (AnalogInputNameChanged != null)
            {
                AnalogInputNameChanged(this, new CzgElementEventArgs<CzgAnalogInput>(analogInput));
            }
        }
    }
}
