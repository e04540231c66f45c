/*
 * Wraps one incoming GOOSE packet's settings for WPF editing: each packet property reads straight
 * from GoosePacketSettings, and on write most of them validate the text and report a rejection
 * through Common.ShowError. Accepted changes reach the model only when FromUser is true, as a
 * command from ExecuteCommand whose Action lambda performs the assignment; when FromUser is false
 * a setter only raises change notification. Several setters also refuse a value that would make
 * the incoming GOOSE message larger than the configured maximum APDU size. A null
 * GoosePacketSettings makes the packet getters return null or zero and the packet setters return
 * at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGWpfPresentation.Properties;
using Melrevio.Common;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class InGoosePacketSettingsViewModel : ViewModelBase
    {
        public string Name { get; set; }

		/// <summary>
		/// Model behind every packet property below; may be null, in which case they read as null
		/// or zero and ignore writes.
		/// </summary>
		public InGoosePacketSettings GoosePacketSettings { get; set; }

				public string MulticastMacAddress
				{
					get { return GoosePacketSettings?.MulticastMacAddress; }

					set
					{
						// Unlike the other setters, this one also stops while IsUpdating is set or
						// the configuration has no IEC 61850 settings.
						if (IsUpdating || GoosePacketSettings == null || CzgConfig.Iec61850Settings == null)
							return;

						// Normalizes the text before validation, e.g. " AA-BB-CC-DD-EE-FF "
						// becomes "aabbccddeeff"; null is treated as empty.
						var newMac = (value ?? "").Trim().Replace("-", "").ToLower();
						var error = "";
						if (!GoosePacketSettings.ValidatingMulticastMacAddress(newMac, out error))
						{
							Common.Common.ShowError(error);
							// Raising the notification after the error makes the binding re-read
							// the unchanged model value, so the text box reverts.
							NotifyPropertyChanged("MulticastMacAddress");
						}
						else
						{
							if (FromUser)
							{
								// The arguments carry the compact form and a dash-separated copy
								// built from two-character slices at offsets 0, 2 … 10, e.g.
								// "aabbccddeeff" gives "aa-bb-cc-dd-ee-ff"; those Substring calls
								// need at least 12 characters.
								ExecuteCommand(Resources.
									InGoosePacketSettingsViewModel_MulticastMacAddress_Изменение_MAC_адреса_входящих_пакетов_).
									WithArguments(new
									{
										inGoosePacketSettings = GoosePacketSettings,
										outGooseMac = newMac,
										outIecMac = string.Join("-", Enumerable.Range(0, 6).Select(i => newMac.Substring(i << 1, 2)))
									}).
									Action(args =>
									{
										args.inGoosePacketSettings.MulticastMacAddress = args.outGooseMac;
									});
							}

							NotifyPropertyChanged("MulticastMacAddress");
						}
					}
				}

        public string ApplicationId
        {
            // Hexadecimal view of the identifier without prefix, e.g. 4096 shows as "1000".
            get { return GoosePacketSettings?.ApplicationId.ToString("X"); }

            set
            {
                if (GoosePacketSettings == null || CzgConfig == null)
                    return;

                var newAppId = 0;
                var error = string.Empty;
                // The validator parses the text into newAppId; passing true here and false in
                // ApplicationIdDec is the only difference between the two setters.
                if (!GoosePacketSettings.ValidatingApplicationId(value, true, out error, out newAppId))
                {
                    Common.Common.ShowError(error);
                    NotifyPropertyChanged("ApplicationId");
                }
                else
                {
                    // Without a user edit the parsed id is not stored, but both properties still
                    // notify.
                    if (FromUser)
                    {
                        ExecuteCommand(Resources.InGoosePacketSettingsViewModel_ApplicationId_Изменение_идентификатора_приложения_входящих_GOOSE)
                            .WithArguments(new
                            {
                                inGoosePacketSettings = GoosePacketSettings,
                                applicationId = newAppId
                            })
                            .Action(args =>
                            {
                                args.inGoosePacketSettings.ApplicationId = args.applicationId;
                            });
                    }
                    // Both views of the identifier are refreshed, so editing one updates the other
                    // text box.
                    NotifyPropertyChanged("ApplicationId");
                    NotifyPropertyChanged("ApplicationIdDec");
                }
            }
        }

        public string ApplicationIdDec
        {
            // Decimal view of the same ApplicationId, e.g. 4096 shows as "4096".
            get { return GoosePacketSettings?.ApplicationId.ToString(string.Empty); }

            set
            {
                if (GoosePacketSettings == null || CzgConfig == null)
                    return;

                var newAppId = 0;
                var error = string.Empty;
                if (!GoosePacketSettings.ValidatingApplicationId(value, false, out error, out newAppId))
                {
                    Common.Common.ShowError(error);
                    NotifyPropertyChanged("ApplicationIdDec");
                }
                else
                {
                    if (FromUser)
                    {
                        ExecuteCommand(Resources.InGoosePacketSettingsViewModel_ApplicationId_Изменение_идентификатора_приложения_входящих_GOOSE)
                            .WithArguments(new
                            {
                                inGoosePacketSettings = GoosePacketSettings,
                                applicationId = newAppId
                            })
                            .Action(args =>
                            {
                                args.inGoosePacketSettings.ApplicationId = args.applicationId;
                            });
                    }
                    NotifyPropertyChanged("ApplicationId");
                    NotifyPropertyChanged("ApplicationIdDec");
                }
            }
        }

        public string ControlBlockName
        {
            get { return GoosePacketSettings?.ControlBlockName; }

            set
            {
                if (GoosePacketSettings == null)
                    return;

                // Validation and the size check run only for user edits; other writes just raise
                // notification and leave the model untouched.
                if (FromUser)
                {
                    var error = string.Empty;
                    if (!GoosePacketSettings.ValidatingControlBlockName(value, out error))
                    {
                        Common.Common.ShowError(error);
                        NotifyPropertyChanged("ControlBlockName");
                        // Returns early so an invalid name never reaches the size check or the
                        // command.
                        return;
                    }

                    // Size guard: when the configuration has a size section,
                    // GetSizeInGooseWithParams computes the message size using the new name
                    // length, and the edit is cancelled if that exceeds MaxGooseApduSizeOutMsg.
                    var gooseSize = CzgConfig.LZGConfig.SizeGooseInOutMsg;
                    if (gooseSize.ExistsGooseSizeSection &&
                        GoosePacketSettings.GetSizeInGooseWithParams(newControlBlockNameLen: value.Length) >
                        gooseSize.MaxGooseApduSizeOutMsg)
                    {
                        Common.Common.ShowError(Resources.OperationInGooseMessageCancelled);
                        return;
                    }

                    ExecuteCommand(Resources.
                        InGoosePacketSettingsViewModel_ControlBlockName_Изменение_контрольного_блока_входящих_GOOSE).
                        WithArguments(new
                        {
                            inGoosePacketSettings = GoosePacketSettings,
                            controlBlockName = value
                        }).
                        Action(args =>
                            {
                                args.inGoosePacketSettings.ControlBlockName = args.controlBlockName;
                            });
                }

                NotifyPropertyChanged("ControlBlockName");
            }
        }

        public string DataSetName
        {
            get { return GoosePacketSettings?.DataSetName; }

            set
            {
                if (GoosePacketSettings == null)
                    return;

                // Here the size check runs before the FromUser test, so it applies to every write;
                // data set names get no text validation.
                var gooseSize = CzgConfig.LZGConfig.SizeGooseInOutMsg;
                if (gooseSize.ExistsGooseSizeSection &&
                    GoosePacketSettings.GetSizeInGooseWithParams(newDataSetNameLen: value.Length) > gooseSize.MaxGooseApduSizeOutMsg)
                {
                    Common.Common.ShowError(Resources.OperationInGooseMessageCancelled);
                    return;
                }

                if (FromUser)
                {
                    ExecuteCommand(Resources.
                        InGoosePacketSettingsViewModel_DataSetName_Изменение_блока_данных_входящих_GOOSE).
                        WithArguments(new
                        {
                            inGoosePacketSettings = GoosePacketSettings,
                            dataSetName = value
                        }).
                        Action(args =>
                        {
                            args.inGoosePacketSettings.DataSetName = args.dataSetName;
                        });
                }

                NotifyPropertyChanged("DataSetName");
            }
        }

        public string GooseId
        {
            get { return GoosePacketSettings?.GooseId; }

            set
            {
                if (GoosePacketSettings == null)
                    return;

                // Validation and the size check need both a user edit and a loaded configuration;
                // otherwise the setter only notifies.
                if (FromUser && CzgConfig != null)
                {
                    var error = string.Empty;
                    if (!GoosePacketSettings.ValidatingGooseId(value, out error))
                    {
                        Common.Common.ShowError(error);
                        NotifyPropertyChanged("GooseId");
                        return;
                    }

                    var gooseSize = CzgConfig.LZGConfig.SizeGooseInOutMsg;
                    if (gooseSize.ExistsGooseSizeSection &&
                        GoosePacketSettings.GetSizeInGooseWithParams(newGooseIdLen: value.Length) > gooseSize.MaxGooseApduSizeOutMsg)
                    {
                        Common.Common.ShowError(Resources.OperationInGooseMessageCancelled);
                        return;
                    }

                    ExecuteCommand(Resources.
                        InGoosePacketSettingsViewModel_GooseId_Изменение_идентификатора_GOOSE_входящих_GOOSE).
                        WithArguments(new
                        {
                            inGoosePacketSettings = GoosePacketSettings,
                            gooseId = value
                        }).
                        Action(args =>
                        {
                            args.inGoosePacketSettings.GooseId = args.gooseId;
                        });
                }

                NotifyPropertyChanged("GooseId");
            }
        }

        public string GooseConfigurationVersion
        {
            get { return GoosePacketSettings?.GooseConfigurationVersion.ToString(); }

            set
            {
                if (GoosePacketSettings == null)
                    return;

                var error = string.Empty;
                var gooseConfigVersion = 0;
                // The validator both checks the text and returns the parsed number in
                // gooseConfigVersion, which is the value the command stores.
                if (!GoosePacketSettings.ValidatingGooseConfigurationVersion(value, out error, out gooseConfigVersion))
                {
                    Common.Common.ShowError(error);
                    NotifyPropertyChanged("GooseConfigurationVersion");
                }
                else
                {
                    if (FromUser)
                    {
                        ExecuteCommand(Resources.
                            InGoosePacketSettingsViewModel_GooseConfigurationVersion_Изменение_версии_конфигурации_GOOSE_входящих_GOOSE).
                            WithArguments(new
                            {
                                inGoosePacketSettings = GoosePacketSettings,
                                gooseConfigurationVersion = gooseConfigVersion
                            }).
                            Action(args =>
                            {
                                args.inGoosePacketSettings.GooseConfigurationVersion = args.gooseConfigurationVersion;
                            });
                    }

                    NotifyPropertyChanged("GooseConfigurationVersion");
                }
            }
        }

        /// <summary>
        /// Количество записей в DataEntries
        /// </summary>
        public int DataEntryCount
        {
            // Zero when there is no packet; with no setter, UpdateDataEntryCount must be called
            // after DataEntries changes for bindings to see the new count.
            get { return GoosePacketSettings == null ? 0 : GoosePacketSettings.DataEntries.Count; }
        }

        /// <summary>
        /// Список типов поведения входящего сообщения
        /// </summary>
        public List<ComboboxItemModel<int>> DataBehaviourTypes
        {
            get
            {
                if (CzgConfig != null)
                {
                    // Options come from the limit entry keyed "IEC61850_GOOSE_IN_Params_7"; each
                    // value's Name becomes the title and its Value text is parsed as the integer,
                    // so a non-numeric Value throws FormatException.
                    var enumWithValues = CzgConfig.LZGConfig.LimitsList["IEC61850_GOOSE_IN_Params_7"] as LzgLimitEnumWithValue;
                    if (enumWithValues != null)
                    {
                        return enumWithValues.Values
                            .Select(v => new ComboboxItemModel<int>
                            {
                                Title = v.Name,
                                Value = int.Parse(v.Value),
                            })
                            .ToList();
                    }
                }

                // Null when there is no configuration or the entry is not an
                // LzgLimitEnumWithValue; a new list is built on every read.
                return null;
            }
        }

        /// <summary>
        /// Does nothing; notifications come only from the setters and UpdateDataEntryCount.
        /// </summary>
        protected override void UpdateProperties()
        {
        }

        public void UpdateDataEntryCount()
        {
            NotifyPropertyChanged("DataEntryCount");
        }
    }
}
