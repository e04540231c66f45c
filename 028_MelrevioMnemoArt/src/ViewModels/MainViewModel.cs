namespace Melrevio.MnemoArt.ViewModels
{
    using System.Windows;
    using System.Windows.Input;


    using Melrevio.CZGWpfPresentation.Commands;

    /// <summary>
    /// Представляет ViewModel для класса главного окна.
    /// </summary>
    public class MainViewModel
        : ViewModelBase
    {
        /// <summary>
        /// The m_ exit command.
        /// </summary>
        private DelegateCommand m_ExitCommand;

        /// <summary>
        /// Gets the exit command.
        /// </summary>
        public ICommand ExitCommand
        {
            get
            {
                if (this.m_ExitCommand == null)
                {
                    // Created on first access and reused afterwards, so bindings always get the
                    // same command instance.
                    this.m_ExitCommand = new DelegateCommand(Exit);
                }

                return this.m_ExitCommand;
            }
        }

        /// <summary>
        /// The exit.
        /// </summary>
        public static void Exit()
        {
            // Shuts down the whole application, not only the window that owns this model.
            Application.Current.Shutdown();
        }
    }
}
