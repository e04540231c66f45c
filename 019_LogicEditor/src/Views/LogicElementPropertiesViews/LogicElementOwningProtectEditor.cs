/*
 * Lets the user choose which protect or protect group owns a logical element. SetLogicalElement
 * fills a drop-down from the configuration two Owner levels above the element's CZG element, and
 * each list starts with a "none" entry whose key is null. It then selects the current owner, and
 * Commit later writes the selection back. If the configuration has a group list, groups are shown
 * and the drop-down stays disabled; otherwise protects are offered. Commit requires
 * SetLogicalElement to have been called with a non-null element first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG.Protects;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor.Views.LogicElementPropertiesViews
{
    public partial class LogicElementOwningProtectEditor : UserControl
    {
        public LogicElementOwningProtectEditor()
        {
            InitializeComponent();
        }

        private LogicalElement _logicalElement;
        private bool _isProtectGroup;

        public void SetLogicalElement(LogicalElement logicalElement)
        {
            _logicalElement = logicalElement;
            // The drop-down starts disabled and stays disabled when there is no element or no
            // configuration to list from.
            cmbBxOwningProtect.Enabled = false;
            if (logicalElement == null)
                return;

            var cfg = logicalElement.CzgLogicalElement
                ?.Owner
                ?.Owner;

            if (cfg == null)
                return;

            cmbBxOwningProtect.Enabled = true;
            // Items are KeyValuePairs: Key is the protect or group object that SelectedValue
            // returns, and Value is the text shown.
            cmbBxOwningProtect.ValueMember = "Key";
            cmbBxOwningProtect.DisplayMember = "Value";

            var groupList = cfg.ProtectGroupList;
            var protectList = cfg.ProtectList;
            if (groupList != null)
            {
                var groups = new List<KeyValuePair<Melrevio.CZGLib.CZG2.Protects.CzgProtectGroup, string>>
                {
                    new KeyValuePair<Melrevio.CZGLib.CZG2.Protects.CzgProtectGroup, string>(null, Properties.Resources.LogicProtectGroupStrNone)
                };
                groups.AddRange(groupList.Select(item => new KeyValuePair<Melrevio.CZGLib.CZG2.Protects.CzgProtectGroup, string>(item, item.Name)));
                
                cmbBxOwningProtect.DataSource = groups;
                // Group ownership is shown but cannot be changed here, so Commit writes back the
                // selection made on load.
                cmbBxOwningProtect.Enabled = false;
            }
            else if (protectList != null)
            {
                var protects = new List<KeyValuePair<ICzgProtect, string>>
                {
                    new KeyValuePair<ICzgProtect, string>(null, Properties.Resources.LogicProtectGroupStrNone)
                };
                protects.AddRange(protectList.Select(item => new KeyValuePair<ICzgProtect, string>(item,item.Name)));
                cmbBxOwningProtect.DataSource = protects;
            }
            else
            {
                cmbBxOwningProtect.DataSource = new List<KeyValuePair<object,string>>
                {
                    new KeyValuePair<object, string>(null, Properties.Resources.LogicProtectGroupStrNone)
                };
            }

            // An owning group takes precedence over an owning protect. With neither, index 0
            // selects the null "none" entry.
            if (logicalElement.OwningProtectGroup != null)
            {
                cmbBxOwningProtect.SelectedValue = logicalElement.OwningProtectGroup;
            }
            else if (logicalElement.OwningProtect != null)
            {
                cmbBxOwningProtect.SelectedValue = logicalElement.OwningProtect;
            }
            else
            {
                cmbBxOwningProtect.SelectedIndex = 0;
            }

            // Recorded for Commit, which uses it to decide whether to write OwningProtectGroup or
            // OwningProtect; the label text follows the same choice.
            _isProtectGroup = groupList != null;
            label2.Text = _isProtectGroup
                ? Properties.Resources.GroupBelongingStr
                : Properties.Resources.BelongProtectStr;
        }

        public void Commit()
        {
                // Casts SelectedValue to the list's key type. Choosing "none" writes null, which
                // clears the owner.
                if (_isProtectGroup)
                    _logicalElement.OwningProtectGroup = (Melrevio.CZGLib.CZG2.Protects.CzgProtectGroup)cmbBxOwningProtect.SelectedValue;
                else
                    _logicalElement.OwningProtect = (ICzgProtect)cmbBxOwningProtect.SelectedValue;
        }
    }
}
