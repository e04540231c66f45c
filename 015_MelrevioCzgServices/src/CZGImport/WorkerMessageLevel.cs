/*
 * Message severity levels; None is the default, then rising severity.
 */
namespace Melrevio.CzgServices.CZGImport
{
	public enum WorkerMessageLevel
	{
		None,
		Info,
		Warning,
		Error
	}
}
