/*
 * Element of a component, exposing its owning component and its index.
 */
namespace Melrevio.CZGLib.CZG {
    public interface ICzgElement {
        ICzgComponent CzgComponent {
            get;
        }
        int Index {
            get;
        }
    }
}
