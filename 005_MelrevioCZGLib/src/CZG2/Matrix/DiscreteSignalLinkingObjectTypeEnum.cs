namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Object an imos signal is linked to, as stored in parameter 2 of the imos element from
    /// version 4.5.1.3 on (CzgMatrixSaveAlgorithm_4_5_1_3 writes these numbers as followsId).
    /// </summary>
    public enum DiscreteSignalLinkingObjectTypeEnum
    {
        /// <summary>
        /// No linked object (the saver's default when the imos has no signal).
        /// </summary>
        _undefined = 0,

        /// <summary>
        /// Signals of the digital processing unit (К0006).
        /// </summary>
        DigProc_SettlementCycle = 6,

        /// <summary>
        /// Signals of the line interface (Д0009).
        /// </summary>
        LiinterfaceProcessSignal = 9
    }
}
