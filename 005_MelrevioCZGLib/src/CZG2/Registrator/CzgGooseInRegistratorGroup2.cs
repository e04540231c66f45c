using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;
namespace Melrevio.CZGLib.CZG2.Registrator {
    using Syrotec.AltFXtension;

    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG.Registrator;
    using Melrevio.CZGLib.CZG2.Iec61850;
    using Melrevio.CZGLib.LZG.Registrator;
    using Melrevio.CZGLib.Properties;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Группа входных GOOSE сообщений регистратора.
    /// </summary>
    [Serializable]
    public class CzgGooseInRegistratorGroup2 : CzgRegistratorGroup2 {
        #region private fields

        /// <summary>
        /// Параметры входных GOOSE сообщений.
        /// </summary>
        private InGooseSettings _InGooseSettings;

        /// <summary>
        /// Список элементов входных GOOSE сообщений собранный из настроек пакетов.
        /// </summary>
        private List<InGoosePacketDataEntry> DataEntryList {
            // With no GOOSE settings the list is empty, so Mask32Count drops to 0; otherwise it is
            // rebuilt from every packet's entries on each read, so the result is a fresh copy and
            // is never cached.
            get {
                if (_InGooseSettings == null)
                    return new List<InGoosePacketDataEntry>();
                else
                    return _InGooseSettings.PacketSettings.SelectMany(x => x.DataEntries).ToList();
            }
        }
        #endregion

        #region public properties
        /// <summary>
        /// Возвращает название группы GOOSE сообщений.
        /// </summary>
        public override string Title => Resources.GOOSE_In;

        /// <summary>
        /// Возвращает размер группы регистрируемых входных GOOSE сообщений,
        /// выраженный в количестве 32-х разрядных масок.
        /// </summary>
        public override int Mask32Count {
            get {
                // количество сигналов разделённое на 16, затем округлить наибольшее,
                // для того чтобы получить количество слов, затем разделить на 2
                // чтобы получить количество двойных слов
                int wordCount = (int)Math.Ceiling(DataEntryList.Count / 16.0);
                // Worked example: 40 entries give 3 words of 16 bits, and ceil(3 / 2) = 2 masks.
                // This counts every entry, including types the group never registers, so it can be
                // larger than the base count over EventCount.
                return (int)Math.Ceiling(wordCount / 2.0);
            }
        }
        #endregion

        #region constructors

        /// <summary>
        /// Создаёт экземпляр входных GOOSE сообщений регистратора.
        /// </summary>
        /// <param name="owner">Объект регистратор настроек конфигурации ИЭД.</param>
        /// <param name="lzgRegGroup">ЛЗГ-конфиг группа регистратора.</param>
        /// <param name="inGooseSettings">Настройки входных GOOSE сообщений.</param>
        public CzgGooseInRegistratorGroup2(CzgRegistrator2 owner, LZGRegistratorGroup lzgRegGroup, InGooseSettings inGooseSettings)
            : base(owner, lzgRegGroup) {
            // настройки GOOSE
            _InGooseSettings = inGooseSettings ?? throw new ArgumentNullException("inGooseSettings");
            // подписываемся на события удаления и добавления пакетов
            _InGooseSettings.PacketSettings.RemovePacketSettingEventHandler += PacketSettingRemoved;
            // Handlers are added only once here, for packets that exist now; later packets get
            // theirs in PacketSettingAdded, and removed packets lose theirs in
            // PacketSettingRemoved.
            _InGooseSettings.PacketSettings.AddPacketSettingEventHandler += PacketSettingAdded;
            // подписка на события элементов входных GOOSE сообщений
            _InGooseSettings.PacketSettings.ToList().ForEach(x => {
                x.DataEntries.AddDataEntryHandler += DataEntryAdded;
                x.DataEntries.RemoveDataEntryHandler += DataEntryRemoved;
                x.DataEntries.ChangedDataEntryHandler += DataEntryMoved;
                x.DataEntries.RenameDataEntryHandler += RenameDataEntryHandler;
            });
        }
        #endregion

        #region private methods

        /// <summary>
        /// Вызывается при удалении пакета из входных GOOSE сообщений контроллера.
        /// </summary>
        /// <param name="sender">Объект вызвавший событие.</param>
        /// <param name="e">Аргументы обработчика события.</param>
        private void PacketSettingRemoved(object sender, CzgElementEventArgs<InGoosePacketSettings> e) {
            // Unsubscribe first, so that edits made later to a packet no longer in the settings do
            // not reach this group.
            e.Element.DataEntries.AddDataEntryHandler -= DataEntryAdded;
            e.Element.DataEntries.RemoveDataEntryHandler -= DataEntryRemoved;
            e.Element.DataEntries.ChangedDataEntryHandler -= DataEntryMoved;
            e.Element.DataEntries.RenameDataEntryHandler -= RenameDataEntryHandler;

            // The whole batch of removals raises a single group change notice when EndUpdate runs,
            // not one notice per event.
            BeginUpdate();
            try {
                // удаляем все регистр. события связанные с элементами данных удаляемого пакета
                var dataEntries = e.Element.DataEntries.ToList();
                dataEntries.ForEach(de => {
                    // Each entry matches at most one event; entries that were never registered,
                    // such as unsupported types, have no event and are skipped.
                    CzgGooseInRegistratorEvent2 regEvent = RegistratorEvents.OfType<CzgGooseInRegistratorEvent2>().FirstOrDefault(x => x.DataEntry == de);
                    if (regEvent != null) {
                        RemoveRegistratorEvent(regEvent);
                        // Clears the entry's back link to the event once the event has left the
                        // group.
                        de.RegistratratorEvent = null;
                    }
                });
            }
            finally {
                // EndUpdate raises the change notice even when no event was removed, and even when
                // the loop throws.
                EndUpdate();
            }
        }

