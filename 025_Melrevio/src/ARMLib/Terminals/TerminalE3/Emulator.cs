/*
 * Controls emulation mode on a terminal by exchanging memory blocks with it. It detects whether
 * IMOS or logic emulation is already active, switches either kind on and off, keeps local ushort
 * copies of the emulation and I/O buffers, and lets callers set single bits in them. Every
 * exchange is asynchronous: a method queues a read or write on the terminal's MemoryReader or
 * MemoryWriter under a client ID, and the matching ISubscriber or ISubscriberWrite handler queues
 * the next request of that sequence or raises EmulatorCommandHandler with the result. Which blocks
 * exist depends on the configuration version, so steps test a block for null or zero size and move
 * on to the next one. Buffers read at start are held twice: a working copy that callers change and
 * a saved copy that the stop sequence writes back.
 */
using CZG = Melrevio.CZGLib.CZG;
using Arm4.View;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melrevio.CZGLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.CZGLib.LZG.Memory;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
    /// <summary>
    /// Класс обрабатывает эмуляцию РЕЛЕК 4 с помощью буферов эмуляции и буферов входа-выхода 
    /// и защит определённых для данного конкретного типа терминала.
    /// </summary>
    public class Emulator : ISubscriber
        , ISubscriberWrite
    {
        #region Подписчики на чтение данных

        /// <summary>
        /// Client IDs for read requests, dispatched by ISubscriber.Handle and HandleError. Write
        /// acknowledgements arrive through ISubscriberWrite with their own ID set, so a number such
        /// as 15 can mean one buffer here and another among the write IDs; a new read ID only has
        /// to differ from the other read IDs.
        /// </summary>
        const int InOutProtectClientID = 3;
        /// <summary>
        /// Read of the logic flag block that detection queues only after the IMOS flag word has
        /// read back as zero.
        /// </summary>
        const int CheckEmulLogicFlagClientID = 4;
        /// <summary>
        /// Detection read of the IMOS flag block; Init queues it, and its handler either reports
        /// IMOS emulation or goes on to the logic flag read.
        /// </summary>
        const int CheckEmulIMOSFlagClientID = 5;
        /// <summary>
        /// Reads queued by ReadLogicBuffers; each of them sets its own bit in CurrentReadedBuffers
        /// when its data arrive.
        /// </summary>
        const int VXNBufferClientID = 6;
        const int VXNFlexBufferClientID = 7;
        const int ServiceBufferClientID = 8;
        /// <summary>
        /// The ASU mask read and the fix mask read run one after the other only when IMOS emulation
        /// starts, and the second one's handler queues the IMOS start flag write.
        /// </summary>
        const int MaskaFixAsuClientID = 9;
        const int MaskaFixClientID = 10;
        /// <summary>
        /// Клиент, считывающий буфер событий клавиатуры и переключателя КПУ
        /// </summary>
        const int KeybdBufferClientID = 11;
        /// <summary>
        /// Клиент, считывающий буфер состояния дискретов, используется для разъёза
        /// </summary>
        const int SwitchBufferClientID = 12;
        /// <summary>
        /// Read of the block held in m_lzgMemoryBlockRecCircMaskBufferWrite, queued as the last
        /// step of a logic start; it has no bit in the wait masks and its handler raises
        /// StartSucces.
        /// </summary>
        const int RecCircMaskBufferID = 13;
        /// <summary>
        /// Read of the virtual-input-ready block during ReadLogicBuffers; the autotest write chain
        /// later sends the same block back.
        /// </summary>
        const int VirtualInputReadyBufferID = 14;
        /// <summary>
        /// Клиент, считывающий буфер матрицы назначений
        /// </summary>
        const int PermMatrixBufferClientID = 15;
        /// <summary>
        /// These reads exist only on configurations where InitBuffers found the matching block,
        /// otherwise their bits are removed from WaitReadBuffers before any read is queued.
        /// </summary>
        const int SmvPropertiesBufferID = 16;
        const int DspStatesBufferID = 17;
        const int SsfStatesBufferID = 18;
        const int SwitchResBufferID = 19;
        const int SettingsGroupBufferID = 20;
        /// <summary>
        /// Kept apart from CheckEmulLogicFlagClientID so that its handler takes the flag from the
        /// logic word alone instead of combining it with an earlier IMOS result.
        /// </summary>
        const int CheckEmulLogicFlagClientForAutotestID = 23;

        #endregion

        #region Подписчики на запись данных

        /// <summary>
        /// Write client IDs, dispatched by ISubscriberWrite.Handle and HandleError.
        /// WriteEmulBufferID and WriteRecCircBufferID acknowledge the buffer writes that follow a
        /// logic start flag.
        /// </summary>
        const int WriteEmulBufferID = 1;
        const int WriteRecCircBufferID = 2;
        /// <summary>
        /// Acknowledges the logic start flag written by InitializeEmulationData; its handler sets
        /// the mode to logic and begins sending the emulation buffers.
        /// </summary>
        const int WriteEmulFlagBufferID = 4;
        /// <summary>
        /// The WriteEnd IDs name the steps of the stop sequences: each acknowledgement queues the
        /// next block that exists, filled with zeros or with saved contents, and the sequence ends
        /// with an all-zero flag write.
        /// </summary>
        const int WriteEndEmulBufferID = 7;
        const int WriteEndRecCircBufferID = 8;
        const int WriteEndInOutBufferID = 9;
        const int WriteEndEmulFlagBufferID = 10;
        const int WriteEndVXNBufferID = 11;
        const int WriteEndVXNFlexBufferID = 12;
        const int WriteEndServiceBufferID = 13;
        /// <summary>
        /// Acknowledges a WriteBit call that sent its buffer; the handler only raises BitWritten.
        /// </summary>
        const int WriteBitID = 14;
        /// <summary>
        /// Acknowledges the IMOS start flag; its handler then sends the IMOS buffer under
        /// WriteEmulImosBufferID.
        /// </summary>
        const int WriteEmulIMOSFlagClientID = 15;
        const int WriteEmulImosBufferID = 16;
        /// <summary>
        /// The two mask-fix end IDs and WriteEndImosBufferID form the IMOS stop sequence used
        /// before CZG 4.1.1.0.
        /// </summary>
        const int WriteEndMaskaFixAsuClientID = 17;
        const int WriteEndMaskaFixClientID = 18;
        const int WriteEndImosBufferID = 19;
        const int WriteEndEmulIMOSFlagClientID = 20;
        /// <summary>
        /// Подписчик записи в буфер имитации клавиатуры
        /// </summary>
        const int WriteEndKeybdBufferClientID = 22;
        /// <summary>
        /// End steps for the switch and permission-matrix buffers; after them only the zero flag
        /// write remains.
        /// </summary>
        const int WriteEndSwitchBufferClientID = 24;
        const int WriteEndPermMatrixBufferClientID = 26;
        /// <summary>
        /// Подписчик на ожидание записи буферов имитации
        /// </summary>
        const int WriteBufferID = 27;
        /// <summary>
        /// Подписчик записи буфера входов и выходов на ожидание записи
        /// </summary>
        const int WriteInOutBufferID = 28;
        /// <summary>
        /// Подписчик записи буфера ВХН на ожидание записи
        /// </summary>
        const int WriteVXNBufferID = 29;
        /// <summary>
        /// Подписчик записи буфера ВХН - Flex на ожидание записи
        /// </summary>
        const int WriteVXNFlexBufferID = 30;
        /// <summary>
        /// Together with WriteInOutBufferID, WriteVXNBufferID and WriteVXNFlexBufferID, the IDs
        /// from here on also serve as stage keys of WriteEmulationBuffers, so an acknowledgement
        /// under one of them moves that chain to the following stage.
        /// </summary>
        const int WriteRecCircBufferAutotestID = 31;
        /// <summary>
        /// First stage key of the autotest write chain and the default argument of
        /// WriteEmulationBuffers.
        /// </summary>
        const int WriteEmulBufferAutotestID = 32;
        /// <summary>
        /// Acknowledges the autotest logic start flag; unlike the normal start, no buffer writes
        /// follow it.
        /// </summary>
        const int WriteStartEmulFlagBufferAutotestID = 33;
        /// <summary>
        /// Stage key for the service-signal buffer, which is sent to m_lzgMemoryBlockServiceWrite.
        /// </summary>
        const int WriteServiceSignalsBufferID = 34;
        /// <summary>
        /// Подписчик на запись буфера входных сигналов
        /// </summary>
        const int WriteVirtualInputReadyBufferID = 35;
        /// <summary>
        /// Подписчик на запись буфера клавиатуры
        /// </summary>
        const int WriteKeybdBufferID = 36;
        /// <summary>
        /// Подписчик на запись буфера реле переключателя
        /// </summary>
        const int WriteSwitchesBufferID = 37;
        /// <summary>
        /// Подписчик на запись матрицы назначений
        /// </summary>
        const int WritePermMatrixBufferID = 38;
        /// <summary>
        /// Подписчик на запись буфера цифровых виртуальных входов
        /// </summary>
        const int WriteSmvBufferID = 39;
        /// <summary>
        /// Подписчик на запись буфера состояний терминалов ЦТ-01, ЦТ-02 и т.д.
        /// </summary>
        const int WriteDspStatesBufferID = 40;
        /// <summary>
        /// Подписчик на запись буфера состояний плат ССФ
        /// </summary>
        const int WriteSsfStatesBufferID = 41;
        /// <summary>
        /// Подписчик на запись буфера состояний выходных релейных элементов 
        /// защитных логических функций
        /// </summary>
        const int WriteSwitchResBufferID = 42;
        /// <summary>
        /// Подписчик на запись буфера, содержащего состояние выбора набора параметров
        /// терминала
        /// </summary>
        const int WriteSettingsGroupBufferID = 43;
        #endregion

        #region Поля и свойства

        /// <summary>
        /// This becomes true when a detection read finds a nonzero flag word or an autotest start
        /// is acknowledged. It becomes false when an end flag write is acknowledged, or when the
        /// IMOS detection read or the autotest check reads zero.
        /// </summary>
        private bool _emulationFlag = false;

        #region Имитационные буферы

        /// <summary>
        /// Working copies of terminal buffers, one ushort per memory word. An array stays null when
        /// its block is absent in this configuration; InitBuffers sizes each one to its block's
        /// Size.
        /// </summary>
        private ushort[] m_EmulBuffer = null;
        private ushort[] m_IMOSBuffer = null;
        /// <summary>
        /// Each Save twin receives the same words as its working copy when the block is read, but
        /// WriteBit only changes the working copy; the stop sequences write Save copies back, which
        /// restores the values read at start.
        /// </summary>
        private ushort[] m_InOutProtBuffer = null;
        private ushort[] m_InOutProtSaveBuffer = null;
        private ushort[] m_KeybdBuffer = null;
        private ushort[] m_KeybdSaveBuffer = null;
        private ushort[] m_SwitchesBuffer = null;
        private ushort[] m_MaskaFixAsuBuffer = null;
        /// <summary>
        /// Mask-fix buffers are filled only by the reads at IMOS start; their Save copies are
        /// written back by the IMOS stop sequence used before CZG 4.1.1.0.
        /// </summary>
        private ushort[] m_MaskaFixBuffer = null;
        private ushort[] m_SwitchesSaveBuffer = null;
        private ushort[] m_MaskaFixAsuSaveBuffer = null;
        private ushort[] m_MaskaFixSaveBuffer = null;
        /// <summary>
        /// Has no Save twin: stopping clears it and puts 0x10 into word 0 again unless the supply
        /// and control block is programmed.
        /// </summary>
        private ushort[] m_RecCircBuffer = null;
        /// <summary>
        /// Filled only by the rec-circ mask read at the end of a logic start; it can be sent only
        /// through WriteBit or WriteBuffer with ReceptMask.
        /// </summary>
        private ushort[] m_RecCircMaskBuffer = null;
        private ushort[] m_ServiceSignalsBuffer = null;
        private ushort[] m_ServiceSignalsSaveBuffer = null;
        private ushort[] m_VXNBuffer = null;
        private ushort[] m_VXNSaveBuffer = null;
        private ushort[] m_VXNFlexBuffer = null;
        private ushort[] m_VXNFlexSaveBuffer = null;
        private ushort[] m_VirtualInputReadyBuffer = null;
        private ushort[] m_permMatrixBuffer = null;
        private ushort[] m_permMatrixSaveBuffer = null;
        private ushort[] m_SmvBuffer = null;
        private ushort[] m_SmvSaveBuffer = null;
        private ushort[] m_DspStatesBuffer = null;
        private ushort[] m_DspStatesSaveBuffer = null;
        private ushort[] m_SsfStatesBuffer = null;
        private ushort[] m_SsfStatesSaveBuffer = null;
        private ushort[] m_SwitchResBuffer = null;
        private ushort[] m_SwitchResSaveBuffer = null;
        private ushort[] m_SettingsGroupBuffer = null;
        private ushort[] m_SettingsGroupSaveBuffer = null;
        #endregion

        #region Управляющие блоки имитационных буферов
        private LZGMemoryBlock m_lzgMemoryBlockEmulBuffer = null;
        private LZGMemoryBlock m_lzgMemoryBlockEmulBufferWrite = null;
        /// <summary>
        /// Logic flag block; its word is set to start logic emulation and zeroed to end it.
        /// </summary>
        private LZGMemoryBlock m_lzgMemoryBlockEmulLogicFlag = null;
        private LZGMemoryBlock m_lzgMemoryBlockIMOSBuffer = null;
        private LZGMemoryBlock m_lzgMemoryBlockIMOSBufferWrite = null;
        /// <summary>
        /// IMOS flag block; byte 0 set to 1 starts IMOS emulation, all bytes zero end it.
        /// </summary>
        private LZGMemoryBlock m_lzgMemoryBlockImosEmulFlag = null;
        private LZGMemoryBlock m_lzgMemoryBlockInOutProtBuffer = null;
        private LZGMemoryBlock m_lzgMemoryBlockInOutProtBufferWrite = null;
        private LZGMemoryBlock m_lzgMemoryBlockKeybd = null;
        private LZGMemoryBlock m_lzgMemoryBlockKeybdWrite = null;
        private LZGMemoryBlock m_lzgMemoryBlockMaskaFixAsuBuffer = null;
        private LZGMemoryBlock m_lzgMemoryBlockMaskaFixBuffer = null;
        private LZGMemoryBlock m_lzgMemoryBlockRecCircBuffer = null;
        private LZGMemoryBlock m_lzgMemoryBlockRecCircBufferWrite = null;
        private LZGMemoryBlock m_lzgMemoryBlockRecCircMaskBufferWrite = null;
        private LZGMemoryBlock m_lzgMemoryBlockService = null;
        private LZGMemoryBlock m_lzgMemoryBlockServiceWrite = null;
        private LZGMemoryBlock m_lzgMemoryBlockVXNBuffer = null;
        private LZGMemoryBlock m_lzgMemoryBlockVXNFlexBuffer = null;
        /// <summary>
        /// The only descriptor kept for the virtual-input-ready block, used for both its read and
        /// its write.
        /// </summary>
        private LZGMemoryBlock m_lzgMemoryBlockVirtualInputReadyBufferWrite = null;
        private LZGMemoryBlock m_lzgMemoryBlockSwitches = null;
        private LZGMemoryBlock m_lzgMemoryBlockSwitchesWrite = null;
        /// <summary>
        /// Read and write blocks of the permission matrix are separate; the arrays are sized from
        /// the read block.
        /// </summary>
        private LZGMemoryBlock m_lzgMemoryBlockPermissionMatrix = null;
        private LZGMemoryBlock m_lzgMemoryBlockPermissionMatrixWrite = null;
        private LZGMemoryBlock m_lzgMemoryBlockSmvProperties = null;
        private LZGMemoryBlock m_lzgMemoryBlockDspStates = null;
        private LZGMemoryBlock m_lzgMemoryBlockSsfStates = null;
        private LZGMemoryBlock m_lzgMemoryBlockSwitchRes = null;
        private LZGMemoryBlock m_lzgMemoryBlockSettingsGroup = null;
        #endregion

        /// <summary>
        /// Emulation the terminal is known to be in. Detection reads and start acknowledgements set
        /// it, and only the final zero-flag acknowledgement puts it back to None. Stop and WaitStop
        /// choose their sequence from it, so with None Stop queues nothing.
        /// </summary>
        private EmulatorResult _emulationMode = EmulatorResult.None;

        /// <summary>
        /// Kind requested by the last Start or StartEmulationForAutotest; InitializeEmulationData
        /// reads it to choose which flag to set.
        /// </summary>
        private EmulationType _type = EmulationType.Imos;

        /// <summary>
        /// Терминал на котором выполняется эмуляция
        /// </summary>
        private readonly Terminal _term;

        /// <summary>
        /// Проверяет программировался ли новый блок в блок-листе
        /// </summary>
        private bool SupplyAndControlBlockProgrammed
        {
            // Also false when Config91 is null, in which case the 0x10 start value goes into word
            // 0 of the rec-circ buffer.
            get { return _term.Config91 != null && _term.Config91.BlockList.IsSupplyAndControlContainsDigitalInputs; }
        }

        /// <summary>
        /// Флаг состояний считанных буферов из МПС
        /// </summary>
        BufferWaitFlags CurrentReadedBuffers = BufferWaitFlags.None;
        /// <summary>
        /// Флаги состояний считанных буферов необходимых для эмуляции
        /// </summary>
        BufferWaitFlags WaitReadBuffers = BufferWaitFlags.All;

        /// <summary>
        /// Set by both autotest entry points; while true, a finished set of buffer reads raises
        /// EmulationBuffersReaded instead of writing a start flag.
        /// </summary>
        private bool isInAutotest = false;

        #endregion

        #region Методы
        /// <summary>
        /// Создает класс, отвечающий за эмуляцию для терминала
        /// </summary>
        /// <param name="terminal">Терминал для которого выполняется эмуляция</param>
        public Emulator(Terminal terminal)
        {
            // The terminal supplies the memory map, the configuration and the reader and writer
            // queues behind every request of this class.
            _term = terminal;
            // InitBuffers reads _term.Config and its version table, so the terminal's
            // configuration must be loaded before an Emulator is built.
            InitBuffers();
        }

        private void InitBuffers()
        {
            // The null checks below treat a null result from MemMapManager as a block this
            // configuration does not have.
            m_lzgMemoryBlockImosEmulFlag = _term.MemMapManager[8];
                                           // "Состояние имитационных функций защит от имитатора"                       

            m_lzgMemoryBlockEmulBuffer = _term.MemMapManager[21];
                                   //   "Буфер имитации имитационных функций защит" 

            m_lzgMemoryBlockRecCircBuffer = _term.MemMapManager[22];
                                 // "Буфер имитации реле с контролем цепей (REC_CIRC_BLOCK)" 

            m_lzgMemoryBlockInOutProtBuffer = _term.MemMapManager[1];
                                  // Буфер состояния входов/выходов"

            m_lzgMemoryBlockEmulLogicFlag = _term.MemMapManager[20];
                                         //"Состояние логических функций от имитатора"

            m_lzgMemoryBlockVXNBuffer = _term.MemMapManager[56];
                                   //  "Буфер состояния логических сигналов (маска фиксации сигналов)" 

            m_lzgMemoryBlockService = _term.MemMapManager[66];
                                   //   "Буфер состояния служебных сигналов"

            m_lzgMemoryBlockKeybd = _term.MemMapManager[68];
                                   //   "Буфер событий клавиатуры"

            m_lzgMemoryBlockSwitches = _term.MemMapManager[89];
                                   //   "Буфер состояния реле переключателя"
            if (_term.Config.LzgVersion >= (CZG.Version.CZGVersion)"4.1.0.3")
            {
                m_lzgMemoryBlockVXNFlexBuffer = _term.MemMapManager[136];
                //  Буфер состояния логических сигналов (маска фиксации сигналов) в индивидуальной конфигурации

                m_lzgMemoryBlockSwitchRes = _term.MemMapManager[132];
                //  Буфер состояния выходных релейных элементов защитных логических функций
            }

            if (m_lzgMemoryBlockInOutProtBuffer != null)
            {
                // Size counts 16-bit words, so an array gets one ushort per word, and the Save
                // copy gets the same length.
                m_InOutProtBuffer = new ushort[m_lzgMemoryBlockInOutProtBuffer.Size];
                m_InOutProtSaveBuffer = new ushort[m_lzgMemoryBlockInOutProtBuffer.Size];
            }
            if (m_lzgMemoryBlockService != null)
            {
                m_ServiceSignalsBuffer = new ushort[m_lzgMemoryBlockService.Size];
                m_ServiceSignalsSaveBuffer = new ushort[m_lzgMemoryBlockService.Size];
            }
            if (m_lzgMemoryBlockVXNBuffer != null)
            {
                m_VXNBuffer = new ushort[m_lzgMemoryBlockVXNBuffer.Size];
                m_VXNSaveBuffer = new ushort[m_lzgMemoryBlockVXNBuffer.Size];
            }
            if (m_lzgMemoryBlockVXNFlexBuffer != null)
            {
                m_VXNFlexBuffer = new ushort[m_lzgMemoryBlockVXNFlexBuffer.Size];
                m_VXNFlexSaveBuffer = new ushort[m_lzgMemoryBlockVXNFlexBuffer.Size];
            }
            if (m_lzgMemoryBlockKeybd != null)
            {
                m_KeybdBuffer = new ushort[m_lzgMemoryBlockKeybd.Size];
                m_KeybdSaveBuffer = new ushort[m_lzgMemoryBlockKeybd.Size];
            }
            if (m_lzgMemoryBlockRecCircBuffer != null)
            {
                m_RecCircBuffer = new ushort[m_lzgMemoryBlockRecCircBuffer.Size];
                // Example: with Config91 null the property is false, so a freshly sized rec-circ
                // buffer holds 0x10, 0, 0, … before anything else writes to it.
                if (!SupplyAndControlBlockProgrammed)
                    m_RecCircBuffer[0] = 0x10;
                /* По эмуляции
                 *  внести 0x10 в ячейку 0 (нужно для перехода в состояние эмуляции)
    */
            }
            if (m_lzgMemoryBlockEmulBuffer != null)
            {
                // Sized while m_lzgMemoryBlockEmulBuffer still holds block 21, before the version
                // check below may point that field at block 11; the emul write target is block 21
                // on every version.
                m_EmulBuffer = new ushort[m_lzgMemoryBlockEmulBuffer.Size];
            }
            if (m_lzgMemoryBlockSwitches != null)
            {
                m_SwitchesBuffer = new ushort[m_lzgMemoryBlockSwitches.Size];
                m_SwitchesSaveBuffer = new ushort[m_lzgMemoryBlockSwitches.Size];
            }
            if (m_lzgMemoryBlockSwitchRes != null)
            {
                m_SwitchResBuffer = new ushort[m_lzgMemoryBlockSwitchRes.Size];
                m_SwitchResSaveBuffer = new ushort[m_lzgMemoryBlockSwitchRes.Size];
            }

            // Default pairing for older configurations: writes go to the same blocks that are
            // read.
            m_lzgMemoryBlockEmulBufferWrite = m_lzgMemoryBlockEmulBuffer;
            m_lzgMemoryBlockRecCircBufferWrite = m_lzgMemoryBlockRecCircBuffer;
            m_lzgMemoryBlockInOutProtBufferWrite = m_lzgMemoryBlockInOutProtBuffer;
            m_lzgMemoryBlockServiceWrite = m_lzgMemoryBlockService;
            m_lzgMemoryBlockKeybdWrite = m_lzgMemoryBlockKeybd;
            m_lzgMemoryBlockSwitchesWrite = m_lzgMemoryBlockSwitches;
            if (_term.Config.Versions[CZG.Version.CZGVersionType.CZG] >= (CZG.Version.CZGVersion)"4.1.1.0")
            {
                /*запись в терминал*/
                m_lzgMemoryBlockEmulBuffer = _term.MemMapManager[11];
                m_lzgMemoryBlockEmulBufferWrite = _term.MemMapManager[21];
                m_lzgMemoryBlockRecCircBufferWrite = _term.MemMapManager[74];
                m_lzgMemoryBlockInOutProtBufferWrite = _term.MemMapManager[75];
                m_lzgMemoryBlockServiceWrite = _term.MemMapManager[77];
                m_lzgMemoryBlockKeybdWrite = _term.MemMapManager[78];
                m_lzgMemoryBlockSwitchesWrite = _term.MemMapManager[90];
                m_lzgMemoryBlockVirtualInputReadyBufferWrite = _term.MemMapManager[98];
                if (m_lzgMemoryBlockVirtualInputReadyBufferWrite != null)
                    m_VirtualInputReadyBuffer = new ushort[m_lzgMemoryBlockVirtualInputReadyBufferWrite.Size];
            }
            if (_term.Config.Versions[CZG.Version.CZGVersionType.CZG] >= (CZG.Version.CZGVersion)"4.3.0.0")
            {
                /*чтение из терминала*/
                m_lzgMemoryBlockRecCircMaskBufferWrite = _term.MemMapManager[96];
                if (m_lzgMemoryBlockRecCircMaskBufferWrite != null)
                    m_RecCircMaskBuffer = new ushort[m_lzgMemoryBlockRecCircMaskBufferWrite.Size];

                m_lzgMemoryBlockPermissionMatrix = _term.MemMapManager[111];
                m_lzgMemoryBlockPermissionMatrixWrite = _term.MemMapManager[112];
                if (m_lzgMemoryBlockPermissionMatrixWrite != null)
                {
                    m_permMatrixBuffer = new ushort[m_lzgMemoryBlockPermissionMatrix.Size];
                    m_permMatrixSaveBuffer = new ushort[m_lzgMemoryBlockPermissionMatrix.Size];
                }
            }
            if (_term.Config.Versions[Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG] >= (CZG.Version.CZGVersion)"4.5.0.0")
            {
                /*чтение из терминала*/
                m_lzgMemoryBlockSmvProperties = _term.MemMapManager[119];
                if (m_lzgMemoryBlockSmvProperties != null)
                {
                    m_SmvBuffer = new ushort[m_lzgMemoryBlockSmvProperties.Size];
                    m_SmvSaveBuffer = new ushort[m_lzgMemoryBlockSmvProperties.Size];
                }
            }
            if (_term.Config.Versions[Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG] >= (CZG.Version.CZGVersion)"4.5.0.2")
            {
                /*чтение из терминала*/
                m_lzgMemoryBlockDspStates = _term.MemMapManager[123];
                if (m_lzgMemoryBlockDspStates != null)
                {
                    m_DspStatesBuffer = new ushort[m_lzgMemoryBlockDspStates.Size];
                    m_DspStatesSaveBuffer = new ushort[m_lzgMemoryBlockDspStates.Size];
                }

                m_lzgMemoryBlockSsfStates = _term.MemMapManager[125];
                if (m_lzgMemoryBlockSsfStates != null)
                {
                    m_SsfStatesBuffer = new ushort[m_lzgMemoryBlockSsfStates.Size];
                    m_SsfStatesSaveBuffer = new ushort[m_lzgMemoryBlockSsfStates.Size];
                }
            }
            if (_term.Config.Versions[Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG] >= (CZG.Version.CZGVersion)"4.5.0.4")
            {
                /*чтение из терминала*/
                m_lzgMemoryBlockSettingsGroup = _term.MemMapManager[_term.Config.Versions[CZG.Version.CZGVersionType.CZG] >= (CZG.Version.CZGVersion)"4.5.0.5" ? 142 : 139];
                if (m_lzgMemoryBlockSettingsGroup != null)
                {
                    m_SettingsGroupBuffer = new ushort[m_lzgMemoryBlockSettingsGroup.Size];
                    m_SettingsGroupSaveBuffer = new ushort[m_lzgMemoryBlockSettingsGroup.Size];
                }
            }

            // The IMOS and mask-fix blocks are resolved on every version; the mask-fix ones serve
            // only the IMOS start and stop sequences, while the IMOS buffer is also reachable
            // through GetBuffer.
            m_lzgMemoryBlockIMOSBuffer = _term.MemMapManager[5];
                   // "Буфер имитации функций защит от имитатора"
            m_lzgMemoryBlockMaskaFixAsuBuffer = _term.MemMapManager[29];
                
            m_lzgMemoryBlockMaskaFixBuffer = _term.MemMapManager[30];

            // The IMOS buffer has no Save twin: starting sends its current contents and stopping
            // sends zeros.
            if (m_lzgMemoryBlockIMOSBuffer != null)
                m_IMOSBuffer = new ushort[m_lzgMemoryBlockIMOSBuffer.Size];
            if (m_lzgMemoryBlockMaskaFixAsuBuffer != null)
            {
                m_MaskaFixAsuBuffer = new ushort[m_lzgMemoryBlockMaskaFixAsuBuffer.Size];
                m_MaskaFixAsuSaveBuffer = new ushort[m_lzgMemoryBlockMaskaFixAsuBuffer.Size];
            }
            if (m_lzgMemoryBlockMaskaFixBuffer != null)
            {
                m_MaskaFixBuffer = new ushort[m_lzgMemoryBlockMaskaFixBuffer.Size];
                m_MaskaFixSaveBuffer = new ushort[m_lzgMemoryBlockMaskaFixBuffer.Size];
            }
            /*запись в терминал*/
            m_lzgMemoryBlockIMOSBufferWrite = m_lzgMemoryBlockIMOSBuffer;
            if (_term.Config.Versions[CZG.Version.CZGVersionType.CZG] >= (CZG.Version.CZGVersion)"4.1.1.0")
                m_lzgMemoryBlockIMOSBufferWrite = _term.MemMapManager[76];
            // "Буфер состояния функций защит от имитатора"
                              

        }

        /// <summary>
        /// Raises the event directly on the thread of the handler that reached the result; with no
        /// subscriber the result is dropped.
        /// </summary>
        private void OnEmulatorCommand(EmulatorResult result)
        {
            if (EmulatorCommandHandler != null)
                EmulatorCommandHandler(this, result);
        }

        /// <summary>
        /// Receives the progress and error results of detection, start, stop, bit writes and the
        /// autotest sequences.
        /// </summary>
        public event EmulatorCommandEventHandler EmulatorCommandHandler = null;

        /// <summary>
        /// Инициализация подключения эмулятора
        /// </summary>
        public void Init()
        {
            // Starts detection: the IMOS flag is read first, and its handler reads the logic flag
            // only when the IMOS word is zero; detection ends with EmulationImos, EmulationLogic,
            // NotEmualte or an error result.
            _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockImosEmulFlag.Address, m_lzgMemoryBlockImosEmulFlag.Size, 0), this, CheckEmulIMOSFlagClientID);
        }

        /// <summary>
        /// Инициализация подключения эмулятора
        /// </summary>
        public void InitForAutotest()
        {
            // Setting this first routes any later completed buffer read set to the
            // EmulationBuffersReaded event.
            isInAutotest = true;
            // Reads only the logic flag and skips the IMOS check that Init performs.
            _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockEmulLogicFlag.Address, m_lzgMemoryBlockEmulLogicFlag.Size, 0), this, CheckEmulLogicFlagClientForAutotestID);
        }

        /// <summary>
        /// Autotest variant of ReadLogicBuffers: the flag set here makes the completed read raise
        /// EmulationBuffersReaded instead of writing a start flag.
        /// </summary>
        public void ReadAutotestLogicBuffers()
        {
            isInAutotest = true;
            ReadLogicBuffers();
        }

        /// <summary>
        /// Чтение буферов логики для имитации
        /// </summary>
        public void ReadLogicBuffers()
        {
            // Resetting both masks lets a repeated call start a fresh read set; each absent block
            // then has its bit removed from WaitReadBuffers, so completion waits only for reads
            // that were actually queued.
            WaitReadBuffers = BufferWaitFlags.All;
            CurrentReadedBuffers = BufferWaitFlags.None;

            // Each read asks for Size words at the block's Address; the response arrives in
            // ISubscriber.Handle under the matching client ID.
            if (m_lzgMemoryBlockInOutProtBuffer != null && m_lzgMemoryBlockInOutProtBuffer.Size > 0)
                _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockInOutProtBuffer.Address, m_lzgMemoryBlockInOutProtBuffer.Size, 0), this, InOutProtectClientID);
            else
                WaitReadBuffers &= ~BufferWaitFlags.InOutProtectClient;
            if (m_lzgMemoryBlockVXNBuffer != null && m_lzgMemoryBlockVXNBuffer.Size > 0)
                _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockVXNBuffer.Address, m_lzgMemoryBlockVXNBuffer.Size, 0), this, VXNBufferClientID);
            else
                WaitReadBuffers &= ~BufferWaitFlags.VXNBufferClient;
            if (m_lzgMemoryBlockVXNFlexBuffer != null && m_lzgMemoryBlockVXNFlexBuffer.Size > 0)
                _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockVXNFlexBuffer.Address, m_lzgMemoryBlockVXNFlexBuffer.Size, 0), this, VXNFlexBufferClientID);
            else
                WaitReadBuffers &= ~BufferWaitFlags.VXNFlexBufferClient;
            if (m_lzgMemoryBlockService != null && m_lzgMemoryBlockService.Size > 0)
                _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockService.Address, m_lzgMemoryBlockService.Size, 0), this, ServiceBufferClientID);
            else
                WaitReadBuffers &= ~BufferWaitFlags.ServiceBufferClient;
            if (m_lzgMemoryBlockKeybd != null && m_lzgMemoryBlockKeybd.Size > 0)
                _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockKeybd.Address, m_lzgMemoryBlockKeybd.Size, 0), this, KeybdBufferClientID);
            else
                WaitReadBuffers &= ~BufferWaitFlags.KeybdBufferClient;
            if (m_lzgMemoryBlockSwitches != null && m_lzgMemoryBlockSwitches.Size > 0)
                _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockSwitches.Address, m_lzgMemoryBlockSwitches.Size, 0), this, SwitchBufferClientID);
            else
                WaitReadBuffers &= ~BufferWaitFlags.SwitchBufferClient;
            if (m_lzgMemoryBlockPermissionMatrix != null && m_lzgMemoryBlockPermissionMatrix.Size > 0)
                _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockPermissionMatrix.Address, m_lzgMemoryBlockPermissionMatrix.Size, 0), this, PermMatrixBufferClientID);
            else
                WaitReadBuffers &= ~BufferWaitFlags.PermMatrixBufferClient;
            if (m_lzgMemoryBlockSmvProperties != null && m_lzgMemoryBlockSmvProperties.Size > 0)
                _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockSmvProperties.Address, m_lzgMemoryBlockSmvProperties.Size, 0), this, SmvPropertiesBufferID);
            else
                WaitReadBuffers &= ~BufferWaitFlags.SmvPropertiesBuffer;
            if (m_lzgMemoryBlockDspStates != null && m_lzgMemoryBlockDspStates.Size > 0)
                _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockDspStates.Address, m_lzgMemoryBlockDspStates.Size, 0), this, DspStatesBufferID);
            else
                WaitReadBuffers &= ~BufferWaitFlags.DspStatesBuffer;
            if (m_lzgMemoryBlockSsfStates != null && m_lzgMemoryBlockSsfStates.Size > 0)
                _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockSsfStates.Address, m_lzgMemoryBlockSsfStates.Size, 0), this, SsfStatesBufferID);
            else
                WaitReadBuffers &= ~BufferWaitFlags.SsfStatesBuffer;
            if (m_lzgMemoryBlockSwitchRes != null && m_lzgMemoryBlockSwitchRes.Size > 0)
                _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockSwitchRes.Address, m_lzgMemoryBlockSwitchRes.Size, 0), this, SwitchResBufferID);
            else
                WaitReadBuffers &= ~BufferWaitFlags.SwitchResBuffer;
            // The virtual-input-ready block is read through its write descriptor, the only one
            // kept for it.
            if (m_lzgMemoryBlockVirtualInputReadyBufferWrite != null && m_lzgMemoryBlockVirtualInputReadyBufferWrite.Size > 0)
                _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockVirtualInputReadyBufferWrite.Address, m_lzgMemoryBlockVirtualInputReadyBufferWrite.Size, 0), this, VirtualInputReadyBufferID);
            else
                WaitReadBuffers &= ~BufferWaitFlags.VirtualInputReadyBuffer;
            if (m_lzgMemoryBlockSettingsGroup != null && m_lzgMemoryBlockSettingsGroup.Size > 0)
                _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockSettingsGroup.Address, m_lzgMemoryBlockSettingsGroup.Size, 0), this, SettingsGroupBufferID);
            else
                WaitReadBuffers &= ~BufferWaitFlags.SettingsGroupBuffer;

            // Responses arrive later, so this call matters when every bit was cleared above: then
            // the two masks may already be equal and completion happens without any read.
            CheckForCompleteReadBuffers();
        }

        private void CheckForCompleteReadBuffers()
        {
            // Completion means every bit still awaited has been received. Example: with only the
            // I/O and service blocks present, the second of their two responses is the one that
            // can make the masks equal.
            if (CurrentReadedBuffers == WaitReadBuffers)
            {
                // In autotest the caller is only told that the buffers are in; otherwise
                // InitializeEmulationData writes the start flag for the current _type.
                if (isInAutotest)
                {
                    OnEmulatorCommand(EmulatorResult.EmulationBuffersReaded);
                }
                else
                    InitializeEmulationData();
            }
        }

        /// <summary>
        /// Запускает эмуляцию
        /// </summary>
        public void Start(EmulationType type)
        {
            // Stored first because InitializeEmulationData, called here or later from a handler,
            // reads it.
            _type = type;

            if (_type == EmulationType.Logic)
            {
                // For logic emulation the start flag write is queued before the buffer reads, so
                // the terminal is asked to enter emulation before the current buffer contents
                // arrive.
                InitializeEmulationData();
                ReadLogicBuffers();
            }
            else
            {
                // IMOS start first reads the two mask-fix blocks, whose Save copies the older IMOS
                // stop sequence writes back; without the ASU mask block it goes straight to the
                // flag write.
                if (m_lzgMemoryBlockMaskaFixAsuBuffer != null && m_lzgMemoryBlockMaskaFixAsuBuffer.Size > 0)
                {
                    _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockMaskaFixAsuBuffer.Address, m_lzgMemoryBlockMaskaFixAsuBuffer.Size, 0), this, MaskaFixAsuClientID);
                }
                else
                    InitializeEmulationData();
            }
        }

        /// <summary>
        /// Autotest start: IMOS is rejected at once with StartError; logic writes the start flag
        /// when it is not yet set, or, when it is, sends the local buffers through the
        /// WriteEmulationBuffers chain.
        /// </summary>
        public void StartEmulationForAutotest(EmulationType type)
        {
            _type = type;
            switch(_type)
            {
                case EmulationType.Imos:
                    OnEmulatorCommand(EmulatorResult.StartError);
                    break;
                case EmulationType.Logic:
                    // _emulationFlag comes from the earlier InitForAutotest read or from a
                    // previous autotest start acknowledgement.
                    if (!_emulationFlag)
                    {
                        var startEmulFlagList = new List<byte>();
                        // Size counts words, so the list needs Size << 1 bytes; example: a 2-word
                        // flag block gives 4 zero bytes, and setting byte 0 to 1 makes it the only
                        // nonzero byte.
                        startEmulFlagList.AddRange(new byte[m_lzgMemoryBlockEmulLogicFlag.Size << 1]);
                        startEmulFlagList[0] = 1;
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockEmulLogicFlag.Address, m_lzgMemoryBlockEmulLogicFlag.Size, startEmulFlagList, 0), this, WriteStartEmulFlagBufferAutotestID);
                    }
                    else
                        WriteEmulationBuffers(WriteEmulBufferAutotestID);
                    break;
            }
        }
        #region Методы работы с буферами эмуляции

        private void InitializeEmulationData()
        {
            // Writes 1 into the first byte of the flag block for the requested kind, with all
            // other bytes zero; the acknowledgement continues the start sequence in
            // ISubscriberWrite.Handle.
            switch (_type)
            {
                case EmulationType.Imos:
                    // IMOS: acknowledged under WriteEmulIMOSFlagClientID, whose handler then sends
                    // the IMOS buffer.
                    List<byte> ImosStartlist = new List<byte>();
                    ImosStartlist.AddRange(new byte[m_lzgMemoryBlockImosEmulFlag.Size << 1]);
                    ImosStartlist[0] = 0x01;
                    _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockImosEmulFlag.Address, m_lzgMemoryBlockImosEmulFlag.Size, ImosStartlist, 0), this, WriteEmulIMOSFlagClientID);
                    break;
                case EmulationType.Logic:
                    // Logic: acknowledged under WriteEmulFlagBufferID, whose handler then sends
                    // the emul and rec-circ buffers and reads the rec-circ mask where those blocks
                    // exist.
                    List<byte> LogicStartList = new List<byte>();
                    LogicStartList.AddRange(new byte[m_lzgMemoryBlockEmulLogicFlag.Size << 1]);
                    LogicStartList[0] = 0x01;
                    _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockEmulLogicFlag.Address, m_lzgMemoryBlockEmulLogicFlag.Size, LogicStartList, 0), this, WriteEmulFlagBufferID);
                    break;
            }

        }

        /// <summary>
        /// Останавливает эмуляцию с записью в буфера. БОльшая часть случаев.
        /// </summary>
        public void Stop()
        {

            // Full stop: zeroes the emulation buffer of the current mode and writes it, and the
            // acknowledgement sequence restores saved buffers before clearing the flag. With
            // _emulationMode None nothing is queued and no event follows.
            switch (_emulationMode)
            {
                case EmulatorResult.EmulationImos:
                    List<byte> ImosList = new List<byte>();

                    // The local IMOS buffer is zeroed as well, so a later start sends zeros unless
                    // bits are set again.
                    for (int i = 0; i < m_IMOSBuffer.Length; i++)
                        m_IMOSBuffer[i] = 0;

                    foreach (ushort data in m_IMOSBuffer)
                        ImosList.AddRange(BitConverter.GetBytes(data));
                    _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockIMOSBufferWrite.Address, m_lzgMemoryBlockIMOSBufferWrite.Size, ImosList, 0), this,
                        _term.Config.Versions[CZG.Version.CZGVersionType.CZG] >= (CZG.Version.CZGVersion)"4.1.1.0" ? WriteEndMaskaFixClientID : WriteEndImosBufferID);
                    break;
                case EmulatorResult.EmulationLogic:
                    List<byte> EmulBuffList = new List<byte>();
                    for (int i = 0; i < m_EmulBuffer.Length; i++)
                        m_EmulBuffer[i] = 0;

                    foreach (ushort data in m_EmulBuffer)
                        EmulBuffList.AddRange(BitConverter.GetBytes(data));

                    if (m_lzgMemoryBlockEmulBuffer != null && m_lzgMemoryBlockEmulBuffer.Size > 0)
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockEmulBuffer.Address, m_lzgMemoryBlockEmulBuffer.Size, EmulBuffList, 0), this, WriteEndEmulBufferID);
                    else
                    {
                        // для 741 - 653 буфера... очистка
                        EmulBuffList.Clear();
                        // Without an emul block the rec-circ reset is done here, and the sequence
                        // joins at WriteEndRecCircBufferID, skipping the WriteEndEmulBufferID
                        // step.
                        for (int i = 0; i < m_RecCircBuffer.Length; i++)
                            m_RecCircBuffer[i] = 0;
                        // Same start value as in InitBuffers: word 0 becomes 0x10 unless the
                        // supply and control block is programmed; example: with Config91 null the
                        // buffer is sent as 0x10 followed by zeros.
                        if (!SupplyAndControlBlockProgrammed)
                            m_RecCircBuffer[0] = 0x10;

                        foreach (ushort data in m_RecCircBuffer)
                            EmulBuffList.AddRange(BitConverter.GetBytes(data));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockRecCircBufferWrite.Address, m_lzgMemoryBlockRecCircBufferWrite.Size, EmulBuffList, 0), this, WriteEndRecCircBufferID);
                    }
                    break;
            }

        }

        /// <summary>
        /// Выход из эмуляции, буферы не трогает.
        /// </summary>
        public void WaitStop()
        {
            // Ends emulation by clearing only the flag word and leaves every terminal buffer as it
            // is; the zero-flag acknowledgement resets the mode and raises EmulationReseted.
            switch (_emulationMode)
            {
                case EmulatorResult.EmulationImos:
                    List<byte> ImosList = new List<byte>();
                    ImosList.AddRange(new byte[m_lzgMemoryBlockImosEmulFlag.Size << 1]);

                    // An all-zero list of Size << 1 bytes clears the whole flag block, not just
                    // its first word.
                    _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockImosEmulFlag.Address, m_lzgMemoryBlockImosEmulFlag.Size, ImosList, 0), this, WriteEndEmulIMOSFlagClientID);
                    // "Записывается 0 в это слово для завершения имитации"
                    break;
                case EmulatorResult.EmulationLogic:
                    List<byte> LogicList = new List<byte>();
                    LogicList.AddRange(new byte[m_lzgMemoryBlockEmulLogicFlag.Size << 1]);

                    _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockEmulLogicFlag.Address, m_lzgMemoryBlockEmulLogicFlag.Size, LogicList, 0), this, WriteEndEmulFlagBufferID);
                    // "Записывается 0 в это слово для завершения имитации"
                    break;
                // With no known mode there is no flag to clear, so the reset is reported at once.
                default:
                    OnEmulatorCommand(EmulatorResult.EmulationReseted);
                    break;
            }
            

        }

        /// <summary>
        /// Sets or clears one bit of a local buffer and, unless write is false, sends the whole
        /// buffer. Example: bit 37 is word 37 / 16 = 2, bit 37 % 16 = 5, mask 0x0020. A call with
        /// write false only changes the local copy, which a later WriteBuffer or
        /// WriteEmulationBuffers sends.
        /// </summary>
        public void WriteBit(EmulBufferType bufferType, int bit, bool value, bool write = true)
        {
            LZGMemoryBlock block = null;
            ushort[] buffer = GetBuffer(bufferType, out block);
            // An absent buffer or block makes the call a no-op that raises no event.
            if (buffer == null || block == null)
                return;
            // bit must lie below 16 times the buffer length; a larger value throws
            // IndexOutOfRangeException at the indexing below.
            ushort buffIndex = (ushort)(bit / 16);
            ushort buffbyte = buffer[buffIndex];
            ushort buffbit = (ushort)(bit % 16);

            // The ushort cast keeps the mask within 16 bits, so clearing bit 5 ANDs with 0xFFDF
            // and leaves the other 15 bits unchanged.
            if (value)
                buffbyte |= (ushort)(1 << buffbit);
            else
                buffbyte &= (ushort)~(1 << buffbit);
            buffer[buffIndex] = buffbyte;
            if (write)
            {
                List<byte> l = new List<byte>();
                l.Clear();
                for (int i = 0; i < buffer.Length; i++)
                    l.AddRange(BitConverter.GetBytes(buffer[i]));

                // The size passed is the array length in words; the acknowledgement raises
                // BitWritten.
                _term.MemoryWriter.Add(new MemWriterInfo(block.Address, buffer.Length, l, 0), this, WriteBitID);
            }
        }

        /// <summary>
        /// Sends block.Size words of a local buffer to its write block. The default client ID makes
        /// the acknowledgement raise BufferWritten, while WriteEmulationBuffers passes its stage
        /// IDs to keep its chain going. The buffer must hold at least block.Size words, or the loop
        /// throws.
        /// </summary>
        public void WriteBuffer(EmulBufferType bufferType, int clientid = WriteBufferID)
        {
            LZGMemoryBlock block = null;
            ushort[] buffer = GetBuffer(bufferType, out block);
            if (buffer == null || block == null)
                return;

            var list = new List<byte>();
            list.Clear();
            for (int i = 0; i < block.Size; i++)
            {
                    list.AddRange(BitConverter.GetBytes(buffer[i]));
            }

            _term.MemoryWriter.Add(new MemWriterInfo(block.Address, block.Size, list, 0), this, clientid);
        }

        /// <summary>
        /// Writes every present buffer in a fixed order, one request at a time: each case writes
        /// its buffer or, when the buffer or block is absent, recurses straight to the next stage.
        /// The acknowledgement handler calls back with the next stage, and the last stage raises
        /// EmulationBuffersWritten. An ID outside these stages does nothing.
        /// </summary>
        public void WriteEmulationBuffers(int clientId = WriteEmulBufferAutotestID)
        {
            switch (clientId)
            {
                case WriteEmulBufferAutotestID:
                    // Stage order: logic, rec-circ, I/O, VXN, VXN-Flex, service,
                    // virtual-input-ready, keyboard, switches, permission matrix, SMV, DSP, SSF,
                    // switch results, settings group. Example: with no emul block the default call
                    // falls through to the rec-circ stage at once.
                    if (m_EmulBuffer != null && m_lzgMemoryBlockEmulBufferWrite != null && m_lzgMemoryBlockEmulBufferWrite.Size > 0)
                        WriteBuffer(EmulBufferType.Logic, WriteEmulBufferAutotestID);
                    else
                        WriteEmulationBuffers(WriteRecCircBufferAutotestID);
                    break;
                case WriteRecCircBufferAutotestID:
                    if (m_RecCircBuffer != null && m_lzgMemoryBlockRecCircBufferWrite != null && m_lzgMemoryBlockRecCircBufferWrite.Size > 0)
                        WriteBuffer(EmulBufferType.Recept, WriteRecCircBufferAutotestID);
                    else
                        WriteEmulationBuffers(WriteInOutBufferID);
                    break;
                case WriteInOutBufferID:
                    if (m_InOutProtBuffer != null && m_lzgMemoryBlockInOutProtBufferWrite != null && m_lzgMemoryBlockInOutProtBufferWrite.Size > 0)
                        WriteBuffer(EmulBufferType.InOutProtect, WriteInOutBufferID);
                    else
                        WriteEmulationBuffers(WriteVXNBufferID);
                    break;
                case WriteVXNBufferID:
                    // VXN and the later stages from VXN-Flex on test the shared block, since those
                    // kinds use one block for reading and writing.
                    if (m_VXNBuffer != null && m_lzgMemoryBlockVXNBuffer != null && m_lzgMemoryBlockVXNBuffer.Size > 0)
                        WriteBuffer(EmulBufferType.VXN, WriteVXNBufferID);
                    else
                        WriteEmulationBuffers(WriteVXNFlexBufferID);
                    break;
                case WriteVXNFlexBufferID:
                    if (m_VXNFlexBuffer != null && m_lzgMemoryBlockVXNFlexBuffer != null && m_lzgMemoryBlockVXNFlexBuffer.Size > 0)
                        WriteBuffer(EmulBufferType.VXNFlex, WriteVXNFlexBufferID);
                    else
                        WriteEmulationBuffers(WriteServiceSignalsBufferID);
                    break;
                case WriteServiceSignalsBufferID:
                    if (m_ServiceSignalsBuffer != null && m_lzgMemoryBlockServiceWrite != null && m_lzgMemoryBlockServiceWrite.Size > 0)
                        WriteBuffer(EmulBufferType.Service, WriteServiceSignalsBufferID);
                    else
                        WriteEmulationBuffers(WriteVirtualInputReadyBufferID);
                    break;
                case WriteVirtualInputReadyBufferID:
                    if (m_VirtualInputReadyBuffer != null && m_lzgMemoryBlockVirtualInputReadyBufferWrite != null && m_lzgMemoryBlockVirtualInputReadyBufferWrite.Size > 0)
                        WriteBuffer(EmulBufferType.VirtualInputReady, WriteVirtualInputReadyBufferID);
                    else
                        WriteEmulationBuffers(WriteKeybdBufferID);
                    break;
                case WriteKeybdBufferID:
                    if (m_KeybdBuffer != null && m_lzgMemoryBlockKeybdWrite != null && m_lzgMemoryBlockKeybdWrite.Size > 0)
                        WriteBuffer(EmulBufferType.KeybdEvents, WriteKeybdBufferID);
                    else
                        WriteEmulationBuffers(WriteSwitchesBufferID);
                    break;
                case WriteSwitchesBufferID:
                    if (m_SwitchesBuffer != null && m_lzgMemoryBlockSwitchesWrite != null && m_lzgMemoryBlockSwitchesWrite.Size > 0)
                        WriteBuffer(EmulBufferType.Switches, WriteSwitchesBufferID);
                    else
                        WriteEmulationBuffers(WritePermMatrixBufferID);
                    break;
                case WritePermMatrixBufferID:
                    if (m_permMatrixBuffer != null && m_lzgMemoryBlockPermissionMatrixWrite != null && m_lzgMemoryBlockPermissionMatrixWrite.Size > 0)
                        WriteBuffer(EmulBufferType.PermMatrix, WritePermMatrixBufferID);
                    else
                        WriteEmulationBuffers(WriteSmvBufferID);
                    break;
                case WriteSmvBufferID:
                    if (m_SmvBuffer != null && m_lzgMemoryBlockSmvProperties != null && m_lzgMemoryBlockSmvProperties.Size > 0)
                        WriteBuffer(EmulBufferType.SmvProperties, WriteSmvBufferID);
                    else
                        WriteEmulationBuffers(WriteDspStatesBufferID);
                    break;
                case WriteDspStatesBufferID:
                    if (m_DspStatesBuffer != null && m_lzgMemoryBlockDspStates != null && m_lzgMemoryBlockDspStates.Size > 0)
                        WriteBuffer(EmulBufferType.DspStates, WriteDspStatesBufferID);
                    else
                        WriteEmulationBuffers(WriteSsfStatesBufferID);
                    break;
                case WriteSsfStatesBufferID:
                    if (m_SsfStatesBuffer != null && m_lzgMemoryBlockSsfStates != null && m_lzgMemoryBlockSsfStates.Size > 0)
                        WriteBuffer(EmulBufferType.SsfStates, WriteSsfStatesBufferID);
                    else
                        WriteEmulationBuffers(WriteSwitchResBufferID);
                    break;
                case WriteSwitchResBufferID:
                    if (m_SwitchResBuffer != null && m_lzgMemoryBlockSwitchRes != null && m_lzgMemoryBlockSwitchRes.Size > 0)
                        WriteBuffer(EmulBufferType.SwitchRes, WriteSwitchResBufferID);
                    else
                        WriteEmulationBuffers(WriteSettingsGroupBufferID);
                    break;
                // Last stage; when its block is absent the completion event is raised here instead
                // of in the write handler.
                case WriteSettingsGroupBufferID:
                    if (m_SettingsGroupBuffer != null && m_lzgMemoryBlockSettingsGroup != null && m_lzgMemoryBlockSettingsGroup.Size > 0)
                        WriteBuffer(EmulBufferType.SettingsGroup, WriteSettingsGroupBufferID);
                    else
                        OnEmulatorCommand(EmulatorResult.EmulationBuffersWritten);
                    break;
            }
        }

        private ushort[] GetBuffer(EmulBufferType bufferType, out LZGMemoryBlock lzgMemoryBlock)
        {
            ushort[] buffer = null;
            lzgMemoryBlock = null;
            switch (bufferType)
            {
                case EmulBufferType.InOutProtect:
                    buffer = m_InOutProtBuffer;
                    lzgMemoryBlock = m_lzgMemoryBlockInOutProtBufferWrite;
                    break;
                case EmulBufferType.Logic:
                    buffer = m_EmulBuffer;
                    lzgMemoryBlock = m_lzgMemoryBlockEmulBufferWrite;
                    break;
                case EmulBufferType.Recept:
                    buffer = m_RecCircBuffer;
                    lzgMemoryBlock = m_lzgMemoryBlockRecCircBufferWrite;
                    break;
                // The mask buffer goes to the block that is read at the end of a logic start.
                case EmulBufferType.ReceptMask:
                    buffer = m_RecCircMaskBuffer;
                    lzgMemoryBlock = m_lzgMemoryBlockRecCircMaskBufferWrite;
                    break;
                case EmulBufferType.Service:
                    buffer = m_ServiceSignalsBuffer;
                    lzgMemoryBlock = m_lzgMemoryBlockServiceWrite;
                    break;
                // VXN, VXN-Flex, SMV, DSP, SSF, switch-result and settings-group buffers use one
                // block for both directions.
                case EmulBufferType.VXN:
                    buffer = m_VXNBuffer;
                    lzgMemoryBlock = m_lzgMemoryBlockVXNBuffer;
                    break;
                case EmulBufferType.VXNFlex:
                    buffer = m_VXNFlexBuffer;
                    lzgMemoryBlock = m_lzgMemoryBlockVXNFlexBuffer;
                    break;
                case EmulBufferType.Imos:
                    buffer = m_IMOSBuffer;
                    lzgMemoryBlock = m_lzgMemoryBlockIMOSBufferWrite;
                    break;
                case EmulBufferType.KeybdEvents:
                    buffer = m_KeybdBuffer;
                    lzgMemoryBlock = m_lzgMemoryBlockKeybdWrite;
                    break;
                case EmulBufferType.Switches:
                    buffer = m_SwitchesBuffer;
                    lzgMemoryBlock = m_lzgMemoryBlockSwitchesWrite;
                    break;
                case EmulBufferType.VirtualInputReady:
                    buffer = m_VirtualInputReadyBuffer;
                    lzgMemoryBlock = m_lzgMemoryBlockVirtualInputReadyBufferWrite;
                    break;
                case EmulBufferType.PermMatrix:
                    buffer = m_permMatrixBuffer;
                    lzgMemoryBlock = m_lzgMemoryBlockPermissionMatrixWrite;
                    break;
                case EmulBufferType.SmvProperties:
                    buffer = m_SmvBuffer;
                    lzgMemoryBlock = m_lzgMemoryBlockSmvProperties;
                    break;
                case EmulBufferType.DspStates:
                    buffer = m_DspStatesBuffer;
                    lzgMemoryBlock = m_lzgMemoryBlockDspStates;
                    break;
                case EmulBufferType.SsfStates:
                    buffer = m_SsfStatesBuffer;
                    lzgMemoryBlock = m_lzgMemoryBlockSsfStates;
                    break;
                case EmulBufferType.SwitchRes:
                    buffer = m_SwitchResBuffer;
                    lzgMemoryBlock = m_lzgMemoryBlockSwitchRes;
                    break;
                case EmulBufferType.SettingsGroup:
                    buffer = m_SettingsGroupBuffer;
                    lzgMemoryBlock = m_lzgMemoryBlockSettingsGroup;
                    break;
            }
            return buffer;
        }

        /// <summary>
        /// Reports one bit of the local copy, not of the terminal; an unknown kind or an index past
        /// the end returns false. Example: index 20 tests word 20 / 16 = 1, bit 20 % 16 = 4.
        /// </summary>
        public bool GetBufferBit(EmulBufferType bufferType, int index)
        {
            try
            {
                LZGMemoryBlock block = null;
                ushort[] buffer = GetBuffer(bufferType, out block);
                if (buffer == null)
                    return false;
                return ((buffer[index / 16] & (1 << (index % 16))) > 0);
            }
            catch (IndexOutOfRangeException)
            {
                return false;
            }

        }

        /// <summary>
        /// Final step of the logic stop sequence: zeroes the whole logic flag block; the
        /// acknowledgement under WriteEndEmulFlagBufferID clears the mode and raises
        /// EmulationReseted.
        /// </summary>
        private void ResetFlagCommand()
        {

            List<byte> LogicList = new List<byte>();
            LogicList.AddRange(new byte[m_lzgMemoryBlockEmulLogicFlag.Size << 1]);

            _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockEmulLogicFlag.Address, m_lzgMemoryBlockEmulLogicFlag.Size, LogicList, 0), this, WriteEndEmulFlagBufferID);
            // "Записывается 0 в это слово для завершения имитации"
        }
        #endregion

        #region ISubscriber Members
        /// <summary>
        /// Обрабатывает ответ от прибора, если считывается буфер
        /// </summary>
        /// <param name="data">Данные, считанные от прибора</param>
        /// <param name="memreaderinfo">Информация о считанной области памяти</param>
        /// <param name="clientid">Имя считанного буфера</param>
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // Read responses carry the buffer words from byte 4 on, two bytes per word in
            // BitConverter order; word i occupies bytes 4 + 2i and 5 + 2i, so a 3-word block uses
            // bytes 4 to 9.
            switch (clientid)
            {
                case CheckEmulIMOSFlagClientID:
                    // Here _emulationFlag is assigned from the terminal word, so a zero read
                    // clears any earlier state before the logic flag is checked.
                    _emulationFlag = BitConverter.ToUInt16(data.ToArray(), 4) != 0;
                    // A nonzero IMOS word ends detection here, and the logic flag is not read.
                    if (_emulationFlag)
                    {
                        _emulationMode = EmulatorResult.EmulationImos;
                        OnEmulatorCommand(EmulatorResult.EmulationImos);
                    }
                    else
                    {
                        _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockEmulLogicFlag.Address, m_lzgMemoryBlockEmulLogicFlag.Size, 0), this, CheckEmulLogicFlagClientID);
                    }
                    break;
                case CheckEmulLogicFlagClientID:
                    // Only a nonzero logic word, or a flag already set, leads to EmulationLogic;
                    // otherwise NotEmualte ends detection.
                    _emulationFlag = (_emulationFlag || BitConverter.ToUInt16(data.ToArray(), 4) != 0);
                    if (_emulationFlag)
                    {
                        _emulationMode = EmulatorResult.EmulationLogic;
                        OnEmulatorCommand(EmulatorResult.EmulationLogic);
                    }
                    else
                        OnEmulatorCommand(EmulatorResult.NotEmualte);
                    break;
                case CheckEmulLogicFlagClientForAutotestID:
                    // Autotest detection takes the flag from the logic word alone, so a zero word
                    // clears a flag left over from an earlier run.
                    _emulationFlag = BitConverter.ToUInt16(data.ToArray(), 4) != 0;
                    if (_emulationFlag)
                    {
                        _emulationMode = EmulatorResult.EmulationLogic;
                        OnEmulatorCommand(EmulatorResult.EmulationLogic);
                    }
                    else
                    {
                        OnEmulatorCommand(EmulatorResult.NotEmualte);
                    } 
                    break;
                case InOutProtectClientID:
                    // index walks the response two bytes at a time; the working and Save copies
                    // receive the same word, and the completion bit is set only after the whole
                    // block is decoded.
                    int index = 4;
                    // START ПРЕОБРАЗОВАНИЕ СИГНАЛОВ
                    for (int i = 0; i < m_lzgMemoryBlockInOutProtBuffer.Size; i++)
                    {
                        m_InOutProtSaveBuffer[i] = BitConverter.ToUInt16(data.ToArray(), index);
                        m_InOutProtBuffer[i] = m_InOutProtSaveBuffer[i];
                        index += 2;
                    }
                    CurrentReadedBuffers |= BufferWaitFlags.InOutProtectClient;
                    CheckForCompleteReadBuffers();
                    break;
                case VXNBufferClientID:
                    // Same decoding for the VXN block; each of these cases ends by marking its bit
                    // and testing for a complete read set.
                    index = 4;
                    // START ПРЕОБРАЗОВАНИЕ СИГНАЛОВ
                    for (int i = 0; i < m_lzgMemoryBlockVXNBuffer.Size; i++)
                    {
                        m_VXNSaveBuffer[i] = BitConverter.ToUInt16(data.ToArray(), index);
                        m_VXNBuffer[i] = m_VXNSaveBuffer[i];
                        index += 2;
                    }
                    CurrentReadedBuffers |= BufferWaitFlags.VXNBufferClient;
                    CheckForCompleteReadBuffers();
                    break;
                case VXNFlexBufferClientID:
                    index = 4;
                    // START ПРЕОБРАЗОВАНИЕ СИГНАЛОВ
                    for (int i = 0; i < m_lzgMemoryBlockVXNFlexBuffer.Size; i++)
                    {
                        m_VXNFlexSaveBuffer[i] = BitConverter.ToUInt16(data.ToArray(), index);
                        m_VXNFlexBuffer[i] = m_VXNFlexSaveBuffer[i];
                        index += 2;
                    }
                    CurrentReadedBuffers |= BufferWaitFlags.VXNFlexBufferClient;
                    CheckForCompleteReadBuffers();
                    break;
                case ServiceBufferClientID:
                    index = 4;
                    // START ПРЕОБРАЗОВАНИЕ СИГНАЛОВ
                    for (int i = 0; i < m_lzgMemoryBlockService.Size; i++)
                    {
                        m_ServiceSignalsSaveBuffer[i] = BitConverter.ToUInt16(data.ToArray(), index);
                        m_ServiceSignalsBuffer[i] = m_ServiceSignalsSaveBuffer[i];
                        index += 2;
                    }
                    CurrentReadedBuffers |= BufferWaitFlags.ServiceBufferClient;
                    CheckForCompleteReadBuffers();
                    break;
                case KeybdBufferClientID:
                    index = 4;
                    // START ПРЕОБРАЗОВАНИЕ СИГНАЛОВ
                    for (int i = 0; i < m_lzgMemoryBlockKeybd.Size; i++)
                    {
                        m_KeybdSaveBuffer[i] = BitConverter.ToUInt16(data.ToArray(), index);
                        m_KeybdBuffer[i] = m_KeybdSaveBuffer[i];
                        index += 2;
                    }
                    CurrentReadedBuffers |= BufferWaitFlags.KeybdBufferClient;
                    CheckForCompleteReadBuffers();
                    break;
                case SwitchBufferClientID:
                    index = 4;
                    // START ПРЕОБРАЗОВАНИЕ СИГНАЛОВ
                    for (int i = 0; i < m_lzgMemoryBlockSwitches.Size; i++)
                    {
                        m_SwitchesSaveBuffer[i] = BitConverter.ToUInt16(data.ToArray(), index);
                        m_SwitchesBuffer[i] = m_SwitchesSaveBuffer[i];
                        index += 2;
                    }
                    CurrentReadedBuffers |= BufferWaitFlags.SwitchBufferClient;
                    CheckForCompleteReadBuffers();
                    break;
                case PermMatrixBufferClientID:
                    index = 4;
                    // START ПРЕОБРАЗОВАНИЕ СИГНАЛОВ
                    for (int i = 0; i < m_lzgMemoryBlockPermissionMatrix.Size; i++)
                    {
                        // The loop runs over the read block's Size, the size the matrix arrays
                        // were allocated with.
                        m_permMatrixSaveBuffer[i] = BitConverter.ToUInt16(data.ToArray(), index);
                        m_permMatrixBuffer[i] = m_permMatrixSaveBuffer[i];
                        index += 2;
                    }
                    CurrentReadedBuffers |= BufferWaitFlags.PermMatrixBufferClient;
                    CheckForCompleteReadBuffers();
                    break;
                case SmvPropertiesBufferID:
                    index = 4;
                    // START ПРЕОБРАЗОВАНИЕ СИГНАЛОВ
                    for (int i = 0; i < m_lzgMemoryBlockSmvProperties.Size; i++)
                    {
                        m_SmvSaveBuffer[i] = BitConverter.ToUInt16(data.ToArray(), index);
                        m_SmvBuffer[i] = m_SmvSaveBuffer[i];
                        index += 2;
                    }
                    CurrentReadedBuffers |= BufferWaitFlags.SmvPropertiesBuffer;
                    CheckForCompleteReadBuffers();
                    break;
                case DspStatesBufferID:
                    index = 4;
                    // START ПРЕОБРАЗОВАНИЕ СИГНАЛОВ
                    for (int i = 0; i < m_lzgMemoryBlockDspStates.Size; i++)
                    {
                        m_DspStatesSaveBuffer[i] = BitConverter.ToUInt16(data.ToArray(), index);
                        m_DspStatesBuffer[i] = m_DspStatesSaveBuffer[i];
                        index += 2;
                    }
                    CurrentReadedBuffers |= BufferWaitFlags.DspStatesBuffer;
                    CheckForCompleteReadBuffers();
                    break;
                case SsfStatesBufferID:
                    index = 4;
                    // START ПРЕОБРАЗОВАНИЕ СИГНАЛОВ
                    for (int i = 0; i < m_lzgMemoryBlockSsfStates.Size; i++)
                    {
                        m_SsfStatesSaveBuffer[i] = BitConverter.ToUInt16(data.ToArray(), index);
                        m_SsfStatesBuffer[i] = m_SsfStatesSaveBuffer[i];
                        index += 2;
                    }
                    CurrentReadedBuffers |= BufferWaitFlags.SsfStatesBuffer;
                    CheckForCompleteReadBuffers();
                    break;
                case SwitchResBufferID:
                    index = 4;
                    // START ПРЕОБРАЗОВАНИЕ СИГНАЛОВ
                    for (int i = 0; i < m_lzgMemoryBlockSwitchRes.Size; i++)
                    {
                        m_SwitchResSaveBuffer[i] = BitConverter.ToUInt16(data.ToArray(), index);
                        m_SwitchResBuffer[i] = m_SwitchResSaveBuffer[i];
                        index += 2;
                    }
                    CurrentReadedBuffers |= BufferWaitFlags.SwitchResBuffer;
                    CheckForCompleteReadBuffers();
                    break;
                case RecCircMaskBufferID:
                    index = 4;
                    // START ПРЕОБРАЗОВАНИЕ СИГНАЛОВ
                    for (int i = 0; i < m_lzgMemoryBlockRecCircMaskBufferWrite.Size; i++)
                    {
                        // The mask has no Save copy and no wait bit; this read is the last step of
                        // a logic start, so its arrival reports StartSucces.
                        m_RecCircMaskBuffer[i] = BitConverter.ToUInt16(data.ToArray(), index);
                        index += 2;
                    }
                    OnEmulatorCommand(EmulatorResult.StartSucces);
                    break;
                case VirtualInputReadyBufferID:
                    index = 4;
                    // START ПРЕОБРАЗОВАНИЕ СИГНАЛОВ
                    for (int i = 0; i < m_lzgMemoryBlockVirtualInputReadyBufferWrite.Size; i++)
                    {
                        // Only the working array is filled, since this buffer has no Save twin.
                        m_VirtualInputReadyBuffer[i] = BitConverter.ToUInt16(data.ToArray(), index);
                        index += 2;
                    }
                    CurrentReadedBuffers |= BufferWaitFlags.VirtualInputReadyBuffer;
                    CheckForCompleteReadBuffers();
                    break;
                case MaskaFixAsuClientID:
                    index = 4;
                    // START ПРЕОБРАЗОВАНИЕ СИГНАЛОВ
                    for (int i = 0; i < m_lzgMemoryBlockMaskaFixAsuBuffer.Size; i++)
                    {
                        m_MaskaFixAsuSaveBuffer[i] = BitConverter.ToUInt16(data.ToArray(), index);
                        m_MaskaFixAsuBuffer[i] = m_MaskaFixAsuSaveBuffer[i];
                        index += 2;
                    }
                    // The second mask block is read only after the first one has been stored, so
                    // the IMOS start stays strictly sequential.
                    _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockMaskaFixBuffer.Address, m_lzgMemoryBlockMaskaFixBuffer.Size, 0), this, MaskaFixClientID);
                    break;
                case MaskaFixClientID:
                    index = 4;
                    // START ПРЕОБРАЗОВАНИЕ СИГНАЛОВ
                    for (int i = 0; i < m_lzgMemoryBlockMaskaFixBuffer.Size; i++)
                    {
                        m_MaskaFixSaveBuffer[i] = BitConverter.ToUInt16(data.ToArray(), index);
                        m_MaskaFixBuffer[i] = m_MaskaFixSaveBuffer[i];
                        index += 2;
                    }
                    // Both mask-fix buffers are now held, so the IMOS start flag is written next.
                    InitializeEmulationData();
                    break;
                case SettingsGroupBufferID:
                    index = 4;
                    // START ПРЕОБРАЗОВАНИЕ СИГНАЛОВ
                    for (int i = 0; i < m_lzgMemoryBlockSettingsGroup.Size; i++)
                    {
                        // Settings-group data arrive last in the read order, but completion still
                        // depends on the masks, not on arrival order.
                        m_SettingsGroupSaveBuffer[i] = BitConverter.ToUInt16(data.ToArray(), index);
                        m_SettingsGroupBuffer[i] = m_SettingsGroupSaveBuffer[i];
                        index += 2;
                    }
                    CurrentReadedBuffers |= BufferWaitFlags.SettingsGroupBuffer;
                    CheckForCompleteReadBuffers();
                    break;
            }
        }

        /// <summary>
        /// Обрабатывает ошибку при чтении буфера
        /// </summary>
        /// <param name="data">Данные, считанные от прибора(пустые)</param>
        /// <param name="memreaderinfo">Информация о считанной области памяти</param>
        /// <param name="clientid">Имя считанного буфера</param>
        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // Detection reads and every buffer read of ReadLogicBuffers raise an event on
            // failure, so the caller is told instead of waiting for a read step that never
            // completes.
            switch (clientid)
            {
                // IMOS detection failure has its own result; the logic detection reads and the
                // ReadLogicBuffers reads share EmulationLogicError.
                case CheckEmulIMOSFlagClientID:
                    OnEmulatorCommand(EmulatorResult.EmulationImosError);
                    break;
                case CheckEmulLogicFlagClientID:
                case SettingsGroupBufferID:
                case CheckEmulLogicFlagClientForAutotestID:
                case InOutProtectClientID:
                case VXNBufferClientID:
                case VXNFlexBufferClientID:
                case ServiceBufferClientID:
                case KeybdBufferClientID:
                case SwitchBufferClientID:
                case PermMatrixBufferClientID:
                case SmvPropertiesBufferID:
                case DspStatesBufferID:
                case SsfStatesBufferID:
                case SwitchResBufferID:
                case VirtualInputReadyBufferID:
                    OnEmulatorCommand(EmulatorResult.EmulationLogicError);
                    break;
            }
        }
        #endregion

        #region ISubscriberWrite Members
        /// <summary>
        /// Обрабатывает ответ от прибора, если записались данные в буфер
        /// </summary>
        /// <param name="data">Данные, считанные от прибора(подтверждение записи)</param>
        /// <param name="memwriterinfo">Информация о записанной области памяти</param>
        /// <param name="clientid">Имя записанного буфера</param>
        void ISubscriberWrite.Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            // Write acknowledgements drive the multi-step sequences: each case either queues the
            // next request of its sequence or raises the final event.
            switch (clientid)
            {
                case WriteEmulFlagBufferID:
                    // The mode is set on the flag acknowledgement, before the buffers follow, so a
                    // Stop issued meanwhile already takes the logic path.
                    _emulationMode = EmulatorResult.EmulationLogic;
                    List<byte> l = new List<byte>();
                    foreach (ushort b in m_EmulBuffer)
                        l.AddRange(BitConverter.GetBytes(b));

                    // An emul buffer that yields no bytes makes the start continue with the
                    // rec-circ buffer, then the mask read, then StartSucces, whichever comes
                    // first.
                    if (l.Count > 0)
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockEmulBufferWrite.Address, m_lzgMemoryBlockEmulBufferWrite.Size, l, 0), this, WriteEmulBufferID);
                    else
                    {
                        foreach (ushort b in m_RecCircBuffer)
                            l.AddRange(BitConverter.GetBytes(b));
                        if (l.Count > 0)
                            _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockRecCircBufferWrite.Address, m_lzgMemoryBlockRecCircBufferWrite.Size, l, 0), this, WriteRecCircBufferID);
                        else if (m_lzgMemoryBlockRecCircMaskBufferWrite != null && m_lzgMemoryBlockRecCircMaskBufferWrite.Size > 0)
                            _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockRecCircMaskBufferWrite.Address, m_lzgMemoryBlockRecCircMaskBufferWrite.Size, 0), this, RecCircMaskBufferID);
                        else
                        {
                            OnEmulatorCommand(EmulatorResult.StartSucces);
                        }
                    }
                    break;
                case WriteStartEmulFlagBufferAutotestID:
                    // Autotest start sends no buffers here; flag and mode are set so that a later
                    // StartEmulationForAutotest call goes to WriteEmulationBuffers.
                    _emulationFlag = true;
                    _emulationMode = EmulatorResult.EmulationLogic;
                    OnEmulatorCommand(EmulatorResult.StartSucces);
                    break;
                case WriteEmulBufferID:
                    // After the emul buffer the current rec-circ buffer is sent; example: with
                    // Config91 null an untouched buffer is sent as 0x10 followed by zeros.
                    List<byte> l1 = new List<byte>();
                    foreach (ushort b in m_RecCircBuffer)
                        l1.AddRange(BitConverter.GetBytes(b));
                    if (l1.Count > 0)
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockRecCircBufferWrite.Address, m_lzgMemoryBlockRecCircBufferWrite.Size, l1, 0), this, WriteRecCircBufferID);
                    else if (m_lzgMemoryBlockRecCircMaskBufferWrite != null && m_lzgMemoryBlockRecCircMaskBufferWrite.Size > 0)
                        _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockRecCircMaskBufferWrite.Address, m_lzgMemoryBlockRecCircMaskBufferWrite.Size, 0), this, RecCircMaskBufferID);
                    else
                    {
                        OnEmulatorCommand(EmulatorResult.StartSucces);
                    }
                    break;
                case WriteRecCircBufferID:
                    if (m_lzgMemoryBlockRecCircMaskBufferWrite != null && m_lzgMemoryBlockRecCircMaskBufferWrite.Size > 0)
                        _term.MemoryReader.Add(new MemReaderInfo(m_lzgMemoryBlockRecCircMaskBufferWrite.Address, m_lzgMemoryBlockRecCircMaskBufferWrite.Size, 0), this, RecCircMaskBufferID);
                    else
                    {
                        OnEmulatorCommand(EmulatorResult.StartSucces);
                    }
                    break;
                case WriteEndEmulBufferID:
                    List<byte> l2 = new List<byte>();
                    // Logic stop, step 2: the emul buffer is zero in the terminal; now the
                    // rec-circ buffer is reset to its start value and sent.
                    for (int i = 0; i < m_RecCircBuffer.Length; i++)
                        m_RecCircBuffer[i] = 0;
                    if (!SupplyAndControlBlockProgrammed)
                        m_RecCircBuffer[0] = 0x10;
                    foreach (ushort b in m_RecCircBuffer)
                        l2.AddRange(BitConverter.GetBytes(b));
                    _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockRecCircBufferWrite.Address, m_lzgMemoryBlockRecCircBufferWrite.Size, l2, 0), this, WriteEndRecCircBufferID);
                    break;
                // Logic stop, step 3: each WriteEnd case writes the first existing block among
                // those after it and falls back to ResetFlagCommand when none remains. VXN-Flex is
                // reached only after a VXN write, and the permission matrix only after a switches
                // write.
                case WriteEndRecCircBufferID:
                    List<byte> l3 = new List<byte>();
                    // The Save values are added to l3 only when the I/O block is written, so the
                    // VXN and later branches start from an empty list.
                    if (m_lzgMemoryBlockInOutProtBufferWrite != null && m_lzgMemoryBlockInOutProtBufferWrite.Size > 0)
                    {
                        foreach (ushort b in m_InOutProtSaveBuffer)
                            l3.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockInOutProtBufferWrite.Address, m_lzgMemoryBlockInOutProtBufferWrite.Size, l3, 0), this, WriteEndInOutBufferID);
                    }
                    else if (m_lzgMemoryBlockVXNBuffer != null && m_lzgMemoryBlockVXNBuffer.Size > 0)
                    {
                        foreach (ushort b in m_VXNSaveBuffer)
                            l3.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockVXNBuffer.Address, m_lzgMemoryBlockVXNBuffer.Size, l3, 0), this, WriteEndVXNBufferID);
                    }
                    else if (m_lzgMemoryBlockServiceWrite != null && m_lzgMemoryBlockServiceWrite.Size > 0)
                    {
                        foreach (ushort b in m_ServiceSignalsSaveBuffer)
                            l3.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockServiceWrite.Address, m_lzgMemoryBlockServiceWrite.Size, l3, 0), this, WriteEndServiceBufferID);
                    }
                    else if (m_lzgMemoryBlockKeybdWrite != null && m_lzgMemoryBlockKeybdWrite.Size > 0)
                    {
                        foreach (ushort b in m_KeybdSaveBuffer)
                            l3.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockKeybdWrite.Address, m_lzgMemoryBlockKeybdWrite.Size, l3, 0), this, WriteEndKeybdBufferClientID);
                    }
                    else if (m_lzgMemoryBlockSwitchesWrite != null && m_lzgMemoryBlockSwitchesWrite.Size > 0)
                    {
                        foreach (ushort b in m_SwitchesSaveBuffer)
                            l3.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockSwitchesWrite.Address, m_lzgMemoryBlockSwitchesWrite.Size, l3, 0), this, WriteEndSwitchBufferClientID);
                    }
                    else
                        ResetFlagCommand();
                    break;
                // Continues after the I/O block with VXN, then service, keyboard and switches.
                case WriteEndInOutBufferID:
                    List<byte> l4 = new List<byte>();
                    if (m_lzgMemoryBlockVXNBuffer != null && m_lzgMemoryBlockVXNBuffer.Size > 0)
                    {
                        foreach (ushort b in m_VXNSaveBuffer)
                            l4.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockVXNBuffer.Address, m_lzgMemoryBlockVXNBuffer.Size, l4, 0), this, WriteEndVXNBufferID);
                    }
                    else if (m_lzgMemoryBlockServiceWrite != null && m_lzgMemoryBlockServiceWrite.Size > 0)
                    {
                        foreach (ushort b in m_ServiceSignalsSaveBuffer)
                            l4.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockServiceWrite.Address, m_lzgMemoryBlockServiceWrite.Size, l4, 0), this, WriteEndServiceBufferID);
                    }
                    else if (m_lzgMemoryBlockKeybdWrite != null && m_lzgMemoryBlockKeybdWrite.Size > 0)
                    {
                        foreach (ushort b in m_KeybdSaveBuffer)
                            l4.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockKeybdWrite.Address, m_lzgMemoryBlockKeybdWrite.Size, l4, 0), this, WriteEndKeybdBufferClientID);
                    }
                    else if (m_lzgMemoryBlockSwitchesWrite != null && m_lzgMemoryBlockSwitchesWrite.Size > 0)
                    {
                        foreach (ushort b in m_SwitchesSaveBuffer)
                            l4.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockSwitchesWrite.Address, m_lzgMemoryBlockSwitchesWrite.Size, l4, 0), this, WriteEndSwitchBufferClientID);
                    }
                    else
                        ResetFlagCommand();
                    break;
                // The only step that leads to the VXN-Flex block.
                case WriteEndVXNBufferID:
                    List<byte> l5 = new List<byte>();
                    if (m_lzgMemoryBlockVXNFlexBuffer != null && m_lzgMemoryBlockVXNFlexBuffer.Size > 0)
                    {
                        foreach (ushort b in m_VXNFlexSaveBuffer)
                            l5.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockVXNFlexBuffer.Address, m_lzgMemoryBlockVXNFlexBuffer.Size, l5, 0), this, WriteEndVXNFlexBufferID);
                    }
                    else if (m_lzgMemoryBlockServiceWrite != null && m_lzgMemoryBlockServiceWrite.Size > 0)
                    {
                        foreach (ushort b in m_ServiceSignalsSaveBuffer)
                            l5.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockServiceWrite.Address, m_lzgMemoryBlockServiceWrite.Size, l5, 0), this, WriteEndServiceBufferID);
                    }
                    else if (m_lzgMemoryBlockKeybdWrite != null && m_lzgMemoryBlockKeybdWrite.Size > 0)
                    {
                        foreach (ushort b in m_KeybdSaveBuffer)
                            l5.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockKeybdWrite.Address, m_lzgMemoryBlockKeybdWrite.Size, l5, 0), this, WriteEndKeybdBufferClientID);
                    }
                    else if (m_lzgMemoryBlockSwitchesWrite != null && m_lzgMemoryBlockSwitchesWrite.Size > 0)
                    {
                        foreach (ushort b in m_SwitchesSaveBuffer)
                            l5.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockSwitchesWrite.Address, m_lzgMemoryBlockSwitchesWrite.Size, l5, 0), this, WriteEndSwitchBufferClientID);
                    }
                    else
                        ResetFlagCommand();
                    break;
                case WriteEndVXNFlexBufferID:
                    List<byte> l6 = new List<byte>();
                    if (m_lzgMemoryBlockServiceWrite != null && m_lzgMemoryBlockServiceWrite.Size > 0)
                    {
                        foreach (ushort b in m_ServiceSignalsSaveBuffer)
                            l6.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockServiceWrite.Address, m_lzgMemoryBlockServiceWrite.Size, l6, 0), this, WriteEndServiceBufferID);
                    }
                    else if (m_lzgMemoryBlockKeybdWrite != null && m_lzgMemoryBlockKeybdWrite.Size > 0)
                    {
                        foreach (ushort b in m_KeybdSaveBuffer)
                            l6.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockKeybdWrite.Address, m_lzgMemoryBlockKeybdWrite.Size, l6, 0), this, WriteEndKeybdBufferClientID);
                    }
                    else if (m_lzgMemoryBlockSwitchesWrite != null && m_lzgMemoryBlockSwitchesWrite.Size > 0)
                    {
                        foreach (ushort b in m_SwitchesSaveBuffer)
                            l6.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockSwitchesWrite.Address, m_lzgMemoryBlockSwitchesWrite.Size, l6, 0), this, WriteEndSwitchBufferClientID);
                    }
                    else
                        ResetFlagCommand();
                    break;
                // From the service block on, only keyboard and switches remain before the
                // permission matrix or the flag reset.
                case WriteEndServiceBufferID:
                    List<byte> l7 = new List<byte>();
                    if (m_lzgMemoryBlockKeybdWrite != null && m_lzgMemoryBlockKeybdWrite.Size > 0)
                    {
                        foreach (ushort b in m_KeybdSaveBuffer)
                            l7.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockKeybdWrite.Address, m_lzgMemoryBlockKeybdWrite.Size, l7, 0), this, WriteEndKeybdBufferClientID);
                    }
                    else if (m_lzgMemoryBlockSwitchesWrite != null && m_lzgMemoryBlockSwitchesWrite.Size > 0)
                    {
                        foreach (ushort b in m_SwitchesSaveBuffer)
                            l7.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockSwitchesWrite.Address, m_lzgMemoryBlockSwitchesWrite.Size, l7, 0), this, WriteEndSwitchBufferClientID);
                    }
                    else
                        ResetFlagCommand();
                    break;
                case WriteEndKeybdBufferClientID:
                    List<byte> l8 = new List<byte>();
                    if (m_lzgMemoryBlockSwitchesWrite != null && m_lzgMemoryBlockSwitchesWrite.Size > 0)
                    {
                        foreach (ushort b in m_SwitchesSaveBuffer)
                            l8.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockSwitchesWrite.Address, m_lzgMemoryBlockSwitchesWrite.Size, l8, 0), this, WriteEndSwitchBufferClientID);
                    }
                    else
                        ResetFlagCommand();
                    break;
                // The permission matrix is the last buffer restored; its Save copy holds the words
                // read at start.
                case WriteEndSwitchBufferClientID:
                    List<byte> l9 = new List<byte>();
                    if (m_lzgMemoryBlockPermissionMatrixWrite != null && m_lzgMemoryBlockPermissionMatrixWrite.Size > 0)
                    {
                        foreach (ushort b in m_permMatrixSaveBuffer)
                            l9.AddRange(BitConverter.GetBytes(b));
                        _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockPermissionMatrixWrite.Address, m_lzgMemoryBlockPermissionMatrixWrite.Size, l9, 0), this, WriteEndPermMatrixBufferClientID);
                    }
                    else
                        ResetFlagCommand();
                    break;
                case WriteEndPermMatrixBufferClientID:
                    // Every restore path of the logic stop reaches ResetFlagCommand through this
                    // case or through a branch above that found no further block.
                    ResetFlagCommand();
                    break;
                // Both stop routes end here: mode and flag are cleared together, so a new
                // detection or start begins from None.
                case WriteEndEmulFlagBufferID:
                case WriteEndEmulIMOSFlagClientID:
                    _emulationMode = EmulatorResult.None;
                    _emulationFlag = false;
                    OnEmulatorCommand(EmulatorResult.EmulationReseted);
                    break;
                case WriteBitID:
                    // WriteBit requests end here with no further step.
                    OnEmulatorCommand(EmulatorResult.BitWritten);
                    break;
                case WriteBufferID:
                    // Reached by WriteBuffer calls that kept the default client ID.
                    OnEmulatorCommand(EmulatorResult.BufferWritten);
                    break;
                // IMOS start, step 2: the flag is set, so the local IMOS buffer, zeros unless
                // changed through WriteBit, is sent to the IMOS write block.
                case WriteEmulIMOSFlagClientID:
                    _emulationMode = EmulatorResult.EmulationImos;
                    List<byte> l1k = new List<byte>();
                    foreach (ushort b in m_IMOSBuffer)
                        l1k.AddRange(BitConverter.GetBytes(b));
                    _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockIMOSBufferWrite.Address, m_lzgMemoryBlockIMOSBufferWrite.Size, l1k, 0), this, WriteEmulImosBufferID);
                    break;
                case WriteEmulImosBufferID:
                    // The IMOS start ends after its single buffer write.
                    OnEmulatorCommand(EmulatorResult.StartSucces);
                    break;
                // Older IMOS stop, step 2: restores the saved ASU mask, then the fix mask, then
                // clears the flag.
                case WriteEndImosBufferID:
                    List<byte> l15 = new List<byte>();
                    foreach (ushort b in m_MaskaFixAsuSaveBuffer)
                        l15.AddRange(BitConverter.GetBytes(b));
                    _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockMaskaFixAsuBuffer.Address, m_lzgMemoryBlockMaskaFixAsuBuffer.Size, l15, 0), this, WriteEndMaskaFixAsuClientID);
                    break;
                case WriteEndMaskaFixAsuClientID:
                    List<byte> l16 = new List<byte>();
                    foreach (ushort b in m_MaskaFixSaveBuffer)
                        l16.AddRange(BitConverter.GetBytes(b));
                    _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockMaskaFixBuffer.Address, m_lzgMemoryBlockMaskaFixBuffer.Size, l16, 0), this, WriteEndMaskaFixClientID);
                    break;
                // Reached from both IMOS stop routes; it writes an all-zero flag block whose
                // acknowledgement resets the mode.
                case WriteEndMaskaFixClientID:
                    List<byte> l18 = new List<byte>();
                    l18.AddRange(new byte[m_lzgMemoryBlockImosEmulFlag.Size << 1]);
                    _term.MemoryWriter.Add(new MemWriterInfo(m_lzgMemoryBlockImosEmulFlag.Address, m_lzgMemoryBlockImosEmulFlag.Size, l18, 0), this, WriteEndEmulIMOSFlagClientID);
                    break;
                // Autotest chain: each acknowledgement calls WriteEmulationBuffers with the next
                // stage key, which writes that buffer or skips further.
                case WriteEmulBufferAutotestID:
                    WriteEmulationBuffers(WriteRecCircBufferAutotestID);
                    break;
                case WriteRecCircBufferAutotestID:
                    WriteEmulationBuffers(WriteInOutBufferID);
                    break;
                case WriteInOutBufferID:
                    WriteEmulationBuffers(WriteVXNBufferID);
                    break;
                case WriteVXNBufferID:
                    WriteEmulationBuffers(WriteVXNFlexBufferID);
                    break;
                case WriteVXNFlexBufferID:
                    WriteEmulationBuffers(WriteServiceSignalsBufferID);
                    break;
                case WriteServiceSignalsBufferID:
                    WriteEmulationBuffers(WriteVirtualInputReadyBufferID);
                    break;
                case WriteVirtualInputReadyBufferID:
                    WriteEmulationBuffers(WriteKeybdBufferID);
                    break;
                case WriteKeybdBufferID:
                    WriteEmulationBuffers(WriteSwitchesBufferID);
                    break;
                case WriteSwitchesBufferID:
                    WriteEmulationBuffers(WritePermMatrixBufferID);
                    break;
                case WritePermMatrixBufferID:
                    WriteEmulationBuffers(WriteSmvBufferID);
                    break;
                case WriteSmvBufferID:
                    WriteEmulationBuffers(WriteDspStatesBufferID);
                    break;
                case WriteDspStatesBufferID:
                    WriteEmulationBuffers(WriteSsfStatesBufferID);
                    break;
                case WriteSsfStatesBufferID:
                    WriteEmulationBuffers(WriteSwitchResBufferID);
                    break;
                case WriteSwitchResBufferID:
                    WriteEmulationBuffers(WriteSettingsGroupBufferID);
                    break;
                // Last acknowledgement of the autotest chain.
                case WriteSettingsGroupBufferID:
                    OnEmulatorCommand(EmulatorResult.EmulationBuffersWritten);
                    break;
            }
        }

        /// <summary>
        /// Обрабатывает ошибку записи в буфер
        /// </summary>
        /// <param name="data">Данные, считанные от прибора(пустые)</param>
        /// <param name="memwriterinfo">Информация о записанной области памяти</param>
        /// <param name="clientid">Имя записанного буфера</param>
        void ISubscriberWrite.HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
        {
            // A failed write ends its sequence, because the next step is queued only from the
            // success handler; the result tells which kind of sequence stopped.
            switch (clientid)
            {
                // A failed start flag leaves the mode unchanged, since the mode is set only in the
                // success handler.
                case WriteEmulIMOSFlagClientID:
                case WriteEmulFlagBufferID:
                case WriteStartEmulFlagBufferAutotestID:
                    OnEmulatorCommand(EmulatorResult.StartError);
                    break;
                // Here the flag is already written, so the terminal is in emulation while one of
                // its start buffers failed.
                case WriteEmulBufferID:
                case WriteRecCircBufferID:
                    OnEmulatorCommand(EmulatorResult.StartedButBufferInitError);
                    break;
                // The bit stays changed in the local copy even though the terminal did not take
                // the write.
                case WriteBitID:
                    OnEmulatorCommand(EmulatorResult.BitWriteError);
                    break;
                // A failed step of the logic stop sequence, a failed zero-flag write or a plain
                // WriteBuffer call reports BufferWrittenError; the mode stays as it was, since
                // only the zero-flag acknowledgement clears it.
                case WriteEndRecCircBufferID:
                case WriteEndVXNFlexBufferID:
                case WriteEndInOutBufferID:
                case WriteEndEmulBufferID:
                case WriteEndVXNBufferID:
                case WriteEndServiceBufferID:
                case WriteEndKeybdBufferClientID:
                case WriteEndSwitchBufferClientID:
                case WriteEndPermMatrixBufferClientID:
                case WriteEndEmulFlagBufferID:
                case WriteEndEmulIMOSFlagClientID:
                case WriteBufferID:
                    OnEmulatorCommand(EmulatorResult.BufferWrittenError);
                    break;
                // Failures in the autotest write chain; later stages are not attempted.
                case WriteEmulBufferAutotestID:
                case WriteRecCircBufferAutotestID:
                case WriteInOutBufferID:
                case WriteVXNBufferID:
                case WriteVXNFlexBufferID:
                case WriteServiceSignalsBufferID:
                case WriteVirtualInputReadyBufferID:
                case WriteKeybdBufferID:
                case WriteSwitchesBufferID:
                case WritePermMatrixBufferID:
                case WriteSmvBufferID:
                case WriteDspStatesBufferID:
                case WriteSsfStatesBufferID:
                case WriteSwitchResBufferID:
                case WriteSettingsGroupBufferID:
                    OnEmulatorCommand(EmulatorResult.EmulationBuffersWrittenError);
                    break;

            }
        }
        #endregion

        #endregion
    }
}
