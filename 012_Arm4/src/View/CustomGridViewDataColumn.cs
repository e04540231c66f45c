/*
 * Text grid column with the same setup as the combo-box column. It builds an optional TextBlock
 * header with a tooltip, takes its cell style from CustomColumn.GetCustomColumnStyle with the
 * ChangedForeground brush, and rotates the header cell when HeaderRotateAngle is nonzero.
 * HeaderText and HeaderToolTip are read once, in OnInitialized.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    class CustomGridViewDataColumn : GridViewDataColumn, ICustomColumn
    {
        public string ChangedPropertyName { get; set; }
        public string EnabledPropertyName { get; set; }

        public string HeaderText { get; set; }
        public string HeaderToolTip { get; set; }

        public string ToolTipPropertyName { get; set; }
        public int HeaderRotateAngle { get; set; }
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            if (!string.IsNullOrEmpty(HeaderText))
                Header = new TextBlock()
                {
                    Text = HeaderText,
                    ToolTip = !string.IsNullOrEmpty(HeaderToolTip) ? HeaderToolTip : HeaderText,
                    TextTrimming = TextTrimming.CharacterEllipsis,
                    TextWrapping = HeaderTextWrapping
                };

            HeaderTextTrimming = TextTrimming.CharacterEllipsis;
            CellStyle = CustomColumn.GetCustomColumnStyle(this, (Brush)FindResource("ChangedForeground"));

            // With an angle of zero no header style is assigned, so the grid keeps its default
            // header cell style.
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
