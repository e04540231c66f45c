/*
 * Declares a stage indicator visual that adds nothing to UserDynamicElementVisual.
 */
using Melrevio.MnemoArt.SchemeElementVisuals;
using System.Windows;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    public class RPNStageNumberIndicatorVisual : UserDynamicElementVisual
    {
    }
}
