/*
 * Shows modal WPF windows and WinForms common dialogs, tracking them in static state so that every
 * open dialog can be closed at once. WPF windows form a stack: each new one is owned by the
 * topmost tracked window, or by the main window when none is open, and it leaves the stack when
 * its modal loop ends. Only one common dialog is remembered at a time, and Close cannot dismiss
 * it, so Close flags it and ShowDialog then reports Cancel. The typed Show* helpers build a
 * specific window, pass it through ShowDialog(Window) and copy its results back into ref or out
 * parameters.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Arm4.Model;
using Melrevio.Base;
using Melrevio.Common;

namespace Arm4.View
{
    // Оконный менеджер
    class DialogManager : IDialogManager
    {
        /// <summary>
        /// Static, so every instance shares one stack of open WPF dialogs; the last entry is the
        /// topmost.
        /// </summary>
        static readonly System.Collections.Generic.List<Window> _currentWindowDialogs = new System.Collections.Generic.List<Window>();
        /// <summary>
        /// Common dialogs that Close asked to dismiss; each entry is removed again by the
        /// ShowDialog call that showed it.
        /// </summary>
        static readonly System.Collections.Generic.List<CommonDialog> _closeFormsCommonDialogs = new System.Collections.Generic.List<CommonDialog>();

        // Окно отображается?
        public static bool HasOpenDialog => _currentWindowDialogs.Any() || _currentFormsCommonDialog != null;

        // Диалоговый режим выполнения
        public bool? ShowDialog(Window window)
        {
            // For nested dialogs: a dialog opened from open dialog A gets A as owner and so stays
            // above it. A window that already has an owner keeps it.
            Window owner = _currentWindowDialogs.LastOrDefault() ?? System.Windows.Application.Current?.MainWindow;
            if (window.Owner == null && owner != null)
                window.Owner = owner;

            // Added before the modal loop starts, so dialogs opened from inside it and Close can
            // both find it.
            _currentWindowDialogs.Add(window);

            WindowActivityTracing.Attach(window);

            bool? result = null;
            try
            {
                result = window.ShowDialog();
            }
            catch (Exception ex)
            {
                // An exception from the modal loop is reported through logging and the window is
                // closed; result then stays null.
                Logging.InfoVisible(ex.Message);
                window.Close();
            }
            finally
            {
                // Close may already have removed this window from the stack, hence the check
                // before removing it.
                if (_currentWindowDialogs.Contains(window))
                    _currentWindowDialogs.Remove(window);
                WindowActivityTracing.Unbind(window);
            }

            return result;
        }

        private static CommonDialog _currentFormsCommonDialog;

        // Диалоговый режим выполнения
        public DialogResult ShowDialog(CommonDialog dialog)
        {
            _currentFormsCommonDialog = dialog;
            // On Wine an info message is shown first, and the dialog opens only after it.
            if (Common.IsWineSystem) Message.Info(Cfg.Properties.Resources.Wine_MaxLenthPath_InfoMsg, null);
            DialogResult result = dialog.ShowDialog();
            // If Close flagged this dialog while it was open, the user's actual choice is dropped
            // and Cancel is returned.
            if (_closeFormsCommonDialogs.Contains(dialog))
            {
                _closeFormsCommonDialogs.Remove(dialog);
                _currentFormsCommonDialog = null;
                return DialogResult.Cancel;
            }
            _currentFormsCommonDialog = null;
            return result;
        }

        // Состояние окна "Закрытие"
        public bool IsClosingState { get; private set; }

        // Закрытие всех диалогов
        public void Close()
        {
            IsClosingState = true;

            // Closes from the topmost window down. Each Close ends that window's modal loop, whose
            // finally block then finds it already removed.
            while (_currentWindowDialogs.Count > 0)
            {
                _currentWindowDialogs[_currentWindowDialogs.Count - 1].Close();
                _currentWindowDialogs.RemoveAt(_currentWindowDialogs.Count - 1);
            }
            // A common dialog cannot be closed from here, so it is only flagged for its ShowDialog
            // call.
            if (_currentFormsCommonDialog != null)
                _closeFormsCommonDialogs.Add(_currentFormsCommonDialog);

            IsClosingState = false;
        }


        public bool? ShowRenameDialog(string title, string labelText, ref string value)
        {
            RenameDialog renameDialog = new RenameDialog {Value = value, Title = title, Label = {Text = labelText}};
            bool? result = ShowDialog(renameDialog);
            // Value is copied back whatever the result, so a cancelled dialog still writes its
            // Value into the caller's variable.
            value = renameDialog.Value;
            return result;
        }
        public bool? ShowWriteConfirmView(string msg, string pwd, UserDataValidation UserDataValidationHandler, bool needLogin = false, bool authorization200 = true, bool showError = false, TerminalBase terminal = null)
        {
            WriteConfirmView view = new WriteConfirmView(msg, pwd, needLogin, authorization200, showError)
            {
                Terminal = terminal,
                UserDataValidationHandler = UserDataValidationHandler
            };
            return ShowDialog(view);
        }

        public bool? ShowPasswordCheckWindow(string msg, string pwd, string desc, string descPass, UserDataValidation userDataValidationHandler, bool showError = false, TerminalBase terminal = null)
        {
            View.Modals.PasswordCheckWindow view = new View.Modals.PasswordCheckWindow(pwd, showError)
            {
                DataContext = new View.Modals.Profile.PasswordCheckWindowViewModel(msg, desc, descPass, userDataValidationHandler, terminal)
            };

            return ShowDialog(view);
        }
        public bool? ShowComboBoxDialog(string title, System.Collections.Generic.List<string> items, out int index)
        {
            var comboBoxView = new ComboBoxDialog(title){ StringItems = items };
            bool? result = ShowDialog(comboBoxView);
            // The selected index is read regardless of the result, as with the rename dialog.
            index = comboBoxView.SelectedIndex;
            return result;
        }

        public bool? ShowConfigVerifyView(string title, System.Collections.Generic.List<VerificationMessage> messages)
        {
            ConfigVerifyView view = new ConfigVerifyView(messages, title);
            return ShowDialog(view);
        }
    }
}
