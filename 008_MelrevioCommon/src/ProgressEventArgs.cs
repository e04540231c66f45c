/*
 * Carries a numeric progress position and a message as event data, both set by the constructor.
 */
using System;

namespace Melrevio.Common
{
    public class ProgressEventArgs:EventArgs
    {
        public double Pos = 0;
        public string Message = string.Empty;
        public ProgressEventArgs(double pos, string message)
        {
            Pos = pos;
            Message = message;
        }
    }
}
