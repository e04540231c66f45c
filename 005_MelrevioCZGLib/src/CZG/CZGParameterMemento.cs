/*
 * Snapshots a parameter's values as a copied array, so later edits leave it unchanged; the caller
 * sets ActiveValueIndex.
 */
using System.Linq;

namespace Melrevio.CZGLib.CZG
{
    internal class CzgParameterMemento<T> : CzgMemento
    {
        public T[] Values { get; private set; }

        public byte ActiveValueIndex { get; set; }

        public CzgParameterMemento(ICzgParameter<T> czgParam)
        {
            Values = czgParam.Values != null ? czgParam.Values.ToArray():null;
        }
    }
}
