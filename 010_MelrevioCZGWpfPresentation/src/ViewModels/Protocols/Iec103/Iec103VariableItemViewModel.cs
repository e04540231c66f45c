/*
 * Presents one IEC 103 variable row. It maps the model's zero-based address type index to the
 * 1-based entries of the VariableTable_2 limit, both when reading and when writing. Changing the
 * address type builds a fresh parameter set and sends it to ConfigAddressType. When the change
 * comes from the user, that setter applies it to the model through ExecuteCommand. The parameter
 * editor is built from the model's current AddressType.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Melrevio.CZGLib.LZG2;
using Melrevio.Common;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGWpfPresentation.Properties;

namespace Melrevio.CZGWpfPresentation.ViewModels.Protocols.Iec103
{
    public class Iec103VariableItemViewModel : VariableItemViewModelBase<CzgVariableTableItemIec103Parameters>
    {
        private CzgVariableTableItemIec103Parameters _addressType;

        public override EnumWithValue AddressType
        {
            get
            {
                if (VariableItem != null)
                {
                    var limit = VariableItem.Owner.Owner.Owner.LZGConfig.LimitsList.VariableTable_2;

                    if (limit != null)
                    {
                        // Entry values are 1-based strings, so address type index 0 matches the
                        // entry whose Value is "1".
                        return limit.Values
                            .FirstOrDefault(v => v.Value.Equals((VariableItem.AddressType.AddressType.Index + 1).ToString()));
                    }

                }
                return null;
            }

            set
            {
                if (value != null)
                {
                    // The chosen number N selects AddressTypes[N-1] if it is in range. Otherwise
                    // the limit's default is used: choosing "3" with only 2 address types falls
                    // back to the default. A null value only raises the change notification.
                    ConfigAddressType = new CzgVariableTableItemIec103Parameters(VariableItem,
                        VariableItem.Owner.Owner.Owner.LZGConfig.AddressTypes.Count > int.Parse(value.Value) - 1 ? VariableItem.Owner.Owner.Owner.LZGConfig.AddressTypes[int.Parse(value.Value) - 1] :
                        VariableItem.Owner.Owner.Owner.LZGConfig.AddressTypes[int.Parse(VariableItem.Owner.Owner.Owner.LZGConfig.LimitsList.VariableTable_2.DefaultValue) - 1]);
                }

                NotifyPropertyChanged("AddressType");
            }
        }

        public CzgGeneratorLicense License
        {
            get
            {
                CzgConfigBase.GetHostAppType(CzgConfig, out int permission);
                // The permission number returned by GetHostAppType is cast directly to the license
                // enum.
                return (CzgGeneratorLicense)permission;
            }
        }

        public override IList<EnumWithValue> AvailableAddressTypes
        {
            get
            {
                if (VariableItem != null)
                {
                    var limit = VariableItem.Owner.Owner.Owner.LZGConfig.LimitsList.VariableTable_2;

                    if (limit != null)
                    {
                        // Offers only the entries whose converted value equals 1.
                        return limit.Values
                            .Where(val => (int)limit.StringToObj(val.Value) == 1).ToList();
                    }
                }
                return null;
            }
        }

        public Iec103VariableItemViewModel(CzgVariableTableItem varItem)
            : base(varItem)
        {
        }

        public override CzgVariableTableItemIec103Parameters ConfigAddressType
        {
            get { return _addressType; }
            set
            {
                // Assignments are ignored while no model item is attached.
                if (VariableItem == null) return;

                _addressType = value;

                // Only user changes go through ExecuteCommand to update the model. In all cases
                // the local copy and both notifications are refreshed, because ParametersString
                // depends on the address type.
                if (FromUser)
                    ExecuteCommand(Resources.ChangingVarAddressTypeCommand).Action(() => VariableItem.AddressType = _addressType);

                NotifyPropertyChanged("ConfigAddressType");
                NotifyPropertyChanged("ParametersString");
            }
        }

        protected override void Initialize()
        {
            if (VariableItem != null)
            {
                VariableType = VariableItem.VarType;
                ConfigAddressType = VariableItem.AddressType;
            }
        }

        public override IProtocolParamsViewModel GetProtocolParametersViewModel()
        {
            // Uses the model's AddressType rather than _addressType.
            return new Iec103ProtocolParametersViewModel(VariableItem.AddressType);
        }
    }
}
