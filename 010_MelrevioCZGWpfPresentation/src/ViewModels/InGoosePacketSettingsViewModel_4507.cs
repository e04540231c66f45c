/*
 * Adds fixed-encoding and no-data-behaviour settings on top of the VLAN view model. FixedEncoding
 * can be written only while IsEnableFixedEncoding holds, and a user edit switching it on is
 * refused while any data entry has type none; any user change is also refused when the resulting
 * message would exceed the configured size.
 */
using System.Linq;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGWpfPresentation.Properties;
using Melrevio.Common;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class InGoosePacketSettingsViewModel_4507 : InGoosePacketSettingsViewModel_4502
    {
        public bool FixedEncoding
        {
            get { return GoosePacketSettings?.FixedEncoding == true; }

            set
            {
				// This guard also covers a null packet, since IsEnableFixedEncoding is false then.
				if (!IsEnableFixedEncoding)
                    return;

				if (FromUser)
                {
					// Only switching on is blocked by untyped entries; switching off skips this
					// check.
					if (value && GoosePacketSettings.DataEntries.Any(d => d.DataType == InGoosePacketDataEntryType.none))
                    {
						Common.Common.ShowError(Resources.MatrixInGooseViewModel_NotNoteType);
                        return;
                    }

                    var gooseSize = CzgConfig.LZGConfig.SizeGooseInOutMsg;
                    if (gooseSize.ExistsGooseSizeSection &&
						GoosePacketSettings.GetSizeInGooseWithParams(newFixedEncoding: value) > gooseSize.MaxGooseApduSizeOutMsg)
                    {
                        Common.Common.ShowError(Resources.OperationInGooseMessageCancelled);
                        return;
                    }

                    ExecuteCommand(Resources.InGoosePacketSettings_ChangingFixedEncodingFlag)
						.WithArguments(new
						{
							inGoosePacketSettings = GoosePacketSettings,
							fixedEncoding = value
						})
						.Action(args =>
						{
							args.inGoosePacketSettings.FixedEncoding = args.fixedEncoding;
						});
				}

				NotifyPropertyChanged("FixedEncoding");
			}
		}

		/// <summary>
		/// True for a packet marked AllowedToEditOrRemove, or one that owns the status or
		/// inauthenticity data entry of any settlement cycle signal.
		/// </summary>
		public bool IsEnableFixedEncoding => GoosePacketSettings != null && (GoosePacketSettings.AllowedToEditOrRemove
			|| CzgConfig.SettlementCycle.SettlementCycleSignals.Any(x =>
				x.StatusInGooseDataEntry?.Owner == GoosePacketSettings
				|| x.InauthenticityInGooseDataEntry?.Owner == GoosePacketSettings));

		public int NoDataBehaviour
        {
			// Reads 0 with no packet; user edits store the integer as given, without validation.
			get { return GoosePacketSettings?.NoDataBehaviour ?? 0; }

            set
            {
				if (GoosePacketSettings == null)
                    return;

                if (FromUser)
                {
                    ExecuteCommand(Resources.InGoosePacketSettings_ChangingThereIsNoConnection)
						.WithArguments(new
                        {
							inGoosePacketSettings = GoosePacketSettings,
							noDataBehaviour = value
                        })
						.Action(args =>
                        {
							args.inGoosePacketSettings.NoDataBehaviour = args.noDataBehaviour;
                        });
                }

				NotifyPropertyChanged("NoDataBehaviour");
            }
        }

        /// <summary>
        /// Does nothing; each setter raises its own notifications.
        /// </summary>
        protected override void UpdateProperties()
        {
        }
    }
}
