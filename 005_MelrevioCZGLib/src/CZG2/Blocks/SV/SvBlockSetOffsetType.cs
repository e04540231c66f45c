namespace Melrevio.CZGLib.CZG2.Blocks.SV
{
    /// <summary>
    /// Where an SMV block state sits (the Type of an LzgSmvBlockStates entry): in the incoming
    /// message itself or in each of its data sets. Files older than LZG 4.1.0.5 carry no type, so
    /// their states read 0, the incoming message.
    /// </summary>
    public enum SvBlockSetOffsetType
    {
        InIncomingMsg = 0,
        InDataSet = 1
    }
}
