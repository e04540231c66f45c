using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Arm4.View
{
    /// <summary>
    /// Вью для OUTGOOSE PACKETS.
    /// </summary>
    class Iec61850OutGooseViewModel : ItemListViewModel
    {
        /// <summary>
        /// Строит таблицу на основе исходящих GOOSE-пакетов.
        /// </summary>
        protected override void OnUpdate(CzgConfig2 config)
        {
            Items = new ObservableCollection<ItemViewModel>(
                config.Iec61850Settings.OutGooseSettings.PacketSettingsList.Select(p => new Iec61850OutGoosePacketViewModel(this, p)));
            UpdateAddEnabled();
        }

        /// <summary>
        /// Добавляет новый пакет: имя, AppID и индекс привязки даёт CreateAndAddOutGoosePacketSettings.
        /// </summary>
        public override void Add(object val)
        {
            if (CanAdd())
                Add(new Iec61850OutGoosePacketViewModel(this, MainViewModel.T200Static.Config.Iec61850Settings.OutGooseSettings.CreateAndAddOutGoosePacketSettings()));
        }

        /// <inheritdoc />
        public override bool CanAdd()
        {
            return MainViewModel.T200Static.Config.Iec61850Settings.OutGooseSettings.CanAddPacketSettings();
        }

        /// <summary>
        /// Удаляет выделенные пакеты из конфигурации, затем из таблицы.
        /// </summary>
        public override void Delete(List<ItemViewModel> removeItem)
        {
            var outSettings = MainViewModel.T200Static.Config.Iec61850Settings.OutGooseSettings;
            foreach (var item in removeItem.OfType<Iec61850OutGoosePacketViewModel>())
                outSettings.PacketSettingsList.Remove(item.Packet);
            base.Delete(removeItem);
            foreach (var item in Items.OfType<Iec61850OutGoosePacketViewModel>())
                item.UpdateName();
        }
    }
}
