/*
 * A modal dialog that confirms a write by password, in one of two modes. Given a fixed password,
 * it compares the entry locally and counts failures on the Terminal, blocking further attempts for
 * 300 seconds after three wrong entries. Without a fixed password, it passes the login and
 * password to UserDataValidationHandler and closes only when that returns true, or closes at once
 * if no handler is set. DialogResult becomes true only on success, and Cancel closes without
 * setting it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using Cfg.Properties;

namespace Arm4.View
{
    /// <summary>
    /// Returns true when the login and password are accepted; otherwise errorMsg carries the text
    /// to show.
    /// </summary>
    public delegate bool UserDataValidation(string login, string password, out string errorMsg);

    /// <summary>
    /// Логика взаимодействия для WriteConfirmView.xaml
    /// </summary>
    public partial class WriteConfirmView : Window
    {
        internal TerminalBase Terminal { get; set; }
        public bool IsError = false; // T200_Verification of the password / username and password by the terminal
        private readonly string _pwd;
        /// <summary>
        /// When false, OK starts disabled and is enabled only while both login and password are
        /// non-empty.
        /// </summary>
        private bool _authorization200;
        public UserDataValidation UserDataValidationHandler;
        private bool _showError;
        /// <summary>
        /// Failures are counted on the Terminal, so the count carries over between instances of
        /// this dialog.
        /// </summary>
        private const byte MaxFailedAuthCnt = 3;

        /// <summary>
        /// The user's own dialogs: the login and password that the validation handler checks with the
        /// terminal (OK once both are filled, its errors shown), or with isNewPassword the new password
        /// alone (as the user administration asks it).
        /// </summary>
        public WriteConfirmView(string msg, bool isNewPassword = false)
            : this(msg, null, !isNewPassword, isNewPassword, !isNewPassword)
        {
        }

        /// <summary>
        /// A non-empty pwd selects the local password check, and the validation handler is then
        /// never used. The first constructor always passes null here.
        /// </summary>
        public WriteConfirmView(string msg, string pwd, bool needLogin = false, bool authorization200 = true, bool showError = false)
        {
            InitializeComponent();
            TextBlockMsg.Text = msg;
            _pwd = pwd;
            btnOk.IsEnabled = _authorization200 = authorization200;
            _showError = showError;

            if (!needLogin)
            {
                LoginText.Visibility = Visibility.Collapsed;
                Login.Visibility = Visibility.Collapsed;
            }

            if (needLogin)
                Login.Focus();
            else
                Password.Focus();
        }

        private void OkClick (object sender, RoutedEventArgs e)
        {
            // Whole seconds left of a block; with no Terminal there is no block. Example: a block
            // ending 120.6 seconds from now gives 120, and OK is refused with that wait.
            int waitingTime = Terminal == null ? 0 : (int)(Terminal.NextAllowedAuthorizationTime - DateTime.Now).TotalSeconds;
            if (waitingTime > 0)
            {
                Message.Error(String.Format(CultureInfo.CurrentUICulture, global::Cfg.Properties.Resources.T200_Authorization_TryAgainLater, waitingTime));
                return;
            }

            if (!string.IsNullOrEmpty(_pwd))
            {
                if (Password.Password == _pwd)
                {
                    if (Terminal != null)
                    {
                        // A correct password clears the counter and any pending block.
                        Terminal.FailedAutorizationCount = 0;
                        Terminal.NextAllowedAuthorizationTime = DateTime.Now;
                    }
                    DialogResult = true;
                    Close();
                    return;
                }

                IsError = true; // T200_Verification of the password / username and password by the terminal
                if (Terminal != null)
                {
                    Terminal.ActionTerminalLog.Write(global::Cfg.Properties.Resources.T200_UnsuccessfulAttemptToConfirmPassword);
                    Terminal.FailedAutorizationCount++;
                    // The third failure without an intervening success resets the counter and
                    // blocks attempts for 300 seconds. The message then shows the wait, which
                    // truncation may bring just under 300.
                    if (Terminal.FailedAutorizationCount >= MaxFailedAuthCnt)
                    {
                        Terminal.ActionTerminalLog.Write(global::Cfg.Properties.Resources.BlockingAuthorizationFor5Minutes);
                        Terminal.FailedAutorizationCount = 0;
                        Terminal.NextAllowedAuthorizationTime = DateTime.Now.AddSeconds(300);
                        waitingTime = (int)(Terminal.NextAllowedAuthorizationTime - DateTime.Now).TotalSeconds;
                        Message.Error(string.Format(CultureInfo.CurrentUICulture, global::Cfg.Properties.Resources.WrongPassword + Environment.NewLine + global::Cfg.Properties.Resources.T200_Authorization_TryAgainLater, waitingTime));
                    }
                    else
                        Message.Error(global::Cfg.Properties.Resources.WrongPassword);
                }
                else
                    Message.Error(global::Cfg.Properties.Resources.WrongPassword);

                return;
            }

            // In handler mode, a failure leaves the dialog open for another try. errMsg is shown
            // only when showError was set and the message is non-empty.
            if (UserDataValidationHandler != null)
            {
                string errMsg;
                if (!UserDataValidationHandler(Login.Text, Password.Password, out errMsg))
                {
                    if (_showError && !string.IsNullOrEmpty(errMsg))
                        Message.Error(errMsg, this);
                }
                else
                {
                    DialogResult = true;
                    Close();
                }
            }
            else
            {
                DialogResult = true;
                Close();
            }
        }

        /// <summary>
        /// Runs on key events in the input fields. When authorization200 is true, OK stays enabled
        /// and this does nothing.
        /// </summary>
        private void Password_BtnOkEnable(object sender, KeyEventArgs e)
        {
            if (!_authorization200)
                btnOk.IsEnabled = !string.IsNullOrEmpty(Login.Text) && !string.IsNullOrEmpty(Password.Password);
        }

        /// <summary>
        /// DialogResult is left unset here, so ShowDialog reports false.
        /// </summary>
        private void CancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
