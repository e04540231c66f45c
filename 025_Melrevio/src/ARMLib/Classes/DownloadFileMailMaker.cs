/*
 * Carries per-download state for a terminal: the terminal, a download flag, a target buffer size
 * that starts at -1 and a read-buffer wait flag that starts false.
 */
using Melrevio.ARMLib.Terminals.TerminalE3;

namespace Melrevio.ARMLib.Classes
{
    public class DownloadFileMailMaker
    {
        public Terminal Term;
        public bool IsDownload;
        public int RTTargetBufferSize;
        public bool IsWaitReadBuffer;

        public DownloadFileMailMaker(Terminal _terminal, bool _isDownload)
        {
            Term = _terminal;
            IsDownload = _isDownload;
            RTTargetBufferSize = -1;
            IsWaitReadBuffer = false;
        }
    }
}
