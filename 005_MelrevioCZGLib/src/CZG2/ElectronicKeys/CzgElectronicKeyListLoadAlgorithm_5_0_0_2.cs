/*
 * Declares a load algorithm that inherits all of its behaviour from
 * CzgElectronicKeyListLoadAlgorithm_4_5_0_9 unchanged.
 */
namespace Melrevio.CZGLib.CZG2.ElectronicKeys
{
    class CzgElectronicKeyListLoadAlgorithm_5_0_0_2 : CzgElectronicKeyListLoadAlgorithm_4_5_0_9
    {
    }
}
