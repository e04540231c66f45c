namespace Melrevio.CZGWpfPresentation.Services.Interfaces
{
    /// <summary>
    /// Opens the dialog window that fits a view model; false when none fits.
    /// </summary>
    public interface IDialogWindowService
    {
        bool OpenWindowAndReturnValue<T>(T viewModel, params object[] additions) where T : class;
    }
}
