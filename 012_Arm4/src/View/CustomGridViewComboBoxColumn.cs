/*
 * Combo-box grid column configured from plain string properties. The header text and tooltip
 * become a TextBlock with trailing ellipsis. The cell style comes from
 * CustomColumn.GetCustomColumnStyle, given this column and the ChangedForeground brush. A nonzero
 * HeaderRotateAngle rotates the header cell through a layout transform.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    class CustomGridViewComboBoxColumn : GridViewComboBoxColumn, ICustomColumn
    {
        public string ChangedPropertyName { get; set; }
        public string EnabledPropertyName { get; set; }
        public string HeaderText { get; set; }
        public string HeaderToolTip { get; set; }
        public int HeaderRotateAngle { get; set; }
        public string ToolTipPropertyName { get; set; }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            // The header is replaced only when HeaderText is set; the tooltip falls back to the
            // header text when HeaderToolTip is empty. Unlike the check-box column, later changes
            // to these properties do not reach the header.
            if (!string.IsNullOrEmpty(HeaderText))
                Header = new TextBlock()
                {
                    Text = HeaderText,
                    ToolTip = !string.IsNullOrEmpty(HeaderToolTip) ? HeaderToolTip : HeaderText,
                    TextTrimming = TextTrimming.CharacterEllipsis,
                    TextWrapping = HeaderTextWrapping
                };

            HeaderTextTrimming = TextTrimming.CharacterEllipsis;
            // FindResource throws if ChangedForeground cannot be found.
            CellStyle = CustomColumn.GetCustomColumnStyle(this, (Brush)FindResource("ChangedForeground"));

            if (HeaderRotateAngle != 0)
            {
                var headerStyle = new Style(typeof(GridViewHeaderCell), (Style)Application.Current.Resources[typeof(GridViewHeaderCell)]);
                headerStyle.Setters.Add(new Setter(FrameworkElement.UseLayoutRoundingProperty, true));
                headerStyle.Setters.Add(new Setter(UIElement.SnapsToDevicePixelsProperty, true));
                headerStyle.Setters.Add(new Setter(FrameworkElement.LayoutTransformProperty, new RotateTransform(HeaderRotateAngle)));

                HeaderCellStyle = headerStyle;
            }
        }
    }
}