        /// <summary>
        /// Вызывается при добавлении пакета входящих GOOSE сообщений контроллера.
        /// </summary>
        /// <param name="sender">Объект вызвавший событие.</param>
        /// <param name="e">Аргументы обработчика события.</param>
        private void PacketSettingAdded(object sender, CzgElementEventArgs<InGoosePacketSettings> e) {
            // подписка на события
            e.Element.DataEntries.AddDataEntryHandler += DataEntryAdded;
            e.Element.DataEntries.RemoveDataEntryHandler += DataEntryRemoved;
            e.Element.DataEntries.ChangedDataEntryHandler += DataEntryMoved;
            e.Element.DataEntries.RenameDataEntryHandler += RenameDataEntryHandler;

            // During import, new packets are only subscribed to; their events are expected to come
            // from the loaded configuration rather than be created here.
            if (e.Element.Owner.IsInImport)
                return;
            BeginUpdate();
            try {
                // добавляем регистр. события связанные с элементами данных добавляемого пакета
                var dataEntries = e.Element.DataEntries.ToList();
                // Only entries whose data type the recorder accepts get an event, and each new one
                // starts with registration switched on.
                dataEntries.Where(x => x.IsRegDataTypeEnabled).Each(de => {
                    // IndexInGoose is -1 or past the end when the entry has no usable position,
                    // and then the event is appended. Entries are inserted one after another, so
                    // earlier inserts move later positions.
                    int indexReg = de.IndexInGoose;
                    int count = RegistratorEvents.Count();
                    if ((indexReg == -1) || (indexReg >= count))
                        indexReg = count;
                    var regEvent = new CzgGooseInRegistratorEvent2(this, de);
                    regEvent.RegistrationState.SetRegistration(true);
                    InsertRegistratorEvent(indexReg, regEvent);
                });
            }
            finally {
                // One change notice covers the whole packet.
                EndUpdate();
            }
        }

        /// <summary>
        /// Вызывается при удалении элемента входного пакета GOOSE сообщений контроллера.
        /// </summary>
        /// <param name="sender">Объект вызвавший событие.</param>
        /// <param name="e">Аргументы обработчика события.</param>
        private void DataEntryRemoved(object sender, CzgElementEventArgs<InGoosePacketDataEntry> e) {
            BeginUpdate();
            try {
                // Looks the event up through the group's own enumeration, not through
                // RegistratorEvents as PacketSettingRemoved does.
                var regEvent = this.OfType<CzgGooseInRegistratorEvent2>().FirstOrDefault(x => x.DataEntry == e.Element);
                if (regEvent != null) {
                    RemoveRegistratorEvent(regEvent);
                    e.Element.RegistratratorEvent = null;
                }
            }
            finally {
                EndUpdate();
            }
        }

        /// <summary>
        /// Вызывается при добавлении элемента входного пакета GOOSE сообщений в контроллере.
        /// </summary>
        /// <param name="sender">Объект вызвавший событие.</param>
        /// <param name="e">Аргументы обработчика события.</param>
        private void DataEntryAdded(object sender, CzgElementEventArgs<InGoosePacketDataEntry> e) {
            // обработка смены типа
            e.Element.ChangedDataTypeHandler -= DataEntryTypeChanged;
            // Removing the handler before adding it keeps exactly one subscription, even if the
            // same entry is reported as added more than once.
            e.Element.ChangedDataTypeHandler += DataEntryTypeChanged;
            // для регистратора не подходят многие типы GOOSE элементов
            if (e.Element.DataType.In(new[] {InGoosePacketDataEntryType.@float,
                InGoosePacketDataEntryType.quality,
                InGoosePacketDataEntryType.timestamp,
                InGoosePacketDataEntryType.none}))
                return;
            // The type subscription above is kept even for excluded types, so a later change to an
            // accepted type can still add the entry through DataEntryTypeChanged.
            BeginUpdate();
            try {
                // Same position rule as for a new packet: an unknown or out-of-range IndexInGoose
                // appends at the end.
                int index = e.Element.IndexInGoose;
                var count = RegistratorEvents.Count();
                if ((index == -1) || (index >= count))
                    index = RegistratorEvents.Count();


                // This handler does not look for an existing event first; DataEntryTypeChanged
                // checks for that before it calls in.
                var regEvent = new CzgGooseInRegistratorEvent2(this, e.Element);
                regEvent.RegistrationState.SetRegistration(true);
                InsertRegistratorEvent(index, regEvent);
            }
            finally {
                EndUpdate();
            }
        }

