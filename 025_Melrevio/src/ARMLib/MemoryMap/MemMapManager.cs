using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.LZG2;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Properties;

namespace Melrevio.ARMLib.MemoryMap
{
    /// <summary>
	/// Класс предназначен для инициализации и работы с картой памяти устройства.    
	/// Представляет собой некий узел дисптечеризации запросов к памяти устройства.
	/// Обрабатывает запросы и отдает запрашиваемые данные.
	/// а так же ошибки связанные с этими командами.
	/// Класс является одиночкой и связан с текущим рабочим устройством.
	/// </summary>
	public class MemMapManager : ISubscriber
	{
		#region Поля класса

		/// <summary>
		/// Идентификатор клиента чтения карты памяти.
		/// </summary>
		private const int MemMapClientID = 2;

		/// <summary>
		/// Идентификатор клиента чтения заголовка карты памяти.
		/// </summary>
		private const int MemMapHeaderClientID = 1;

		/// <summary>
		/// Заголовок карты памяти.
		/// </summary>
		private MemMapHeader Header;

		/// <summary>
		/// Список блоков определенняит структуру каты памяти.
		/// </summary>
		private readonly List<LZGMemoryBlock> _memoryBlocks = new List<LZGMemoryBlock>();
		/// <summary>
		/// Set when the header or map read fails; MemoryLoadedEvent is still raised, so subscribers
		/// must check this flag to tell failure from success.
		/// </summary>
		public bool ErrorMap { get; set; }

		/// <summary>
		/// Успешно ли инициализирована карта памяти.
		/// </summary>
		private bool _memMapInitialized;

		/// <summary>
		/// Объект управляют обменом данных с терминалом.
		/// </summary>
		private Terminal _terminal;
		#endregion

		#region События

		/// <summary>
		/// Событие закрузки карты памяти.
		/// </summary>
		public event System.EventHandler MemoryLoadedEvent = null;
		#endregion

		#region Свойства

		/// <summary>
		/// Флаг инициализирована ли карта памяти.
		/// </summary>
		public bool MemMapInitialized
		{
			get { return _memMapInitialized; }
			set
			{
				_memMapInitialized = value;
				// Если карта памяти загружена отсылаем сообщение подписавшихся форм.
				if (_memMapInitialized)
					OnMemoryLoaded(EventArgs.Empty);
			}
		}

		#region Размеры блоков буферов опроса с устройства

		/// <summary>
		/// These defaults match the below-4.1 sizes and are overwritten whenever Terminal is
		/// assigned a terminal with a configuration.
		/// </summary>
		private int _opcServerDateTimeBlockSize = 4;
		private int _opcServerIMOSBlockSize = 16;
		private int _opcServerInOutZaBlockSize = 6;
		private int _opcServerInOutZaUstSize = 6;
		private int _opcServerOutMatrSize = 24;
		private int _opcServerPSWSize = 4;
		private int _opcServerPrcBlockSize = 16;
		#endregion

		/// <summary>
		/// Возвращает размер буфера с датой и временем в устройстве.
		/// </summary>
		public int OPCServerDateTimeBlockSize
		{
			get
			{
				return _opcServerDateTimeBlockSize;
			}
		}

		/// <summary>
		/// Возвращает размер буфера с текущими значениями измерений в устройстве.
		/// </summary>
		public int OPCServerIMOSBlockSize
		{
			get
			{
				return _opcServerIMOSBlockSize;
			}
		}

		/// <summary>
		/// Возвращает размер буфера счетчиков входов/выходов в устройстве.
		/// </summary>
		public int OPCServerInOutZaBlockSize
		{
			get
			{
				return _opcServerInOutZaBlockSize;
			}
		}

		/// <summary>
		/// Возвращает размер буфера счетчиков входов/выходов уставок в устройстве.
		/// </summary>
		public int OPCServerInOutZaUstSize
		{
			get
			{
				return _opcServerInOutZaUstSize;
			}
		}

		/// <summary>
		/// Возвращает размер буфера выходной матрицы в устройстве.
		/// </summary>
		public int OPCServerOutMatrSize
		{
			get
			{
				return _opcServerOutMatrSize;
			}
		}

		/// <summary>
		/// Возвращает размер буфера пароля в устройстве.
		/// </summary>
		public int OPCServerPSWSize
		{
			get
			{
				return _opcServerPSWSize;
			}
		}

		/// <summary>
		/// Возвращает размер буфера действующих логических функций в устройстве.
		/// </summary>
		public int OPCServerPrcBlockSize
		{
			get
			{
				return _opcServerPrcBlockSize;
			}
		}
		#endregion

		#region Конструкторы

		/// <summary>
		/// Конструктор по умолчанию.
		/// </summary>
		public MemMapManager() { }

		/// <summary>
		/// Конструктор класса с переопределением файла корректировки описания.
		/// </summary>
		/// <param name="terminal">Объект управляют обменом данных с терминалом.</param>
		public MemMapManager(Terminal terminal)
		{
			Terminal = terminal;
		}
		#endregion

