/*
 * Input signal categories; None, the first member, is the default.
 */
namespace Melrevio.CzgServices.CZGImport
{
	public enum ShkafInputSignalType
	{
		None,
		Service,
		Protect,
		ReceptCircuit,
		Logical,
		Eck,
		MeasuringOrgans
	}
}
