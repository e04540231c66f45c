namespace Cfg.ArmSybenor
{
    /// <summary>
    /// Which of the terminal's two diagnostic memory regions a counter is read from
    /// (Counters.Region1 / Counters.Region2 of the network diagnostics map).
    /// </summary>
    public enum MemBlockNumber
    {
        Block1,
        Block2
    }
}
