/*
 * Draws a boolean grid cell as a centred radio button instead of a check box. Background, borders
 * and selection are still painted by the base cell; only the checked state decides how the radio
 * button is drawn.
 */
using System.Windows.Forms;
using System.Drawing;
using System;

namespace Melrevio.CZGForms.Controls
{
    public class DataGridViewRadioButtonCell : DataGridViewCheckBoxCell
    {
        protected override void Paint(Graphics graphics,Rectangle clipBounds,Rectangle cellBounds,int rowIndex,DataGridViewElementStates elementState,object value,
                object formattedValue,string errorText,DataGridViewCellStyle cellStyle,DataGridViewAdvancedBorderStyle advancedBorderStyle,DataGridViewPaintParts paintParts)
        {
            // Content background and foreground are masked out, so base draws everything except
            // the check box glyph.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState,
                value, formattedValue, errorText, cellStyle,
                advancedBorderStyle, paintParts & ~(DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.ContentForeground));

            // A null value converts to false and is drawn unchecked.
            bool isChecked = Convert.ToBoolean(value);
            Rectangle radioButtonArea = new Rectangle();
            radioButtonArea.Width = radioButtonArea.Height = 14;
            // The 14-pixel button is centred in the cell: a 100×22 cell gives offsets of 43 and 4.
            radioButtonArea.X = cellBounds.X + (cellBounds.Width - radioButtonArea.Width) / 2;
            radioButtonArea.Y = cellBounds.Y + (cellBounds.Height - radioButtonArea.Height) / 2;
            var radioButtonState = isChecked ? ButtonState.Checked : ButtonState.Normal;

            ControlPaint.DrawRadioButton(graphics, radioButtonArea, radioButtonState);
             
        }
    }
}
