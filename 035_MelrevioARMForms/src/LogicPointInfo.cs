using LogicEditor.Graph.LogicElements;

namespace Melrevio.ARMForms
{
    /// <summary>
    /// A point of the terminal's logic scheme (an input or output of an element), as
    /// ARMStructureDataService lists them for the logic test: its connector, the caption shown in
    /// the lists and the element it belongs to. Buffer, word address and bit mask are the
    /// connector's.
    /// </summary>
    public class LogicPointInfo
    {
        public LogicPointInfo(BlockConnector connector, string name, string elementName = null)
        {
            Connector = connector;
            Name = name;
            ElementName = elementName ?? string.Empty;
        }

        public BlockConnector Connector { get; private set; }
        public string Name { get; private set; }
        public string ElementName { get; private set; }

        public LogicBufferType Buffer { get { return Connector.BufferCode; } }
        public int Address { get { return Connector.GetAddress(); } }
        public long Mask { get { return Connector.GetMask(); } }

        public override string ToString()
        {
            return Name;
        }
    }
}
