using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;

namespace Melrevio.CZGLib.CZG2.Chains
{
    /// <summary>
    /// Группа сигналов с одинаковой частотой.
    /// </summary>
    [Serializable]
    public class CzgChainFrequencyGroup2 : CZGElement<CzgChainFrequencyGroupsList2>, ICzgChainFrequencyGroup
    {
        #region Поля

        /// <summary>
        /// Базовые каналы, применяемые для пересчета фазовых сигналов в проекте с фазовыми сигналами
        /// </summary>
        private readonly CzgList<CzgRealChain2> m_BaseChannels;

        #endregion

        #region Свойства

        /// <summary>
        /// Базовые каналы, применяемые для пересчета фазовых сигналов в проекте с фазовыми сигналами
        /// </summary>
        public ReadOnlyCollection<CzgRealChain2> BaseChannels { get; private set; }

        /// <summary>
        /// Имя канала с суффиксом выбранного языка. Параметр
        /// </summary>
        public LangStringParameter Name_Param { get; set; }

        /// <summary>
        /// Имя канала с суффиксом выбранного языка
        /// </summary>
        public string Name
        {
            get { return GetCzgParameterValue(Name_Param); }
            set { SetCzgParameterValue(Name_Param, value); }
        }

        /// <summary>
        /// Требуется ли преобразование фазовых сигналов в линейные?. Параметр
        /// </summary>
        public ICzgParameter<bool> IsPhaseSignalsRecalcToLinear_Param { get; private set; }

        /// <summary>
        /// Требуется ли преобразование фазовых сигналов в линейные?
        /// </summary>
        public bool IsPhaseSignalsRecalcToLinear
        {
            get { return GetCzgParameterValue(IsPhaseSignalsRecalcToLinear_Param); }
            set { SetCzgParameterValue(IsPhaseSignalsRecalcToLinear_Param, value); }
        }

        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор.
        /// </summary>
        public CzgChainFrequencyGroup2()
        {
            // Registering the list as a child entity ties the base channels to this group;
            // BaseChannels is a read-only view over the same list, so callers see changes but can
            // only make them through AddBaseChannel, RemoveBaseChannel and ClearBaseChannels.
            RegisterChildEntities(m_BaseChannels = new CzgList<CzgRealChain2>(this));
            BaseChannels = m_BaseChannels.AsReadOnly();

            // The name starts empty and is kept per language for "en-US" and "ru-RU";
            // OnNameChanged runs whenever it changes.
            Name_Param = CreateLangStringParameter(string.Empty, "en-US", "ru-RU", OnNameChanged);
            IsPhaseSignalsRecalcToLinear_Param = CreateCzgParameter(false);
        }

        #endregion

        #region Методы

        #region AddBaseChannel

        /// <summary>
        /// Добавляет базовый канал, используемый для пересчета фазовых сигналов в проекте с фазовыми сигналами.
        /// </summary>
        /// <param name="chainPhase">Добавляемый объект.</param>
        public void AddBaseChannel(CzgRealChain2 chainPhase)
        {
            if (chainPhase == null)
                throw new ArgumentNullException("chainPhase");

            // A base channel must already belong to this frequency group, so a group can never
            // list channels of another frequency as its base.
            if (chainPhase.FrequencyGroup != this)
                throw new ArgumentException("Chain is not in the group.");

            // Adding a channel that is already listed does nothing, so the list never holds
            // duplicates.
            if (m_BaseChannels.Contains(chainPhase))
                return;
            m_BaseChannels.Add(chainPhase);
        }

        #endregion

        #region RemoveBaseChannel

        /// <summary>
        /// Удаляет базовый канал, используемый для пересчета фазовых сигналов в проекте с фазовыми сигналами.
        /// </summary>
        /// <param name="chainPhase">Удаляемый объект.</param>
        public void RemoveBaseChannel(CzgRealChain2 chainPhase)
        {
            if (chainPhase == null)
                throw new ArgumentNullException("chainPhase");

            // Removing a channel that is not listed does nothing and raises no error.
            if (!m_BaseChannels.Contains(chainPhase))
                return;
            m_BaseChannels.Remove(chainPhase);
        }

        #endregion

        #region ClearBaseChannels

        /// <summary>
        /// Очищает список базовых каналов.
        /// </summary>
        public void ClearBaseChannels()
        {
            m_BaseChannels.Clear();
        }

        #endregion

        #endregion
    }
}
