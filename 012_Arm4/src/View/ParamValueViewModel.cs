/*
 * Indexer over the owner's values. Every get and set is forwarded straight to the owner's GetValue
 * and SetValue for that index.
 */
namespace Arm4.View
{
    class ParamValueViewModel : ViewModelBase<ParameterViewModel>
    {
        public ParamValueViewModel(ParameterViewModel owner) : base(owner)
        {
        }

        public object this[int index]
        {
            get { return Owner.GetValue(index); }
            set { Owner.SetValue(index, value); }
        }
    }
}
