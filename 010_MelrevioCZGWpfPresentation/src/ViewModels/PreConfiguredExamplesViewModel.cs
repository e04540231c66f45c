/*
 * Edits one pre-configured client of a report block's settings, exposing its addresses and IEC
 * 61850 name fields as strings for binding. Each setter checks the text first, with
 * IPAddress.TryParse or the matching verifier. On failure it shows the error and raises the
 * property change again, so the bound control reads back the stored value. Accepted values reach
 * the client through ExecuteCommand, with the client and the new value passed as arguments. The
 * owner settings view model holds the list that gives this item its Index.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGWpfPresentation.Properties;
using static IEC61850.Types.Veryfyers;
using System;
using System.Net;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class PreConfiguredExamplesViewModel : ViewModelBase
    {
        /// <summary>
        /// Client being edited; the string properties read through it, so it must be set before
        /// they are accessed.
        /// </summary>
        protected Melrevio.CZGLib.CZG2.Iec61850.CzgPreConfiguredClient _client;
        private Iec61850ReportBlockViewModel.ReportBlockSettingsViewModel _owner { get; }
        public Melrevio.CZGLib.CZG2.Iec61850.CzgPreConfiguredClient Client
        {
            get => _client;
            set
            {
                // Assigning the same instance is ignored; any other value is stored and
                // NotifyPropertiesChanged is called.
                if (_client == value)
                {
                    return;
                }
                _client = value;
                NotifyPropertiesChanged();
            }
        }

        /// <summary>
        /// Recomputed on every read from the owner's PreConfiguredClients list, so it follows any
        /// reordering of that list.
        /// </summary>
        public int Index => _owner.PreConfiguredClients.IndexOf(this);

        public string IpAddress
        {
            get => _client.IpAddress.ToString();
            set
            {
                // Invalid text is rejected before any change is recorded; raising IpAddress again
                // makes the control show the client's current address.
                if (!IPAddress.TryParse(value, out IPAddress ipAddres))
                {
                    Melrevio.Common.Common.ShowError(Resources.PreConfiguredExamplesViewModel_Incorrect_IP_address_format_errormsg);
                    NotifyPropertyChanged(nameof(IpAddress));
                    return;
                }
                if (ipAddres != _client.IpAddress)
                    ExecuteCommand(Resources.PreConfiguredExamplesViewModel_Change_IP_address).WithArguments(new { _client, value }).Action(args =>
                    {
                        args._client.IpAddress = IPAddress.Parse(value);
                    });
                // Raised after the command so the view shows the address as the client now formats
                // it.
                NotifyPropertyChanged(nameof(IpAddress));
            }

        }
        public string Mask
        {
            get => _client.Mask.ToString();
            set
            {
                if (!IPAddress.TryParse(value, out IPAddress ipAddres))
                {
                    Melrevio.Common.Common.ShowError(Resources.PreConfiguredExamplesViewModel_Invalid_subnet_mask_format_errormsg);
                    NotifyPropertyChanged(nameof(Mask));
                    return;
                }
                if (ipAddres != _client.Mask)
                    ExecuteCommand(Resources.PreConfiguredExamplesViewModel_Changing_the_subnet_mask).WithArguments(new { _client, value }).Action(args =>
                    {
                        args._client.Mask = IPAddress.Parse(value);
                    });
            }
        }
        public string Gateway
        {
            get => _client.Gateway.ToString();
            set
            {
                if (!IPAddress.TryParse(value, out IPAddress ipAddres))
                {
                    Melrevio.Common.Common.ShowError(Resources.PreConfiguredExamplesViewModel_Invalid_gateway_format_errormsg);
                    NotifyPropertyChanged(nameof(Gateway));
                    return;
                }
                if (ipAddres != _client.Mask)
                {
                    // The action assigns the address parsed in this setter rather than reading it
                    // from the arguments.
                    ExecuteCommand(Resources.PreConfiguredExamplesViewModel_Change_gateway).WithArguments(new { _client, value }).Action(args =>
                    {
                        args._client.Gateway = ipAddres;
                    });
                }
            }
        }
        public string IedName
        {
            get => _client.IedName;
            set
            {
                // An unchanged name returns before verification, so no command is recorded for it.
                if (_client.IedName == value)
                    return;
                // Null or empty text clears the name without verification; any other text must
                // pass tIEDName.
                if (!string.IsNullOrEmpty(value) && !tIEDName.Verify(value, out string error))
                {
                    Melrevio.Common.Common.ShowError(error);
                    NotifyPropertyChanged(nameof(IedName));
                    return;
                }
                ExecuteCommand(Resources.PreConfiguredExamplesViewModel_Change_IedName).WithArguments(new { _client, value }).Action(args =>
                {
                    args._client.IedName = value;
                });
            }
        }
        public string ApRef
        {
            get => _client.ApRef;
            set
            {
                // As with IedName, an empty value skips the tAccessPointName check.
                if (!string.IsNullOrEmpty(value) && !tAccessPointName.Verify(value, out string error))
                {
                    Melrevio.Common.Common.ShowError(error);
                    NotifyPropertyChanged(nameof(ApRef));
                    return;
                }
                ExecuteCommand(Resources.PreConfiguredExamplesViewModel_Change_ApRef).WithArguments(new { _client, value }).Action(args =>
                {
                    args._client.ApRef = value;
                });
            }
        }
        public string Prefix
        {
            get => _client.Prefix;
            set
            {
                // An empty prefix is allowed; any other text must satisfy tPrefix.
                if (!string.IsNullOrEmpty(value) && !tPrefix.Verify(value, out string error))
                {
                    Melrevio.Common.Common.ShowError(error);
                    NotifyPropertyChanged(nameof(Prefix));
                    return;
                }
                ExecuteCommand(Resources.PreConfiguredExamplesViewModel_Change_Prefix).WithArguments(new { _client, value }).Action(args =>
                {
                    args._client.Prefix = value;
                });
            }
        }
        public string LnClass
        {
            get => _client.LnClass;
            set
            {
                // Empty text clears the class; any other text must be accepted by tLNClassEnum.
                if (!string.IsNullOrEmpty(value) && !tLNClassEnum.Verify(value, out string error))
                {
                    Melrevio.Common.Common.ShowError(error);
                    NotifyPropertyChanged(nameof(LnClass));
                    return;
                }
                ExecuteCommand(Resources.PreConfiguredExamplesViewModel_Change_LnClass).WithArguments(new { _client, value }).Action(args =>
                {
                    args._client.LnClass = value;
                });
            }
        }
        public string LnInst
        {
            get => _client.LnInst;
            set
            {
                // Every value, empty included, goes through tLNInstOrEmpty.
                if (!tLNInstOrEmpty.Verify(value, out string error))
                {
                    Melrevio.Common.Common.ShowError(error);
                    NotifyPropertyChanged(nameof(LnInst));
                    return;
                }
                ExecuteCommand(Resources.PreConfiguredExamplesViewModel_Change_LnInst).WithArguments(new { _client, value }).Action(args =>
                {
                    args._client.LnInst = value;
                });
            }
        }
        public string Desc
        {
            get => _client.Desc;
            set
            {
                // Desc is always checked against normalizedString, with no shortcut for empty
                // values.
                if (!normalizedString.Verify(value, out string error))
                {
                    Melrevio.Common.Common.ShowError(error);
                    NotifyPropertyChanged(nameof(Desc));
                    return;
                }
                ExecuteCommand(Resources.PreConfiguredExamplesViewModel_Change_Desc).WithArguments(new { _client, value }).Action(args =>
                {
                    args._client.Desc = value;
                });
            }
        }
        /// <summary>
        /// Creates an item without a client; Client must be assigned before the bound properties
        /// are read.
        /// </summary>
        public PreConfiguredExamplesViewModel(Iec61850ReportBlockViewModel.ReportBlockSettingsViewModel owner)
        {
            this._owner = owner;
        }
        public PreConfiguredExamplesViewModel(Iec61850ReportBlockViewModel.ReportBlockSettingsViewModel owner, Melrevio.CZGLib.CZG2.Iec61850.CzgPreConfiguredClient client)
            : this(owner)
        {
            // Assigned through the property so the change notification is raised.
            Client = client;
        }
    }
}
