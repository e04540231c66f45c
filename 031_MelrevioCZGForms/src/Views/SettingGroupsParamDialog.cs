/*
 * Decides how a CZG parameter with several stored values is handled. With one value, it asks
 * whether to make the setting individual and, on Yes, subscribes the parameter. Otherwise it shows
 * a modal list of the distinct values and unsubscribes the parameter at the chosen index. Execute
 * drives the flow, the Shown handler fills the combo box, and the selection handler maps the
 * chosen entry back to an index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.Common;

namespace Melrevio.CZGForms.Views
{
    public class SettingGroupsParamDialog : Form
    {
        List<string> values;

        private Button btnOk;
        private Label lbMessage;
        private ComboBox cbValues;
        private Button btnCancel;

        public List<string> Values
        {
            // Duplicates collapse here, so the stored list ["1","2","1"] is shown as two entries.
            get => values?.Distinct().ToList();
            set => values = value;
        }

        public CzgConfig2 Config { get; set; }

        public int ValueIndex { get; set; }

        private IContainer components = null;

        public SettingGroupsParamDialog()
        {
            InitializeComponent();
        }

        public static bool? Execute<T>(CZGParameter<T> param,
            Func<T, bool> checkFunc = null)
        {
            CzgConfig2 cfg = null;
            // Returns null, meaning nothing changed, when the parameter is missing, has no
            // CzgConfig2 owner, or disables unique values.
            if (param == null || (cfg =
                        param.Owner.GetOwner<CzgConfig2>()) == null ||
                param.DisableUniqueValues) return null;

            // The result is true when the parameter was subscribed, false when it was unsubscribed
            // at an index, and null when the user declined.
            if (param.ValuesCount == 1)
            {
                if (Common.Common.ShowInfoYesNoWarning(Properties.Resources.SettingGroupsParamDialog_DoSettingsIndividual) ==
                    DialogResult.Yes)
                {
                    cfg.SubscribeParam(param);
                    return true;
                }
            }
            else
            {
                using (SettingGroupsParamDialog dialog = new SettingGroupsParamDialog())
                {
                    dialog.Values = param.Values
                        .Select(x => x.ToString()).ToList();

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        var idx = dialog.ValueIndex;
                        // checkFunc can veto the chosen value, and in that case the config is left
                        // untouched.
                        if (checkFunc != null && !checkFunc(param.GetValue(idx))) return null;
                        cfg.UnSubscribeParam(param, idx);
                        return false;
                    }
                }
            }
            return null;
        }

        private void cbValues_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The lookup runs on the raw list, not the distinct one, so a duplicate maps to its
            // first occurrence: in ["1","2","1"], picking "1" gives 0.
            ValueIndex = values.IndexOf(cbValues.Items[cbValues.SelectedIndex].ToString());
        }

        private void SettingGroupsParamDialog_Shown(object sender, EventArgs e)
        {
            cbValues.Items.Clear();
            cbValues.Items.AddRange(Values.ToArray());
            // Setting the index raises SelectedIndexChanged, so ValueIndex is filled even if the
            // user never opens the box.
            cbValues.SelectedIndex = 0;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingGroupsParamDialog));
            this.btnOk = new System.Windows.Forms.Button();
            this.lbMessage = new System.Windows.Forms.Label();
            this.cbValues = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // lbMessage
            // 
            resources.ApplyResources(this.lbMessage, "lbMessage");
            this.lbMessage.Name = "lbMessage";
            // 
            // cbValues
            // 
            resources.ApplyResources(this.cbValues, "cbValues");
            this.cbValues.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValues.FormattingEnabled = true;
            this.cbValues.Name = "cbValues";
            this.cbValues.SelectedIndexChanged += new System.EventHandler(this.cbValues_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SettingGroupsParamDialog
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cbValues);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.btnOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingGroupsParamDialog";
            this.Shown += new System.EventHandler(this.SettingGroupsParamDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
