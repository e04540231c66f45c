using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Список дочерних объектов.
    /// </summary>
    /// <typeparam name="TItem">Тип элемента списка.</typeparam>
    [Serializable]
    public class CzgChildObjectList<TItem> : CzgList<TItem>
        where TItem : CZGObject
    {
        #region Конструкторы

        public CzgChildObjectList(CZGObject owner)
            : base(owner)
        {
        }
        #endregion Конструкторы

        public override bool IsChanged
        {
            get
            {
                // The list counts as changed when any item has changed, as well as when its own
                // contents have changed.
                return this.Any(item => item.IsChanged) || base.IsChanged;
            }
        }

        /// <summary>
        /// Выполняет операцию отмены изменений с объектом, на которые не распространяются операции редактирования модели.
        /// </summary>
        protected internal override void DeclineChanges()
        {
            // The list's own contents are declined first, and then the items that remain are
            // declined.
            base.DeclineChanges();
            foreach (var item in this)
                item.DeclineChanges();
        }

        /// <summary>
        /// Сохраняет изменения объекта, на которые не распространяются операции редактирования модели.
        /// </summary>
        protected internal override void AcceptChanges()
        {
            base.AcceptChanges();
            foreach (var item in this)
                item.AcceptChanges();
        }

        /// <summary>
        /// Получает снимок состояния объекта.
        /// </summary>
        /// <returns>Снимок состояния.</returns>
        protected internal override CzgMemento GetMemento()
        {
            CzgChildObjectListMemento listMemento = new CzgChildObjectListMemento();
            // The list's own snapshot is wrapped, together with one snapshot per item in list
            // order.
            listMemento.BaseMemento = base.GetMemento();

            foreach (var item in this)
                listMemento.ItemMementoList.Add(item.GetMemento());

            return listMemento;
        }


        /// <summary>
        /// Восстанавливает объект из снимка состояния.
        /// </summary>
        /// <param name="memento">Снимок состояния.</param>
        protected internal override void RestoreFromMemento(CzgMemento memento)
        {
            CzgChildObjectListMemento listMemento = (CzgChildObjectListMemento)memento;

            base.RestoreFromMemento(listMemento.BaseMemento);

            // The snapshot must hold at least Count item entries; if the list grew after the
            // snapshot, this throws.
            for (int i = 0; i < Count; i++)
                this[i].RestoreFromMemento(listMemento.ItemMementoList[i]);
        }

        /// <summary>
        /// Возвращает список дочерних сущностей.
        /// </summary>
        public override List<CzgEntity> GetChildEntities()
        {
            List<CzgEntity> result = new List<CzgEntity>();

            // When the list itself has changed, the changed entries are reported along with their
            // children. Otherwise only the children of changed items are reported.
            if (base.IsChanged)
            {
                var list = GetСhanges();
                result.AddRange(list);

                foreach (var item in list)
                    result.AddRange(item.GetChildEntities());
            }
            else
                foreach (var item in this.Where(a => a.IsChanged))
                    result.AddRange(item.GetChildEntities());

            return result;

        }
        /// <summary>
        /// The list adds no level of its own to the path and returns the path of its owner.
        /// </summary>
        public virtual string GetPath()
        {
            if (Owner != null)
                return Owner.GetPath();
            else
                return string.Empty;

        }
    }
}
