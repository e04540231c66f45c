/*
 * Two UI element kinds: text is 0, button is 1.
 */
namespace Arm4.Model
{
    public enum UiElementItemType
    {
        Text = 0,
        Button = 1,
    }
}
