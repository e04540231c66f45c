 /*
  * Keeps this registrator group's events in step with a protects list. The constructor subscribes
  * to the list's add, remove, reorder and rename events, and each handler makes the same change to
  * the group's events. An added protect gets a new on/off event bound to it. A removed protect's
  * event is found by reference, a reorder moves each event to its protect's index, and a rename
  * updates the event at the protect's index.
  */
 namespace Melrevio.CZGLib.CZG2.Registrator
{
	using System;
	using Protects;
	using CZG;
	using System.Linq;
	using System.Globalization;
	using LZG.Registrator;
	using Melrevio.CZGLib.Properties;

	/// <summary>
	/// Группа записи срабатываний логических защит в осциллограмму.
	/// </summary>
	[Serializable]
	class CzgProtectsOnOffRegistratorGroup2 : CzgRegistratorGroup2
	{
		#region Поля

		/// <summary>
		/// Список защит с их параметрами.
		/// </summary>
		private CzgProtectsList2 m_ProtectsList;

		#endregion

		#region Свойства

		public override string Title
		{
			get
			{
				return Resources.CzgProtectsOnOffRegistratorGroup2_Title_Ввод_вывод_ио;
			}
		}

		#endregion

		#region Конструкторы

		public CzgProtectsOnOffRegistratorGroup2(CzgRegistrator2 owner, LZGRegistratorGroup lzgRegGroup, CzgProtectsList2 protectsList)
			: base(owner, lzgRegGroup)
		{
			// The owner is checked only after the base constructor has already received it.
			if (owner == null)
				throw new ArgumentNullException("owner");
			// This throws before any subscription, so a null list leaves no handlers attached.
			this.m_ProtectsList = protectsList ?? throw new ArgumentNullException("protectsList");
			this.m_ProtectsList.ProtectAdded += new EventHandler<CzgElementEventArgs<CzgProtect2>>(m_ProtectsList_ProtectAdded);
			this.m_ProtectsList.ProtectRemoved += new EventHandler<CzgElementEventArgs<CzgProtect2>>(m_ProtectsList_ProtectRemoved);
			this.m_ProtectsList.ProtectsOrderChanged += new EventHandler(m_ProtectsList_ProtectsOrderChanged);
			this.m_ProtectsList.ProtectNameChanged += new EventHandler<CzgElementEventArgs<CzgProtect2>>(m_ProtectsList_ProtectNameChanged);
		}

		#endregion

		#region Обработчики событий

		private void m_ProtectsList_ProtectNameChanged(object sender, CzgElementEventArgs<CzgProtect2> e)
		{
			// This assumes event positions match protect indexes; the cast throws if the event at
			// that index is of another type.
			CzgProtectOnOffRegistratorEvent2 rEvent = (CzgProtectOnOffRegistratorEvent2)GetRegistratorEvent(e.Element.Index);
			rEvent.Name = e.Element.Name;
		}

		private void m_ProtectsList_ProtectsOrderChanged(object sender, EventArgs e)
		{
			// ToList takes a snapshot, so moving events cannot disturb the enumeration.
			var protEvents =
				RegistratorEvents.OfType<CzgProtectOnOffRegistratorEvent2>().ToList();

			foreach (var protEvent in protEvents)
				this.MoveRegistratorEventTo(protEvent.Protect.Index, protEvent);
		}

		private void m_ProtectsList_ProtectRemoved(object sender, CzgElementEventArgs<CzgProtect2> e)
		{
			// This matches the protect by reference identity; Cast throws if the group holds
			// events of another type.
			this.RemoveRegistratorEvent(
				RegistratorEvents.Cast<CzgProtectOnOffRegistratorEvent2>().FirstOrDefault(
					(re) => (object)re.Protect == (object)e.Element));
		}

		private void m_ProtectsList_ProtectAdded(object sender, CzgElementEventArgs<CzgProtect2> e)
		{
			this.AddRegistratorEvent(new CzgProtectOnOffRegistratorEvent2(this, e.Element));
		}

		#endregion

		public override string GetPath()
		{
			return String.Format(
				CultureInfo.InvariantCulture,
				Resources.EventRecorderGroup, this.Title);
		}
	}
}
