using System;
using System.Diagnostics.CodeAnalysis;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG.Chains;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Представляет список частотных групп. Каждая частотная группа содержит свой список базовых каналов.<br/>
    /// Под том "списком" понимается так же и возможность MementoListCommand-ов.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes", MessageId = "CzgConfigLib.CZGFrequencyGroupList.#CZGFrequencyGroupAdded", Justification = "Специально предусмотренное обработчиком событие создания в списке групп новой частотной группы.")]
    [SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes", MessageId = "CzgConfigLib.CZGFrequencyGroupList.#CZGFrequencyGroupRemoving", Justification = "Специально предусмотренное обработчиком событие удаления из списка групп частотной группы.")]
    [SuppressMessage("Microsoft.Design", "CA1059:MembersShouldNotExposeCertainConcreteTypes", MessageId = "CzgConfigLib.CZGFrequencyGroupList.#CZGFrequencyGroupRemoved", Justification = "Специально предусмотренное обработчиком событие удаления из списка групп частотной группы.")]
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", Scope = "member", Target = "Melrevio.CZGLib.CZG.CZGFrequencyGroupList.#CZGFrequencyGroupRemoving", Justification = "Этот член существует уже давно.")]
    public class CZGFrequencyGroupList : CzgElementListComponent<CZGFrequencyGroup, CZGConfig>
    {
        #region Константы

        /// <summary>
        /// Section name in the parameter file for this component.
        /// </summary>
        public const string _ComponentName = "FreqGroups";

        #endregion Константы

        #region Свойства переопределённые

        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        #endregion Свойства переопределённые

        /// <summary>
        /// Возвращает ссылку на нулевую частотную группу.
        /// </summary>
        public CZGFrequencyGroup ZeroFrequencyGroup { get { return this[0]; } }

        #region Конструкторы и прочее

        /// <summary>
        /// The list always starts with group 0, which cannot be removed. AcceptChanges makes it
        /// part of the unmodified state.
        /// </summary>
        public CZGFrequencyGroupList(CZGConfig owner) : base(owner)
        {
            Add(Resources.CZGFrequencyGroupList_CZGFrequencyGroupList__0_я_группа);
            AcceptChanges();
        }

        #endregion Конструкторы и прочее

        #region Методы открытые

        /// <summary>
        /// Добавляет в список частотных групп новую частотную группу.
        /// Порождает событие FrequencyGroupAdded.
        /// </summary>
        /// <param name="name">Имя новой частотной группы.</param>
        public CZGFrequencyGroup Add(String name)
        {
            // The memory check is skipped for the first group, so group 0 can always be created.
            // Each later group needs DSPMemorySize free vector memory.
            if ((Count > 0) && (Owner.FreeVectorMemorySpace < CZGFrequencyGroup.DSPMemorySize)) throw new ArgumentException(Resources.CZGFrequencyGroupList_Add_Ошибка_добавления_частотной_группы__превышен_размер_памяти_);
            var freqGroup = new CZGFrequencyGroup(this, name);
            Add(freqGroup);
            OnFrequencyGroupAdded(freqGroup, freqGroup.Index);
            return freqGroup;
        }

        /// <summary>
        /// Removes frequency group with specified number from frequency group list.<br/>
        /// </summary>
        /// <param name="freqGroupNumber">Number of frequency group to remove.</param>
        public void Remove(int freqGroupNumber)
        {
            // Later groups shift down after the removal; real channels of the removed number are
            // reset, and channels of higher groups are renumbered to follow the shift.
            if (freqGroupNumber < 0 || freqGroupNumber >= Count)
                throw new ArgumentOutOfRangeException("freqGroupNumber");
            if (freqGroupNumber == 0)
                throw new ArgumentException("It's impossible to remove zero frequency group.", "freqGroupNumber");
            CZGFrequencyGroup freqGroup = this[freqGroupNumber];
            RemoveAt(freqGroupNumber);
            OnFrequencyGroupRemoved(freqGroup, freqGroupNumber);
        }

        #endregion Методы открытые

        #region Обработчики событий

        /// <summary>
        /// Событие порождается после добавления новой частотной группы.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgFrequencyGroupEventArgs> FrequencyGroupAdded;

        /// <summary>
        /// Порождает событие FrequencyGroupAdded.
        /// </summary>
        /// <param name="freqGroup">Добавленная частотная группа.</param>
        /// <param name="freqGroupNumber">Индекс добавленной частотной группы.</param>
        protected virtual void OnFrequencyGroupAdded(CZGFrequencyGroup freqGroup, int freqGroupNumber)
        {
            // The handler is copied first so an unsubscribe between the test and the call does not
            // cause a null call.
            var handler = FrequencyGroupAdded;
            if (handler != null) handler(this, new CzgFrequencyGroupEventArgs(freqGroup, freqGroupNumber));
        }

        /// <summary>
        /// Событие порождается после удаления частотной группы.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgFrequencyGroupEventArgs> FrequencyGroupRemoved;

        /// <summary>
        /// Порождает событие FrequencyGroupRemoved.
        /// </summary>
        /// <param name="freqGroup">Удалённая частотная группа.</param>
        /// <param name="freqGroupNumber">Индекс удалённой частотной группы.</param>
        protected virtual void OnFrequencyGroupRemoved(CZGFrequencyGroup freqGroup, int freqGroupNumber)
        {
            // Handlers run before channels are reset, so during the event they still see the
            // removed group number.
            EventHandler<CzgFrequencyGroupEventArgs> handler = FrequencyGroupRemoved;
            if (handler != null) handler(this, new CzgFrequencyGroupEventArgs(freqGroup, freqGroupNumber));

            foreach (CZGChain chain in Owner.ChainList)
                if (chain.ChainType == CZGChainType.Real)
                {
                    var realChain = (CZGRealChain)chain;
                    // Channels of the removed group fall back to the zero group.
                    if (realChain.FrequencyGroup == freqGroupNumber) realChain.FrequencyGroup = 0;
                    else if (realChain.FrequencyGroup > freqGroupNumber) realChain.FrequencyGroup--;
                }
        }
        #endregion Обработчики событий
    }
}
