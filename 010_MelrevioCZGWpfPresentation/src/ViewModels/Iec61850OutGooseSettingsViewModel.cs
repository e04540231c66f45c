/*
 * Backs the page that edits outgoing IEC 61850 GOOSE packets. It wraps each packet-settings entry
 * of the loaded config in a list item and tracks which one is selected. The selected entry is
 * handed to a child editor, whose class is chosen from the config's CZG version when the view
 * model is built. The add and remove commands change the packet list through ExecuteCommand and
 * then call Update. Add and remove events on the packet list are hooked so that changes made
 * elsewhere also trigger Update, and UpdateProperties rebuilds the list and restores the
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGWpfPresentation.Commands;
using Melrevio.CZGWpfPresentation.Properties;
using Melrevio.CZGWpfPresentation.Views;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class Iec61850OutGooseSettingsViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Both command fields stay null until their property is first read. After that, the same
        /// DelegateCommand instance is returned on every read.
        /// </summary>
        private DelegateCommand _addOutGooseCommand;
        private DelegateCommand _removeSelectedOutGooseCommand;
        private int _currentRowIndex;
        private OutGooseListItem _currentOutGooseItem;

        #endregion Fields

        #region Properties


        public OutGoosePacketSettingsViewModel CurrentOutGoosePacketSettings { get; private set; }

        public Visibility AddCommandVisible => CzgConfig != null && CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.2" ? Visibility.Visible : Visibility.Hidden;

        /// <summary>
        /// When no editor exists, or the editor disallows editing, the result is Hidden. Otherwise
        /// remove visibility simply follows add visibility.
        /// </summary>
        public Visibility RemoveCommandVisible => CurrentOutGoosePacketSettings?.AllowedToEditOrRemove == true ? AddCommandVisible : Visibility.Hidden;

        public List<OutGooseListItem> OutGooseList { get; private set; }

        public int CurrentRowIndex
        {
            get { return _currentRowIndex; }
            set
            {
                _currentRowIndex = value;
                NotifyPropertyChanged("CurrentRowIndex");
            }
        }

        public OutGooseListItem CurrentOutGooseItem
        {
            get { return _currentOutGooseItem; }
            set
            {
                // The field is stored even when no editor exists. In that case the early return
                // skips both change notifications.
                _currentOutGooseItem = value;

                if (CurrentOutGoosePacketSettings == null) return;

                // Clearing the selection hands null to the editor, so the editor shows no packet.
                CurrentOutGoosePacketSettings.GoosePacketSettings = _currentOutGooseItem?.OutGoosePacketSettings;

                NotifyPropertyChanged("CurrentOutGooseItem");
                NotifyPropertyChanged("RemoveCommandVisible");
            }
        }

        #region Команды

        /// <summary>
        /// Title is copied from the packet when the item is built. A renamed packet only shows its
        /// new title after the next rebuild in UpdateProperties.
        /// </summary>
        public class OutGooseListItem
        {
            public string Title { get; set; }

            public int Index { get; set; }

            public OutGoosePacketSettings OutGoosePacketSettings { get; set; }
        }
        /// <summary>
        /// Update runs after every execution, so the list and the selection are rebuilt from the
        /// config right away.
        /// </summary>
        public ICommand AddOutGooseCommand => _addOutGooseCommand ??
                                          (_addOutGooseCommand =
                                              new DelegateCommand(() =>
                                              {
                                                  ExecuteAddOutGooseCommand();
                                                  Update();
                                              }, GetAddOutGooseCommandEnabled));

        public ICommand RemoveSelectedOutGooseCommand => _removeSelectedOutGooseCommand ??
                                          (_removeSelectedOutGooseCommand =
                                              new DelegateCommand(() =>
                                              {
                                                  ExecuteRemoveSelectedOutGooseCommand();
                                                  Update();
                                              }, GetRemoveSelectedOutGooseCommandEnabled));

        #endregion Команды

        #endregion Properties
        
        #region Constructors

        /// <summary>
        /// CzgConfig is not set on this path, so OnCreate creates no editor and
        /// CurrentOutGoosePacketSettings stays null.
        /// </summary>
        public Iec61850OutGooseSettingsViewModel()
        {
            OnCreate();
        }

        public Iec61850OutGooseSettingsViewModel(CzgConfig2 config)
        {
            CzgConfig = config;

            OnCreate();
        }

        private void OnCreate()
        {
            ViewName = Resources.Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Исходящие_сообщения_GOOSE;
            ViewDescription = Resources.Iec61850OutGooseSettingsViewModel_Iec61850OutGooseSettingsViewModel_Конфигурирование_исходящих_сообщений_GOOSE_для_IEC61850;
            ViewImageFileName = "goose1.png";

            if (CzgConfig != null)
            {
                if (CzgConfig.CzgVersion >= (CZGVersion)"4.5.1.1" && CzgConfig.CzgVersion != (CZGVersion)"5.0.0.0" && CzgConfig.CzgVersion != (CZGVersion)"5.0.0.1")
                {
                    CurrentOutGoosePacketSettings = new OutGoosePacketSettingsViewModel_4511(CzgConfig);
                }
                else if (CzgConfig.CzgVersion >= (CZGVersion)"5.0.0.1")
                {
                    CurrentOutGoosePacketSettings = new OutGoosePacketSettingsViewModel_5001(CzgConfig);
                }
                else if (CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.9")
                {
                    CurrentOutGoosePacketSettings = new OutGoosePacketSettingsViewModel_4509(CzgConfig);
                }
                else if (CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.7")
                {
                    CurrentOutGoosePacketSettings = new OutGoosePacketSettingsViewModel_4507(CzgConfig);
                }
                else if (CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.2")
                {
                    CurrentOutGoosePacketSettings = new OutGoosePacketSettingsViewModel_4502(CzgConfig);
                }
                else
                {
                    CurrentOutGoosePacketSettings = new OutGoosePacketSettingsViewModel(CzgConfig);
                }

                AddChild(CurrentOutGoosePacketSettings);
            }
        }

        #endregion Constructors

        #region Methods

        private bool GetAddOutGooseCommandEnabled()
        {
            // The command is disabled while updating or when any link of the settings chain is
            // null. The final decision comes from CanAddPacketSettings.
            return CzgConfig != null && !IsUpdating &&
                    CzgConfig.Iec61850Settings != null &&
                    CzgConfig.Iec61850Settings.OutGooseSettings != null &&
                    CzgConfig.Iec61850Settings.OutGooseSettings.CanAddPacketSettings();
        }

        private void ExecuteAddOutGooseCommand()
        {
            // The action's return value is the packet settings created and added to the list.
            ExecuteCommand(Common.Properties.Resources.AddOutGooseCommand)
                .WithArguments(CzgConfig.Iec61850Settings.OutGooseSettings)
                .Action(outGooseSettings =>
                {
                    return outGooseSettings.CreateAndAddOutGoosePacketSettings();
                });
        }
        private bool GetRemoveSelectedOutGooseCommandEnabled()
        {
            // A selection is required, and the version floor matches AddCommandVisible. The
            // editor's AllowedToEditOrRemove flag is not checked here.
            return CurrentOutGooseItem != null && CzgConfig != null && !IsUpdating && CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.2";
        }

        private void ExecuteRemoveSelectedOutGooseCommand()
        {
            ExecuteCommand(Common.Properties.Resources.RemoveSelectedOutGooseCommand)
                .WithArguments(
                    new
                    {
                        outGooseSettings = CzgConfig.Iec61850Settings.OutGooseSettings,
                        removingOutGoosePacketSettings = CurrentOutGooseItem.OutGoosePacketSettings
                    })
                .Action(args => args.outGooseSettings.PacketSettingsList.Remove(args.removingOutGoosePacketSettings));

            // This runs after the command chain returns, outside the action, and after every
            // execution.
            CzgConfig.EthernetProtocols.CorrectOutGooseCounter();
        }

        protected override void UpdateProperties()
        {
            base.UpdateProperties();

            // Without IEC 61850 settings, the previous list and selection are left untouched.
            if (CzgConfig.Iec61850Settings == null) return;

            var outGoosePacketSettings = CzgConfig.Iec61850Settings.OutGooseSettings;

            // Items are built one per packet in list order, so an item's Index equals its position
            // in both PacketSettingsList and OutGooseList.
            OutGooseList = Enumerable.Range(0, outGoosePacketSettings.PacketSettingsList.Count).Select(outGooseIndex =>
                new OutGooseListItem
                {
                    Index = outGooseIndex,
                    Title = outGoosePacketSettings.PacketSettingsList[outGooseIndex].Title,
                    OutGoosePacketSettings = outGoosePacketSettings.PacketSettingsList[outGooseIndex]
                })
                .ToList();

            // Gives the packet behind the current item, or null when nothing is selected.
            var tempSelectedItem = CurrentOutGooseItem.Maybe(x => x.OutGoosePacketSettings, null);
            // The list items are new objects, so the selection is reassigned by position. Example:
            // the packet selected at index 2 of three, after index 0 is removed, sits at index 1
            // and OutGooseList[1] is chosen. If the selected packet is gone, the first item is
            // chosen, or null when the list is empty.
            CurrentOutGooseItem = tempSelectedItem.In(outGoosePacketSettings.PacketSettingsList) ? OutGooseList[outGoosePacketSettings.PacketSettingsList.IndexOf(tempSelectedItem)] : OutGooseList.FirstOrDefault();
        }

        #endregion Methods

        #region Обработчики событий

        protected override void WireCzgEvents(CzgConfig2 czgConfig)
        {
            base.WireCzgEvents(czgConfig);

            var outGooseList = czgConfig?.Iec61850Settings?.OutGooseSettings?.PacketSettingsList;

            if (outGooseList == null) return;

            // Unsubscribing first keeps repeated wiring from attaching the handler twice.
            outGooseList.RemovePacketSettingEventHandler -= PacketSettingsListOnRemovePacketSettingEventHandler;
            outGooseList.RemovePacketSettingEventHandler += PacketSettingsListOnRemovePacketSettingEventHandler;

            // The add event uses the same handler as the remove event, so both end in Update.
            outGooseList.AddPacketSettingEventHandler -= PacketSettingsListOnRemovePacketSettingEventHandler;
            outGooseList.AddPacketSettingEventHandler += PacketSettingsListOnRemovePacketSettingEventHandler;
        }

        protected override void UnwireCzgEvents(CzgConfig2 czgConfig)
        {
            base.UnwireCzgEvents(czgConfig);

            var outGooseList = czgConfig?.Iec61850Settings?.OutGooseSettings?.PacketSettingsList;

            if (outGooseList == null) return;
            
            // Both events are detached from the same handler they were wired with.
            outGooseList.RemovePacketSettingEventHandler -= PacketSettingsListOnRemovePacketSettingEventHandler;    
            outGooseList.AddPacketSettingEventHandler -= PacketSettingsListOnRemovePacketSettingEventHandler;
        }
        /// <summary>
        /// Both the add and the remove events route here, whatever the event's argument carries.
        /// </summary>
        private void PacketSettingsListOnRemovePacketSettingEventHandler(object sender, CzgObjectEventArgs<OutGoosePacketSettings> e)
        {
            Update();
        }

        #endregion Обработчики событий
    }
}
