/*
 * Edits an Iec104 client's settings: each property reads straight from the wrapped
 * CzgIec104Client, and each setter does nothing when the value is unchanged, otherwise builds the
 * matching command from the supplied commands object and runs it. Commands go through the
 * document's command manager when it has one and are executed directly otherwise. Only a Name
 * change also invokes the form-update callback. Two static helpers check a proposed name and an
 * integer range and return a message for display.
 */
using System;
using System.Linq;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.ViewModels.Iec104Server
{
	public class Iec104ClientViewModel
	{
		public readonly CzgIec104Client Client;
		private readonly CzgDocumentView2 _document;
		private readonly Iec104ServerCzgCommands _commands;
		private readonly Action _formUpdate;

		/// <summary>
		/// Client, document and commands must be non-null; formUpdate may be null, in which case
		/// Name changes refresh nothing.
		/// </summary>
		public Iec104ClientViewModel(CzgIec104Client client, CzgDocumentView2 document, Iec104ServerCzgCommands commands, Action formUpdate)
		{
			Client = client ?? throw new ArgumentNullException(nameof(client));
			_document = document ?? throw new ArgumentNullException(nameof(document));
			_commands = commands ?? throw new ArgumentNullException(nameof(commands));
			_formUpdate = formUpdate;
		}

		public string Name
		{
			get => Client.Name;
			set
			{
				if (Client.Name == value)
				{
					return;
				}
				ExecuteCommand(_commands.ClientNameChangeCzgCommand(Client, value));
				_formUpdate?.Invoke();
			}
		}

		public int LocalPort
		{
			get => Client.LocalPort;
			set
			{
				if (Client.LocalPort != value)
				{
					ExecuteCommand(_commands.ClientLocalPortChangedCzgCommand(Client, value));
				}
			}
		}

		public int TimeOut
		{
			get => Client.ClientTimeOut;
			set
			{
				if (Client.ClientTimeOut != value)
				{
					ExecuteCommand(_commands.ClientTimeOutChangedCzgCommand(Client, value));
				}
			}
		}

		public System.Net.IPAddress Address
		{
			get => Client.ClientAddress;
			set
			{
				if (Equals(Client.ClientAddress, value))
				{
					return;
				}
				ExecuteCommand(_commands.ClientAddressChangedCzgCommand(Client, value));
			}
		}

		public int Port
		{
			get => Client.ClientPort;
			set
			{
				if (Client.ClientPort != value)
				{
					ExecuteCommand(_commands.ClientPortChangedCzgCommand(Client, value));
				}
			}
		}

		public int AsduAddressSize
		{
			get => Client.AsduAddressSize;
			set
			{
				if (Client.AsduAddressSize != value)
				{
					ExecuteCommand(_commands.ClientAsduAddressSizeChanged(Client, value));
				}
			}
		}

		public int FieldSize
		{
			get => Client.TransmissionReasonFieldSize;
			set
			{
				if (Client.TransmissionReasonFieldSize != value)
				{
					ExecuteCommand(_commands.ClientTransmissionReasonFieldSizeChanged(Client, value));
				}
			}
		}

		public int AddressSize
		{
			get => Client.ObjectInfoAddressSize;
			set
			{
				if (Client.ObjectInfoAddressSize != value)
				{
					ExecuteCommand(_commands.ClientObjectInfoAddressSizeChanged(Client, value));
				}
			}
		}

		public int MaxApduNumber
		{
			get => Client.MaximumNumberApduWithoutConfirmation;
			set
			{
				if (Client.MaximumNumberApduWithoutConfirmation != value)
				{
					ExecuteCommand(_commands.ClientMaximumNumberApduWithoutConfirmationChanged(Client, value));
				}
			}
		}

		public int SendingACK
		{
			get => Client.SendingAckAfterReceivingApdu;
			set
			{
				if (Client.SendingAckAfterReceivingApdu != value)
				{
					ExecuteCommand(_commands.ClientSendingAckAfterReceivingApduChanged(Client, value));
				}
			}
		}

		public int Time1
		{
			get => Client.Time1;
			set
			{
				if (Client.Time1 != value)
				{
					ExecuteCommand(_commands.ClientTime1Changed(Client, value));
				}
			}
		}

		public int Time2
		{
			get => Client.Time2;
			set
			{
				if (Client.Time2 != value)
				{
					ExecuteCommand(_commands.ClientTime2Changed(Client, value));
				}
			}
		}

		public int Time3
		{
			get => Client.Time3;
			set
			{
				if (Client.Time3 != value)
				{
					ExecuteCommand(_commands.ClientTime3Changed(Client, value));
				}
			}
		}

		public int Interval
		{
			get => Client.IntervalPeriodicSending;
			set
			{
				if (Client.IntervalPeriodicSending != value)
				{
					ExecuteCommand(_commands.ClientIntervalPeriodicSendingChanged(Client, value));
				}
			}
		}

		public int GeneralAddressAsdu
		{
			get => Client.GeneralAddressAsdu;
			set
			{
				if (Client.GeneralAddressAsdu != value)
				{
					ExecuteCommand(_commands.ClientGeneralAddressAsduChanged(Client, value));
				}
			}
		}

		/// <summary>
		/// The command receives only the client, not the new value; it is built only when the
		/// requested value differs from the current one.
		/// </summary>
		public bool BufferingEvents
		{
			get => Client.BufferingEvents;
			set
			{
				if (Client.BufferingEvents != value)
				{
					ExecuteCommand(_commands.ClientBufferingEventsChanged(Client));
				}
			}
		}

		/// <summary>
		/// As with BufferingEvents, the requested value is not passed to the command.
		/// </summary>
		public bool SendingOscill
		{
			get => Client.SendOscill;
			set
			{
				if (Client.SendOscill != value)
				{
					ExecuteCommand(_commands.ClientSendOscillChanged(Client));
				}
			}
		}


		/// <summary>
		/// The manager is read on every call, so one assigned to the document later is used from
		/// then on.
		/// </summary>
		private void ExecuteCommand(ICzgCommand command)
		{
			if (_document.CzgCommandManager != null)
				_document.CzgCommandManager.Execute(command);
			else
				command.Execute();
		}

		/// <summary>
		/// Checks run in order: empty, duplicate, length. The name is trimmed first, so "  A " is
		/// compared as "A", ordinally and case-sensitively, with the names of the other clients in
		/// server.Owner; more than 60 characters fails. On success error stays empty.
		/// </summary>
		public static bool ValidateName(CzgIec104Client server, string name, out string error)
		{
			error = string.Empty;
			var clearName = name?.Trim();
			if (string.IsNullOrEmpty(clearName))
			{
				error = Resources.Iec104S_NameCannotBeEmpty;
				return false;
			}

			if (server.Owner.Any(s => !s.Equals(server) && string.CompareOrdinal(s.Name, clearName) == 0))
			{
				error = Resources.RL_DuplicateName;
				return false;
			}

			if (clearName.Length > 60)
			{
				error = string.Format(Resources.RL_NameLengthError, 60);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Bounds are inclusive and default to 1..65535: val 0 fails with the range message filled
		/// with 1 and 65535, while val 65535 passes.
		/// </summary>
		public static bool CheckingOutOfRange(CzgIec104Client server, int val, out string error, int min = 1, int max = 65535)
		{
			error = string.Empty;
			if (val >= min && val <= max) return true;
			error = string.Format(Resources.Iec104S_ValueBetwen, min, max);
			return false;
		}
	}
}
