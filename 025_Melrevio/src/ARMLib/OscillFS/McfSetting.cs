/*
 * Holds one double setting value together with a flag named IsNominal.
 */
using System;
using Melrevio.ARMLib.OscillFS;

namespace Melrevio.ARMLib.OscillFS
{
    public class McfSetting
    {
        public bool IsNominal { get; set; }
        /// <summary> Значение </summary>
        public Double Value { get; set; }
    }
}
