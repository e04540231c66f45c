using System.Collections.Generic;

namespace Melrevio.CZGWpfPresentation.ViewModels.Protocols
{
    /// <summary>
    /// Parameters of a variable's address type, as the parameter dialog shows them.
    /// </summary>
    public interface IProtocolParamsViewModel
    {
        List<ParamViewModel> ParamsModel { get; }
    }
}
