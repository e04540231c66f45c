using System;
using System.Drawing;

namespace Melrevio.CZGForms.Utils
{
    public static class DataGridViewPainter
    {
        /// <summary>
        /// Флаги отрисовки границ
        /// </summary>
        [Flags]
        public enum BorderFlags : byte
        {
            /// <summary>
            /// All is the four edge bits together, 0x0f.
            /// </summary>
            None = 0x00,
            Top = 0x01,
            Right = 0x02,
            Bottom = 0x04,
            Left = 0x08,
            All = 0x0f
        };

        /// <summary>
        /// Нарисовать ячейку с цветом фона bkColor, цветом линий gridColor
        /// </summary>
        /// <param name="g">контекст GDI+</param>
        /// <param name="cellBounds">границы ячейки</param>
        /// <param name="bkColor">цвет фона</param>
        /// <param name="drawGrid">рисовать границы</param>
        /// <param name="gridColor">цвет границ</param>
        public static void DrawCell(Graphics g, Rectangle cellBounds, Color bkColor, Color gridColor, bool drawGrid = true)
        {
            using (Brush bkBrush = new SolidBrush(bkColor))
            {
                g.FillRectangle(bkBrush, cellBounds);
            }

            if (drawGrid)
            {
                // Draws the bottom edge, then the right edge up to Top - 1. Rectangle.Right is
                // exclusive, so the right line sits one column outside the cell: for Left 0 and
                // Width 50 it is at x 50.
                GDIDrawLines(g, gridColor, cellBounds.Left, cellBounds.Bottom - 1, cellBounds.Right, cellBounds.Bottom - 1,
                    cellBounds.Right, cellBounds.Top - 1);

                // Draws the left edge up, then the top edge at Top - 1. That is one row above the
                // cell, where it overlaps the bottom line of the row above.
                GDIDrawLines(
                    g,
                    gridColor,
                    cellBounds.Left,
                    cellBounds.Bottom - 1,
                    cellBounds.Left,
                    cellBounds.Top - 1,
                    cellBounds.Right - 1,
                    cellBounds.Top - 1);
            }
        }

        /// <summary>
        /// Нарисовать ячейку с цветом фона bkColor, цветом линий gridColor. Функция позволяет (за счет назначения фона) скрыть отдельные линии 
        /// </summary>
        /// <param name="g">контекст GDI+</param>
        /// <param name="cellBounds">границы ячейки</param>
        /// <param name="bkColor">цвет фона</param>
        /// <param name="gridColor">цвет границ</param>
        /// <param name="borders">границы</param>
        public static void DrawCell(Graphics g, Rectangle cellBounds, Color bkColor, Color gridColor, BorderFlags borders)
        {
            using (Brush bkBrush = new SolidBrush(bkColor))
            {
                g.FillRectangle(bkBrush, cellBounds);
            }

            // Unlike the other overload, this draws each edge with GDI+. It keeps the same Top - 1
            // and Bottom - 1 rows.
            using (Pen pen = new Pen(gridColor, 1.0f))
            {
                if ((borders & BorderFlags.Top) != 0)
                    g.DrawLine(pen, cellBounds.Left, cellBounds.Top - 1, cellBounds.Right, cellBounds.Top - 1);

                if ((borders & BorderFlags.Bottom) != 0)
                    g.DrawLine(pen, cellBounds.Left, cellBounds.Bottom - 1, cellBounds.Right, cellBounds.Bottom - 1);

                if ((borders & BorderFlags.Left) != 0)
                    g.DrawLine(pen, cellBounds.Left, cellBounds.Top - 1, cellBounds.Left, cellBounds.Bottom - 1);

                if ((borders & BorderFlags.Right) != 0)
                    g.DrawLine(pen, cellBounds.Right, cellBounds.Top - 1, cellBounds.Right, cellBounds.Bottom - 1);
            }
        }

        /// <summary>
        /// Нарисовать в ячейке строку
        /// </summary>
        /// <param name="text">текст строки</param>
        /// <param name="g">контекст GDI+</param>
        /// <param name="cellBounds">границы ячейки</param>
        /// <param name="font">шрифт текста</param>
        /// <param name="frColor">цвет шрифта</param>
        /// <param name="xOffset">отступ строки от левой кромки ячейки</param>
        public static void DrawStringInCell(string text, Graphics g, Rectangle cellBounds, Font font, Color frColor, float xOffset)
        {
            using (Brush frBrush = new SolidBrush(frColor))
            {
                // Centres one line of text vertically. Height 22 and font.Height 13 give Top + 4.
                g.DrawString(text, font, frBrush, (cellBounds.Left + xOffset), (cellBounds.Top + (cellBounds.Height - font.Height - 1)/2f));
            }           
        }

        static void GDIDrawLines(Graphics g, Color color, int x1, int y1, int x2, int y2, int x3, int y3)
        {
            // While the HDC is held, no GDI+ call may use g. ReleaseHdc below ends that.
            IntPtr hdc = g.GetHdc();
            IntPtr pen = Win32.CreatePen(Win32.PenStyles.PS_SOLID, 1, Win32.RGB(color.R, color.G, color.B, true));
            Win32.SetROP2(hdc, 13);
            // The old pen is put back before DeleteObject, because a pen still selected into a DC
            // should not be deleted.
            IntPtr oldPen = Win32.SelectObject(hdc, pen);
            Win32.MoveToEx(hdc, x1, y1, IntPtr.Zero);
            Win32.LineTo(hdc, x2, y2);
            // LineTo leaves out its end point, so the last pixel of each segment is not painted.
            Win32.LineTo(hdc, x3, y3);
            Win32.SelectObject(hdc, oldPen);
            Win32.DeleteObject(pen);
            g.ReleaseHdc(hdc);
        } 
    }
}
