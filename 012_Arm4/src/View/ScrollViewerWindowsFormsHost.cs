/*
 * When WPF moves the hosted window, the host clips it with a native window region so that only the
 * part overlapping its ScrollViewer's viewport stays visible. The viewport is mapped into window
 * space, intersected with the host's bounding box, mapped back into the host's own coordinates,
 * and handed to GDI and user32. When there is no overlap, a zero-size region hides the window.
 * Nothing is clipped until a ScrollViewer ancestor, a Window and a native handle all exist.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Media;

namespace Arm4.View
{
    /// <summary>
    /// WindowsFormsHost that clips its window to the visible part of the ScrollViewer around it,
    /// so the hosted WinForms control does not draw over the rest of the page when scrolled.
    /// </summary>
    public class ScrollViewerWindowsFormsHost : WindowsFormsHost
    {
        protected override void OnWindowPositionChanged(Rect rcBoundingBox)
        {
            // The base call runs first, so the hosted window is already positioned before its
            // region is replaced.
            base.OnWindowPositionChanged(rcBoundingBox);
            var scrollViewer = FindParentScrollViewer();
            var window = Window.GetWindow(this);
            if (scrollViewer == null || window == null || Handle == IntPtr.Zero)
                return;
            // The rectangle starts at the ScrollViewer's origin and has the viewport's size,
            // mapped into the window space that rcBoundingBox is intersected in.
            var viewport = scrollViewer.TransformToAncestor(window)
                .TransformBounds(new Rect(new Size(scrollViewer.ViewportWidth, scrollViewer.ViewportHeight)));
            var visible = Rect.Intersect(viewport, rcBoundingBox);
            // Rect.Intersect yields Rect.Empty when nothing overlaps, so only a real overlap is
            // transformed. For example, a host spanning y 0–200 under a viewport starting at 100
            // keeps 100–200.
            if (!visible.IsEmpty)
                visible = window.TransformToDescendant(this).TransformBounds(visible);
            else
                visible = new Rect(0, 0, 0, 0);
            // Fractional edges are truncated by the int casts, and passing true makes the window
            // repaint with the new region.
            SetWindowRgn(Handle, CreateRectRgn((int)visible.Left, (int)visible.Top, (int)visible.Right, (int)visible.Bottom), true);
        }

        /// <summary>
        /// Walks up the visual tree, so the nearest ScrollViewer wins; returns null when there is
        /// none.
        /// </summary>
        private ScrollViewer FindParentScrollViewer()
        {
            DependencyObject item = this;
            while ((item = VisualTreeHelper.GetParent(item)) != null)
                if (item is ScrollViewer scrollViewer)
                    return scrollViewer;
            return null;
        }

        [DllImport("gdi32.dll")]
        private static extern IntPtr CreateRectRgn(int left, int top, int right, int bottom);

        [DllImport("user32.dll")]
        private static extern int SetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool redraw);
    }
}
