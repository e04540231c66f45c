namespace Melrevio.CZGForms
{
    /// <summary>
    /// Вид конфигурации, названный в таблице видов и в иконках документа; выводит конфигурацию общими средствами базового вида.
    /// </summary>
    public class AsuSettingsView2 : CzgDocumentView2
    {
    }
}
