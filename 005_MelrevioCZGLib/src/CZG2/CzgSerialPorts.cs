/*
 * Keeps the configuration's list of serial ports under the component name "SerialPorts" and seeds
 * it on construction. One constructor creates a port for each serial interface of the owner and
 * links the port to that interface. The other creates ports for LZG interfaces that are RS, in
 * network mode and take wave-fault data, and those ports have no interface link. AddPort and Clear
 * pass straight to the base list.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    [Serializable]
    public class CzgSerialPorts : CzgElementListComponent2<CzgSerialPort>
    {
        public const string _ComponentName = "SerialPorts";
        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        /// <summary>
        /// Создание компонента с предварительным добавлением Com и Usb
        /// </summary>
        public CzgSerialPorts(CzgConfig2 owner)
            : base(owner)
        {
            // Seeding is skipped when the list already holds ports after base construction.
            if (Count != 0) return;
            var interfaces = owner.InterfaceList.SerialInterfaces.ToArray();
            for (int i = 0; i < interfaces.Length; i++)
            {
                // The third interface (i == 2) becomes a type 1 port at 921600 baud and all others
                // become type 0 at 115200, e.g. three interfaces give two Com ports and one Usb
                // port.
                this.AddPort(new CzgSerialPort
                {
                    PortIndex = i,
                    Type = i == 2 ? 1 : 0,
                    DataBytes = 8,
                    Parity = "0x0100",
                    PortSpeed = i == 2 ? 921600 : 115200,
                    StopBits = 1,
                    SymbDelay = 0,
                    LinkedInterface = interfaces[i]
                });
            }
        }

        /// <summary>
        /// Создание компонента с предварительным добавлением портов связи, поддерживающих сетевой режим и прием осциллограмм
        /// </summary>
        /// <param name="isWaveSerialPorts">Отвечает аргументом за прием осциллограмм по последовательным портам</param>
        public CzgSerialPorts(CzgConfig2 config, bool isWaveSerialPorts = true)
            : base(config)
        {
            if ((config.LZGConfig.LZGVersion < "4.1.1.2" || config.LZGConfig.LZGVersion >= "5.0.0.0") && isWaveSerialPorts)
            {
                var interfacesWithWaveList = config.LZGConfig.InterfaceList.Where(x => x.IsRS && x.IsNetWorkMode && x.IsWaveFaultInterface).ToList();

                for (int i = 0; i < interfacesWithWaveList.Count; i++)
                {
                    this.AddPort(new CzgSerialPort
                    {
                        PortIndex = i,
                        Name = interfacesWithWaveList[i].Name,
                        Type = 1,
                        DataBytes = 8,
                        Parity = "0x0100",
                        PortSpeed = 115200,
                        StopBits = 1,
                        SymbDelay = 0
                    });

                }
            }
        }

        /// <summary>
        /// Добавляет новый объект <see cref="CzgSerialPort"/> в данный список портов.
        /// </summary>
        /// <param name="serialPort">Порт настроек последовательного порта.</param>
        public void AddPort(CzgSerialPort serialPort)
        {
            Add(serialPort);
        }

        public new void Clear()
        {
            base.Clear();
        }
    }
}
