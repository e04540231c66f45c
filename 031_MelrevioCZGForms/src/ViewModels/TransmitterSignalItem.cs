/*
 * Wraps one transmitter signal as a row for a view: getters read from the signal, and setters pass
 * changes to Change methods on the owning view model instead of writing the signal. Read-only
 * properties also build display text for the block or LinkedImos the signal is tied to. They also
 * list the priorities allowed for the signal's group, taken from the transmitter settings in the
 * view model's configuration. Group and Priority writes are dropped while the view model reports
 * IsUpdating.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGForms.Properties;

namespace Melrevio.CZGForms.ViewModels
{
	/// <summary>
	/// Класс для предоставления информации о команде передатчика в Description представления
	/// </summary>
	public class TransmitterSignalItem
	{
		private readonly UPASKViewModel _ownerViewModel;
		private UpaskTransmitterSignal Signal;
		private UpaskTransmitter Transmitter;
		/// <summary>
		/// Builds 1..N, where N is CountAPriorities for group 0 and CountBPriorities for any other
		/// group. For example, group 0 with CountAPriorities 3 gives [1, 2, 3]. It returns an empty
		/// list if the view model, config, settings or transmitter is null. A new list is built on
		/// each read.
		/// </summary>
		public List<int> Priorities
		{
			get
			{
				var trans = _ownerViewModel?.CzgConfig?.UpaskSettings?.Transmitter;
				if (trans == null)
					return new List<int>();
				int maxPriority = Signal.Group == 0
					? trans.CountAPriorities
					: trans.CountBPriorities;

				return Enumerable.Range(1, maxPriority).ToList();
			}
		}
		public TransmitterSignalItem(UpaskTransmitter transmitter ,UPASKViewModel viewModel, UpaskTransmitterSignal signal)
		{
			_ownerViewModel = viewModel;
			Signal = signal;
			Transmitter = transmitter;
		}

		/// <summary>
		/// Номер команды
		/// </summary>
		public int Number
		{
			get { return Signal.Index + 1; }
		}

		/// <summary>
		/// Наименование команды
		/// </summary>
		public string CmdName
		{
            get { return Signal.SignalName; } 
			set
			{
                if (value == Signal.SignalName)
					return;
                _ownerViewModel.ChangeTransmitterSignalCmdName(Signal, value);
			}
		}

		/// <summary>
		/// Привязка к блоку/имос
		/// </summary>
		public string BlockOrImosLink
		{
			get
			{
				// A linked block wins over a LinkedImos link, and the bit is shown 1-based, so
				// BlockBitIndex 0 prints as bit 1. With neither link, the text is empty.
				if (Signal.LinkedBlock != null)
					return string.Format(Resources.TransmitterSignalItem_BlockLink_Block_Bit, Signal.LinkedBlock.Name, Signal.BlockBitIndex + 1);
				
			    return 
                    Signal.LinkedImos != null 
                        ? string.Format(Resources.TransmitterSignalItem_LogicSignal__0__, Signal.LinkedImos.FSAddress) 
                        : string.Empty;
			}
		}

		/// <summary>
		/// Дублируемая команда
		/// </summary>
		public bool DigitalReceive
		{
			get
			{
				return Signal.DigitalReceive;
			}
			set
			{
				if (value == Signal.DigitalReceive)
					return;
				_ownerViewModel.ChangeTransmitterSignalDigitalRecieve(Signal, value);
			}

		}

		/// <summary>
		/// Имя входного сигнала
		/// </summary>
		public string InputName
		{
			get
			{
				// Only a CzgDigitalBlock gives a circuit name; a linked block of another type
				// falls through to the LinkedImos check. BlockBitIndex must be a valid index into
				// Circuits.
				CzgDigitalBlock block = Signal.LinkedBlock as CzgDigitalBlock;
				if (block != null)
                    return block.Circuits[Signal.BlockBitIndex].Name;
			    if (Signal.LinkedImos != null)
				    return Signal.LinkedImos.Name;
			    return string.Empty;
			}

		}

		/// <summary>
		/// Группа
		/// </summary>
		public int Group
		{
			get { return Signal.Group; }
			set
			{
				// While the owner IsUpdating, any write is ignored, even one with a new value.
				if (_ownerViewModel.IsUpdating || Signal.Group == value)
					return;
				_ownerViewModel.ChangeTransmitterSignalGroup(Signal, value);
			}
		}

		/// <summary>
		/// Приоритет
		/// </summary>
		public int Priority
		{
			get { return Signal.Priority; }
			set
			{
				// Same rule as Group: writes are dropped during owner updates or when the value is
				// unchanged.
				if (_ownerViewModel.IsUpdating || Signal.Priority == value)
					return;

				_ownerViewModel.ChangeTransmitterSignalPriority(Signal, value);
			}
		}

		/// <summary>
		/// Длительность передачи
		/// </summary>
		public int TransferDuration
		{
			get
			{
				return Signal.TransferDuration;
			}
			set
			{
				if (value == Signal.TransferDuration)
					return;
				_ownerViewModel.ChangeTransmitterSignalTransferDuration(Signal, value);
			}
		}

		/// <summary>
		/// Вх/Выхд
		/// </summary>
		public bool InOut
		{
			get
			{
				return Signal.InOut;
			}
			set
			{
				if (value == Signal.InOut)
					return;
				_ownerViewModel.ChangeTransmitterSignalInOut(Signal, value);
			}
		}

		/// <summary>
		/// Наименвоание кнопки привязки
		/// </summary>
		public string BtnLinkText
		{
			// Fixed caption for the link button; it does not depend on the signal.
			get { return "..."; }
		}

		public bool TrackingCommand
		{
			get
			{
				return Signal.TrackingCmd;
			}
			set
			{
				if (value == Signal.TrackingCmd)
					return;
				_ownerViewModel.ChangeTransmitterSignalTrackingCmd(Signal, value);
			}
		}

		/// <summary>
		/// Частота 1
		/// </summary>
		public int Frequency1
		{
			get
			{
				return Signal.Frequency1;
			}
			set
			{
				if (value == Signal.Frequency1)
					return;
				// The frequency setters are the only ones that also pass the transmitter to the
				// view model.
				_ownerViewModel.ChangeTransmitterSignalFreq1(Transmitter, Signal, value);
			}
		}

		/// <summary>
		/// Частота 2
		/// </summary>
		public int Frequency2
		{
			get
			{
				return Signal.Frequency2;
			}
			set
			{
				if (value == Signal.Frequency2)
					return;
				_ownerViewModel.ChangeTransmitterSignalFreq2(Transmitter, Signal, value);
			}
		}
	}
}
