/*
 * Asks the user for a password and closes the dialog with a true result only when it is accepted.
 * There are two modes: when the window was given a non-empty password, the input must match it and
 * failures are counted on the view model's terminal, which can lock out further tries; otherwise
 * the input goes to the view model's validation handler. The DataContext must be a
 * PasswordCheckWindowViewModel by the time OK is pressed.
 */
using System;
using Arm4.View.Modals.Profile;
using Cfg.Properties;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;

namespace Arm4.View.Modals
{
    /// <summary>
    /// Логика взаимодействия для PasswordCheckWindow.xaml
    /// </summary>
    public partial class PasswordCheckWindow : Window
    {
        #region Constructor
        /// <summary>
        /// Инициализация нового экземпляра класса.
        /// </summary>
        public PasswordCheckWindow(string pass, bool showError)
        {
            InitializeComponent();
            _pwd = pass;
            _showError = showError;
            // Focus goes to the password box so the user can type at once.
            Password.Focus();
        }
        #endregion

        #region Properties
        private PasswordCheckWindowViewModel _viewModel;
        readonly private string _pwd;	// пароль инициализации окна
        private bool _showError;
        /// <summary>
        /// After this many wrong entries in a row, the terminal is locked for 300 seconds.
        /// </summary>
        private const byte MaxFailedAuthCnt = 3;
        #endregion

        #region Methods
        /// <summary>
        /// Обработчик нажатия кнопки "OK".
        /// </summary>
        private void ClickOk(object sender, RoutedEventArgs e)
        {
            _viewModel = (PasswordCheckWindowViewModel)DataContext;

            if (_viewModel == null)
            {
                // Setting DialogResult closes the modal window, so with no view model the dialog
                // ends as cancelled.
                DialogResult = false;
                return;
            }

            var term = _viewModel.Terminal;

            // Выходим, если попробовали подобрать пароль и не вышел запрет попытки проверки пароля
            var secWaitForPwdRepeat = term == null ? 0 : (int)(term.NextAllowedAuthorizationTime - System.DateTime.Now).TotalSeconds;
            // The remaining wait is cut to whole seconds, so 4.7 s left gives 4 and blocks, while
            // 0.6 s left gives 0 and lets the check run; with no terminal the wait is always 0.
            if (secWaitForPwdRepeat > 0)
            {
                Message.Error(string.Format(CultureInfo.CurrentUICulture, Cfg.Properties.Resources.T200_Authorization_TryAgainLater, secWaitForPwdRepeat));
                return;
            }

            // Проверка пвроля администратора
            if (!string.IsNullOrEmpty(_pwd))
            {
                // The comparison is exact and case-sensitive.
                if (Password.Password == _pwd)
                {
                    // A terminal may be absent; the counters are reset only when one is set.
                    if (term != null)
                    {
                        term.FailedAutorizationCount = 0;
                        term.NextAllowedAuthorizationTime = DateTime.Now; // Сделать время, когда можно начать использовать программирование
                    }
                    DialogResult = true;
                }
                else if (term == null)
                    Message.Error(Cfg.Properties.Resources.WrongPassword);
                else
                {
                    term.ActionTerminalLog.Write(Cfg.Properties.Resources.T200_UnsuccessfulAttemptToConfirmPassword);

                    // Failures go 1, 2, 3; the third one starts the lockout and sets the count
                    // back to 0, so three more failures are needed after the lock ends.
                    term.FailedAutorizationCount++;
                    if (term.FailedAutorizationCount >= MaxFailedAuthCnt)
                    {
                        term.ActionTerminalLog.Write(Cfg.Properties.Resources.BlockingAuthorizationFor5Minutes);
                        term.FailedAutorizationCount = 0;
                        term.NextAllowedAuthorizationTime = DateTime.Now.AddSeconds(300);
                        // The wait is counted again from the time just set, which gives 299 or 300
                        // seconds after truncation.
                        secWaitForPwdRepeat = (int)(term.NextAllowedAuthorizationTime - System.DateTime.Now).TotalSeconds;
                        // The two resource strings are joined before formatting, so the seconds
                        // fill the placeholder in the try-again text.
                        Message.Error(string.Format(CultureInfo.CurrentUICulture, Cfg.Properties.Resources.WrongPassword + Environment.NewLine + Cfg.Properties.Resources.T200_Authorization_TryAgainLater, secWaitForPwdRepeat));
                    }
                    else
                        Message.Error(Cfg.Properties.Resources.WrongPassword);
                }
                // A wrong password keeps the dialog open, and this mode never falls through to the
                // validation handler.
                return;
            }

            // Письро устройства
            if (_viewModel.UserDataValidationHandler != null)
            {
                string strResult;
                // The handler gets an empty first argument and the typed password, and returns an
                // error text through strResult.
                if (!_viewModel.UserDataValidationHandler(string.Empty, Password.Password, out strResult))
                {
                    // On failure the dialog stays open; the error is shown only if the window was
                    // created with showError and the handler gave a message.
                    if (_showError && !string.IsNullOrEmpty(strResult))
                        Message.Error(strResult, this);
                }
                else
                    DialogResult = true;
                return;
            }

        }
        #endregion Methods
    }
}
