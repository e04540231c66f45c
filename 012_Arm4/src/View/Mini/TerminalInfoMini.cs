/*
 * Page view model for the connected terminal's description and time. Without a connection
 * Description stays null, and Caption and Name read through it.
 */
using Arm4.Model;

namespace Arm4.View.Mini
{
    internal class TerminalInfoMini : PageViewModelBase
    {
        public TermDescription Description { get; }

        public System.DateTime TermDateTime { get; set; }
        public string TerminalTimeShort { get; set; }
        public string TerminalTime { get; set; }

        public string Caption => Description.Caption;
        public string Name => Description.Name;

        public TerminalInfoMini()
        {
            if(MainViewModel.Instance.HasConnection)
           Description = MainViewModel.Instance.TerminalBase.Connection.Description;
        }
    }
}
