using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Threading;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Класс базового объекта конфигурации устройства
    /// </summary>
    [Serializable]
    public abstract class CZGObject : CzgEntity, ICZGOwner
    {
        #region Properties

        /// <summary>
        /// Параметр названия сущности.
        /// </summary>
        public ICzgParameter<string> Name_Param { get; private set; }

        /// <summary>
        /// Название сущности.
        /// </summary>
        public virtual string Name
        {
            // The value is held in a registered child parameter, so it takes part in accept,
            // decline and snapshots.
            get { return GetCzgParameterValue(Name_Param); }
            set { SetCzgParameterValue(Name_Param, value); }
        }

        /// <summary>
        /// Признак изменения объекта
        /// </summary>
        private bool m_Changed;

        /// <summary>
        /// Параметры-заглушки.
        /// </summary>
        private Dictionary<int, string> m_StubParms;

        /// <summary>
        /// Признак наличия параметров-заглушек.
        /// </summary>
        internal bool StubParmsExists
        {
            get { return m_StubParms != null; }
        }

        /// <summary>
        /// Параметры-заглушки.
        /// </summary>
        internal IDictionary<int, string> StubParms
        {
            get
            {
                // The dictionary is created lazily, so StubParmsExists stays false until StubParms
                // is first read.
                if (m_StubParms == null)
                    m_StubParms = new Dictionary<int, string>();
                return m_StubParms;
            }
        }

        #endregion

        /// <summary>
        /// Запись изменений.
        /// </summary>
        protected internal override void AcceptChanges()
        {
            // Children are accepted first, then this object's own flag is cleared. Both are needed
            // for IsChanged to become false.
            foreach (var childEntity in m_ChildEntities)
                childEntity.AcceptChanges();

            m_Changed = false;
        }

        /// <summary>
        /// Отмена изменений.
        /// </summary>
        protected internal override void DeclineChanges()
        {
            // This object's own m_Changed flag is left as it is; only the children are declined.
            foreach (var childEntity in m_ChildEntities)
                childEntity.DeclineChanges();
        }

        /// <summary>
        /// Признак изменения
        /// </summary>
        public override bool IsChanged
        {
            get
            {
                return ((m_Changed || m_ChildEntities.Any(item => item.IsChanged)));
            }
        }

        /// <summary>
        /// Маркируем измененным.
        /// </summary>
        protected void MarkChanged()
        {
            m_Changed = true;
        }

        #region Конструкторы

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="owner">Владелец объекта</param>
        protected CZGObject(CZGObject owner)
        {
            Owner = owner;

            // Name_Param is the first child registered, so its position in memento lists stays
            // fixed.
            Name_Param = CreateCzgParameter(String.Empty, OnNameChanged);
        }

        #endregion Конструкторы

        #region CzgEntity

        #region Методы

        /// <summary>
        /// Регистрация дочерних сущностей, для которых делаются записи/отмены изменений
        /// </summary>
        /// <param name="childEntities"></param>
        protected void RegisterChildEntities(params CzgEntity[] childEntities)
        {
            RegisterChildEntitiesCollection(childEntities);
        }

        /// <summary>
        /// Регистрация дочерних сущностей, для которых делаются записи/отмены изменений.
        /// </summary>
        /// <param name="childEntities">Список сущностей.</param>
        protected void RegisterChildEntitiesCollection(IEnumerable<CzgEntity> childEntities)
        {
            foreach (var entity in childEntities)
                RegisterChildEntity(entity);
        }

        /// <summary>
        /// Регистрация дочерней сущности, для которой делаются записи/отмены изменений.
        /// </summary>
        /// <param name="childEntity"></param>
        protected void RegisterChildEntity(CzgEntity childEntity)
        {
            m_ChildEntities.Add(childEntity);
        }

        /// <summary>
        /// Снятие регистрации дочерней сущности, для которой делаются записи/отмены изменений.
        /// </summary>
        /// <param name="childEntity">Дочерняя сущность</param>
        protected void UnregisterChildEntity(CzgEntity childEntity)
        {
            m_ChildEntities.Remove(childEntity);
        }

        /// <summary>
        /// Clear the component.
        /// </summary>
        public virtual void ClearAll()
        {
        }

        /// <summary>
        /// Создание снимка состояния
        /// </summary>
        /// <returns>Снимок состояния</returns>
        protected internal sealed override CzgMemento GetMemento()
        {
            var itemMemento = new CzgObjectMemento(this);
            // Child snapshots are stored in the order in which the children were registered;
            // RestoreFromMemento depends on the same order.
            itemMemento.ChildEntityMementoList.AddRange(m_ChildEntities.Select(item => item.GetMemento()));
            return itemMemento;
        }

        /// <summary>
        /// Восстановление объекта из его снимка состояния
        /// </summary>
        /// <param name="memento">Снимок состояния</param>
        protected internal sealed override void RestoreFromMemento(CzgMemento memento)
        {
            var czgObjectMemento = (CzgObjectMemento)memento;

            // A snapshot with no object attached is accepted; a snapshot that belongs to another
            // object throws.
            if ((czgObjectMemento.CzgObject != null) && (czgObjectMemento.CzgObject != this))
                throw new ArgumentException(Properties.Resources.CZGObject_RestoreFromMemento_Сувенир_не_принадлежит_данному_объекту_,
                    "memento");

            for (int i = 0; i < m_ChildEntities.Count; i++)
            {
                // Children beyond the snapshot's count are left unchanged, which allows older and
                // shorter snapshots.
                if (i < czgObjectMemento.ChildEntityMementoList.Count)
                    m_ChildEntities[i].RestoreFromMemento(czgObjectMemento.ChildEntityMementoList[i]);
            }
        }

        /// <summary>
        /// Возвращает список зарегистрированных или выставленных на запись дочерних сущностей данного объекта.
        /// </summary>
        /// <returns>Список дочерних сущностей.</returns>
        public override sealed List<CzgEntity> GetChildEntities()
        {
            var result = new List<CzgEntity>();

            // Only children that have changed are visited, and what is collected is their
            // children, not the changed children themselves.
            m_ChildEntities
                .Where(a => a.IsChanged)
                .ToList()
                .ForEach(a => result.AddRange(a.GetChildEntities()));

            return result;
        }

        #endregion

        #endregion

        #region ICzgOwner

        /// <summary>
        /// Владелец объекта
        /// </summary>
        [NonSerialized]
        private ICZGOwner _owner;

        #endregion ICzgOwner

        #region

        #endregion

        protected CZGObject()
            : this(null)
        {
        }

        #region ICZGOwner

        public ICZGOwner Owner
        {
            get { return _owner; }
            internal set
            {
                // The self-owner and re-parent checks do nothing; every new value, including this
                // object itself, is assigned.
                if (_owner != value)
                {
                    if (value == this)
                    {
                        //Не может быть владельцем самого себя.
                    }
                    if (_owner != null && value != null)
                    {
                    }

                    _owner = value;
                }
            }
        }

        void ICZGOwner.SetOwner(ICZGOwner owner)
        {
            Owner = owner;
        }
        #endregion

        public override string ToString()
        {
            return Name;
        }

        #region Logics

        /// <summary>
        /// Cписок зарегистрированных дочерних сущностей, для которых делаются записи/отмены изменений
        /// </summary>
        public readonly List<CzgEntity> m_ChildEntities = new List<CzgEntity>();


        #endregion Logics

        public virtual string GetPath()
        {
            if (Owner != null)
                return Owner.GetPath() + (String.IsNullOrEmpty(Name) ? String.Empty : Features.PathSeparationSymbol + Name);
            else
                return Name;
        }

        #region Параметры

        #region CZGParameter

        /// <summary>
        /// Создает параметр.
        /// </summary>
        /// <typeparam name="TParam">Тип значения параметра.</typeparam>
        /// <param name="defaultValue">Значение по умолчанию.</param>
        /// <param name="changedDelegate">Делегат для обработки изменений параметра.</param>
        /// <returns>Объект параметра.</returns>
        protected CZGParameter<TParam> CreateCzgParameter<TParam>(TParam defaultValue, Action changedDelegate)
        {
            // Each parameter is registered as a child when it is created, so creation order
            // decides its slot in snapshots.
            CZGParameter<TParam> param = new CZGParameter<TParam>(defaultValue) { Owner = this };
            //Регистрируем параметр в классе сущности.
            RegisterChildEntities(param);
            // Only the last delegate set for a parameter is kept; passing null keeps any existing
            // one.
            if (changedDelegate != null)
                _czgParameterChangedDelegates[param] = changedDelegate;
            return param;
        }

        /// <summary>
        /// Создает параметр.
        /// </summary>
        /// <typeparam name="TParam">Тип значения параметра.</typeparam>
        /// <param name="defaultValue">Значение по умолчанию.</param>
        /// <returns>Объект параметра.</returns>
        protected CZGParameter<TParam> CreateCzgParameter<TParam>(TParam defaultValue)
        {
            return CreateCzgParameter(defaultValue, null);
        }

        /// <summary>
        /// Создает параметр без значения по умолчанию.
        /// Обычно используется для параметров перечислений.
        /// </summary>
        /// <typeparam name="TParam">Тип значения параметра.</typeparam>
        /// <returns>Объект параметра.</returns>
        protected CZGParameter<TParam> CreateCzgParameter<TParam>()
        {
            return CreateCzgParameter<TParam>(default(TParam), null);
        }

        [field: NonSerialized]
        public event EventHandler<CzgParameterEventArgs> CzgParameterChanged;

        /// <summary>
        /// Делегаты на текущую обработку изменения значения того или иного Cзг-Параметра.
        /// </summary>
        [NonSerialized]
        private Dictionary<ICzgParameter, Action> _czgParameterChangedDelegates = new Dictionary<ICzgParameter, Action>();

        protected virtual void OnCzgParameterChanged(ICzgParameter czgParameter)
        {
            //Вызываем событие, чтобы подписаные методы могли сделать преобразования в объекте параметра.
            if (CzgParameterChanged != null)
                CzgParameterChanged(this, new CzgParameterEventArgs(czgParameter));

            Action onCzgParameterChanged;
            _czgParameterChangedDelegates.TryGetValue(czgParameter, out onCzgParameterChanged);
            if (onCzgParameterChanged != null)
                onCzgParameterChanged();
        }

        /// <summary>
        /// Задает значение параметра.
        /// </summary>
        /// <typeparam name="TParam">Тип значения параметра</typeparam>
        /// <param name="czgParam">Параметр.</param>
        /// <param name="value">Значение.</param>
        public void SetCzgParameterValue<TParam>(ICzgParameter<TParam> czgParam, TParam value)
        {
            CZGParameter<TParam> param = (CZGParameter<TParam>)czgParam;
            // Setting an equal value returns early, raises no events and does not trigger
            // OnConfigChanged.
            if (param.ValueEqualsTo(value))
                return;

            param.Value = value;
            // Handlers run after the value is stored, so they see the new value; the
            // configuration-level notification comes last.
            OnCzgParameterChanged(param);
            var cfgBase = OwnerHelper.GetOwner<CzgConfigBase>(this);
            if (cfgBase != null)
                if (cfgBase.OnConfigChanged != null)
                    cfgBase.OnConfigChanged(this, null);
        }

        /// <summary>
        /// Возвращает значение параметра.
        /// </summary>
        /// <typeparam name="TParam">Тип значения параметра.</typeparam>
        /// <param name="czgParam">Параметр.</param>
        /// <returns>Значение.</returns>
        protected TParam GetCzgParameterValue<TParam>(ICzgParameter<TParam> czgParam)
        {
            return czgParam.Value;
        }

        /// <summary>
        /// Задает параметру только чтение
        /// </summary>
        /// <typeparam name="TParam">Тип значения параметра.</typeparam>
        /// <param name="czgParam">Объект параметра.</param>
        /// <param name="readOnly">Значение: только для чтения или нет.</param>
        protected static void SetCzgParameterReadOnly<TParam>(ICzgParameter<TParam> czgParam, bool readOnly)
        {
            ((CZGParameter<TParam>)czgParam).ReadOnly = readOnly;
        }

        #endregion

        /// <summary>
        /// Уведомляет объект, что изменилось название панели или компонента.
        /// </summary>
        protected virtual void OnNameChanged()
        {
        }

        #endregion

        #region CZG-списки

        /// <summary>
        /// Создает простой список.
        /// </summary>
        /// <typeparam name="TItem">Тип элементов списка.</typeparam>
        /// <returns>Объект списка.</returns>
        protected CzgList<TItem> CreateCZGSimpleList<TItem>()
        {
            var list = new CzgList<TItem>(this);
            RegisterChildEntity(list);
            return list;
        }

        /// <summary>
        /// Создает список с возможностью контейнирования наследников <see cref="CZGObject"/>.
        /// </summary>
        /// <typeparam name="TItem">Тип элементов списка.</typeparam>
        /// <returns>Объект списка.</returns>
        protected CzgList<TItem> CreateCZGContainerList<TItem>() where TItem : CZGObject
        {
            var list = new CzgChildObjectList<TItem>(this);
            RegisterChildEntity(list);
            return list;
        }

        #endregion CZG-списки

        #region LangStringParameter

        protected LangStringParameter CreateLangStringParameter(string ru = "", string en = "", string es = "", Action actionDelegate = null)
        {
            var param = new LangStringParameter(ru, en, es, actionDelegate) { Owner = this };
            RegisterChildEntity(param);
            return param;
        }

        protected string GetCzgParameterValue(LangStringParameter param)
        {
            // Only the exact culture names "en" and "es" are matched; "en-US" and every other
            // culture fall through to Russian.
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "en":
                    return param.En;
                case "es":
                    return param.Es;
                default:
                    return param.Ru;
            }
        }

        protected void SetCzgParameterValue(LangStringParameter param, string value)
        {
            // While all three languages are empty, the first value is written to all of them;
            // after that, only the current UI language is changed.
            if (string.IsNullOrEmpty(param.Ru) && string.IsNullOrEmpty(param.En) && string.IsNullOrEmpty(param.Es))
                param.Ru = param.En = param.Es = value;
            else
            {
                switch (Thread.CurrentThread.CurrentUICulture.Name)
                {
                    case "en":
                        param.En = value;
                        break;
                    case "es":
                        param.Es = value;
                        break;
                    default:
                        param.Ru = value;
                        break;
                }
            }
        }


        public string GetCzgParameterOldValue(LangStringParameter param)
        {
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "en":
                    return param.OldEn;
                case "es":
                    return param.OldEs;
                default:
                    return param.OldRu;
            }
        }

        #endregion
    }

    /// <summary>
    /// Класс базового объекта конфигурации устройства с указанием владельца объекта
    /// </summary>
    /// <typeparam name="TOwner">Тип владельца объекта</typeparam>
    [Serializable]
    public abstract class CZGObject<TOwner> : CZGObject where TOwner : CZGObject
    {
        #region ICzgOwner

        /// <summary>
        /// Владелец объекта
        /// </summary>
        public new TOwner Owner
        {
            // The cast throws if the owner was set through the base class to an object that is not
            // a TOwner.
            get { return (TOwner)base.Owner; }
            set { base.Owner = value; }
        }

        #endregion ICzgOwner

        #region Конструкторы

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="owner">Владелец объекта</param>
        protected CZGObject(TOwner owner)
            : base(owner)
        {
        }

        protected CZGObject()
        {
        }

        #endregion Конструкторы
    }
}
