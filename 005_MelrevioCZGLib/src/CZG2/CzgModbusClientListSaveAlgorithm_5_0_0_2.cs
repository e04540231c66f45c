/*
 * Adds nothing to the 4_5_1_1 Modbus client list save algorithm it inherits.
 */
namespace Melrevio.CZGLib.CZG2
{
	internal class CzgModbusClientListSaveAlgorithm_5_0_0_2 : CzgModbusClientListSaveAlgorithm_4_5_1_1
	{
	}
}
