/*
 * Base for configuration components, owned by a CzgConfigBase that is also exposed as CzgConfig. A
 * nesting counter groups edits so that one completion event fires only when the outermost batch
 * closes. Elements report parameter and name changes through the protected internal On… methods,
 * which forward them to subscribers with the element wrapped in CzgElementEventArgs. The generic
 * subclass only casts Owner and CzgConfig to TConfig.
 */
using System;
using System.Windows.Forms;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Базовый класс компонента конфигурационного файла.
    /// Первый на вседригающей иерархии объектов конфигурационного файла. 
    /// </summary>
    [Serializable]
    public abstract class CZGComponent : CZGObject<CzgConfigBase>, ICzgComponent
    {
        public abstract string ComponentName { get; }

        /// <summary>
        /// Depth of currently open batches. EndBatchChanging and EndNameChanging both decrement
        /// this one counter.
        /// </summary>
        private int changersCnt = 0;

        public ICzgConfig CzgConfig
        {
            get
            {
                return this.Owner;
            }
        }

        protected CZGComponent(CzgConfigBase owner)
            : base(owner)
        {
        }

        public bool InBatchChanging => changersCnt > 0;

        public void BeginBatchChanging()
        {
            changersCnt++;
        }

        public void EndBatchChanging()
        {
            changersCnt--;
            // Clamping to zero means an End call with no matching Begin still raises the event and
            // never leaves a negative depth. Example: Begin, Begin, End leaves 1 and raises
            // nothing; the next End reaches 0 and raises BatchChangingComplete.
            if (changersCnt <= 0)
            {
                changersCnt = 0;
                OnBatchChangingComplete();
            }
        }

        public void BegindEndBathchChangingAction(Action action)
        {
            BeginBatchChanging();
            // A null action is allowed, and the Begin/End pair still runs, so completion is raised
            // whenever no outer batch is open.
            action?.Invoke();
            EndBatchChanging();
        }

        public void EndNameChanging()
        {
            // Closes a level opened by BeginBatchChanging, but at depth zero it raises NameChanged
            // instead of BatchChangingComplete.
            changersCnt--;
            if (changersCnt <= 0)
            {
                changersCnt = 0;
                OnNameChanged();
            }
        }

        /// <summary>
        /// Delegate fields are NonSerialized, so a deserialized component has no subscribers until
        /// handlers are added again.
        /// </summary>
        [NonSerialized]
        private EventHandler<CzgEventArgs> batchChangingComplete;

        public event EventHandler<CzgEventArgs> BatchChangingComplete
        {
            add { batchChangingComplete += value; }
            remove { batchChangingComplete -= value; }
        }

        protected virtual void OnBatchChangingComplete()
        {
            if (batchChangingComplete != null) batchChangingComplete(this, new CzgEventArgs());
        }

        [NonSerialized]
        private EventHandler<CzgElementEventArgs<ICzgElement>> elementCzgParamenterChanged;

        public event EventHandler<CzgElementEventArgs<ICzgElement>> ElementCzgParamenterChanged
        {
            add { this.elementCzgParamenterChanged += value; }
            remove { this.elementCzgParamenterChanged -= value; }
        }

        /// <summary>
        /// The event args carry only the element. The czgParameter argument is available to
        /// overrides but is not passed to subscribers here.
        /// </summary>
        protected internal virtual void OnElementCzgParamenterChanged(ICzgElement element, ICzgParameter czgParameter)
        {
            if (this.elementCzgParamenterChanged != null)
                this.elementCzgParamenterChanged(this, new CzgElementEventArgs<ICzgElement>(element));
        }

        [NonSerialized]
        private EventHandler<CzgElementEventArgs<ICzgElement>> elementNameChanged;

        public event EventHandler<CzgElementEventArgs<ICzgElement>> ElementNameChanged
        {
            add { this.elementNameChanged += value; }
            remove { this.elementNameChanged -= value; }
        }

        protected internal virtual void OnElementNameChanged(ICzgElement element)
        {
            if (this.elementNameChanged != null)
                this.elementNameChanged(this, new CzgElementEventArgs<ICzgElement>(element));
        }

        [NonSerialized]
        private EventHandler<CzgEventArgs> nameChanged;

        public event EventHandler<CzgEventArgs> NameChanged
        {
            add { this.nameChanged += value; }
            remove { this.nameChanged -= value; }
        }

        protected internal virtual void OnNameChanged()
        {
            if (this.nameChanged != null)
                this.nameChanged(this, new CzgEventArgs());
        }
    }

    /// <summary>
    /// Базовый класс компонента конфигурационного файла.
    /// </summary>
    [Serializable]
    public abstract class CzgComponent<TConfig> : CZGComponent
        where TConfig : CzgConfigBase
    {
        public new TConfig Owner
        {
            get
            {
                // The cast throws InvalidCastException when the owner is not a TConfig.
                return (TConfig)base.Owner;
            }
        }

        public new TConfig CzgConfig
        {
            get
            {
                return (TConfig)base.CzgConfig;
            }
        }

        protected CzgComponent(TConfig owner)
        	: base(owner)
        {
        }
    }
}
