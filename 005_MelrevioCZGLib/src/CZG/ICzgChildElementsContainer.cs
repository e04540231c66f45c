/*
 * Container of child elements that knows its parent and can find a child's index.
 */
namespace Melrevio.CZGLib.CZG {
    public interface ICzgChildElementsContainer<TParent> where TParent : CZGObject {
        TParent Parent {
            get;
        }

        int IndexOf(ICzgChildElement<TParent> item);
    }
}
