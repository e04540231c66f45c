/*
 * Shows a message-box style modal form with a wrapped message, an optional system icon and a row
 * of buttons, each carrying the DialogResult that ShowDialog returns when it is clicked. The
 * constructors form a chain: each overload runs the shorter one first, then adds the title,
 * buttons, icon, custom captions or default button. After each change that alters the content,
 * ResizeForm measures the message and grows the form and label to fit within the form's size
 * limits, using ResizeFormWidth for the title bar and button widths. A static list holds every
 * open instance so CloseArmMessage can close them all from any thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Melrevio.Common.Properties;

namespace Melrevio.Common.Dialogs
{
    public sealed class ArmMessage : Form {
        /// <summary>
        /// Every instance is added here on construction and removed on close or dispose, so the
        /// list holds only live forms.
        /// </summary>
        private static readonly List<Form> Forms = new List<Form>();
        private VisualStyleRenderer _renderer;
        private PictureBox ArmMessageIcon;
        private Label armLabel;
        private TableLayoutPanel mainTable;
        private FlowLayoutPanel btnFlow;
        /// <summary>
        /// Buttons in the order they were added; Button1 to Button3 and the custom captions refer
        /// to this order.
        /// </summary>
        private Button[] Buttons => btnFlow.Controls.OfType<Button>().ToArray();
        private IContainer components = null;

        public ArmMessage()
        {
            InitializeComponent();

            Forms.Add(this);
            // Both events may run for one form; List.Remove returns false the second time and
            // changes nothing.
            FormClosed += (s, e) => Forms.Remove(this);
            Disposed += (s, e) => Forms.Remove(this);
        }

        /// <summary>
        /// ResizeForm(0) reserves no icon width; the icon overload resizes again with the icon's
        /// width.
        /// </summary>
        public ArmMessage(string message) : this()
        {
            armLabel.Text = message;
            ResizeForm(0);
        }

        public ArmMessage(string message, String description) : this(message)
        {
            // The title is measured by ResizeFormWidth, so the form is resized again once it is
            // set.
            Text = description;
            ResizeForm(0);
        }

        public ArmMessage(String message, String description, MessageBoxButtons buttons) : this(message, description)
        {
            // Any enum value not listed here adds no button. The DialogResult on each button makes
            // ShowDialog close the form and return that value when it is clicked.
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    btnFlow.Controls.Add(new Button {Text = Resources.ButtonText_Ok, DialogResult = DialogResult.OK});
                    break;
                case MessageBoxButtons.OKCancel:
                    btnFlow.Controls.Add(new Button {Text = Resources.ButtonText_Ok, DialogResult = DialogResult.OK});
                    btnFlow.Controls.Add(new Button {Text = Resources.ButtonText_Cancel, DialogResult = DialogResult.Cancel});
                    break;
                case MessageBoxButtons.YesNo:
                    btnFlow.Controls.Add(new Button {Text = Resources.ButtonText_Yes, DialogResult = DialogResult.Yes});
                    btnFlow.Controls.Add(new Button {Text = Resources.ButtonText_No, DialogResult = DialogResult.No});
                    break;
                case MessageBoxButtons.YesNoCancel:
                    btnFlow.Controls.Add(new Button {Text = Resources.ButtonText_Yes, DialogResult = DialogResult.Yes});
                    btnFlow.Controls.Add(new Button {Text = Resources.ButtonText_No, DialogResult = DialogResult.No});
                    btnFlow.Controls.Add(new Button {Text = Resources.ButtonText_Cancel, DialogResult = DialogResult.Cancel});
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    btnFlow.Controls.Add(new Button {Text = Resources.ButtonText_Abort, DialogResult = DialogResult.Abort});
                    btnFlow.Controls.Add(new Button {Text = Resources.ButtonText_Retry, DialogResult = DialogResult.Retry});
                    btnFlow.Controls.Add(new Button {Text = Resources.ButtonText_Ignore, DialogResult = DialogResult.Ignore});
                    break;
                case MessageBoxButtons.RetryCancel:
                    btnFlow.Controls.Add(new Button {Text = Resources.ButtonText_Retry, DialogResult = DialogResult.Retry});
                    btnFlow.Controls.Add(new Button {Text = Resources.ButtonText_Cancel, DialogResult = DialogResult.Cancel});
                    break;
            }

            // Resizing again lets ResizeFormWidth account for the width of the new button strip.
            ResizeForm(0);
        }

        public ArmMessage(string message, string description, MessageBoxButtons buttons, MessageBoxIcon icon) : this(message, description, buttons)
        {
            // Error and Stop share Hand's value, Warning shares Exclamation's and Information
            // shares Asterisk's, so they land on these cases.
            switch (icon)
            {
                case MessageBoxIcon.None:
                    ArmMessageIcon.Visible = false;
                    break;
                case MessageBoxIcon.Hand:
                    ArmMessageIcon.Image = SystemIcons.Hand.ToBitmap();
                    break;
                case MessageBoxIcon.Question:
                    ArmMessageIcon.Image = SystemIcons.Question.ToBitmap();
                    break;
                case MessageBoxIcon.Exclamation:
                    ArmMessageIcon.Image = SystemIcons.Exclamation.ToBitmap();
                    break;
                case MessageBoxIcon.Asterisk:
                    ArmMessageIcon.Image = SystemIcons.Asterisk.ToBitmap();
                    break;
            }

            // The icon column is reserved only when an icon is shown, so the text wrap width
            // shrinks by the icon's width and margins.
            if (icon != MessageBoxIcon.None)
            {
                ArmMessageIcon.Visible = true;
                ResizeForm(ArmMessageIcon.Width);
            }
        }

        public ArmMessage(string message, string description, MessageBoxButtons buttons, MessageBoxIcon icon, IList<string> buttonsText)
            : this(message, description, buttons, icon)
        {
            var buttonsArray = Buttons;
            // Captions are applied in button order and stop at the shorter list; a null list makes
            // the lifted comparison false, so nothing changes. Example: YesNoCancel with two
            // captions renames Yes and No and leaves Cancel.
            for (int i = 0; i < buttonsArray.Length && i < buttonsText?.Count; i++)
            {
                buttonsArray[i].Text = buttonsText[i];
                buttonsArray[i].AutoSize = true;
                buttonsArray[i].AutoSizeMode = AutoSizeMode.GrowOnly;
                // Each button may grow to fit its caption but no wider than an equal share of the
                // form, e.g. a 400 px form with 2 buttons caps each at 200 px; the tooltip repeats
                // the full caption.
                buttonsArray[i].MaximumSize = new Size(Width / buttonsArray.Length, buttonsArray[i].Height);
                new ToolTip().SetToolTip(buttonsArray[i], buttonsText[i]);
            }
        }

        public ArmMessage(string message, String description, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defBtn)
            : this(message, description, buttons, icon)
        {
            int btnNo;
            // Maps the default button to an index into Buttons; any other value falls back to the
            // first button.
            switch (defBtn)
            {
                case MessageBoxDefaultButton.Button1:
                    btnNo = 0;
                    break;
                case MessageBoxDefaultButton.Button2:
                    btnNo = 1;
                    break;
                case MessageBoxDefaultButton.Button3:
                    btnNo = 2;
                    break;
                default:
                    btnNo = 0;
                    break;
            }

            var buttonsArray = Buttons;
            // An index past the last button falls back to 0, e.g. Button3 with YesNo focuses Yes;
            // with no buttons nothing is focused.
            switch (buttonsArray.Length)
            {
                case 0:
                    return;
                case 1:
                    if (btnNo == 1 || btnNo == 2) btnNo = 0;
                    break;
                case 2:
                    if (btnNo == 2) btnNo = 0;
                    break;
            }

            // The active control has focus when the form is shown, so pressing Enter clicks this
            // button.
            ActiveControl = buttonsArray[btnNo];
        }

        /// <summary>
        /// Closes every registered ArmMessage. The list is copied first because closing raises
        /// FormClosed, which removes the form from Forms during the loop; a form owned by another
        /// thread is closed through Invoke on its own thread.
        /// </summary>
        public static void CloseArmMessage()
        {
            if (Forms == null) return;
            foreach (var form in Forms.ToList())
            {
                if (form.InvokeRequired)
                {
                    form.Invoke(new MethodInvoker(form.Close));
                }
                else
                {
                    form.Close();
                }
            }
        }

        private void mainTable_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            using (SolidBrush myBrush = new SolidBrush(Color.Gainsboro))
            {
                // Row 1 is the button strip; filling it with the same colour as btnFlow gives the
                // whole bottom band one colour.
                if (e.Row == 1) e.Graphics.FillRectangle(myBrush, e.CellBounds);
            }
        }

        /// <summary>
        /// Takes the largest of the requested width, the width the title bar needs (caption text,
        /// title elements and label margins), the button strip plus one pair of label margins per
        /// button, and the current width, so this method never shrinks the form.
        /// </summary>
        private void ResizeFormWidth(int width)
        {
            var titleWidth = TextRenderer.MeasureText(Text, SystemFonts.CaptionFont).Width
                             + GetOtherTitleElementsWidth() + armLabel.Margin.Left + armLabel.Margin.Right;
            var btnsWidth = btnFlow.Width + (armLabel.Margin.Left + armLabel.Margin.Right) * btnFlow.Controls.Count;
            Width = new[] {width, titleWidth, btnsWidth, Width}.Max();
        }

        /// <summary>
        /// Clamps the height to the form's limits, 150 to 600 px as set in InitializeComponent.
        /// </summary>
        private void ResizeFormHeight(int height) => Height = Math.Min(Math.Max(height, MinimumSize.Height), MaximumSize.Height);

        /// <summary>
        /// val is the width of the icon's content, 0 when no icon is shown. The text is measured
        /// wrapped to the room beside the icon; the form height is set from it and clamped, the
        /// width is set from the measured text, and then the label is sized to fill what the form
        /// got.
        /// </summary>
        private void ResizeForm(int val)
        {
            using (var graphicsObj = CreateGraphics())
            {
                double width = val + ArmMessageIcon.Margin.Left + ArmMessageIcon.Margin.Right;
                int wSize = (int)Math.Round(MaximumSize.Width - width - armLabel.Margin.Left + armLabel.Margin.Right);
				var sizeF = graphicsObj.MeasureString(armLabel.Text, armLabel.Font, wSize);
                // Offset from the window's top edge to its client area, i.e. the height of the
                // title bar and top border.
                var shadowSize = RectangleToScreen(ClientRectangle).Top - Top;
                // Text height plus label margins, the 35 px button row and the title bar, with 10%
                // extra. Example: text 40 px and title 30 px give (40+5+5+35+30)*1.1 = 126.5,
                // rounded to 126, then raised to the 150 px minimum.
                int height = (int)Math.Round((sizeF.Height + armLabel.Margin.Top + armLabel.Margin.Bottom
                            + mainTable.RowStyles[1].Height + shadowSize) * 1.1);
				ResizeFormHeight(height);

                var w = (int)Math.Round(sizeF.Width + armLabel.Margin.Left + armLabel.Margin.Right + width);
                ResizeFormWidth(w);

                // The label takes the width left after the icon column and margins, less 10 px,
                // and the height left after the button row and title bar.
                armLabel.Width = Width - ArmMessageIcon.Width - ArmMessageIcon.Margin.Left - ArmMessageIcon.Margin.Right
                    - armLabel.Margin.Left - armLabel.Margin.Right - 10;
                armLabel.Height = (int)Math.Round(Height - armLabel.Margin.Top - armLabel.Margin.Bottom - mainTable.RowStyles[1].Height - shadowSize);
                // Mono does not dock the table into an auto-sized form, so it is given the client area.
                mainTable.Size = ClientSize;
            }
        }

        /// <summary>
        /// Sums the theme widths of the close, minimize and maximize buttons, the window icon and
        /// both side frames, counting a part only where the form shows it and the current theme
        /// defines it.
        /// </summary>
        private int GetOtherTitleElementsWidth()
        {
            int width = 0;
            using (var gfx = CreateGraphics())
            {
                if (SetRenderer(VisualStyleElement.Window.CloseButton.Normal))
                    width += _renderer.GetPartSize(gfx, ThemeSizeType.True).Width;
                if (MinimizeBox && SetRenderer(VisualStyleElement.Window.MinButton.Normal))
                    width += _renderer.GetPartSize(gfx, ThemeSizeType.True).Width;
                if (MaximizeBox && SetRenderer(VisualStyleElement.Window.MaxButton.Normal))
                    width += _renderer.GetPartSize(gfx, ThemeSizeType.True).Width;
                if (ShowIcon && ControlBox && (FormBorderStyle == FormBorderStyle.Fixed3D || FormBorderStyle == FormBorderStyle.Sizable || FormBorderStyle == FormBorderStyle.FixedSingle))
                    width += Icon.Width;
                // The left frame width is doubled to cover both side borders.
                if (SetRenderer(VisualStyleElement.Window.FrameLeft.Active))
                    width += _renderer.GetPartSize(gfx, ThemeSizeType.True).Width * 2;
                return width;
            }
        }

        /// <summary>
        /// Points the one shared renderer at element, creating it on first use, and reports whether
        /// the theme defines that element; any exception counts as not defined, so the caller adds
        /// nothing for it.
        /// </summary>
        private bool SetRenderer(VisualStyleElement element)
        {
            try
            {
                bool exist = VisualStyleRenderer.IsElementDefined(element);
                if (exist && _renderer == null)
                    _renderer = new VisualStyleRenderer(element);
                else
                    _renderer?.SetParameters(element);
                return exist;
            }
            catch
            {
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The form holds a two-column table: the icon and label sit in row 0, and the button flow
        /// sits in row 1, which spans both columns at a fixed 35 px height.
        /// </summary>
        private void InitializeComponent() {
			ArmMessageIcon = new System.Windows.Forms.PictureBox();
            armLabel = new System.Windows.Forms.Label();
            mainTable = new System.Windows.Forms.TableLayoutPanel();
            btnFlow = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)ArmMessageIcon).BeginInit();
            mainTable.SuspendLayout();
            SuspendLayout();
            // 
            // ArmMessageIcon
            // 
            ArmMessageIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            ArmMessageIcon.Location = new System.Drawing.Point(14, 4);
            ArmMessageIcon.Margin = new System.Windows.Forms.Padding(14, 4, 5, 4);
            ArmMessageIcon.Name = "ArmMessageIcon";
            ArmMessageIcon.Size = new System.Drawing.Size(32, 68);
            ArmMessageIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            ArmMessageIcon.TabIndex = 1;
            ArmMessageIcon.TabStop = false;
            ArmMessageIcon.Visible = false;
            // 
            // armLabel
            // 
            armLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            armLabel.Location = new System.Drawing.Point(56, 5);
            armLabel.Margin = new System.Windows.Forms.Padding(5);
            armLabel.MaximumSize = new System.Drawing.Size(630, 530);
            armLabel.Name = "armLabel";
            armLabel.Size = new System.Drawing.Size(123, 66);
            armLabel.TabIndex = 0;
            armLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mainTable
            // 
            mainTable.BackColor = System.Drawing.SystemColors.Window;
            mainTable.ColumnCount = 2;
            mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            mainTable.Controls.Add(armLabel, 1, 0);
            mainTable.Controls.Add(btnFlow, 0, 1);
            mainTable.Controls.Add(ArmMessageIcon, 0, 0);
            mainTable.Dock = System.Windows.Forms.DockStyle.Fill;
            mainTable.Location = new System.Drawing.Point(0, 0);
            mainTable.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            mainTable.Name = "mainTable";
            mainTable.RowCount = 2;
            mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            mainTable.Size = new System.Drawing.Size(184, 111);
            mainTable.TabIndex = 0;
            mainTable.CellPaint += mainTable_CellPaint;
            // 
            // btnFlow
            // 
            btnFlow.Anchor = System.Windows.Forms.AnchorStyles.Top;
            btnFlow.AutoSize = true;
            btnFlow.BackColor = System.Drawing.Color.Gainsboro;
            mainTable.SetColumnSpan(btnFlow, 2);
            btnFlow.Location = new System.Drawing.Point(92, 80);
            btnFlow.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            btnFlow.Name = "btnFlow";
            btnFlow.Size = new System.Drawing.Size(0, 0);
            btnFlow.TabIndex = 2;
            btnFlow.WrapContents = false;
            // 
            // ArmMessage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            BackColor = System.Drawing.SystemColors.Window;
            ClientSize = new System.Drawing.Size(184, 111);
            Controls.Add(mainTable);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(650, 600);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(200, 150);
            Name = "ArmMessage";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)ArmMessageIcon).EndInit();
            mainTable.ResumeLayout(false);
            mainTable.PerformLayout();
            ResumeLayout(false);
        }
    }
}
