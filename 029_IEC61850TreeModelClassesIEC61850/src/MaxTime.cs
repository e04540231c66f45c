/*
 * Gives a millisecond-duration value the fixed name "MaxTime" and the MaxTime CID node type. When
 * built from a CID element, it copies the multiplier, unit and value. GetMaxTime returns null for
 * a null element.
 */
using IEC61850.Cid;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Enums;

namespace IEC61850TreeModel.Classes.IEC61850Project
{
    public class MaxTime: DurationInMilliSec
    {
        public override string Name
        {
            get
            {
                return "MaxTime";
            }
            set
            {}
        }

        public MaxTime()
            : base(Node61850Type.MaxTime)
        {
            UpdateProperties();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the properties exist before the CID values
        /// are copied in.
        /// </summary>
        public MaxTime(CidDurationInMilliSec elem): this()
        {
            this.Multiplier = elem.multiplier;
            this.Unit = elem.unit;
            this.Value = elem.value;
        }

        public static MaxTime GetMaxTime(CidDurationInMilliSec elem)
        {
            return elem != null ? new MaxTime(elem) : null;
        }

        public override CidBase PackToCid()
        {
            CidDurationInMilliSec cidValueWithUnitX = new CidDurationInMilliSec(CidNodeTypes.MaxTime);
            return this.PackToCid(cidValueWithUnitX);
        }
    }
}
