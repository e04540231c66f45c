/*
 * Holds a UI text constant; because it is const, its value is compiled into callers.
 */
namespace Melrevio.Gate.Forms
{
    public static class ResourceStrings
    {
        public const string LINE = "Line";
    }
}
