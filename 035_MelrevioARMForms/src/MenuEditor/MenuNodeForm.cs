/*
 * Edits one menu entry in a dialog: its name, its icon index and, for form entries, the linked
 * form. The constructor fills the icon combo from the given image list. Records fills the
 * linked-form combo. The XmlData setter loads an entry into the controls, and its getter writes
 * the control values back into the same object and returns it. Records has to be assigned before
 * XmlData, because the setter matches the entry's class name against items already in the combo.
 * The OK button checks the fields and closes only when they are filled.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Melrevio.ARMLib.Data;
using static Melrevio.Common.Types;
using Melrevio.Common;

namespace Melrevio.ARMForms.MenuEditor
{
    public partial class MenuNodeForm : Form
    {
        /// <summary>
        /// Only Del has an effect: it disables the whole editing panel. Add and Mod leave the
        /// controls as they are.
        /// </summary>
        private ActionMode _mode = ActionMode.None;
        private readonly ImageList imageList;
        public RightsRecord[] _records;
        private XmlCommon xmlData;
        ToolTip toolTip1 = new ToolTip();

        public MenuNodeForm(ImageList images)
        {
            InitializeComponent();

            imageList = images;
            InitializeForm();
        }

        /// <summary>
        /// Assigning the same array again does nothing. Each record appears as "FormName -
        /// LongNameCurrentLanguage", except the record whose FormName equals
        /// TerminalForm.RightsIndex as text, and the first item is then selected.
        /// </summary>
        public RightsRecord[] Records
        {
            set
            {
                if (_records != value)
                {
                    _records = value;

                    if (_records != null)
                    {
                        comboBoxLinkedForm.Items.Clear();
                        foreach (RightsRecord record in Records)
                        {
                            if (record.FormName != TerminalForm.RightsIndex.ToString())
                                comboBoxLinkedForm.Items.Add(record.FormName + " - " + record.LongNameCurrentLanguage);

                            if (comboBoxLinkedForm.Items.Count > 0)
                                comboBoxLinkedForm.SelectedIndex = 0;
                        }
                    }
                }
            }
            get { return _records; }
        }

        public ActionMode Mode
        {
            set
            {
                if (_mode != value)
                {
                    _mode = value;

                    switch (_mode)
                    {
                        case ActionMode.Add:
                            break;
                        case ActionMode.Mod:
                            break;
                        case ActionMode.Del:
                            panelWork.Enabled = false;
                            break;
                    }
                }
            }
            get { return _mode; }
        }

        public XmlCommon XmlData
        {
            // The name is trimmed, and ImageIndex becomes -1 when no icon is selected. For form
            // entries, the text before " - " becomes ClassName, so "Reports - Monthly" gives
            // "Reports", and text without " - " is used whole. This returns null if no entry was
            // ever assigned.
            get
            {
                if (xmlData != null)
                {
                    xmlData.Name = textBoxMenuName.Text.Trim();
                    xmlData.ImageIndex = comboBoxIcon.SelectedIndex;

                    XmlForm form = xmlData as XmlForm;

                    if (form != null)
                    {
                        int splitterIndex = comboBoxLinkedForm.Text.IndexOf(" - ", StringComparison.CurrentCulture);
                        form.ClassName = splitterIndex != -1
                                                ? comboBoxLinkedForm.Text.Substring(0, splitterIndex)
                                                : comboBoxLinkedForm.Text;
                    }
                }
                return xmlData;
            }
            set
            {
                // A null value is ignored and the previous entry is kept. An icon index outside
                // the combo's range leaves the icon selection unchanged.
                if (value != null)
                {
                    xmlData = value;
                    textBoxMenuName.Text = xmlData.Name;

                    if (comboBoxIcon.Items.Count > xmlData.ImageIndex && xmlData.ImageIndex > -1)
                            comboBoxIcon.SelectedIndex = xmlData.ImageIndex;

                    // Group entries have no linked form, so that panel is hidden and the dialog is
                    // shortened by its height.
                    if (xmlData is XmlGroup)
                    {
                        Height -= panelFormProps.Height; // Скрываем свойства формы если родительский элемент
                        panelFormProps.Visible = false;
                    }

                    XmlForm xmlForm = xmlData as XmlForm;
                    if (xmlForm != null)
                    {
                        // Matching is by the form name before " - ", so the first entry whose form
                        // name equals the class name wins; an empty class name (a new entry) takes the
                        // first entry. With no match, Find gives null, IndexOf gives -1, the
                        // selection is cleared and OK then refuses to close.
                        List<string> items = comboBoxLinkedForm.Items.Cast<string>().ToList();
                        comboBoxLinkedForm.SelectedIndex = items.IndexOf(items.Find(elem => xmlForm.ClassName.Length == 0 || elem.StartsWith(xmlForm.ClassName + " - ", StringComparison.Ordinal)));
                    }
                }
            }
        }

        /// <summary>
        /// Icons are added in list order, so an item's position in the combo matches its Index, the
        /// value the XmlData getter reads through SelectedIndex.
        /// </summary>
        private void InitializeForm()
        {
            if (imageList != null)
                for (int i = 0; i < imageList.Images.Count; i++)
                {
                    comboBoxIcon.Items.Add(new ImageClass(i, imageList.Images[i]));
                }
        }

        private class ImageClass
        {
            public readonly Image Image;
            public readonly int Index = -1;

            public ImageClass(int index, Image image)
            {
                Index = index;
                Image = image;
            }

            /// <summary>
            /// The combo's text for an item is its index number.
            /// </summary>
            public override string ToString()
            {
                return Convert.ToString(Index);
            }
        }

        /// <summary>
        /// Draws the icon 2 pixels from the left edge, then its index number 4 pixels to the right
        /// of the image. An index below 0 means there is no item to draw.
        /// </summary>
        private void comboBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0) return;

            e.DrawBackground();

            Image image = ((ImageClass)comboBoxIcon.Items[e.Index]).Image;
            e.Graphics.DrawImage(image, e.Bounds.Left + 2, e.Bounds.Top + 1);
            using (SolidBrush brush = new SolidBrush(comboBoxIcon.ForeColor))
            {
                e.Graphics.DrawString(((ImageClass)comboBoxIcon.Items[e.Index]).Index.ToString(),
                    comboBoxIcon.Font,
                    brush,
                    e.Bounds.Left + 4 + image.Width,
                    e.Bounds.Top + 1);
            }

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Setting DialogResult closes the modal dialog, and the designer gives this button none. A
        /// blank name, or a form entry with choices but no selection, keeps the dialog open and
        /// focuses the empty field.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (textBoxMenuName.Text.Trim() == string.Empty)
            {
                Common.Common.ShowInfo(Common.Properties.Resources.Melrevio_ARM_EmptyFieldsExists);
                textBoxMenuName.Focus();
            }
            else
                if (xmlData is XmlForm && (comboBoxLinkedForm.Items.Count > 0 && comboBoxLinkedForm.SelectedIndex < 0))
                {
                    Common.Common.ShowInfo(Common.Properties.Resources.Melrevio_ARM_EmptyFieldsExists);
                    comboBoxLinkedForm.Focus();
                }
                else
                {
                    DialogResult = DialogResult.OK;
                }
        }

        /// <summary>
        /// Shows the full selected entry text as a tooltip while the pointer rests on the combo.
        /// </summary>
        private void comboBoxLinkedForm_MouseHover(object sender, EventArgs e)
        {
            if (comboBoxLinkedForm.SelectedItem != null)
                toolTip1.SetToolTip(comboBoxLinkedForm, comboBoxLinkedForm.SelectedItem.ToString()); 
        }

    }
}
