/*
 * Base for equipment view models: a name, an index that subclasses supply, and one ChainViewModel
 * per chain setting, plus shared limits and the allowed chain modes.
 */
using Melrevio.Comtrade.ViewModels.Base;
using Melrevio.CZGLib.CZG2.Chains;

namespace Melrevio.Comtrade.ViewModels.Base
{
    public abstract class ElectricalEquipmentViewModel : ObservableObject
    {
        public const int MaxEquipmentsCount = 10;
        public const int MaxNameLength = 128;

        public virtual string Name { get; set; }
        public virtual int Index { get; }
        public ChainViewModel[] ChainsSettings { get; set; }

        protected ElectricalEquipmentViewModel()
        {
        }

        protected static CzgChainMode[] _allowedChains = { CzgChainMode.Undefined, CzgChainMode.Phase, CzgChainMode.Linear, CzgChainMode.Null };
    }
}
