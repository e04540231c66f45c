/*
 * Keeps E3 terminals in Terminals and E1 terminals in TerminalsE1 behind one lock, and uses
 * InitHandler to tell listeners when a terminal should start loading its configuration. Adding a
 * terminal or beginning its load raises InitHandler inside the lock, so handlers run while the
 * lock is held. BeginLoadingAllTerminals walks the E3 terminals on a background task and starts
 * their loads one at a time on the UI thread of the given control. The remaining members are
 * locked lookups and bulk setters over both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using NLog;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
	public class TerminalList
	{
		private List<Terminal> Terminals = new List<Terminal>();
		private List<TerminalE1> TerminalsE1 = new List<TerminalE1>();
		public event InitEventHandler InitHandler = null;
		public event InitEventHandler AutonomicInitHandler = null;
		public Action UpdateTerminalListAction;
		private object _lockObject = new object();
		readonly Logger _log = LogManager.GetLogger("Melrevio.ARM");

		public int Count
		{
			get { return Terminals.Count; }
		}

		public void Add(Terminal terminal)
		{
			lock (_lockObject)
			{
				Terminals.Add(terminal);
				OnInitHandler(new InitEventHandlerArgs(terminal));
			}
		}

		/// <summary>
		/// Unlike Add, this initializes the memory map before the terminal joins the list. It also
		/// runs UpdateTerminalListAction after AutonomicInitHandler.
		/// </summary>
		public void AddAutonomic(Terminal terminal)
		{
			lock (_lockObject)
			{
				terminal.MemMapManager.Initialize();
				Terminals.Add(terminal);
				OnAutonomicInitHandler(new InitEventHandlerArgs(terminal));
				OnUpdateTerminalList();
			}
		}

		public void Add(TerminalE1 terminal)
		{
			lock (_lockObject)
			{
				TerminalsE1.Add(terminal);
				OnInitHandler(new InitEventHandlerArgs(terminal));
			}
		}

		private void OnInitHandler(InitEventHandlerArgs e)
		{
			if (InitHandler != null)
				InitHandler(this, e);
		}

		private void OnAutonomicInitHandler(InitEventHandlerArgs e)
		{
			if (AutonomicInitHandler != null)
				AutonomicInitHandler(this, e);
		}

		public void OnUpdateTerminalList()
		{
			if (UpdateTerminalListAction != null)
				UpdateTerminalListAction();
		}

		public Terminal GetByTerminalID(ushort terminalID)
		{
			lock (_lockObject)
			{
				return Terminals.FirstOrDefault(terminal => terminal.TerminalInfo.TERM_ID_ == terminalID);
			}
		}

		/// <summary>
		/// Raises InitHandler only for a listed terminal that is not already loading. LoadingConfig
		/// is set first, so a second call before the load ends does nothing.
		/// </summary>
		public void BeginLoading(Terminal terminal)
		{
			lock (_lockObject)
			{
				if (Terminals.Contains(terminal) && !terminal.LoadingConfig)
				{
					terminal.LoadingConfig = true;
					OnInitHandler(new InitEventHandlerArgs(terminal));
				}
			}
		}

		/// <summary>
		/// A separate lock makes overlapping calls of BeginLoadingAllTerminals take turns without
		/// holding the list lock.
		/// </summary>
		private readonly object _lockObjectForAllTerms = new object();

		/// <summary>
		/// Only terminals without a Config are visited. Before each one, the task waits while any
		/// terminal is loading, for at most 60 × 500 ms = 30 s, and then goes on anyway. The start
		/// goes through ctrl.Invoke and is checked again there. If Invoke fails, the error is
		/// logged and the next terminal is tried.
		/// </summary>
		public void BeginLoadingAllTerminals(Control ctrl)
		{
			Task allTermsLoader = new Task(() =>
			{
				lock (_lockObjectForAllTerms)
				{
					foreach (var terminal in Terminals.ToList())
					{
						if (terminal.Config != null)
						{
							continue; //выполняется чтение конфига только для тех терминалов, которые не имеют конфига
						}
						int maxDelFalse = 60;
						while (Terminals.Any(t => t.LoadingConfig) && maxDelFalse > 0)
						{
							System.Threading.Thread.Sleep(500);
							Application.DoEvents();
							maxDelFalse--;
						}
						try
						{
							ctrl.Invoke(
								(Action)(() =>
								{
									if (!terminal.LoadingConfigComplete && !terminal.LoadingConfig)
									{
										terminal.LoadingConfig = true;
										OnInitHandler(new InitEventHandlerArgs(terminal));
									}
								}));
						}
						catch (Exception ex)
						{
							_log.Info(ex.Message);
						}
					}
				}
			});
			allTermsLoader.Start();
		}

		public Terminal[] E3TerminalsArray()
		{
			lock (_lockObject)
			{
				return Terminals.ToArray();
			}
		}

		public TerminalE1[] E1TerminalsArray()
		{
			lock (_lockObject)
			{
				return TerminalsE1.ToArray();
			}
		}

		/// <summary>
		/// Returns the first E3 terminal that has a Config, not simply the first one, or null if
		/// none has a Config.
		/// </summary>
		public Terminal FirstTerminalE3()
		{
			lock (_lockObject)
			{
				return Terminals.FirstOrDefault(t => t.Config != null);
			}
		}

		public TerminalE1 FirstTerminalE1()
		{
			lock (_lockObject)
			{
				return TerminalsE1.Count > 0 ? TerminalsE1[0] : null;
			}
		}

		public bool ExistsTerminalE3()
		{
			lock (_lockObject)
			{
				return Terminals.Count > 0;
			}
		}

		public bool ExistsTerminalE1()
		{
			lock (_lockObject)
			{
				return TerminalsE1.Count > 0;
			}
		}

		public bool ExistsTerminal(BaseTerminal baseTerminal)
		{
			lock (_lockObject)
			{
				return Terminals.Contains<BaseTerminal>(baseTerminal) ||
				       TerminalsE1.Contains<BaseTerminal>(baseTerminal);
			}
		}

		public bool ExistsTerminalName(string name)
		{
			lock (_lockObject)
			{
				return Terminals.Any(x => x.GetDefaultCaption() == name) ||
				       TerminalsE1.Any(x => x.GetDefaultCaption() == name);
			}
		}

		/// <summary>
		/// Contains&lt;BaseTerminal&gt; lets one BaseTerminal be tested against both lists. The
		/// cast to TerminalE1 runs only after the terminal was found in that list.
		/// </summary>
		public void RemoveTerminal(BaseTerminal baseTerminal)
		{
			lock (_lockObject)
			{
				if (Terminals.Contains<BaseTerminal>(baseTerminal))
					Terminals.RemoveAll(term => baseTerminal == term);

				if (TerminalsE1.Contains<BaseTerminal>(baseTerminal))
					TerminalsE1.RemoveAll(term => term == (TerminalE1) baseTerminal);
			}
		}

		/// <summary>
		/// Returns the index within the terminal's own list, so an E3 position and an E1 position
		/// can be equal. Returns -1 if the terminal is in neither list.
		/// </summary>
		public int GetTerminalPosition(BaseTerminal baseTerminal)
		{
			lock (_lockObject)
			{
				if (Terminals.Contains<BaseTerminal>(baseTerminal))
					return Terminals.IndexOf((Terminal) baseTerminal);
				if (TerminalsE1.Contains<BaseTerminal>(baseTerminal))
					return TerminalsE1.IndexOf((TerminalE1) baseTerminal);
			}
			return -1;
		}

		public void Clear()
		{
			lock (_lockObject)
			{
				Terminals.Clear();
				TerminalsE1.Clear();
			}
		}

		public void UpdateConfigUpdatePeriod(int configUpdatesPeriod)
		{
			lock (_lockObject)
			{
				foreach (Terminal terminal in Terminals)
					terminal.ConfigUpdatePeriod = configUpdatesPeriod;
				foreach (TerminalE1 terminal in TerminalsE1)
					terminal.ConfigUpdatePeriod = configUpdatesPeriod;
			}
		}

		public void UpdateMeasurePeriod(int period)
		{
			lock (_lockObject)
			{
				foreach (Terminal terminal in Terminals)
					terminal.TerminalMeasuresPeriod = period;
				foreach (TerminalE1 terminal in TerminalsE1)
					terminal.TerminalMeasuresPeriod = period;
			}
		}

		public void UpdateLanguage(CzgConfigLanguage softLanguage)
		{
			lock (_lockObject)
			{
				foreach (Terminal terminal in Terminals)
					terminal.Language = softLanguage;
				foreach (TerminalE1 terminal in TerminalsE1)
					terminal.Language = softLanguage;
			}
		}

		/// <summary>
		/// Disposes only the E3 terminals and leaves both lists as they are.
		/// </summary>
		public void Dispose()
		{
			foreach (Terminal terminal in Terminals)
			{
				terminal.Dispose();
			}
		}
	}
}