        /// <summary>
        /// Вызывается при смене типа элемента входного пакета GOOSE сообщений
        /// контроллера.
        /// </summary>
        /// <param name="sender">Объект вызвавший событие.</param>
        /// <param name="e">Аргументы обработчика события.</param>
        private void DataEntryTypeChanged(object sender, CzgDataEntryChangedTypeEventArgs e) {
            // проверяем, находится ли данный сигнал в группе
            bool exist = RegistratorEvents.Any(x => {
                // Other event types in the group never match; only GOOSE input events are compared
                // by their entry.
                var tmp = x as CzgGooseInRegistratorEvent2;
                return tmp is CzgGooseInRegistratorEvent2 regEvent && regEvent.DataEntry == e.DataEntry;
            });

            // если тип элемента данных изменен на доступный для регистрации и 
            // он не находится в группе, то добавляем
            if (e.DataEntry.IsRegDataTypeEnabled && !exist)
                DataEntryAdded(sender, new CzgElementEventArgs<InGoosePacketDataEntry>(e.DataEntry));

            // если тип элемента данных изменен на недоступный для регистрации и 
            // он находится в группе, то удаляем
            if ((!e.DataEntry.IsRegDataTypeEnabled) && exist)
                DataEntryRemoved(sender, new CzgElementEventArgs<InGoosePacketDataEntry>(e.DataEntry));
        }

        /// <summary>
        /// Вызывается при перемещении под номером элемента входного пакета 
        /// GOOSE сообщений контроллера.
        /// </summary>
        /// <param name="sender">Объект вызвавший событие.</param>
        /// <param name="e">Аргументы обработчика события.</param>
        private void DataEntryMoved(object sender, CzgElementEventArgs<InGoosePacketDataEntry> e) {
            // Entries that have no event in this group are ignored, and then no change notice is
            // raised.
            var regEvent = this.OfType<CzgGooseInRegistratorEvent2>().FirstOrDefault(x => x.DataEntry == e.Element);
            if (regEvent == null)
                return;

            BeginUpdate();
            try {
                // отсортировываем список по индексу входящего GOOSE
                // (см. CompareGroups)
                _registratorEvents.Sort(CompareGroups);
            }
            finally {
                EndUpdate();
            }
        }

        /// <summary>
        /// Вызывается при переименовании элемента входного пакета 
        /// GOOSE сообщений контроллера.
        /// </summary>
        /// <param name="sender">Объект вызвавший событие.</param>
        /// <param name="e">Аргументы обработчика события.</param>
        private void RenameDataEntryHandler(object sender, CzgElementEventArgs<InGoosePacketDataEntry> e) {
            // Only a registered entry is refreshed; OnUpdate is expected to pick up the new name,
            // and the change notice is raised once, in EndUpdate.
            var regEvent = this.OfType<CzgGooseInRegistratorEvent2>().FirstOrDefault(x => x.DataEntry == e.Element);
            if (regEvent == null)
                return;

            BeginUpdate();
            try {
                regEvent.OnUpdate();
            }
            finally {
                EndUpdate();
            }
        }

        /// <summary>
        /// Сравнивает два события по индексу входящего GOOSE.
        /// </summary>
        /// <param name="x">Первое событие.</param>
        /// <param name="y">Второе событие.</param>
        private static int CompareGroups(ICZGRegistratorEvent x, ICZGRegistratorEvent y) {
            // This is a direct cast, so any element that is not a CzgGooseInRegistratorEvent2
            // throws InvalidCastException while sorting.
            CzgGooseInRegistratorEvent2 tmpX = (CzgGooseInRegistratorEvent2)x;
            CzgGooseInRegistratorEvent2 tmpY = (CzgGooseInRegistratorEvent2)y;

            // Equal IndexInGoose values compare as 0, and List.Sort is not stable, so such events
            // may end up in either order.
            if (tmpX.DataEntry.IndexInGoose == tmpY.DataEntry.IndexInGoose)
                return 0;
            else if (tmpX.DataEntry.IndexInGoose > tmpY.DataEntry.IndexInGoose)
                return 1;
            else
                return -1;
        }
        #endregion

        #region public methods

        /// <summary>
        /// Возвращает путь до данной группы для использования в генераторе 
        /// и математических выражениях.
        /// </summary>
        /// <returns>Путь до данной группы.</returns>
        public override string GetPath() {
            // The invariant culture keeps the path text the same on every machine locale.
            return string.Format(CultureInfo.InvariantCulture, Resources.EventRecorderGroup, Title);
        }
        #endregion
    }
}
