/*
 * Base for protocol parameter view models: it keeps the parameter object of type TVar and starts
 * an empty list of ParamViewModel rows for derived classes to fill.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;

namespace Melrevio.CZGWpfPresentation.ViewModels.Protocols
{
    public abstract class ProtocolParametersViewModelBase<TVar> : ViewModelBase, IProtocolParamsViewModel
        where TVar : CzgVariableTableItemBaseParameters
    {
        protected TVar _parameters;

        public List<ParamViewModel> ParamsModel { get; set; }

        protected ProtocolParametersViewModelBase(TVar parameters)
        {
            ParamsModel = new List<ParamViewModel>();
            _parameters = parameters;
        }
    }
}
