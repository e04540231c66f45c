/*
 * Holds one analogue input or protection reading, decoded from a 12-byte record: value, angle and
 * frequency.
 */
namespace Melrevio.ARMLib.MemoryMap
{
    public struct AnalogueInputData
    {
        public double Angle;

        public float Freq;

        public float Value;

        public AnalogueInputData(float value, double angle, float freq)
            : this()
        {
            Value = value;
            Angle = angle;
            Freq = freq;
        }
    }
}
