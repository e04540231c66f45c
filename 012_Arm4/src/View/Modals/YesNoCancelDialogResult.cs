/*
 * Declares the three outcomes a yes/no/cancel dialog can report.
 */
using System.Windows;

namespace Arm4.View.Modals
{
    public enum YesNoCancelDialogResult
    {
        /// <summary>
        /// Cancel is first, so it has value zero and is the default.
        /// </summary>
        Cancel,
        Yes,
        No
    }
}
