/*
 * Rebuilds the application's merged resource dictionaries for the theme chosen in user settings.
 * The Telerik style files found before the rebuild are reloaded from the chosen theme's assembly,
 * and then the application's own theme and style dictionaries are added. ChangeTheme stores the
 * new theme and performs the rebuild later on the UI dispatcher. WindowSettings holds window
 * geometry, with a default of 80% of the primary screen placed 10% in from its top-left corner.
 */
#region

using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

#endregion

namespace Arm4.View
{
    internal static class ThemeManager
    {
        #region Methods

        internal static void ApplyTheme()
        {
            // Keeps the file part from the last slash on, e.g.
            // "/Telerik.Windows.Themes.X;component/Themes/Foo.xaml" gives "/Foo.xaml". The leading
            // slash is what lets it follow "component/Themes" below.
            var listStyles = Application.Current.Resources.MergedDictionaries
                .Where(md => md.Source.OriginalString.StartsWith("/Telerik"))
                // получаем имена файлов стилей
                .Select(md => md.Source.OriginalString.Substring(md.Source.OriginalString.LastIndexOf('/'))).ToArray();

            // Removes every merged dictionary, not just the Telerik ones; only the two application
            // dictionaries below are added back.
            Application.Current.Resources.MergedDictionaries.Clear();

            foreach (var style in listStyles)
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
                {
                    Source = new Uri(
                        $"/Telerik.Windows.Themes.{BaseUserSettings.Instance.Theme};" +
                        $"component/Themes" + style, UriKind.RelativeOrAbsolute)
                });

            // Added after the Telerik files, so on a duplicate key this dictionary wins, and
            // StyleDictionary after it wins over both.
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri(
                    $"/SmartMonitor;component/View/Themes/{BaseUserSettings.Instance.Theme}.xaml",
                    UriKind.RelativeOrAbsolute)
            });

            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri(
                    "/SmartMonitor;component/View/StyleDictionary.xaml",
                    UriKind.RelativeOrAbsolute)
            });

            CustomGridViewStyle.Setup();
        }

        internal static void ChangeTheme(Dispatcher dispatcher, string theme, Action afterAction)
        {
            // Runs on a pool task so the caller returns at once.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(50);
                // ContextIdle priority lets pending input and rendering finish before the
                // resources are swapped.
                dispatcher.Invoke(new Action(()=>
                {
                    BaseUserSettings.Instance.Theme = theme;
                    ApplyTheme();
                }), DispatcherPriority.ContextIdle);

                // Invoke is synchronous, so afterAction runs only after the theme has been
                // applied.
                dispatcher.Invoke(afterAction, DispatcherPriority.ContextIdle);
            });
        }


        #region ThemeResources

        internal static object FindResource(object resourceKey, object defaultValue)
        {
            // TryFindResource returns null when the key is missing, and then the default is used.
            var value = Application.Current.TryFindResource(resourceKey);
            return value ?? defaultValue;
        }

        #endregion

        #endregion
    }

    
    public class WindowSettings
    {
        #region Properties

        public int Top { get; set; }

        public int Left { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public WindowState State { get; set; }

        #endregion

        #region .ctors

        public WindowSettings()
        {
            // For a 1920×1080 screen: Top 108, Left 192, Width 1536, Height 864.
            Top = (int) (SystemParameters.PrimaryScreenHeight * 0.1);
            Left = (int) (SystemParameters.PrimaryScreenWidth * 0.1);
            Width = (int) (SystemParameters.PrimaryScreenWidth * 0.8);
            Height = (int) (SystemParameters.PrimaryScreenHeight * 0.8);
        }

        /// <summary>
        /// Top and Left stay 0 and State stays Normal.
        /// </summary>
        public WindowSettings(int width, int height)
        {
            Width = width;
            Height = height;
        }

        #endregion

    }
}
