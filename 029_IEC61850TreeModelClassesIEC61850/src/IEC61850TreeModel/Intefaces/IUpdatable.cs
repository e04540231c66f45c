/*
 * Declares a contract pairing a name and project element with a view refresh.
 */
namespace IEC61850TreeModel.Intefaces
{
    public interface IUpdatable
    {
        string Name { get; set; }
        Classes.IEC61850Project.BaseElement61850 Node { get; set; }
        void UpdateView();
    }
}
