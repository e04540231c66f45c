/*
 * Holds the texts for a password check window, together with a validation handler and an optional
 * terminal. Each text setter raises a change notification so the bound window updates.
 */
using Telerik.Windows.Controls;

namespace Arm4.View.Modals.Profile
{
    internal class PasswordCheckWindowViewModel : ViewModelBase
    {
        string _titleWindow;
        string _titleText;
        string _descText;
        string _descPassText;
        public TerminalBase Terminal { get; set; }
        public UserDataValidation UserDataValidationHandler { get; set; }

        /// <summary>
        /// Terminal is optional and defaults to null.
        /// </summary>
        public PasswordCheckWindowViewModel(string msg, string desc, string descPass, UserDataValidation userDataValidationHandler, TerminalBase terminal = null)
        {
            // The title is set through the field, so no notification is raised here, while the two
            // descriptions go through their setters; TitleText stays null until it is assigned.
            _titleWindow = msg;
            DescText = desc;
            DescPassText = descPass;
            UserDataValidationHandler = userDataValidationHandler;
            Terminal = terminal;
            
        }

        public string TitleWindow
        {
            get => _titleWindow;
            set
            {
                _titleWindow = value;
                OnPropertyChanged("TitleWindow");
            }
        }

        public string TitleText
        {
            get => _titleText;
            set
            {
                _titleText = value;
                OnPropertyChanged("TitleText");
            }
        }

        public string DescText
        {
            get => _descText;
            set
            {
                _descText = value;
                OnPropertyChanged("DescText");
            }
        }

        public string DescPassText
        {
            get => _descPassText;
            set
            {
                _descPassText = value;
                OnPropertyChanged("DescPassText");
            }
        }

    }
}
