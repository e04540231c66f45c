/*
 * Holds a protection's setting steps. When a library protection is given, it creates one step per
 * library setting; otherwise it creates exactly two RO settings, Уср then Kвозвр. The string
 * indexer finds a setting by exact ordinal name match and returns null when none matches.
 */
using System.Linq;
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.CZGLib.CZG.Protects
{
    /// <summary>Список ступеней уставок защиты.</summary>
    [System.Serializable]
    public class CZGProtectUstavkaList : CzgChildElementsContainerBase<CZGProtect, CZGProtectUstavka>
    {
        public CZGProtectUstavka this[string name]
        {
            get { return this.FirstOrDefault(item => string.CompareOrdinal(name, item.Name) == 0); }
        }

        public CZGProtectUstavkaList(CZGProtect owner, LZGProtect lzgProtect)
            : base(owner)
        {
            if (lzgProtect != null)
            {
                foreach (var lzgUstavka in lzgProtect.UstavkaList)
                    Add(new CZGProtectUstavka(this, lzgUstavka));
            }
            else
            {
                Add(new CZGROUSrabUstavka(this));
                Add(new CZGROKReturnUstavka(this));
            }

            // AcceptChanges runs in both branches, unlike in the output and sample lists.
            AcceptChanges();
        }
    }
}
