// Stand-in for Hardcodet's WPF tray icon (not served here): TaskbarIcon handing on to the WinForms NotifyIcon.
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://www.hardcodet.net/taskbar", "Hardcodet.Wpf.TaskbarNotification")]

namespace Hardcodet.Wpf.TaskbarNotification
{
    /// <summary>
    /// Only Info exists here; the library's enum also has None, Warning and Error.
    /// </summary>
    public enum BalloonIcon { Info }

    public class TaskbarIcon : FrameworkElement, IDisposable
    {
        public static readonly DependencyProperty ToolTipTextProperty =
            DependencyProperty.Register(nameof(ToolTipText), typeof(string), typeof(TaskbarIcon),
                new PropertyMetadata(null, (d, e) => ((TaskbarIcon)d).notifyIcon.Text = (string)e.NewValue ?? string.Empty));
        public static readonly DependencyProperty DoubleClickCommandProperty =
            DependencyProperty.Register(nameof(DoubleClickCommand), typeof(ICommand), typeof(TaskbarIcon));

        private readonly System.Windows.Forms.NotifyIcon notifyIcon = new System.Windows.Forms.NotifyIcon();

        public TaskbarIcon()
        {
            notifyIcon.Icon = System.Drawing.SystemIcons.Application;
            notifyIcon.Visible = true;
            notifyIcon.DoubleClick += (s, e) =>
            {
                if (DoubleClickCommand?.CanExecute(null) == true) DoubleClickCommand.Execute(null);
            };
            notifyIcon.MouseUp += (s, e) =>
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Right && ContextMenu != null)
                {
                    ContextMenu.DataContext = DataContext;
                    ContextMenu.IsOpen = true;
                }
            };
        }

        public string ToolTipText { get => (string)GetValue(ToolTipTextProperty); set => SetValue(ToolTipTextProperty, value); }

        public ICommand DoubleClickCommand { get => (ICommand)GetValue(DoubleClickCommandProperty); set => SetValue(DoubleClickCommandProperty, value); }

        public void ShowBalloonTip(string title, string message, BalloonIcon symbol)
        {
            // The symbol argument is ignored: the balloon always shows the Info icon, for three
            // seconds.
            notifyIcon.ShowBalloonTip(3000, title, message, System.Windows.Forms.ToolTipIcon.Info);
        }

        public void Dispose() => notifyIcon.Dispose();
    }
}
