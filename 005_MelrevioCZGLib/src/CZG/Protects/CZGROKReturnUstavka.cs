/*
 * Defines the Kвозвр setting of an RO protection, with a fixed range of 0.5 to 1.5, an absolute
 * dimensionless unit and an initial Value of 1.0.
 */
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Protects
{
    /// <summary>
    /// Уставка "Kвозвр" защиты РО.
    /// </summary>
    [System.Serializable]
    public sealed class CZGROKReturnUstavka : CZGROUstavka
    {
        public override LZGUnit Unit
        {
            get
            {
                // This walks four owners up from the setting list to reach the configuration's
                // LZGConfig, so the setting must be attached to a complete owner chain when Unit
                // is read.
                var lzgConfig = Owner.Owner.Owner.Owner.LZGConfig;
                return lzgConfig.UnitList[LZG.Units.Unit.DimensionlessQuantity];
            }
        }

        public override double Min
        {
            get { return 0.5; }
        }

        public override double Max
        {
            get { return 1.5; }
        }

        public override LZG.Protects.ProtectUstavkaUnitType AvaliableUnitType
        {
            get
            {
                return ProtectUstavkaUnitType.Absolute;
            }
        }

        public override bool ValueDiapasonUsing
        {
            get
            {
                return true;
            }
        }

        public CZGROKReturnUstavka(CZGProtectUstavkaList owner)
            : base(owner, Resources.CZGROKReturnUstavka_CZGROKReturnUstavka_Kвозврата)
        {
            // Replaces the 0.0 set by the CZGROUstavka constructor. DefaultValue still returns
            // Min, which is 0.5 here, not this 1.0.
            Value = 1.0;
            AcceptChanges();
        }
    }
}
