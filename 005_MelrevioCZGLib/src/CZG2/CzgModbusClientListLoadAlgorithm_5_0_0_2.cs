/*
 * Adds nothing to the 4_5_0_9 Modbus client list load algorithm it inherits.
 */
namespace Melrevio.CZGLib.CZG2
{
	internal class CzgModbusClientListLoadAlgorithm_5_0_0_2 : CzgModbusClientListLoadAlgorithm_4_5_0_9
	{
	}
}
