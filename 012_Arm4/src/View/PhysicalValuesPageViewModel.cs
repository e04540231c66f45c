/*
 * Builds a flat list of physical value view models, one for each physical output of each given
 * protect, kept in protect order and then output order. The protects come either from a list or
 * from a protect group's Protects collection.
 */
using Melrevio.CZGLib.CZG2.Protects;
using System.Collections.Generic;
using System.Linq;
using Arm4.View.ProtectSettings;

namespace Arm4.View
{
    class PhysicalValuesPageViewModel : PageViewModel
    {
        public List<PhysicalValueViewModel> Values { get; private set; }

        public PhysicalValuesPageViewModel()
        {
            Values = new List<PhysicalValueViewModel>();
        }
        public PhysicalValuesPageViewModel(List<CzgProtect2> protects)
            : this()
        {
            Values.AddRange(protects.SelectMany(x => x.PhysOutputs).Select(x => new PhysicalValueViewModel(x)));
        }
        public PhysicalValuesPageViewModel(CzgProtectGroup group)
            : this()
        {
            Values.AddRange(group.Protects.SelectMany(x => x.PhysOutputs).Select(x => new PhysicalValueViewModel(x)));
        }
    }
}
