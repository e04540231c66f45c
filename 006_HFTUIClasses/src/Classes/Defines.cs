/*
 * Holds OscViewerPathValIndex, a shared byte constant fixed at zero.
 */
namespace HFTUIClasses.Classes
{
    public static class Defines
    {
        public const byte OscViewerPathValIndex = 0;
    }
}
