/*
 * Builds a flat list of physical values taken from protect outputs and from switchgear control
 * block modules. SyncValues rebuilds the list from scratch, and an item's 1-based position is its
 * value number.
 */
using System.Linq;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.PhysicalValuesContainer
{
    [System.Serializable]
    public class CzgPhysicalValueList : CzgElementListComponent2<CzgPhysicalValue>
    {
        public override string ComponentName
        {
            get { return "PhysicalValues"; }
        }
        public CzgPhysicalValueList(CzgConfig2 owner) : base(owner)
        {

        }
        public void SyncValues()
        {
            // Clearing first means repeated calls never duplicate entries; with no owner the list
            // stays empty.
            Clear();
            if (Owner == null) return;

            if (Owner.ProtectList != null)
            {
                // Protect outputs come first, followed by each switchgear module's
                // DelaysDiscreteInput, and this order fixes the numbers GetValueNumber returns.
                Owner.ProtectList.SelectMany(p => p.PhysOutputs).ToList().ForEach(x => Add(new CzgPhysicalValue(x)));
            }

            if (Owner.BlockList.SwitchgearControlBlockList != null)
            {
                foreach (var elm in Owner.BlockList.SwitchgearControlBlockList.OfType<CzgSwitchgearControlBlock>()
                    .SelectMany(x => x.Modules).Select(x => x.DelaysDiscreteInput))
                    Add(new CzgPhysicalValue(elm));
            }
        }

        public int GetValueNumber(IPhysicalValue value)
        {
            // Matches by reference on the wrapped value; the third entry gives 3.
            var elem = this.FirstOrDefault(x => x.Value == value);
            return IndexOf(elem) + 1;
        }
    }

    public class CzgPhysicalValue : CZGElement<CzgPhysicalValueList>
    {
        public IPhysicalValue Value { get; private set;}
        public CzgPhysicalValue(IPhysicalValue value)
        {
            Value = value;
        }
    }
}
