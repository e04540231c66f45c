/*
 * Check-box grid column configured from plain string properties. A TextBlock header is built from
 * HeaderText and HeaderToolTip. The cell style is derived from the application's GridViewCell
 * style and centers the content. It can add three bindings: a highlight trigger on
 * ChangedPropertyName, IsEnabled from EnabledPropertyName and ToolTip from ToolTipPropertyName. A
 * nonzero HeaderRotateAngle rotates the header cell.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    class CustomGridViewCheckBoxColumn : GridViewCheckBoxColumn, ICustomColumn
    {
        public string ChangedPropertyName { get; set; }
        public string EnabledPropertyName { get; set; }

        public int HeaderRotateAngle { get; set; }
        public string ToolTipPropertyName { get; set; }

        /// <summary>
        /// Текст шапки колонки
        /// </summary>
        public string HeaderText
        {
            get
            {
                // Setting HeaderText after initialization updates the TextBlock header in place.
                // The tooltip takes the same text only while HeaderToolTip is empty.
                return _headerText;
            }
            set
            {
                _headerText = value;
                if (this.Header is TextBlock tb)
                {
                    tb.Text = value;
                    if (string.IsNullOrEmpty(_headerToolTip)) tb.ToolTip = value;
                }
            }
        }
        private string _headerText = string.Empty;
        /// <summary>
        /// Текст подсказки шапки колонки
        /// </summary>
        public string HeaderToolTip
        {
            get
            {
                return _headerToolTip;
            }
            set
            {
                _headerToolTip = value;
                if (this.Header is TextBlock tb)
                {
                    // An empty value here also clears the tooltip; the HeaderText setter fills it
                    // again only on its next change.
                    tb.ToolTip = value;
                }
            }
        }
        private string _headerToolTip = string.Empty;

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            
            // The TextBlock header is created only when HeaderText is set, so a header assigned
            // directly, as in DisplayColumn, is kept.
            if (!string.IsNullOrEmpty(HeaderText))
            {
                this.Header = new TextBlock()
                {
                    Text = HeaderText,
                    ToolTip = !string.IsNullOrEmpty(HeaderToolTip) ? HeaderToolTip : HeaderText,
                    TextTrimming = TextTrimming.CharacterEllipsis,
                    TextWrapping = HeaderTextWrapping
                };
            }

            HeaderTextTrimming = TextTrimming.CharacterEllipsis;

            // The new style is based on the application-wide GridViewCell style, so theme setters
            // still apply under the ones added here.
            var style = new Style(typeof(GridViewCell), (Style)(Application.Current.Resources[typeof(GridViewCell)]));
            var setter = new Setter(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
            style.Setters.Add(setter);

            DataTrigger changedTrigger = null;
            if (!string.IsNullOrEmpty(ChangedPropertyName)) //Подсветка изменённых ячеек
            {
                // When the row's ChangedPropertyName property is true, the cell background becomes
                // the ChangedBackground resource. FindResource throws if that key cannot be found.
                changedTrigger = new DataTrigger()
                {
                    Binding = new Binding(ChangedPropertyName),
                    Value = true,
                    Setters =
                    {
                        new Setter
                        {
                            Property = Control.BackgroundProperty,
                            Value = (Brush)FindResource("ChangedBackground")
                        }
                    }
                };
                style.Triggers.Add(changedTrigger);
            }

            if (!string.IsNullOrEmpty(EnabledPropertyName))
                style.Setters.Add(new Setter(UIElement.IsEnabledProperty, new Binding(EnabledPropertyName)));

            if (!string.IsNullOrEmpty(ToolTipPropertyName))
                style.Setters.Add(new Setter(FrameworkElement.ToolTipProperty, new Binding(ToolTipPropertyName)));

            CellStyle = style;

            // LayoutTransform rotates the header before layout, so the header cell is sized to fit
            // the rotated text; -90, for example, makes the text read upwards.
            if (HeaderRotateAngle != 0)
            {
                var headerStyle = new Style(typeof(GridViewHeaderCell), (Style)Application.Current.Resources[typeof(GridViewHeaderCell)]);
                headerStyle.Setters.Add(new Setter(FrameworkElement.UseLayoutRoundingProperty, true));
                headerStyle.Setters.Add(new Setter(UIElement.SnapsToDevicePixelsProperty, true));
                headerStyle.Setters.Add(new Setter(FrameworkElement.LayoutTransformProperty, new RotateTransform(HeaderRotateAngle)));
                if (changedTrigger != null)
                    headerStyle.Triggers.Add(changedTrigger);
                HeaderCellStyle = headerStyle;
            }
        }
    }
}
