/*
 * An SMV input sensor block. It carries voltage and current input parameter sets, ASDU and address
 * limits, compatibility data and synchronization flags, all set by its list loader.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.LZG2.Blocks.SV;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgSensorSmv2 : LzgSensor2
    {
        public LzgSVInputsParameters VoltageParameters { get; internal set; }
        public LzgSVInputsParameters CurrentParameters { get; internal set; }
        public int MaxASDUs { get; internal set; }
        public int VirtualAddress { get; internal set; }
        public int CompatibleGroup { get; internal set; }

        /// <summary>
        /// Starts empty in the constructor; the loader appends one block number per replaced block.
        /// </summary>
        public List<int> ReplacedBlocks { get; internal set; }
        public bool HirshmannExists { get; internal set; }
        public bool SynchronizationCPAvailable { get; internal set; }
        public bool IsSoftwareCompatibility { get; internal set; }

        public int SyncSourceMask { get; internal set; }
        public int GenerationsBlocks { get; internal set; }
        public LzgSensorSmv2()
            : base(LzgBlockType2.Module_SmvInput)
        {
            ReplacedBlocks = new List<int>();
        }
    }
}
