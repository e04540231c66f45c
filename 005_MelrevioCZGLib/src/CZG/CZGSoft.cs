/*
 * Represents the device software component of a CZGConfig: terminal address, a ready-service bit
 * mask, a remote reset switch, two COM ports, and child objects for oscillography, software and
 * hardware synchronization, a measuring-organ block and three circuit sets for fault, operation
 * and test-relay indication. The constructor creates every child and registers it with this
 * component in a single call. The COM ports are kept in a private fixed-size array reachable only
 * by index. The test relay is taken from the first circuit of TestRelayBit and matched against the
 * owner's digital cabinet outputs.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG.Blocks;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Программное обеспечения устройства
    /// </summary>
    [Serializable]
    public class CZGSoft : CzgComponent<CZGConfig>
    {
        /// <summary>
        /// Число Com-портов
        /// </summary>
        public const int COMPortsCount = 2;

        /// <summary>
        /// Имя компонента, по которому производится поиск блока в сведениx ЭТАЛ
        /// </summary>
        public const string _ComponentName = "Soft";

        /// <summary>
        /// Имя компонента
        /// </summary>
        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        /// <summary>
        /// Адрес устройства
        /// </summary>
        public ICzgParameter<int> TerminalAddress_Param
        {
            get;
            private set;
        }

        public ICzgParameter<byte> ReadyServiceSignalBitMaskInReceptBlock_Param
        {
            get;
            private set;
        }

        public ICzgParameter<bool> RemoteResetFromASUEnable_Param // включение возможности ресета
        {
            get;
            private set;
        }

        public const int ComPortCount = 2;

        /// <summary>
        /// Two slots sized by ComPortCount, filled in the constructor with COM1 at index 0 and COM2
        /// at index 1.
        /// </summary>
        private readonly CZGComPort[] m_ComPorts = new CZGComPort[ComPortCount];

        /// <summary>
        /// Адрес устройства
        /// </summary>
        public int TerminalAddress
        {
            get { return this.GetCzgParameterValue(TerminalAddress_Param); }
            set { this.SetCzgParameterValue(TerminalAddress_Param, value); }
        }

        public byte ReadyServiceSignalBitMaskInReceptBlock
        {
            get { return this.GetCzgParameterValue(ReadyServiceSignalBitMaskInReceptBlock_Param); }
            set { this.SetCzgParameterValue(ReadyServiceSignalBitMaskInReceptBlock_Param, value); }
        }

        /// <summary>
        /// включение возможности ресета
        /// </summary>
        public bool RemoteResetFromASUEnable
        {
            get { return this.GetCzgParameterValue(RemoteResetFromASUEnable_Param); }
            set { this.SetCzgParameterValue(RemoteResetFromASUEnable_Param, value); }
        }

        /// <summary>
        /// Параметры осциллографирования
        /// </summary>
        public CZGOscillographParameters OscillographParameters
        {
            // These three blocks have public setters, while this class registers only the
            // instances it creates in its constructor.
            get;
            set;
        }

        /// <summary>
        /// Программная синхронизация
        /// </summary>
        public CZGSoftwareSynchronization SoftwareSynchronization
        {
            get;
            set;
        }

        /// <summary>
        /// Аппаратная синхронизация
        /// </summary>
        public CZGHardwareSynchronization HardwareSynchronization
        {
            get;
            set;
        }

        public CZGBlockEight MeasuringOrganBlockEight
        {
            get;
            private set;
        }

        /// <summary>
        /// Схема индикации неисправности
        /// </summary>
        public CZGBlockCircuitSet ErrorBit
        {
            get;
            private set;
        }

        /// <summary>
        /// Схема индикации срабатывания
        /// </summary>
        public CZGBlockCircuitSet SrabBits
        {
            get;
            private set;
        }

        /// <summary>
        /// Срабатывание устройства
        /// </summary>
        public CZGBlockCircuitSet TestRelayBit
        {
            get;
            private set;
        }

        /// <summary>
        /// Срабатывание устройства
        /// </summary>
        public CZGOutputBlockCircuit TestRelay
        {
            // Casts the first circuit of the set. A circuit of another type throws
            // InvalidCastException, while a null first circuit gives null.
            get { return (CZGOutputBlockCircuit)TestRelayBit.FirstCircuit; }
        }

        /// <summary>
        /// Цифровой выход шкафа, куда зарезервирован выход срабатывания устройства
        /// </summary>
        public CzgDigitalCabinetOutput TestRelayDigitalCabinetOutput
        {
            get 
            {
                // Without a test relay there is nothing to match, so no cabinet output is
                // returned.
                if (TestRelay == null)
                    return null;
                
                // Returns the first cabinet output wired to the test relay whose normal connector
                // state is Off, or null when none matches; outputs bound to the relay in any other
                // state are skipped.
                return Owner.DigitalCabinetOutputList.FirstOrDefault(cabinetOutput => cabinetOutput.BlockCircuit == TestRelay &&
                                                                       cabinetOutput.NormalConnectorState == CzgCabinetOutputConnectorState.Off);


            }
        }

        /// <summary>
        /// Конструктор ПО устройства
        /// </summary>
        /// <param name="owner">Владелец</param>
        public CZGSoft(CZGConfig owner)
            : base(owner)
        {
            TerminalAddress_Param = CreateCzgParameter<int>();
            // The mask defaults to 1, the lowest bit, while the address and the reset switch start
            // at zero and false.
            ReadyServiceSignalBitMaskInReceptBlock_Param = CreateCzgParameter((byte)1); 
            RemoteResetFromASUEnable_Param = CreateCzgParameter<bool>();

            // Children are created and registered together. The ports are built with only a name,
            // while the other blocks receive this component as their owner.
            RegisterChildEntities(
                m_ComPorts[0] = new CZGComPort("COM1"),
                m_ComPorts[1] = new CZGComPort("COM2"),
                OscillographParameters = new CZGOscillographParameters(this),
                SoftwareSynchronization = new CZGSoftwareSynchronization(this),
                HardwareSynchronization = new CZGHardwareSynchronization(this),
                MeasuringOrganBlockEight = new CZGBlockEight(this),
                ErrorBit = new CZGBlockCircuitSet(this),
                SrabBits = new CZGBlockCircuitSet(this),
                TestRelayBit = new CZGBlockCircuitSet(this));
        }

        public CZGComPort GetComPort(COMPortIndex index)
        {
            // The enum value is used directly as the array index, so only 0 and 1 are valid; any
            // other value throws IndexOutOfRangeException.
            return m_ComPorts[(int)index];
        }
    }
}
