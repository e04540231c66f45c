/*
 * Exposes the registration flags of one registrator event to a data grid as integer-indexed bool
 * properties, with one column per enabled interface or per journal index. The Value classes read
 * and write the flags, and the Changed classes only report whether a flag differs. A write is
 * ignored while the owning node's RegEnabled is false. Otherwise the write raises "Item[]" so the
 * row re-reads its cells, then calls the node's UpdateReg so its three-state Reg and Display
 * values and its Changed columns refresh.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2;

namespace Arm4.View
{
	abstract class RegInterfViewModel : ViewModelBase<RegistratorNodeBase>
	{
		public ICZGRegistratorEvent RegEvent { get; }

		public CZGInterfaceList InterfaceList { get; }
		
		public RegInterfViewModel(RegistratorNodeBase registratorNode, ICZGRegistratorEvent regEvent, CZGInterfaceList interfaceList) :base(registratorNode)
		{
			RegEvent = regEvent;
			InterfaceList = interfaceList;
		}

		public void UpdateItems()
		{
			// "Item[]" is the WPF name for a change to every indexer value, so all cells bound to
			// this[...] are read again.
			OnPropertyChanged("Item[]");
		}
	}

	class RegInterfValueViewModel : RegInterfViewModel
	{
		public RegInterfValueViewModel(RegistratorNodeBase registratorNode, ICZGRegistratorEvent regEvent, CZGInterfaceList interfaceList) : base(registratorNode, regEvent, interfaceList)
		{}

		/// <summary>
		/// The index selects the n-th enabled interface, not the n-th interface overall; an index
		/// past the end of EnabledInterfaces throws from the list.
		/// </summary>
		public bool this[int interfaceIndex]
		{
			get
			{
				var interf = InterfaceList.EnabledInterfaces[interfaceIndex];
				return RegEvent.RegistrationState.GetRegistration(interf);
			}
			set
			{
				// When the owning node forbids registration the write is dropped without any
				// message.
				if (!Owner.RegEnabled)
					return;
				var interf = InterfaceList.EnabledInterfaces[interfaceIndex];
				RegEvent.RegistrationState.SetRegistration(interf, value);
				UpdateItems();
				// Refreshes the node's aggregate Reg checkbox, which is derived from these same
				// per-interface flags.
				Owner.UpdateReg();
			}
		}
	}

	class RegInterfChangedViewModel : RegInterfViewModel
	{
		public RegInterfChangedViewModel(RegistratorNodeBase registratorNode, ICZGRegistratorEvent regEvent, CZGInterfaceList interfaceList) : base(registratorNode, regEvent, interfaceList)
		{}
		
		public bool this[int interfaceIndex]
		{
			get
			{
				var interf = InterfaceList.EnabledInterfaces[interfaceIndex];
				return RegEvent.RegistrationState.RegistrationChanged(interf);
			}
		}
	}

	abstract class RegJournalViewModel : ViewModelBase<RegistratorNodeBase>
	{
		public ICZGRegistratorEvent RegEvent {
			get;
		}

		public RegJournalViewModel(RegistratorNodeBase registratorNode, ICZGRegistratorEvent regEvent) : base(registratorNode)
		{
			RegEvent = regEvent;
		}

		public void UpdateItems()
		{
			OnPropertyChanged("Item[]");
		}
	}

	class RegJournalValueViewModel : RegJournalViewModel
	{
		public RegJournalValueViewModel(RegistratorNodeBase registratorNode, ICZGRegistratorEvent regEvent) : base(registratorNode, regEvent)
		{ }

		public bool this[int index]
		{
			get
			{
				// The index goes straight to the journal state with no mapping through the
				// interface list.
				return RegEvent.RegistrationState.GetJournalRegistration(index);
			}
			set
			{
				if (!Owner.RegEnabled)
					return;
				// The argument order here is (value, index), the reverse of
				// SetRegistration(interf, value) above.
				RegEvent.RegistrationState.SetJournalRegistration(value, index);
				UpdateItems();
				Owner.UpdateReg();
			}
		}
	}

	class RegJournalChangedViewModel : RegJournalViewModel
	{
		public RegJournalChangedViewModel(RegistratorNodeBase registratorNode, ICZGRegistratorEvent regEvent) : base(registratorNode, regEvent)
		{ }

		/// <summary>
		/// Read-only; it is refreshed when the owning node's UpdateReg calls
		/// RegJournalChanged.UpdateItems.
		/// </summary>
		public bool this[int index] => RegEvent.RegistrationState.JournalRegistrationChanged(index);
    }
}
