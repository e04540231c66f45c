/*
 * A dialog that imports chosen blocks of saved E3 settings from an archive file into the
 * terminal's configuration. The constructor maps localized captions to SettingBlock values and
 * shows those captions in a checked list. Opening a file loads it into the E3SettingsImpExp helper
 * for Terminal, and Import then applies each checked block to Terminal.Config through the same
 * helper. Terminal must be assigned before either button is used. If any block fails, all unsaved
 * configuration changes are declined and the dialog stays open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;

namespace Melrevio.ARM.E3SettingImpExp {
  public class E3ImpExpForm : Form {
    public Terminal Terminal;
    private readonly E3SettingsImpExp e3;
    /// <summary>
    /// Keys are the captions shown in the list, so a checked item's text is what gets looked up
    /// here at import time.
    /// </summary>
    private readonly Dictionary<string, E3SettingsImpExp.SettingBlock> table = new Dictionary<string, E3SettingsImpExp.SettingBlock>();
    /// <summary>
    /// Set once a file has been opened; the Import button is enabled only when this is true and at
    /// least one item is checked.
    /// </summary>
    private bool fileWasSelected ;
    private IContainer components;
    private CheckedListBox chckdLstBxSettings;
    private TableLayoutPanel tableLayoutPanel1;
    private Button buttonImport;
    private Button buttonOpenFile;

    #region Конструктор, уничтожение
    public E3ImpExpForm() {
      InitializeComponent();
      table.Add(Resources.E3ImpExpForm_E3ImpExpForm_ProtectionSettings, E3SettingsImpExp.SettingBlock.Protection);
      table.Add(Resources.E3ImpExpForm_E3ImpExpForm_VectorsSettings, E3SettingsImpExp.SettingBlock.Vectors);
      table.Add(Resources.E3ImpExpForm_E3ImpExpForm_RegistratorSettings, E3SettingsImpExp.SettingBlock.Registrator);
      table.Add(Resources.E3ImpExpForm_E3ImpExpForm_OscilloscopeSettings, E3SettingsImpExp.SettingBlock.Oscillograph);
      table.Add(Resources.E3ImpExpForm_E3ImpExpForm_SystemSettings, E3SettingsImpExp.SettingBlock.SystemParams);
      table.Add(Resources.E3ImpExpForm_E3ImpExpForm_LogicSettings, E3SettingsImpExp.SettingBlock.LogicSettings);
      table.Add(Resources.E3ImpExpForm_E3ImpExpForm_AsuParameters, E3SettingsImpExp.SettingBlock.AsuParameters);
      table.Add(Resources.E3ImpExpForm_E3ImpExpForm_Matrix, E3SettingsImpExp.SettingBlock.Matrix);
      chckdLstBxSettings.Items.Clear();
      chckdLstBxSettings.Items.AddRange(table.Keys.ToArray());
      e3 = new E3SettingsImpExp();
      // Abort is the default result, so closing the dialog without a fully successful import
      // reports Abort to the caller.
      DialogResult = DialogResult.Abort;
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Внутренние события и методы


    private void buttonOpenFile_Click(object sender, EventArgs e) {
      var opfd = new OpenFileDialog();
      opfd.FileOk += Common.Common.OpenSaveDialogFileOk;
      opfd.Filter = Resources.E3ImpExpForm_button1_Click_Сохраненные_уставки____arh_____arh;
      opfd.FileOk += Common.Common.OpenSaveDialogFileOk;
      if (opfd.ShowDialog() == DialogResult.OK) {
        e3.OpenData(opfd.FileName, Terminal);
        fileWasSelected = true;
        // Items may already have been checked before a file was chosen, so enablement is
        // recomputed here.
        buttonImport.Enabled = chckdLstBxSettings.CheckedItems.Count > 0;       
      }
    }

    private void buttonImport_Click(object sender, EventArgs e) {
      if (chckdLstBxSettings == null || chckdLstBxSettings.CheckedItems.Count == 0) {
        return;
      }
      var errorsCount = 0;
      // Walks every item and tests its check state by index, skipping unchecked items and
      // non-string entries.
      for (var index = 0; index < chckdLstBxSettings.Items.Count; index++) {
        var curBlock = chckdLstBxSettings.Items[index] as string;
        if(!chckdLstBxSettings.GetItemChecked(index) || curBlock == null) {
          continue;
        }
        E3SettingsImpExp.SettingBlock newBlock;
        table.TryGetValue(curBlock, out newBlock);
        // Blocks are applied in list order; a failed block shows its own error and the loop
        // continues, so several messages can appear in one click.
        var succeed = e3.ApplyBlock(Terminal.Config, newBlock);
        if (!succeed) {
          MessageBox.Show(
              string.Format(Resources.E3ImpExpForm_buttonImport_Click_Не_удалось_импортировать_блок__0_, newBlock),
              Resources.ADCSettingUC_ValidateCoefValues_Ошибка, MessageBoxButtons.OK, MessageBoxIcon.Error);
          errorsCount++;
        }
      }
      // Only when every checked block applied does the dialog close with OK.
      if (errorsCount == 0) {
        DialogResult = DialogResult.OK;
        Close();
        return;
      }
      MessageBox.Show(
          Resources.E3ImpExpForm_buttonImport_Click_Не_удалось_импортировать_уставки__все_изменения_конфигурации_с_последнего_момента_сохранения_будут_сброшены,
          Resources.ADCSettingUC_ValidateCoefValues_Ошибка, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      // The rollback also discards blocks that did apply in this click, and the form remains open
      // for another attempt.
      Terminal.Config.DeclineChanges();
      DialogResult = DialogResult.Abort;
    }

    private void chckdLstBxSettings_SelectedValueChanged(object sender, EventArgs e) {
      // Recomputes Import availability from the current check state each time the selection
      // changes.
      buttonImport.Enabled = fileWasSelected && chckdLstBxSettings.CheckedItems.Count > 0;
    }

    private void chckdLstBxSettings_KeyUp(object sender, KeyEventArgs e) {
      // Space toggles an item's check from the keyboard; re-running the enable check on key
      // release keeps the button in step with keyboard toggling.
      if (e.KeyCode == Keys.Space) {
        chckdLstBxSettings_SelectedValueChanged(this, new EventArgs());
      }
    }
    #endregion

    #region Разметка формы
    /// <summary>
    /// The list spans four columns and three rows of the layout table, with Open in column 1 and
    /// Import in column 2 of row 3.
    /// </summary>
    private void InitializeComponent() {
      var resources = new ComponentResourceManager(typeof(E3ImpExpForm));
      chckdLstBxSettings = new CheckedListBox();
      tableLayoutPanel1 = new TableLayoutPanel();
      buttonImport = new Button();
      buttonOpenFile = new Button();
      tableLayoutPanel1.SuspendLayout();
      SuspendLayout();
      // chckdLstBxSettings
      tableLayoutPanel1.SetColumnSpan(chckdLstBxSettings, 4);
      resources.ApplyResources(chckdLstBxSettings, "chckdLstBxSettings");
      chckdLstBxSettings.FormattingEnabled = true;
      chckdLstBxSettings.Name = "chckdLstBxSettings";
      tableLayoutPanel1.SetRowSpan(chckdLstBxSettings, 3);
      chckdLstBxSettings.SelectedValueChanged += chckdLstBxSettings_SelectedValueChanged;
      chckdLstBxSettings.KeyUp += chckdLstBxSettings_KeyUp;
      // tableLayoutPanel1
      resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
      tableLayoutPanel1.Controls.Add(chckdLstBxSettings, 0, 0);
      tableLayoutPanel1.Controls.Add(buttonImport, 2, 3);
      tableLayoutPanel1.Controls.Add(buttonOpenFile, 1, 3);
      tableLayoutPanel1.Name = "tableLayoutPanel1";
      // buttonImport
      resources.ApplyResources(buttonImport, "buttonImport");
      buttonImport.Name = "buttonImport";
      buttonImport.UseVisualStyleBackColor = true;
      buttonImport.Click += buttonImport_Click;
      // buttonOpenFile
      resources.ApplyResources(buttonOpenFile, "buttonOpenFile");
      buttonOpenFile.Name = "buttonOpenFile";
      buttonOpenFile.UseVisualStyleBackColor = true;
      buttonOpenFile.Click += buttonOpenFile_Click;
      // E3ImpExpForm
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(tableLayoutPanel1);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "E3ImpExpForm";
      ShowInTaskbar = false;
      tableLayoutPanel1.ResumeLayout(false);
      ResumeLayout(false);
    }
    #endregion

  }
}
