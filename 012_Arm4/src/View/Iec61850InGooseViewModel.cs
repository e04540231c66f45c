/*
 * Shows the configuration's incoming GOOSE packet settings as a list of packet rows and keeps that
 * list in step with the configuration. OnUpdate rebuilds the rows from
 * InGooseSettings.PacketSettings. Add and Delete change that same collection through
 * MainViewModel.T200Static.Config first and then change the rows. Column setup is handed to
 * ColumnManager, and Dispose clears the rows, the selection and the columns.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;

namespace Arm4.View
{
    /// <summary>
    /// Вью для INGOOSE PACKETS.
    /// </summary>
    class Iec61850InGooseViewModel : ItemListViewModel
    {
        public bool DefaultValueColumnVisible { get; set; }
        public double DefaultValueColumnWhidth { get; set; }
        public bool ActiveColumnsFlag { get; set; }

        #region SelectedItem

        public override ItemViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                // The newly chosen row is refreshed through Update, and DeleteEnabled is raised
                // again so the delete command follows the selection; a null selection skips the
                // Update.
                OnPropertyChanged(() => SelectedItem);
                SelectedItem?.Update();
                OnPropertyChanged(() => DeleteEnabled);
            }
        }
        #endregion

        public List<InGoosePacketSettings> InGoosePacketSettingsCopyList = new List<InGoosePacketSettings>();

        public ColumnsInGoosePacketViewModel ColumnManager { get; } = new ColumnsInGoosePacketViewModel();

        public Iec61850InGooseViewModel()
        {
            DefaultValueColumnVisible = false;
            DefaultValueColumnWhidth = MainViewModel.T200Static.Config.CzgVersion >= (CZGVersion)"4.5.0.8" ? 230 : 130;
        }

        /// <summary>
        /// Строит таблицу на основе входящих GOOSE-пакетов.
        /// </summary>
        protected override void OnUpdate(CzgConfig2 config)
        {
            // Columns are set up from the same config before the rows are built from its packet
            // list.
            ColumnManager.InitColumn(config);
            Items = new ObservableCollection<ItemViewModel>(
                config.Iec61850Settings.InGooseSettings.PacketSettings.Select(p => new Iec61850InGoosePacketViewModel(this, p, null, false)));
            UpdateAddEnabled();
        }

        /// <summary>
        /// Добавляет новую запись.
        /// </summary>
        public override void Add(object val)
        {
            if (CanAdd())
            {
                InGooseSettings inSettings = MainViewModel.T200Static.Config.Iec61850Settings.InGooseSettings;
                // The packet is created by the in-GOOSE settings and appended to the
                // configuration's list, and only then wrapped in a row; when CanAdd is false
                // nothing changes.
                InGoosePacketSettings packetSettings = inSettings.CreateInGoosePacketSettings();
                inSettings.PacketSettings.Add(packetSettings);
                Add(new Iec61850InGoosePacketViewModel(this, packetSettings, null, false));
            }
        }

        /// <inheritdoc />
        public override bool CanAdd()
        {
            InGooseSettings inSettings = MainViewModel.T200Static.Config.Iec61850Settings.InGooseSettings;
            // A null packet list counts as unable to add.
            return inSettings.PacketSettings != null && inSettings.PacketSettings.CanAddPacketSettings();
        }

        /// <summary>
        /// Удаляет выделенные записи.
        /// </summary>
        public override void Delete(List<ItemViewModel> removeItem)
        {
            InGooseSettings inSettings = MainViewModel.T200Static.Config.Iec61850Settings.InGooseSettings;
            // Only packet rows remove a packet from the configuration, and they do so before
            // base.Delete removes the rows themselves.
            foreach (var item in removeItem.OfType<Iec61850InGoosePacketViewModel>())
            {
                inSettings.PacketSettings.RemovePacketSetting(item.Packet);
            }
            base.Delete(removeItem);
            // After removal, each remaining packet row recomputes its name through UpdateName.
            UpdateNames();
        }

        /// <summary>
        /// Обновляет имена пакетов в таблице.
        /// </summary>
        public void UpdateNames()
        {
            foreach (var item in Items.OfType<Iec61850InGoosePacketViewModel>())
            {
                item.UpdateName();
            }
        }

        /// <summary>
        /// Освобождает ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (Items != null)
            {
                // Each row is disposed before the collection is cleared and dropped.
                foreach (var el in Items)
                {
                    el.Dispose();
                }
                Items.Clear();
            }
            Items = null;
            SelectedItem = null;
            InGoosePacketSettingsCopyList = null;
            ColumnManager.Dispose();
        }
    }
}
