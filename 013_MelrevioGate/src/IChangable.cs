/*
 * Contract for objects that track pending changes and can accept or decline them.
 */
namespace Melrevio.Gate
{
    interface IChangable
    {
        bool IsChanged { get; }
        void AcceptChanges();
        void DeclineChanges();
    }
}
