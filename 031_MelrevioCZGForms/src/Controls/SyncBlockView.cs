/*
 * A Windows Forms panel that shows and edits one time-sync block: an on/off checkbox, a clock-sync
 * standard, that standard's modification and a sync source. Assigning SyncBlock refills every
 * control through UpdateView. Each control's change handler passes the edit to ExecuteCommand with
 * a description string and then rebuilds the view. The _updatingView flag, raised while UpdateView
 * fills the controls, keeps those programmatic changes from being taken as user edits. The chosen
 * sync source is stored in the owning config's Soft.SynchSrcIRIGB, not in the block.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGForms.Controls
{
    public class SyncBlockView : ViewPartBase
    {
        #region Fields

        private CzgSyncBlock _syncBlock;

        /// <summary>
        /// Clearing items and setting SelectedItem or DataSource fire the change events, so every
        /// handler returns early while this is true.
        /// </summary>
        private bool _updatingView;

        private CheckBox SyncEnabled;

        private Label label1;

        private Label label2;

        private ComboBox Modification;

        private ComboBox Standard;
        private Label label3;
        private ComboBox comboBoxSynchSrc;

        private IContainer components = null;

        #endregion

        #region Properties

        public CzgSyncBlock SyncBlock
        {
            get { return _syncBlock; }
            set
            {
                // The view is rebuilt on every assignment, even when the same block is assigned
                // again.
                _syncBlock = value;

                UpdateView();
            }
        }

        #endregion

        public SyncBlockView()
        {
            InitializeComponent();
        }

        public override void UpdateView()
        {
            try
            {
                _updatingView = true;

                Top = 1;

                // Controls are reset before the null check, so a null block leaves an empty,
                // disabled panel.
                SyncEnabled.Checked = false;
                Standard.SelectedItem = null;
                Standard.Items.Clear();
                this.Modification.SelectedItem = null;
                this.Modification.Items.Clear();

                if (_syncBlock == null)
                {
                    Enabled = false;
                    return;
                }
                Enabled = true;

                this.SyncEnabled.Checked = _syncBlock.IsSyncEnabled;
                // The block's owner's owner must be a CzgConfig2: this explicit cast throws for
                // any other type, and a null stops the fill with only the checkbox set.
                var cfg = (CzgConfig2)_syncBlock.Owner.Owner;
                if (cfg == null) return;

                this.Standard.Items.AddRange(cfg.LZGConfig.ClockSyncStandards.ToArray());
                this.Standard.SelectedItem = _syncBlock.Standard;
                // Modifications come from the selected standard, so the list stays empty until a
                // standard is chosen.
                if (_syncBlock.Standard != null)
                {
                    Modification.Items.AddRange(_syncBlock.Standard.Modifications.ToArray());
                    Modification.SelectedItem = _syncBlock.StandardModification;
                }

                comboBoxSynchSrc.SelectedItem = null;
                this.comboBoxSynchSrc.Visible = this.label3.Visible = cfg.CzgVersion >= "4.5.0.7";
                comboBoxSynchSrc.DisplayMember = "Name";
                // A source is listed only if its SourceFlag is set and
                // Soft.CheckAvailabilitySyncSource accepts it.
                var sources = cfg.LZGConfig
                    .SyncSourceList.Where(source =>
                            source.SourceFlag && cfg.Soft.CheckAvailabilitySyncSource(source))
                                .ToList();
                if (sources.Any())
                {
                    comboBoxSynchSrc.DataSource = sources;
                    // The current Soft source is preselected only when sync is on and that source
                    // is in the filtered list; otherwise nothing is selected.
                    comboBoxSynchSrc.SelectedItem = _syncBlock.IsSyncEnabled && sources.Any(syncSource => syncSource == cfg.Soft.SynchSrcIRIGB)
                        ? cfg.Soft.SynchSrcIRIGB : null;
                }
                else
                {
                    // The binding is removed first, because WinForms does not allow Items to be
                    // edited while DataSource is set. The "none" string is not an LzgSyncSource,
                    // so the source handler ignores it.
                    comboBoxSynchSrc.DataSource = null;
                    comboBoxSynchSrc.Items.Clear();
                    comboBoxSynchSrc.Items.Add("none");
                    comboBoxSynchSrc.SelectedItem = comboBoxSynchSrc.Items[0];
                }
                this.comboBoxSynchSrc.Enabled = SyncEnabled.Checked;
            }
            finally
            {
                // The flag is reset even on the early returns above or on an exception.
                _updatingView = false;
            }
        }

        private void SyncEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (_syncBlock == null || _updatingView)
                return;

            ExecuteCommand(Resources.SyncBlockView_SyncEnabled_CheckedChanged_Вкл_выкл_синхронизации_времени)
                .WithArguments(_syncBlock, SyncEnabled.Checked)
                .Action((block, check) =>
                {
                    block.IsSyncEnabled = check;
                    // When sync is turned on, the source currently shown in the combo is also
                    // written to Soft in the same command.
                    if (block.IsSyncEnabled && comboBoxSynchSrc.SelectedItem is LzgSyncSource)
                        block.Owner.Owner.Soft.SynchSrcIRIGB = (LzgSyncSource)comboBoxSynchSrc.SelectedItem;
                });

            UpdateView();
        }
        private void Standard_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_syncBlock == null || _updatingView)
                return;

            ExecuteCommand(Resources.SyncBlockView_Standard_SelectedIndexChanged_Изменен_стандарт_синхронизации_времени)
                .WithArguments(_syncBlock, Standard.SelectedItem as LzgClockSyncStandard)
                .Action((block, std) =>
                {
                    block.Standard = std;
                    // The old modification belongs to the previous standard's list, so it is
                    // cleared rather than kept.
                    block.StandardModification = null;
                });

            UpdateView();
        }

        private void Modification_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_syncBlock == null || _updatingView)
                return;

            ExecuteCommand(Resources.SyncBlockView_Modification_SelectedIndexChanged_Изменена_модификация_стандарта_синхронизации_времени)
                .WithArguments(_syncBlock, Modification.SelectedItem as LzgClockSyncStandardModification)
                .Action((block, mod) =>
                {
                    block.StandardModification = mod;
                });

            UpdateView();
        }

        private void comboBoxSynchSrc_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_syncBlock == null || _updatingView)
                return;
            // The source is not saved while sync is off, or for the "none" placeholder, or when it
            // equals the stored value; this skips commands that would change nothing.
            if (!_syncBlock.IsSyncEnabled) return;
            var newValue = comboBoxSynchSrc.SelectedItem as LzgSyncSource;
            if (newValue == null || newValue == _syncBlock.Owner.Owner.Soft.SynchSrcIRIGB) return;

            ExecuteCommand(Resources.TerminalSettingsView2_ChangingSynchronizationSource, () =>
                _syncBlock.Owner.Owner.Soft.SynchSrcIRIGB = newValue);

            UpdateView();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(SyncBlockView));
            this.SyncEnabled = new CheckBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.Modification = new ComboBox();
            this.Standard = new ComboBox();
            this.label3 = new Label();
            this.comboBoxSynchSrc = new ComboBox();
            this.SuspendLayout();
            // 
            // SyncEnabled
            // 
            resources.ApplyResources(this.SyncEnabled, "SyncEnabled");
            this.SyncEnabled.Name = "SyncEnabled";
            this.SyncEnabled.UseVisualStyleBackColor = true;
            this.SyncEnabled.CheckedChanged += new EventHandler(this.SyncEnabled_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // Modification
            // 
            resources.ApplyResources(this.Modification, "Modification");
            this.Modification.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Modification.FormattingEnabled = true;
            this.Modification.Name = "Modification";
            this.Modification.SelectedIndexChanged += new EventHandler(this.Modification_SelectedIndexChanged);
            // 
            // Standard
            // 
            resources.ApplyResources(this.Standard, "Standard");
            this.Standard.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Standard.FormattingEnabled = true;
            this.Standard.Name = "Standard";
            this.Standard.SelectedIndexChanged += new EventHandler(this.Standard_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // comboBoxSynchSrc
            // 
            resources.ApplyResources(this.comboBoxSynchSrc, "comboBoxSynchSrc");
            this.comboBoxSynchSrc.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSynchSrc.FormattingEnabled = true;
            this.comboBoxSynchSrc.Name = "comboBoxSynchSrc";
            this.comboBoxSynchSrc.SelectedIndexChanged += new EventHandler(this.comboBoxSynchSrc_SelectedIndexChanged);
            // 
            // SyncBlockView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.Standard);
            this.Controls.Add(this.comboBoxSynchSrc);
            this.Controls.Add(this.Modification);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SyncEnabled);
            this.Name = "SyncBlockView";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
