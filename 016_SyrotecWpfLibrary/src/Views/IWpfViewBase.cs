/*
 * Contract for views: initialize with a BaseTerminal, uninitialize, refresh, and create a view
 * model.
 */
using Syrotec.WpfLibrary.ViewModels;
using Melrevio.ARMLib.Terminals;

namespace Syrotec.WpfLibrary.Views
{
    public interface IWpfViewBase
    {
        void Initialize(BaseTerminal terminal);

        void Uninitialize();

        void UpdateView();

        IArmViewModel CreateViewModel();
    }
}
