namespace Melrevio.CZGLib.LZG2.Blocks.SV
{
    /// <summary>
    /// Класс, описывающий тип набора данных по индексу в списке наборов данных IEDBlock и ProtectsFactory
    /// </summary>
    public enum SVDataSetType
    {
        /// <summary>
        /// The value is a position in the data-set list, so the order must match that list; None is
        /// last, at 7.
        /// </summary>
        IU = 0,
        Four_U = 1,
        Four_I = 2,
        Three_I = 3,
        One_I = 4,
        Three_U = 5,
        One_U = 6,
        None = 7,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        ADSEC = 8,
        ADSEQ = 9,
        AF = 10,
        Extended = 11,
        Frequency = 12,
        IMOS = 13,
        NonStandart = 14,
        SFCM = 15,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        InputsC,
        InputsV,
        MeasurementsC,
        MeasurementsCV,
        MeasurementsV,
        OptionsC,
        OptionsV
    }
}