		#region Свойства версии 4.1
		public int OPCServerIMOSBlockAddressSize
		{
			get
			{
				return OPCServerIMOSBlockSize;
			}
		}

		public int OPCServerIMOSBlockAddress
		{
			get
			{
				// The device exposes its exchange buffers packed back to back after block 36:
				// date/time, IMOS, in/out counters, logic functions, output matrix, password,
				// setpoint counters.
				return this[36].Address + OPCServerDateTimeBlockSize;
			}
		}
		#endregion

		public int OPCServerInOutZaBlockAddress
		{
			get
			{
				// Each address adds the sizes of all buffers before it, e.g. with the 4.1 sizes
				// IMOS is at block 36 + 4 and in/out counters at block 36 + 4 + 32 = +36.
				return this[36].Address + OPCServerDateTimeBlockSize + OPCServerIMOSBlockSize;
			}
		}

		public int OPCServerPrcBlockAddress
		{
			get
			{
				return this[36].Address + OPCServerDateTimeBlockSize + OPCServerIMOSBlockSize + OPCServerInOutZaBlockSize;
			}
		}

		public int OPCServerOutMatrBlockAddress
		{
			get
			{
				return this[36].Address + OPCServerDateTimeBlockSize + OPCServerIMOSBlockSize + OPCServerInOutZaBlockSize + OPCServerPrcBlockSize;
			}
		}

		public int OPCServerPSWBlockAddress
		{
			get
			{
				return this[36].Address + OPCServerDateTimeBlockSize + OPCServerIMOSBlockSize + OPCServerInOutZaBlockSize + OPCServerPrcBlockSize + OPCServerOutMatrSize;
			}
		}
		public int OPCServerInOutZaUstBlockAddress
		{
			get
			{
				// The last buffer in the chain sits at +4+32+12+30+42+8 = +128 from block 36 with
				// the 4.1 sizes.
				return this[36].Address + OPCServerDateTimeBlockSize + OPCServerIMOSBlockSize + OPCServerInOutZaBlockSize + OPCServerPrcBlockSize + OPCServerOutMatrSize + OPCServerPSWSize;
			}
		}

		/// <summary>
		/// Свойство возвращает количество блоков.
		/// </summary>
		public int CountBlocks { get { return _memoryBlocks.Count; } }

		/// <summary>
		/// Индексатор позволяет обращаться как к библиотеке по имени блока.
		/// </summary>
		/// <param name="index">Имя секции.</param>
		/// <returns>Секция по имени секции.</returns>
		public LZGMemoryBlock this[int index]
		{
			get
			{
				// Out-of-range indexes return null instead of throwing; callers use null to mean
				// the block is absent.
				if (index >= _memoryBlocks.Count) return null;
				// A record with zero address and zero size is treated as an unused entry and also
				// reported as null.
				if (_memoryBlocks[index].Address == 0 && _memoryBlocks[index].Size == 0) return null;
				return _memoryBlocks[index];
			}
		}
		
		/// <summary>
		/// Свойство возвращает объекта управляют обменом данных с терминалом.
		/// Если свойство установлено отправляет запрос на чтения карты памяти.
		/// </summary>
		public Terminal Terminal
		{
			get
			{
				return _terminal;
			}

			set
			{
				_terminal = value;

				// Если устройство подключено отправляем запрос на считыварие карты памяти.
				if (_terminal != null)
				{
					if (_terminal.Config != null)
					{
						if (_terminal.Config.Versions[CZGVersionType.CZG] >= "4.1.0.0")
						{
							Initialize();
							// Размеры блоков данных для версий от 4.1
							_opcServerDateTimeBlockSize = 4;
							_opcServerIMOSBlockSize = 32;
							_opcServerInOutZaBlockSize = 12;
							_opcServerInOutZaUstSize = 12;
							_opcServerOutMatrSize = 42;
							_opcServerPSWSize = 8;
							_opcServerPrcBlockSize = 30;
						    if (_terminal.Config.Versions[CZGVersionType.CZG] >= "4.4.0.0")
						    {
						        LzgConfig2 lzgConfig = ((CzgConfig2) _terminal.Config).LZGConfig;
                                    // All seven sizes are taken only when the list has at least
                                    // seven entries, otherwise the 4.1 sizes above remain in
                                    // effect.
                                    if (lzgConfig.OpcBufferSizeList.Count > 6)
                                    {
                                        _opcServerDateTimeBlockSize = lzgConfig.OpcBufferSizeList[0].Size;
                                        _opcServerIMOSBlockSize = lzgConfig.OpcBufferSizeList[1].Size;
                                        _opcServerInOutZaBlockSize = lzgConfig.OpcBufferSizeList[2].Size;
                                        // The list order differs from the field order: index 3 is
                                        // the logic-function buffer and index 6 the setpoint
                                        // counters, matching the address chain.
                                        _opcServerPrcBlockSize = lzgConfig.OpcBufferSizeList[3].Size;
                                        _opcServerOutMatrSize = lzgConfig.OpcBufferSizeList[4].Size;
                                        _opcServerPSWSize = lzgConfig.OpcBufferSizeList[5].Size;
                                        _opcServerInOutZaUstSize = lzgConfig.OpcBufferSizeList[6].Size;
                                    }
						    }
						}
						else
						{
							// Older configurations carry the map themselves, so blocks are copied
							// synchronously and the loaded event fires immediately.
							_memoryBlocks.Clear();
							for (int i = 0; i < _terminal.Config.LZGConfig.ARMCodeLibMap.CodeBlocksCount; i++)
								_memoryBlocks.Add(_terminal.Config.LZGConfig.ARMCodeLibMap.GetCodeBlock(i));
							// Размеры блоков данных для версий ниже 4.1
							_opcServerDateTimeBlockSize = 4;
							_opcServerIMOSBlockSize = 16;
							_opcServerInOutZaBlockSize = 6;
							_opcServerInOutZaUstSize = 6;
							_opcServerOutMatrSize = 24;
							_opcServerPSWSize = 4;
							_opcServerPrcBlockSize = 16;
							ErrorMap = false;
							MemMapInitialized = true;
						}
					}
				}
			}
		}
		#region Методы


