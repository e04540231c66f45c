/*
 * Three LED colour states; None is the zero default.
 */
namespace Melrevio.CzgServices.CZGImport
{
	public enum LedColor
	{
		None,
		Green,
		Red
	}
}
