/*
 * Wraps one receiver signal as a row for a view: every getter reads straight from the wrapped
 * signal, while every setter hands the new value to a Change method on the owning view model
 * instead of writing the signal itself. Setters return early when the value equals the current
 * one, so unchanged edits never reach the view model.
 */
using Melrevio.CZGLib.CZG2.UPASK;

namespace Melrevio.CZGForms.ViewModels
{
	/// <summary>
	/// Класс для предоставления информации о команде приемника в Description представления
	/// </summary>
	public class ReceiverSignalItem
	{
		/// <summary>
		/// Every changing setter calls through this field without a null check, so it must be set
		/// for edits to work.
		/// </summary>
		private readonly UPASKViewModel _ownerViewModel;
		public UpaskReceiverSignal Signal;
		public UpaskReceiver Receiver;

		public ReceiverSignalItem(UpaskReceiver receiver ,UPASKViewModel viewModel, UpaskReceiverSignal signal)
		{
			_ownerViewModel = viewModel;
			Signal = signal;
			Receiver = receiver;
		}

		public int Number 
		{ 
			 // Shown 1-based: a signal with Index 0 displays as number 1.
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
				// Equality guard shared by all setters: writing back the value already held does
				// nothing, so the view model is called only for real changes.
				if (value == Signal.SignalName)
					return;
				_ownerViewModel.ChangeReceiverSignalName(Signal, value);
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
				_ownerViewModel.ChangeReceiverSignalInOut(Signal, value);
			} 
		}

		public bool DigitalTransmission
		{
			get
			{
				return Signal.DigitalTransmission;
			}
			set
			{
				if (value == Signal.DigitalTransmission)
					return;
				_ownerViewModel.ChangeReceiverSignalDigitalTransmission(Signal, value);
			}
		}

		/// <summary>
		/// Номер команды для переназначения
		/// </summary>
		public int CommandNumForReassign
		{ 
			get
			{
				return Signal.CommandNumForReassign;
			}
			set
			{
				if (value == Signal.CommandNumForReassign)
					return;
				_ownerViewModel.ChangeReceiverCommandNumForReassign(Signal, value);
			} 
		}

		/// <summary>
		/// Задержка срабатывания, мс
		/// </summary>
		public int ReactionDelay
		{ 
			get
			{
				 return Signal.ReactionDelay;
			} 
			set
			{
				if (value == Signal.ReactionDelay)
					return;
				_ownerViewModel.ChangeReceiverSignalReactionDelay(Signal, value);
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
				// Only the two frequency setters also pass the receiver to the view model along
				// with the signal.
				_ownerViewModel.ChangeReceiverSignalFreq1(Receiver, Signal, value);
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
				_ownerViewModel.ChangeReceiverSignalFreq2(Receiver, Signal, value);
			}
		}
	}
}
