/*
 * Same behaviour as the 4507 view model, adding no members.
 */
namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class InGoosePacketSettingsViewModel_5000 : InGoosePacketSettingsViewModel_4507
    {
    }
}
