/*
 * Two UI element kinds: Text is 0 and the default, Button is 1.
 */
namespace Arm4.Model
{
    public enum UiElementItemType
    {
        Text,
        Button
    }
}
