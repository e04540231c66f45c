/*
 * Callback taking a ButtonViewModel and returning nothing, named for clicks.
 */
namespace Arm4.View
{
    public delegate void ClickCommandDelegate(ButtonViewModel button);
}
