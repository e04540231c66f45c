/*
 * A modal editor for one memory-map entry: name, hexadecimal start address, word count, update
 * period and data-presentation mode. The constructor fills the mode list and derives the address
 * ceiling maxAddr from the terminal configuration. It caps the word-count control with that
 * ceiling and then loads the entry into the controls. On OK, CheckAndValidateFields checks the
 * text fields and, depending on the terminal's CZG version, pulls an out-of-range address back and
 * trims the word count so the read stays within the version's limit. The edited values are then
 * written into the same MemMapInfo object the caller passed in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.Common;
using Melrevio.UUtils;

namespace Melrevio.ARM.Forms {
  public class MemMapInfoForm : Form, IFontSupport {
    private Font m_UserFont;
    private MemMapInfo m_MemMapInfo;//Текущая редактируемая карта памяти
    private string[] m_Modes; //Режимы представления ка
    public Terminal _Terminal;

    private IContainer components;
    private Button buttonCancel;
    private Button buttonOk;
    private Label label1;
    private Label label2;
    private Label label3;
    private Label label4;
    private Label label5;
    private GroupBox groupBox1;
    private ComboBox comboBoxMode;
    private TextBox textBoxAddress;
    private TextBox textBoxName;
    private NumericUpDown numericUpDownWordCount;
    private NumericUpDown numericUpDownPeriod;

    /// <summary>
    /// Item order matters: the selected index is cast straight to MemDataMode when loading and
    /// saving.
    /// </summary>
    public string[] Modes {
      set {
        m_Modes = value;
        comboBoxMode.Items.Clear();
        comboBoxMode.Items.AddRange(m_Modes);
      }
    }
    //Установка/возврат редактируемой карты памяти
    public MemMapInfo CurrentMemMap {
      get { return m_MemMapInfo; }
      set {
        m_MemMapInfo = value;
        textBoxName.Text = m_MemMapInfo.Name;
        // Shows at least four hex digits, for example address 26 becomes "001A".
        textBoxAddress.Text = String.Format("{0:X4}", m_MemMapInfo.Adress);
        // The count is clamped into the control's range, for example a stored count of 0 shows as
        // 1, so an out-of-range value does not make the Value setter throw.
        numericUpDownWordCount.Value = Math.Min(numericUpDownWordCount.Maximum, Math.Max(numericUpDownWordCount.Minimum, (decimal)m_MemMapInfo.Count));
        numericUpDownPeriod.Value = (decimal)m_MemMapInfo.Period;
        // Requires Modes to have been set first so that the index exists in the combo box.
        comboBoxMode.SelectedIndex = (int)m_MemMapInfo.DataMode;
      }
    }
    //Установка/возврат пользовательского шрифта
    public Font UserFont {
      get { return m_UserFont; }
      set {
        m_UserFont = value;
        this.Font = value;
      }
    }
    private int maxAddr;

    public MemMapInfoForm(string[] modes, MemMapInfo memMapInfo, Terminal terminal) {
      InitializeComponent();
      _Terminal = terminal;
      Modes = modes;
      Text = memMapInfo.Name;
      // The address limit is the terminal's CodeLibMap_MaxAddr limit read as hex (for example,
      // "1FFFF" gives 131071). Without that limit, MemMapConst.MaxAddrForSybenor200 is used.
      maxAddr = terminal.Config is CzgConfig2 && ((CzgConfig2)terminal.Config).LZGConfig != null &&
                ((CzgConfig2)terminal.Config).LZGConfig.LimitsList["CodeLibMap_MaxAddr"] != null
                    ? Convert.ToInt32(
                        ((CzgConfig2)terminal.Config).LZGConfig.LimitsList["CodeLibMap_MaxAddr"].DefaultValue, 16)
                    : MemMapConst.MaxAddrForSybenor200;
      // Set before CurrentMemMap so that the clamp in its setter uses this limit.
      numericUpDownWordCount.Maximum = maxAddr;
      CurrentMemMap = memMapInfo;
     }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    //Проверка и валидация полей
    private bool CheckAndValidateFields() {
      // The checks run in order (name, address present, address parses as hex); the first failure
      // shows an error, focuses the field and blocks OK.
      if (textBoxName.Text.Trim() == string.Empty) {
        Common.Common.ShowError(Resources.MemMapParamsForm_dataGridViewParams_CellEndEdit_Поле_не_может_быть_пустым_);
        textBoxName.Focus();
        return false;
      }

      if (textBoxAddress.Text.Trim() == string.Empty) {
        Common.Common.ShowError(Resources.MemMapParamsForm_dataGridViewParams_CellEndEdit_Поле_не_может_быть_пустым_);
        textBoxAddress.Focus();
        return false;
      }

      uint temp;
      if (!uint.TryParse(textBoxAddress.Text.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out temp)) {
        Common.Common.ShowError(Resources.MemMapParamsForm_dataGridViewParams_CellEndEdit_Введено_неверное_значение_);
        textBoxAddress.Focus();
        return false;
      }
      // Without a terminal configuration only the syntax checks apply, and the version-dependent
      // range checks below are skipped.
      if (_Terminal?.Config == null) return true;
      var requestedVolume = _Terminal.Config.Versions.GetVersion(CZGVersionType.CZG) <
                            (CZGVersion) "4.0.2.0"?
                            MemMapConst.ADCAdress :
                            MemMapConst.ADCAdress2;
      // For each version range, an address above that range's limit shows an error and is replaced
      // by limit minus word count, floored at 0 and written as five hex digits. For example, with
      // maxAddr 0x1FFFF and 256 words the address becomes "1FEFF". Validation continues and
      // succeeds with the corrected value.
      if (_Terminal.Config.Versions.GetVersion(CZGVersionType.CZG) < (CZGVersion)"4.0.2.0" && Convert.ToInt32(textBoxAddress.Text.Trim(), 16) > 0xffff) {
        //адрес считывания вывалился за масимальный размер 64 столбца
        Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_MemMapWrongAdress);
        textBoxAddress.Text = string.Format("{0:X5}", Math.Max(0, (int)(MemMapConst.ADCAdress - numericUpDownWordCount.Value)));
      } else
      if (_Terminal.Config.Versions.GetVersion(CZGVersionType.CZG) >= (CZGVersion)"4.0.2.0" &&
          _Terminal.Config.Versions.GetVersion(CZGVersionType.CZG) < (CZGVersion)"4.1.0.0" && 
          Convert.ToInt32(textBoxAddress.Text.Trim(), 16) > 0x20000) {
        //адрес считывания вывалился за масимальный размер 128 столбцов
        Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_MemMapWrongAdress);
        textBoxAddress.Text = string.Format("{0:X5}", Math.Max(0, (int)(MemMapConst.ADCAdress2 - numericUpDownWordCount.Value)));
      } else
        if (_Terminal.Config.Versions.GetVersion(CZGVersionType.CZG) >= (CZGVersion)"4.5.0.7" &&
            Convert.ToInt32(textBoxAddress.Text.Trim(), 16) > maxAddr) {
        //адрес считывания вывалился за масимальный размер КБ
        Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_MemMapWrongAdress);
        textBoxAddress.Text = string.Format("{0:X5}", Math.Max(0, (int)(maxAddr - numericUpDownWordCount.Value)));
      } else
      if (_Terminal.Config.Versions.GetVersion(CZGVersionType.CZG) >= (CZGVersion)"4.1.0.0" &&
          _Terminal.Config.Versions.GetVersion(CZGVersionType.CZG) < (CZGVersion)"4.5.0.7" &&
          Convert.ToInt32(textBoxAddress.Text.Trim(), 16) > MemMapConst.MaxAddrForSybenor200) {
        //адрес считывания вывалился за масимальный размер 2КБ
        Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_MemMapWrongAdress);
        textBoxAddress.Text = string.Format("{0:X5}", Math.Max(0, (int)(MemMapConst.MaxAddrForSybenor200 - numericUpDownWordCount.Value)));
      }
      // The word count is cut so the read ends at the limit: count = limit − address + 1. For
      // example, with maxAddr 131071, address 131000 and 100 words, the count becomes 72.
      if (_Terminal.Config.Versions.GetVersion(CZGVersionType.CZG) < (CZGVersion)"4.1.0.0" &&
          Convert.ToInt32(textBoxAddress.Text.Trim(), 16) + numericUpDownWordCount.Value > requestedVolume) {
        //скорректировать объём выгружаемых данных
        numericUpDownWordCount.Value = requestedVolume - Convert.ToInt32(textBoxAddress.Text.Trim(), 16) + 1; 
      } else
      if (_Terminal.Config.Versions.GetVersion(CZGVersionType.CZG) >= (CZGVersion)"4.1.0.0" &&
          Convert.ToInt32(textBoxAddress.Text.Trim(), 16) + numericUpDownWordCount.Value >
            MemMapConst.MaxAddrForSybenor200 &&
          _Terminal.Config.Versions.GetVersion(CZGVersionType.CZG) < (CZGVersion) "4.5.0.7") {
        //скорректировать объём выгружаемых данных
        numericUpDownWordCount.Value = MemMapConst.MaxAddrForSybenor200 -
                                       Convert.ToInt32(textBoxAddress.Text.Trim(), 16) + 1;
      } else 
      if (_Terminal.Config.Versions.GetVersion(CZGVersionType.CZG) >= (CZGVersion) "4.5.0.7" &&
          Convert.ToInt32(textBoxAddress.Text.Trim(), 16) + numericUpDownWordCount.Value > maxAddr) {
        //скорректировать объём выгружаемых данных
        numericUpDownWordCount.Value = maxAddr - 
                                       Convert.ToInt32(textBoxAddress.Text.Trim(), 16) + 1;
      }
      
      // Reaching here means OK proceeds, even if the address or count was just corrected above.
      return true;
    }

    #region Внутренние события и методы
    /// <summary>
    /// buttonOk has no DialogResult of its own, so the form closes only after validation passes and
    /// the result is set below.
    /// </summary>
    private void buttonOk_Click(object sender, EventArgs e)
    {
      //Проверяем и валидируем поля формы
      if (!CheckAndValidateFields())
          return;

      //Возвращаем отредактированные данные
      m_MemMapInfo.Name = textBoxName.Text.Trim();
      // Re-parsed from the validated, possibly corrected, hex text.
      m_MemMapInfo.Adress = Convert.ToInt32(textBoxAddress.Text.Trim(), 16);
      m_MemMapInfo.Count = (int)numericUpDownWordCount.Value;//Количество слов карты
      m_MemMapInfo.Period = (int)numericUpDownPeriod.Value;//Период обновления[мс]
      m_MemMapInfo.DataMode = (MemDataMode)comboBoxMode.SelectedIndex;//Режим представления данных
      //Закрываем форму
      DialogResult = DialogResult.OK;
    }

    //Обработка события изменения текста в текстовом поле
    private void textBoxAddress_KeyPress(object sender, KeyPressEventArgs e) {
      // Only hex digits and Backspace (character code 8) are allowed; any other key is replaced
      // with '\0', so the character is not inserted.
      const string hexDigits = "0123456789abcdefABCDEF";
      if (hexDigits.IndexOf(e.KeyChar) < 0) {
        //если введен не ASCII-код клавиши [Backspace] и символ отсутствует в наборе символов hexDigits - сбрасываем введённый символ
        if (e.KeyChar != 8) {
          e.KeyChar = '\0';
        }
      }
    }

    private void MemMapInfoForm_Shown(object sender, EventArgs e) {
      // Runs on Shown rather than in the constructor because focus can only move once the form is
      // visible.
      this.textBoxName.Focus();
    }

    #endregion

    #region Разметка формы
    /// <summary>
    /// Word count runs from 1 up to a design limit that the constructor replaces; period tops out
    /// at 32768. Enter triggers OK and Esc triggers Cancel through AcceptButton and CancelButton.
    /// </summary>
    private void InitializeComponent() {
      var resources = new ComponentResourceManager(typeof(MemMapInfoForm));
      buttonCancel = new Button();
      buttonOk = new Button();
      label1 = new Label();
      label2 = new Label();
      label3 = new Label();
      label4 = new Label();
      label5 = new Label();
      groupBox1 = new GroupBox();
      numericUpDownPeriod = new NumericUpDown();
      numericUpDownWordCount = new NumericUpDown();
      comboBoxMode = new ComboBox();
      textBoxAddress = new TextBox();
      textBoxName = new TextBox();
      groupBox1.SuspendLayout();
      ((ISupportInitialize)numericUpDownPeriod).BeginInit();
      ((ISupportInitialize)numericUpDownWordCount).BeginInit();
      SuspendLayout();
      // buttonCancel
      resources.ApplyResources(buttonCancel, "buttonCancel");
      buttonCancel.DialogResult = DialogResult.Cancel;
      buttonCancel.Name = "buttonCancel";
      buttonCancel.UseVisualStyleBackColor = true;
      // buttonOk
      resources.ApplyResources(buttonOk, "buttonOk");
      buttonOk.Name = "buttonOk";
      buttonOk.UseVisualStyleBackColor = true;
      buttonOk.Click += buttonOk_Click;
      // label1
      resources.ApplyResources(label1, "label1");
      label1.Name = "label1";
      // label2
      resources.ApplyResources(label2, "label2");
      label2.Name = "label2";
      // label3
      resources.ApplyResources(label3, "label3");
      label3.Name = "label3";
      // label4
      resources.ApplyResources(label4, "label4");
      label4.Name = "label4";
      // label5
      resources.ApplyResources(label5, "label5");
      label5.Name = "label5";
      // groupBox1
      groupBox1.Controls.Add(numericUpDownPeriod);
      groupBox1.Controls.Add(numericUpDownWordCount);
      groupBox1.Controls.Add(comboBoxMode);
      groupBox1.Controls.Add(textBoxAddress);
      groupBox1.Controls.Add(textBoxName);
      groupBox1.Controls.Add(label2);
      groupBox1.Controls.Add(label5);
      groupBox1.Controls.Add(label1);
      groupBox1.Controls.Add(label4);
      groupBox1.Controls.Add(label3);
      resources.ApplyResources(groupBox1, "groupBox1");
      groupBox1.Name = "groupBox1";
      groupBox1.TabStop = false;
      // numericUpDownPeriod
      resources.ApplyResources(numericUpDownPeriod, "numericUpDownPeriod");
      numericUpDownPeriod.Maximum = new decimal(new int[] {32768, 0, 0, 0});
      numericUpDownPeriod.Name = "numericUpDownPeriod";
      numericUpDownPeriod.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
      // numericUpDownWordCount
      resources.ApplyResources(numericUpDownWordCount, "numericUpDownWordCount");
      numericUpDownWordCount.Maximum = new decimal(new int[] {1048575, 0, 0, 0});
      numericUpDownWordCount.Minimum = new decimal(new int[] {1, 0, 0, 0});
      numericUpDownWordCount.Name = "numericUpDownWordCount";
      numericUpDownWordCount.Value = new decimal(new int[] {1, 0, 0, 0});
      numericUpDownWordCount.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
      // comboBoxMode
      comboBoxMode.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxMode.FormattingEnabled = true;
      resources.ApplyResources(comboBoxMode, "comboBoxMode");
      comboBoxMode.Name = "comboBoxMode";
      // textBoxAddress
      resources.ApplyResources(textBoxAddress, "textBoxAddress");
      textBoxAddress.Name = "textBoxAddress";
      textBoxAddress.KeyPress += textBoxAddress_KeyPress;
      // textBoxName
      resources.ApplyResources(textBoxName, "textBoxName");
      textBoxName.Name = "textBoxName";
      // MemMapInfoForm
      AcceptButton = buttonOk;
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = buttonCancel;
      Controls.Add(groupBox1);
      Controls.Add(buttonOk);
      Controls.Add(buttonCancel);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      KeyPreview = true;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "MemMapInfoForm";
      ShowInTaskbar = false;
      Shown += MemMapInfoForm_Shown;
      groupBox1.ResumeLayout(false);
      groupBox1.PerformLayout();
      ((ISupportInitialize)numericUpDownPeriod).EndInit();
      ((ISupportInitialize)numericUpDownWordCount).EndInit();
      ResumeLayout(false);
    }
    #endregion
  }
}
