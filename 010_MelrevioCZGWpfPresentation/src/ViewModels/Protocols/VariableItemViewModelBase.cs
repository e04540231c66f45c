/*
 * Wraps one variable table item for a grid row: its position, names in three languages, type and
 * address-type parameters. Assigning VariableItem runs Update, and the UpdateProperties override
 * calls Initialize, or hides the row when there is no item. The choices for data type and address
 * type come from limit lists in the configuration, reached through
 * VariableItem.Owner.Owner.Owner.LZGConfig. RunCommand opens a modal ProtocolParamsEditor over the
 * subclass's parameters view model and refreshes ParametersString when the dialog is confirmed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGWpfPresentation.Commands;
using Melrevio.CZGWpfPresentation.Properties;
using Melrevio.CZGWpfPresentation.Views;

namespace Melrevio.CZGWpfPresentation.ViewModels.Protocols
{
    public abstract class VariableItemViewModelBase<T> : ViewModelBase
        where T : CzgVariableTableItemBaseParameters
    {
        #region Constructor

        private CzgVariableTableItem _variableItem;

        protected VariableItemViewModelBase(CzgVariableTableItem varItem)
        {
            VariableItem = varItem;
            // Initialize runs directly after the setter's Update.
            Initialize();
        }

        #endregion


        #region Auxilliary methode

        public abstract IProtocolParamsViewModel GetProtocolParametersViewModel();
        #endregion


        #region Public properties

        public CzgVariableTableItem VariableItem
        {
            get { return _variableItem; }
            set
            {
                _variableItem = value;
                Update();
            }
        }

        public Int32 Number
        {
            // The number is the item's 1-based position in its owner's list, so the item at index
            // 0 shows as 1.
            get { return VariableItem.Maybe(v => v.Owner.Variables.IndexOf(v) + 1); }
        }

        public String RuName
        {
            get { return VariableItem.Name.Ru; }
            set
            {
                if (VariableItem == null) return;
                // Only user edits go through an undoable command. The notices fire in both cases,
                // so the view re-reads the name from the item.
                if (FromUser)
                    ExecuteCommand(Resources.ChangingVarRuNameCommand).Action(() => VariableItem.Name.Ru = value);
                NotifyPropertyChanged("RuName"); NotifyPropertyChanged("Name");
            }
        }

        public String EnName
        {
            get { return VariableItem.Name.En; }
            set
            {
                if (VariableItem == null) return;
                if (FromUser)
                    ExecuteCommand(Resources.ChangingVarEnNameCommand).Action(() => VariableItem.Name.En = value);
                NotifyPropertyChanged("EnName"); NotifyPropertyChanged("Name");
            }
        }

        public String EsName
        {
            get { return VariableItem.Name.Es; }
            set
            {
                if (VariableItem == null) return;
                if (FromUser)
                    ExecuteCommand(Resources.ChangingVarEsNameCommand).Action(() => VariableItem.Name.Es = value);
                NotifyPropertyChanged("EsName"); NotifyPropertyChanged("Name");
            }
        }

        public Int32 VariableType
        {
            get { return VariableItem.VarType; }
            set
            {
                if (VariableItem == null) return;
                // The type is stored on the item only through a user command; DataType's setter
                // also routes through here.
                if (FromUser)
                    ExecuteCommand(Resources.ChangingVarTypeCommand).Action(() => VariableItem.VarType = value);
                NotifyPropertyChanged("VariableType");
            }
        }

        public virtual T ConfigAddressType { get; set; }

        public EnumWithValue DataType
        {
            get
            {
                if (VariableItem == null) return null;
                var limit = VariableItem.Owner.Owner.Owner.LZGConfig.LimitsList.VariableTable_1;
                if (limit == null) return null;
                // An entry is matched by comparing its Value text with VarType as a string:
                // VarType 3 matches the entry whose Value is "3". If nothing matches, the result
                // is null.
                return limit.Values.FirstOrDefault(v => v.Value.Equals(VariableItem.VarType.ToString()));
            }
            set
            {
                // A null choice leaves the type unchanged, but the code below still runs.
                if (value != null)
                    VariableType = int.Parse(value.Value);
                NotifyPropertyChanged("DataType");
                // After any type selection, parameter slots 2, 3 and 4 are reset to 0. The summary
                // text is then refreshed, since it is built from ConfigAddressType.ToString().
                ConfigAddressType.ParamValues[2].Value = 0;
                ConfigAddressType.ParamValues[3].Value = 0;
                ConfigAddressType.ParamValues[4].Value = 0;
                NotifyPropertyChanged("ParametersString");
            }
        }

        public virtual IList<EnumWithValue> AvailableDataTypes
        {
            get
            {
                if (VariableItem == null) return null;
                var limit = VariableItem.Owner.Owner.Owner.LZGConfig.LimitsList.VariableTable_1;
                return limit == null ? null : limit.Values;
            }
        }

        public virtual EnumWithValue AddressType { get; set; }

        public virtual IList<EnumWithValue> AvailableAddressTypes
        {
            get
            {
                if (VariableItem == null) return null;
                // Address-type choices come from the second variable-table limit list; the data
                // types use the first.
                var limit = VariableItem.Owner.Owner.Owner.LZGConfig.LimitsList.VariableTable_2;
                return limit == null ? null : limit.Values;
            }
        }

        public string ParametersString
        {
            // The summary text is the address-type parameters object's own ToString result.
            get { return ConfigAddressType.Maybe(at => at.ToString()); }
        }

        private bool _isSelected;

        public System.Boolean IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }

        #endregion


        #region Auxilliary methods

        public Visibility Visibility { get; set; }

        protected override void UpdateProperties()
        {
            base.UpdateProperties();
            // With no item the row is hidden; otherwise its state is rebuilt by Initialize and it
            // is shown.
            if (VariableItem == null)
            {
                Visibility = Visibility.Hidden;
                return;
            }
            Initialize();
            Visibility = Visibility.Visible;
        }

        #endregion


        #region Commands

        private DelegateCommand _runCommand;
        public DelegateCommand RunCommand
        {
            get
            {
                // The command is created on first access and reused after that.
                if (_runCommand == null)
                    _runCommand = new DelegateCommand(Run);
                return _runCommand;
            }
        }
        private void Run()
        {
            var form = new ProtocolParamsEditor(GetProtocolParametersViewModel());
            // The editor is modal and kept on top. ShowDialog returns a nullable bool, and only
            // true refreshes the parameter summary; false or null leaves it as it is.
            form.Topmost = true;
            var result = form.ShowDialog();
            if (result != null && result.Value)
            {
                NotifyPropertyChanged("ParametersString");
            }
        }
        #endregion
    }
}
