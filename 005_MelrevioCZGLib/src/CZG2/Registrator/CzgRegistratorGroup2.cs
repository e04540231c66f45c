namespace Melrevio.CZGLib.CZG2.Registrator {
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Melrevio.CZGLib.CZG.Registrator;
    using Melrevio.CZGLib.LZG.Registrator;
    using System.Collections.Generic;

    /// <summary>
    /// Представляет базовый класс группы регистрируемых событий для работы с последовательной связью.
    /// </summary>
    [System.Serializable]
    public class CzgRegistratorGroup2 : CZGRegistratorGroup {
        #region private fields

        /// <summary>
        /// Список регистрируемых событий, упорядоченный по битовому индексу события.
        /// </summary>
        protected readonly CzgChildObjectList<CzgRegistratorEvent2> _registratorEvents;
        #endregion

        #region public properties

        /// <summary>
        /// Количество всех регистрируемых событий.
        /// </summary>
        public override int EventCount {
            // Every event counts as enabled, so the "enabled" members below return the same values
            // as the plain ones.
            get { return _registratorEvents.Count; }
        }

        /// <summary>
        /// Список всех регистрируемых событий.
        /// </summary>
        public override IEnumerable<ICZGRegistratorEvent> RegistratorEvents {
            get { return _registratorEvents; }
        }

        /// <summary>
        /// Количество доступных регистрируемых событий.
        /// </summary>
        public override int EnabledRegistratorEventsCount {
            get { return _registratorEvents.Count; }
        }

        /// <summary>
        /// Список доступных регистрируемых событий.
        /// </summary>
        public override IEnumerable<ICZGRegistratorEvent> EnabledRegistratorEvents {
            get { return _registratorEvents; }
        }

        /// <summary>
        /// Регистратор.
        /// </summary>
        public new CzgRegistrator2 Owner {
            // This is a direct cast: the group assumes its owner is always a CzgRegistrator2.
            get { return (CzgRegistrator2)base.Owner; }
        }

        /// <summary>
        /// Возвращает размер группы регистрируемых событий 
        /// выраженный в количестве 32-х разрядных масок.
        /// </summary>
        public override int Mask32Count {
            // One 32-bit mask per started block of 32 events: 0 events give 0 masks, 32 give 1, 33
            // give 2.
            get {
                int mask32Count = EventCount / 32;
                int module32 = EventCount % 32 == 0 ? 0 : 1;
                return mask32Count + module32;
            }
        }
        #endregion

        #region constructors

        /// <summary>
        /// Создаёт экземпляр группы регистрируемых событий для работы с последовательной связью.
        /// </summary>
        /// <param name="owner">Объект регистратор настроек конфигурации ИЭД.</param>
        /// <param name="lzgRegistratorGroup">ЛЗГ-конфиг группа регистратора для получения имени.</param>
        public CzgRegistratorGroup2(CzgRegistrator2 owner, LZGRegistratorGroup lzgRegistratorGroup)
            : base(owner, lzgRegistratorGroup) {
            // The list is registered as a child entity so that it is handled along with the
            // group's other child entities.
            RegisterChildEntities(new CzgEntity[] { _registratorEvents = new CzgChildObjectList<CzgRegistratorEvent2>(this) });
        }
        #endregion

        #region private fields

        /// <summary>
        /// Производит запуск или останов вызова события <see cref="CZG.CzgConfigBase.OnRegistratorGroupEventsChanged(CZG.Registrator.CZGRegistratorGroup)"/>.
        /// </summary>
        private bool _changeEventsRaisingEnabled = true;
        #endregion

        #region private methods

        /// <summary>
        /// Производит остановку вызова события <see cref="CZG.CzgConfigBase.OnRegistratorGroupEventsChanged(CZG.Registrator.CZGRegistratorGroup)"/> для того чтобы оно не вызывалось в
        /// начале операции добавления, удаления и т. д.
        /// </summary>
        protected void BeginUpdate() {
            // This is a plain flag, not a counter, so nested Begin/End pairs are not supported:
            // the first EndUpdate turns notices back on and raises one.
            _changeEventsRaisingEnabled = false;
        }

        /// <summary>
        /// Производит запуск вызова события <see cref="CZG.CzgConfigBase.OnRegistratorGroupEventsChanged(CZG.Registrator.CZGRegistratorGroup)"/> и
        /// вызывает его. Используется в паре с <see cref="BeginUpdate"/>.
        /// </summary>
        protected void EndUpdate() {
            _changeEventsRaisingEnabled = true;
            // Raised without condition, so every EndUpdate sends exactly one notice, even when
            // nothing changed.
            Owner.OnRegistratorGroupEventsChanged(this);
        }

        /// <summary>
        /// Вставляет регистрируемое событие по указанному индексу.
        /// </summary>
        /// <param name="index">Индекс вставки при нумерации внутри группы.</param>
        /// <param name="regEvent">Регистрируемое событие.</param>      
        protected void InsertRegistratorEvent(int index, CzgRegistratorEvent2 regEvent) {
            // A negative index is ignored without any error. An index past Count is not checked
            // here and is left to the list's Insert.
            if (index < 0) {
                return;
            }

            _registratorEvents.Insert(index, regEvent);

            if (_changeEventsRaisingEnabled) {
                Owner.OnRegistratorGroupEventsChanged(this);
            }
        }

        /// <summary>
        /// Добавляет регистрируемое событие.
        /// </summary>
        /// <param name="regEvent">Регистрируемое событие.</param>
        protected void AddRegistratorEvent(CzgRegistratorEvent2 regEvent) {
            _registratorEvents.Add(regEvent);

            if (_changeEventsRaisingEnabled) {
                Owner.OnRegistratorGroupEventsChanged(this);
            }
        }

        /// <summary>
        /// Удаляет регистрируемое событие.
        /// </summary>
        /// <param name="regEvent">Удаляемое регистрируемое событие.</param>
        protected void RemoveRegistratorEvent(CzgRegistratorEvent2 regEvent) {
            _registratorEvents.Remove(regEvent);

            if (_changeEventsRaisingEnabled) {
                Owner.OnRegistratorGroupEventsChanged(this);
            }
        }

        /// <summary>
        /// Перемещает регистрируемое событие в указанную позицию.
        /// </summary>
        /// <param name="index">Позиция перемещения.</param>
        /// <param name="regEvent">Перемещаемое регистрируемое событие.</param>
        protected void MoveRegistratorEventTo(int index, CzgRegistratorEvent2 regEvent) {
            // Returns without a notice when the event is already in that position or the index is
            // negative. Removing first shifts the later items, so the index refers to the list
            // without the event.
            if (index < 0 || _registratorEvents.IndexOf(regEvent) == index) {
                return;
            }

            _registratorEvents.Remove(regEvent);
            _registratorEvents.Insert(index, regEvent);

            if (_changeEventsRaisingEnabled) {
                Owner.OnRegistratorGroupEventsChanged(this);
            }
        }

        /// <summary>
        /// Заменяет регистрируемое событие.
        /// </summary>
        /// <param name="index">Номер заменяемого регистрируемого события.</param>
        /// <param name="regEvent">Регистрируемое событие, которым происходит замена.</param>
        protected void ReplaceRegistratorEvent(int index, CzgRegistratorEvent2 regEvent) {
            // An out-of-range index is ignored. Otherwise the change happens in two steps and can
            // raise two notices when notices are not suspended.
            if (index < 0 || index >= this.EventCount) {
                return;
            }

            this.RemoveRegistratorEvent(this._registratorEvents[index]);
            this.InsertRegistratorEvent(index, regEvent);
        }
        #endregion

        #region internal methods

        /// <summary>
        /// An event's bit in the 32-bit masks is its position in the list; inserting, removing or
        /// sorting shifts the bits of every later event.
        /// </summary>
        internal virtual int BitIndexOf(CzgRegistratorEvent2 item) {
            return _registratorEvents.IndexOf(item);
        }
        #endregion

        #region public methods

        /// <summary>
        /// Получает регистрируемое событие по индексу.
        /// </summary>
        /// <param name="index">Индекс регистрируемого события.</param>
        /// <returns>Регистрируемое событие.</returns>
        public override ICZGRegistratorEvent GetRegistratorEvent(int index) {
            return _registratorEvents[index];
        }

        /// <summary>
        /// Получает доступное регистрируемое событие по индексу.
        /// </summary>
        /// <param name="index">Индекс регистрируемого события.</param>
        /// <returns>Регистрируемое событие.</returns>
        public override ICZGRegistratorEvent GetEnabledRegistratorEvent(int index) {
            return GetRegistratorEvent(index);
        }
        #endregion

        #region protected methods

        /// <summary>
        /// Вызывается при изменении имени регистрируемых событий.
        /// </summary>
        /// <param name="regEvent">Регистрируемое событие.</param>
        internal virtual void OnRegistratorEventNameChanged(CzgRegistratorEvent2 regEvent) {
            if (_changeEventsRaisingEnabled) {
                Owner.OnRegistratorGroupEventsChanged(this);
            }
        }
        #endregion
    }
}
