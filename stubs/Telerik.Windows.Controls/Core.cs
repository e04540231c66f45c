// Stand-in for Telerik UI for WPF (not served here): base view model, command, dialogs and extensions.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.GridView")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.Data.PropertyGrid")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.Docking")]

namespace Telerik.Windows.Controls
{
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args) => PropertyChanged?.Invoke(this, args);

        protected virtual void OnPropertyChanged(string propertyName) => OnPropertyChanged(new PropertyChangedEventArgs(propertyName));

        protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
            => OnPropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }
    }

    public class DelegateCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        public DelegateCommand(Action<object> execute) : this(execute, null) { }

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter);

        public void Execute(object parameter) => execute(parameter);

        public void InvalidateCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public class DialogParameters
    {
        public object Content { get; set; }
        public object Header { get; set; }
        public Window Owner { get; set; }
        public object OkButtonContent { get; set; }
        public object CancelButtonContent { get; set; }
        public EventHandler<WindowClosedEventArgs> Closed { get; set; }
    }

    public class WindowClosedEventArgs : EventArgs
    {
        public bool? DialogResult { get; set; }
    }

    public static class RadGlyph
    {
        private static readonly Dictionary<string, FontFamily> fonts = new Dictionary<string, FontFamily>();

        public static void RegisterFont(FontFamily font, string name) => fonts[name] = font;

        public static IDictionary<string, FontFamily> GetRegisteredFonts() => fonts;
    }

    /// <summary>Colours and font of the Office2013 theme; the theme's resources read them from Palette.</summary>
    public class Office2013Palette
    {
        public static Office2013Palette Palette { get; } = new Office2013Palette();

        public Color AccentColor { get; set; } = Color.FromRgb(0x00, 0x72, 0xC6);
        public Color AccentMainColor { get; set; } = Color.FromRgb(0x00, 0x72, 0xC6);
        public Color EffectAccentHighColor { get; set; }
        public Color EffectAccentLowColor { get; set; }
        public Color InvertedColor { get; set; } = Colors.Black;
        public FontFamily FontFamily { get; set; } = new FontFamily("Segoe UI");
    }

    public static class ParentOfTypeExtensions
    {
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            for (var p = element == null ? null : GetParent(element); p != null; p = GetParent(p))
                if (p is T t) return t;
            return null;
        }

        public static T GetVisualParent<T>(this DependencyObject element) where T : DependencyObject
        {
            for (var p = element == null ? null : VisualTreeHelper.GetParent(element); p != null; p = VisualTreeHelper.GetParent(p))
                if (p is T t) return t;
            return null;
        }

        private static DependencyObject GetParent(DependencyObject d)
            => d is Visual || d is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(d) ?? LogicalTreeHelper.GetParent(d) : LogicalTreeHelper.GetParent(d);
    }

    public static class ChildrenOfTypeExtensions
    {
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            int n = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < n; i++)
            {
                var c = VisualTreeHelper.GetChild(element, i);
                if (c is T t) yield return t;
                foreach (var cc in c.ChildrenOfType<T>()) yield return cc;
            }
        }
    }
}

namespace Telerik.Windows
{
    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RadRoutedEventArgs() { }
        public RadRoutedEventArgs(RoutedEvent routedEvent) : base(routedEvent) { }
        public RadRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
    }

    public delegate void RadRoutedEventHandler(object sender, RadRoutedEventArgs e);
}
