namespace Melrevio.CZGForms
{
    /// <summary>
    /// Команда над уставками (CzgDocumentView2.ApplySettings): индивидуальные по группам или общие.
    /// </summary>
    public enum SettingsCommand
    {
        Individual,
        General
    }
}
