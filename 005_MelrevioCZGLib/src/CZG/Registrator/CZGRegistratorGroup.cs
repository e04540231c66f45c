using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Registrator;

namespace Melrevio.CZGLib.CZG.Registrator
{
	/// <summary>
	/// Базовый класс для представления группы регистраторов 
	/// </summary>
	[Serializable]
	public abstract class CZGRegistratorGroup :
		CZGElement<CZGRegistrator>, IEnumerable<ICZGRegistratorEvent>
	{
		/// <summary>
		/// Set once in the constructor and never replaced; Enabled and the mask counts and sizes of
		/// every derived group read through it.
		/// </summary>
		private readonly LZGRegistratorGroup _lzgRegistratorGroup;

		#region Properties

		/// <summary>
		/// Получение количества регистрируемых параметров
		/// </summary>
		public abstract int EventCount { get; }

		/// <summary>
		/// Полный список регистрируемых параметров данной
		/// группы
		/// </summary>
		public abstract IEnumerable<ICZGRegistratorEvent> RegistratorEvents { get; }

		/// <summary>
		/// Получение регистрируемого параметра по индексу
		/// </summary>
		public abstract ICZGRegistratorEvent GetRegistratorEvent(int index);

		/// <summary>
		/// Получение заголовка группы
		/// </summary>
		public virtual string Title
		{
			get { return Name; }
		}

		/// <summary>
		/// Признак того, что группа поддерживается в во
		/// всех конфигурациях
		/// </summary>
		public bool Enabled
		{
			get { return _lzgRegistratorGroup.Enabled; }
		}

		/// <summary>
		/// Индексатор для получения параметра по индексу(bitIndex)
		/// </summary>
		public ICZGRegistratorEvent this[int index]
		{
			get { return GetRegistratorEvent(index); }
		}

		/// <summary>
		/// Получение полного количества включенных регистрируемых параметров
		/// </summary>
		public virtual int EnabledRegistratorEventsCount
		{
			get { return RegistratorEvents.Count(regEvent => regEvent.Enabled); }
		}

		/// <summary>
		/// Получение последовательности включенных регистрируемых параметров группы
		/// </summary>
		public virtual IEnumerable<ICZGRegistratorEvent> EnabledRegistratorEvents
		{
			get { return RegistratorEvents.Where(regEvent => regEvent.Enabled).ToList(); }
		}

		/// <summary>
		/// Получение последовательности регистрируемых параметров группы для отобажения в конфигураторе
		/// </summary>
		public List<ICZGRegistratorEvent> DisplayRegistratorEvents
		{
			get { return RegistratorEvents.Where(regEvent => regEvent.ShowInARM).ToList(); }
		}

		/// <summary>
		/// Получение последовательности включенных регистрируемых параметров группы для отобажения в конфигураторе
		/// </summary>
		public List<ICZGRegistratorEvent> DisplayEnabledRegistratorEvents
		{
			get { return RegistratorEvents.Where(regEvent => regEvent.Enabled && regEvent.ShowInARM).ToList(); }
		}

		/// <summary>
		/// Получение последовательности регистрируемых параметров с фильтром в конфигураторе «Показать и скрыть события»
		/// </summary>
		public List<ICZGRegistratorEvent> DisplayRegistratorAndHideEvents
		{
			get { return RegistratorEvents.Where(regEvent => regEvent.ShowInARM || regEvent.Registerable).ToList(); }
		}

		/// <summary>
		/// Свойство доступа к неизменяемой LZG части группы
		/// </summary>
		public LZGRegistratorGroup LzgRegistratorGroup
		{
			get { return _lzgRegistratorGroup; }
		}

		#endregion Properties

		protected CZGRegistratorGroup(CZGRegistrator owner, LZGRegistratorGroup lzgRegGroup)
			: base(owner)
		{
			// The LZG group must not be null here, because its Name is read on the next line.
			_lzgRegistratorGroup = lzgRegGroup;
			Name = lzgRegGroup.Name;
			// The name comes from the LZG description and is locked read-only; AcceptChanges then
			// clears the change state so a freshly built group does not count as edited.
			SetCzgParameterReadOnly(Name_Param, true);
			AcceptChanges();
		}


		#region Members

		/// <summary>
		/// Получение включенного регистрируемого параметра по индексу. Если включено
		/// несколько регистраторов - берется регистратор с первым индексом, остальные регистраторы
		/// синхронизуются по нему
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public virtual ICZGRegistratorEvent GetEnabledRegistratorEvent(int index)
		{
			// Index counts only enabled events, in enumeration order. An index past the last
			// enabled event makes ElementAt throw ArgumentOutOfRangeException.
			return (this.Where(regEvent => regEvent.Enabled).ElementAt(index));
		}

		/// <summary>
		/// Получение регистрируемого параметра по индексу 
		/// для отобажения в конфигураторе
		/// </summary>
		public ICZGRegistratorEvent GetDisplayRegistratorEvent(int index)
		{
			return (this.Where(regEvent => regEvent.ShowInARM).ElementAt(index));
		}

		/// <summary>
		/// Получение регистрируемого параметра по индексу 
		/// для отобажения в конфигураторе «Показать и скрыть события»
		/// </summary>
		public ICZGRegistratorEvent GetDisplayAndHideRegistratorEvent(int index)
		{
			return (this.Where(regEvent => regEvent.ShowInARM || regEvent.Registerable).ElementAt(index));
		}

		/// <summary>
		/// Получение количества событий в группе, которые
		/// включены в АРМ регистратора
		/// </summary>
		/// <param name="interf"></param>
		/// <returns></returns>
		public int GetArmEnableRegistratorEventCount(CZGInterface interf)
		{
			return this.Count(regEvent => regEvent.RegistrationState.GetRegistrationEnable(interf));
		}

		/// <summary>
		/// Finds the eventIndex-th event (zero-based) among those with registration enabled for the
		/// interface. Returns null when there are fewer, so callers treat an out-of-range index as
		/// "not registered" instead of throwing.
		/// </summary>
		private ICZGRegistratorEvent GetArmEnableRegistratorEvent(CZGInterface interf, int eventIndex)
		{
			int index = 0;
			foreach (ICZGRegistratorEvent regEvent in this)
			{
				if (regEvent.RegistrationState.GetRegistrationEnable(interf))
				{
					if (index == eventIndex) return regEvent;
					index++;
				}
			}
			return null;
		}

		/// <summary>
		/// Получение состояния разрешения регистраации события с
		/// определенным индексом в группе, если в список включены только 
		/// параметры с установленном разрешением регистрации регистратора
		/// </summary>
		public bool GetArmEnableRegistratorEventRegistrationEnable(CZGInterface interf, int eventIndex)
		{
		    var targetRegistratorEvent = GetArmEnableRegistratorEvent(interf, eventIndex);
		    return targetRegistratorEvent != null && targetRegistratorEvent.RegistrationState.GetRegistrationEnable(interf);
		}

		/// <summary>
		/// Установка состояния разрешения регистраации события с
		/// определенным индексом в группе, если в список включены только 
		/// параметры с установленном разрешением регистрации регистратора
		/// </summary>
		public void SetArmEnableRegistratorEventRegistrationEnable(CZGInterface interf, int eventIndex, bool enable)
		{
		    var targetRegistratorEvent = GetArmEnableRegistratorEvent(interf, eventIndex);
		    if (targetRegistratorEvent != null)
			   targetRegistratorEvent.RegistrationState.SetRegistrationEnable(interf, enable);
		}

		/// <summary>
		/// Получение состояния регистраации события с
		/// определенным индексом в группе, если в список включены только 
		/// параметры с установленном разрешением регистрации регистратора
		/// </summary>
		public bool GetArmEnableRegistratorEventRegistration(CZGInterface interf, int eventIndex)
		{
			var targetRegistratorEvent = GetArmEnableRegistratorEvent(interf, eventIndex);
			return targetRegistratorEvent != null && targetRegistratorEvent.RegistrationState.GetRegistration(interf);
		}

		/// <summary>
		/// Установка состояния регистраации события с
		/// определенным индексом в группе, если в список включены только 
		/// параметры с установленном разрешением регистрации регистратора
		/// </summary>
		public void SetArmEnableRegistratorEventRegistration(CZGInterface interf, int eventIndex, bool registration)
		{
			var targetRegistratorEvent = GetArmEnableRegistratorEvent(interf, eventIndex);
			if (targetRegistratorEvent != null)
			    targetRegistratorEvent.RegistrationState.SetRegistration(interf, registration);
		}

		/// <summary>
		/// Получение регистрируемого параметра по 
		/// битовому индексу в mask32
		/// </summary>
		public virtual ICZGRegistratorEvent GetRegistratorEventByBitIndex(int bitIndex)
		{
			// A bit index at or past EventCount returns null, so the mask loops can walk a full
			// 32-bit word beyond the last event. Negative indices still go to the indexer.
			return (bitIndex < EventCount ? this[bitIndex] : null);
		}


		/// <summary>
		/// Получение количества 32-битовых масок группы
		/// </summary>
		public virtual int Mask32Count
		{
			get
			{
				return _lzgRegistratorGroup.Mask32Count;
			}
		}

		public virtual int Mask32Size
		{
			get { return _lzgRegistratorGroup.Mask32Size; }
		}

	    /// <summary>
		/// Получение маски разрешения регистрации в 32-битовом слове по индексу маски
		/// </summary>
		internal virtual uint GetRegistrationEnableMask32(int mask32Index, CZGInterface interf)
		{
			uint mask32 = 0;
			// Each mask covers 32 events. For example, mask index 2 covers bit indices 64 to 95,
			// and event 70 lands on bit 6.
			int startBitIndex = mask32Index << 5;
			int endBitIndex = startBitIndex + 32;
			for (int bitIndex = startBitIndex; bitIndex < endBitIndex; bitIndex++)
			{
				ICZGRegistratorEvent regEvent = GetRegistratorEventByBitIndex(bitIndex);
				// The else branch clears a bit the loop has not set yet, so every bit for a
				// missing event stays zero.
				if (regEvent != null && regEvent.RegistrationState.GetRegistrationEnable(interf))
					mask32 |= (uint)1 << (bitIndex % 32);
				else
					mask32 &= ~((uint)1 << (bitIndex % 32));
			}
			return mask32;
		}

		/// <summary>
		/// Получение маски регистрации в 32-битовом слове по индексу маски
		/// </summary>
		internal virtual uint GetRegistrationMask32(int mask32Index, CZGInterface interf)
		{
			uint mask32 = 0;
			int startBitIndex = mask32Index << 5;
			int endBitIndex = startBitIndex + 32;
			for (int bitIndex = startBitIndex; bitIndex < endBitIndex; bitIndex++)
			{
				ICZGRegistratorEvent regEvent = GetRegistratorEventByBitIndex(bitIndex);
				if (regEvent != null && regEvent.RegistrationState.GetRegistration(interf))
					mask32 |= (uint)1 << (bitIndex % 32);
				else
					mask32 &= ~((uint)1 << (bitIndex % 32));
			}
			return mask32;
		}

		/// <summary>
		/// Получение маски отображения в 32-битовом слове по индексу маски 
		/// </summary>
		/// <param name="mask32Index">Индекс маски</param>
		/// <param name="interf">Интерфейс конфигуратора</param>
		/// <returns>Маска отображения в конфигураторе</returns>
		internal virtual uint GetDisplayMask32(int mask32Index, CZGInterface interf)
		{
			uint mask32 = 0;
			int startBitIndex = mask32Index << 5;
			int endBitIndex = startBitIndex + 32;
			for (int bitIndex = startBitIndex; bitIndex < endBitIndex; bitIndex++)
			{
				ICZGRegistratorEvent regEvent = GetRegistratorEventByBitIndex(bitIndex);
				if (regEvent != null && regEvent.RegistrationState.GetDisplay(interf))
					mask32 |= (uint)1 << (bitIndex % 32);
				else
					mask32 &= ~((uint)1 << (bitIndex % 32));
			}
			return mask32;
		}

		/// <summary>
		/// Unlike the other getters, this one reads a journal by its index and not by interface.
		/// </summary>
		internal virtual uint GetJournalMask32(int mask32Index, int index)
		{
			uint mask32 = 0;
			int startBitIndex = mask32Index << 5;
			int endBitIndex = startBitIndex + 32;
			for (int bitIndex = startBitIndex; bitIndex < endBitIndex; bitIndex++)
			{
				ICZGRegistratorEvent regEvent = GetRegistratorEventByBitIndex(bitIndex);
				if (regEvent != null && regEvent.RegistrationState.GetJournalRegistration(index))
					mask32 |= (uint)1 << (bitIndex % 32);
			}
			return mask32;

		}

		/// <summary>
		/// Установка маски разрешения регистрации в 32-битовом слове по индексу маски
		/// </summary>
		/// <param name="mask32Index">Индекс маски</param>
		/// <param name="interf">Интерфейс конфигуратора</param>
		/// <param name="enable32">Маска разрешения регистрации</param>
		internal virtual void SetRegistrationEnableMask32(int mask32Index, CZGInterface interf, uint enable32)
		{
            // A disabled group ignores incoming masks, so its event states stay as constructed.
            if (!Enabled)
                return;
			int startBitIndex = mask32Index << 5;
			int endBitIndex = startBitIndex + 32;
			for (int bitIndex = startBitIndex; bitIndex < endBitIndex; bitIndex++)
			{
				ICZGRegistratorEvent regEvent = GetRegistratorEventByBitIndex(bitIndex);
				// Only events that already have registration enabled are updated, so a mask can
				// switch enabling off but never turn it on.
				// SetRegistrationEnableMask32_Convertation applies every bit with no such check.
				if (regEvent != null && regEvent.RegistrationState.GetRegistrationEnable(interf))
				{
					// 1 is an int here and % binds tighter than <<, so the shift is 0..31; bit 31
					// gives a negative int that still tests correctly after promotion to long.
					bool enabled = (enable32 & (1 << bitIndex % 32)) != 0;
					regEvent.RegistrationState.SetRegistrationEnable(interf, enabled);
				}
			}
		}

	    internal virtual void SetRegistrationEnableMask32(int mask32Index, uint enable32)
	    {
            if (!Enabled)
                return;
	        int startBitIndex = mask32Index << 5;
            int endBitIndex = startBitIndex + 32;
            for (var bitIndex = startBitIndex; bitIndex < endBitIndex; bitIndex++)
            {
                var regEvent = GetRegistratorEventByBitIndex(bitIndex);
                if (regEvent != null)
                    if (regEvent.RegistrationState.GetRegistrationEnable())
                    {
                        bool enabled = (enable32 & (1 << bitIndex % 32)) != 0;
                        regEvent.RegistrationState.SetRegistrationEnable(enabled);
                    }
            }
	    }

		/// <summary>
		/// Установка маски регистрации в 32-битовом слове по индексу маски
		/// </summary>
		/// <param name="mask32Index">Индекс маски</param>
		/// <param name="interf">Интерфейс конфигуратора</param>
		/// <param name="registration32">Маска регистрации</param>
		internal virtual void SetRegistrationMask32(int mask32Index, CZGInterface interf, uint registration32)
		{
			if (!Enabled)
				return;
			int startBitIndex = mask32Index << 5;
			int endBitIndex = startBitIndex + 32;
			for (int bitIndex = startBitIndex; bitIndex < endBitIndex; bitIndex++)
			{
				ICZGRegistratorEvent regEvent = GetRegistratorEventByBitIndex(bitIndex);
				if (regEvent != null)
				{
					bool enabled = (registration32 & (1 << bitIndex % 32)) != 0;
					regEvent.RegistrationState.SetRegistration(interf, enabled);
				}
			}
		}

		/// <summary>
		/// Установка маски отображения в 32-битовом слове по индексу маски
		/// </summary>
		/// <param name="mask32Index">Индекс маски</param>
		/// <param name="interf">Интерфейс конфигуратора</param>
		/// <param name="display32">Маска отображения в конфигураторе</param>
		internal virtual void SetDisplayMask32(int mask32Index, CZGInterface interf, uint display32)
		{
			if (!Enabled)
				return;
			int startBitIndex = mask32Index << 5;
			int endBitIndex = startBitIndex + 32;
			for (int bitIndex = startBitIndex; bitIndex < endBitIndex; bitIndex++)
			{
				ICZGRegistratorEvent regEvent = GetRegistratorEventByBitIndex(bitIndex);
				if (regEvent != null)
				{
					bool enabled = (display32 & (1 << bitIndex % 32)) != 0;
					regEvent.RegistrationState.SetDisplay(interf, enabled);
				}
			}
		}

	    internal virtual void SetDisplayMask32(int mask32Index, uint display32)
	    {
            if (!Enabled)
                return;
	        int startBitIndex = mask32Index << 5;
            int endBitIndex = startBitIndex + 32;
            for (int bitIndex = startBitIndex; bitIndex < endBitIndex; bitIndex++)
            {
                var regEvent = GetRegistratorEventByBitIndex(bitIndex);
                if (regEvent != null)
                {
                    bool enabled = (display32 & (1 << bitIndex % 32)) != 0;
                    regEvent.RegistrationState.SetDisplay(enabled);
                }
            }
	    }

		internal virtual void SetJournalMask32(int mask32Index, uint registration32, int index)
		{
			if (!Enabled)
				return;
			int startBitIndex = mask32Index << 5;
			int endBitIndex = startBitIndex + 32;
			for (int bitIndex = startBitIndex; bitIndex < endBitIndex; bitIndex++)
			{
				ICZGRegistratorEvent regEvent = GetRegistratorEventByBitIndex(bitIndex);
				if (regEvent != null)
				{
					bool registration = (registration32 & (1 << bitIndex % 32)) != 0;
					regEvent.RegistrationState.SetJournalRegistration(registration, index);
				}
			}

		}

		/// <summary>
		/// Unlike SetJournalMask32, this runs even when the group is disabled, so journals are
		/// created for every event that exists.
		/// </summary>
		internal virtual void CreateJournalMask32(int mask32Index, uint registration32, int index)
		{
			int startBitIndex = mask32Index << 5;
			int endBitIndex = startBitIndex + 32;
			for (int bitIndex = startBitIndex; bitIndex < endBitIndex; bitIndex++)
			{
				ICZGRegistratorEvent regEvent = GetRegistratorEventByBitIndex(bitIndex);
				if (regEvent != null)
				{
					bool registration = (registration32 & (1 << bitIndex % 32)) != 0;
					regEvent.RegistrationState.CreateJournal(index, registration);
				}
			}

		}
		#endregion Members

		#region IEnumerator<ICZGRegistratorEvent> Members

		public IEnumerator<ICZGRegistratorEvent> GetEnumerator()
		{
			return RegistratorEvents.GetEnumerator();
		}

		#endregion IEnumerator<ICZGRegistratorEvent> Members

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return RegistratorEvents.GetEnumerator();
		}

