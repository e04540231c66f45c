/*
 * Adds VLAN tagging to the incoming GOOSE settings view model: an enable flag and an identifier,
 * edited like the base properties, with the model changed through a command only on user edits and
 * a notification raised on every accepted write.
 */
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGWpfPresentation.Properties;
using Melrevio.Common;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class InGoosePacketSettingsViewModel_4502 : InGoosePacketSettingsViewModel
    {
        /// <summary>
        /// Использование тэга VLan
        /// </summary>
        public bool VLanEnabled
        {
            // A null packet reads as disabled.
            get { return GoosePacketSettings?.VLanEnabled == true; }

            set
            {
                if(GoosePacketSettings == null)
                    return;

                if (FromUser)
                {
                    ExecuteCommand(Resources.VLanEnabledEditing).
                    WithArguments(new
                    {
                        inGoosePacketSettings = GoosePacketSettings,
                        vlanEnabled = value
                    }).
                    Action(args =>
                        {
                            args.inGoosePacketSettings.VLanEnabled = args.vlanEnabled;
                        });
                }

                // VLanID is notified too, so its binding re-reads the value after the flag
                // changes.
                NotifyPropertyChanged("VLanEnabled");
                NotifyPropertyChanged("VLanID");
            }
        }

        /// <summary>
        /// Идентификатор VLan
        /// </summary>
        public string VLanID
        {
            get { return GoosePacketSettings?.VLanID.ToString(); }

            set
            {
                if(GoosePacketSettings == null)
                    return;

                int id;
                // Accepts whole numbers 2 to 4094 inclusive: "100" passes, while "1", "4095",
                // "abc" and null fail, and the text box reverts.
                if (!int.TryParse(value, out id) || id < 2 || id > 4094)
                {
                    Common.Common.ShowError(string.Format(Resources.OutGoosePacketSettingsViewModel_GooseConfigurationVersion_Invalid, 2, 4094));
                    NotifyPropertyChanged("VLanID");
                }
                else
                {
                    if (FromUser)
                    {
                        ExecuteCommand(Resources.VLanIDEditing).
                        WithArguments(new
                        {
                            inGoosePacketSettings = GoosePacketSettings,
                            vlanID = id
                        }).
                        Action(args =>
                        {
                            args.inGoosePacketSettings.VLanID = args.vlanID;
                        });
                    }

                    NotifyPropertyChanged("VLanID");
                }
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
