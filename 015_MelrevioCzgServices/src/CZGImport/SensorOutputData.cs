/*
 * Ties an output number and analog input number to a block.
 */
namespace Melrevio.CzgServices.CZGImport
{
    public class SensorOutputData
    {
        public int Number { get; set; }
        public int AnalogInputNumber { get; set; }
        public BlockData Block { get; set; }
    }
}
