namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    /// <summary>
    /// Роль в синхронизации расчетного цикла.
    /// </summary>
    public enum SCSyncRole
    {
        /// <summary>
        /// None is -1, so a default-initialized field (0) means Secondary, not None.
        /// </summary>
        None = -1,
        Secondary = 0,
        Primary = 1
    }

    /// <summary>
    /// Тип служебного сигнала расчетного цикла.
    /// </summary>
    public enum ServiceSettlementCycleSignalType
    {
        /// <summary>
        /// The values are explicit and start at zero with Synchronization.
        /// </summary>
        Synchronization = 0,
        LockSynchronization = 1,
        SequenceNumber = 2
    }
}
