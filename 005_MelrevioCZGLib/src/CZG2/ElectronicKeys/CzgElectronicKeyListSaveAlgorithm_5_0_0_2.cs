/*
 * Declares a save algorithm that inherits all of its behaviour from
 * CzgElectronicKeyListSaveAlgorithm_4_5_0_9 unchanged.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.ElectronicKeys
{
    class CzgElectronicKeyListSaveAlgorithm_5_0_0_2 : CzgElectronicKeyListSaveAlgorithm_4_5_0_9
    {
    }
}
