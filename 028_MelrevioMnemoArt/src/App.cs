/*
 * Picks a start mode from the first command-line argument. "-gl" writes the element bitmap library
 * and exits, "-tm" composes the result mnemo scheme images and exits, "-tv" opens the main view,
 * and any other value exits.
 */
using System.Windows;
using System;
using System.Windows;

namespace Melrevio.MnemoArt
{
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // With no arguments the handler returns before any mode is chosen, and Shutdown is not
            // called.
            if (e.Args.Length < 1)
                return;
            switch (e.Args[0].Trim())
            {
                case "-gl":
                    ProgramAdditionalServices.GenerateLibraryBmps();
                    Shutdown();
                    break;
                case "-tm":
                    ProgramAdditionalServices.GenerateResultMnemoScheme();
                    Shutdown();
                    break;
                case "-tv":
                    StartupUri = new Uri("/src/Views/MainView.xaml", UriKind.Relative);
                    break;
                default:
                    Shutdown();
                    break;
            }
        }    
    }
}
