/*
 * Adds nothing to CzgSoftSettingsSaveAlgorithm_4_5_1_0; every save step is inherited unchanged.
 */
namespace Melrevio.CZGLib.CZG2
{
    class CzgSoftSettingsSaveAlgorithm_5_0_0_1 : CzgSoftSettingsSaveAlgorithm_4_5_1_0
    {
    }
}
