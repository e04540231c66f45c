/*
 * Gives a millisecond-duration value the fixed name "MinTime" and the MinTime CID node type. When
 * built from a CID element, it copies the multiplier, unit and value. GetMinTime returns null for
 * a null element.
 */
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class MinTime: DurationInMilliSec
    {
        public override string Name
        {
            get
            {
                return "MinTime";
            }
            set
            {}
        }

        public MinTime()
            : base(Node61850Type.MinTime)
        {
            UpdateProperties();
        }

        public MinTime(CidDurationInMilliSec elem): this()
        {
            this.Multiplier = elem.multiplier;
            this.Unit = elem.unit;
            this.Value = elem.value;
        }

        public static MinTime GetMinTime(CidDurationInMilliSec elem)
        {
            // A missing CID element yields no node rather than an exception.
            if (elem == null) return null;
            return new MinTime(elem);
        }

        public override CidBase PackToCid()
        {
            CidDurationInMilliSec cidValueWithUnitX = new CidDurationInMilliSec(CidNodeTypes.MinTime);
            return this.PackToCid(cidValueWithUnitX);
        }
    }
}
