/*
 * Loads the program's settings into the dialog's controls when the form opens and writes them back
 * when OK is pressed. The settings are colours, fonts, the grid, the address mode, file paths, the
 * licence path and the logic buffer sizes. Colour and font buttons store the chosen value in their
 * own BackColor or Font, which the OK handler reads back. Buffer sizes live in _bufferSizes, are
 * shown one row per named sub-buffer, and are read back by walking the same list in the same order
 * with a running row index. The load and save passes must therefore produce and consume rows
 * identically.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Melrevio.CZGLib;
using Melrevio.CZGLib.LZG2;
using Melrevio.Common;
using LogicEditor.Properties;

namespace LogicEditor
{
    /// <summary>
    /// Библиотека форм по настройке программы
    /// </summary>
    // Диалог настроек программы.
    public partial class OptionsForm : Form
    {
        /// <summary>
        /// One-based indexes into the open-file dialog's filter list, set from resources; their
        /// order must match the filter order there.
        /// </summary>
        private const int FilterIndexCZG = 1;
        private const int FilterIndexLZG = 2;
        private const int FilterIndexDAT = 3;
        private const int FilterIndexLic = 4;

        /// <summary>
        /// Buffer list shared by the load and OK handlers; it is filled on Load and written back
        /// into settings on OK.
        /// </summary>
        private List<LogicBuffer> _bufferSizes;

        // Конструктор формы.
        public OptionsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the built-in layout of two buffers with three sub-buffers each, used when no
        /// sizes are stored.
        /// </summary>
        private void DefaultLogicBufferSizes()
        {
            _bufferSizes = new List<LogicBuffer>();
            var bufferSize = new LogicBuffer()
                                 {
                                     BufferType = LzgLogicBufferType.LogicSettings,
                                 };
            // The reserve sub-buffer has a name, so it still produces a grid row, which the load
            // handler hides.
            bufferSize.SubBuffers.Add(new LogicSubBuffer() {Name = Resources.OptionsForm_DefaultLogicBufferSizes_Резерв, Size = 10, Visible = false});
            bufferSize.SubBuffers.Add(new LogicSubBuffer() {Name = Resources.OptionsForm_DefaultLogicBufferSizes_Память_под_уставки_программных_накладок, Size = 10, Visible = true});
            bufferSize.SubBuffers.Add(new LogicSubBuffer() {Name = Resources.OptionsForm_DefaultLogicBufferSizes_Память_под_уставки_других_логических_элементов, Size = 245, Visible = true});
            _bufferSizes.Add(bufferSize);

           bufferSize = new LogicBuffer()
                              {
                                  BufferType = LzgLogicBufferType.TempLogic,
                              };
            // The second sub-buffer below is matched by name in both handlers and is shown as two
            // rows of half its size.
            bufferSize.SubBuffers.Add(new LogicSubBuffer() { Name = Resources.OptionsForm_DefaultLogicBufferSizes_Размер_временной_логики, Size = 20, Visible = true });
            bufferSize.SubBuffers.Add(new LogicSubBuffer() { Name = Resources.OptionsForm_DefaultLogicBufferSizes_Временные_переменные_ресурса_выкл__и_программных_накладок, Size = 10, Visible = true });
            bufferSize.SubBuffers.Add(new LogicSubBuffer() { Name = Resources.OptionsForm_DefaultLogicBufferSizes_Временные_переменные_других_логических_элементов, Size = 226, Visible = true });
            _bufferSizes.Add(bufferSize);
        }
        // Формирование диалога при загрузке.
        private void OptionsForm_Load(object sender, System.EventArgs e)
        {
            buttonBackColor.BackColor = Properties.Settings.Default.BackColor;
            buttonGridColor.BackColor = Properties.Settings.Default.GridColor;
            buttonElementColor.BackColor = Properties.Settings.Default.ElementColor;
            buttonLineColor.BackColor = Properties.Settings.Default.LineColor;
            buttonBlockFont.Font = Properties.Settings.Default.BlockFont;
            buttonConnectorFont.Font = Properties.Settings.Default.ConnectorFont;
            buttonTextFont.Font = Properties.Settings.Default.TextFont;
            numericUpDownHorizStep.Value = Properties.Settings.Default.GridHorizontalStep;
            numericUpDownVerticalStep.Value = Properties.Settings.Default.GridVerticalStep;
            checkBoxUseGrid.Checked = Properties.Settings.Default.GridUse;
            radioButtonVersion2.Checked = Properties.Settings.Default.UseRelatedAdresses;
            radioButtonVersion1.Checked = !Properties.Settings.Default.UseRelatedAdresses;
            textBoxCZG.Text = Properties.Settings.Default.CZGFileName;
            textBoxLZG.Text = Properties.Settings.Default.LZGFileName;
            textBoxDAT.Text = Properties.Settings.Default.DATFileName;
            textBoxLicense.Text = ResourceHelper.GetParameter(CommonParamType.License).ToString();

            // Defaults are built first so _bufferSizes is never null when nothing is stored.
            DefaultLogicBufferSizes();
            if (!string.IsNullOrEmpty(Properties.Settings.Default.LogicBufferSizes))
            {
                // The stored list replaces the defaults entirely, so its shape rather than the
                // default shape decides the rows.
                _bufferSizes = JsonSerializer.ParseObject<List<LogicBuffer>>(Properties.Settings.Default.LogicBufferSizes);
                // The stored size of the second LogicSettings sub-buffer is halved for display; OK
                // doubles it again, e.g. stored 20, shown 10, saved 20. The defaults skip this
                // step, so a default 10 is shown as 10 and saved as 20.
                var programCutsBuffer = _bufferSizes.FirstOrDefault(b => b.BufferType==LzgLogicBufferType.LogicSettings);
                if (programCutsBuffer != null && programCutsBuffer.SubBuffers.Count > 1)
                    programCutsBuffer.SubBuffers[1].Size /= 2;
            }

            // Rows are rebuilt from scratch so their order matches _bufferSizes exactly.
            dataGridViewLogicBufferSizes.Rows.Clear();
            foreach (var buffer in _bufferSizes)
            {
                foreach (var subBuffer in buffer.SubBuffers)
                {
                    // Sub-buffers with an empty name get no row; the OK loop skips them the same
                    // way, which keeps its index aligned.
                    if (!string.IsNullOrEmpty(subBuffer.Name))
                    {
                        if(subBuffer.Name.Equals(Resources.OptionsForm_DefaultLogicBufferSizes_Временные_переменные_ресурса_выкл__и_программных_накладок, System.StringComparison.OrdinalIgnoreCase))
                        {
                            // The combined sub-buffer becomes two rows of Size/2 each, e.g. 10
                            // gives 5 and 5, while an odd 11 also gives 5 and 5.
                            dataGridViewLogicBufferSizes.
                                Rows.Add(new object[] {Properties.Resources.OptionsForm_OptionsForm_Load_Временные_переменные_ресурса_выключателя,
                                                       subBuffer.Size/2});
                            dataGridViewLogicBufferSizes.
                                Rows.Add(new object[] {Properties .Resources.OptionsForm_OptionsForm_Load_Временные_переменные_программных_накладок, 
                                                       subBuffer.Size/2});                            
                        }
                        else
                        {
                            dataGridViewLogicBufferSizes.Rows.Add(new object[] {subBuffer.Name, subBuffer.Size});
                            // The reserve row is hidden but kept, so it still takes an index and
                            // its size is saved unchanged unless edited.
                            if(subBuffer.Name.Equals(Resources.OptionsForm_DefaultLogicBufferSizes_Резерв, StringComparison.OrdinalIgnoreCase))
                                dataGridViewLogicBufferSizes.Rows[dataGridViewLogicBufferSizes.Rows.Count-1].Visible = false;
                        }
                    }
                }
            }


        }
        // Реакция на кнопку ОК.
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Colours and fonts are read back from the buttons, which the dialog handlers updated.
            Properties.Settings.Default.BackColor = buttonBackColor.BackColor;
            Properties.Settings.Default.GridColor = buttonGridColor.BackColor;
            Properties.Settings.Default.ElementColor = buttonElementColor.BackColor;
            Properties.Settings.Default.LineColor = buttonLineColor.BackColor;
            Properties.Settings.Default.BlockFont = buttonBlockFont.Font;
            Properties.Settings.Default.ConnectorFont = buttonConnectorFont.Font;
            Properties.Settings.Default.TextFont = buttonTextFont.Font;
            Properties.Settings.Default.GridHorizontalStep = (int) numericUpDownHorizStep.Value;
            Properties.Settings.Default.GridVerticalStep = (int) numericUpDownVerticalStep.Value;
            Properties.Settings.Default.GridUse = checkBoxUseGrid.Checked;
            // Related addresses are on exactly when the second version option is chosen, mirroring
            // the Load handler.
            Properties.Settings.Default.UseRelatedAdresses = radioButtonVersion2.Checked;
            Properties.Settings.Default.CZGFileName = textBoxCZG.Text;
            Properties.Settings.Default.LZGFileName = textBoxLZG.Text;
            Properties.Settings.Default.DATFileName = textBoxDAT.Text;
            // The licence path is written through ResourceHelper rather than Settings.
            ResourceHelper.SetParameter(CommonParamType.License, textBoxLicense.Text, true);
            // Running row index; every named sub-buffer consumes one row, and the combined one
            // consumes two.
            var i = 0;
            foreach (var buffer in _bufferSizes)
            {
                foreach (var subBuffer in buffer.SubBuffers)
                {
                    if (!string.IsNullOrEmpty(subBuffer.Name))
                    {
                        if (subBuffer.Name.Equals(Resources.OptionsForm_DefaultLogicBufferSizes_Временные_переменные_ресурса_выкл__и_программных_накладок, System.StringComparison.OrdinalIgnoreCase))
                        {
                            // The two rows are merged as the larger value times two, e.g. rows 4
                            // and 7 store 14, which the next load shows as 7 and 7. The i++ order
                            // reads the first row, then the second.
                            subBuffer.Size = Math.Max(int.Parse(dataGridViewLogicBufferSizes.Rows[i++].Cells[ColumnCountWords.Index].Value.ToString()),
                                                      int.Parse(dataGridViewLogicBufferSizes.Rows[i++].Cells[ColumnCountWords.Index].Value.ToString()))*2;
                        }
                        else
                            subBuffer.Size =
                                int.Parse(dataGridViewLogicBufferSizes.Rows[i++].Cells[ColumnCountWords.Index].Value.ToString());
                    }
                }
            }

            // Undoes the halving done on Load for the second LogicSettings sub-buffer; the Count
            // check guards lists with fewer sub-buffers.
            var programCutsBuffer = _bufferSizes.FirstOrDefault(b => b.BufferType == LzgLogicBufferType.LogicSettings);
            if (programCutsBuffer != null && programCutsBuffer.SubBuffers.Count > 1 ) 
                programCutsBuffer.SubBuffers[1].Size *= 2;

            // The list is persisted as JSON; Load parses this same string back.
            Properties.Settings.Default.LogicBufferSizes = JsonSerializer.GetJsonString(_bufferSizes); 
            Properties.Settings.Default.Save();
            // Setting DialogResult closes the modal dialog with OK, since this button has no
            // DialogResult of its own.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        // Реакция на кнопку выделения цвета.
        private void buttonBackColor_Click(object sender, System.EventArgs e)
        {
            //Активируем окно colorDialog
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                ((Button)sender).BackColor = colorDialog.Color;
            }
        }
        // Реакция на кнопку выделения параметров шрифта.
        private void buttonConnectorFont_Click(object sender, System.EventArgs e)
        {
            //Активируем окно fontDialog
            fontDialog.Font = ((Button)sender).Font;
            // The dialog is seeded with the clicked button's current font, so cancelling leaves
            // that button unchanged; all three font buttons share this handler.
            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                ((Button)sender).Font = fontDialog.Font;
            }
        }
        // Реакция на кнопку указания пути к CZG файлу.
        private void buttonBrowseCZG_Click(object sender, System.EventArgs e)
        {
            // The filter is chosen and the saved CZG path preselected from Settings, not from the
            // possibly edited text box.
            openFileDialog.FilterIndex = FilterIndexCZG;
            openFileDialog.FileName = Properties.Settings.Default.CZGFileName;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Only the text box changes here; Settings is updated on OK.
                textBoxCZG.Text = openFileDialog.FileName;
            }
        }
        // Реакция на кнопку указания пути к LZG файлу.
        private void buttonLZG_Click(object sender, System.EventArgs e)
        {
            // Same pattern as the CZG browse, with the LZG filter and saved LZG path.
            openFileDialog.FilterIndex = FilterIndexLZG;
            openFileDialog.FileName = Properties.Settings.Default.LZGFileName;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxLZG.Text = openFileDialog.FileName;
            }
        }
        // Реакция на кнопку указания пути к файлу имитации DAT.
        private void buttonDAT_Click(object sender, System.EventArgs e)
        {
            // Same pattern again, for the DAT file path and its filter.
            openFileDialog.FilterIndex = FilterIndexDAT;
            openFileDialog.FileName = Properties.Settings.Default.DATFileName;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxDAT.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Picks a licence file path; the starting name comes from the stored licence parameter,
        /// and the result is saved on OK.
        /// </summary>
        private void buttonLicense_Click(object sender, System.EventArgs e)
        {
            openFileDialog.FilterIndex = FilterIndexLic;
            openFileDialog.FileName = ResourceHelper.GetParameter(CommonParamType.License).ToString();
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxLicense.Text = openFileDialog.FileName;
            }            
        }
    }
}
