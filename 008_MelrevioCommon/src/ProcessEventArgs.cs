/*
 * Carries a Process flag and a message as event data; with the one-argument constructor Message
 * stays null.
 */
using System;

namespace Melrevio.Common
{
    public class ProcessEventArgs:EventArgs
    {
        public string Message;
        public bool Process = false;
               
        public ProcessEventArgs(bool process)
        {
            Process = process;
        }

        public ProcessEventArgs(bool process, string message)
        {
            Process = process;
            Message = message;
        }

    }
}
