/*
 * Holds one analog input's terminals, name, phase and slot name as plain settable strings.
 */
namespace Melrevio.CzgServices.CZGImport
{
    public class AnalogInputData
    {
        public string InputTerminal { get; set; }
        public string OutputTerminal { get; set; }
        public string Name { get; set; }
        public string Phase { get; set; }
        public string SGSlotName { get; set; }
    }
}
