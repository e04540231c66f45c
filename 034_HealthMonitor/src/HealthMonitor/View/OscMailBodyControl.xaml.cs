/*
 * Gives a mail body text box with tag buttons whose captions are placeholder tokens such as
 * <Date>; clicking a button inserts its caption at the caret. The constructor sets each caption
 * and tooltip from resources, then builds the help image tooltip from the button captions so the
 * token list matches the buttons. IsMultiLine reconfigures the inner text box when it changes.
 */
namespace HealthMonitor.View
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class OscMailBodyControl : UserControl
    {
        /// <summary>
        /// Defaults to an empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(string), typeof(OscMailBodyControl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Defaults to false; WPF runs the callback only when the value actually changes, so a
        /// control left at false never runs it.
        /// </summary>
        public static readonly DependencyProperty IsMultiLineProperty =
            DependencyProperty.Register("IsMultiLine", typeof(bool), typeof(OscMailBodyControl), new PropertyMetadata(false, IsMultiLinePropertyChangedCallback));

        public OscMailBodyControl()
        {
            this.InitializeComponent();

            // These captions are the exact tokens inserted into the text, and the help tooltip
            // below quotes them, so changing one changes both.
            this.ObjectButton.Content = "<Object>";
            this.LocationButton.Content = "<Location>";
            this.DeviceButton.Content = "<Device>";
            this.DateButton.Content = "<Date>";
            this.TimeButton.Content = "<Time>";
            this.OscButton.Content = "<Osc>";

            this.ObjectButton.ToolTip = Cfg.Properties.Resources.NodePlaceTypeStationNodeName;
            this.LocationButton.ToolTip = Cfg.Properties.Resources.NodePlaceTypeProtectObjectNodeName;
            this.DeviceButton.ToolTip = Cfg.Properties.Resources.NodePlaceTypeDeviceNodeName;
            this.DateButton.ToolTip = Cfg.Properties.Resources.DateTag;
            this.TimeButton.ToolTip = Cfg.Properties.Resources.TimeTag;
            this.OscButton.ToolTip = Cfg.Properties.Resources.OscNameTag;
            this.HelpImage.ToolTip = Cfg.Properties.Resources.TagsAllowedColon + System.Environment.NewLine +
                                    $"{this.ObjectButton.Content} - {Cfg.Properties.Resources.NodePlaceTypeStationNodeName}" +
                                    System.Environment.NewLine + $"{this.LocationButton.Content} - {Cfg.Properties.Resources.NodePlaceTypeProtectObjectNodeName}" +
                                    System.Environment.NewLine + $"{this.DeviceButton.Content} - {Cfg.Properties.Resources.NodePlaceTypeDeviceNodeName}" +
                                    System.Environment.NewLine + $"{this.DateButton.Content} - {Cfg.Properties.Resources.DateTag}" +
                                    System.Environment.NewLine + $"{this.TimeButton.Content} - {Cfg.Properties.Resources.TimeTag}" +
                                    System.Environment.NewLine + $"{this.OscButton.Content} - {Cfg.Properties.Resources.OscNameTag}";
        }

        /// <summary>
        /// Inserts the sender's caption at the caret and leaves the caret just after it. Example:
        /// text "Alarm at " with caret 9 and the &lt;Date&gt; button gives "Alarm at &lt;Date&gt;"
        /// and caret 15. The caret is read before Text is reassigned because assigning Text moves
        /// the caret, and focus is restored so typing can continue.
        /// </summary>
        private void TagButtonOnClick(object sender, RoutedEventArgs e)
        {
            string targetString = ((Button)sender).Content.ToString();
            int caretIndex = this.MainTextBox.CaretIndex;
            this.MainTextBox.Text = this.MainTextBox.Text.Insert(caretIndex, targetString);
            this.MainTextBox.Focus();
            this.MainTextBox.CaretIndex = caretIndex + targetString.Length;
        }

        public string Value
        {
            get { return (string)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Only a change to true alters the text box, enabling Enter for new lines, wrapping, an
        /// automatic vertical scroll bar and top alignment; a change back to false leaves those
        /// settings as they were.
        /// </summary>
        private static void IsMultiLinePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = ((OscMailBodyControl)d).MainTextBox;
            bool isMultiLine = (bool)e.NewValue;
            if (isMultiLine)
            {
                textBox.AcceptsReturn = true;
                textBox.TextWrapping = TextWrapping.Wrap;
                textBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                textBox.VerticalContentAlignment = VerticalAlignment.Top;
            }
        }

        public bool IsMultiLine
        {
            get { return (bool)this.GetValue(IsMultiLineProperty); }
            set { this.SetValue(IsMultiLineProperty, value); }
        }

        public int CursorPosition { get; set; }
    }
}
