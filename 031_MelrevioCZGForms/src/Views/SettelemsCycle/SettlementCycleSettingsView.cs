/*
 * Binds the sync settings in CZGConfig.SettlementCycle to the view's checkbox, role, interface and
 * block-signal controls in both directions. UpdateSettlementCycleParameters reads the config into
 * the controls. It detaches each control's change handler while setting that control's value, so
 * loading is not echoed back as an edit. The handlers run the other way: each compares its
 * control's value with the config, returns when they match, and otherwise writes the new value
 * inside ExecuteCommand with the same editing title. OnUpdatingView calls the refresh whenever the
 * base view updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.SettlementCycle;

namespace Melrevio.CZGForms.Views.SettelemsCycle
{
    public partial class SettlementCycleSettingsView : CzgDocumentView2
    {
        /// <summary>
        /// Fills the role list once here. The signal and interface lists are rebuilt on every
        /// refresh because their contents come from the config.
        /// </summary>
        public SettlementCycleSettingsView()
        {
            InitializeComponent();

            // The handler stays off while DataSource is assigned, because binding selects the
            // first item and raises SelectedValueChanged, which would turn construction into a
            // role edit.
            cbSyncRole.SelectedValueChanged -= cbSyncRole_SelectedValueChanged;
            cbSyncRole.ValueMember = "Key";
            cbSyncRole.DisplayMember = "Value";
            // Each item pairs an SCSyncRole key with its display text, so SelectedValue yields the
            // enum value itself.
            cbSyncRole.DataSource = new List<KeyValuePair<SCSyncRole, string>>
            {
                new KeyValuePair<SCSyncRole, string>(SCSyncRole.None, Properties.Resources.SCicleRole_None),
                new KeyValuePair<SCSyncRole, string>(SCSyncRole.Primary, Properties.Resources.SCicleRole_Primary),
                new KeyValuePair<SCSyncRole, string>(SCSyncRole.Secondary, Properties.Resources.SCicleRole_Secondary)
            };
            cbSyncRole.SelectedValueChanged += cbSyncRole_SelectedValueChanged;
        }

        #region Handlers

        /// <summary>
        /// Returns early when the box already matches the config. Otherwise it stores the new flag
        /// and reloads every control, so the group box's Enabled state follows the flag.
        /// </summary>
        private void cbCCSyncEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (CZGConfig.SettlementCycle.SyncEnabled == cbSCSyncEnabled.Checked)
                return;

            ChangeSCSyncEnabled(cbSCSyncEnabled.Checked);
            UpdateSettlementCycleParameters();
        }

        private void ChangeSCSyncEnabled(bool newValue)
        {
            if (newValue == CZGConfig.SettlementCycle.SyncEnabled)
                return;

            ExecuteCommand(Properties.Resources.TerminalSettingsView2_SettlementCycleEditing, () =>
            {
                CZGConfig.SettlementCycle.SyncEnabled = newValue;
            });
        }

        /// <summary>
        /// The cast of SelectedValue to SCSyncRole relies on the Key/Value list bound in the
        /// constructor.
        /// </summary>
        private void cbSyncRole_SelectedValueChanged(object sender, EventArgs e)
        {
            if ((SCSyncRole)cbSyncRole.SelectedValue == CZGConfig.SettlementCycle.SyncRole)
                return;

            ChangeSCSyncRole((SCSyncRole)cbSyncRole.SelectedValue);
        }

        private void ChangeSCSyncRole(SCSyncRole newValue)
        {
            if (newValue == CZGConfig.SettlementCycle.SyncRole)
                return;

            ExecuteCommand(Properties.Resources.TerminalSettingsView2_SettlementCycleEditing, () =>
            {
                CZGConfig.SettlementCycle.SyncRole = newValue;
            });
            // Reloads all controls after a role change so they reflect the updated config.
            UpdateSettlementCycleParameters();
        }

        #endregion


        public void UpdateSettlementCycleParameters()
        {
            cbSCSyncEnabled.CheckedChanged -= cbCCSyncEnabled_CheckedChanged;
            cbSCSyncEnabled.Checked = CZGConfig.SettlementCycle.SyncEnabled;
            cbSCSyncEnabled.CheckedChanged += cbCCSyncEnabled_CheckedChanged;
            // The group box starts disabled and is enabled only while sync is on, so its fields
            // can't be edited while sync is off.
            gbSync.Enabled = CZGConfig.SettlementCycle.SyncEnabled;


            // Lists each matrix signal that is not a CP signal, labelled with a 1-based number: a
            // signal with Index 4 and Name N shows as "5: N".
            var imosList =
                CZGConfig.Matrix.ImosList.Where(i => !i.IsCPSignal)
                    .Select(i => new { Name = $"{i.Index + 1}: {i.Name}", Value = i })
                    .ToList();
            // A "none" entry with a null value goes first, so the block signal can be cleared.
            imosList.Insert(0, new { Name = Properties.Resources.TerminalSettingsView2_UpdateSettlementCycleParameters_none, Value = (CzgImos2)null });

            tbSCSyncGoose.Text = CZGConfig.SettlementCycle.Goose?.Title ?? string.Empty;

            cbSCycleBlockSignal.SelectedValueChanged -= cbSCycleBlockSignal_SelectedValueChanged;
            cbSCycleBlockSignal.DataSource = imosList;
            cbSCycleBlockSignal.DisplayMember = "Name";
            cbSCycleBlockSignal.ValueMember = "Value";
            // Finds the position of the configured signal. A null BlockSignal matches the "none"
            // entry and gives 0. A signal missing from the list makes FirstOrDefault return null,
            // and IndexOf then gives -1, so nothing is selected.
            var i1 = imosList.IndexOf(imosList.FirstOrDefault(x => x.Value == CZGConfig.SettlementCycle.BlockSignal));
            cbSCycleBlockSignal.SelectedIndex = i1;
            cbSCycleBlockSignal.SelectedValueChanged += cbSCycleBlockSignal_SelectedValueChanged;

            cbSyncRole.SelectedValueChanged -= cbSyncRole_SelectedValueChanged;
            cbSyncRole.SelectedValue = CZGConfig.SettlementCycle.SyncRole;
            cbSyncRole.SelectedValueChanged += cbSyncRole_SelectedValueChanged;

            // Only Ethernet interfaces that are also enabled are offered.
            var interfaces = CZGConfig.InterfaceList.Where(i => i.IsEthernet).ToArray();
            comboBoxInterface.SelectedValueChanged -= ComboBoxInterfaceOnSelectedValueChanged;
            comboBoxInterface.DataSource = interfaces.Where(intrf => intrf.Enable).Select(item => new { Name = item.Name, Value = item }).ToList();
            comboBoxInterface.DisplayMember = "Name";
            comboBoxInterface.ValueMember = "Value";
            // With no configured interface the selection is cleared, instead of staying on the
            // first item that binding picks.
            if (CZGConfig.SettlementCycle.EthernetInterface == null)
                comboBoxInterface.SelectedIndex = -1;
            else
                comboBoxInterface.SelectedValue = CZGConfig.SettlementCycle.EthernetInterface;
            comboBoxInterface.SelectedValueChanged += ComboBoxInterfaceOnSelectedValueChanged;

        
        }

        private void ComboBoxInterfaceOnSelectedValueChanged(object sender, EventArgs e)
        {
            // The as cast yields null when nothing is selected, so clearing the selection stores a
            // null interface.
            var selectedInterface = comboBoxInterface.SelectedValue as CZGInterface;

            if (CZGConfig.SettlementCycle.EthernetInterface == selectedInterface)
                return;

            ExecuteCommand(Properties.Resources.TerminalSettingsView2_SettlementCycleEditing, () =>
            {
                CZGConfig.SettlementCycle.EthernetInterface = selectedInterface;
            });
        }

        private void cbSCycleBlockSignal_SelectedValueChanged(object sender, EventArgs e)
        {
            // Picking the "none" entry yields null, which clears the block signal.
            var selectedValue = cbSCycleBlockSignal.SelectedValue as CzgImos2;

            if (CZGConfig.SettlementCycle.BlockSignal == selectedValue)
                return;

            ExecuteCommand(Properties.Resources.TerminalSettingsView2_SettlementCycleEditing, () =>
            {
                CZGConfig.SettlementCycle.BlockSignal = selectedValue;
            });
        }

        /// <summary>
        /// Each base view update reloads every control from the config.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();

            UpdateSettlementCycleParameters();
        }
    }
}
