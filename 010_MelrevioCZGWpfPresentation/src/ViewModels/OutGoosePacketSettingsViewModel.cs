/*
 * A view model that shows one outgoing GOOSE packet settings object as editable string and integer
 * properties in a property grid. Each setter parses and checks the typed text, throws
 * ValidationException on bad input, and for user edits passes the change to ExecuteCommand with a
 * description resource and the captured arguments instead of writing the field directly. The
 * constructor wraps each property in PropertyItems. Initialize may swap the data-set combobox for
 * a plain property on older configuration types. UpdateProperties refills that combobox from the
 * configuration's data sets and sets the panel visibility.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGWpfPresentation.Properties;
using LibResources = Melrevio.CZGLib.Properties.Resources;


namespace Melrevio.CZGWpfPresentation.ViewModels
{
	public class OutGoosePacketSettingsViewModel : ViewModelBase
	{
		private OutGoosePacketSettings _goosePacketSettings;
		/// <summary>
		/// Assigning a new settings object calls Update, so every bound property is re-read for it.
		/// </summary>
		public OutGoosePacketSettings GoosePacketSettings
		{
			get { return _goosePacketSettings; }
			set
			{
				_goosePacketSettings = value;
				Update();
			}
		}

		/// <summary>
		/// Kept as a field because UpdateProperties refills its items and read-only flag on each
		/// refresh.
		/// </summary>
		private readonly ComboboxPropertyViewModel<OutGoosePacketSettingsViewModel, string> _dataSetPropertyModel;
		protected readonly PropertyViewModel<OutGoosePacketSettingsViewModel, string> _multicastMacAddressPropertyModel,
			_applicationIdPropertyModel, _applicationIdDecPropertyModel;
		protected readonly PropertyViewModel<OutGoosePacketSettingsViewModel, int> _gooseSendingPeriodPropertyModel;

		public string MulticastMacAddress
		{
			// The getter shows the address in upper case and returns an empty string when no
			// settings object is attached.
			get { return GoosePacketSettings?.MulticastMacAddress.ToUpper(CultureInfo.CurrentCulture) ?? string.Empty; }
			set
			{
                // The upper-cased text goes to the back-end check. The stored form is trimmed, has
                // its dashes removed and is lower-cased. For example, "01-0C-CD-01-00-01" is
                // stored as "010ccd010001".
                var macAddress = (value ?? string.Empty).ToUpper();
			    var newMac = macAddress.Trim().Replace("-", "").ToLower();
			    // This setter relies on GoosePacketSettings being assigned, and the check runs
			    // even for changes that do not come from the user.
			    var backEndError = GoosePacketSettings.ValidatingMacAddress(macAddress);

                if (backEndError != null)
                    throw new ValidationException(backEndError);

			    if (FromUser)
			    {
			        // interMac splits the stored form into pairs at offsets 0, 2, …, 10 (i<<1) and
			        // joins them with dashes, so "010ccd010001" becomes "01-0c-cd-01-00-01". The
			        // action itself only writes outGooseMac.
			        ExecuteCommand(Resources.Iec61850OutGooseSettingsViewModel_MulticastMacAddress_Изменение_MAC_адреса_исходящих_пакетов_)
			           .WithArguments(new { outGooseSettings = GoosePacketSettings, outGooseMac = newMac,
                        interMac = string.Join("-", Enumerable.Range(0, 6).Select(i => newMac.Substring(i<<1, 2))) })
			           .Action(args =>
			           {
			               args.outGooseSettings.MulticastMacAddress = args.outGooseMac;
			           });
			    }

                // Raised whether or not the value came from the user, so the view always re-reads
                // the normalised address.
                NotifyPropertyChanged("MulticastMacAddress");
			}
		}

		public string ApplicationId
		{
			get
			{
				// Formats the identifier as four upper-case hex digits, so 26 shows as "001A".
				return GoosePacketSettings != null ? GoosePacketSettings.ApplicationId.ToString("X4") : string.Empty;
			}
			set
			{
			    // Changes are dropped silently while the view model is refreshing or when there
			    // are no IEC 61850 settings.
			    if (CzgConfig == null || CzgConfig.Iec61850Settings == null || IsUpdating)
			        return;

			    int result;
				// NumberStyles.HexNumber accepts bare hex digits only, so "1A" parses to 26 but
				// "0x1A" is rejected.
				if (!Int32.TryParse(value, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out result))
					throw new ValidationException(LibResources.OutGoosePacketSettingsViewModel_ApplicationId_Unparsed_hex);

                // The true flag marks this as hex input. Any error text is placed into the
                // TheValidRange message.
                var error = GoosePacketSettings.ValidatingRangeApplicationId(result, true);
			    if (error != null)
                    throw new ValidationException(String.Format(LibResources.TheValidRange, error));
					
				if (FromUser)
				{
                    if (result.In(CzgConfig.Iec61850Settings.OutGooseSettings.PacketSettingsList
                                .Where(x => x != GoosePacketSettings)
                                .Select(x => x.ApplicationId)) && CzgConfig.VerCore >= "7.1.0.6")
                    {
                        Common.Common.ShowError(LibResources.Iec61850OutGooseSettingsViewModel_ApplicationId_Notunique);
                    }
                    else
                    {
				        ExecuteCommand(Resources.Iec61850OutGooseSettingsViewModel_ApplicationId_Изменение_идентификатора_приложения_исходящих_GOOSE)
				            .WithArguments(new {outGooseSettings = GoosePacketSettings, applicationId = result})
				            .Action(args =>
				            {
				                args.outGooseSettings.ApplicationId = args.applicationId;
				            });
                    }
				}

			    // Both views of the same stored number are notified, so the hex and decimal fields
			    // stay in step and a rejected duplicate snaps back to the stored value.
			    NotifyPropertyChanged("ApplicationId");
			    NotifyPropertyChanged("ApplicationIdDec");
			}
		}

		public string ApplicationIdDec
		{
			get
			{
				// The same stored number as ApplicationId, shown in decimal.
				return GoosePacketSettings != null ? GoosePacketSettings.ApplicationId.ToString() : String.Empty;
			}
			set
			{
				// Unlike the hex setter, this one also returns early when no settings object is
				// attached.
				if (GoosePacketSettings == null || CzgConfig == null || CzgConfig.Iec61850Settings == null || IsUpdating)
					return;

				int result;
				if (!Int32.TryParse(value, out result))
					throw new ValidationException(Resources.OutGoosePacketSettingsViewModel_ApplicationId_Unparsed_dec);

                // The false flag marks this as decimal input for the range check.
                var error = GoosePacketSettings.ValidatingRangeApplicationId(result, false);
				if (error != null)
                    throw new ValidationException(String.Format(LibResources.TheValidRange, error));

			    // This duplicate check runs even for non-user changes. When it fails, no property
			    // notification is raised here.
			    if (result.In(CzgConfig.Iec61850Settings.OutGooseSettings.PacketSettingsList
			                    .Where(x => x != GoosePacketSettings)
			                    .Select(x => x.ApplicationId)) && CzgConfig.VerCore >= "7.1.0.6")
				    Common.Common.ShowError(LibResources.Iec61850OutGooseSettingsViewModel_ApplicationId_Notunique);
                else
                    ApplicationId = Convert.ToString(Convert.ToInt32(value), 16);
			}
		}

		public string ControlBlockName
		{
			get
			{
				return GoosePacketSettings != null ? GoosePacketSettings.ControlBlockName : null;
			}
			set
			{
			    // Only user edits are applied. Programmatic assignments are ignored entirely.
			    if (!FromUser || CzgConfig == null || CzgConfig.Iec61850Settings == null || IsUpdating)
			        return;

			    var validateResult = String.Empty;
				// Whether Cyrillic letters and digits are allowed comes from the
				// Iec61850GooseOutParams2 limits of the configuration.
				if (!Iec61850Helper.IsValidName(value, CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams2.AllowUseRusChars, CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams2.AllowUseDigits, Resources.Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Контрольный_блок, out validateResult))
					throw new ValidationException(validateResult);
			    // Empty names skip the uniqueness check. A duplicate throws here, whereas a
			    // duplicate application identifier only shows a dialog.
			    if (!String.IsNullOrEmpty(value) &&
			        value.In(CzgConfig.Iec61850Settings.OutGooseSettings.PacketSettingsList
			                    .Where(x => x != GoosePacketSettings)
			                    .Select(x => x.ControlBlockName))
			        && CzgConfig.VerCore >= "7.1.0.6")
			        throw new ValidationException(Resources.Iec61850OutGooseSettingsViewModel_ControlBlock_NotUnique);

			    ExecuteCommand(Resources.Iec61850OutGooseSettingsViewModel_ControlBlockName_Изменение_контрольного_блока_исходящих_GOOSE)
			        .WithArguments(new {outGooseSettings = GoosePacketSettings, controlBlockName = value})
			        .Action(args =>
			        {
			            args.outGooseSettings.ControlBlockName = args.controlBlockName;
			        });

			    NotifyPropertyChanged("ControlBlockName");
			}
		}

		public bool AllowedToEditOrRemove
		{
			get
			{
			    // True when there is no configuration or settlement cycles are not supported.
			    // Otherwise it is true only when this packet is neither the settlement cycle's
			    // GOOSE nor the status or inauthenticity GOOSE of any settlement-cycle signal.
			    return CzgConfig?.SettlementCycleSupported() != true ||
			           CzgConfig?.SettlementCycle.Goose != GoosePacketSettings && CzgConfig?.SettlementCycle.SettlementCycleSignals
                        .All(x => x.StatusOutGoose != GoosePacketSettings && x.InauthenticityOutGoose != GoosePacketSettings) == true;
			}
		}
		
		public string DataSetName
		{
			// Returns null when the stored name matches no existing data set, so the combobox
			// falls back to its "none" entry. When a settings object is attached, this getter
			// needs CzgConfig and its IEC 61850 settings.
			get { return GoosePacketSettings != null && CzgConfig.Iec61850Settings.DataSets.Any(d => d.Name == GoosePacketSettings.DataSetName) ? GoosePacketSettings.DataSetName : null; }
			set
			{
			    if (CzgConfig.Iec61850Settings == null || IsUpdating)
				    return;

			    // A data set already used by a report block cannot be chosen. Null, the "none"
			    // entry, is always accepted.
			    if (value != null && CzgConfig.Iec61850Settings.ReportBlocks.Any(t => t.DataSetName == value))
				    throw new ValidationException(Resources.ReportBlockSettingsViewModel_ValidDataSet);

			    if (FromUser)
			    {
			        ExecuteCommand(Resources.Iec61850OutGooseSettingsViewModel_DataSetName_Изменение_блока_данных_исходящих_GOOSE)
			           .WithArguments(new { outGooseSettings = GoosePacketSettings, dataSetName = value })
			           .Action(args =>
			           {
			               args.outGooseSettings.DataSetName = args.dataSetName;
			           });
			    }

			    NotifyPropertyChanged("DataSetName");
			}
		}

        public string GooseId
        {
            get { return GoosePacketSettings != null ? GoosePacketSettings.GooseId : null; }
            set
            {
                // As with ControlBlockName, only user edits are applied.
                if (!FromUser || CzgConfig == null || IsUpdating)
                    return;

                // Two checks run in turn: the configuration-specific GOOSE identifier rule, then
                // the general name rule using the Iec61850GooseOutParams4 limits.
                if (!Iec61850Helper.GooseIdIsValid(value, CzgConfig))
                    throw new ValidationException(LibResources.DataSetSettingsViewModel_Name_Недопустимые_символы_в_строке);

                var validateResult = String.Empty;
                if (!Iec61850Helper.IsValidName(value, CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams4.AllowUseRusChars, CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams4.AllowUseDigits, Resources.Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Идентификатор_GOOSE, out validateResult))
                    throw new ValidationException(validateResult);

                ExecuteCommand(Resources.Iec61850OutGooseSettingsViewModel_GooseId_Изменение_идентификатора_GOOSE_исходящих_GOOSE)
                        .WithArguments(new { outGooseSettings = GoosePacketSettings, gooseId = value })
                        .Action(args =>
                        {
                            args.outGooseSettings.GooseId = args.gooseId;
                        });

                NotifyPropertyChanged("GooseId");
            }
        }

		public string GooseConfigurationVersion
		{
			get { return GoosePacketSettings != null ? GoosePacketSettings.GooseConfigurationVersion.ToString() : null; }
			set
			{
				if (CzgConfig == null)
					return;

				int newVal;
                // Accepts integers from 0 to the Iec61850GooseOutParams5 maximum inclusive.
                // Unparsable text, negative numbers and values above the maximum all throw with
                // that range in the message.
                if (!(Int32.TryParse(value, out newVal) && newVal >= 0) || newVal > CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams5.Max)
					throw new ValidationException(String.Format(Resources.OutGoosePacketSettingsViewModel_GooseConfigurationVersion_Invalid, 0, CzgConfig.LZGConfig.LimitsList.Iec61850GooseOutParams5.Max));

			    if (FromUser)
			    {
			        ExecuteCommand(Resources.Iec61850OutGooseSettingsViewModel_GooseConfigurationVersion_Изменение_версии_конфигурации_GOOSE_исходящих_GOOSE)
			           .WithArguments(new {outGooseSettings = GoosePacketSettings, gooseConfigurationVersion = newVal})
			           .Action(args =>
			           {
			               args.outGooseSettings.GooseConfigurationVersion = args.gooseConfigurationVersion;
			           });
			    }

                NotifyPropertyChanged("GooseConfigurationVersion");
			}
		}

		public int GooseSendingPeriod
		{
			// The stored TimeSpan is shown as whole milliseconds. Convert.ToInt32 rounds any
			// fraction to the nearest integer.
			get { return GoosePacketSettings != null ? Convert.ToInt32(GoosePacketSettings.GooseSendingPeriod.TotalMilliseconds) : 0; }
			set
			{
				if (CzgConfig == null)
					return;

                // The allowed range comes from the settings object's own minimum and maximum, both
                // inclusive. This setter therefore also requires an attached settings object.
                if (value < GoosePacketSettings.GetGooseSendingPeriodMin ||
					value > GoosePacketSettings.GetGooseSendingPeriodMax)
				{
                    throw new ValidationException(String.Format(
                        Resources.OutGoosePacketSettingsViewModel_GooseConfigurationVersion_Invalid,
                        GoosePacketSettings.GetGooseSendingPeriodMin, GoosePacketSettings.GetGooseSendingPeriodMax));
				}

			    if (FromUser)
			    {
			        ExecuteCommand(Resources.Iec61850OutGooseSettingsViewModel_GooseSendingPeriodInMs_Изменение_периода_исходящих_GOOSE)
			                .WithArguments(new { outGooseSettings = GoosePacketSettings, gooseSendingPeriod = TimeSpan.FromMilliseconds(value)})
			                .Action(args =>
			                {
			                    args.outGooseSettings.GooseSendingPeriod = args.gooseSendingPeriod;
			                });    
			    }

                NotifyPropertyChanged("GooseSendingPeriod");
			}
		}

		/// <summary>
		/// The order matters: Initialize replaces the entry at index 4, which is the data-set
		/// combobox.
		/// </summary>
		public List<PropertyViewModel> PropertyItems { get; set; }

        /// <summary>
        /// A plain auto-property set by UpdateProperties. No change notification is raised from
        /// here.
        /// </summary>
        public System.Windows.Visibility Visibility { get; set; }

		public OutGoosePacketSettingsViewModel(CzgConfig2 config)
		{
			// The combobox starts with no items. UpdateProperties fills it once a configuration
			// with packets is present.
			_dataSetPropertyModel = ComboboxPropertyViewModel.From(this, x => x.DataSetName, Resources.Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Набор_данных, Enumerable.Empty<ComboboxItemModel<string>>());
            _multicastMacAddressPropertyModel = PropertyViewModel.From(this, x => x.MulticastMacAddress, Resources.InGoosePacketSettingsViewModel_InGoosePacketSettingsViewModel_Multicast_MAC_адрес);
			_applicationIdPropertyModel = PropertyViewModel.From(this, x => x.ApplicationId, Resources.Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Идентификатор_приложения_hex);
			_applicationIdDecPropertyModel = PropertyViewModel.From(this, x => x.ApplicationIdDec, Resources.Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Идентификатор_приложения_dec);
			_gooseSendingPeriodPropertyModel = PropertyViewModel.From(this, x => x.GooseSendingPeriod, Resources.Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Период_нормальной_отправки_Goose__мс);
			
			PropertyItems = new List<PropertyViewModel>
				{
					_multicastMacAddressPropertyModel,
					_applicationIdPropertyModel,
					_applicationIdDecPropertyModel,
					
                    PropertyViewModel.From(this, x => x.ControlBlockName, Resources.Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Контрольный_блок),
    
				    _dataSetPropertyModel,

                    PropertyViewModel.From(this, x => x.GooseId, Resources.Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Идентификатор_GOOSE),

                    PropertyViewModel.From(this, x => x.GooseConfigurationVersion, Resources.Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Версия_конфигурации_GOOSE),
					
				    _gooseSendingPeriodPropertyModel
				};

			ViewName = Resources.Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Исходящие_сообщения_GOOSE;
			ViewDescription = Resources.Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Конфигурирование_исходящих_сообщений_GOOSE_для_IEC61850;
			ViewImageFileName = "goose1.png";

			// The configuration is assigned only after PropertyItems has been built.
			CzgConfig = config;
		}

		protected override void Initialize()
		{
            if (CzgConfig == null)
                return;

            // For configuration types older than v08_M300_Platform, slot 4 becomes a plain
            // data-set property without a drop-down list. UpdateProperties still updates the
            // unused combobox field.
            if (CzgConfig.ConfigType < CZGLib.CZG.CzgConfigType.v08_M300_Platform)
            {
                PropertyItems[4] = PropertyViewModel.From(this, x => x.DataSetName, Resources.Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Набор_данных);
            }
        }

        protected override void UpdateProperties()
		{
            base.UpdateProperties();

            // The panel is hidden when there is no configuration, no IEC 61850 settings, or no
            // outgoing packets.
            if (CzgConfig?.Iec61850Settings?.OutGooseSettings.PacketSettingsList.Any() != true)
            {
                Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                var list = CzgConfig.Iec61850Settings.DataSets.Select(item => new ComboboxItemModel<string> { Value = item.Name, Title = item.Name }).ToList();
                // The leading "none" item has a null value, which maps to DataSetName being null.
                list.Insert(0, new ComboboxItemModel<string> { Value = null, Title = "none" });

                _dataSetPropertyModel.ItemsSource = list;
                // The data set becomes read-only while a settlement cycle references this packet.
                _dataSetPropertyModel.ReadOnly = !AllowedToEditOrRemove;

                Visibility = System.Windows.Visibility.Visible;
            }
        }
    }
}
