/*
 * Holds the industrial network settings under the soft settings. These are a network address
 * defaulting to 1, exactly two COM ports, a list of Ethernet ports seeded with one TCP/IP entry,
 * and a PRP settings list. The COM ports are exposed through a read-only view and fetched by enum
 * through GetComPort.
 */
using System;
using System.Collections.ObjectModel;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2
{
	/// <summary>
	/// Содержит настройки промышленной сети
	/// </summary>
	[Serializable]
	public class CzgTerminalNetworkSettings : CZGObject<CzgSoftSettings2>
	{
		private const int ComPortsCount = 2;

		public CzgChildObjectList<CzgTerminalTcpIpSettings> EthernetPorts;

		private readonly CzgChildObjectList<CZGComPort> m_ComPorts;

		public CzgChildObjectList<CzgPRPSettings> PRPSettings;

		/// <summary>
		/// Сетевой адрес
		/// </summary>
		public ICzgParameter<int> NetworkAddress_Param { get; private set; }

		public int NetworkAddress
		{
			get { return this.GetCzgParameterValue(NetworkAddress_Param); }
			set { this.SetCzgParameterValue(NetworkAddress_Param, value); }
		}

		/// <summary>
		/// Последовательные порт
		/// </summary>
		public ReadOnlyCollection<CZGComPort> ComPorts { get; private set; }

		/// <summary>
		/// Порт TCP/IP
		/// </summary>
		public CzgTerminalTcpIpSettings TcpIpSettings
		{
			get
			{
				// Returns the first Ethernet port. The constructor always adds one entry, so index
				// 0 exists as long as that entry has not been removed. Null is returned only if
				// the public field itself has been set to null.
				if (EthernetPorts != null) return (EthernetPorts[0]);
				else return null;
			}
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		public CzgTerminalNetworkSettings(CzgSoftSettings2 owner)
			: base(owner)
		{
			NetworkAddress_Param = CreateCzgParameter(1);

			RegisterChildEntities(m_ComPorts = new CzgChildObjectList<CZGComPort>(this),
				EthernetPorts = new CzgChildObjectList<CzgTerminalTcpIpSettings>(this),
				PRPSettings = new CzgChildObjectList<CzgPRPSettings>(this));
			// Exactly ComPortsCount ports are added here. GetComPort depends on there being slots
			// 0 and 1.
			for (int i = 0; i < ComPortsCount; i++)
				m_ComPorts.Add(new CZGComPort());
			m_ComPorts.AcceptChanges();
			// The read-only view lets callers enumerate the ports but not add or remove them.
			ComPorts = m_ComPorts.AsReadOnly();

			// Seeds the list with one TCP/IP entry, so TcpIpSettings has an element to return.
			EthernetPorts.Add(new CzgTerminalTcpIpSettings(this));
		}

		/// <summary>
		/// Возвращает СОМ-порт по его индексу
		/// </summary>
		/// <param name="comPortIndex">Индекс СОМ-порта</param>
		/// <returns>Найденный СОМ-порт</returns>
		public CZGComPort GetComPort(COMPortIndex comPortIndex)
		{
			// COM1 maps to slot 0 and COM2 to slot 1. Any other enum value throws
			// ArgumentOutOfRangeException.
			switch (comPortIndex)
			{
				case COMPortIndex.COM1:
					return m_ComPorts[0];
				case COMPortIndex.COM2:
					return m_ComPorts[1];
				default:
					throw new ArgumentOutOfRangeException("comPortIndex");
			}
		}

		#region Implementation CZGObject

		public override string GetPath()
		{
			// The path is built from the owner's path, the separator symbol and this section's
			// name.
			return Owner.GetPath() + Features.PathSeparationSymbol + Resources.CzgSoftSettings_TerminalNetworkSettings;
		}

		#endregion
	}
}
