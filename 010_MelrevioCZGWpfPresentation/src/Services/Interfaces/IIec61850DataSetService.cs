using System.Windows.Controls;

namespace Melrevio.CZGWpfPresentation.Services.Interfaces
{
    /// <summary>
    /// Gives the IEC 61850 data set view its parameters control and the data model mode.
    /// </summary>
    public interface IIec61850DataSetService
    {
        UserControl GetParametersView();

        bool GetUserDataModalValue();
    }
}
