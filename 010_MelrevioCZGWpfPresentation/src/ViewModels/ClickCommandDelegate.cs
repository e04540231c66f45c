/*
 * Declares a callback type that is given a ButtonViewModel and returns nothing.
 */
namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public delegate void ClickCommandDelegate(ButtonViewModel button);
}
