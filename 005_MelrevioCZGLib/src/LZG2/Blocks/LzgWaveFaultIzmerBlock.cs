/*
 * Sensor block of type Module_AnalogInput_Twfl that adds a FileName, settable only within this
 * assembly.
 */
using System;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    /// <summary>
    /// WaveFaultIzmerBlock of lzgConfig2
    /// </summary>
    [Serializable]
    public class LzgWaveFaultIzmerBlock : LzgSensor2
    {
        public string FileName { get;  internal set; }

        public LzgWaveFaultIzmerBlock() : base(LzgBlockType2.Module_AnalogInput_Twfl)
        {
        }
    }
}
