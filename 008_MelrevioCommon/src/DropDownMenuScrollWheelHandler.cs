/*
 * Makes the mouse wheel scroll WinForms drop-down menus by clicking their scroll labels. Enable
 * installs one application-wide message filter. Each time the mouse moves into a different window,
 * PreFilterMessage checks whether that window is a ToolStripDropDown seen for the first time. If
 * so, it records the menu's first and last Label children in the static table and hooks its wheel
 * and dispose events. On a wheel turn, the handler posts a left-button press and release to the
 * matching label, and Disposed removes the menu from the table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Melrevio.Common
{
    public class DropDownMenuScrollWheelHandler : IMessageFilter
    {
        private class ButtonData
        {
            public Control ButtonUp { get; set; }
            public Control ButtonDown { get; set; }
        }

        /// <summary>
        /// Keyed by the ToolStripDropDown; having an entry also marks the menu as already hooked,
        /// so its events are subscribed only once.
        /// </summary>
        private static Hashtable htData = new Hashtable(); // a table to look up button info objects by combo box

        public const uint WM_LBUTTONDOWN = 0x0201;
        public const uint WM_LBUTTONUP = 0x0202;

        /// <summary>
        /// Non-null while the filter is registered, so repeated Enable or Disable calls neither add
        /// a second filter nor remove one twice.
        /// </summary>
        private static DropDownMenuScrollWheelHandler Instance;

        /// <summary>
        /// Last window handle seen under the mouse; comparing against it limits the lookup to once
        /// per window change instead of once per mouse move.
        /// </summary>
        private IntPtr activeHwnd;
        private ToolStripDropDown activeMenu;

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern bool PostMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

        public static void Enable()
        {
            if (Instance == null)
            {
                Instance = new DropDownMenuScrollWheelHandler();
                Application.AddMessageFilter(Instance);
            }
        }

        public static void Disable()
        {
            if (Instance != null)
            {
                Application.RemoveMessageFilter(Instance);
                Instance = null;
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            if ((m.Msg == 0x0200) && (activeHwnd != m.HWnd)) // WM_MOUSEMOVE
            {
                activeHwnd = m.HWnd;
                activeMenu = Control.FromHandle(m.HWnd) as ToolStripDropDown;

                if ((activeMenu != null) && (!htData.ContainsKey(activeMenu)))
                {
                    var bd = new ButtonData();

                    htData[activeMenu] = bd;
                    
                    activeMenu.Disposed += ActiveMenuOnDisposed;
                    activeMenu.MouseWheel += ActiveMenuOnMouseWheel;

                    var labels = new List<Control>();
                    foreach (var control in activeMenu.Controls)
                    {
                        var l = control as Label;
                        if (l != null) labels.Add(l);
                    }

                    // The first and last Label children become the up and down buttons. With one
                    // label, both point at it; with none, both stay null and the wheel does
                    // nothing.
                    bd.ButtonUp = labels.FirstOrDefault();
                    bd.ButtonDown = labels.LastOrDefault();
                }
            }
            // Returning false lets every message continue on to its window.
            return false;
        }

        private static void ActiveMenuOnDisposed(object sender, EventArgs e)
        {
            var bd = (ButtonData)htData[sender];

            if (bd != null) htData.Remove(sender);
        }

        private static void ActiveMenuOnMouseWheel(object sender, MouseEventArgs e)
        {
            var bd = (ButtonData)htData[sender];

            if (bd != null)
            {
                // A positive delta clicks the up label and a negative delta clicks the down label,
                // only while that label is visible; a zero delta does nothing.
                if ((e.Delta > 0) && (bd.ButtonUp != null) && (bd.ButtonUp.Visible))
                {
                    // PostMessage queues the press and release for the label's own message loop;
                    // lParam 0 puts the click at the label's client origin.
                    PostMessage(bd.ButtonUp.Handle, WM_LBUTTONDOWN, 0, 0);
                    PostMessage(bd.ButtonUp.Handle, WM_LBUTTONUP, 0, 0);
                }
                else if ((e.Delta < 0) && (bd.ButtonDown != null) && (bd.ButtonDown.Visible))
                {
                    PostMessage(bd.ButtonDown.Handle, WM_LBUTTONDOWN, 0, 0);
                    PostMessage(bd.ButtonDown.Handle, WM_LBUTTONUP, 0, 0);
                }
            }
        }
    }
}
