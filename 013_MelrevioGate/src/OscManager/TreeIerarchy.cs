/*
 * Tree level order: start date then place, place then start date, or place only.
 */
namespace Melrevio.Gate.OscManager
{
    public enum TreeIerarchy { StartDatePlace, PlaceStartDate, Place };
}
