/*
 * Wraps a single double, DTValue, which defaults to zero.
 */
namespace Melrevio.CzgServices.CZGImport
{
    public class DTData
    {
        public double DTValue { get; set; }
    }
}
