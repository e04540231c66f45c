namespace Melrevio.CZGForms
{
    /// <summary>
    /// Уставки логических элементов функциональной части (основной логики, LogicViewFP): списки и
    /// действия редактора LogicElementsEditor2 без изменений.
    /// </summary>
    public class LogicElementsEditorFP : LogicElementsEditor2
    {
    }
}
