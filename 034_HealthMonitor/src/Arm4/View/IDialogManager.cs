/*
 * Lets callers show modal dialogs through one interface. WPF windows report nullable bool results,
 * and Windows Forms common dialogs report DialogResult. The specialised prompts return edited text
 * or a chosen index through ref and out parameters.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;

namespace Arm4.View
{
    // ReSharper disable once InconsistentNaming
    internal interface IDialogManager
    {
        Nullable<bool> ShowDialog(Window window);
        DialogResult ShowDialog(CommonDialog dialog);
        void Close();
        Nullable<bool> ShowRenameDialog(string title, string labelText, ref string value);
        /// <summary>
        /// The UserDataValidation delegate checks the entered login and password. The optional
        /// arguments default to no login, authorization200 true, no error and a null terminal.
        /// </summary>
        Nullable<bool> ShowWriteConfirmView(string msg, string pwd, UserDataValidation UserDataValidationHandler,
            bool needLogin = false, bool authorization200=true, bool showError = false, TerminalBase terminal = null);
        Nullable<bool> ShowPasswordCheckWindow(string msg, string pwd, string desc, string descPass,
                                               UserDataValidation userDataValidationHandler, bool showError = false, TerminalBase terminal = null);
        Nullable<bool> ShowComboBoxDialog(string title, List<string> items, out int index);
        Nullable<bool> ShowConfigVerifyView(string title, List<VerificationMessage> messages);
        bool IsClosingState { get; }
    }
}
