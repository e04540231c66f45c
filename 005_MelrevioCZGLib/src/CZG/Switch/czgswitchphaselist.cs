using System.Collections.Generic;
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Switch
{
	/// <summary>
	/// Список фаз выключателей
	/// </summary>
	[Serializable]
	public class CZGSwitchPhaseList : CzgElementListComponent<CZGSwitchPhase, CzgConfigBase>
	{
		/// <summary>
		/// Имя компонента в кзп-файле.
		/// </summary>
		public const string _ComponentName = "SwitchPhase";

		public override string ComponentName
		{
			get { return _ComponentName; }
		}

		public CZGSwitchPhaseList(CzgConfigBase owner)
			: base(owner)
		{
		}

		/// <summary>
		/// Добавляет новую фазу коммутации в список.
		/// </summary>
		/// <param name="czgswitchphase">Фаза Выключателя</param>
		public void Add(CZGSwitchPhase czgswitchphase)
		{
			base.Add(czgswitchphase);
		}

		/// <summary>
		/// Удаляет фазу выключателя из списка.
		/// </summary>
		/// <param name="switchPhase">Фаза Выключателя</param>
		public new void Remove(CZGSwitchPhase switchPhase)
		{
			base.Remove(switchPhase);
		}

		/// <summary>
		/// The phase list is flat for all switches; phases are grouped by reference to their
		/// switch.
		/// </summary>
		internal void RemoveAllPhasesOfSwitch(CZGSwitch czgSwitch)
		{
			RemoveAll(phase => ReferenceEquals(phase.OwningSwitch, czgSwitch));
		}

		internal int GetSwitchPhaseCount(CZGSwitch czgSwitch)
		{
			return this.Count(phase => ReferenceEquals(phase.OwningSwitch, czgSwitch));
		}

		internal CZGSwitchPhase GetSwitchPhase(CZGSwitch czgSwitch, int phaseIndex)
		{
			// The index counts within the switch's own phases and gives null when out of range.
			return this.Where(phase => ReferenceEquals(phase.OwningSwitch, czgSwitch)).ElementAtOrDefault(phaseIndex);
		}

		internal int GetIndexOfSwitchPhase(CZGSwitch czgSwitch, CZGSwitchPhase switchPhase)
		{
			// Gives -1 when the phase does not belong to that switch.
			return this.Where(phase => ReferenceEquals(phase.OwningSwitch, czgSwitch)).ToList().IndexOf(switchPhase);
		}
	}
}
