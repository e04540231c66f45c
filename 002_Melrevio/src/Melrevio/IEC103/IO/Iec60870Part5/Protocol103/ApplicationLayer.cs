/*
 * Drives a protocol-103 master session on top of a TransportLayer. The constructor sets one-byte
 * addressing, broadcast address 255, no fixed user data and the allowed reply kinds. Reset,
 * TestLine and SendAsdu each run one link session and turn any exception into false.
 * DoReceivingAsdu polls class 1 and class 2 data, picking the next query from the Acd bit decoded
 * from the last reply, and passes each ASDU to the AsduReceived handlers. ReceiveAsdu builds on it
 * with a temporary handler, polling one ASDU at a time until a filter accepts one or the deadline
 * passes; SerialIO must be set before any of these calls.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Melrevio.IEC103.IO.Iec60870Part5.IO;
using NLog;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
    public class ApplicationLayer
    {
        #region Константы

        /// <summary>
        /// Address value reserved for broadcast frames; the Address setter refuses it so a station
        /// address never coincides with it.
        /// </summary>
        public const byte BroadcastAddress = 0xFF;
        /// <summary>
        /// Values are milliseconds, compared against Environment.TickCount differences in
        /// ReceiveAsdu; Infinite (-1) disables the deadline.
        /// </summary>
        public enum Timeout { Small = 200, Normal = 500, Long = 2000, VeryLong = 20000, Infinite = -1 }
        /// <summary>
        /// Passed as maxCount to DoReceivingAsdu to poll with no count limit.
        /// </summary>
        public const int InfiniteReceivingAsdu = -1;

        #endregion

        #region Приватные поля

        /// <summary>
        /// Framing, FCB handling, retries and the ACD/DFC status bits all live in this object; this
        /// class only reads Acd and Dfc after each session.
        /// </summary>
        private readonly TransportLayer _lowLevel = new TransportLayer();
        private readonly Logger _log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// When false, polling stops as soon as the station reports no pending class 1 data instead
        /// of moving on to class 2 queries.
        /// </summary>
        private bool _useDataOfClass2 = true;

        #endregion

        #region Конструктор

        public ApplicationLayer()
        {
            _lowLevel.OneByteAddress = true;
            _lowLevel.BroadcastAddress = BroadcastAddress;
            _lowLevel.FixedUserDataLength = 0;
            // Reset must be answered with Confirm; the loop below also allows the single-character
            // E5 reply for three functions, and Reset and SendAsdu accept E5 as success.
            _lowLevel.ReplyControl[(int)PrimaryFunction.Reset] = SecondaryFunctionFlags.Confirm;
            foreach (int functionCode in
                new[] { (int)PrimaryFunction.BroadcastReset, (int)PrimaryFunction.UserDataWithReply, (int)PrimaryFunction.Reset })
            {
                _lowLevel.ReplyControl[functionCode] |= SecondaryFunctionFlags.E5;
            }
            // Up to three attempts per frame, a 500 ms pause after a malformed reply, and a
            // LongBusyException once the DFC back-off in TransportLayer.TrySession has run out.
            _lowLevel.RetryCount = 3;
            _lowLevel.TimeoutAfterError = 500;
            _lowLevel.GenerateLongBusyException = true;
        }

        public bool UseDataOfClass2 { get { return _useDataOfClass2; } set { _useDataOfClass2 = value; } }
        /// <summary>
        /// Enables the rewrite of byte 8 for type 0x1D ASDUs in DoReceivingAsdu before they are
        /// parsed.
        /// </summary>
        public bool UseAbbSpacDeviceIndulgence { get; set; }

        /// <summary>
        /// Station address written into every non-broadcast frame; 255 is refused here before the
        /// transport layer applies its own range checks.
        /// </summary>
        public byte Address
        {
            get { return (byte) _lowLevel.Address; }
            set
            {
                if (value == BroadcastAddress)
                {
                    throw new ArgumentException("Групповой адрес 255, используемый для широковещательных посылок, " +
                        "не может быть задан в качестве адреса.");
                }
                _lowLevel.Address = value;
            }
        }

        #endregion

        #region Общие методы/свойства

        public ISerialIO SerialIO
        {
            get { return _lowLevel.SerialIO; }
            set { _lowLevel.SerialIO = value; }
        }

        /// <summary>
        /// Guard at the start of each session method; ReceiveAsdu reaches it through
        /// DoReceivingAsdu.
        /// </summary>
        private void NeedSerialIO()
        {
            if (_lowLevel.SerialIO == null)
            {
                throw new InvalidOperationException("Объект ввода-вывода не обнаружен." +
                    Environment.NewLine + "Свойство: SerialIO.");
            }
        }

        /// <summary>
        /// Runs one transport session and repeats it while the reply is NegativeAsk with Dfc set;
        /// the transport layer itself delays each repeat with its busy timer. An exception on the
        /// first attempt is logged and then becomes InvalidOperationException because response
        /// stays null, while an exception on a repeat makes the method return null, which callers
        /// treat as failure.
        /// </summary>
        private SecondaryFrameFT12 DoLowLevelSession(PrimaryFrameFT12 frame)
        {
            SecondaryFrameFT12 response = null;
            try
            {
                response = _lowLevel.DoSession(frame);
            }
            catch (Exception ex)
            {
                _log.Info(ex.Message);
            }
            if (response == null) throw new InvalidOperationException();

            while (response.Function == SecondaryFunction.NegativeAsk && _lowLevel.Dfc)
            {
                try
                {
                    response = _lowLevel.DoSession(frame);
                }
                catch (Exception)
                {
                    return null;
                }
                if (response == null) throw new InvalidOperationException();

            }
            return response;
        }

        #endregion

        #region Режим передачи

        /// <summary>
        /// light selects the addressed Reset function, otherwise BroadcastReset is sent. Success
        /// means a Confirm or E5 reply; a null reply or any exception yields false.
        /// </summary>
        public bool Reset(bool light)
        {
            NeedSerialIO();
            try
            {
                SecondaryFrameFT12 response = _lowLevel.DoSession(
                    new PrimaryFrameFT12(FrameFT12Type.Auto, light ? PrimaryFunction.Reset : PrimaryFunction.BroadcastReset, null, false));
                if (response == null) return false;
                return response.Function == SecondaryFunction.Confirm || response.Function == SecondaryFunction.E5;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True only for a LineStatus reply; a null reply or any exception yields false.
        /// </summary>
        public bool TestLine()
        {
            NeedSerialIO();
            try
            {
                SecondaryFrameFT12 response =
                    _lowLevel.DoSession(new PrimaryFrameFT12(FrameFT12Type.Auto, PrimaryFunction.QueryLineStatus, null, false));
                if (response == null) return false;
                return response.Function == SecondaryFunction.LineStatus;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The ASDU's common address must be this station's address or 255. With 255 the
        /// BroadcastUserData function and broadcast link address are used and any non-null reply
        /// counts as success; otherwise UserDataWithReply is sent and Confirm or E5 is required. A
        /// null reply or exception yields false.
        /// </summary>
        public bool SendAsdu(AlterableAsdu asdu)
        {
            NeedSerialIO();
            bool broadcast = asdu.Address == BroadcastAddress;
            if (!broadcast && asdu.Address != _lowLevel.Address)
            {
                throw new InvalidAsduException(string.Format(
                    "Неверное значение поля COMMON ADDRESS OF ASDU. Ожидается {0}.", _lowLevel.Address));
            }
            PrimaryFunction function = broadcast ? PrimaryFunction.BroadcastUserData : PrimaryFunction.UserDataWithReply;

            try
            {
                SecondaryFrameFT12 response = DoLowLevelSession(
                    new PrimaryFrameFT12(FrameFT12Type.Auto, function, asdu.GetBytes(), broadcast));
                if (response == null) return false;

                return broadcast || response.Function == SecondaryFunction.Confirm || response.Function == SecondaryFunction.E5;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Режим приема

        /// <summary>
        /// Raised for each ASDU polled by DoReceivingAsdu; a handler stops polling by throwing
        /// StopAsduReceivingException, and any other handler exception is wrapped into one.
        /// </summary>
        public event EventHandler<AsduEventArgs> AsduReceived;
        
        /// <summary>
        /// Calls every handler even if earlier ones throw: i is incremented before each call, so
        /// after a catch the outer loop resumes with the next handler. Only the first exception is
        /// kept and rethrown once all have run; e.g. with three handlers where the second throws,
        /// the third still runs and the second's exception is rethrown.
        /// </summary>
        private void OnAsduReceived(AsduEventArgs e)
        {
            if (AsduReceived == null) return;
            Delegate[] eveList = AsduReceived.GetInvocationList();
            StopAsduReceivingException toThrow = null;
            int i = 0;
            while (i < eveList.Length)
            {
                try
                {
                    do
                    {
                        ((EventHandler<AsduEventArgs>)eveList[i++])(this, e);
                    } while (i < eveList.Length);
                }
                catch (StopAsduReceivingException ex)
                {
                    if (toThrow == null) toThrow = ex;
                }
                catch (Exception ex)
                {
                    if (toThrow == null) toThrow = new StopAsduReceivingException(ex);
                }
            }
            if (toThrow != null) throw toThrow;
        }

        /// <summary>
        /// Polls the station starting with a class 1 query until maxCount ASDUs were delivered, a
        /// handler stops it, or no more data is pending. Returns true when it ended because nothing
        /// more was to be fetched, false when the count or a handler ended it while data may
        /// remain, and false at once for maxCount 0.
        /// </summary>
        public bool DoReceivingAsdu(int maxCount)
        {
            if (maxCount == 0) return false; // Если равно 0 выйти 

            NeedSerialIO();
            // Any negative value other than -1 is rejected.
            if (maxCount < InfiniteReceivingAsdu) // При -1 Бесконечный цикл
                throw new ArgumentOutOfRangeException("Параметр maxCount задан неверно.");

            int count = 0;
            PrimaryFunction function = PrimaryFunction.QueryDataClass1;
            // Set after a NoData reply that still had Acd set; the next NoData reply then ends the
            // loop, so a station that keeps flagging ACD without sending data cannot keep it
            // running.
            bool end1 = false;

            while (true)
            {
                SecondaryFrameFT12 response;
                // Locks the same object TransportLayer.DoSession locks per attempt; Monitor locks
                // are reentrant, and holding it here keeps the DFC repeats of one query together.
                lock (SerialIO)
                {
                    response = DoLowLevelSession(new PrimaryFrameFT12(FrameFT12Type.Auto, function, null, false));
                }
                if (response != null && response.Function == SecondaryFunction.UserData)
                {
					// не минусовое
					if (!(maxCount == InfiniteReceivingAsdu))
						count++;

                    PermanentAsdu asdu = IEC103BitConverter.ToAsdu(response.UserData);

                    // ABB SPAC 1x0: номер типа 0x1D, но фиксированное поле со списком объектов информации 0x03
                    // вместо 0x11 для типичного значимого количества объектов, что противоречит протоколу.
                    if (UseAbbSpacDeviceIndulgence)
                    if (response.UserData[0] == 0x1D)
                    {
                        List<byte> dataList = new List<byte>(response.UserData);
                        // Byte 8 is recomputed from the user data length at 3 bytes per item after
                        // the first 11 bytes, e.g. 20 bytes give (20 - 11) / 3 = 3; a copy of the
                        // bytes is edited and parsed again.
                        dataList[8] = (byte)((response.UserData.Count - 11) / 3);
                        asdu = IEC103BitConverter.ToAsdu(dataList);
                    }

                    // An ASDU for another station aborts polling, with both addresses stored in
                    // the exception's Data dictionary.
                    if (asdu.Address != _lowLevel.Address)
                    {
                        Exception ex = new InvalidAsduException("Принят блок данных с некорректным значением поля COMMON ADDRESS OF ASDU.");
                        ex.Data.Add("Поле COMMON ADDRESS OF ASDU принятого блока данных", asdu.Address);
                        ex.Data.Add("Ожидаемое значение поля COMMON ADDRESS OF ASDU", _lowLevel.Address);
                        throw ex;
                    }

                    bool end;
                    try
                    {
                        OnAsduReceived(new AsduEventArgs(asdu));
                        // With -1 the count stays 0, so only a handler or the station's status can
                        // end the loop.
                        end = maxCount != InfiniteReceivingAsdu && count >= maxCount;
                    }
                    catch (StopAsduReceivingException ex)
                    {
						// A wrapped handler failure is rethrown as its original exception; a bare
						// StopAsduReceivingException just ends polling.
						if (ex.InnerException != null) throw ex.InnerException;
                        end = true;
                    }

                    // Ends early when no class 1 data is flagged and class 2 polling is off; this
                    // is the only case where this branch returns true.
                    bool end2 = (!_lowLevel.Acd && !_useDataOfClass2);
                    if (end || end2)
                    {
                        return end2;
                    }

                    // A set Acd means class 1 data is waiting, so it takes priority over class 2.
                    function = _lowLevel.Acd ? PrimaryFunction.QueryDataClass1 : PrimaryFunction.QueryDataClass2;
                }
                else if (response != null && response.Function == SecondaryFunction.NoDataAsk)
                {
                    // A NoData reply ends the cycle when no class 1 data is flagged and either
                    // class 2 is off or this reply answered a class 2 query.
                    bool end2 = !_lowLevel.Acd && (!_useDataOfClass2 || function == PrimaryFunction.QueryDataClass2);
                    if (end2 || end1)
                    {
                        return true;
                    }

                    if (_lowLevel.Acd)
                    {
                        end1 = true;
                        function = PrimaryFunction.QueryDataClass1;
                    }
                    else
                    {
                        function = PrimaryFunction.QueryDataClass2;
                    }
                }
                else
                {
                    // Any other reply function, or a null reply from a failed DFC repeat, aborts
                    // polling.
                    throw new InvalidOperationException("Фатальная ошибка при приеме блоков данных.");
                }
            }
        }

        /// <summary>
        /// Returns the first polled ASDU the filter accepts, or null after the timeout. The
        /// temporary handler only stores the latest ASDU; each pass polls at most one, tests it and
        /// discards it if rejected. porosity is the pause in ms after a pass in which
        /// DoReceivingAsdu returned false. Polling exceptions are swallowed and polling resumes
        /// until the deadline, and the handler is removed in finally on every exit. A null filter
        /// rejects everything, so the call then ends only by timeout, never with Infinite.
        /// </summary>
        public PermanentAsdu ReceiveAsdu(Timeout timeout, int porosity, PermanentAsduFilter filter)
        {
            if (timeout < Timeout.Infinite)
                throw new ArgumentOutOfRangeException("Аргумент timeout имеет недопустимое значение.");
            if (porosity < 0)
                throw new ArgumentOutOfRangeException("Аргумент porosity имеет недопустимое значение.");

            int startTime = Environment.TickCount;
            PermanentAsdu asdu = null;
            EventHandler<AsduEventArgs> cb = (sender, e) => { asdu = e.Asdu; };
            AsduReceived += cb;
            try
            {
                while (true)
                {
                    bool delay;
                    try
                    {
                        while (true)
                        {
                            delay = DoReceivingAsdu(1);
                            if (asdu != null)
                            {
                                if (filter != null && filter(asdu)) return asdu;
                                asdu = null;
                            }
                            if (timeout != Timeout.Infinite &&
                                Environment.TickCount - startTime > (int)timeout)
                            {
                                return null;
                            }
                            if (!delay) Thread.Sleep(porosity);
                        }
                    }
                    catch
                    {
                        if (timeout != Timeout.Infinite &&
                            Environment.TickCount - startTime > (int)timeout)
                        {
                            return null;
                        }
                    }
                }
            }
            finally
            {
                AsduReceived-= cb;
            }
        }

        public PermanentAsdu ReceiveAsdu(Timeout timeout, PermanentAsduFilter filter)
        {
            // The pause is a hundredth of the timeout, e.g. Normal (500 ms) gives 5 ms between
            // polls; Infinite gives 1 ms.
            return ReceiveAsdu(timeout, timeout == Timeout.Infinite ? 1 : ((int)timeout / 100), filter);
        }

        #endregion
    }
}
