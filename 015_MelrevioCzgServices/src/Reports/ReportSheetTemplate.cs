/*
 * Declares an empty public report class with no members or behaviour.
 */
namespace Melrevio.CzgServices.Reports
{
    public class ReportSheetTemplate
    {
    }
}
