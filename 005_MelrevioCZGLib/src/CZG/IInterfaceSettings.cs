/*
 * Settings object linked to one CZGInterface through a settable property.
 */
namespace Melrevio.CZGLib.CZG {
    public interface IInterfaceSettings {
        CZGInterface LinkedInterface {
            get;
            set;
        }
    }
}
