using System.Windows.Controls;
using Melrevio. Common;
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGWpfPresentation.Properties;
using Melrevio.CZGWpfPresentation.ViewModels;
using Melrevio.CZGWpfPresentation.ViewModels.Protocols.Iec103;

namespace Melrevio.CZGWpfPresentation.Views
{
    /// <summary>
    /// The base class for configuration-bound views. Initialize stores the configuration, asks the
    /// subclass for a view model or falls back to the existing DataContext, gives that view model
    /// the configuration and command manager, and makes it the DataContext. Subclasses hook in
    /// through Initializing, CreateViewModel and Initialized, called in that order. Uninitialize
    /// reverses the wiring, and UpdateView refreshes the view model and redraws.
    /// </summary>
    public class WpfView : UserControl
    {
        protected CzgConfig2 CzgConfig { get; private set; }

        public void Initialize(CzgConfig2 czgConfig, CzgCommandManager commandManager)
        {
            CzgConfig = czgConfig;
            Initializing();
            // A DataContext from the XAML of the MnemoArt ViewModelBase type gets the command
            // manager even if a created view model then replaces it.
            if (DataContext is Melrevio.MnemoArt.ViewModels.ViewModelBase)
            {
                (DataContext as Melrevio.MnemoArt.ViewModels.ViewModelBase).CommandManager = commandManager;
            }
            viewModel = CreateViewModel(czgConfig) ?? DataContext as IViewModel;
            if (viewModel != null)
            {
                // A failed view model stops initialization here, after the field is set but before
                // the DataContext is changed and before Initialized runs.
                if (viewModel is Melrevio.CZGWpfPresentation.ViewModels.ViewModelBase && !(viewModel as Melrevio.CZGWpfPresentation.ViewModels.ViewModelBase).IsSuccess) return;
                // A configuration the view model already has is kept; the one passed in is only a
                // default.
                if (viewModel.CzgConfig == null) viewModel.CzgConfig = czgConfig;
                viewModel.CommandManager = commandManager;
                DataContext = viewModel;
                Initialized();
            }
        }

        protected virtual void Initializing()
        {
        }


        protected virtual void Initialized()
        {
        }


        public void Uninitialize()
        {
            // The hook runs first, even when there is no view model; without one, CzgConfig and
            // the DataContext are left as they are.
            Unitializing();
            if (viewModel == null) return;
            DataContext = null;
            CzgConfig = null;
            viewModel.CzgConfig = null;
            viewModel.CommandManager = null;
            viewModel = null;
        }

        protected virtual void Unitializing()
        {
        }


        public virtual void UpdateView()
        {
            if (viewModel != null)
            {
                viewModel.Update();
                InvalidateVisual();
            }
        }

        protected virtual IViewModel CreateViewModel(CzgConfig2 config)
        {
            return null;
        }
        /// <summary>
        /// Set by Initialize and cleared by Uninitialize; while it is null, UpdateView does
        /// nothing.
        /// </summary>
        private IViewModel viewModel;
    }
}
