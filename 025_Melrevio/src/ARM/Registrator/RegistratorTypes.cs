namespace Melrevio.ARM.Registrator
{
    /// <summary>
    /// Group of a registrator row in the 1.x/2.x formats: DSP bits, IMOS bits, additional bits
    /// (the event's GroupNo, 1 to 3, as the events colour their rows).
    /// </summary>
    public enum EventType
    {
        Dsp = 1,
        Imos = 2,
        Adv = 3
    }

    /// <summary>
    /// Header of a registrator file of format 2.0.0.x (the first 0x28 bytes of the file).
    /// </summary>
    public struct RegHeader_2
    {
        public string Description;   // 0x00, 16 bytes
        public string Version;       // 0x10, 8 bytes
        public int Position;         // 0x18
        public int SliceSize;        // 0x1C
        public int DateTimeSize;     // 0x1E
        public int DspDataSize;      // 0x20
        public int ImosDataSize;     // 0x22
        public int AdvDataSize;      // 0x24
        public int MaxSliceCount;    // 0x26
    }
}
