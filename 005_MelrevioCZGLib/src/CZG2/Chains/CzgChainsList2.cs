/*
 * Keeps all chains of a configuration in one flat, ordered list, together with the ordered list of
 * groups that own them. The flat order follows the group order, so a chain's position is the total
 * chain count of earlier groups plus its index inside its group. Groups are placed by type, and
 * chains are inserted and moved at positions derived from the groups, with events raised for
 * listeners. Helpers renumber group and chain names to keep them apart, correct nominals of
 * to-nominal calculated chains, and count analog inputs against the limit. Removing a block clears
 * telemetry chain links to it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZGConceptModel.Chains;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Protects;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Chains
{
	/// <summary>
	/// Список ЦСТ и их групп
	/// </summary>
	[Serializable]
	public class CzgChainsList2 : CzgElementListComponent2<CzgChain2>, ICZGChainList
	{
        #region Поля

        /// <summary>
        /// Группы цепей
        /// </summary>
        private readonly CzgChildObjectList<CzgChainGroup> _chainGroups;

		/// <summary>
		/// Необходимо для ЦСТ
		/// </summary>
		public const string _ComponentName = "Chain";

        /// <summary>
        /// Шаблон имени группы с порядковым номером
        /// </summary>
        private readonly string _stringFormatPattern = "^{0}\\d+$";

		#endregion

		#region Свойства

        /// <summary>
        /// Имя компонента.
        /// </summary>
        public override string ComponentName
        {
            get { return _ComponentName; }
        }

		/// <summary>
		/// Расчетные/Дискретные/Непрерывные/Виртуальные непрерывные/Виртуальные дискретные ЦСТ.
		/// </summary>
        public ReadOnlyCollection<CzgChainGroup> ChainGroups { get; private set; }

		/// <summary>
		/// Максимально допустимое количество аналоговых входов.
		///</summary>
		/// <returns>Максимально допустимое значение. </returns>
		public int MaxAnalogInputCount
		{
			get
			{
				// The LZG limit named AnalgInput_MaxCount wins, parsed as an integer from its
				// default value. Without it the limit is 192 when the configuration supports 192
				// analog signals, and 96 otherwise or when the configuration isn't a CzgConfig2.
				CzgConfig2 config = CzgConfig as CzgConfig2;
				if (config != null)
				{
					var property = config.LZGConfig.LimitsList["AnalgInput_MaxCount"] as LzgLimitEnum;
					if (property != null)
						return int.Parse(property.DefaultValue);
					if (config.SupportOf192AnalogSignals())
						return 192;
				}
				return 96;
			}
		} 
		#endregion

		#region Конструкторы

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="owner">Владелец списка.</param>
        public CzgChainsList2(CzgConfig2 owner)
            : base(owner)
        {
            RegisterChildEntities(_chainGroups = new CzgChildObjectList<CzgChainGroup>(this));
            ChainGroups = _chainGroups.AsReadOnly();

            // Subscribes so that deleting a block clears the telemetry chains bound to it; skipped
            // when there is no owner or block list yet.
            if (owner != null && owner.BlockList != null)
                owner.BlockList.BlockRemoved += BlockListOnBlockRemoved;
        }

		/// <summary>
		/// Sets VAnalogInput to null on every telemetry chain whose analog input sits on the
		/// removed block, so no chain keeps a link to a deleted block.
		/// </summary>
		private void BlockListOnBlockRemoved(object sender, CzgElementEventArgs<CzgBlock2> czgElementEventArgs)
		{
			foreach (CzgTelemetryChain czgChain in this.OfType<CzgTelemetryChain>())
			{
				if (czgChain.VAnalogInput != null && czgChain.VAnalogInput.Block == czgElementEventArgs.Element)
					czgChain.VAnalogInput = null;
			}
		}

        #endregion

        #region Методы

        #region Доп Методы

        /// <summary>
        /// Maps a chain type to its group class. Telemetry groups always get Undefined mode,
        /// whatever chainMode says. Any other type, including Decimated and None, throws
        /// ArgumentException.
        /// </summary>
        private static CzgChainGroup CreateChainGroup(CzgChainType2 chainType, CzgChainMode chainMode)
        {
            switch (chainType)
            {
                case CzgChainType2.Real:
                    return new CzgRealChainGroup(chainMode);

                case CzgChainType2.Calculated:
                    return new CzgCalculatedChainGroup(chainMode);

                case CzgChainType2.Virtual:
                    return new CzgVirtualChainGroup(chainMode);

                case CzgChainType2.Telemetry:
					return new CzgTelemetryChainGroup(CzgChainMode.Undefined);

                default:
                    throw new ArgumentException("The chain type is not supported.", "chainType");
            }
        }

        /// <summary>
        /// Получает позицию для добавления группы сигналов.
        /// </summary>
        /// <param name="chainGroup"> Добавляемая группа. </param>
        /// <returns></returns>
        private int GetChainGroupAddPosition(CzgChainGroup chainGroup)
        {
            return GetChainGroupAddPosition(chainGroup.ChainType);
        }

        /// <summary>
        /// Returns the index just after the last group of the requested type; if there is none, it
        /// falls back to the type placed before it, which gives the layout Real, Telemetry,
        /// Calculated, Decimated, Virtual. Example: adding a Calculated group to [Real, Real,
        /// Telemetry] finds no Calculated group, then finds Telemetry at index 2 and returns 3. If
        /// no group of the type or any earlier type exists, or for None, it returns 0.
        /// </summary>
        private int GetChainGroupAddPosition(CzgChainType2 chainType)
        {
            CzgChainType2 nextChainType = chainType;

            while (nextChainType != CzgChainType2.None)
            {
                var lastGroupOfType = _chainGroups.LastOrDefault(chain => chain.ChainType == nextChainType);
                    
                if (lastGroupOfType != null)
                    return lastGroupOfType.Index + 1;

                switch (nextChainType)
                {
                    case CzgChainType2.None:
                        break;
                    case CzgChainType2.Real:
                        // Real is first in the order, so the search ends here and the result falls
                        // to 0.
                        nextChainType = CzgChainType2.None;
                        break;
                    case CzgChainType2.Calculated:
                        nextChainType = CzgChainType2.Telemetry;
                        break;
                    case CzgChainType2.Decimated:
						nextChainType = CzgChainType2.Calculated;
                        break;
                    case CzgChainType2.Virtual:
                        nextChainType = CzgChainType2.Decimated;
                        break;
                    case CzgChainType2.Telemetry:
						nextChainType = CzgChainType2.Real;
                        break;
                }
            }
            return 0;
        }

        /// <summary>
        /// Получает позицию первой цепи в группе.
        /// </summary>
        /// <param name="chainGroup">Группа сигналов. </param>
        /// <returns></returns>
        private int GetChainGroupFirstChainPosition(CzgChainGroup chainGroup)
        {
            // Sums the chain counts of all groups before this one. With groups of 3 and 2 chains
            // ahead, the group's first chain sits at position 5.
            return Enumerable.Range(0, chainGroup.Index).Sum(i => _chainGroups[i].Chains.Count);
        }




        #endregion

        #region Добавление и удаление цепей и групп цепей

        /// <summary>
        /// Inserts the chain at the flat position that matches its place in its group, then raises
        /// ChainAdded. The chain must already be in its group's Chains, since its index there is
        /// added to the group's first position.
        /// </summary>
        protected internal void Add(CzgChain2 chain)
        {
            if (chain == null)
                throw new ArgumentNullException("chain");

            if (chain.ChainGroup == null)
                throw new ArgumentException("The chain phase hasn't parent chain", "chain");

            if (!ChainGroups.Contains(chain.ChainGroup))
                throw new ArgumentException("Parent chain is not in the list", "chain");

            // Duplicates are rejected, so a chain appears at most once in the flat list.
            if (Contains(chain))
                throw new ArgumentException("The chain phase already exists", "chain");

            Insert(GetChainGroupFirstChainPosition(chain.ChainGroup) + chain.ChainGroup.Chains.IndexOf(chain), chain);

            OnChainAdded(chain);
        }

        /// <summary>
        /// Удаляет цепь из группы цепей и из списка цепей.
        /// </summary>
        /// <param name="chain"> Удаляемая цепь. </param>
        protected internal void Remove(CzgChain2 chain)
        {
            // ChainRemoving fires while the chain is still in the list and ChainRemoved after it
            // is gone, so handlers can see the chain both before and after removal.
            OnChainRemoving(chain);

            base.Remove(chain);

            OnChainRemoved(chain);
        }

        /// <summary>
        /// Добавляет группу сигналов в список групп сигналов.
        /// </summary>
        public CzgChainGroup AddChainGroup(CzgChainType2 chainType, CzgChainMode chainMode)
        {
            CzgChainGroup chain = CreateChainGroup(chainType, chainMode);

            // Inserted at its type's position, so group types stay in their fixed order.
            _chainGroups.Insert(GetChainGroupAddPosition(chain), chain);
            chain.Owner = this;

            // Telemetry groups and DC sensor input get the group's default harmonic for building
            // vectors; all others start at the zero harmonic.
            chain.HarmonicForCreatingVector = chainType == CzgChainType2.Telemetry || chain.SensorInputMode == InputSensorMode.DC ? chain.DefaultHarmonicForCreatingVector : chain.ZeroHarmonicForCreatingVector;
            OnChainGroupAdded(chain);

            return chain;
        }

        /// <summary>
        /// Удаляет группу цепей из списка.
        /// </summary>
        /// <param name="chain">Группа цепей.</param>
        public void RemoveChainGroup(CzgChainGroup chain)
        {
            // Groups not in the list are ignored. Each chain is removed from the flat list, with
            // its removal events, before the group itself leaves the group list.
            if (_chainGroups.Contains(chain))
            {
                foreach (CzgChain2 czgChain in chain.Chains)
                    Remove(czgChain);

                _chainGroups.Remove(chain);
            }
        }

        /// <summary>
        /// Splits a group into one group per chain, placed where the original was. Chains are taken
        /// last to first and each new group is inserted at the original index, so the final order
        /// matches the original chain order. The count suffix runs downward, so a group A with
        /// three chains becomes A_1, A_2 and A_3, holding the first, second and third chain. Chain
        /// names are cleared.
        /// </summary>
        public void ChaingGroupDrop(CzgChainGroup group, CzgChain2 currentChain2, int harmonic = -1)
        {
            if (group == null) { return; }
            
            var tmpList = group.Chains;
            int groupIndex = group.Index;

            _chainGroups.Remove(group);
            int count = tmpList.Count;
            foreach (var czgChain2 in tmpList.Reverse())
            {
                czgChain2.Name = string.Empty;
                _chainGroups.Insert(groupIndex, CreateChainGroup(group.ChainType, group.ChainMode));
                _chainGroups[groupIndex].Name = String.Format("{0}_{1}", group.Name, count--);
                _chainGroups[groupIndex].Owner = this;

                // Chains other than currentChain2 take the ChainMode_Param.OldValue of the
                // original group; when currentChain2 is null, no chain does.
                if (!czgChain2.Equals(currentChain2) && currentChain2 != null)
                {
                    _chainGroups[groupIndex].ChainMode = group.ChainMode_Param.OldValue;
                    _chainGroups[groupIndex].HarmonicForCreatingVector = czgChain2.HarmonicForCreatingVector;
                }
                else czgChain2.Name = string.Empty;
                // The harmonic is set here whatever the branch above did: the chain's own harmonic
                // when harmonic is -1, otherwise 0. A harmonic of 0 also sets the mode to
                // Undefined, while other values keep it; for example, 5 gives harmonic 0 with the
                // mode unchanged.
                _chainGroups[groupIndex].HarmonicForCreatingVector = harmonic == -1 ? czgChain2.HarmonicForCreatingVector : 0;
                _chainGroups[groupIndex].ChainMode = harmonic == 0 ? CzgChainMode.Undefined : _chainGroups[groupIndex].ChainMode;
                czgChain2.ChainGroup = _chainGroups[groupIndex];
                _chainGroups[groupIndex].AddChain(czgChain2);
            }
            // Renaming uses the removed group's name and Name_Param.OldValue to pick the routine.
            UpdateChainsName(group);
        }

        #endregion
        /// <summary>
        /// функция изменения имени группы сигналов
        /// </summary>
        /// <param name="group"></param>
	    public void UpdateChainsName(CzgChainGroup group)
	    {
	        // Three tests pick the routine. The first checks whether the name is the Itc resource
	        // followed only by digits. The second checks whether the name is empty while
	        // Name_Param.OldValue starts with that resource. The third applies either test to the
	        // Utv resource. If any holds, current sensor groups get Itc numbering, voltage groups
	        // get Utv numbering, and other sensor types are not renamed; otherwise the group goes
	        // to UpdateNameChainsOther.
	        bool q = Regex.IsMatch(group.Name, string.Format(this._stringFormatPattern, Resources.CreateRealChainForm2_AddAllChains_Itc_));
            bool w = string.IsNullOrEmpty(group.Name) &&
                     group.Name_Param.OldValue.StartsWith(Resources.CreateRealChainForm2_AddAllChains_Itc_);
            bool e = Regex.IsMatch(group.Name, string.Format(this._stringFormatPattern, Resources.CreateRealChainForm2_AddAllChains_Utv_)) || ((string.IsNullOrEmpty(@group.Name) && @group.Name_Param.OldValue.StartsWith(Resources.CreateRealChainForm2_AddAllChains_Utv_)));
            if ((q || w) || e)
            {
                if (group.SensorInputType == SensorInputType.Current)
                    this.UpdateNameChainsItt();
                else if (group.SensorInputType == SensorInputType.Voltage)
                    this.UpdateNameChainsUtc();
            }
            else
                this.UpdateNameChainsOther(group);
	    }
        /// <summary>
        /// нахождения первого свободного имени.
        /// </summary>
        /// <param name="groupNameList"></param>
        /// <param name="pattern"></param>
        /// <returns></returns>
        public int GetFirstGroupNumber(IEnumerable<string> groupNameList, string pattern)
        {
            // Returns the smallest i from 1 to the list length for which pattern plus i is unused,
            // or 0 when all are taken or the list is empty. Example: names P1, P3 and an empty
            // name give 2; names P1 and P2 give 0.
            return Enumerable.Range(1, groupNameList.Count()).FirstOrDefault(i => !groupNameList.Contains(pattern + i));
        }
        /// <summary>
        /// функция изменение имени в группах с названием Itt
        /// </summary>
        public void UpdateNameChainsItt()
        {
            // The set holds current groups named with the Itc resource plus digits, and unnamed
            // current groups. The query is not materialized, so each unnamed group is numbered
            // from the names as they stand after earlier ones were set: Itc1 and two unnamed
            // groups yield Itc2, then Itc3. Unnamed groups count toward the length, so a free
            // number always exists.
            var listOfItt = this.ChainGroups.Where(x => x.SensorInputType == SensorInputType.Current && ((Regex.IsMatch(x.Name, string.Format(this._stringFormatPattern, Resources.CreateRealChainForm2_AddAllChains_Itc_))) || (string.IsNullOrEmpty(x.Name))));
            foreach (var k in listOfItt.Where(i => string.IsNullOrEmpty(i.Name)))
                SetCzgParameterValue(k.Name_Param, Resources.CreateRealChainForm2_AddAllChains_Itc_ + GetFirstGroupNumber(listOfItt.Select(g => g.Name), Resources.CreateRealChainForm2_AddAllChains_Itc_));
        }
        /// <summary>
        /// функция изменения имени в групепах с имейнем utv
        /// </summary>
	    public void UpdateNameChainsUtc()
	    {
	        // Same numbering for the Utv resource, but the set takes every group whose sensor
	        // input isn't current, not only voltage groups. The group list is copied once, but
	        // names are read afresh for each number, so successive unnamed groups get distinct
	        // numbers.
	        var listOfUtc = this.ChainGroups.Where(x => (x.SensorInputType != SensorInputType.Current) && ((Regex.IsMatch(x.Name, string.Format(this._stringFormatPattern, Resources.CreateRealChainForm2_AddAllChains_Utv_))) || (string.IsNullOrEmpty(x.Name))))
                .ToList();
            foreach (var k in listOfUtc.Where(i => string.IsNullOrEmpty(i.Name)))
                SetCzgParameterValue(k.Name_Param, Resources.CreateRealChainForm2_AddAllChains_Utv_ + GetFirstGroupNumber(listOfUtc.Select(g => g.Name), Resources.CreateRealChainForm2_AddAllChains_Utv_));
	    }
        /// <summary>
        /// функция изменения имени в группах с другими имейнами
        /// </summary>
        /// <param name="group"></param>
	    public void UpdateNameChainsOther(CzgChainGroup group)
	    {
	        // Collects the other groups that have this group's name and hold at least one chain
	        // named like one of this group's chains; the Exists test leaves the group itself out.
	        // With one such group or none, nothing changes. Otherwise each is renamed to the name
	        // plus a counter from 1, which steps once past a number already in use. Example: group
	        // A with two such groups and no A1 renames them A1 and A2.
	        var listOfGroupWithSameNames = group.Owner.ChainGroups.Where(x => x.Name.Equals(@group.Name) && group.Chains.ToList().Exists(ch => !@group.Equals(x) && x.Chains.Select(x1 => x1.Name).Contains(ch.Name))).ToList();
	        if (listOfGroupWithSameNames.Count() <= 1) return;
            int index = 1;
            listOfGroupWithSameNames.Each(x =>
            {
                if (group.Owner.ChainGroups.Any(gr => gr.Name.Equals(@group.Name + index)))
                    index++;
                SetCzgParameterValue(x.Name_Param, @group.Name + index++);
            });
        }
        /// <summary>
        /// функция изменения имени в цепящей
        /// </summary>
        /// <param name="chain"></param>
	    public void UpdateChainPhaseName(CzgChain2 chain)
	    {
	        // Appends 1 to the chain's name, turning X into X1, when a chain in another group with
	        // the same group name already has that name. The new name is not checked again.
	        if (chain.ChainGroup.Owner.Any(x => !x.ChainGroup.Equals(chain.ChainGroup) && x.ChainGroup.Name.Equals(chain.ChainGroup.Name) && x.ChainGroup.Chains.ToList().Exists(ch => ch.Name.Equals(chain.Name))))
	            chain.SetCzgParameterValue(chain.Name_Param, chain.Name + 1);
	    }

        /// <summary>
        /// Перемещает группу на указанную позицию.
        /// </summary>
        /// <param name="chain">Перемещаемая группа.</param>
        /// <param name="index">Позиция, на которую перемещаем.</param>
        public void MoveChainGroup(CzgChainGroup chain, int index)
        {
            // Moving to the current index does nothing. The group is moved in the group list
            // first, then each chain is moved to the count of chains in the groups now before it
            // plus its index in the group. When the group moves toward the end, its chains are
            // moved last to first.
            if (chain.Index == index) return;

            IEnumerable<CzgChain2> list = chain.Chains;
            if (chain.Index < index)
                list = list.Reverse();

            _chainGroups.Remove(chain);
            _chainGroups.Insert(index, chain);

            // Example: after the move, groups of 1 and 3 chains lie ahead, giving 4, so a
            // two-chain group's chains go to positions 4 and 5.
            int numberChain = Enumerable.Range(0, index).SelectMany(i => _chainGroups[i].Chains).Count();
            
            foreach (var czgChain in list)
                MoveTo(numberChain + chain.Chains.IndexOf(czgChain), czgChain);

			// Raised once, after all chains are in place.
			OnChainGroupMoved(chain);
        }
        /// <summary>
        /// Возвращает индекс группы цепей в списке.
        /// </summary>
        /// <param name="chainGroup">Группа цепей.</param>
        /// <returns>Индекс.</returns>
        public int IndexOf(CzgChainGroup chainGroup)
        {
            return _chainGroups.IndexOf(chainGroup);
        }
       
 

        /// <summary>
        /// Возвращает список групп сигналов указанного типа.
        /// </summary>
        /// <param name="chainType">The chain type.</param>
        /// <returns></returns>
		public IList<CzgChainGroup> GetChainGroupsOfType(CzgChainType2 chainType)
        {
            // Returns a new list in group-list order, so changing it leaves the group list
            // untouched.
            return _chainGroups.Where(chain => chain.ChainType == chainType).ToList();
        }

        public IList<CzgChain2> GetChainsOfType(CzgChainType2 chainType)
        {
            // Chains come group by group, in group-list order.
            return GetChainGroupsOfType(chainType).SelectMany(chain => chain.Chains).ToList();
        }

        /// <summary>
        /// Корректирует номинальные значения у ЦСТ типа ПрПод1 на номинальные значения у ЦСТ, на которые ссылается ПрПод1. 
        /// </summary>
        public void CorrectNominalsOfToNominalChains()
        {
            // Same correction, but the list of changed chains is discarded.
            IList<CzgChain2> correctedChains;
            CorrectNominalsOfToNominalChains(out correctedChains);
        }

        /// <summary>
        /// Корректирует номинальные значения у ЦСТ типа ПрПод1 на номинальные значения у ЦСТ, на которые ссылается ПрПод1. 
        /// </summary>
        /// <param name="correctedChains">Изменённые ЦСТ.</param>
        public void CorrectNominalsOfToNominalChains(out IList<CzgChain2> correctedChains)
        {
	        correctedChains = new List<CzgChain2>();
            // Only calculated chains with a to-nominal function and a source chain take part. A
            // chain is changed and reported only when its nominal differs from the source's.
            var chainsList = this.OfType<CzgCalculatedChain2>().Where(x => x.Function.IsToNominal && x.SourceChain != null).ToList();
            foreach (CzgCalculatedChain2 czgCalculatedChain in chainsList)
            {
#pragma warning disable 252,252
                if (czgCalculatedChain.Nominal == czgCalculatedChain.SourceChain.Nominal) continue;
                czgCalculatedChain.Nominal = czgCalculatedChain.SourceChain.Nominal;
#pragma warning restore 252,252
                correctedChains.Add(czgCalculatedChain);
            }
        }

		public string GetMaxAnalogInputErrorMessage()
		{
			var czgConfig = this.CzgConfig as CzgConfig2;
			if (czgConfig == null) return "";
			int chainCount = czgConfig.ChainList.Count;
			int protectChainCount = czgConfig.ProtectList.Sum(p => p.InternalCircuits.Count);

			// With internal circuits present, the message gives the limit, the total inputs, the
			// chain count and each protection with circuits as name = count, joined by commas;
			// otherwise it gives only the limit. Example: 90 chains and one protection with 4
			// circuits give a total of 94. Without a CzgConfig2 the message is empty.
			string protectsText = string.Join(", ", czgConfig.ProtectList.Where(p => p.InternalCircuits.Any()).Select(p => p.Name + " = " + p.InternalCircuits.Count).ToList());
			return protectChainCount > 0
				 ? String.Format(Resources.MaximumAllowableNumberOfAnalogInputsCurrentCount, MaxAnalogInputCount, chainCount + protectChainCount, chainCount, protectsText)
				 : String.Format(Resources.MaximumAllowableNumberOfAnalogInputs, MaxAnalogInputCount);
		}

		public int GetCurrentAnalogInputCount()
		{
			var czgConfig = this.CzgConfig as CzgConfig2;
			// Counts each chain and each protection internal circuit as one analog input, the same
			// total the error message reports; 0 without a CzgConfig2.
			return czgConfig == null ? 0 : czgConfig.ChainList.Count + czgConfig.ProtectList.Sum(p => p.InternalCircuits.Count);
		}

        #endregion

        #region События

        #region ChainGroupNameChanged

        /// <summary>
        ///  Событие изменение имени группы цепей
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgChainGroup>> ChainGroupNameChanged;

        /// <summary>
        /// Вызывает события ChainGroupNameChanged.
        /// </summary>
        /// <param name="chain">Аргументы события.</param>
        internal void OnChainGroupNameChanged(CzgChainGroup chain)
        {
            // Each raiser invokes handlers only when some are subscribed. The event fields are not
            // serialized, so subscriptions do not survive serialization of the list.
            if (ChainGroupNameChanged != null)
            {

                ChainGroupNameChanged(this, new CzgObjectEventArgs<CzgChainGroup>(chain));
            }
        }

        #endregion ChainGroupNameChanged

        #region ChainNameChanged

        /// <summary>
        /// Событие изменения имени цепи
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgChain2>> ChainNameChanged;

		/// <summary>
		/// Вызывает события ChainNameChanged.
		/// </summary>
		/// <param name="chainPhase"></param>
		internal void OnChainNameChanged(CzgChain2 chainPhase)
		{
		    if (ChainNameChanged != null)
            {
                
				ChainNameChanged(this, new CzgElementEventArgs<CzgChain2>(chainPhase));
            }
		}

        #endregion ChainNameChanged

        #region ChainNominalChanged

        /// <summary>
        /// Событие изменения номинального значения цепи.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgChainGroup>> ChainNominalChanged;

        /// <summary>
        /// Вызывает события ChainNominalChanged.
        /// </summary>
        /// <param name="chain">Аргументы события.</param>
        internal void OnChainNominalChanged(CzgChainGroup chain)
        {
	        // Handlers receive the group, not a single chain.
	        if (ChainNominalChanged != null)
            {
                
                ChainNominalChanged(this, new CzgObjectEventArgs<CzgChainGroup>(chain));
            }
        }

        #endregion ChainNominalChanged

        #region ChainTransformationChanged

        /// <summary>
        /// Событие изменения вида/подвида цепи.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgChainGroup>> ChainTransformationChanged;

        /// <summary>
        /// Вызывает события ChainTransformationChanged.
        /// </summary>
        /// <param name="chain">Аргументы события.</param>
        internal void OnChainTransformationChanged(CzgChainGroup chain)
        {
	        if (ChainTransformationChanged != null)
            {
                
                ChainTransformationChanged(this, new CzgObjectEventArgs<CzgChainGroup>(chain));
            }
        }

        #endregion ChainTransformationChanged

        #region CzgParameterChanged

        /// <summary>
        /// Событие изменения параметра цепи.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgChainGroup>> ChainGroupCzgParameterChanged;

        /// <summary>
        /// Вызывает события ChainGroupCzgParameterChanged.
        /// </summary>
        /// <param name="chain">Аргументы события.</param>
        internal void OnChainGroupCzgParameterChanged(CzgChainGroup chain)
        {
	        if (ChainGroupCzgParameterChanged != null)
            {
                
                ChainGroupCzgParameterChanged(this, new CzgObjectEventArgs<CzgChainGroup>(chain));
            }
        }

        #endregion



        /// <summary>
        /// Удаление цепи.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgChain2>> ChainRemoved;

        /// <summary>
        /// Вызывает события ChainRemoved.
        /// </summary>
        /// <param name="chain">Аргументы события.</param>
        private void OnChainRemoved(CzgChain2 chain)
        {
	        if (ChainRemoved != null)
            {
                
                ChainRemoved(this, new CzgElementEventArgs<CzgChain2>(chain));
            }
        }

        /// <summary>
        /// Добавление цепи.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgChain2>> ChainAdded;

		/// <summary>
		/// Raised only by Add; AddChainGroup and ChaingGroupDrop don't raise it.
		/// </summary>
		private void OnChainAdded(CzgChain2 chain)
		{
		    if (ChainAdded != null)
            {

                ChainAdded(this, new CzgElementEventArgs<CzgChain2>(chain));
            }
		}

        /// <summary>
        /// До удаления цепи.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgChain2>> ChainRemoving;

		/// <summary>
		/// Вызывает события ChainRemoving.
		/// </summary>
		/// <param name="chain">Аргументы события.</param>
		private void OnChainRemoving(CzgChain2 chain)
		{
		    if (ChainRemoving != null)
            {
                
                ChainRemoving(this, new CzgElementEventArgs<CzgChain2>(chain));
            }
		}


        #region ChainGroupMoved

        /// <summary>
        /// Перемещение группы цепей.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgChainGroup>> ChainGroupMoved;

        /// <summary>
        /// Вызывает события ChainGroupMoved.
        /// </summary>
        /// <param name="chainGroup">Аргументы события.</param>
        private void OnChainGroupMoved(CzgChainGroup chainGroup)
        {
	        // Raised only by MoveChainGroup.
	        if (ChainGroupMoved != null)
            {
                
                ChainGroupMoved(this, new CzgObjectEventArgs<CzgChainGroup>(chainGroup));
            }
        }

        #endregion

        #region ChainGroupAdded

        /// <summary>
        /// Добавление группы цепей.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgChainGroup>> ChainGroupAdded;

        /// <summary>
        /// Вызывает события ChainGroupAdded.
        /// </summary>
        /// <param name="chainGroup">Аргументы события.</param>
        private void OnChainGroupAdded(CzgChainGroup chainGroup)
        {
	        // Raised by AddChainGroup after the group has its owner and harmonic; groups created
	        // by ChaingGroupDrop don't raise it.
	        if (ChainGroupAdded != null)
            {
                ChainGroupAdded(this, new CzgObjectEventArgs<CzgChainGroup>(chainGroup));
            }
        }

        #endregion

        #region ChainChangedGroupName

        /// <summary>
        /// Изменение имени группы цепей.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ChainChangedGroupNameEventArgs> ChainChangedGroupName;

        /// <summary>
        /// Вызывает события ChainChangedGroupName
        /// </summary>
        /// <param name="chain">Аргументы события.</param>
        /// <param name="prevValue"></param>
        internal void OnChainChangedGroupName(CzgChainGroup chain, string prevValue)
        {
	        if (ChainChangedGroupName != null)
            {
                ChainChangedGroupName(this, new ChainChangedGroupNameEventArgs(chain, prevValue));
            }
        }

        #endregion


        #region ChainChangedPhaseName

        /// <summary>
        /// Изменение имени цепи.
        /// </summary>
        [field: NonSerialized]
		public event EventHandler<ChainChangedPhaseNameEventArgs> ChainChangedPhaseName;

		/// <summary>
		/// Вызывает события ChainChangedPhaseName
		/// </summary>
		/// <param name="chainPhase">Аргументы события.</param>
		/// <param name="prevValue"></param>
		internal void OnChainChangedPhaseName(CzgChain2 chainPhase, string prevValue)
		{
            if (ChainChangedPhaseName != null)
            {
                ChainChangedPhaseName(this, new ChainChangedPhaseNameEventArgs(chainPhase, prevValue));
            }
		}

	    #endregion

	    #endregion

        #region Реализация ICZGChainList

        /// <summary>
        /// Explicit interface indexer that returns the chain at that flat position.
        /// </summary>
        ICzgChain ICZGChainList.this[int index]
		{
			get { return this[index]; }
		}

		/// <summary>
		/// Enumerates the list itself, so chains come in flat, group-ordered sequence.
		/// </summary>
		IEnumerable<ICzgChain> ICZGChainList.Items
		{
			get { return this; }
		}

		#endregion
	}
}
