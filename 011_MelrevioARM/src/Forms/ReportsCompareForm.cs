/*
 * Compares two text files line by line and shows them side by side in two list boxes that scroll
 * together. The compare button first builds one mask per line pair with CompareFiles and
 * CompareStrings and stores it in m_Differents, then loads each file into its list box and
 * switches both to owner drawing. The DrawItem handlers read m_Differents by row index to paint
 * differing rows red, and the next and previous buttons search the same masks to scroll both
 * lists. Selection, scroll and font handlers keep the two lists on the same top row so that row i
 * on each side shows line i of its file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Melrevio.ARMForms.Controls;
using Melrevio.Common;
using NLog;
using Shared;

namespace Melrevio.ARM.Forms
{
    public partial class ReportsCompareForm : Form
    {
        /// <summary>
        /// Scratch buffer that CompareStrings clears and refills for each mask segment; it is
        /// static, so it is shared by every instance of the form.
        /// </summary>
        private static StringBuilder resultStr = new StringBuilder(256);
        /// <summary>
        /// One mask per line index, as long as the longer file; a '1' anywhere in a mask marks that
        /// line pair as different.
        /// </summary>
        private List<string> m_Differents;
        /// <summary>
        /// Rows last selected in each list, or -1 for none; they are kept so the setters can
        /// repaint the old row as well as the new one.
        /// </summary>
        private int m_SelectedIndex1 = -1;
        private int m_SelectedIndex2 = -1;
        private readonly Logger _log = LogManager.GetLogger("Melrevio.ARM");

        public ReportsCompareForm()
        {
            InitializeComponent();
        }

        private int SelectedIndex1
        {
            get
            {
                return m_SelectedIndex1;
            }
            // Invalidates both the old and the new row rectangle, so the owner-draw handler
            // repaints the old row without its highlight and the new row with it. Setting the same
            // value does nothing.
            set
            {
                if (m_SelectedIndex1 != value)
                {
                    if (m_SelectedIndex1 >= 0)
                    {
                        listBoxFile1.Invalidate(listBoxFile1.GetItemRectangle(m_SelectedIndex1));
                    }

                    m_SelectedIndex1 = value;

                    if (m_SelectedIndex1 >= 0)
                    {
                        listBoxFile1.Invalidate(listBoxFile1.GetItemRectangle(m_SelectedIndex1));
                    }
                }
            }
        }

        private int SelectedIndex2
        {
            get
            {
                return m_SelectedIndex2;
            }
            set
            {
                if (m_SelectedIndex2 != value)
                {
                    if (m_SelectedIndex2 >= 0)
                    {
                        listBoxFile2.Invalidate(listBoxFile2.GetItemRectangle(m_SelectedIndex2));
                    }

                    m_SelectedIndex2 = value;

                    if (m_SelectedIndex2 >= 0)
                    {
                        listBoxFile2.Invalidate(listBoxFile2.GetItemRectangle(m_SelectedIndex2));
                    }
                }
            }
        }

        private void toolStripButtonCompare_Click(object sender, EventArgs e)
        {
            // Both paths must exist before anything is cleared; otherwise only a not-found message
            // is shown.
            if (File.Exists(textBoxFile1.Text) && File.Exists(textBoxFile2.Text))
            {
                try
                {
                    // The paths are compared as exact strings, so a difference in letter case
                    // alone counts as two distinct files here.
                    if (textBoxFile1.Text.Equals(textBoxFile2.Text))
                    {
                        Common.Common.ShowInfo(string.Format(Properties.Resources.CompareFilesIsEqual, textBoxFile1.Text,
                            textBoxFile2.Text));
                        return;
                    }

                    // если размер любого из файлов > 5Mb-то не сравниваем
                    // на слабых машинах может просто не хватить памяти
                    long max_size = 5000000;

                    if ((new FileInfo(textBoxFile1.Text).Length > max_size) ||
                        (new FileInfo(textBoxFile2.Text).Length > max_size))
                    {
                        Common.Common.ShowInfo(Properties.Resources.CompareFilesTooLarge);
                        return;
                    }

                    // The button stays disabled while the files load, and both the success path
                    // and the catch block enable it again.
                    toolStripButtonCompare.Enabled = false;
                    listBoxFile1.Items.Clear();
                    listBoxFile2.Items.Clear();

                    if (m_Differents != null)
                        m_Differents.Clear();
                    // The masks are built before the list boxes are filled, so each row drawn
                    // afterwards already has its mask.
                    m_Differents = CompareFiles(textBoxFile1.Text, textBoxFile2.Text);

                    StringBuilder resultStr1 = new StringBuilder(256);
                    StringBuilder resultStr2 = new StringBuilder(256);

                    // The fields are written directly, skipping the setters, because the setters
                    // would ask for the rectangle of an old row that the Clear above has removed.
                    m_SelectedIndex1 = -1;
                    m_SelectedIndex2 = -1;

                    // The display reads each file with the encoding found by GetFileEncoding,
                    // while CompareFiles reads both files with Encoding.Default.
                    using (TextReader tr1 = new StreamReader(textBoxFile1.Text, Shared.Common.GetFileEncoding(textBoxFile1.Text)))
                    {
                        string strLine;
                        while ((strLine = tr1.ReadLine()) != null) //цикл чтения строк из файла
                        {
                            listBoxFile1.Items.Add(strLine);
                            resultStr1 = resultStr1.Append(strLine);
                            // DoEvents keeps the window responsive during long loads, and it also
                            // lets other UI events run in the middle of this handler.
                            Application.DoEvents();
                        }
                        tr1.Close();
                    }

                    using (TextReader tr2 = new StreamReader(textBoxFile2.Text, Shared.Common.GetFileEncoding(textBoxFile2.Text)))
                    {
                        string strLine;
                        while ((strLine = tr2.ReadLine()) != null) //цикл чтения строк из файла
                        {
                            listBoxFile2.Items.Add(strLine);
                            resultStr2 = resultStr2.Append(strLine);
                            Application.DoEvents();
                        }
                        tr2.Close();
                    }

                    // Lines are joined with no separators, so this test compares the text without
                    // its line breaks.
                    if (resultStr1.ToString() == resultStr2.ToString())
                    {
                        Common.Common.ShowInfo(string.Format(Properties.Resources.CompareFilesSameContent,
                            textBoxFile1.Text, textBoxFile2.Text));
                    }
                    resultStr1.Clear();
                    resultStr2.Clear();
                    // Owner drawing is turned on only after loading, so the DrawItem handlers
                    // colour nothing before the first comparison.
                    listBoxFile1.DrawMode = DrawMode.OwnerDrawFixed;
                    listBoxFile2.DrawMode = DrawMode.OwnerDrawFixed;

                    toolStripButtonCompare.Enabled = true;
                }
                catch (Exception ex)
                {
                    Common.Common.ShowError(ex.Message);
                    toolStripButtonCompare.Enabled = true;
                }
            }
            else
            {
                Common.Common.ShowInfo(Common.Properties.Resources.Melrevio_ARM_CmpReportFileNotFound);
            }
        }

        /// <summary>
        /// Сравнивает построчно два файла, выдает список строк, команды которых различаются
        /// </summary>
        private static List<string> CompareFiles(string filename1, string filename2)
        {
            List<string> result = new List<string>();
            // Reads both files in step, one line from each per loop. When one file ends, its side
            // becomes null and the loop goes on until both are done. The list therefore has as
            // many entries as the longer file has lines, for example three masks for a three-line
            // file against a two-line one.
            using (TextReader tr1 = new StreamReader(filename1, Encoding.Default))
            {
                using  (TextReader tr2 = new StreamReader(filename2, Encoding.Default))
                {
                    string str1 = tr1.ReadLine();
                    string str2 = tr2.ReadLine();

                    while ((str1 != null) || (str2 != null))
                    {
                        result.Add(CompareStrings(str1, str2));
                        str1 = tr1.ReadLine();
                        str2 = tr2.ReadLine();
                    }
                    tr1.Close();
                    tr2.Close();
                }
            } //цикл чтения строк из файла

            return result;
        }

        /// <summary>
        /// строит базовую строку сравнения двух строк побитовым сравнением каждого входящего объекта
        /// </summary>
        private static string CompareStrings(string str1, string str2)
        {
            // A missing line is treated as empty, so each character of the other line becomes '1'.
            // An empty line against a missing one gives an empty mask, which is not marked as
            // different.
            if (str1 == null) str1 = string.Empty;
            if (str2 == null) str2 = string.Empty;

            int max_len, min_len;
            if (str1.Length > str2.Length)
            {
                max_len = str1.Length;
                min_len = str2.Length;
            }
            else
            {
                min_len = str1.Length;
                max_len = str2.Length;
            }

            string result = string.Empty;

            // The common prefix is compared by position: "abc" against "abd" gives "001".
            if (min_len >= 1)
            {
                resultStr.Clear();
                for (int i = 0; i < min_len; i++)
                {
                    if (str1[i] != str2[i])
                        resultStr = resultStr.Append("1");
                    else
                        resultStr = resultStr.Append("0");
                }

                result += resultStr.ToString();
            }

            // The tail of the longer string is all ones: "ab" against "abcd" gives "00" followed
            // by "11", that is "0011".
            if (min_len < max_len)
            {
                resultStr.Clear();
                for (int i = min_len; i < max_len; i++)
                {
                    resultStr = resultStr.Append("1");
                }

                result += resultStr.ToString();
            }


            return result;
        }

        private void listBoxFile1_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                // Bounds check against the items so a redraw during clearing or loading does not
                // index past the list.
                if ((e.Index < 0) || (e.Index >= listBoxFile1.Items.Count))
                    return;
                string diffstr = string.Empty;

                // Rows beyond the mask list get an empty mask and are drawn in black.
                if ((m_Differents != null) && (m_Differents.Count > e.Index))
                    diffstr = m_Differents[e.Index];


                Brush brush = Brushes.Black;
                if (diffstr.IndexOf('1') >= 0)
                    brush = Brushes.Red;

                // A selected row overrides the red colour with white text on a blue fill.
                if (listBoxFile1.SelectedIndices.Contains(e.Index))
                {
                    brush = Brushes.White;
                    e.Graphics.FillRectangle(Brushes.Blue, e.Bounds);
                }

                // Print text        
                e.Graphics.DrawString(listBoxFile1.Items[e.Index].ToString(), e.Font,
                                brush, e.Bounds, StringFormat.GenericDefault);

                // Draw the focus rectangle       
                e.DrawFocusRectangle();
            }
            catch (Exception exc)
            {
                _log.Info(exc.ToString);
            }
        }

        /// <summary>
        /// Mirrors listBoxFile1_DrawItem: the same mask index paints the matching row of the second
        /// file, so a differing pair is red on both sides.
        /// </summary>
        private void listBoxFile2_DrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                if ((e.Index < 0) || (e.Index >= listBoxFile2.Items.Count))
                    return;

                string diffstr = string.Empty;

                if ((m_Differents != null) && (m_Differents.Count > e.Index))
                    diffstr = m_Differents[e.Index];


                Brush brush = Brushes.Black;
                if (diffstr.IndexOf('1') >= 0)
                    brush = Brushes.Red;

                if (listBoxFile2.SelectedIndices.Contains(e.Index))
                {
                    brush = Brushes.White;
                    e.Graphics.FillRectangle(Brushes.Blue, e.Bounds);
                }

                // Print text        
                e.Graphics.DrawString(listBoxFile2.Items[e.Index].ToString(), e.Font,
                                brush, e.Bounds, StringFormat.GenericDefault);

                // Draw the focus rectangle       
                e.DrawFocusRectangle();
            }
            catch (Exception exc)
            {
                _log.Info(exc.ToString);
            }
        }

        private void buttonFile1_Click(object sender, EventArgs e)
        {
            // Removing the handler before adding it keeps a single subscription, however many
            // times either button is clicked.
            openFileDialog.FileOk -= Common.Common.OpenSaveDialogFileOk;
            openFileDialog.FileOk += Common.Common.OpenSaveDialogFileOk;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxFile1.Text = openFileDialog.FileName;
            }
        }

        private void buttonFile2_Click(object sender, EventArgs e)
        {
            openFileDialog.FileOk -= Common.Common.OpenSaveDialogFileOk;
            openFileDialog.FileOk += Common.Common.OpenSaveDialogFileOk;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxFile2.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Brings the first list to the same top row when selecting in the second one scrolled it.
        /// </summary>
        private void listBoxFile2_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedIndex2 = listBoxFile2.SelectedIndex;
            if (listBoxFile2.TopIndex != listBoxFile1.TopIndex)
            {
                listBoxFile1.TopIndex = listBoxFile2.TopIndex;
            }
        }

        private void ReportsCompareForm_Resize(object sender, EventArgs e)
        {
            // Splits the form width into two halves, each holding a path box and its button. Width
            // 820 gives w = 400: the first box starts at 5 and the second at 405, and each box is
            // w - 10 - button width wide.
            int w = (this.Width - 20) / 2;
            textBoxFile1.Left = 5;
            textBoxFile1.Width = w - 10 - buttonFile1.Width;
            buttonFile1.Left = textBoxFile1.Left + textBoxFile1.Width + 5;
            textBoxFile2.Width = textBoxFile1.Width;
            textBoxFile2.Left = w + 5;
            buttonFile2.Left = textBoxFile2.Left + textBoxFile2.Width + 5;
        }

        private void toolStripButtonSelectFont_Click(object sender, EventArgs e)
        {
            // The dialog opens with the current font, and the chosen font goes to both lists so
            // their rows keep the same height and stay aligned.
            fontDialog.Font = listBoxFile1.Font;
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                listBoxFile1.Font = fontDialog.Font;
                listBoxFile2.Font = fontDialog.Font;
            }
        }

        private void listBoxFile1_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedIndex1 = listBoxFile1.SelectedIndex;
            // Unlike the handler for the second list, this assigns TopIndex without first checking
            // whether it has changed.
            listBoxFile2.TopIndex = listBoxFile1.TopIndex;
        }

        /// <summary>
        /// The scroll events from each list copy the new top row to the other, which keeps line i
        /// of both files on the same screen row.
        /// </summary>
        private void listBoxFile1_ScrollHandler(object sender, MyScrollEventArgs e)
        {
            listBoxFile2.TopIndex = e.TopIndex;
        }

        private void listBoxFile2_ScrollHandler(object sender, MyScrollEventArgs e)
        {
            listBoxFile1.TopIndex = e.TopIndex;
        }

        private void toolStripButtonNextDiff_Click(object sender, EventArgs e)
        {
            if (m_Differents == null) return;
            // взять топиндекс в первом лиистбоксе, найти первую строку с различиями
            int curindex = listBoxFile1.TopIndex;
            int resindex = curindex;
            // The search starts one row below the top row, so repeated clicks move forward. With
            // TopIndex 10 and the first '1' mask at row 14, both lists scroll to 14. If no later
            // row differs, resindex stays at the current row and nothing moves.
            for (int i = curindex + 1; i < m_Differents.Count; i++)
            {
                if (m_Differents[i].IndexOf('1') >= 0)
                {
                    resindex = i;
                    break;
                }
            }
            if (resindex < listBoxFile1.Items.Count)
            {
                listBoxFile1.TopIndex = resindex;
                listBoxFile2.TopIndex = resindex;
            }
        }

        private void toolStripButtonPrevDiff_Click(object sender, EventArgs e)
        {
            // взять топиндекс в первом лиистбоксе, найти первую строку с различиями
            int curindex = listBoxFile1.TopIndex;
            int resindex = curindex;
            // Searches upward from the row above the top row down to row 0. If no earlier
            // difference exists, both lists keep their current top row.
            for (int i = curindex - 1; i >= 0; i--)
            {
                if (m_Differents[i].IndexOf('1') >= 0)
                {
                    resindex = i;
                    break;
                }
            }
            if (resindex >= 0)
            {
                listBoxFile1.TopIndex = resindex;
                listBoxFile2.TopIndex = resindex;
            }
        }
    }
}
