using Melrevio.CZGLib.ETAL;
using System;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
	/// Представляет элемент компонента конфигурации КРЗ.
	/// </summary>
    [Serializable]
	public class CZGElement<TComponent> : CZGObject<TComponent>, ICzgElement 
		where TComponent : CZGComponent
	{
        /// <summary>
        /// Возвращает компонент конфигурации, к которому привязан данный объект.
        /// </summary>
        public TComponent CzgComponent
        {
            get
            {
                // Same object as Owner; it is null for an element created with the parameterless
                // constructor until an owner is assigned.
                return Owner;
            }
        }

        /// <summary>
        /// Возвращает индекс данного элемента в списке, в котором он находится. Если объект не находится в списке
        /// или же помещен в список, не реализующий типоспецифичный ICzgElementListComponent, то возвращается -1.
        /// </summary>
        public int Index
        {
            get
            {
                ICzgElementListComponent list = Owner as ICzgElementListComponent;
                // Returns -1 when the owner is null or is not a list component, so callers must
                // check for -1 before using the value as an index.
                return list != null ? list.IndexOf(this) : -1;
            }
        }

        /// <summary>
		/// Инициализирует новый экземпляр заданным владельцем.
		/// </summary>
		/// <param name="owner">Владелец.</param>
		protected CZGElement(TComponent owner)
			: base(owner)
		{

		}

        /// <summary>
        /// Creates an element without an owner; the notification overrides below tolerate this.
        /// </summary>
        protected CZGElement()
        {
        }

        protected override void OnCzgParameterChanged(ICzgParameter czgParameter)
        {
            base.OnCzgParameterChanged(czgParameter);
            // Forwards the parameter change to the owning component only when the element is
            // attached.
            if (Owner != null)
            {
                Owner.OnElementCzgParamenterChanged(this, czgParameter);
            }
        }

        protected override void OnNameChanged()
        {
            base.OnNameChanged();
            // A detached element raises only its own name notification.
            if (Owner != null)
                Owner.OnElementNameChanged(this);
        }

        /// <summary>
        /// Explicit implementation that exposes the typed component through the untyped interface.
        /// </summary>
        ICzgComponent ICzgElement.CzgComponent
        {
            get
            {
                return CzgComponent;
            }
        }
    }
}
