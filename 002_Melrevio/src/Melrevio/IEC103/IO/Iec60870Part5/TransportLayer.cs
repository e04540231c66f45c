/*
 * Implements the master side of the FT1.2 link layer: DoSession encodes a primary frame, sends it
 * over ISerialIO, reads and validates the secondary reply, and retries timeouts and malformed
 * frames up to RetryCount times. State is shared between calls: the FCB bit, the ACD and DFC bits
 * decoded from the last reply, a consecutive-DFC counter, and a ManualResetEvent with a one-shot
 * timer that holds back the next attempt after an error or while the station reports DFC. Fcv and
 * ReplyControl are tables indexed by primary function code, and their Changing handlers validate
 * every edit. Changing the address width or the station address clears the status bits and opens
 * the wait gate.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Melrevio.IEC103.IO.Iec60870Part5.IO;
using Melrevio.IEC103.IO.AuxClasses;

namespace Melrevio.IEC103.IO.Iec60870Part5
{
    public class TransportLayer
    {
        /// <summary>
        /// Indexed by primary function code: true means frames with that function carry FCV and the
        /// alternating FCB bit, which GetPrimaryFrameBytes encodes and TrySession toggles.
        /// </summary>
        private static readonly bool[] _defaultFcv = new[] {
            false, false, false, true, false, false, false, false,
            false, false, true, true, false, false, false, false,
        };

        /// <summary>
        /// Indexed by primary function code: the secondary replies accepted for that query. Unknown
        /// means no reply is read and TrySession returns null; ReceiveFrame rejects a reply whose
        /// flag is missing. _replyControl_Changing compares the Normal bits of any new value with
        /// this table.
        /// </summary>
        private static readonly SecondaryFunctionFlags[] _defaultReplyControl = new[] {
            SecondaryFunctionFlags.Confirm, SecondaryFunctionFlags.Unknown, SecondaryFunctionFlags.Unknown, SecondaryFunctionFlags.Confirm,
            SecondaryFunctionFlags.Unknown, SecondaryFunctionFlags.Unknown, SecondaryFunctionFlags.Unknown, SecondaryFunctionFlags.Unknown,
            SecondaryFunctionFlags.Unknown, SecondaryFunctionFlags.Status, SecondaryFunctionFlags.Data, SecondaryFunctionFlags.Data,
            SecondaryFunctionFlags.Unknown, SecondaryFunctionFlags.Unknown, SecondaryFunctionFlags.Unknown, SecondaryFunctionFlags.Unknown,
            SecondaryFunctionFlags.Unknown, SecondaryFunctionFlags.Unknown,
        };

        private static readonly SecondaryFunction[] _secondaryFunctionValues =
            AuxEnum.GetValues<SecondaryFunction>();

        /// <summary>
        /// Editable tables exposed through Fcv and ReplyControl; each write passes the Changing
        /// handlers wired up in the constructor.
        /// </summary>
        private readonly ControlledCollection<bool> _fcv = new ControlledCollection<bool>(_defaultFcv);
        private readonly ControlledCollection<SecondaryFunctionFlags> _replyControl = new ControlledCollection<SecondaryFunctionFlags>(_defaultReplyControl);
        /// <summary>
        /// Gate that every attempt in DoSession waits on; SetWaiting closes it, and the timer
        /// callback or ResetWaiting opens it again.
        /// </summary>
        private readonly ManualResetEvent _workPermission = new ManualResetEvent(true);
        private readonly Timer _waitTimer;

        /// <summary>
        /// ACD bit of the last valid reply; starts true so the first poll is treated as if class 1
        /// data were pending, and ResetState clears it.
        /// </summary>
        private bool _acd = true;
        private int _address;
        private byte[] _addressBytes;
        private int _broadcastAddress;
        private byte[] _broadcastAddressBytes;
        private bool _dfc;
        /// <summary>
        /// Count of consecutive replies with DFC set; it drives the doubling wait in TrySession and
        /// is cleared by a reply without DFC or by ResetState.
        /// </summary>
        private int _dfcCount;
        /// <summary>
        /// FCB value put into the next FCV frame; changed once per DoSession and not per retry, so
        /// a repeated frame carries the same bit.
        /// </summary>
        private bool _fcb;
        private int _fixedUserDataLength;
        private bool _generateLongBusyException;
        /// <summary>
        /// Set when a session ended with an exception other than LongBusyException.
        /// </summary>
        private bool _lastError;
        private bool _oneByteAddress = true;
        private int _retryCount = 1;
        private ISerialIO _serialIO;
        private int _startBusyStationTimeout = 1000; // 50-500 мс (PD FV 103:00)
        private int _timeoutAfterError = 50;
        private int _timeoutAfterLongBusy = 4000; // 50-20000 мс (PD FV 103:00)

        public TransportLayer()
        {
            _fcv.IsFixedSize = true;
            _fcv.Changing += Fcv_Changing;
            _replyControl.IsFixedSize = true;
            _replyControl.Changing += _replyControl_Changing;
            // Created disarmed; SetWaiting arms it as a one-shot.
            _waitTimer = new Timer(EndWaiting, null, Timeout.Infinite, Timeout.Infinite);
            ResetAddress();
        }

        public IList<bool> Fcv
        {
            get { return _fcv.Collection; }
        }

        public bool Acd
        {
            get { return _acd; }
        }

        public bool Dfc
        {
            get { return _dfc; }
        }

        public IList<SecondaryFunctionFlags> ReplyControl
        {
            get { return _replyControl.Collection; }
        }

        public bool LastError
        {
            get { return _lastError; }
        }

        /// <summary>
        /// Switching width restores address 0 and the all-ones broadcast address of that width,
        /// shortens the fixed user data length if needed, and clears the link state.
        /// </summary>
        public bool OneByteAddress
        {
            get { return _oneByteAddress; }
            set
            {
                if (_oneByteAddress == value) return;
                _oneByteAddress = value;
                ResetAddress();
                // With two address bytes the longest fixed user data is 252 bytes, one less than
                // with a single byte.
                if (!_oneByteAddress && _fixedUserDataLength > 253 - 1) _fixedUserDataLength = 252;
                ResetState();
            }
        }

        /// <summary>
        /// Range depends on the width: 0..255 or 0..65535, stored low byte first, e.g. 0x1234 gives
        /// {0x34, 0x12}. The broadcast address is refused, and any change resets the status bits
        /// and the wait gate.
        /// </summary>
        public int Address
        {
            get { return _address; }
            set
            {
                if (_address == value) return;
                if (value == _broadcastAddress)
                {
                    throw new ArgumentException("Ожидается значение адреса, не являющегося групповым (широковещательным)." +
                        Environment.NewLine + "Свойство: Address.");
                }
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("Ожидается положительное значение." +
                        Environment.NewLine + "Свойство: Address.");
                }
                if (_oneByteAddress)
                {
                    if (value > 255)
                    {
                        throw new ArgumentOutOfRangeException("Ожидается значение, меньшее 256." +
                            Environment.NewLine + "Свойство: Address.");
                    }
                    _addressBytes = new[] { (byte)value };
                }
                else
                {
                    if (value > 65535)
                    {
                        throw new ArgumentOutOfRangeException("Ожидается значение, меньшее 65536." +
                            Environment.NewLine + "Свойство: Address.");
                    }
                    _addressBytes = new[] {
                        (byte)value, (byte)(value >> 8)
                    };
                }
                _address = value;

                ResetState();
            }
        }

        /// <summary>
        /// Same range rules as Address. If the new broadcast address equals the station address,
        /// the station address is moved to 0, or to 1 when the broadcast address is 0, and only
        /// then is the state reset.
        /// </summary>
        public int BroadcastAddress
        {
            get { return _broadcastAddress; }
            set
            {
                if (_broadcastAddress == value) return;
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("Ожидается положительное значение." +
                        Environment.NewLine + "Свойство: BroadcastAddress.");
                }
                if (_oneByteAddress)
                {
                    if (value > 255)
                    {
                        throw new ArgumentOutOfRangeException("Ожидается значение, меньшее 256." +
                            Environment.NewLine + "Свойство: BroadcastAddress.");
                    }
                    _broadcastAddressBytes = new[] { (byte)value };
                }
                else
                {
                    if (value > 65535)
                    {
                        throw new ArgumentOutOfRangeException("Ожидается значение, меньшее 65536." +
                            Environment.NewLine + "Свойство: BroadcastAddress.");
                    }
                    _broadcastAddressBytes = new[] {
                        (byte)value, (byte)(value >> 8)
                    };
                }
                _broadcastAddress = value;

                if (_broadcastAddress != _address) return;
                _address = _broadcastAddress == 0 ? 1 : 0;
                _addressBytes = _oneByteAddress ? new[] { (byte)_address } : new[] { (byte)_address, (byte)0 };

                ResetState();
            }
        }

        public int FixedUserDataLength
        {
            get { return _fixedUserDataLength; }
            set
            {
                // Accepted range is 0..253 with one address byte and 0..252 with two.
                if (value < 0 || value > 253 - (_oneByteAddress ? 0 : 1))
                {
                    throw new ArgumentOutOfRangeException(string.Format(
                        "Ожидается положительное значение до {0}." +
                            "{1}Свойство: FixedUserDataLength.",
                        254 - _addressBytes.Length, Environment.NewLine));
                }
                _fixedUserDataLength = value;
            }
        }

        /// <summary>
        /// Maximum number of attempts when a FT1.2 frame is sent
        /// </summary>
        public int RetryCount
        {
            get { return _retryCount; }
            set
            {
                if (value < 1 || value > 10)
                    throw new ArgumentOutOfRangeException("Ожидается значение от 1 до 10." +
                        Environment.NewLine + "Свойство RetryCount.");
                _retryCount = value;
            }
        }

        /// <summary>
        /// The timeout before re-attempt to send a FT1.2 frame after the negative acknowledgement
        /// </summary>
        public int TimeoutAfterError
        {
            get { return _timeoutAfterError; }
            set
            {
                if (value < 0 || value > 10000)
                {
                    throw new ArgumentOutOfRangeException("Ожидается значение от 0 до 10000." +
                        Environment.NewLine + "Свойство: TimeoutAfterError.");
                }
                _timeoutAfterError = value;
            }
        }

        /// <summary>
        /// When true, TrySession throws LongBusyException once the DFC back-off has run out;
        /// otherwise it only waits TimeoutAfterLongBusy.
        /// </summary>
        public bool GenerateLongBusyException
        {
            get { return _generateLongBusyException; }
            set { _generateLongBusyException = value; }
        }

        public int TimeoutAfterLongBusy
        {
            get { return _timeoutAfterLongBusy; }
            set
            {
                if (value < 50 || value > 20000)
                {
                    throw new ArgumentOutOfRangeException("Ожидается значение от 50 до 20000." +
                        Environment.NewLine + "Свойство: TimeoutAfterLongBusy.");
                }
                _timeoutAfterLongBusy = value;
            }
        }

        /// <summary>
        /// Base of the DFC back-off: the n-th consecutive DFC reply waits this value shifted left
        /// by n, e.g. 50 ms gives 100, 200, up to 6400 ms for the seventh.
        /// </summary>
        public int StartBusyStationTimeout
        {
            get { return _startBusyStationTimeout; }
            set
            {
                if (value < 50 || value > 500)
                {
                    throw new ArgumentOutOfRangeException("Ожидается значение от 50 до 500." +
                        Environment.NewLine + "Свойство: StartBusyStationTimeout.");
                }
                _startBusyStationTimeout = value;
            }
        }

        public ISerialIO SerialIO
        {
            get { return _serialIO; }
            set { _serialIO = value; }
        }

        /// <summary>
        /// Only the four reserved function codes may change their FCV flag.
        /// </summary>
        private void Fcv_Changing(object sender, CollectionChangingEventArgs<bool> e)
        {
            if (!IsReservedFunctionCode(e.Index))
            {
                throw new IndexOutOfRangeException("Индекс может иметь одно из следующих значений: "
                    + "PrimaryFunction.Reserve6, PrimaryFunction.Reserve7, PrimaryFunction.Reserve14, PrimaryFunction.Reserve15.");
            }
        }

        private bool IsReservedFunctionCode(int functionCode)
        {
            return (functionCode == (int)PrimaryFunction.Reserve6) ||
                (functionCode == (int)PrimaryFunction.Reserve7) ||
                (functionCode == (int)PrimaryFunction.Reserve14) ||
                (functionCode == (int)PrimaryFunction.Reserve15);
        }

        /// <summary>
        /// The index must be a defined PrimaryFunction value. For non-reserved codes the Normal
        /// bits of the new value must equal the default entry, so only bits outside Normal can
        /// differ; the BroadcastUserData entry must stay 0.
        /// </summary>
        private void _replyControl_Changing(object sender, CollectionChangingEventArgs<SecondaryFunctionFlags> e)
        {
            if (Array.IndexOf(
                    AuxEnum.GetValues<PrimaryFunction>(), (PrimaryFunction)e.Index) == -1)
            {
                throw new IndexOutOfRangeException("Индекс должен соответствовать одному из значений " +
                    "типа PrimaryFunction, за исключением PrimaryFunction.BroadcastUserData.");
            }

            if (!IsReservedFunctionCode(e.Index) &&
                (e.NewItem & SecondaryFunctionFlags.Normal) != _defaultReplyControl[e.Index] ||
                e.Index == (int)PrimaryFunction.BroadcastUserData && e.NewItem != 0)
            {
                throw new ArgumentException("Присваиваемое значение противоречит протоколу.");
            }
        }

        /// <summary>
        /// Defaults for the current width: station 0 and an all-ones broadcast address.
        /// </summary>
        private void ResetAddress()
        {
            if (_oneByteAddress)
            {
                _address = 0;
                _addressBytes = new byte[1];
                _broadcastAddress = 0xFF;
                _broadcastAddressBytes = new byte[] { 0xFF };
            }
            else
            {
                _address = 0;
                _addressBytes = new byte[2];
                _broadcastAddress = 0xFFFF;
                _broadcastAddressBytes = new byte[] { 0xFF, 0xFF };
            }
        }

        /// <summary>
        /// Timer callback that opens the gate once the wait has elapsed.
        /// </summary>
        private void EndWaiting(object state)
        {
            _workPermission.Set();
        }

        /// <summary>
        /// Disarms the timer and opens the gate immediately.
        /// </summary>
        private void ResetWaiting()
        {
            _waitTimer.Change(Timeout.Infinite, Timeout.Infinite);
            _workPermission.Set();
        }

        /// <summary>
        /// Closes the gate and arms the one-shot timer, so the next WaitOne in DoSession blocks for
        /// timeout ms.
        /// </summary>
        private void SetWaiting(int timeout)
        {
            _workPermission.Reset();
            _waitTimer.Change(timeout, Timeout.Infinite);
        }

        /// <summary>
        /// Clears the status bits and the DFC back-off and drops any pending wait.
        /// </summary>
        private void ResetState()
        {
            _acd = false;
            _dfc = false;
            _dfcCount = 0;
            _lastError = false;
            ResetWaiting();
        }

        /// <summary>
        /// Encodes the frame once and resends the same bytes on each attempt. Each attempt first
        /// waits for the gate, then holds the lock on SerialIO for send and receive.
        /// TimeoutException and InvalidFrameException are retried and propagate only from the last
        /// attempt; any exception leaving the method, except LongBusyException, sets LastError.
        /// Returns null when ReplyControl expects no reply for the function.
        /// </summary>
        public SecondaryFrameFT12 DoSession(PrimaryFrameFT12 frame)
        {
            if (frame == null) throw new ArgumentNullException("Параметр frame не может быть null.");
            if (_serialIO == null)
            {
                throw new ArgumentNullException("_serialIO", "Не задан объект, реализующий ввод-вывод." +
                    Environment.NewLine + "Свойство: SerialIO.");
            }

            IList<byte> buffer = GetPrimaryFrameBytes(frame);
            if (buffer == null) throw new ArgumentNullException("buffer",
                "Внутренняя ошибка в функции GetPrimaryFrameBytes.");

            _lastError = false;
            bool fcbUpdated = false;
            for (int i = 0; i < _retryCount; i++)
            {
                _workPermission.WaitOne();
                lock (SerialIO)
                {
                    try
                    {
                        try
                        {
                            return TrySession(frame, buffer, ref fcbUpdated);
                        }
                        catch (TimeoutException)
                        {
                            if (i == _retryCount - 1) throw;
                        }
                        catch (InvalidFrameException)
                        {
                            if (i == _retryCount - 1) throw;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (!(ex is LongBusyException)) _lastError = true;
                        throw;
                    }
                }
            }
            _lastError = true;
            throw new InvalidOperationException("Сессия приема-передачи кадра потерпела крах.");
        }

        /// <summary>
        /// Returns null for types or single-character functions it cannot encode, which DoSession
        /// turns into an exception.
        /// </summary>
        private IList<byte> GetPrimaryFrameBytes(PrimaryFrameFT12 frame)
        {
            if (frame.Type == FrameFT12Type.SingleSign)
            {
                if (frame.Function == PrimaryFunction.E5) return new byte[] { 0xE5 };
                if (frame.Function == PrimaryFunction.A2) return new byte[] { 0xA2 };
                return null;
            }

            // 0x40 marks a primary frame and the low nibble is the function code; for FCV
            // functions 0x10 adds FCV and 0x20 carries FCB, e.g. function 3 with FCB set gives
            // 0x40 | 3 | 0x10 | 0x20 = 0x73.
            byte commandField = (byte)(0x40 | (int)frame.Function);
            if (_fcv.Items[(int)frame.Function]) commandField |= (byte)(0x10 | (_fcb ? 0x20 : 0x00));

            byte[] addressField = frame.Broadcast ? _broadcastAddressBytes : _addressBytes;
            if (frame.Type == FrameFT12Type.Fixed)
            {
                if (frame.UserData.Count != _fixedUserDataLength)
                {
                    throw new ArgumentException("Длина пользовательских данных не совпадает с заданной " +
                        "в свойстве FixedUserDataLength.");
                }
                // Layout: 0x10, control, address, fixed user data, checksum, 0x16; the checksum is
                // the byte sum modulo 256 of control, address and data. With one address byte and
                // no data the frame is 5 bytes.
                byte[] result = new byte[1 + 1 + _addressBytes.Length + _fixedUserDataLength + 1 + 1];
                result[0] = 0x10;
                result[1] = commandField;
                addressField.CopyTo(result, 2);
                frame.UserData.CopyTo(result, 2 + _addressBytes.Length);
                // Checksum calculation
                byte checksum = 0;
                for (int j = 1; j < result.Length - 2; j++) checksum += result[j];
                result[result.Length - 2] = checksum;
                result[result.Length - 1] = 0x16;
                return result;
            }

            if (frame.Type == FrameFT12Type.Variable)
            {
                // Layout: 0x68, length twice, 0x68, control, address, user data, checksum, 0x16.
                // The length counts control, address and data, e.g. one address byte and 10 data
                // bytes give 18 bytes in all and a length of 12.
                byte[] result = new byte[1 + 1 + 1 + 1 + 1 + _addressBytes.Length + frame.UserData.Count + 1 + 1];
                result[0] = 0x68;
                result[1] = (byte)(result.Length - 6);
                result[2] = result[1];
                result[3] = 0x68;
                result[4] = commandField;
                addressField.CopyTo(result, 5);
                frame.UserData.CopyTo(result, 5 + _addressBytes.Length);
                // Checksum calculation
                byte checksum = 0;
                for (int j = 4; j < result.Length - 2; j++) checksum += result[j];
                result[result.Length - 2] = checksum;
                result[result.Length - 1] = 0x16;
                return result;
            }
            return null;
        }

        /// <summary>
        /// Sends the frame, then on the first attempt only (fcbUpdated is shared across DoSession's
        /// retries) toggles FCB for FCV functions and sets it to true after Reset. Returns null
        /// without reading if no reply is expected. A malformed reply closes the gate for
        /// TimeoutAfterError before propagating; a valid reply with DFC set starts or extends the
        /// back-off.
        /// </summary>
        private SecondaryFrameFT12 TrySession(PrimaryFrameFT12 frame, IList<byte> buffer, ref bool fcbUpdated)
        {
            _serialIO.Send(buffer);
            if (!fcbUpdated)
            {
                if (frame.Type != FrameFT12Type.SingleSign && _fcv.Items[(int)frame.Function]) _fcb = !_fcb;
                if (frame.Function == PrimaryFunction.Reset) _fcb = true;
                fcbUpdated = true;
            }
            if (_replyControl.Items[(int)frame.Function] == SecondaryFunctionFlags.Unknown) return null;
            SecondaryFrameFT12 response = null;
            try
            {
                response = ReceiveFrame(frame.Function);
            }
            catch (InvalidFrameException)
            {
                SetWaiting(_timeoutAfterError);
                throw;
            }

            if (_dfc)
            {
                if (_dfcCount < 7)
                {
                    // Doubles per consecutive DFC reply, from start << 1 up to start << 7, e.g.
                    // 1000 ms gives 2000, then 4000 ms.
                    SetWaiting(_startBusyStationTimeout << ++_dfcCount);
                }
                else
                {
                    // From the eighth consecutive DFC reply on, the long-busy wait applies and the
                    // counter no longer grows.
                    SetWaiting(_timeoutAfterLongBusy);
                    if (_generateLongBusyException) throw new LongBusyException();
                }
            }
            else
            {
                _dfcCount = 0;
            }

            return response;
        }

        /// <summary>
        /// Reads the reply byte by byte: E5 and A2 end at once, 0x10 reads the rest of a fixed
        /// frame, 0x68 reads the length and then the remainder. It checks start markers, end byte,
        /// checksum, sender address, and that the function is known and allowed for the query; Acd
        /// and Dfc are updated before the function checks, so a rejected function still changes
        /// them.
        /// </summary>
        private SecondaryFrameFT12 ReceiveFrame(PrimaryFunction primaryFunction)
        {
            List<byte> buffer = new List<byte> { _serialIO.Receive() };
            if (buffer[0] == 0xE5) return new SecondaryFrameFT12(FrameFT12Type.SingleSign, SecondaryFunction.E5, null);
            if (buffer[0] == 0xA2) return new SecondaryFrameFT12(FrameFT12Type.SingleSign, SecondaryFunction.A2, null);

            int userDataIndex;
            if (buffer[0] == 0x10)
            {
                // 3 covers control, checksum and end byte, e.g. one address byte and no fixed data
                // read 4 more bytes.
                buffer.AddRange(_serialIO.Receive(3 + _addressBytes.Length + _fixedUserDataLength));
                userDataIndex = 1;
            }
            else if (buffer[0] == 0x68)
            {
                buffer.Add(_serialIO.Receive());
                // 4 covers the second length byte, the second 0x68, checksum and end; the length
                // itself covers control, address and data.
                buffer.AddRange(_serialIO.Receive(4 + buffer[1]));
                userDataIndex = 4;
            }
            else
            {
                throw new InvalidFrameException("При приеме кадра прочитан запрещенный символ.");
            }

            if (buffer[0] == 0x68 && (buffer[2] != buffer[1] || buffer[3] != 0x68))
                throw new InvalidFrameException("Принят фрейм с неверным маркером начала.");

            if (buffer[buffer.Count - 1] != 0x16) throw new InvalidFrameException("Принят фрейм с неверным маркером конца.");

            byte checksum = 0;
            // Sum starts at the control field, so start markers and length bytes are excluded as
            // in GetPrimaryFrameBytes.
            for (int i = userDataIndex; i < buffer.Count - 2; i++) checksum += buffer[i];
            if (buffer[buffer.Count - 2] != checksum) throw new InvalidFrameException("Принят фрейм с неверной контрольной суммой.");
            
            // The reply must come from the addressed station; the second byte is compared only for
            // two-byte addresses.
            if (buffer[userDataIndex + 1] != _addressBytes[0] ||
                !_oneByteAddress && buffer[userDataIndex + 2] != _addressBytes[1])
            {
                throw new InvalidFrameException("Принят фрейм с неверным адресом отправителя.");
            }

            // In the secondary control field 0x20 is ACD, 0x10 is DFC and the low nibble is the
            // function code.
            _acd = (buffer[userDataIndex] & 0x20) != 0;
            _dfc = (buffer[userDataIndex] & 0x10) != 0;
            SecondaryFunction function = (SecondaryFunction)(buffer[userDataIndex] & 0x0F);
            if (Array.IndexOf(_secondaryFunctionValues, function) == -1)
                throw new InvalidFrameException("Принят фрейм с неизвестной функцией.");
            if ((_replyControl.Items[(int)primaryFunction] & SecondaryFunctionToFlag.Convert(function)) == 0)
            {
                throw new InvalidFrameException("Принят фрейм с запрещенной функцией.");
            }
            FrameFT12Type type = buffer[0] == 0x10 ? FrameFT12Type.Fixed : FrameFT12Type.Variable;
            // User data starts after control and address and excludes checksum and end, e.g. an
            // 18-byte variable frame with one address byte yields 18 - 4 - 3 - 1 = 10 bytes from
            // index 6.
            byte[] userData = AuxArray.GetSubArray(buffer,
                userDataIndex + 1 + _addressBytes.Length, buffer.Count - userDataIndex - 3 - _addressBytes.Length);
            return new SecondaryFrameFT12(type, function, userData);
        }
    }
}
