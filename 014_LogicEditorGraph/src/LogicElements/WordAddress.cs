/*
 * Value pairing a logic buffer type with a word offset; the constructor chains to this() so the
 * auto-properties can be assigned inside the struct.
 */
using System;
using static Melrevio.CZGLib.CZG2.DigitalProcessUnit.DigitalProcessBlockParams;

namespace LogicEditor.Graph.LogicElements
{
    [Serializable]
    public struct WordAddress
    {
        public LogicBufferType BufferType { get; private set; }

        public int WordOffset { get; private set; }

        public WordAddress(LogicBufferType bufferType, int wordOffset):this()
        {
            BufferType = bufferType;
            WordOffset = wordOffset;
        }
    }
}
