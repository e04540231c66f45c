using System;
using System.Diagnostics.CodeAnalysis;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG.Chains;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Представляет частотную группу. Она используется для вычисления действующего значения частоты и фазы первой гармоники.
    /// </summary>
    [Serializable]
    public class CZGFrequencyGroup : CZGElement<CZGFrequencyGroupList>, ICzgChainFrequencyGroup
    {
        #region Константы

        /// <summary>
        /// Объём памяти в слотах результата с целью вычисления вектора рассчитываемого канала.
        /// </summary>
        /// <remarks>
        /// <para>Может принимать 2 значения: 2 - в группе только вводные каналы, и 1 - в группе есть канал из УЗ-1.</para>
        /// </remarks>
        public const int DSPMemorySize = 1;

        #endregion Константы

        /// <summary>
        /// Список базовых каналов, используемых для вычисления действительного значения частоты и фазы первой гармоники частотной группы.
        /// </summary>
        public CzgList<CZGRealChain> BaseChannelList { get; private set; }

        /// <summary>
        /// Receive link to frequency group list to which current frequency group owns.
        /// </summary>
        /// <value>Current frequency group's owner - frequency group list.</value>
        public new CZGFrequencyGroupList Owner { get { return base.Owner; } }

        /// <summary>
        /// Номер частотной группы.
        /// <para>Равен индексу частотной группы в списке.</para>
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Number", Justification = "Этот член существует уже очень давно.")]
        public int Number { get { return Index; } }

        /// <summary>
        /// The base channel list is registered as a child entity before the name is set.
        /// AcceptChanges then makes the new group start unmodified.
        /// </summary>
        public CZGFrequencyGroup(CZGFrequencyGroupList owner, String name)
            : base(owner)
        {
            RegisterChildEntities(BaseChannelList = new CzgList<CZGRealChain>(this));
            Name = name;
            AcceptChanges();
        }

        /// <summary>
        /// A channel is added only if its FrequencyGroup equals this group's index and it is not
        /// already present, so repeated calls never add it twice.
        /// </summary>
        private void SetBaseRealChain(CZGRealChain realChain)
        {
            if ((realChain != null) && (realChain.FrequencyGroup == Index) && !BaseChannelList.Contains(realChain))
                BaseChannelList.Add(realChain);
        }

        /// <summary>
        /// Make specified chain to be base in current frequency group.
        /// </summary>
        /// <param name="chain">The base chain to add.</param>
        /// <remarks>Unlike vector, to be base are made its source real chain.</remarks>
        public void SetBase(CZGChain chain)
        {
            // A non-real channel is resolved to its source real channel; if there is none, the
            // call does nothing. chain itself must not be null.
            var realChain = chain as CZGRealChain;
            if (realChain == null)
                realChain = chain.GetSourceRealChain();
            if (realChain != null)
                SetBaseRealChain(realChain);
        }

        /// <summary>
        /// Make specified vector to be base in current frequency group.
        /// </summary>
        /// <param name="vector">The vector to add as base.</param>
        /// <remarks>A vector can be base if its source real chain is map on base chain.</remarks>
        public void SetBase(CZGVector vector)
        {
            // vector must not be null; a vector without a source real channel is ignored.
            CZGRealChain realChain = vector.SourceRealChain;
            if (realChain != null) SetBaseRealChain(realChain);
        }

        /// <summary>
        /// Membership is by the real channel only, so a channel and a vector sharing one source are
        /// both base or both not.
        /// </summary>
        private bool IsRealChainBase(CZGRealChain realChain)
        {
            if (realChain == null) throw new ArgumentNullException("realChain");
            return BaseChannelList.Contains(realChain);
        }

        /// <summary>
        /// Определяет, является ли указанный канал базовым в текущей частотной группе.
        /// </summary>
        /// <param name="chain">Канал, состояние которого необходимо определить.</param>
        /// <returns>
        /// <c>true</c> - указанный канал базовый в текущей частотной группе;<br/>
        /// <c>false</c> - указанный канал не базовый в текущей частотной группе.
        /// </returns>
        public bool IsBase(CZGChain chain)
        {
            // A channel without a source real channel is never base. chain itself must not be
            // null.
            if (chain.ChainType == CZGChainType.Real)
                return IsRealChainBase((CZGRealChain)chain);
            else if (chain.GetSourceRealChain() != null)
                return IsRealChainBase(chain.GetSourceRealChain());
            else
                return false;
        }

        /// <summary>
        /// Определяет, является ли указанный вектор базовым в текущей частотной группе.
        /// </summary>
        /// <param name="vector">Вектор, состояние которого необходимо определить.</param>
        /// <returns>
        /// <c>true</c> - указанный вектор базовый в текущей частотной группе;<br/>
        /// <c>false</c> - указанный вектор не базовый в текущей частотной группе.
        /// </returns>
        public bool IsBase(CZGVector vector)
        {
            if (vector == null) throw new ArgumentNullException("vector");

            if (vector.SourceRealChain != null)
                return IsRealChainBase(vector.SourceRealChain);
            else
                return false;
        }
    }
}