		#endregion IEnumerable Members

		internal void RefreshNames()
		{
			foreach (var eventItem in RegistratorEvents)
			{
				switch (eventItem)
				{
					case CzgEmptyRegistratorEvent empEvent:
						empEvent.Name = string.Empty;
						break;
					case CzgRegistratorEvent2 z2Event :
						z2Event.Name = GetRegistratorEventName(eventItem);
						break;
					case CZGSimpleRegistratorEvent csEvent :
						csEvent.Name = GetRegistratorEventName(eventItem);
						break;
				}
			}
		}

		protected virtual string GetRegistratorEventName(ICZGRegistratorEvent czgRegistratorEvent)
		{
			return czgRegistratorEvent.Name;
		}


		/// <summary>
		/// Returns null when the owner chain has no CzgConfig2. A group name that matches no
		/// enabled LZG group falls back to group index 3.
		/// </summary>
		protected Dictionary<RegistratorMaskType, List<uint>> GetRegMasks(string regGroupName)
		{
			var czgConfig = OwnerHelper.GetOwner<CZG2.CzgConfig2>(Owner);
			if (czgConfig == null) return null;
			var regGroup =
				czgConfig.LZGConfig.Registrator.FirstOrDefault(
					g => g.Enabled && string.Equals(g.Name, regGroupName, StringComparison.InvariantCultureIgnoreCase));
			int prcGroupIndex = regGroup == null ? 3 : regGroup.Index + 1;

			ETALReader reader = CzgConfigBase.ReadCzgFile(czgConfig.FileName);
			var regMasks = Enum.GetValues(typeof (RegistratorMaskType)).Cast<RegistratorMaskType>().
				ToDictionary(key => key, value => ReadRegGroupMasksFromCzgFile(reader, value, prcGroupIndex));
			return regMasks;
		}

