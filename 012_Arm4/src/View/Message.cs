/*
 * Shows Telerik alert and confirm dialogs for information, questions, warnings and errors, each
 * with wrapped text capped at 400 pixels wide. The dialog is owned by the passed window, falling
 * back to the application main window. When neither exists, no dialog is shown. The exception
 * overloads also write to the log, and ScrollError wraps long text in a scroll viewer sized to the
 * screen.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal static class Message
    {
        public static void Info(string msg, Window window = null)
        {
            if (Application.Current?.MainWindow == null && window == null)
                return;

            RadWindow.Alert(new DialogParameters
            {
                Content = CreateMessageContent(msg),
                Owner = window ?? Application.Current.MainWindow,
                Header = Cfg.Properties.Resources.Information
            });
        }

        /// <summary>
        /// Returns true only when the Closed callback reports a dialog result of true; it is false
        /// when no owner is available, and custom button captions are applied only when non-empty.
        /// </summary>
        public static bool Question(string msg, Window window = null, string okButtonText = null,
            string cancelButtonText = null)
        {
            if (Application.Current?.MainWindow == null && window == null)
                return false;

            bool res = false;
            DialogParameters param = new DialogParameters
            {
                Content = CreateMessageContent(msg),
                Owner = window ?? Application.Current.MainWindow,
                Header = Cfg.Properties.Resources.Question,
                Closed = (sender, args) => res = args.DialogResult == true,
            };
            if (!string.IsNullOrEmpty(okButtonText))
                param.OkButtonContent = okButtonText;
            if (!string.IsNullOrEmpty(cancelButtonText))
                param.CancelButtonContent = cancelButtonText;
            RadWindow.Confirm(param);
            return res;
        }

        public static void Error(string msg, Window window = null)
        {
            if (Application.Current?.MainWindow == null && window == null)
                return;

            RadWindow.Alert(new DialogParameters
            {
                Content = CreateMessageContent(msg),
                Owner = window ?? Application.Current.MainWindow,
                Header = Cfg.Properties.Resources.Error
            });
        }

        public static void Warning(string msg, Window window = null)
        {
            if (Application.Current?.MainWindow == null && window == null)
                return;

            RadWindow.Alert(new DialogParameters
            {
                Content = CreateMessageContent(msg),
                Owner = window ?? Application.Current.MainWindow,
                Header = Cfg.Properties.Resources.Warning
            });
        }

        public static void Error(string msg, Exception e)
        {
            // The cast picks the window overload, so the dialog is owned by the main window;
            // logging happens after the dialog call, even when no dialog could be shown.
            Error(msg, (Window)null);
            Arm4.Model.Logging.ErrorVisible(msg, e);
        }

        public static void Error(Exception e, Window window = null)
        {
            // An empty full message skips both logging and the dialog.
            string msg = Arm4.Model.DataException.GetFullMessageToString(e);
            if (!string.IsNullOrEmpty(msg))
            {
                // A ProgressAbortException is logged as information rather than as an error, yet
                // it is still shown in the error dialog below.
                if (e is Arm4.Model.ProgressAbortException)
                    Arm4.Model.Logging.InfoVisible(msg);
                else
                    Arm4.Model.Logging.ErrorVisible(string.Format(Cfg.Properties.Resources.Error0, msg), e);
                Error(msg, window);
            }
        }

        private static TextBlock CreateMessageContent(string msg)
        {
            TextBlock tb = new TextBlock
            {
                Text = msg,
                TextWrapping = TextWrapping.Wrap,
                MaxWidth = 400
            };
            return tb;
        }

        public static void ScrollError(string msg)
        {
            // Unlike the other methods, no owner window can be passed here; the main window is
            // required.
            if (Application.Current?.MainWindow == null)
                return;

            RadWindow.Alert(new DialogParameters
            {
                Content = CreateScrollMessageContent(msg),
                Owner = Application.Current.MainWindow,
                Header = Cfg.Properties.Resources.Error
            });
        }

        private static ScrollViewer CreateScrollMessageContent(string msg)
        {
            TextBlock tb = new TextBlock
            {
                Text = msg,
                TextWrapping = TextWrapping.Wrap,
                MaxWidth = 400
            };
            ScrollViewer sv = new ScrollViewer
            {
                Content = tb,
                MaxHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - 100,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                BorderThickness = new Thickness(0)
            };
            return sv;
        }
    }
}
