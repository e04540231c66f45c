/*
 * Exposes the owner's changed flags through an indexer, each read asking GetChanged, and Any asks
 * GetAnyChanged.
 */
namespace Arm4.View
{
    class ParamChangedViewModel : ViewModelBase<ParameterViewModel>
    {
        public ParamChangedViewModel(ParameterViewModel owner) : base(owner)
        {
        }

        public bool this[int index] => Owner.GetChanged(index);

        public bool Any => Owner.GetAnyChanged();
    }
}
