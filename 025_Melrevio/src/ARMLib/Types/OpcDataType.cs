using System;

namespace Melrevio.ARMLib.Discretes.OpcData
{
    /// <summary>
    /// Sections of the OPC server block; one bit each, in the order of OpcDataReader.OpcDataSizes.
    /// </summary>
    [Flags]
    public enum OpcDataType
    {
        None = 0,
        IMOS = 1,
        InOutProt = 2,
        Recept = 4,
        OutMatrix = 8,
        PSWInformation = 16,
        OKKSetting = 32,
        /// <summary>
        /// The receipt circuits' states (read from ReceptOpcData).
        /// </summary>
        States = Recept
    }
}
