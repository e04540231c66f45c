/*
 * Declares the GDI functions and color packing used to draw lines straight onto a device context.
 * A pen handle from CreatePen is selected into the context with SelectObject, SetROP2 sets how
 * drawn pixels mix with existing ones, and MoveToEx then LineTo draw a segment.
 */
using System;
using System.Runtime.InteropServices;

namespace Melrevio.CZGForms.Utils
{
    /// <summary>
    /// Функции GDI, которыми DataGridViewPainter рисует линии прямо в контексте устройства.
    /// </summary>
    internal static class Win32
    {
        /// <summary>
        /// The values match the GDI pen style constants passed to CreatePen.
        /// </summary>
        public enum PenStyles
        {
            PS_SOLID = 0,
            PS_DASH = 1,
            PS_DOT = 2
        }

        /// <summary>
        /// Цвет для GDI. С colorRef = true — COLORREF (0x00BBGGRR), иначе 0x00RRGGBB.
        /// </summary>
        public static int RGB(byte r, byte g, byte b, bool colorRef)
        {
            // For r=0x12, g=0x34, b=0x56 this gives 0x563412 as a COLORREF and 0x123456 otherwise.
            return colorRef ? r | (g << 8) | (b << 16) : (r << 16) | (g << 8) | b;
        }

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreatePen(PenStyles fnPenStyle, int nWidth, int crColor);

        [DllImport("gdi32.dll")]
        public static extern int SetROP2(IntPtr hdc, int fnDrawMode);

        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// The lpPoint parameter may be IntPtr.Zero when the previous position is not needed.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool MoveToEx(IntPtr hdc, int x, int y, IntPtr lpPoint);

        [DllImport("gdi32.dll")]
        public static extern bool LineTo(IntPtr hdc, int nXEnd, int nYEnd);
    }
}
