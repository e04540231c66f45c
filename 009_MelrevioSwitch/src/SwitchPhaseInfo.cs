/*
 * Holds running figures for one switch phase: current and starting resource, on and off operation
 * counters split into normal, test and idle variants with their starting values, and four
 * histogram lists. Nothing here updates these values after construction; they are public fields
 * for other code to read and change.
 */
namespace Melrevio.Switch
{
	using System.Collections.Generic;
    using Melrevio.CZGLib.CZG.Switch;

    public class SwitchPhaseInfo
    {
        public CZGSwitchPhase SwitchPhase;
        public double Resource;
        public double StartResource;
        public double TestResource;
        public double TestStartResource;
        public int SwitchOffCount;
        public int SwitchOnCount;
        public int TestSwitchOffCount;
        public int TestSwitchOnCount;
        public int IdleSwitchOffCount;
        public int IdleSwitchOnCount;
        public int TestIdleSwitchOffCount;
        public int TestIdleSwitchOnCount;
        public int StartSwitchOffCount;
        public int StartSwitchOnCount = 0;
        
        // Гистограммы по токам отключения и включения
        public List<int> SwitchOffCounts = new List<int>();
        public List<int> SwitchOnCounts = new List<int>();
        public List<int> TestSwitchOffCounts = new List<int>();
        public List<int> TestSwitchOnCounts = new List<int>();
        
        /// <param name="switchOffCount">Количество отключений</param>
        /// <param name="switchOnCount">Количество включений</param>
        public SwitchPhaseInfo(
            CZGSwitchPhase switchPhase,
            double resource,
            double startResource,
            int switchOffCount,
            int switchOnCount,
            int startSwitchOffCount,
            int startSwitchOnCount)
        {
            // Only these seven fields come from arguments; TestResource, TestStartResource and
            // every Test and Idle counter stay zero, and the four histogram lists start empty
            // rather than null.
            this.SwitchPhase = switchPhase;
            this.Resource = resource;
            this.StartResource = startResource;
            this.SwitchOffCount = switchOffCount;
            this.SwitchOnCount = switchOnCount;
            this.StartSwitchOffCount = startSwitchOffCount;
            this.StartSwitchOnCount = startSwitchOnCount;
        }
    }
}
