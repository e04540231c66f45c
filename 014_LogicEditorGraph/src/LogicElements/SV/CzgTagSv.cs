/*
 * Holds an SV block, its ASDU, a sensor output chain and a quality flag together as one tag
 * record.
 */
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;

namespace LogicEditor.Graph.LogicElements.SV
{
    public class CzgTagSv
    {
        public CzgSvBlock Block { get; set; }
        public CzgSvBlockASDU Asdu { get; set; }
        public ICzgSensorOutput2 Chain { get; set; }
        public bool IsQuality { get; set; }
    }
}
