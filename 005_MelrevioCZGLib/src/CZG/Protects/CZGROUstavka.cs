/*
 * Base for the two RO settings, which have no library setting. DefaultValue is always the current
 * Min and Step is fixed at 0.001. Construction sets Absolute units, a Value of 0.0 and the given
 * name before calling AcceptChanges.
 */
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.CZGLib.CZG.Protects
{
    [System.Serializable]
    public abstract class CZGROUstavka : CZGProtectUstavka
    {
        public sealed override double DefaultValue { get { return Min; } }

        public sealed override double Step { get { return 0.001; } }

        protected CZGROUstavka(CZGProtectUstavkaList owner, string name)
            : base(owner, null)
        {
            UnitType = ProtectUstavkaUnitType.Absolute;
            Value = 0.0;
            Name = name;
            AcceptChanges();
        }
    }
}
