namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Языки текстов конфигурации; the value is the parameter slot a text is written to
    /// (0 Russian, 1 English), as the loaders read it back.
    /// </summary>
    public enum CzgLang
    {
        ru = 0,
        en = 1
    }
}
