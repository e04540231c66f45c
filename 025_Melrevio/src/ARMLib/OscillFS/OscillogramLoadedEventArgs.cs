/*
 * Carries the list position of a delivered oscillogram and the path of its saved configuration
 * file, which is null when nothing was saved.
 */
using System;

namespace Melrevio.ARMLib.OscillFS
{
    public class OscillogramLoadedEventArgs : EventArgs
    {
        public OscillogramLoadedEventArgs(int oscillogramIndex, string path)
        {
            OscillogramIndex = oscillogramIndex;
            CfgFileName = path;
        }

        public int OscillogramIndex { get; private set; }

        public string CfgFileName { get; private set; }
    }
}
