/*
 * Declares a two-member enumeration with fixed underlying values zero and one.
 */
namespace HFTransceiverClasses
{
    public enum GroupType
    {
        Second = 0,
        Third = 1
    }
}
