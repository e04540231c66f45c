/*
 * Dialog answers where Cancel is 0, so an unset value means Cancel.
 */
namespace Arm4.View.Modals
{
    public enum YesNoCancelDialogResult
    {
        Cancel = 0,
        Yes = 1,
        No = 2,
    }
}
