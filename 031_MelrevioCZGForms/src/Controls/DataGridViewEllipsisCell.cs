/*
 * A text cell that, when its DisplayStyle is Ellipsis, draws a small button at its right edge. It
 * raises EllipsisClick when that button is clicked or a whitespace key is pressed. The button is
 * painted only while the cell is the grid's current cell: Paint draws it after the text, and mouse
 * move and mouse leave redraw it directly so it switches between the hover and normal bitmaps. The
 * button rectangle is computed twice, in grid client coordinates for drawing and hover testing and
 * in cell-relative coordinates for the click test.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms.Controls
{
    public class DataGridViewEllipsisCell : DataGridViewTextBoxCell
    {
        private Bitmap bmpActiveEllipsisButton;
        private Bitmap bmpEllipsisButton;

        #region DisplayStyle

        /// <summary>
        /// With the default of None, the cell behaves like a plain text cell.
        /// </summary>
        private DataGridViewTextBoxCellDisplayStyle m_DisplayStyle = DataGridViewTextBoxCellDisplayStyle.None;
        public DataGridViewTextBoxCellDisplayStyle DisplayStyle
        {
            get { return m_DisplayStyle; }
            set { m_DisplayStyle = value; }
        }

        #endregion

        public DataGridViewEllipsisCell()
            : base()
        {
            this.bmpActiveEllipsisButton = Resources.ActiveEllipsisButton;
            // Magenta pixels are made transparent so the cell background shows around the button.
            this.bmpActiveEllipsisButton.MakeTransparent(Color.Magenta);

            this.bmpEllipsisButton = Resources.EllipsisButton;
            this.bmpEllipsisButton.MakeTransparent(Color.Magenta);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.bmpActiveEllipsisButton.Dispose();
                this.bmpEllipsisButton.Dispose();
            }
            base.Dispose(disposing);
        }

        private void DrawEllipsisButton(Graphics g, Rectangle cellBounds)
        {
            Rectangle rcButton = new Rectangle();
            // Places the button 2 pixels inside the right edge and centres it vertically. With a
            // cell at Right 200, Top 40 and Height 22 and a 16x16 bitmap, X is 182 and Y is 40 +
            // (22 - 16) / 2 = 43.
            rcButton.X = cellBounds.Right - this.bmpEllipsisButton.Width - 2;
            rcButton.Y = cellBounds.Top + (cellBounds.Height - this.bmpEllipsisButton.Height) / 2;
            rcButton.Width = this.bmpEllipsisButton.Width;
            rcButton.Height = this.bmpEllipsisButton.Height;

            // The cursor position is converted to grid client coordinates, the same space as
            // cellBounds, to decide whether to draw the hover image.
            Point pointClient = this.DataGridView.PointToClient(Cursor.Position);
            if (rcButton.Contains(pointClient)) g.DrawImage(this.bmpActiveEllipsisButton, rcButton.X, rcButton.Y, this.bmpActiveEllipsisButton.Width, this.bmpActiveEllipsisButton.Height);
            else g.DrawImage(this.bmpEllipsisButton, rcButton.X, rcButton.Y, this.bmpEllipsisButton.Width, this.bmpEllipsisButton.Height);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            // Testing the current cell means only the focused cell shows a button.
            if ((this.DisplayStyle == DataGridViewTextBoxCellDisplayStyle.Ellipsis) && (this.DataGridView.CurrentCell == this))
            {
                this.DrawEllipsisButton(graphics, cellBounds);
            }
        }

        protected override void OnMouseLeave(int rowIndex)
        {
            base.OnMouseLeave(rowIndex);
            // Redrawing after the cursor has left makes the hover test fail, which restores the
            // normal image.
            if ((this.DisplayStyle == DataGridViewTextBoxCellDisplayStyle.Ellipsis) && (this.DataGridView.CurrentCell == this))
            {
                using (Graphics graphics = this.DataGridView.CreateGraphics())
                {
                    this.DrawEllipsisButton(graphics, this.DataGridView.GetCellDisplayRectangle(this.ColumnIndex, this.RowIndex, false));
                }
            }
        }

        protected override void OnMouseMove(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseMove(e);
            if ((this.DisplayStyle == DataGridViewTextBoxCellDisplayStyle.Ellipsis) && (this.DataGridView.CurrentCell == this))
            {
                using (Graphics graphics = this.DataGridView.CreateGraphics())
                {
                    this.DrawEllipsisButton(graphics, this.DataGridView.GetCellDisplayRectangle(this.ColumnIndex, this.RowIndex, false));
                }
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e, int rowIndex)
        {
            base.OnKeyPress(e, rowIndex);
            // Any whitespace character, such as a space, fires the click. Unlike the mouse paths,
            // this does not test the current cell.
            if ((this.DisplayStyle == DataGridViewTextBoxCellDisplayStyle.Ellipsis) && Char.IsWhiteSpace(e.KeyChar)) this.OnEllipsisClick();
        }

        protected override void OnMouseUp(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (this.DisplayStyle == DataGridViewTextBoxCellDisplayStyle.Ellipsis)
            {
                Rectangle cellBounds = this.DataGridView.GetCellDisplayRectangle(this.ColumnIndex, this.RowIndex, true);
                Rectangle rcButton = new Rectangle();
                // e.Location is relative to the cell, so only the display rectangle's width and
                // height are used here. With a width of 100 and a 16-pixel bitmap, the button
                // covers X 82 to 97.
                rcButton.X = cellBounds.Width - this.bmpEllipsisButton.Width - 2;
                rcButton.Y = (cellBounds.Height - this.bmpEllipsisButton.Height) / 2;
                rcButton.Width = this.bmpEllipsisButton.Width;
                rcButton.Height = this.bmpEllipsisButton.Height;
                if (rcButton.Contains(e.Location)) this.OnEllipsisClick();
            }
        }
        
        public event EventHandler EllipsisClick;
        protected virtual void OnEllipsisClick()
        {
            // The sender passed to handlers is the cell itself.
            if (EllipsisClick != null) EllipsisClick(this, new EventArgs());
        }
	}		
}