		protected List<uint> ReadRegGroupMasksFromCzgFile(IETALReader reader, RegistratorMaskType maskType, int regGroupIndex)
		{
			var mask = new List<uint>();
			// Sections RegMask1, RegMask2 and so on are read until the first missing number; a gap
			// ends the scan.
			int j = 1;
			while (reader.SectionExists(string.Format("RegMask{0}", j)))
			{
				int numPrcGroup = reader.ReadElementParameterAsInt(string.Format("RegMask{0}", j), regGroupIndex, 0, 0);
				for (int i = 0; i < numPrcGroup; i++)
				{
					// Each entry takes three parameters per mask, and the mask type value picks
					// one of the three. For example, entry i=2 with type value 1 reads parameter
					// 7. A missing value reads as zero.
					string testString = reader.ReadElementParameterAsString(string.Format("RegMask{0}", j), regGroupIndex,
						i*3 + (int) maskType,
						"0x00000000");
					// Convert.ToUInt32 with base 16 accepts the 0x prefix and throws
					// FormatException on text that is not hexadecimal.
					mask.Add(Convert.ToUInt32(testString, 16));
				}
				j += 1;
			}
			return mask;
		}

		protected virtual void SetRegistrationEnableMask32_Convertation(int mask32Index, CZGInterface interf, uint enable32)
		{
			int startBitIndex = mask32Index << 5;
			int endBitIndex = startBitIndex + 32;
			for (int bitIndex = startBitIndex; bitIndex < endBitIndex; bitIndex++)
			{
				ICZGRegistratorEvent regEvent = GetRegistratorEventByBitIndex(bitIndex);
				if (regEvent != null)
				{
					bool enabled = (enable32 & (1 << bitIndex % 32)) != 0;
					regEvent.RegistrationState.SetRegistrationEnable(interf, enabled);
				}
			}
		}
	}
}
