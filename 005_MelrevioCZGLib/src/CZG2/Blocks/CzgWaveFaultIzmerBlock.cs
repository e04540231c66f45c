/*
 * A sensor block for wave fault measurement that stores an optional config and its own string name
 * parameter, both only when the given sensor is not null.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Blocks {
    [Serializable]
    public class CzgWaveFaultIzmerBlock : CzgSensorBlock2 {
        public CzgWaveFaultIzmerBlock(LzgSensor2 owner, CzgConfig2 config = null) : base(owner)
        {
            if (owner == null) return;
            Name_Param = this.CreateCzgParameter<string>();
            CzgConfig = config;
        }

        private ICzgParameter<string> Name_Param { get; set; }
        private CzgConfig2 CzgConfig;
    }
}
