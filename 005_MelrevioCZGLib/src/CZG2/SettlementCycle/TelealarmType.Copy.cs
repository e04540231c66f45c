using Melrevio.CZGLib.CZGFileIO;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    /// <summary>
    /// Представляет тип телесигнализации
    /// </summary>
    public enum TelealarmType
    {
        /// <summary>
        /// The values are implicit from zero, with none as zero, so new sources go only at the end.
        /// </summary>
        none,
        BlockDiscreteInputs,//Блок дискретных входов
        mAInput, //Вход мА
        GOOSE,     //GOOSE
        MMS,        //MMS
        Modbus,     //Modbus
        Iek104Client,     //МЭК-104 
    }
}
