/*
 * Extends the inherited outgoing GOOSE packet settings editor with a class selector, a minimum
 * sending period, a message count for the minimum period, a double-increase toggle and its message
 * count. The constructor builds a property row for each of these and splices the rows into the
 * inherited PropertyItems list at fixed positions. It then removes the class row and the network
 * interface row on newer device versions. The numeric setters check their value against limits
 * read from GoosePacketSettings, and all setters route user edits through ExecuteCommand before
 * raising change notification. UpdateToolTip refreshes range hints and culture-specific images,
 * and it runs both from UpdateProperties and after a user changes the class.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGWpfPresentation.Properties;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
	public class OutGoosePacketSettingsViewModel_4509 : OutGoosePacketSettingsViewModel_4507
	{
		private readonly PropertyViewModel<OutGoosePacketSettingsViewModel_4509, int> _gooseSendingMinPeriodPropertyModel;
		protected readonly ComboboxPropertyViewModel<OutGoosePacketSettingsViewModel_4509, int> rv;

		protected readonly PropertyViewModel<OutGoosePacketSettingsViewModel_4509, int> _messageGooseMinPeriodPropertyModel; // MessageGooseMinPeriodCount
		protected readonly CheckboxPropertyViewModel<OutGoosePacketSettingsViewModel_4509> _doubleIncreasePeriodEnabledPropertyModel; // DoubleIncreasePeriodEnabled
		protected readonly PropertyViewModel<OutGoosePacketSettingsViewModel_4509, int> _messageDoubleIncreasePeriodPropertyModel; // MessageGooseDoubleIncreasePeriodCount

		/// <summary>
		/// Base path without extension; UpdateToolTip appends the UI culture name and ".png",
		/// giving for example ".../MessageGooseMinPeriod_en-US.png".
		/// </summary>
		public string messageGooseMinPeriodImage
		{
			get { return "/Melrevio.CZGWpfPresentation;component/Images/MessageGooseMinPeriod"; }
		}
		public string messageDoubleIncreasePeriod
		{
			get { return "/Melrevio.CZGWpfPresentation;component/Images/MessageDoubleIncreasePeriod"; }
		}

		public OutGoosePacketSettingsViewModel_4509(CzgConfig2 config)
			: base(config)
		{
			// Produces a single "none" item with value 0 when the limits list has no class values,
			// whether the dictionary is null, its Values is null or it is empty. Otherwise it
			// produces one item per entry, with the entry value converted to int.
			IEnumerable<ComboboxItemModel<int>> gooseClassList = config.LZGConfig.LimitsList.Iec61850GooseOutParams8?.Values?.Any() == true
				? config.LZGConfig.LimitsList.Iec61850GooseOutParams8
					.Values
					.Select(item => new ComboboxItemModel<int>
						{
							Title = item.Name,
							Value = Convert.ToInt32(item.Value)
						})
				: new List<ComboboxItemModel<int>>
					 {
						 new ComboboxItemModel<int>("none", 0),
					 };

			// Binds the combobox to GooseClass, so a selection goes through that property's
			// setter.
			rv = ComboboxPropertyViewModel.From(this,
				x => x.GooseClass,
				Resources.Iec61850OutGooseSettingsViewModel_GooseClass,
				gooseClassList);
			// Index 0 puts the class row ahead of all inherited rows, which shifts them down by
			// one.
			PropertyItems.Insert(0, rv);

			_messageGooseMinPeriodPropertyModel = PropertyViewModel.From(this,
				x => x.MessageGooseMinPeriodCount,
				Resources.MessageGooseMinPeriod);
			_doubleIncreasePeriodEnabledPropertyModel = CheckboxPropertyViewModel.From(this,
				x => x.DoubleIncreasePeriodEnabled,
				Resources.DoubleIncreasePeriodEnabled);
			_messageDoubleIncreasePeriodPropertyModel = PropertyViewModel.From(this,
				x => x.MessageGooseDoubleIncreasePeriodCount,
				Resources.MessageGooseDoubleIncreasePeriod);

			_gooseSendingMinPeriodPropertyModel = PropertyViewModel.From(this,
				x => x.GooseSendingMinPeriod,
				Resources.Iec61850OutGooseSettingsViewModel_GooseMinimumPeriod);
			// These indexes count the class row already inserted at 0, and they depend on the list
			// already holding at least nine rows at this point.
			PropertyItems.Insert(9, _gooseSendingMinPeriodPropertyModel);
			PropertyItems.Insert(10, _messageGooseMinPeriodPropertyModel);
			PropertyItems.Insert(11, _doubleIncreasePeriodEnabledPropertyModel);
			PropertyItems.Insert(12, _messageDoubleIncreasePeriodPropertyModel);

			// The removals run after all inserts so that the fixed insert positions above stay the
			// same on every version. The Contains checks keep a Remove from running on a row that
			// is not in the list.
			if (config.CzgVersion >= (CZGLib.CZG.Version.CZGVersion)"4.5.1.1" && 
				PropertyItems.Contains(rv))
				PropertyItems.Remove(rv);
			if (config.CzgVersion >= (CZGLib.CZG.Version.CZGVersion)"5.0.0.1" && 
				PropertyItems.Contains(_networkInterfacePropertyModel))
				PropertyItems.Remove(_networkInterfacePropertyModel);
		}
		public int GooseClass
		{
			get { return GoosePacketSettings != null ? (int)GoosePacketSettings.GooseClass : 0; }
			set
			{
				// Returns without raising any notification when there is no config or no IEC 61850
				// settings, so a binding keeps showing its old value.
				if (CzgConfig == null || CzgConfig.Iec61850Settings == null)
					return;
				if (FromUser)
				{
					// The class is changed only inside the command, which is then followed by
					// notifications for the dependent properties so that bindings re-read them
					// from the settings.
					ExecuteCommand(Resources.Iec61850OutGooseSettingsViewModel_ChangingGooseClass)
						.WithArguments(new { outGooseSettings = GoosePacketSettings, classIndex = value })
						.Action(args =>
						{
							args.outGooseSettings.SetClass((GooseClassType)args.classIndex);
					   });
					// After any user class change the double-increase count row stays read-only
					// until the DoubleIncreasePeriodEnabled setter or UpdateProperties sets the
					// flag again.
					_messageDoubleIncreasePeriodPropertyModel.ReadOnly = true;
					NotifyPropertyChanged("ApplicationId");
					NotifyPropertyChanged("ApplicationIdDec");
					NotifyPropertyChanged("GooseSendingPeriod");
					NotifyPropertyChanged("GooseSendingMinPeriod");
					NotifyPropertyChanged("MessageGooseMinPeriodCount");
					NotifyPropertyChanged("MessageGooseDoubleIncreasePeriodCount");
					NotifyPropertyChanged("DoubleIncreasePeriodEnabled");
					NotifyPropertyChanged("MulticastMacAddress");

					UpdateToolTip();
				}
				// Raised for programmatic writes too, not only for user edits.
				NotifyPropertyChanged("GooseClass");
			}
		}

		public int MessageGooseMinPeriodCount
		{
			get { return GoosePacketSettings?.MessageGooseMinPeriodCount ?? 0; }
			set
			{
				if (CzgConfig == null)
					return;
				// The range check runs before the FromUser test, so programmatic writes are
				// rejected by the same ValidationException, whose message carries the min and max
				// values.
				if (value < GoosePacketSettings.MessageGooseMinPeriodMinCount 
					|| value > GoosePacketSettings.MessageGooseMinPeriodMaxCount)
				{
					throw new ValidationException(string.Format(Resources.OutGoosePacketSettingsViewModel_GooseConfigurationVersion_Invalid,
						$"{GoosePacketSettings.MessageGooseMinPeriodMinCount}",
						$"{GoosePacketSettings.MessageGooseMinPeriodMaxCount}"));
				}
				if (FromUser)
				{
					ExecuteCommand(Resources.ChangingMessageGooseMinPeriod)
						.WithArguments(new { outGooseSettings = GoosePacketSettings, messageGooseMinPeriod = value })
						.Action(args =>
						{
							args.outGooseSettings.MessageGooseMinPeriodCount = args.messageGooseMinPeriod;
						});
				}
				NotifyPropertyChanged("MessageGooseMinPeriodCount");
			}
		}

		public bool DoubleIncreasePeriodEnabled
		{
			get { return GoosePacketSettings?.DoubleIncreasePeriodEnabled ?? false; }
			set
			{
				if (CzgConfig == null)
					return;
				if (FromUser)
				{
					ExecuteCommand(Resources.ChangingDoubleIncreasePeriodEnabled)
						.WithArguments(new { outGooseSettings = GoosePacketSettings, doubleIncreasePeriod = value })
						.Action(args =>
						{
							args.outGooseSettings.DoubleIncreasePeriodEnabled = args.doubleIncreasePeriod;
						});
				}
				// Mirrors the toggle: when the toggle is true the double-increase count row
				// becomes read-only, and when it is false the row is editable. This runs for both
				// user and programmatic writes.
				_messageDoubleIncreasePeriodPropertyModel.ReadOnly = value;
				NotifyPropertyChanged("DoubleIncreasePeriodEnabled");
			}
		}

		public int MessageGooseDoubleIncreasePeriodCount
		{
			get { return GoosePacketSettings?.MessageGooseDoubleIncreasePeriodCount ?? 0; }
			set
			{
				if (CzgConfig == null)
					return;
				// Checked like MessageGooseMinPeriodCount, against the two limits that are also
				// formatted into the exception message.
				if (value < GoosePacketSettings.MessageDoubleIncreasePeriodMinCount 
					|| value > GoosePacketSettings.MessageGooseMinPeriodMaxCount)
				{
					throw new ValidationException(string.Format(Resources.OutGoosePacketSettingsViewModel_GooseConfigurationVersion_Invalid,
						$"{GoosePacketSettings.MessageDoubleIncreasePeriodMinCount}",
						$"{GoosePacketSettings.MessageGooseMinPeriodMaxCount}"));
				}
				if (FromUser)
				{
					ExecuteCommand(Resources.ChangingDoubleIncreaseMessagePeriod)
						.WithArguments(new { outGooseSettings = GoosePacketSettings, messageGooseDoubleIncreasePeriod = value })
						.Action(args =>
						{
							args.outGooseSettings.MessageGooseDoubleIncreasePeriodCount = args.messageGooseDoubleIncreasePeriod;
						});
				}
				NotifyPropertyChanged("MessageGooseDoubleIncreasePeriodCount");
			}
		}

		public int GooseSendingMinPeriod
		{
			// Exposes the TimeSpan as whole milliseconds. Convert.ToInt32 rounds halves to even,
			// so 2.5 ms reads as 2 and 3.5 ms reads as 4.
			get { return GoosePacketSettings != null ? Convert.ToInt32(GoosePacketSettings.GooseSendingMinPeriod.TotalMilliseconds) : 0; }
			set
			{
				if (CzgConfig == null)
					return;
				// Limits are compared in milliseconds, and an accepted value is stored back
				// through TimeSpan.FromMilliseconds, so 4 becomes a 4 ms period.
				if (value < GoosePacketSettings.GetGooseSendingMinPeriodMin
					|| value > GoosePacketSettings.GetGooseSendingMinPeriodMax)
				{
					throw new ValidationException(string.Format(Resources.OutGoosePacketSettingsViewModel_GooseConfigurationVersion_Invalid,
					    $"{GoosePacketSettings.GetGooseSendingMinPeriodMin}",
						$"{GoosePacketSettings.GetGooseSendingMinPeriodMax}"));
				}
				if (FromUser)
				{
					ExecuteCommand(Resources.ChangingGooseSendingMinPeriod)
						.WithArguments(new { outGooseSettings = GoosePacketSettings, gooseSendingPeriod = TimeSpan.FromMilliseconds(value) })
						.Action(args =>
						{
							args.outGooseSettings.GooseSendingMinPeriod = args.gooseSendingPeriod;
						});
				}
				NotifyPropertyChanged("GooseSendingMinPeriod");
			}
		}

		protected override void UpdateProperties()
		{
			base.UpdateProperties();
			// The early return is needed because the read-only sync and UpdateToolTip both read
			// GoosePacketSettings without a null check.
			if (GoosePacketSettings == null)
				return;
			_messageDoubleIncreasePeriodPropertyModel.ReadOnly = DoubleIncreasePeriodEnabled;
			UpdateToolTip();
		}
		private void UpdateToolTip()
		{
			// Culture name such as "en-US", used only to pick the localized image files below.
			var cultname = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
			var errorMessage = string.Empty;
			// The call is used only for the text it writes into errorMessage, which then fills the
			// hint formats in the switch.
			GoosePacketSettings.ValidatingRangeMacAddress("00-00-00-00-00-00", ref errorMessage);
			switch (GoosePacketSettings.GooseClass)
			{
				case GooseClassType.I_Type1A:
					_multicastMacAddressPropertyModel.Hint = string.Format(
						CZGLib.Properties.Resources.MacAddressGooseClassOne,
						errorMessage,
						string.Empty);
					break;
				case GooseClassType.II_Type1B:
					_multicastMacAddressPropertyModel.Hint = string.Format(
						CZGLib.Properties.Resources.MacAddressGooseClassTwo,
						errorMessage,
						string.Empty);
					break;
				case GooseClassType.III_Type1B:
					_multicastMacAddressPropertyModel.Hint = string.Format(
						System.Globalization.CultureInfo.CurrentCulture,
						CZGLib.Properties.Resources.TheValidRange,
						errorMessage);
					break;
				default:
					_multicastMacAddressPropertyModel.Hint = CZGLib.Properties.Resources.MulticastMacAddress;
					break;
			}
			// The two application-id rows take their hints from the same call, which differs only
			// in its boolean argument.
			_applicationIdPropertyModel.Hint = string.Format(
				System.Globalization.CultureInfo.CurrentCulture,
				CZGLib.Properties.Resources.TheValidRange,
				GoosePacketSettings.ValidatingRangeApplicationId(-1, true));
			_applicationIdDecPropertyModel.Hint = string.Format(
				System.Globalization.CultureInfo.CurrentCulture,
				CZGLib.Properties.Resources.TheValidRange,
				GoosePacketSettings.ValidatingRangeApplicationId(-1, false));
			_gooseSendingMinPeriodPropertyModel.Hint = string.Format(
				System.Globalization.CultureInfo.CurrentCulture,
				Resources.TheValidRangeFromValues,
				GoosePacketSettings.GetGooseSendingMinPeriodMin,
				GoosePacketSettings.GetGooseSendingMinPeriodMax);
			_messageGooseMinPeriodPropertyModel.Image = string.Format("{0}_{1}.png", messageGooseMinPeriodImage, cultname);
			_doubleIncreasePeriodEnabledPropertyModel.Hint = Resources.DoubleIncreasePeriodToolTip;
			_messageDoubleIncreasePeriodPropertyModel.Image = string.Format("{0}_{1}.png", messageDoubleIncreasePeriod, cultname);
			_gooseSendingPeriodPropertyModel.Hint = string.Format(
				System.Globalization.CultureInfo.CurrentCulture,
				Resources.TheValidRangeFromValues,
				GoosePacketSettings.GetGooseSendingPeriodMin,
				GoosePacketSettings.GetGooseSendingPeriodMax);
		}
	}
}
