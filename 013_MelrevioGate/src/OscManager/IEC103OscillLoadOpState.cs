/*
 * Stages of the IEC103 Oscill loading machine. They run from Start (zero) through masks, the list,
 * tags and channel loading, and end in Success or Error.
 */
namespace Melrevio.Gate.OscManager
{
    public enum IEC103OscillLoadOpState 
    {
        Start= 0,
        GetAnalogMasks,
        GetDisreteMasks,
        RequestOscList,
        GetOscList,
        SelectOscill,
        RequestData,
        RequestTags,
        LoadTags,
        StartLoadChannel,
        LoadChannel,
        RestartLoadChannel,
        SaveOscill,
        EndLoad,
        Continue,
        Stop,
        Success,
        Error
    }
}
