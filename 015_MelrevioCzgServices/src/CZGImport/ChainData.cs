/*
 * Holds one measurement chain's settings. The constructor sets Name to empty and Nominal to 1.0,
 * leaving the ADC channels at 0 and SensorOutput null.
 */
namespace Melrevio.CzgServices.CZGImport
{
    public class ChainData
    {
        public string Name { get; set; }
        public double Nominal { get; set; }
        public bool Oscillography { get; set; }
        public int PreciseADCChannel { get; set; }
        public int RoughADCChannel { get; set; }
        public string Phase { get; set; }
        public SensorOutputData SensorOutput { get; set; }

        public ChainData()
        {
            Name = string.Empty;
            Nominal = 1.0;
        }
    }
}
