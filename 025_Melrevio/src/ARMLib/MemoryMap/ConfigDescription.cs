/*
 * Reads the configuration-description header from the terminal's memory map: its header size, the
 * time of the last configuration change and the description-buffer version. Read queues the block
 * with the memory reader, and Handle decodes it and raises ConfigDescUpdateHandler. The analogue
 * and protection parsers read DescriptionBuffersVersion from here to decide which optional fields
 * their records carry.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.UUtils;

namespace Melrevio.ARMLib.MemoryMap
{
    public class ConfigDescription: ISubscriber
    {
        private const int ConfigDescClientID = 1;
        private LZGMemoryBlock lzgMemoryBlockConfigDesc;
        public event EventHandler ConfigDescUpdateHandler = null;
        private Terminals.TerminalE3.Terminal m_Terminal;
        public ushort HeaderSize { get; set; }
        public DateTime LastConfigChangeTime { get; set;}
        /// <summary>
        /// Holds its previous value until Handle runs, so it must be refreshed before those parsers
        /// run.
        /// </summary>
        public ushort DescriptionBuffersVersion {get; set; }
        public Terminals.TerminalE3.Terminal Terminal
        {
            get { return m_Terminal; }
            set {
                m_Terminal = value;
                if (m_Terminal != null)
                    lzgMemoryBlockConfigDesc = m_Terminal.MemMapManager[(int) MemoryMapE3.MemMapE3.Device.ConfigDesc];
            }
        }
        public ConfigDescription(Terminals.TerminalE3.Terminal terminal)
        {
            Terminal = terminal;
        }
        public void Read()
        {
            // Unlike the analogue and protection readers, no event is raised when the block is
            // missing.
            if (lzgMemoryBlockConfigDesc != null)
            {
               Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockConfigDesc.Address,lzgMemoryBlockConfigDesc.Size,0), this, ConfigDescClientID);
            }
        }
        public void Handle(System.Collections.Generic.List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            switch (clientid) 
            {
                case ConfigDescClientID:
                   // Offsets skip four leading bytes. The header size is at byte 4, bytes 6
                   // through 13 hold the change time in BCD, and the version word is at byte 14.
                   HeaderSize = BitConverter.ToUInt16(data.ToArray(), 4);
                   LastConfigChangeTime = Utils.BCDByteArrayToDateTime(data.ToArray().Skip(6).Take(8).ToArray());
                   DescriptionBuffersVersion = BitConverter.ToUInt16(data.ToArray(), 14);
                   OnConfigDescUpdate(EventArgs.Empty);
                   break;
            }
        }
        public void HandleError(System.Collections.Generic.List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            switch (clientid) 
            {
                case ConfigDescClientID:                   
                   // Failure keeps the previous values but still notifies subscribers.
                   OnConfigDescUpdate(EventArgs.Empty);
                   break;
            }  
        }
        private void OnConfigDescUpdate(EventArgs e)
        {
            if (ConfigDescUpdateHandler != null)
                ConfigDescUpdateHandler(this, e);
        }
    }
}
