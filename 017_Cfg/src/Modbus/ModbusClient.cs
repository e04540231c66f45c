/*
 * Abstract base for talking Modbus to a terminal; a subclass supplies the transport through
 * Connected, Connect and TryExecute. Each public operation takes _portLock, builds its request in
 * the shared _request buffer, calls Execute and parses the reply that lands in _data. Execute
 * either hands the request to ProtectMaster, for the commands NeedSecureFunc picks at the
 * session's level, or retries TryExecute directly. File operations all use GET_MODBUS_FILE_FUNC
 * with a sub-op byte in _request[0] (1 info, 2 list, 3 rename, 4 delete, 5/8 read, 6/9 write, 7
 * attributes), and memory operations split large reads and writes into register packets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using Melrevio.Base;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2.LogicOutputs;

namespace Cfg.Modbus
{
	public abstract class ModbusClient : IDisposable
	{
		/// <summary>
		/// Gets a percentage from 0 to 100; returning true cancels the transfer, which the transfer
		/// methods turn into an OperationCanceledException that their catch reports as false.
		/// </summary>
		public delegate bool ProgressHandler(int percent);
		/// <summary>
		/// Same shape as ExecutePreparedCommand: a command plus a ready packet in, a reply buffer
		/// or null out.
		/// </summary>
		public delegate byte[] ExecCmd(ModbusCommands cmd, byte[] packet);

		#region Fields protected

		/// <summary>
		/// Outgoing payload shared by all operations; Execute sends only its first requestSize
		/// bytes. 21000 bytes leaves room for a 20480-byte op 8/9 chunk plus its header and path.
		/// </summary>
		protected readonly byte[] _request = new byte[21000];

		/// <summary>
		/// Reply payload filled by TryExecute, or copied from the protected session's result; it is
		/// cleared before every attempt, so bytes a reply did not set read as zero.
		/// </summary>
		protected readonly byte[] _data = new byte[21000];

		/// <summary>
		/// Guards _request, _data and the port. Monitor locks are reentrant, so nested calls in
		/// this file, such as GetTermInfo or SetFileAttribute run from UploadFile, work on the same
		/// thread without deadlock.
		/// </summary>
		protected readonly object _portLock = new object();

		#endregion

		#region Fields public

		/// <summary>
		/// Copied into TermInfo.TermAddr by ParseTermInfo.
		/// </summary>
		public byte Addr;

		/// <summary>
		/// Byte budget for one op 3/5/6 file request: op 5/6 chunks are 252 - 2 = 250 bytes plain
		/// and 252 - 32 = 220 with a protected session; RenameFile refuses anything longer.
		/// </summary>
		private const Int32 _modbusPacketSize = 252;

		#endregion

		#region Properties public

		public event EventHandler Disconnect;

		public string Login { get; set; }

		public string Password { get; set; }
		/// <summary>
		/// Null means no protected session; only InitProtectMaster sets it, and only for a level
		/// other than None.
		/// </summary>
		public ModbusProtectedSession ProtectMaster { get; private set; }

		public bool UseProtectedSession
		{
			get { return (ProtectMaster != null); }
		}

		public abstract Boolean Connected
		{
			get;
		}

		public abstract String Address
		{
			get;
		}

		public abstract ConnectionType ConnectionType
		{
			get;
		}

		public Boolean NeedToScan
		{
			// False only for GPS and USB connections.
			get { return ConnectionType != ConnectionType.GPS && ConnectionType != ConnectionType.USB; }
		}

		#endregion

		#region Method public

		public abstract bool Connect(bool scanAddress);

		public abstract bool ScanTermAddr();

		/// <summary>
		/// Always drops the current session first, which also empties Login and Password. With
		/// level None it stops there, so Execute sends everything plain. The new session gets
		/// ExecutePreparedCommand, which sends its packets on the plain path.
		/// </summary>
		public void InitProtectMaster(string login, string password, ModbusProtectLevel pl)
		{
			RemoveProtectMaster();
			if (pl == ModbusProtectLevel.None)
				return;
			ProtectMaster = new ModbusProtectedSession(ExecutePreparedCommand, login, password, pl);
		}

		public void RemoveProtectMaster()
		{
			// Cleared even when no session exists.
			Login = Password = string.Empty;
			if (ProtectMaster == null)
				return;
			ProtectMaster.Dispose();
			ProtectMaster = null;
		}

		public void PushFeedbackFunc(ProtectedSessionDelegate _delegate)
		{
			// Silently does nothing when there is no session.
			if (ProtectMaster != null)
				ProtectMaster.PushFeedbackFunc(_delegate);
		}

		public ProtectedSessionDelegate PopFeedbackFunc(bool remove = true)
		{
			return ProtectMaster != null
				? ProtectMaster.PopFeedbackFunc(remove)
				: null;
		}

		protected virtual void LogMessage(string msg)
		{
		}

		/// <summary>
		/// Returns false at once when disconnected, or when protection is asked for but no session
		/// exists. A command NeedSecureFunc rejects goes plain even with useSecureFunc set. On the
		/// plain path, exceptions other than ApplicationException leave this method; callers catch
		/// them.
		/// </summary>
		protected bool Execute(ModbusCommands command, int requestSize, bool useSecureFunc, int sleepTimeMs = 500)
		{
			if (!Connected || (useSecureFunc && ProtectMaster == null))
				return false;

			if (useSecureFunc && NeedSecureFunc(command))
			{
				// Copies only the live request bytes, so the session sees exactly requestSize
				// bytes.
				byte[] request = _request.ToList().GetRange(0, requestSize).ToArray();
				byte[] result;
				try
				{
					result = ProtectMaster?.ExecuteProtectedRequest(command, request);

					if (result == null)
						return false;
				}
				finally
				{
					// Восстанавливаем запрос, т.к. ProtectMaster мог менять

					Buffer.BlockCopy(request, 0, _request, 0, request.Length);
				}

				Array.Clear(_data, 0, _data.Length);
				// The reply minus its first byte starts at _data[0]: a 10-byte result leaves 9
				// bytes in _data[0..8].
				Buffer.BlockCopy(result, 1, _data, 0, result.Length - 1); // удаляем незначащий начальный байт                
			}
			else
			{
				try
				{
					// Trace: after each failed try the loop sleeps and then checks tryCount++ > 3.
					// That check passes for tryCount values 0 to 3 and fails on the fifth try, so
					// there are at most five tries and five sleeps of sleepTimeMs.
					int tryCount = 0;
					while (true)
					{
						Array.Clear(_data, 0, _data.Length);
						var res = TryExecute(command, requestSize);
						if (res)
							return true;
						// Stops retrying as soon as the transport reports it has lost the link.
						if (!Connected)
							return false;
						Thread.Sleep(sleepTimeMs);
						if (tryCount++ > 3)
						    return false;
					}
				}
				catch (ApplicationException e)
				{
					LogMessage(e.GetType() + " : " + e.Message);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Called only from Execute after it has checked that ProtectMaster is not null. Levels add
		/// up through the &gt;= comparisons. Low protects file ops and long-address writes. Medium
		/// adds FORCE_MULTIPLE_REGISTERS_MY and long-address reads. High adds WRITE_REGISTERS_MY.
		/// Every other command goes plain.
		/// </summary>
		private bool NeedSecureFunc(ModbusCommands command)
		{
			if (ProtectMaster.Qop >= ModbusProtectLevel.Low)
			{
				switch (command)
				{
					case ModbusCommands.GET_MODBUS_FILE_FUNC:
					case ModbusCommands.GET_MODBUS_FORCE_MULTIPLE_REGISTERS_LADDR:
						return true;
				}
			}

			if (ProtectMaster.Qop >= ModbusProtectLevel.Medium)
			{
				switch (command)
				{
					case ModbusCommands.GET_MODBUS_FORCE_MULTIPLE_REGISTERS_MY:
					case ModbusCommands.GET_MODBUS_READ_REGISTERS_LADDR:
						return true;
				}
			}

			return ProtectMaster.Qop == ModbusProtectLevel.High && command == ModbusCommands.GET_MODBUS_WRITE_REGISTERS_MY; // для MODBUS_PDU100
		}

		public abstract void Dispose();

		protected abstract bool TryExecute(ModbusCommands command, int requestSize);

		/// <summary>
		/// Sends REPORT_SLAVE_ID with an empty payload; returns null when Execute fails.
		/// </summary>
		public TermInfo GetTermInfo()
		{
			LogMessage("GetTermInfo");
			lock (_portLock)
			{
				if (!Execute(ModbusCommands.GET_MODBUS_REPORT_SLAVE_ID, 0, UseProtectedSession)) return null;
				var termInfo = ParseTermInfo();
				return termInfo;
			}
		}

		public void SetProtectionLevel(ModbusProtectLevel pl)
		{
			// Read before RemoveProtectMaster, because that call empties both properties.
			var login = Login;
			var password = Password;
			RemoveProtectMaster();
			InitProtectMaster(login, password, pl);
		}

		public bool IsAutorized
		{
			get { return ProtectMaster != null; }
		}

		/// <summary>
		/// time is also the sleep between retries in Execute, so a device that does not answer
		/// takes up to five times time, plus transport time, to report false.
		/// </summary>
		public bool IsPresent(int time = 500)
		{
			lock (_portLock)
			{
				return Connected &&
					   Execute(ModbusCommands.GET_MODBUS_REPORT_SLAVE_ID, 0, UseProtectedSession, time);
			}
		}

		protected TermInfo ParseTermInfo()
		{
			// Field base offset: 34 when the first reply byte is 133 or 155, otherwise 14. For
			// example, with 133 the version is read at 94 and Caption at 39.
			var addr = (_data[0] == 133 || _data[0] == 155) ? 34 : 14; // заголовок

			var termVersion = (Version)BitConv.GetString(_data, addr + 60);
			BitConv.SetEncoding(termVersion < "7.1.0.9" || termVersion == "8.0.0.0" || termVersion == "8.0.0.1"
				? TerminalEncodings.Win1251
				: TerminalEncodings.Utf8);

			var terminfo = new TermInfo
			{
				CZGName = BitConv.GetString(_data, 1),
				InterfaceIndex = _data[addr + 0], //;+y,     1-serial/ethernet, 2-maslave, 4-tcpmaster
				FuncCodeByte = _data[addr + 1], //;+y+1,    функциональный код (8)
				ModbusProtectLevel = (ModbusProtectLevel) _data[addr + 2], //;+y+2,    уровень защиты N (9) _protectionLevel
				Caption = BitConv.GetString(_data, addr + 5), //;+y+5,    notAtagDeviceName[32] (13)
				Name = BitConv.GetString(_data, addr + 37), //;+y+37      mFacilityName[20] (45)
				Num = BitConv.GetUInt16(_data, addr + 57), //;+y+57      mFacilitySerialNo (65)
				HalfNum = _data[addr + 59], //;+y+59      mFacilityHalfSerialNo (67)
				CVer = BitConv.GetString(_data, addr + 60), //;+y+60      mFacility ARM version
				ProtectedObj = BitConv.GetString(_data, addr + 68), //;+y+68      protectedObj[12] (68)  // название приобретаемого здесь внешнего устройства (возможно, что уже определяемое внутри)
				TermAddr = Addr
			};
			return terminfo;
		}

		#endregion

		#region File func

		/// <summary>
		/// Op 2 pages through a directory listing. The request is [0]=2, [1]=path length+2,
		/// [2..3]=index of the first wanted name, [4..]=UTF-8 path. Each reply gives the total
		/// count at [2..3], this page's count at [4..5], and null-terminated names from 6. Returns
		/// null on any failed exchange or exception.
		/// </summary>
		public List<string> GetFilesList(string path)
		{
			LogMessage("GetFilesList + " + path);
			lock (_portLock)
			{
				try
				{
					var filesList = new List<string>();
					var pathBytes = BitConv.GetUtf8Bytes(path);
					ushort currentFile = 0;
					Buffer.SetByte(_request, 0, 2); //Получение списка файлов
					Buffer.SetByte(_request, 1, (byte)(pathBytes.Length + 2)); // длинна пути
					Buffer.BlockCopy(pathBytes, 0, _request, 4, pathBytes.Length);
					ushort fileCount;
					do
					{
						// Only the start index changes between pages. For example, with 30 names
						// and 12 in the first reply, the second request starts at 12.
						Buffer.BlockCopy(BitConv.GetBytes(currentFile), 0, _request, 2, 2);
						if (!Execute(ModbusCommands.GET_MODBUS_FILE_FUNC, pathBytes.Length + 4, UseProtectedSession)) return null;
						fileCount = BitConv.GetUInt16(_data, 2);
						var packFileCount = BitConv.GetUInt16(_data, 4);
						currentFile += packFileCount;
						var pos = 6;
						for (var i = 0; i < packFileCount; i++)
						{
							var file = BitConv.GetUtf8String(_data, pos);
							// Skips the name's UTF-8 byte length plus its terminating zero.
							pos += BitConv.UTF8Encoding.GetByteCount(file) + 1;
							filesList.Add(file);
						}
					} while (currentFile < fileCount);

					return filesList;
				}
				catch (Exception e)
				{
					LogMessage(e.GetType() + " : " + e.Message);
					return null;
				}
			}
		}

		#region FileInfo

		/// <summary>
		/// Op 1 request: [0]=1, [1]=path length, [2..]=UTF-8 path. The reply must echo op 1 with 10
		/// in byte 1, followed by the size as a 32-bit value at 2, DOS date and time, and an
		/// attribute word at 10.
		/// </summary>
		public FileInfo GetFileInfo(string path)
		{
			LogMessage("GetFileInfo " + path);
			lock (_portLock)
			{
				try
				{
					var info = new FileInfo
					{
						Path = path
					};
					var pathBytes = BitConv.GetUtf8Bytes(path);
					Buffer.SetByte(_request, 0, 1);
					Buffer.SetByte(_request, 1, (byte)pathBytes.Length);
					Buffer.BlockCopy(pathBytes, 0, _request, 2, pathBytes.Length);
					if (!Execute(ModbusCommands.GET_MODBUS_FILE_FUNC, pathBytes.Length + 2, UseProtectedSession)) return null;
					if (_data[0] != 1 || _data[1] != 10)
						return null;
					info.Size = BitConv.GetUInt32(_data, 2);
					// Date is at offset 6 and time at offset 8 (as op 7 writes them). The argument order is time first,
					// then date (Melrevio.Common.Types.DosDateTime).
					info.Date = DosDateTime.DosDateTimeToDateTime(BitConv.GetUInt16(_data, 8), BitConv.GetUInt16(_data, 6));
					info.Attributes = BitConv.GetUInt16(_data, 10);
					return info;
				}
				catch (Exception e)
				{
					LogMessage(e.GetType() + " : " + e.Message);
					return null;
				}
			}
		}


		/// <summary>
		/// Op 7 sends the destination path followed by the DOS date, DOS time and attribute word
		/// taken from the local source file. The reply must be [7, 0]. It takes no lock of its own;
		/// UploadFile calls it while holding _portLock.
		/// </summary>
		public bool SetFileAttribute(string srcPath, string dstPath)
		{
			if (String.IsNullOrEmpty(srcPath) || String.IsNullOrEmpty(dstPath))
				return false;
			var path = new List<byte>(BitConv.GetUtf8Bytes(dstPath));
			// The local FileAttributes value is truncated to 16 bits.
			var imem = BitConv.GetBytes((ushort)File.GetAttributes(srcPath)); // I_MEM - состояние файла
			var iDate = BitConv.GetBytes(DosDateTime.DosDateFromDateTime(File.GetLastWriteTime(srcPath))); // IMEMx
			var iTime = BitConv.GetBytes(DosDateTime.DosTimeFromDateTime(File.GetLastWriteTime(srcPath))); // IMEMx
			path.AddRange(iDate);
			path.AddRange(iTime);
			path.AddRange(imem);

			Buffer.SetByte(_request, 0, 7);
			Buffer.SetByte(_request, 1, (byte)path.Count);
			Buffer.BlockCopy(path.ToArray(), 0, _request, 2, path.Count);

			if (!Execute(ModbusCommands.GET_MODBUS_FILE_FUNC, path.Count + 2, UseProtectedSession))
				return false;
			if (_data[0] != 7 || _data[1] != 0)
				return false;
			return true;
		}

		/// <summary>
		/// Op 7 with zeroed attributes. Without fileInfo, date, time and attributes are all sent as
		/// six zero bytes. With fileInfo, its date and time are kept and only the attribute word is
		/// zeroed. When its attributes are already 0, true is returned with nothing sent.
		/// </summary>
		public bool RemoveAttribFileInfo(string path, FileInfo fileInfo = null)
		{
			var pathLst = new List<byte>(BitConv.GetUtf8Bytes(path));
			if (fileInfo == null)
				pathLst.AddRange(new byte[6]); // I_MEM - состояние файла
			else
			{
                if (fileInfo.Attributes == 0)
				    return true;
				var iDate = BitConv.GetBytes(DosDateTime.DosDateFromDateTime(fileInfo.Date)); // IMEMx
				var iTime = BitConv.GetBytes(DosDateTime.DosTimeFromDateTime(fileInfo.Date)); // IMEMx
				pathLst.AddRange(iDate);
				pathLst.AddRange(iTime);
				pathLst.AddRange(new byte[2]); // убираем Attr
			}

			Buffer.SetByte(_request, 0, 7);
			Buffer.SetByte(_request, 1, (byte)pathLst.Count);
			Buffer.BlockCopy(pathLst.ToArray(), 0, _request, 2, pathLst.Count);

			if (!Execute(ModbusCommands.GET_MODBUS_FILE_FUNC, pathLst.Count + 2, UseProtectedSession))
				return false;
			if (_data[0] != 7 || _data[1] != 0)
				return false;
			return true;
		}

		/// <summary>
		/// True only when the local file exists, the device returns its info, and both the
		/// modification time and the size match exactly. DOS times hold even seconds only, so a
		/// local file usually matches only if its time came from the device, as DownloadFile sets
		/// it.
		/// </summary>
		public bool IsFileExist(string localPath, string termPath)
		{
			if (!File.Exists(localPath))
				return false;
			var termInfo = GetFileInfo(termPath);
			if (termInfo == null)
				return false;
			var localInfo = new System.IO.FileInfo(localPath);
			return termInfo.Date == localInfo.LastWriteTime && termInfo.Size == localInfo.Length;
		}

		/// <summary>
		/// Makes no device call; info is dereferenced, so it must not be null.
		/// </summary>
		public static bool IsFileExist(string path, FileInfo info)
		{
			if (!File.Exists(path))
				return false;
			var localInfo = new System.IO.FileInfo(path);
			return info.Date == localInfo.LastWriteTime && info.Size == localInfo.Length;
		}

		// nullable - проверка файла не была произведена, т.к. отсутсвует локальный файл или на устройстве нет файла
		public bool? IsModifyFile(string localPath, string termPath)
		{
			if (!File.Exists(localPath))
				return null;
			var termInfo = GetFileInfo(termPath);
			if (termInfo == null)
				return null;
			var localInfo = new System.IO.FileInfo(localPath);
			// True when either the time or the size differs.
			return termInfo.Date != localInfo.LastWriteTime || termInfo.Size != localInfo.Length;
		}

		// true - локальный файл не идентичен удаленному, если нет локального файла или удаленного, то false
		public bool IsHardModifyFile(string localPath, string termPath)
		{
			var val = IsModifyFile(localPath, termPath);
			return val.HasValue && val.Value;
		}

		#endregion

		#region Download

		/// <summary>
		/// Op 5 read in chunks of at most 250 bytes plain or 220 protected. For example, 600 bytes
		/// plain come back as 250, 250 and 100. The file is only written once all of it is in
		/// memory, and then its time and attributes are set to match the device. Any existing local
		/// copy is deleted first, so a failed download leaves no file. fileCompleteCode stays
		/// FileOperationError unless the file was already equal or the transfer completed.
		/// </summary>
		public bool DownloadFile(string srcPath, string dstPath, out FileCompleteCode fileCompleteCode,
			FileInfo info = null, ProgressHandler onProgress = null)
		{
			fileCompleteCode = FileCompleteCode.FileOperationError;
			LogMessage("DownloadFile " + srcPath);
			// проверяем информацию о файле
			var fileInfo = info ?? GetFileInfo(srcPath);
			if (fileInfo == null)
				return false;
			// проверяем равенство информации о файле, 
			// т.к. информация о директории не является достоверной - грузим по новой
			if (IsFileExist(dstPath, fileInfo))
			{
				fileCompleteCode = FileCompleteCode.FileInfoEqual;
				return true;
			}
			// удаляем старый файл
			if (File.Exists(dstPath))
			{
				File.SetAttributes(dstPath, 0);
				File.Delete(dstPath);
			}
			try
			{
				//проверяем достаточно ли памяти для файла
				var driveInfo = new DriveInfo(Path.GetDirectoryName(dstPath) ?? throw new InvalidOperationException());
				if (fileInfo.Size >= driveInfo.AvailableFreeSpace)
				{
					LogMessage(string.Format(Resources.TerminalDocumentsViewModel_NoFreeSpace, Path.GetFileName(srcPath)));
					return false;
				}

				var packetSize = (byte)(UseProtectedSession ? _modbusPacketSize - 32 : _modbusPacketSize - 2);
				lock (_portLock)
				{
					var data = new byte[fileInfo.Size];
					var termPath = BitConv.GetBytes(srcPath);
					uint offset = 0;
					Buffer.SetByte(_request, 0, 5);
					// Layout: [0]=5, [1]=path length+5, [2..5]=offset, [6]=wanted byte count,
					// [7..]=path encoded with BitConv.GetBytes.
					Buffer.SetByte(_request, 1, (byte)(termPath.Length + 5));
					Buffer.BlockCopy(termPath, 0, _request, 7, termPath.Length);
					while (offset < fileInfo.Size)
					{
						Buffer.BlockCopy(BitConv.GetBytes(offset), 0, _request, 2, 4);
						var rawDataSize = (byte)(fileInfo.Size - offset > packetSize ? packetSize : fileInfo.Size - offset);
						Buffer.SetByte(_request, 6, rawDataSize);
						if (!Execute(ModbusCommands.GET_MODBUS_FILE_FUNC, termPath.Length + 7, UseProtectedSession)) return false;
						if (_data[0] != 5)
							return false;
						var dataSize = _data[1];
						// An empty chunk would leave offset unchanged and repeat the request
						// forever, so it ends the download.
						if (dataSize == 0)
							return false;
						Buffer.BlockCopy(_data, 2, data, (int)offset, dataSize);
						offset += dataSize;
						if (onProgress != null && onProgress((int)((float)offset / fileInfo.Size * 100)))
							throw new OperationCanceledException();
					}
					File.WriteAllBytes(dstPath, data);
					File.SetLastWriteTime(dstPath, fileInfo.Date);
					File.SetAttributes(dstPath, (FileAttributes)fileInfo.Attributes);
					fileCompleteCode = FileCompleteCode.FileOperationDone;
					return true;
				}
			}
			catch (Exception e)
			{
				LogMessage(e.GetType() + " : " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Same flow as DownloadFile but with op 8, which has 16-bit lengths and chunks of up to
		/// 20480 bytes, or 20450 with a protected session. For example, 50000 bytes plain come back
		/// as 20480, 20480 and 9040. Request: [0]=8, [1..2]=path length+6, [3..6]=offset,
		/// [7..8]=wanted size, [9..]=UTF-8 path. Reply: [0]=8, returned size at [7..8], data from
		/// 9.
		/// </summary>
		public bool DownloadFileEx(string srcPath, string dstPath, out FileCompleteCode fileCompleteCode,
			FileInfo info = null, ProgressHandler onProgress = null)
		{
			fileCompleteCode = FileCompleteCode.FileOperationError;
			LogMessage("DownloadFileEx " + srcPath);
			// проверяем информацию о файле
			var fileInfo = info ?? GetFileInfo(srcPath);
			if (fileInfo == null)
				return false;
			// проверяем равенство информации о файле, 
			// т.к. информация о директории не является достоверной - грузим по новой
			if (File.Exists(dstPath))
			{
				var localInfo = new System.IO.FileInfo(dstPath);
				if (fileInfo.Date == localInfo.LastWriteTime && fileInfo.Size == localInfo.Length)
				{
					fileCompleteCode = FileCompleteCode.FileInfoEqual;
					return true;
				}
				File.SetAttributes(dstPath, 0);
				File.Delete(dstPath);
			}
			try
			{
				//проверяем достаточно ли памяти для файла
				var driveInfo = new DriveInfo(Path.GetDirectoryName(dstPath) ?? throw new InvalidOperationException());
				if (fileInfo.Size >= driveInfo.AvailableFreeSpace)
				{
					LogMessage(string.Format(Resources.TerminalDocumentsViewModel_NoFreeSpace, Path.GetFileName(srcPath)));
					return false;
				}
				var packetSize = (ushort)(UseProtectedSession ? 20450 : 20480);
				lock (_portLock)
				{
					var data = new byte[fileInfo.Size];
					var termPath = BitConv.GetUtf8Bytes(srcPath);
					uint offset = 0;
					Buffer.SetByte(_request, 0, 8);
					Buffer.BlockCopy(BitConv.GetBytes((ushort)(termPath.Length + 6)), 0, _request, 1, 2);
					Buffer.BlockCopy(termPath, 0, _request, 9, termPath.Length);
					while (offset < fileInfo.Size)
					{
						Buffer.BlockCopy(BitConv.GetBytes(offset), 0, _request, 3, 4);
						var rawDataSize = (ushort)(fileInfo.Size - offset > packetSize ? packetSize : fileInfo.Size - offset);
						Buffer.BlockCopy(BitConv.GetBytes(rawDataSize), 0, _request, 7, 2);
						if (!Execute(ModbusCommands.GET_MODBUS_FILE_FUNC, termPath.Length + 9, UseProtectedSession)) return false;
						if (_data[0] != 8)
							return false;
						var dataSize = BitConv.GetUInt16(_data, 7);
						if (dataSize == 0)
							return false;
						Buffer.BlockCopy(_data, 9, data, (int)offset, dataSize);
						offset += dataSize;
						if (onProgress != null && onProgress((int)((float)offset / fileInfo.Size * 100)))
							throw new OperationCanceledException();
					}
					File.WriteAllBytes(dstPath, data);
					File.SetLastWriteTime(dstPath, fileInfo.Date);
					File.SetAttributes(dstPath, (FileAttributes)fileInfo.Attributes);
					fileCompleteCode = FileCompleteCode.FileOperationDone;
					return true;
				}
			}
			catch (Exception e)
			{
				LogMessage(e.GetType() + " : " + e.Message);
				return false;
			}
		}

		#endregion

		/// <summary>
		/// Plain path only (useSecureFunc false), so a protected session using this callback is
		/// never re-entered. It returns a copy of the whole 21000-byte _data, not just the reply,
		/// or null on failure or exception.
		/// </summary>
		public byte[] ExecutePreparedCommand(ModbusCommands cmd, byte[] packet)
		{
		    lock (_portLock)
		    {
		        try
		        {
		            Buffer.BlockCopy(packet, 0, _request, 0, packet.Length);

                    if (!Execute(cmd, packet.Length, false))
		                return null;

		            return _data.ToArray();
		        }
		        catch (Exception e)
		        {
		            LogMessage(e.GetType() + " : " + e.Message);
		            return null;
		        }
		    }
        }

		/// <summary>
		/// Op 4. The date, time and attributes are zeroed first through RemoveAttribFileInfo, and
		/// the delete is not sent if that step fails. The reply must be [4, 0].
		/// </summary>
		public bool DeleteFile(string path)
		{
			LogMessage("DeleteFile " + path);
			lock (_portLock)
			{
				try
				{
					var pathBytes = BitConv.GetUtf8Bytes(path);
                    if (!RemoveAttribFileInfo(path))
				        return false;
					Buffer.SetByte(_request, 0, 4);
					Buffer.SetByte(_request, 1, (byte)pathBytes.Length);
					Buffer.BlockCopy(pathBytes, 0, _request, 2, pathBytes.Length);
					if (!Execute(ModbusCommands.GET_MODBUS_FILE_FUNC, pathBytes.Length + 2, UseProtectedSession)) return false;
					if (_data[0] != 4 || _data[1] != 0)
						return false;
					return true;
				}
				catch (Exception e)
				{
					LogMessage(e.GetType() + " : " + e.Message);
					return false;
				}
			}
		}

		public bool RenameFile(string srcPath, string dstPath)
		{
			LogMessage("RenameFile " + srcPath);
			lock (_portLock)
			{
				try
				{
					var path1Bytes = BitConv.GetUtf8Bytes(srcPath);
					var path2Bytes = BitConv.GetUtf8Bytes(dstPath);
					Buffer.SetByte(_request, 0, 3);
					// The length byte covers both paths, which follow each other with no
					// separator.
					Buffer.SetByte(_request, 1, (byte)(path1Bytes.Length + path2Bytes.Length));
					Buffer.BlockCopy(path1Bytes, 0, _request, 2, path1Bytes.Length);
					Buffer.BlockCopy(path2Bytes, 0, _request, 2 + path1Bytes.Length, path2Bytes.Length);
					var requestLength = path1Bytes.Length + path2Bytes.Length + 2;
					// For example, paths of 100 and 120 bytes give 222 and are sent; anything over
					// 252 returns false without sending.
					if (requestLength > _modbusPacketSize) return false;
					if (!Execute(ModbusCommands.GET_MODBUS_FILE_FUNC, requestLength, UseProtectedSession)) return false;
					if (_data[0] != 3 || _data[1] != 0)
						return false;
					return true;
				}
				catch (Exception e)
				{
					LogMessage(e.GetType() + " : " + e.Message);
					return false;
				}
			}
		}

		#region Upload

		/// <summary>
		/// Op 6 appends chunks in order with no offset field: [0]=6, [1]=path length+chunk length,
		/// [2..]=path, then the chunk. Chunks are 250 or 220 bytes minus the path length, so a
		/// 30-byte path gives 220-byte chunks plain. An empty file sends no packet. GetTermInfo
		/// runs first to get the version; if it returns null, the attribute step afterwards is
		/// skipped.
		/// </summary>
		public bool UploadFile(string srcPath, string dstPath, ProgressHandler onProgress = null)
		{
			LogMessage("UploadFile " + dstPath);
			lock (_portLock)
			{
				try
				{
					var data = File.ReadAllBytes(srcPath);
					var termPath = BitConv.GetBytes(dstPath);
					var offset = 0;
				    Version termVersion = (Version)GetTermInfo()?.CVer;

                    Buffer.SetByte(_request, 0, 6);
					Buffer.BlockCopy(termPath, 0, _request, 2, termPath.Length);
					var packetSize = (byte)((UseProtectedSession ? _modbusPacketSize - 32 : _modbusPacketSize - 2) - termPath.Length);
					while (offset < data.Length)
					{
						var rawDataSize = (byte)(data.Length - offset > packetSize ? packetSize : data.Length - offset);
						Buffer.SetByte(_request, 1, (byte)(termPath.Length + rawDataSize));
						Buffer.BlockCopy(data, offset, _request, 2 + termPath.Length, rawDataSize);
						if (!Execute(ModbusCommands.GET_MODBUS_FILE_FUNC, 2 + termPath.Length + rawDataSize, UseProtectedSession)) return false;
						if (_data[0] != 6 || _data[1] != 0)
							return false;
						offset += rawDataSize;
						if (onProgress != null)
							if (onProgress((int)((float)offset / data.Length * 100)))
								throw new OperationCanceledException();
					}

					// фикс прошивки
                    if (termVersion != null && (termVersion < "8.0.0.0" || termVersion > "8.0.0.2")
                        && !SetFileAttribute(srcPath, dstPath))
						return false;
					return true;
				}
				catch (Exception e)
				{
					LogMessage(e.GetType() + " : " + e.Message);
					return false;
				}
			}
		}

		/// <summary>
		/// Op 9 with explicit offsets and 16-bit lengths, in chunks of up to 20480 bytes, or 20450
		/// protected. Layout: [0]=9, [1..2]=path+chunk+6, [3..6]=offset, [7..8]=chunk size,
		/// [9..]=path then data. The do-while always sends at least one packet, so an empty file
		/// sends one empty chunk. Only reply byte 0 is checked.
		/// </summary>
		public bool UploadFileEx(string srcPath, string dstPath, ProgressHandler onProgress = null)
		{
			LogMessage("UploadFileEx " + dstPath);
			lock (_portLock)
			{
				try
				{
					var data = File.ReadAllBytes(srcPath);
					var termPath = BitConv.GetUtf8Bytes(dstPath);
					var offset = 0;
					var packetSize = (ushort)(UseProtectedSession ? 20450 : 20480);
				    Version termVersion = (Version)GetTermInfo()?.CVer;

					Buffer.SetByte(_request, 0, 9);
					Buffer.BlockCopy(termPath, 0, _request, 9, termPath.Length);
					do
					{
						var rawDataSize = (ushort)(data.Length - offset > packetSize ? packetSize : data.Length - offset);
						Buffer.BlockCopy(BitConv.GetBytes((ushort)(termPath.Length + rawDataSize + 6)), 0, _request, 1, 2);
						Buffer.BlockCopy(BitConv.GetBytes((uint)offset), 0, _request, 3, 4);
						Buffer.BlockCopy(BitConv.GetBytes(rawDataSize), 0, _request, 7, 2);
						Buffer.BlockCopy(data, offset, _request, 9 + termPath.Length, rawDataSize);
						if (!Execute(ModbusCommands.GET_MODBUS_FILE_FUNC, 9 + termPath.Length + rawDataSize, UseProtectedSession)) return false;
						if (_data[0] != 9)
							return false;
						offset += rawDataSize;
						if (onProgress != null && onProgress((int)((float)offset / data.Length * 100)))
							throw new OperationCanceledException();
					} while (offset < data.Length);

					// фикс прошивки
                    if (termVersion != null && (termVersion < "8.0.0.0" || termVersion > "8.0.0.2")
                        && !SetFileAttribute(srcPath, dstPath))
						return false;
					return true;
				}
				catch (Exception e)
				{
					LogMessage(e.GetType() + " : " + e.Message);
					return false;
				}
			}
		}

		#endregion

		#endregion

		#region Memories func

		/// <summary>
		/// Reads 16-bit registers in packets of 125 words, or 110 protected. For example, 300 words
		/// plain take 125, 125 and 50. Request: [0..1]=start address plus words already read,
		/// [2..3]=count. Reply byte 0 must equal twice the count, with data from byte 1. A count of
		/// 0 returns an empty array without sending.
		/// </summary>
		public byte[] ReadMemory(UInt16 address, UInt16 countWords)
		{
			lock (_portLock)
			{
				try
				{
					UInt16 countReaded = 0;
					var returnValue = new byte[countWords * 2];
					while (countReaded < countWords)
					{
						var packetWords = (UseProtectedSession ? 110 : 125);
						var wordCount = (UInt16)((countWords - countReaded > packetWords) ? packetWords : (countWords - countReaded));


						Buffer.BlockCopy(BitConv.GetBytes((UInt16)(address + countReaded)), 0, _request, 0, 2);
						Buffer.BlockCopy(BitConv.GetBytes(wordCount), 0, _request, 2, 2);
						if (!Execute(ModbusCommands.GET_MODBUS_READ_REGISTERS, 4, UseProtectedSession))
							return null;
						byte byteCount = _data[0];
						if (byteCount != wordCount * 2)
							return null;

						Buffer.BlockCopy(_data, 1, returnValue, countReaded * 2, byteCount);

						countReaded += wordCount;
					}
					return returnValue;
				}
				catch (Exception e)
				{
					LogMessage("Exception: ReadMemory " + address.ToString("X"));
					LogMessage(e.GetType() + " : " + e.Message);
					return null;
				}
			}
		}

		public byte[] ReadMemoryLongAddr(UInt32 address, Int32 countWords, Int32 alignment = 1)
		{
			lock (_portLock)
			{
				try
				{
					UInt32 countReaded = 0;
					var returnValue = new byte[countWords * 2];
					while (countReaded < countWords)
					{
						var packetWords = (UseProtectedSession ? 110 : 125);
						var wordCount = (ushort)((countWords - countReaded > packetWords) ? packetWords : (countWords - countReaded));
						// Rounds each packet down to a multiple of alignment; for example, 125
						// words with alignment 4 become 124.
						if (alignment > 1)
							wordCount = (ushort)(wordCount / alignment * alignment);

						// Same packet scheme as ReadMemory but with a 4-byte address, so the count
						// moves to [4..5].
						Buffer.BlockCopy(BitConv.GetBytes(address + countReaded), 0, _request, 0, 4);
						Buffer.BlockCopy(BitConv.GetBytes(wordCount), 0, _request, 4, 2);
						if(!Execute(ModbusCommands.GET_MODBUS_READ_REGISTERS_LADDR, 6, UseProtectedSession)) 
							return null;
						byte byteCount = _data[0];
						if (byteCount != wordCount * 2)
							return null;

						Buffer.BlockCopy(_data, 1, returnValue, (int)countReaded * 2, byteCount);

						countReaded += wordCount;
					}
					return returnValue;
				}
				catch (Exception e)
				{
					LogMessage("Exception: ReadMemoryLongAddr " + address.ToString("X"));
					LogMessage(e.GetType() + " : " + e.Message);
					return null;
				}
			}
		}

		/// <summary>
		/// Writes in packets of 122 words, or 107 protected: [0..1]=address as 16 bits, [2..3]=word
		/// count, [4]=byte count, [5..]=data. The reply must echo the word count at [2..3]. An odd
		/// trailing data byte is never sent, because the word count is data.Length / 2.
		/// </summary>
		public bool WriteMemory(uint address, byte[] data)
		{
			lock (_portLock)
			{
				try
				{
					var countWritten = 0;
					var pCountWords = data.Length / 2;
					while (countWritten < pCountWords)
					{
						var packetWords = (UseProtectedSession ? 107 : 122);
						var wordCount = (UInt16)((pCountWords - countWritten > packetWords) ? packetWords : (pCountWords - countWritten));
						Buffer.BlockCopy(BitConv.GetBytes((UInt16)(address + countWritten)), 0, _request, 0, 2);
						Buffer.BlockCopy(BitConv.GetBytes(wordCount), 0, _request, 2, 2);
						_request[4] = (byte)(wordCount * 2);
						Buffer.BlockCopy(data, countWritten * 2, _request, 5, wordCount * 2);
						if (!Execute(ModbusCommands.GET_MODBUS_FORCE_MULTIPLE_REGISTERS, 5 + wordCount * 2, UseProtectedSession)) return false;
						var writtenWords = BitConv.GetUInt16(_data, 2);
						if (writtenWords != wordCount)
							return false;
						countWritten += wordCount;
					}
					return true;
				}
				catch (Exception e)
				{
					LogMessage("Exception: WriteData " + address.ToString("X"));
					LogMessage(e.GetType() + " : " + e.Message);
					return false;
				}
			}
		}

		/// <summary>
		/// Long-address form: 4-byte address at [0..3], count at [4..5], byte count at [6], data
		/// from 7. The echoed count is at reply [4..5].
		/// </summary>
		public bool WriteMemoryLongAddr(uint address, byte[] data)
		{
			lock (_portLock)
			{
				try
				{
					var countWritten = 0;
					var pCountWords = data.Length / 2;
					while (countWritten < pCountWords)
					{
						var packetWords = (UseProtectedSession ? 107 : 122);
						var wordCount = (ushort)((pCountWords - countWritten > packetWords) ? packetWords : (pCountWords - countWritten));
						Buffer.BlockCopy(BitConv.GetBytes((uint)(address + countWritten)), 0, _request, 0, 4);
						Buffer.BlockCopy(BitConv.GetBytes(wordCount), 0, _request, 4, 2);
						_request[6] = (byte)(wordCount * 2);
						Buffer.BlockCopy(data, countWritten * 2, _request, 7, wordCount * 2);
						if (!Execute(ModbusCommands.GET_MODBUS_FORCE_MULTIPLE_REGISTERS_LADDR, 7 + wordCount * 2, UseProtectedSession))
							return false;
						var writtenWords = BitConv.GetUInt16(_data, 4);
						if (writtenWords != wordCount)
							return false;
						countWritten += wordCount;
					}
					return true;
				}
				catch (Exception e)
				{
					LogMessage("Exception: WriteDataLongAddr " + address.ToString("X"));
					LogMessage(e.GetType() + " : " + e.Message);
					return false;
				}
			}
		}

		/// <summary>
		/// One long-address write of a single word, with the value truncated to 16 bits. Unlike
		/// WriteMemoryLongAddr, the echoed count is not checked.
		/// </summary>
		public bool WriteWord(int address, int value)
		{
			lock (_portLock)
			{
				try
				{
					Buffer.BlockCopy(BitConv.GetBytes((uint)address), 0, _request, 0, 4);
					Buffer.BlockCopy(BitConv.GetBytes((ushort)1), 0, _request, 4, 2);
					_request[6] = 2;
					Buffer.BlockCopy(BitConv.GetBytes((ushort)value), 0, _request, 7, 2);
					return Execute(ModbusCommands.GET_MODBUS_FORCE_MULTIPLE_REGISTERS_LADDR, 9, UseProtectedSession);
				}
				catch (Exception e)
				{
					LogMessage("Exception: WriteWord " + address.ToString("X"));
					LogMessage(e.GetType() + " : " + e.Message);
					return false;
				}
			}
		}

		public bool ConfirmOpControlBufferStateWriting()
		{
			lock (_portLock)
			{
				try
				{
					// Sub-op 2 with no further payload.
					_request[0] = 2;
					return Execute(ModbusCommands.GET_MODBUS_WRITE_OPERATION_CONTROL_VAL, 1, UseProtectedSession);
				}
				catch (Exception e)
				{
					LogMessage(e.GetType() + " : " + e.Message);
					return false;
				}
			}
		}

		/// <summary>
		/// Sub-op 1: [1]=buffer type, [2..5]=offset plus bytes already sent (written with
		/// BitConverter), data from 6, in chunks of up to 20000 bytes. For example, 45000 bytes go
		/// at offset, offset+20000 and offset+40000 as 20000, 20000 and 5000. Empty input sends
		/// nothing and returns true.
		/// </summary>
		public bool WriteOpControlBufferState(LogicSignalType bufType, int offset, byte[] bytes)
		{
			lock (_portLock)
			{
				try
				{
					var result = true;

					_request[0] = 1;
					_request[1] = (byte) bufType;

					for (int rawSum = 0, rawCount = 0; rawCount < Math.Ceiling((decimal)bytes.Length / 20000); rawCount++)
					{
						var rawLength = Math.Min(bytes.Length - rawSum, 20000);
						
						Buffer.BlockCopy(BitConverter.GetBytes((uint)(offset + rawSum)), 0, _request, 2, 4);
						Buffer.BlockCopy(bytes, rawSum, _request, 6, rawLength);
						rawSum += rawLength;
						result = Execute(ModbusCommands.GET_MODBUS_WRITE_OPERATION_CONTROL_VAL, rawLength + 6, UseProtectedSession);
						
						if (result == false)
							return false;
					}
				}
				catch (Exception e)
				{
					LogMessage(e.GetType() + " : " + e.Message);
					return false;
				}

				return true;
			}
		}

		#endregion

		public void Disconnected()
		{
			// Raised with null event arguments.
			Disconnect?.Invoke(this, null);
		}

		#region Protected func

		/// <summary>
		/// Expected total length of a raw reply frame, worked out from the readed bytes already in
		/// _data (address at 0, function at 1). It answers 3 until three bytes exist, so the caller
		/// keeps reading. For reads the frame is the byte count plus 5, so _data[2]=250 gives 255.
		/// Register writes echo in 8 bytes, long-address writes in 10, and anything unknown gives
		/// 3.
		/// </summary>
		protected int GetRtuAnswerLength(int readed)
		{
			if (readed < 3)
				return 3;

			switch (_data[1])
			{
				case (int) ModbusCommands.GET_MODBUS_READ_COIL_STATUS:
				case (int) ModbusCommands.GET_MODBUS_READ_INPUT_STATUS:
				case (int) ModbusCommands.GET_MODBUS_READ_REGISTERS:
				case (int) ModbusCommands.GET_MODBUS_READ_INPUT_REGISTERS:
				case (int) ModbusCommands.GET_MODBUS_REPORT_SLAVE_ID:
				case (int) ModbusCommands.GET_MODBUS_READ_REGISTERS_LADDR:
					return _data[2] + 5;

				case (int) ModbusCommands.GET_MODBUS_FORCE_MULTIPLE_REGISTERS:
				case (int)ModbusCommands.GET_MODBUS_WRITE_REGISTERS_MY:
				case (int)ModbusCommands.GET_MODBUS_FORCE_MULTIPLE_REGISTERS_MY:
					return 8;

				case (int) ModbusCommands.GET_MODBUS_FILE_FUNC:

					#region

					// File replies are sized by sub-op. Ops 2 and 5 are 6 plus the length byte at
					// 3 once it is read. Ops 3, 4, 6 and 7 are fixed at 6. Op 8 is 13 plus the
					// big-endian size at 9..10 once 11 bytes are read.
					switch (_data[2])
					{
						case 1:
							return 16;
						case 2:
							return 4 + ((readed > 3) ? _data[3] : 0) + 2;
						case 3:
						case 4:
						case 6:
						case 7:
							return 6;
						case 5:
							return 4 + ((readed > 3) ? _data[3] : 0) + 2;
						case 8:
							return 13 + ((readed > 10) ? Convert.ToUInt16(_data[9] << 8 | _data[10]) : 0);
						case 9:
							return 13;
						default:
							return 3;
					}

					#endregion

				case (int) ModbusCommands.GET_MODBUS_FORCE_MULTIPLE_REGISTERS_LADDR:
					return 10;

				case (int) ModbusCommands.MODBUS_PDU100:

					#region

					int headLen = 0;
					if (_data[2] > 0x3f)
					{
						// зашифрованный пакет
						int fieldLen = _data[2] & 0x3f;
						// For example, _data[2]=0x45 gives a field length of 5 and a header of 11
						// bytes, which must be read before the field can be parsed.
						headLen = 3 + fieldLen + 1 + 2;
					}

					int fieldPos = 2;
					if (readed < headLen)
						return headLen;

					int len = Pdu100.GetFieldLenght(_data, ref fieldPos);
					// The field length plus the position just past the field, plus 2 trailing
					// bytes.
					len += fieldPos + 2;

					return len;

					#endregion
			}
			return 3;
		}

		#endregion
	}
}
