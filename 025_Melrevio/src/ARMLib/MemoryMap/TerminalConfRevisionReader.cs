/*
 * Reads three units from the terminal's command area and reports the configuration revision
 * through CompleteHandler. ReadCoreRevision queues the read, or completes at once with revision -1
 * and no error when there is no terminal or command area. Handle takes an Int32 at byte 6 from a
 * reply of at least 10 bytes; a shorter reply or a read error gives revision 0 with HasError set.
 */
using System;
using System.Collections.Generic;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARMLib.Debug;

namespace Melrevio.ARMLib.MemoryMap
{
    public class CoreRevisionReaderEventArgs : EventArgs
    {
        public Terminal Terminal { get; set; }

        public int Revision { get; set; }

        public bool HasError { get; set; }
    }


    public class TerminalConfRevisionReader : ISubscriber
    {
        public Terminal Terminal { get; set; }
        public EventHandler CompleteHandler = null;
        public TerminalConfRevisionReader(Terminal _terminal) 
        {
            Terminal = _terminal;
        }

        private MemReaderInfo GetRevisionMemReaderInfo()
        {
            if (Terminal == null || Terminal.MemMapManager[ARMMemAdress.WriteCommand] == null) return null;
            return new MemReaderInfo(Terminal.MemMapManager[ARMMemAdress.WriteCommand].Address, 3);
        }

        public void ReadCoreRevision()
        {
            var infr = GetRevisionMemReaderInfo();
            if (infr != null)
                Terminal.MemoryReader.Add(infr, this);
            else
                OnComplete(new CoreRevisionReaderEventArgs { Terminal = Terminal, Revision = -1, HasError = false });
        }

        private void OnComplete(CoreRevisionReaderEventArgs e)
        {
            var handler = CompleteHandler;
            if (handler != null) handler(this, e);
        }

        #region ISubscriber Members

        public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // A reply of fewer than 10 bytes cannot hold the four address bytes, two more bytes
            // and the Int32 at offset 6.
            if (data.Count < 10)
            {               
                OnComplete(new CoreRevisionReaderEventArgs { Terminal = Terminal, Revision = 0, HasError = true });
            }
            else
            {
                var rev = BitConverter.ToInt32(data.ToArray(), 6);
                OnComplete(new CoreRevisionReaderEventArgs { Terminal = Terminal, Revision = rev, HasError = false });
            }
        }

        public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            OnComplete(new CoreRevisionReaderEventArgs { Terminal = Terminal, Revision = 0, HasError = true });
        }

        #endregion
    }
}
