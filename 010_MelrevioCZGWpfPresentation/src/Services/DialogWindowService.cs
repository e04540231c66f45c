/*
 * Opens a modal signal-type selection dialog when it is asked on behalf of a data-set settings
 * view model. The allowed and disallowed object types come from the extra arguments. The return
 * value tells the caller whether a dialog was shown.
 */
using System.Collections.Generic;
using System.Windows;
using Melrevio.CZGWpfPresentation.Services.Interfaces;
using Melrevio.CZGWpfPresentation.ViewModels.Iec61850DataSetViewModels;
using Melrevio.CZGWpfPresentation.ViewModels.SignalTypeDialogWindowViewModels;
using Melrevio.CZGWpfPresentation.Views.Windows;
using static IEC61850.CidEnums;

namespace Melrevio.CZGWpfPresentation.Services
{
    public class DialogWindowService : IDialogWindowService
    {
        public bool OpenWindowAndReturnValue<T>(T viewModel, params object[] additions) where T : class
        {
            // The view model type and the first two additions must all match: an array of allowed
            // types, then a list of disallowed types. Any other call shows nothing and returns
            // false.
            if (viewModel is DataSetSettingsViewModel && additions.Length >= 2 && additions[0] is ObjectTypesEnum[] allowsTypes && additions[1] is List<ObjectTypesEnum> disalowsTypes)
            {
                var window = new SignalTypeDialogWindow();

                // Passing window.Close lets the dialog's view model close its own window, which
                // ends ShowDialog.
                var viewModle = new SignalTypeDialogWindowViewModel(allowsTypes, window.Close, disalowsTypes);
                window.DataContext = viewModle;
          
                window.ShowDialog();

                // The result is true however the dialog was closed.
                return true;
            }
            else
            {
                return false;    
            }
        }
    }
}
