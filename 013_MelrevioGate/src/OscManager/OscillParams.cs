/*
 * Value type that pairs a DateHash string with a FileName; both are null by default.
 */
namespace Melrevio.Gate.OscManager
{
    public struct OscillParams
    {
        public string DateHash;
        public string FileName;
    }
}
