namespace Melrevio.CZGForms
{
    /// <summary>
    /// Вид параметров регистратора (журналы регистратора конфигурации).
    /// </summary>
    public class RegistratorParameters : CzgDocumentView2
    {
    }
}
