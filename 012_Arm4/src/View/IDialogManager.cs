using System.Windows;
using System.Windows.Forms;
using Arm4.Model;
using Melrevio.Base;

namespace Arm4.View
{
    /// <summary>
    /// Contract behind DialogService. The implementation tracks every dialog it shows so that Close
    /// can dismiss all of them at once.
    /// </summary>
    interface IDialogManager
    {
        /// <summary>
        /// Показ модального диалога (блокирует родительское окно)
        /// </summary>
        /// <param name="window">Окно диалога</param>
        bool? ShowDialog(Window window);
        /// <summary>
        /// Показ модального диалога (блокирует родительское окно)
        /// </summary>
        /// <param name="dialog">диалог</param>
        DialogResult ShowDialog(CommonDialog dialog);
        /// <summary>
        /// Закрытие всех диалогов
        /// </summary>
        void Close();
        /// <summary>
        /// Диалог переименования
        /// </summary>
        /// <param name="title">Заголовок</param>
        /// <param name="labelText">Лейбл</param>
        /// <param name="value">Значение</param>
        bool? ShowRenameDialog(string title, string labelText, ref string value);
        /// <summary>
        /// Диалог подтверждения операции
        /// </summary>
        /// <param name="msg">Сообщение</param>
        /// <param name="pwd">Пароль</param>
        /// <param name="UserDataValidationHandler">UserDataValidation</param>
        /// <param name="needLogin">Требуется login пользователя?</param>
        /// <param name="authorization200">Авторизация на 200 терминале?</param>
        /// <param name="terminal">терминал</param>
        /// <param name="showError">showError</param>
        bool? ShowWriteConfirmView(string msg, string pwd, UserDataValidation UserDataValidationHandler, bool needLogin = false, bool authorization200 = true, bool showError = false, TerminalBase terminal = null);
        /// <summary>
        /// Диалог запросв пароля
        /// </summary>
        /// <param name="msg">Сообщение</param>
        /// <param name="pwd">Пароль</param>
        /// <param name="desc">Описание</param>
        /// <param name="descPass">Описание пароля</param>
        /// <param name="userDataValidationHandler">UserDataValidation</param>
        /// <param name="showError">showError</param>
        /// <param name="terminal">терминал</param>
        bool? ShowPasswordCheckWindow(string msg, string pwd, string desc, string descPass, UserDataValidation userDataValidationHandler, bool showError = false, TerminalBase terminal = null);
        /// <summary>
        ///  Диалог для выбора строчек из комбобокса
        /// </summary>
        /// <param name="title">Заголовок</param>
        /// <param name="items">Список элементов</param>
        /// <param name="index">Выбранный индекс</param>
        bool? ShowComboBoxDialog(string title, System.Collections.Generic.List<string> items, out int index);
        /// <summary>
        /// Окно проверки конфигурации
        /// </summary>
        /// <param name="title">Заголовок</param>
        /// <param name="messages">сообщения</param>
        bool? ShowConfigVerifyView(string title, System.Collections.Generic.List<VerificationMessage> messages);
        /// <summary>
        /// True only while Close is running. Closing handlers of the dialogs run inside that call,
        /// so they can tell a forced close from one started by the user and skip prompts or saving.
        /// </summary>
        bool IsClosingState { get; }
    }
}
