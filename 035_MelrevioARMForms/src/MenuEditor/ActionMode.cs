namespace Melrevio.ARMForms.MenuEditor
{
    /// <summary> What MenuNodeForm is opened for: add, modify or delete a menu node. </summary>
    public enum ActionMode
    {
        None,
        Add,
        Mod,
        Del
    }
}
