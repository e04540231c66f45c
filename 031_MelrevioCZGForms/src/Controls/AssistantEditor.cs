/*
 * Extends a text box with a pick list that opens near the caret on Ctrl+Space.
 * BeforePopupWindowShow can cancel the opening, and PopupForm then lists PopupItems, filtered by
 * the text typed into its own find box. When an item is picked, the popup raises
 * SendMessageEventHandler, and ItemSelected turns that into AfterPopupWindowShow, carrying the
 * item's value in Tag and the editor's caret position. Only one popup is kept at a time, and a new
 * one replaces and disposes the old one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Melrevio.CZGForms.Controls
{

    public class AssistantEditor : TextBox
    {

        #region Static

        /// <summary>
        /// The Win32 call returns the caret position in client coordinates of the window that owns
        /// the caret.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool GetCaretPos(out Point lpPoint);

        /// <summary>
        /// If the Win32 call succeeds, its point is converted to screen coordinates; if it fails,
        /// the point is returned as the call left it, without conversion.
        /// </summary>
        public Point GetCorrectCaretPos()
        {
            Point p;
            if (GetCaretPos(out p))
            {
                p = PointToScreen(p);
                return p;
            }
            else
                return p;
        }
        #endregion

        #region Event and events args

        /// <summary>
        /// Shared by both events: a BeforePopupWindowShow handler can set NeedToShow to false to
        /// cancel, and AfterPopupWindowShow receives the chosen item's value in Tag.
        /// </summary>
        public class AssistantEventArgs : EventArgs
        {
            public object Tag;
            public bool NeedToShow = true;
            public int CaretPosition;
        }

        public event EventHandler<AssistantEventArgs> BeforePopupWindowShow = null;
        public event EventHandler<AssistantEventArgs> AfterPopupWindowShow = null;

        #endregion

        #region private members

        /// <summary>
        /// flag pressed/no pressed ctrl
        /// </summary>
        private bool ctrlPressed = false;

        /// <summary>
        /// assistent form
        /// </summary>
        public PopupForm popupForm = null;

        #endregion

        #region public member

        /// <summary>
        /// List of autocomlite items
        /// </summary>
        public List<KeyValuePair<string, object>> PopupItems = new List<KeyValuePair<string, object>>();

        #endregion

        public AssistantEditor()
            : base()
        {
            InializeComponent();
        }

        private void InializeComponent()
        {

        }

        #region Override keypress event

        /// <summary>
        /// OnkeyDown
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            #region Pressed Ctrl
            // Tracks the Control key on its own so that OnKeyPress can tell a shortcut space from
            // a typed one.
            if (e.KeyCode == Keys.ControlKey)
                ctrlPressed = true;
            #endregion

            #region Pressed ctrl+space
            // Ctrl+Space is consumed here, and base is not called, so KeyDown subscribers never
            // see it.
            if (e.Control && e.KeyCode == Keys.Space)
            {
                ShowPopupWindow();
            }
            else
                base.OnKeyDown(e);
            #endregion
        }

        /// <summary>
        /// OnKeyPress
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // The space character from the shortcut still arrives as a key press, so it is
            // replaced with character 0 rather than typed into the text.
            if (ctrlPressed && e.KeyChar == ' ')
                e.KeyChar = (char)0;
            base.OnKeyPress(e);
        }

        /// <summary>
        /// OnKeyUp
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.ControlKey)
                ctrlPressed = false;
        }
        #endregion
   
        #region Popup Form Events

        /// <summary>
        /// The popup takes focus when shown, so the editor can miss the Control key-up; closing the
        /// popup clears the flag instead.
        /// </summary>
        private void PopupFormClosed(object sender, FormClosedEventArgs e)
        {
            ctrlPressed = false;
        }

        /// <summary>
        /// Adds the editor's current caret position to the popup's arguments; with no subscriber,
        /// the selection is dropped.
        /// </summary>
        private void ItemSelected(object sender, AssistantEventArgs e)
        {
            if (AfterPopupWindowShow == null)
                return;
            e.CaretPosition = SelectionStart;
            AfterPopupWindowShow(this, e);
        }


        #endregion

        #region Public Methods

        public void ShowPopupWindow(int width = 400, int height = 400)
        {
            // The caret position is read before anything else, while the editor still has focus.
            var coord = GetCorrectCaretPos();

            if (popupForm != null)
            {
                popupForm.Dispose();
                popupForm = null;
            }

            AssistantEventArgs ev = new AssistantEventArgs();
            ev.CaretPosition = SelectionStart;
            // A subscriber may set NeedToShow to false, and then no popup is created; any old
            // popup has already been disposed by this point.
            if (BeforePopupWindowShow != null)
                BeforePopupWindowShow(this, ev);
            if (!ev.NeedToShow)
                return;

            // The popup keeps a reference to PopupItems itself, so later changes to that list can
            // reach an open popup.
            popupForm = new PopupForm(PopupItems, width, height);
            popupForm.FormClosed -= PopupFormClosed;
            popupForm.FormClosed += PopupFormClosed;
            popupForm.SendMessageEventHandler += ItemSelected;
            popupForm.Left = coord.X;
            // Font.Size in points is used as a pixel offset below the caret: an 8.25 pt font gives
            // (int)12.375 = 12 pixels.
            popupForm.Top = (int)(coord.Y + Font.Size*1.5);
            popupForm.Show();
        }

        #endregion

        /// <summary>
        /// Assintent popup window
        /// </summary>
        public class PopupForm : Form
        {
            /// <summary>
            /// filtered box
            /// </summary>
            ListBox listBox;

            /// <summary>
            /// find editor box
            /// </summary>
            TextBox tbFind;

            /// <summary>
            /// current full list of items
            /// </summary>
            IList<KeyValuePair<string, object>> items;

            #region Event and events args


            /// <summary>
            /// public event for fire selected event
            /// </summary>
            public EventHandler<AssistantEventArgs> SendMessageEventHandler = null;

            #endregion

            /// <summary>
            /// constructor
            /// </summary>
            public PopupForm(IList<KeyValuePair<string, object>> list, int width, int height)
            {

                // A sizable frame without control buttons can be resized by the user but closed
                // only from code.
                FormBorderStyle = FormBorderStyle.Sizable;
                MaximizeBox = ControlBox = MinimizeBox = false;

                listBox = new ListBox();
                Controls.Add(listBox);
                listBox.Dock = DockStyle.Fill;

                // The find box is added after the list, and docking is applied starting from the
                // last-added control, so the box takes the top strip and the list fills the rest.
                tbFind = new TextBox();
                Controls.Add(tbFind);
                tbFind.Dock = DockStyle.Top;

                StartPosition = FormStartPosition.Manual;
                // KeyPreview lets the form's OnKeyDown see keys typed into the find box, so the
                // arrow keys move through the list while the text keeps its focus.
                KeyPreview = true;

                Width = width;
                Height = height;

                TopMost = true;
                listBox.MouseDoubleClick += listBox_MouseDoubleClick;
                listBox.ValueMember = "Value";
                listBox.DisplayMember = "Key";

                items = list;
                listBox.DrawMode = DrawMode.OwnerDrawVariable;
                listBox.DrawItem += LstBox_DrawItem;
                // Starts with an empty mask, so every item is listed.
                FilterItem("");
            }

            /// <summary>
            /// DrawItem Event Handler
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            void LstBox_DrawItem(object sender, DrawItemEventArgs e)
            {
                var list = (ListBox)sender;
                if (e.Index < 0 || e.Index >= list.Items.Count)
                    return;
                // Items with a null Value are drawn in blue on light pink, others in black on
                // white, and the selected item is drawn on light sky blue.
                var co = (KeyValuePair<string, object>) list.Items[e.Index];
                var foreBrush = (co.Value == null) ? Brushes.Blue : Brushes.Black;
                e.DrawBackground();
                using (var selBrush = new SolidBrush(((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? Color.LightSkyBlue :
                        (co.Value != null) ? Color.White : Color.LightPink))
                {
                    e.Graphics.FillRectangle(selBrush, e.Bounds);
                }
                e.Graphics.DrawString(co.Key, e.Font, foreBrush, e.Bounds, StringFormat.GenericDefault);
                e.DrawFocusRectangle();
            }
            
            /// <summary>
            /// FilterItem Method
            /// </summary>
            /// <param name="mask"></param>
            private void FilterItem(string mask)
            {
                listBox.Items.Clear();

                // Matching is a case-insensitive substring test: the mask "ab" matches "TAB"
                // because "tab" contains it at index 1. Items with a null Value are always kept.
                if (string.IsNullOrEmpty(mask))
                    listBox.Items.AddRange(items.Select(x => (object) x).ToArray());
                else
                    listBox.Items.AddRange(items.Where(x => x.Value == null || x.Key.ToLower().IndexOf(mask.ToLower()) > -1)
                        .Select(x => (object)x).ToArray());
            }

            /// <summary>
            /// KeyDown Override
            /// </summary>
            /// <param name="e"></param>
            protected override void OnKeyDown(KeyEventArgs e)
            {
                #region Esc Pressing
                // Escape closes and disposes the popup without sending a value.
                if (e.KeyCode == Keys.Escape)
                {
                    Close();
                    e.Handled = true;
                    base.Dispose();
                }
                #endregion
                else
                {
                    // With an empty list, the method returns before the switch, so no key, not
                    // even Return, reaches base or sends a value.
                    if (listBox.Items.Count == 0)
                        return;

                    #region Switch keyevent
                    switch (e.KeyCode)
                    {
                        #region Return - Pressed
                        case Keys.Return:
                            SendValueToControl();
                            break;
                        #endregion
                        #region Down - pressed
                        case Keys.Down:
                            // With nothing selected, SelectedIndex is -1, so Down selects item 0;
                            // Up from -1 gives Max(-2, 0), which also selects item 0.
                            listBox.SelectedIndex = Math.Min(listBox.SelectedIndex + 1, listBox.Items.Count - 1);
                            e.Handled = true;
                            break;
                        #endregion
                        #region Up - pressed
                        case Keys.Up:
                            listBox.SelectedIndex = Math.Max(listBox.SelectedIndex - 1, 0);
                            e.Handled = true;
                            break;
                        #endregion
                        #region PageUp - pressed
                        case Keys.Prior:
                            // One page is the number of items that fit in the list: a height of
                            // 360 with items 13 high moves 27 items, and the result is clamped at
                            // 0.
                            listBox.SelectedIndex = Math.Max(listBox.SelectedIndex - listBox.Height / listBox.ItemHeight, 0);
                            e.Handled = true;
                            break;
                        #endregion
                        #region PageDown - presssed
                        case Keys.Next:
                            listBox.SelectedIndex = Math.Min(listBox.SelectedIndex + listBox.Height / listBox.ItemHeight, listBox.Items.Count - 1);
                            e.Handled = true;
                            break;
                        #endregion
                        #region Home - pressed
                        case Keys.Home:
                            listBox.SelectedIndex = 0;
                            e.Handled = true;
                            break;
                        #endregion
                        #region End - pressed
                        case Keys.End:
                            listBox.SelectedIndex = listBox.Items.Count - 1;
                            e.Handled = true;
                            break;
                        #endregion
                        #region Left - pressed
                        // Left and Right are left unhandled, so they still move the cursor inside
                        // the find box.
                        case Keys.Left:
                            base.OnKeyDown(e);
                            break;
                        #endregion
                        #region Right - pressed
                        case Keys.Right:
                            base.OnKeyDown(e);
                            break;
                        #endregion
                        #region Other - No action
                        default:
                            base.OnKeyDown(e);
                            break;
                            #endregion
                    }
                    #endregion
                }
            }
            
            /// <summary>
            /// Key Up Override
            /// </summary>
            /// <param name="e"></param>
            protected override void OnKeyUp(KeyEventArgs e)
            {
                base.OnKeyUp(e);
                #region Fitler Pressed
                // Navigation keys are skipped because refiltering would rebuild the list and lose
                // the selection they just moved.
                if (e.KeyCode == Keys.Down ||
                    e.KeyCode == Keys.Up ||
                    e.KeyCode == Keys.Left ||
                    e.KeyCode == Keys.Right ||
                    e.KeyCode == Keys.End ||
                    e.KeyCode == Keys.Home ||
                    e.KeyCode == Keys.Next ||
                    e.KeyCode == Keys.Prior)
                {
                    // ignore

                } else
                    FilterItem(tbFind.Text.Trim());
                #endregion
            }

            #region Window Event
            private void listBox_MouseDoubleClick(object sender, MouseEventArgs e)
            {
                SendValueToControl();
            }


            /// <summary>
            /// Needs both a subscriber and a selected item. The value is read, the popup is closed,
            /// and only then is the event raised, with a null sender.
            /// </summary>
            private void SendValueToControl()
            {
                if (SendMessageEventHandler == null || listBox.SelectedItem == null)
                    return;

                tbFind.SelectionStart = 0;
                AssistantEventArgs ev = new AssistantEventArgs();
                ev.Tag = ((KeyValuePair<string, object>) listBox.SelectedItem).Value;
                CloseWindow();
                SendMessageEventHandler(null, ev);
            }

            private void CloseWindow()
            {
                Close();
                base.Dispose();
            }

            /// <summary>
            /// Losing activation, for example when another window is clicked, closes the popup.
            /// </summary>
            protected override void OnDeactivate(EventArgs e)
            {
                base.OnDeactivate(e);
                CloseWindow();
            }

            protected override void OnShown(EventArgs e)
            {
                base.OnShown(e);
                // Focus goes to the find box so that typing starts filtering at once.
                tbFind.Focus();
            }
            #endregion
        }
    }
}