		#region Интерфейсные методы
		#region Обработчики сообщений

		/// <summary>
		/// Обработчик сообщений чтения карты памяти.
		/// </summary>
		/// <param name="data">Считанные данные.</param>
		/// <param name="memreaderinfo">Параметры чтения карты памяти.</param>
		/// <param name="clientid">Идентификатор клиент.</param>
		public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
			switch (clientid)
			{
				// чтение заголовка карты памяти.
				case MemMapHeaderClientID:
					{
						byte[] d = data.ToArray();
						// Replies shorter than 12 bytes are reported through HandleError,
						// and the map read stops here.
						if (d.Length < 12)
						{
							HandleError(data, memreaderinfo, clientid);
							break;
						}
						Header.Version = BitConverter.ToUInt32(d, 4);
						Header.CountRecord = BitConverter.ToUInt16(d, 8);
						Header.SizeRecord = BitConverter.ToUInt16(d, 10);
						// The map body read starts at address 16 with a length of CountRecord *
						// SizeRecord taken from the header.
						int size = Header.SizeRecord * Header.CountRecord;
						_terminal.MemoryReader.Add(
							new MemReaderInfo(16, size, 0, null), this, MemMapClientID);
						break;
					}
                    // чтение карты памяти.
				case MemMapClientID:
					{
						if (Header.Version == 0x01000000)
						{
							_memoryBlocks.Clear();
							byte[] d = data.ToArray();
							// Record size is doubled to get the stride in bytes, e.g. SizeRecord 4
							// gives 8-byte steps through the reply.
							int sizeBlock = Header.SizeRecord * 2;
							// Skips the 4-byte prefix at the start of the reply.
							int offset = 4;
							// Parsing stops early if the reply is too short for another
							// address/size pair, so the block count may be less than CountRecord.
							for (int i = 0; i < Header.CountRecord && offset + 8 <= d.Length; i++)
							{
								_memoryBlocks.Add(new LZGMemoryBlock(BitConverter.ToInt32(d, offset), BitConverter.ToInt32(d, offset + 4)));
								offset += sizeBlock;
							}

							ErrorMap = false;
							MemMapInitialized = true;
						}
						break;
					}
			}
		}

		/// <summary>
		/// Обработчик сообщения о неудачном чтения карты памяти.
		/// </summary>
		/// <param name="data">Считанные данные.</param>
		/// <param name="memreaderinfo">Параметры чтения карты памяти.</param>
		/// <param name="clientid">Идентификатор клиент.</param>
		public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
			switch(clientid)
			{
			case MemMapClientID:
				case MemMapHeaderClientID:
				{
					DebugManager.AppendDebugMessageWithLevel(Resources.MemMapManager_HandleError_Msg, DebugLevel.ConfigMessage);
					ErrorMap = true;
					// The loaded event is raised on failure too, so forms waiting for the map are
					// not left blocked.
					OnMemoryLoaded(EventArgs.Empty);
					break;
				}
			}
		}		
		#endregion

		/// <summary>
		/// Генератор события MemoryLoaded.
		/// </summary>
		/// <param name="e">Аргумент передаваемый вместе с событием.</param>
		private void OnMemoryLoaded(EventArgs e)
		{
			if (MemoryLoadedEvent != null)
				MemoryLoadedEvent(this, e);
		}
		#endregion

		/// <summary>
		/// Метод инициализирует карту памяти устройства.
		/// </summary>
		public void Initialize()
		{
			// Only 4 units are requested at address 0; this header read continues in Handle with
			// the header client ID.
			if (_terminal != null) _terminal.MemoryReader.Add(new MemReaderInfo(0, 4, 0, null), this, MemMapHeaderClientID);
		}
		#endregion
    }
}
