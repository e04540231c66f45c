/*
 * Drives the IEC 103 disturbance-data dialogue with a device over an ApplicationLayer. It can list
 * recorded faults, download one fault as an Oscillogram, or select a fault and acknowledge it
 * without downloading. A download runs in fixed steps: list, select, request data, optionally
 * receive tags, then receive analog channels one at a time with an acknowledgement after each. A
 * LoadOscillogramState object carries the line, the reusable order and acknowledgement ASDUs, and
 * the last received ASDU between the steps. The type of that last ASDU decides which step comes
 * next.
 */
using NLog;
using System;
using System.Collections.ObjectModel;
using Melrevio.IEC103.IO.AuxClasses;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor
{
    static class OscillogramLoader
    {
        /// <summary>
        /// Shared state for one download. Response always holds the last ASDU received and is read
        /// by the next step. Order and Ack are reused for every request, so their fault number is
        /// set once and the steps change only OrderType and ChannelNumber.
        /// </summary>
        private class LoadOscillogramState
        {
            public readonly ApplicationLayer             Line;
            public readonly Progress                     Progress;
            public readonly ApplicationLayer.Timeout     WaitTimeout;

            public Oscillogram.AnalogChannel             Channel;
            /// <summary>
            /// Stays at -1 until SelectionOfFault copies the channel count announced by the device.
            /// </summary>
            public int                                   ChannelsCount = -1;
            public Oscillogram                           Oscillogram;
            public PermanentAsdu                         Response;

            public readonly AsduOfAckForDisturbanceDataTransm Ack   = new AsduOfAckForDisturbanceDataTransm();
            public readonly AsduOfOrderForDisturbDataTransm   Order = new AsduOfOrderForDisturbDataTransm();

            public LoadOscillogramState(ApplicationLayer line, float timeoutRate, Progress progress)
            {
                Line        = line;
                // The wait used for data replies is timeoutRate times 20000, rounded. The allowed
                // rates of 0.1 to 10 give values from 2000 to 200000.
                WaitTimeout = (ApplicationLayer.Timeout) Math.Round(timeoutRate * 20000);
                Progress    = progress;
                Order.Address   = line.Address;
                Ack.Address     = line.Address;
            }
        }

        private static readonly Logger Log = LogManager.GetCurrentClassLogger();


        /// <summary>
        /// Sends a single list request and returns the list the device reports, however many
        /// entries it has. A missing reply throws OscillogramException.
        /// </summary>
        public static ReadOnlyCollection<DisturbanceInfo> Get8LastOscillograms(ApplicationLayer line)
        {
            if (line == null) throw new ArgumentNullException("Аргумент line равен null.");

            var order = new AsduOfOrderForDisturbDataTransm
            {
                Address   = line.Address,
                OrderType = TypeOfOrder.RequestForListOfRecordedDisturbances
            };
            line.SendAsdu(order);

           var response = line.ReceiveAsdu(ApplicationLayer.Timeout.Long, asdu => asdu is AsduOfListOfRecorderedDisturbances);
            if (response == null)
            {
                throw new OscillogramException("Запрос списка записанных осциллограмм оказался неуспешным.");
            }

            return ((AsduOfListOfRecorderedDisturbances) response).Disturbances;
        }

        /// <summary>
        /// faultNumber -1 means the first entry in the device's list. The result is null only when
        /// that list is empty and faultNumber is -1. timeoutRate must lie between 0.1 and 10.
        /// </summary>
        public static Oscillogram LoadOscillogram(ApplicationLayer line, float timeoutRate, Progress progress, int faultNumber)
        {
            if (line == null) throw new ArgumentNullException("Аргумент line равен null.");
            if (timeoutRate < 0.1f || timeoutRate > 10) throw new ArgumentOutOfRangeException("Аргумент timeoutRate задан неверно.");

            var state = new LoadOscillogramState(line, timeoutRate, progress);

            if (state.Progress != null) state.Progress.Set("Загрузка осциллограммы...");

            if (!RequestForListOfRecordedDisturbances(state, faultNumber))
                return null;

            // This step runs outside the try block, so a failed selection propagates without the
            // negative acknowledgement sent by the catch below.
            SelectionOfFault(state);
            try
            {
                RequestForDisturbanceData(state);

                if (state.Response is AsduOfReadyForTransmissionOfTags)
                {
                    if (state.Progress != null) state.Progress.Block(0.3);
                    try
                    {
                        RequestForTags(state);
                    }
                    finally
                    {
                        if (state.Progress != null) state.Progress.Unblock();
                    }

                    // RequestForTags returns only once Response is an end-of-transmission ASDU, so
                    // this cast holds. The tags are acknowledged only when the end was without
                    // abortion.
                    if (((AsduOfEndOfTransmission)state.Response).OrderType == TypeOfOrder.EndOfTagsWithoutAbortion)
                        TagsTransmittedSuccessfully(state);
                }

                while (state.Response is AsduOfReadyForTransmOfChannel)
                {
                    OnAsduOfReadyForTransmOfChannel(state);

                    // The value passed grows with each channel loaded. With 4 channels, the first
                    // channel gives 0.3 + 0.7 × 1/4 = 0.475 and the last gives 1.0.
                    if (state.Progress != null) state.Progress.Block(0.3 + 0.7 * state.Oscillogram.AnalogChannels.Count / state.ChannelsCount);
                    try
                    {
                        RequestForChannel(state);
                    }
                    finally
                    {
                        if (state.Progress != null) state.Progress.Unblock();
                    }

                    // After the last announced channel the loop stops without a per-channel
                    // acknowledgement. The final acknowledgement after the loop covers it.
                    if (state.Oscillogram.AnalogChannels.Count == state.ChannelsCount)
                        break;

                    // Any other channel must end without abortion before it is acknowledged.
                    // ChannelTransmittedSuccessfully then waits for the next ready-for-channel
                    // ASDU, which keeps the loop going.
                    var channelEnd = state.Response as AsduOfEndOfTransmission;
                    if (channelEnd == null ||
                        channelEnd.OrderType != TypeOfOrder.EndOfChannelWithoutAbortion &&
                        channelEnd.OrderType != TypeOfOrder.EndOfDisturbanceWithoutAbortion)
                    {
                        throw new OscillogramException("Загрузка осциллограммы завершена с ошибкой.");
                    }

                    ChannelTransmittedSuccessfully(state);
                }

                // Completion needs an end without abortion and exactly the announced number of
                // channels. A record with zero channels passes with an empty channel list.
                var end = state.Response as AsduOfEndOfTransmission;
                if (!(end != null &&
                    (end.OrderType == TypeOfOrder.EndOfDisturbanceWithoutAbortion ||
                    end.OrderType == TypeOfOrder.EndOfChannelWithoutAbortion) &&
                    state.Oscillogram.AnalogChannels.Count == state.ChannelsCount))
                {
                    throw new OscillogramException("Загрузка осциллограммы завершена с ошибкой.");
                }

                state.Ack.OrderType = state.ChannelsCount == 0 ? TypeOfOrder.TagsTransmittedSuccessfully : TypeOfOrder.ChannelTransmittedSuccessfully;
                state.Line.SendAsdu(state.Ack);

                return state.Oscillogram;
            }
            catch
            {
                // Any failure inside the try tells the device the transfer failed. A failure to
                // send that notice is only logged, so the original exception is the one rethrown.
                state.Ack.OrderType = TypeOfOrder.DisturbTransmittedNotSuccessfully;
                try
                {
                    state.Line.SendAsdu(state.Ack);
                }
                catch (Exception ex)
                {
                    Log.Info(ex.Message);
                }

                throw;
            }
        }
        /// <summary>
        /// Returns false only for an empty list with faultNumber -1. An empty list with a specific
        /// number, or a number not in the list, throws. It creates state.Oscillogram from the
        /// chosen entry and stamps its fault number on both Order and Ack for all later steps.
        /// </summary>
        private static bool RequestForListOfRecordedDisturbances(LoadOscillogramState state, int faultNumber)
        {
            state.Order.OrderType = TypeOfOrder.RequestForListOfRecordedDisturbances;
            state.Line.SendAsdu(state.Order);
            state.Response = state.Line.ReceiveAsdu(ApplicationLayer.Timeout.Long, asdu => asdu is AsduOfListOfRecorderedDisturbances);
            if (state.Response == null)
            {
                throw new OscillogramException("Запрос списка записанных осциллограмм оказался неуспешным.");
            }

            var disturbances = ((AsduOfListOfRecorderedDisturbances) state.Response).Disturbances;
            if (disturbances.Count == 0)
            {
                if (faultNumber != -1)
                {
                    throw new OscillogramException("Запрошенная осциллограмма отсутствует.");
                }
                return false;
            }

            DisturbanceInfo info = new DisturbanceInfo();
            if (faultNumber == -1)
            {
                // The first entry in the device's list is taken as the default record.
                info = disturbances[0];
            }
            else
            {
                bool found = false;
                foreach (var item in disturbances)
                {
                    if (item.FaultNumber == faultNumber)
                    {
                        info = item;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    throw new OscillogramException("Запрошенная осциллограмма не найдена или не может быть загружена.");
                }
            }
            state.Oscillogram = new Oscillogram
            {
                Number           = info.FaultNumber,
                DateTime         = info.DateTime,
                DateTimeIsInvalid = info.TimeIsInvalid,
                Trip             = info.Trip,
                TestMode         = info.TestMode,
                InitByProtection = info.InitByProtection

            };
            state.Order.FaultNumber = info.FaultNumber;
            state.Ack.FaultNumber   = info.FaultNumber;
            return true;
        }

        private static void SelectionOfFault(LoadOscillogramState state)
        {
            state.Order.OrderType = TypeOfOrder.SelectionOfFault;
            state.Line.SendAsdu(state.Order);
            // Only a ready-for-disturbance-data ASDU carrying the selected fault number is
            // accepted. Other ASDUs are left to the predicate filter in ReceiveAsdu.
            state.Response = state.Line.ReceiveAsdu(ApplicationLayer.Timeout.Long,
                                    asdu => asdu is AsduOfReadyForTransmOfDisturbData && ((AsduOfReadyForTransmOfDisturbData) asdu).FaultNumber == state.Oscillogram.Number);
            if (state.Response == null)
            {
                throw new OscillogramException("Выбор осциллограммы для загрузки оказался неуспешным.");
            }

            var response = (AsduOfReadyForTransmOfDisturbData) state.Response;
            state.Oscillogram.NumberOfGridFaults    = response.NumberOfGridFaults;
            state.Oscillogram.PointsCount           = response.ChannelLength;
            state.Oscillogram.IntervalMicroseconds  = response.Interval;
            state.Oscillogram.TriggerTime           = response.Time;
            state.Oscillogram.TriggerTimeIsInvalid  = response.TimeIsInvalid;
            // This announced count is what the channel loop in LoadOscillogram checks against.
            state.ChannelsCount                     = response.ChannelsCount;
        }
        private static void RequestForDisturbanceData(LoadOscillogramState state)
        {
            state.Order.OrderType = TypeOfOrder.RequestForDisturbanceData;
            state.Line.SendAsdu(state.Order);
            // Uses the scaled WaitTimeout rather than a fixed one. Any of three replies for this
            // fault is accepted: ready for tags, ready for a channel, or end of transmission. The
            // caller branches on which one arrives.
            state.Response = state.Line.ReceiveAsdu(
                state.WaitTimeout,
                asdu => asdu is AsduOfReadyForTransmissionOfTags &&
                    ((AsduOfReadyForTransmissionOfTags) asdu).FaultNumber == state.Oscillogram.Number ||
                    asdu is AsduOfReadyForTransmOfChannel &&
                    ((AsduOfReadyForTransmOfChannel) asdu).FaultNumber == state.Oscillogram.Number ||
                    asdu is AsduOfEndOfTransmission && ((AsduOfEndOfTransmission)asdu).FaultNumber == state.Oscillogram.Number);
            if (state.Response == null)
            {
                throw new OscillogramException("Запрос данных осциллограммы оказался неуспешным.");
            }
        }

        private static void RequestForTags(LoadOscillogramState state)
        {
            if (state.Progress != null) state.Progress.Set("Загрузка дискретной части осциллограммы...");
            state.Order.OrderType = TypeOfOrder.RequestForTags;
            state.Line.SendAsdu(state.Order);

            // Collects tag ASDUs until any end-of-transmission for this fault arrives. The end's
            // OrderType is left for the caller to judge.
            while (true)
            {
                state.Response = state.Line.ReceiveAsdu(state.WaitTimeout,
                                        asdu => asdu is AsduOfTransmissionOfTags && ((AsduOfTransmissionOfTags) asdu).FaultNumber == state.Oscillogram.Number ||
                                            asdu is AsduOfEndOfTransmission && ((AsduOfEndOfTransmission) asdu).FaultNumber == state.Oscillogram.Number);
                if (state.Response == null)
                {
                    throw new OscillogramException("При передаче дискретной части осциллограммы была прервана связь.");
                }

                var end = state.Response as AsduOfEndOfTransmission;
                if (end != null)
                    return;

                var response = (AsduOfTransmissionOfTags) state.Response;
                foreach (var item in response.Items)
                {
                    // Every tag item in one ASDU shares that ASDU's Position as its sample offset.
                    var point = new Oscillogram.DiscretePoint
                    {
                        Offset  = response.Position,
                        Fun     = item.Fun,
                        Inf     = item.Inf,
                        Value   = item.Value
                    };
                    state.Oscillogram.DiscretePoints.Add(point);
                }
                if (state.Progress != null) state.Progress.Set(response.Position, state.Oscillogram.PointsCount);
            }
        }

        private static void TagsTransmittedSuccessfully(LoadOscillogramState state)
        {
            state.Ack.OrderType = TypeOfOrder.TagsTransmittedSuccessfully;
            state.Line.SendAsdu(state.Ack);
            // After the tag acknowledgement, the next reply is either the first channel or the end
            // of transmission, waited for with the Normal timeout.
            state.Response = state.Line.ReceiveAsdu(ApplicationLayer.Timeout.Normal,
                                    asdu => asdu is AsduOfReadyForTransmOfChannel && ((AsduOfReadyForTransmOfChannel) asdu).FaultNumber == state.Oscillogram.Number ||
                                        asdu is AsduOfEndOfTransmission && ((AsduOfEndOfTransmission) asdu).FaultNumber == state.Oscillogram.Number);
            if (state.Response == null)
            {
                throw new OscillogramException("Передача данных осциллограммы прекратилась после подтверждения приема дискретной составляющей.");
            }
        }

        private static void OnAsduOfReadyForTransmOfChannel(LoadOscillogramState state)
        {
            var response = (AsduOfReadyForTransmOfChannel) state.Response;
            // The channel is added to the oscillogram before its samples arrive, and
            // Order.ChannelNumber is set so the next request asks for this channel.
            state.Channel = new Oscillogram.AnalogChannel
            {
                Number              = response.ChannelNumber,
                RatedPrimaryValue   = response.RatedPrimaryValue,
                RatedSecondaryValue = response.RatedSecondaryValue,
                ReferenceFactor     = response.ReferenceFactor
            };
            state.Oscillogram.AnalogChannels.Add(state.Channel);
            state.Order.ChannelNumber = response.ChannelNumber;
        }

        private static void RequestForChannel(LoadOscillogramState state)
        {
            if (state.Progress != null) state.Progress.Set(string.Format(Properties.Resources.AnalogChannel_Load, state.Channel.Number));
            state.Order.OrderType = TypeOfOrder.RequestForChannel;
            state.Line.SendAsdu(state.Order);

            while (true)
            {
                state.Response = state.Line.ReceiveAsdu(ApplicationLayer.Timeout.Long,
                                        asdu => asdu is AsduOfTransmissionOfDisturbValues && ((AsduOfTransmissionOfDisturbValues) asdu).FaultNumber == state.Oscillogram.Number ||
                                            asdu is AsduOfEndOfTransmission && ((AsduOfEndOfTransmission) asdu).FaultNumber == state.Oscillogram.Number);
                if (state.Response == null)
                {
                    throw new OscillogramException(string.Format("При загрузке аналогового канала {0} связь была прервана.", state.Channel.Number));
                }

                var end = state.Response as AsduOfEndOfTransmission;
                if (end != null)
                {
                    // A normal end is accepted only when the channel holds exactly PointsCount
                    // samples. An end with abortion returns here and is rejected by the caller.
                    if ((end.OrderType == TypeOfOrder.EndOfChannelWithoutAbortion ||
                        end.OrderType == TypeOfOrder.EndOfDisturbanceWithoutAbortion) &&
                        state.Channel.Points.Count != state.Oscillogram.PointsCount)
                    {
                        throw new OscillogramException(string.Format("Количество отсчетов переданного канала {0} не соответствует продекларированному вначале.", state.Channel.Number));
                    }
                    return;
                }

                var response = (AsduOfTransmissionOfDisturbValues) state.Response;
                // Each block must continue where the previous one stopped. After two blocks of 25
                // values, the next must have Offset 50, or data is considered lost.
                if (response.ChannelNumber != state.Channel.Number ||
                    response.Offset != state.Channel.Points.Count)
                {
                    throw new OscillogramException(string.Format("При передаче осциллограммы канала {0} некоторые данные были утеряны.", state.Channel.Number));
                }

                // Raw and scaled values are appended in step, so RawPoints and Points keep the
                // same length. RawValues must hold at least as many entries as Values.
                for (var i = 0; i < response.Values.Count; i++)
                {
                    state.Channel.RawPoints.Add(response.RawValues[i]);
                    state.Channel.Points.Add(response.Values[i]);
                }

                if (state.Progress != null) state.Progress.Set(state.Channel.Points.Count, state.Oscillogram.PointsCount);
            }
        }

        private static void ChannelTransmittedSuccessfully(LoadOscillogramState state)
        {
            state.Ack.OrderType = TypeOfOrder.ChannelTransmittedSuccessfully;
            state.Line.SendAsdu(state.Ack);
            // Only a ready-for-channel ASDU is accepted after a channel acknowledgement, because
            // the caller has already handled the last channel before reaching this point.
            state.Response = state.Line.ReceiveAsdu(ApplicationLayer.Timeout.Normal,
                                                    asdu => asdu is AsduOfReadyForTransmOfChannel && ((AsduOfReadyForTransmOfChannel) asdu).FaultNumber == state.Oscillogram.Number);
            if (state.Response == null)
            {
                throw new OscillogramException("Передача данных осциллограммы прекратилась после подтверждения приема аналогового канала.");
            }
        }

        /// <summary>
        /// Runs the list and selection steps for the given fault. It then sends a
        /// successful-transfer acknowledgement for it without requesting any data. The list reply
        /// is only checked for presence, not searched for faultNumber.
        /// </summary>
        public static void DeleteOscillogram(ApplicationLayer line, ushort faultNumber)
        {
            if (line == null) throw new ArgumentNullException("Аргумент line равен null.");

            var order = new AsduOfOrderForDisturbDataTransm
            {
                Address = line.Address,
                OrderType = TypeOfOrder.RequestForListOfRecordedDisturbances
            };
            line.SendAsdu(order);

            var response = line.ReceiveAsdu(ApplicationLayer.Timeout.Long, asdu => asdu is AsduOfListOfRecorderedDisturbances);
            if (response == null)
                throw new OscillogramException("Ответ на запрос списка осциллограмм не пришел.");

            order.FaultNumber = faultNumber;
            order.OrderType = TypeOfOrder.SelectionOfFault;
            line.SendAsdu(order);

            response = line.ReceiveAsdu(ApplicationLayer.Timeout.Long,
                                    asdu => asdu is AsduOfReadyForTransmOfDisturbData && ((AsduOfReadyForTransmOfDisturbData) asdu).FaultNumber == faultNumber);
            if (response == null)
                throw new OscillogramException("Выбор удаляемой осциллограммы не произведен.");

            var ack = new AsduOfAckForDisturbanceDataTransm
            {
                Address = line.Address,
                OrderType = TypeOfOrder.DisturbTransmittedSuccessfully,
                FaultNumber = faultNumber
            };
            line.SendAsdu(ack);
        }
    }
}
