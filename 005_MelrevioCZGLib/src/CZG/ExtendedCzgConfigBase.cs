namespace Melrevio.CZGLib.CZG
{
    /// <summary> Extend Czg Config. </summary>
    public static class ExtendedCzgConfigBase
    {
        /// <summary> Dispose Czg config. If null do nothing. </summary>
        /// <param name="cfg"> The config. </param>
        public static void DisposeEvenIfNull(this CzgConfigBase cfg)
        {
            // Lets callers dispose a config reference that may never have been assigned, with no
            // null check at the call site.
            if (cfg == null)
                return;
            cfg.Dispose();
        }
    }
}
