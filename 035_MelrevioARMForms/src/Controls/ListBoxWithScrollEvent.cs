using System;
using System.Windows.Forms;

namespace Melrevio.ARMForms.Controls
{
    public delegate void ScrollEventHandler(object sender, MyScrollEventArgs e);

    public class MyScrollEventArgs : EventArgs
    {
        public MyScrollEventArgs(int topIndex)
        {
            TopIndex = topIndex;
        }

        /// <summary>
        /// The first visible row after the scroll.
        /// </summary>
        public int TopIndex { get; private set; }
    }

    /// <summary>
    /// ListBox that reports when its rows scroll (scroll bar or mouse wheel), so that two views can
    /// be kept row-aligned (ReportsCompareForm).
    /// </summary>
    public class ListBoxWithScrollEvent : ListBox
    {
        private const int WM_VSCROLL = 0x115;
        private const int WM_MOUSEWHEEL = 0x20A;
        private int m_LastTopIndex = -1;

        public event ScrollEventHandler ScrollHandler;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_VSCROLL || m.Msg == WM_MOUSEWHEEL)
                OnScrolled();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            OnScrolled();
        }

        private void OnScrolled()
        {
            if (TopIndex == m_LastTopIndex) return;
            m_LastTopIndex = TopIndex;
            if (ScrollHandler != null)
                ScrollHandler(this, new MyScrollEventArgs(TopIndex));
        }
    }
}
