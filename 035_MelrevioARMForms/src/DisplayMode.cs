namespace Melrevio.ARMForms
{
    /// <summary> Screen size recognised by DisplayProvider.GetDisplayMode. </summary>
    public enum DisplayMode
    {
        None,
        Mode_1024_768,
        Mode_1280_1024
    }
}
