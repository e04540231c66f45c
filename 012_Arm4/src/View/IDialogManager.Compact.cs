/*
 * Dialog service over WPF windows and WinForms common dialogs, with prompts for renaming, write
 * confirmation, password checks, list choice and configuration verification. Renaming edits its
 * value by ref, and the list prompt returns the chosen index through out. The WPF-style methods
 * return a nullable bool.
 */
using System.Collections.Generic;
using System.Windows;

namespace Arm4.View
{
    interface IDialogManager
    {
        bool? ShowDialog(Window window);
        System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.CommonDialog dialog);
        void Close();
        bool? ShowRenameDialog(string title, string labelText, ref string value);
        bool? ShowWriteConfirmView(string msg, string pwd, UserDataValidation UserDataValidationHandler, bool needLogin = false, bool authorization200 = true, bool showError = false, TerminalBase terminal = null);
        bool? ShowPasswordCheckWindow(string msg, string pwd, string desc, string descPass, UserDataValidation userDataValidationHandler, bool showError = false, TerminalBase terminal = null);
        bool? ShowComboBoxDialog(string title, List<string> items, out int index);
        bool? ShowConfigVerifyView(string title, List<VerificationMessage> messages);
        bool IsClosingState { get; }
    }
}
