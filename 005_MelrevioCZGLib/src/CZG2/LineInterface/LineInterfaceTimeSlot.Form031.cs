namespace Melrevio.CZGLib.CZG2.LineInterface
{
    /// <summary>
    /// What a time slot is linked to (LineInterfaceTimeSlot.CommandLinkType).
    /// </summary>
    public enum TimeSlotCommandLinkType
    {
        Commands,
        Telemechanic
    }

    /// <summary>
    /// Telemechanics kind of a time slot: ТУ (telecontrol), ТС (telesignalling) or both.
    /// </summary>
    public enum LineInterfaceTimeSlotType
    {
        TU,
        TC,
        TUTC
    }

    /// <summary>
    /// Rows of the time-slot settings grid that feed the command matrix: the source of the
    /// telemechanics signal and the matrix it goes to.
    /// </summary>
    public enum CommandMatrixType
    {
        TypeTsSrc,
        TypeTsMatrix
    }
}
