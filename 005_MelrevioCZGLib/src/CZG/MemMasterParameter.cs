using MementoMaster;
using MementoMaster.Classes;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>   A memory master parameter. </summary>
    /// <remarks>  13.02.2025. </remarks>
    /// <typeparam name="T"> Generic type parameter. </typeparam>

    public class MemMasterParameter<T> : CZGParameter<T>
    {
        /// <summary>
        /// Changes are taken only from the Unit value, so a non-Unit value always reads as
        /// unchanged.
        /// </summary>
        public override bool IsChanged
        {
            get
            {
                var unit = Value as Unit;
                return unit != null && unit.IsChanged;
            }
        }

        /// <summary>
        /// Accepts changes on the Unit only; the base value arrays are not re-based.
        /// </summary>
        protected internal override void AcceptChanges()
        {
            var unit = Value as Unit;
            if (unit != null)
                unit.AcceptChanges();
        }

        /// <summary>
        /// Declines changes on the Unit only, as AcceptChanges accepts them there: the base value
        /// arrays still hold the value from before the Unit was set.
        /// </summary>
        protected internal override void DeclineChanges()
        {
            var unit = Value as Unit;
            if (unit != null)
                unit.DeclineChanges();
        }
    }
}
