/*
 * Builds the editable parameter list for one IEC 103 variable's address settings when it is
 * constructed. Each parameter view model is paired with the value stored at the same position.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;

namespace Melrevio.CZGWpfPresentation.ViewModels.Protocols.Iec103
{
    public class Iec103ProtocolParametersViewModel : ProtocolParametersViewModelBase<CzgVariableTableItemIec103Parameters>
    {
        public Iec103ProtocolParametersViewModel(CzgVariableTableItemIec103Parameters parameters) : base(parameters)
        {
            InitializeParameters();
        }

        private void InitializeParameters()
        {
            if (_parameters != null)
            {
                // The value is looked up by the parameter's position in AddressType.Parameters, so
                // ParamValues must line up with that list.
                var paramsModelList = _parameters
                    .AddressType
                    .Parameters
                    .Select(p => new Iec103ParamViewModel(p, _parameters)
                    {
                        Value = _parameters.ParamValues[_parameters.AddressType.Parameters.IndexOf(p)].Value
                    }).ToList();

                // The collection is cleared and refilled in place, so bindings to ParamsModel stay
                // valid. A null _parameters leaves it as it was.
                ParamsModel.Clear();
                paramsModelList.ForEach(paramModel => ParamsModel.Add(paramModel));
            }
        }
    }
}
