/*
 * Holds a registrator group whose events are built one-to-one from the LZG group's events at
 * construction, in the same order. As a result, an event's position in the list doubles as its bit
 * index in the 32-bit masks. The group supplies localized titles for two known group names. When
 * the LZG group gives no mask count, it computes one from the event count.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Melrevio.CZGLib.LZG.Registrator;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Registrator
{
	[Serializable]
	public class CZGSimpleRegistratorGroup : CZGRegistratorGroup
	{
		private readonly CzgChildObjectList<CZGSimpleRegistratorEvent> _eventList;

		#region Properties

		/// <summary>
		/// Получение полного количества регистрируемых параметров
		/// </summary>
		public override int EventCount
		{
			get { return _eventList.Count; }
		}

		public override IEnumerable<ICZGRegistratorEvent> RegistratorEvents
		{
			get { return _eventList.AsEnumerable(); }
		}

		/// <summary>
		/// Получение заголовка группы
		/// </summary>
		public override string Title
		{
			get
			{
				switch (Name)
				{
					case "StateDSP":
						return Resources.RegistratorGroupsNamesStateDspName;
					case "SSF":
						return Resources.RegistratorGroupsNamesStateSsfName;
					default:
						return base.Title;
				}
			}
		}

		public override int Mask32Count
		{
			get
			{
				if (base.Mask32Count != 0)
					return base.Mask32Count;

				// The fallback rounds events up to 16-bit words, then rounds the words up to
				// pairs. For example, 40 events give 3 words and therefore 2 masks of 32 bits.
				int mask16Count = (int) Math.Ceiling(EventCount/16.0);
				return (int) Math.Ceiling(mask16Count/2.0);
			}
		}

		#endregion Properties

		#region ctor

		public CZGSimpleRegistratorGroup(CZGRegistrator owner, LZGRegistratorGroup lzgRegGroup)
			: base(owner, lzgRegGroup)
		{
			RegisterChildEntities(_eventList = new CzgChildObjectList<CZGSimpleRegistratorEvent>(this));

			for (int i = 0; i < lzgRegGroup.EventCount; i++)
			{
				LZGRegistratorEvent lzgEvent = lzgRegGroup[i];
				var czgEvent = new CZGSimpleRegistratorEvent(this, lzgEvent);

				_eventList.Add(czgEvent);
			}
		}

		#endregion ctor

		/// <summary>
		/// The bit index is the event's position in the list, which matches the mask layout used by
		/// the base class.
		/// </summary>
		internal int BitIndexOf(CZGSimpleRegistratorEvent item)
		{
			return _eventList.IndexOf(item);
		}

		public override ICZGRegistratorEvent GetRegistratorEvent(int index)
		{
			return _eventList[index];
		}

		public override string GetPath()
		{
			return string.Format(
							System.Globalization.CultureInfo.InvariantCulture,
							Properties.Resources.EventRecorderGroup,
							Title);
		}
	}
}
