/*
 * Lets an object report pending edits and then accept or decline them.
 */
namespace Melrevio.CZGLib.CZG {
    internal interface ICZGChangable {
        void AcceptChanges();

        void DeclineChanges();

        bool IsChanged {  get;  }
    }
}
