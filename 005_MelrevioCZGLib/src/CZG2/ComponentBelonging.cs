/*
 * Tells whether a component belongs to a user by testing its belonging with In.
 */
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2
{
    public static class ComponentBelonging
    {
        public static bool IsComponentBelongToUser(Belonging userBelonging, Belonging componentBelonging)
        {
            return componentBelonging.In(userBelonging);
        }
    }
}
