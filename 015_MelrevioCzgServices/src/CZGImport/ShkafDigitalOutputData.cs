/*
 * Holds one digital output's name and its input and output terminal strings.
 */
namespace Melrevio.CzgServices.CZGImport
{
    public class ShkafDigitalOutputData
    {
        public string Name { get; set; }
        public string InputTerminal { get; set; }
        public string OutputTerminal { get; set; }
    }
}
