/*
 * Static entry point for dialogs that forwards every call to the IDialogManager stored in
 * DialogManager. Until a manager is set, calls do nothing and return neutral results: null for the
 * bool? methods, Cancel for common dialogs and false for IsClosingState.
 */
using System.Windows;
using System.Windows.Forms;
using Arm4.Model;
using Melrevio.Base;

namespace Arm4.View
{
    // Сервис окон
    static class DialogService
    {
        /// <summary>
        /// Must be assigned before any dialog can appear; while it is null every call is a no-op.
        /// </summary>
        public static IDialogManager DialogManager { get; set; }
        public static bool IsClosingState => DialogManager?.IsClosingState ?? false;

        public static bool? ShowDialog(Window window)
        {
            return DialogManager?.ShowDialog(window);
        }

        public static DialogResult ShowDialog(CommonDialog dialog)
        {
            return DialogManager != null ? DialogManager.ShowDialog(dialog) : DialogResult.Cancel;
        }

        public static void Close()
        {
            DialogManager?.Close();
        }
        public static bool? ShowRenameDialog(string title, string labelText, ref string value)
        {
            // Without a manager the call is skipped, so value keeps what the caller passed in.
            return DialogManager?.ShowRenameDialog(title, labelText, ref value);
        }

        public static bool? ShowWriteConfirmView(string msg, string pwd, UserDataValidation UserDataValidationHandler, bool needLogin = false, bool authorization200 = true, bool showError = false, TerminalBase terminal = null)
        {
            return DialogManager?.ShowWriteConfirmView(msg, pwd, UserDataValidationHandler, needLogin, authorization200, showError, terminal);
        }

        public static bool? ShowPasswordCheckWindow(string msg, string pwd, string desc, string descPass, UserDataValidation UserDataValidationHandler, bool needLogin = false, bool authorization200 = true, bool showError = false, TerminalBase terminal = null)
        {
            return DialogManager?.ShowPasswordCheckWindow(msg, pwd, desc, descPass, UserDataValidationHandler, showError, terminal);
        }

        public static bool? ShowComboBoxDialog(string title, System.Collections.Generic.List<string> items, out int index)
        {
            // Preset because the null-conditional call may not run and an out parameter must be
            // assigned on every path; without a manager the caller gets -1.
            index = -1;
            return DialogManager?.ShowComboBoxDialog(title, items, out index);
        }

        public static bool? ShowConfigVerifyView(string title, System.Collections.Generic.List<VerificationMessage> messages)
        {
            return DialogManager?.ShowConfigVerifyView(title, messages);
        }
    }
}
