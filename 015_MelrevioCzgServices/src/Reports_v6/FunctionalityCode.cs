/*
 * Enumeration of functionality codes; None is the zero default.
 */
namespace Melrevio.CzgServices.Reports_v6
{
    public enum FunctionalityCode
    {
        None,
        RPA,
        ECS,
        AER,
        BC,
        RPA_6_35KV,
        ECS_LAPNU,
        UPASK
    }
}
