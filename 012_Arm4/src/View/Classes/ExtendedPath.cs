/*
 * String helpers for file names and paths, and a FileOk handler for file dialogs. The helpers
 * replace every character the platform forbids with '_'. RemoveInvalidFileNameChars runs the path
 * pass first and then the stricter file-name pass. The handler checks each selected name. When a
 * name is empty, too long or otherwise fails, it shows an error and cancels the dialog.
 */
using System;
using System.Windows;
using Arm4.View;
using Cfg.Properties;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

namespace Arm4.View.Classes
{
    public static class ExtendedPath
    {
        /// <summary>
        ///     Удаление недопустимых символов из имени файла.
        /// </summary>
        /// <param name="fname">Имя файла.</param>
        /// <returns>Валидное имя файла.</returns>
        public static string RemoveInvalidFileNameChars(this string fname)
        {
            // A null name throws at the first Replace. The file-name set also holds the directory
            // separators, so a value such as "a\b" comes back as "a_b".
            fname = RemoveInvalidPathChars(fname);
            var invalid = Path.GetInvalidFileNameChars();

            foreach (var charRmv in invalid)
            {
                fname = fname.Replace(charRmv, '_');
            }

            return fname;
        }

        /// <summary>
        ///     Удаление недопустимых символов из пути.
        /// </summary>
        /// <param name="path">Путь до файла.</param>
        /// <returns>Путь до файла без недопустимых символов.</returns>
        public static string RemoveInvalidPathChars(string path)
        {
            var invalid = Path.GetInvalidPathChars();

            foreach (var charRmv in invalid)
            {
                path = path.Replace(charRmv, '_');
            }

            return path;
        }

        /// <summary>
        ///     Обработка события FileOk окна выбора файла.
        /// </summary>
        /// <param name="sender">Окно выбора файла.</param>
        /// <param name="e">Событие.</param>
        public static void OpenSaveDialogFileOk(object sender, CancelEventArgs e)
        {
            // Keeps the name of the last file that passed GetFileName. It stays null if the first
            // file fails, and the generic error message then falls back to the dialog's FileName.
            object fileName = null;

            var fileDlg = sender as FileDialog;

            if (fileDlg == null)
                return;

            try
            {
                var fileNames = fileDlg.FileNames;

                foreach (var file in fileNames)
                {
                    // An empty entry is raised as ArgumentNullException so that the catch block
                    // shows the "name cannot be empty" message for it.
                    if (string.IsNullOrEmpty(file))
                        throw new ArgumentNullException();

                    fileName = Path.GetFileName(file);
                }
            }
            catch (Exception ex)
            {
                if (ex is PathTooLongException)
                    Message.Error(Resources.FilePathTooLong);
                else if (ex is ArgumentNullException)
                    Message.Error(Resources.NameCannotBeEmpty);
                else
                    Message.Error(string.Format(CultureInfo.CurrentCulture, Resources.TerminalDocumentsView_ErrorOpeningFile, fileName ?? fileDlg.FileName));

                // Cancelling FileOk keeps the dialog open, so the user can pick another name after
                // the message.
                e.Cancel = true;
            }
        }
    }
}
