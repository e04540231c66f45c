/*
 * Wraps one renamable input, either a digital block circuit or a virtual analog input, and holds
 * the edited name in InputName until SetNewName copies it onto the wrapped object.
 */
using Melrevio.CZGLib.CZG2.Blocks;

namespace Arm4.View
{
    public class EditBlockCircuitViewModel
    {
        public CzgDigitalBlockCircuit Circuit;
        public CzgVirtualAnalogInput AnalogInput;

        public int Id { get; set; }
        public string InputName { get; set; }
        public string BlockName { get; set; }

        public bool IsChange => (Circuit != null && Circuit.Name != InputName) || (AnalogInput != null && AnalogInput.Name != InputName);

        /// <summary>
        /// Circuit is checked first, so if both are set and the circuit's name differs, only the
        /// circuit is renamed.
        /// </summary>
        public void SetNewName()
        {
            if (Circuit != null && Circuit.Name != InputName)
            {
                Circuit.Name = InputName;
            }
            else if (AnalogInput != null && AnalogInput.Name != InputName)
            {
                AnalogInput.Name = InputName;
            }
        }
    }
}
