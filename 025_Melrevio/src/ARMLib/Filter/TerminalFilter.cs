/*
 * Keeps a set of terminal id and config-name pairs and uses it in two ways. SetNewFilter returns
 * the terminals of a TerminalList that are not in the set, and ContainTerminal tells whether a
 * terminal is in it, treating an empty set as containing everything. Separately, Update asks every
 * TCP connection for terminal info. HandleResponse collects the replies in AllToFilterTerminals,
 * and TerminalInfoCompleteHandler is raised once all connections have answered or after a 40 s
 * timeout. Update, HandleResponse and TimeOutMethod share the _count, _tcpConnections and
 * _returnResponseTimer state.
 */
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Melrevio.ARMLib.Filter
{
    public class TerminalFilterItem
    {
        public int TermID { get; set; }
        public string ConfigName { get; set; }
    }

    public class TerminalFilter : ICommandSubscriber
    {
        private readonly List<TerminalFilterItem> filterTerminals = new List<TerminalFilterItem>();
        private int _count;
        private List<TCPConnection> _tcpConnections;
        private System.Threading.Timer _returnResponseTimer;
        private readonly TerminalHostApp hostApp;
        private readonly List<TermInfo> allToFilterTerminals = new List<TermInfo>();

        public TerminalFilter(TerminalHostApp terminalHostApp)
        {
            hostApp = terminalHostApp;
        }

        /// <summary>
        /// The finalizer releases the response timer if one was created.
        /// </summary>
        ~TerminalFilter()
        {
            if (_returnResponseTimer != null)
                _returnResponseTimer.Dispose();
        }

        public List<TermInfo> AllToFilterTerminals
        {
            get { return allToFilterTerminals; }
        }

        public List<BaseTerminal> SetNewFilter(string p, TerminalList terminalList)
        {
            // The input is a list of id<->config pairs separated by ';'. For example,
            // "5<->A;7<->B" gives (5,"A") and (7,"B"). An id that is not a number makes
            // Convert.ToInt32 throw.
            string[] trms = p.Split(new[] {";"}, StringSplitOptions.RemoveEmptyEntries);
            filterTerminals.Clear();
            foreach (string trm in trms)
            {
                string[] splitted = trm.Split(new[] {"<->"},
                                              StringSplitOptions.RemoveEmptyEntries);
                if (splitted.Length == 0) continue;
                filterTerminals.Add(new TerminalFilterItem
                {
                    TermID = Convert.ToInt32(splitted[0]),
                    ConfigName = splitted[1]
                });
            }
            // E3 terminals come first, then E1 terminals. A terminal is kept only if no item
            // matches both its TERM_ID_ and its CZG_NAME_, and the name comparison is
            // case-sensitive.
            var newTerminals = terminalList.E3TerminalsArray().Where(
                terminal => !filterTerminals.Any(
                                filter =>
                                filter.TermID == terminal.TerminalInfo.TERM_ID_ &&
                                filter.ConfigName.Equals(terminal.TerminalInfo.CZG_NAME_))).ToArray().Cast
                <BaseTerminal>().ToList();
            newTerminals.AddRange(terminalList.E1TerminalsArray().Where(
                terminal => !filterTerminals.Any(
                                filter =>
                                filter.TermID == terminal.TerminalInfo.TERM_ID_ &&
                                filter.ConfigName.Equals(terminal.TerminalInfo.CZG_NAME_))).ToArray().Cast
                <BaseTerminal>().ToList());
            return newTerminals;
        }

        /// <summary>
        /// An empty filter matches every terminal. Otherwise one item must match both the
        /// case-sensitive config name and the id.
        /// </summary>
        internal bool ContainTerminal(TermInfo terminalData)
        {
            return filterTerminals.Count == 0||filterTerminals.Any(filter => filter.ConfigName.Equals(terminalData.CZG_NAME_) && filter.TermID == terminalData.TERM_ID_);
        }

        public bool ContainTerminal(BaseTerminal terminal)
        {
            return filterTerminals.Count == 0||filterTerminals.Any(filter => filter.ConfigName.Equals(terminal.TerminalInfo.CZG_NAME_) && filter.TermID == terminal.TerminalInfo.TERM_ID_);
        }

        /// <summary>
        /// Clears earlier results first. With no connections, the completion event is raised
        /// synchronously. Otherwise one GET_TERMINAL_INFO request goes to each connection in a
        /// snapshot of the list.
        /// </summary>
        public void Update(List<TCPConnection> tcpConnections)
        {
            allToFilterTerminals.Clear();
            _tcpConnections = tcpConnections;
            if ((tcpConnections == null) || (tcpConnections.Count == 0))
            {
                OnTerminalInfoComplete(new EventArgs());
            }
            else
            {
                _count = 0;
                foreach (TCPConnection connection in tcpConnections.ToArray())
                    connection.Send(PutModBusPacket.ToArray(0, Commands.GET_TERMINAL_INFO, 0, 0, null), 0);
                // One-shot timer: fires once after 40 s and never repeats.
                _returnResponseTimer = new System.Threading.Timer(TimeOutMethod, null, 40000, Timeout.Infinite);
            }
        }

        private void TimeOutMethod(object state)
        {
            // If every connection has already answered, completion was raised there.
            if ((_tcpConnections != null) && (_count >= _tcpConnections.Count))
                return;
            OnTerminalInfoComplete(new EventArgs());
        }

        #region ICommandSubscriber Members

        public void HandleResponse(TCPConnection connection, ARMTask task, GetModBusPacket packet)
        {
            // Every response counts toward the number of connections that have answered, whatever
            // its message type.
            _count++;
            switch ((Messages) ((packet).Message))
            {
                case Messages.MBRO_TERM_INFO:
                    // Parsing and appending happen under a lock on the list itself.
                    lock (allToFilterTerminals)
                    {
                        TermInfo[] newTerms = CommandParser.ServTerminalInfo(packet.Data.ToArray(), hostApp);
                        //присваиваем пришедшие серверы и порты. Эти поля могут оказаться подменены на стороне Сервера
                        foreach (var t in newTerms)
                        {
                            // Entries are left as parsed when the connection's socket is already
                            // gone.
                            if ((t != null) && (connection.tcpClient.Client != null))
                            {
                                t.SERVER = ((System.Net.IPEndPoint)(connection.tcpClient.Client.RemoteEndPoint)).Address.ToString();
                                t.TCP_PORT = ((System.Net.IPEndPoint)(connection.tcpClient.Client.RemoteEndPoint)).Port;
                            }
                        }
                            
                        allToFilterTerminals.AddRange(newTerms);
                        break;
                    }
            }
            // Once every connection has answered the event fires and the timer is dropped; the
            // timer may still fire afterwards, but then raises nothing.
            if ((_tcpConnections == null) || (_count >= _tcpConnections.Count))
            {
                OnTerminalInfoComplete(new EventArgs());
                if (_returnResponseTimer != null)
                    _returnResponseTimer.Dispose();
            }
        }

        private void OnTerminalInfoComplete(EventArgs e)
        {
            if (TerminalInfoCompleteHandler != null)
                TerminalInfoCompleteHandler(this, e);
        }

        #endregion

        #region Event TerminalInfoCompleteHandler

        public event EventHandler TerminalInfoCompleteHandler;

        #endregion ICommandSubscriber
    }
}
