/*
 * Reads one numbered file from a device over an ApplicationLayer link as a fixed exchange of raw
 * ASDUs. LoadFile runs SelectFile, CallFile and CallSection in that order on one shared
 * LoadFileState, then sends an acknowledgment whose last byte reports success or failure. Each
 * step cuts the reusable query back to its two file-number bytes, appends two bytes of its own,
 * sends it and waits for a reply that echoes the file number. SelectFile learns the file length,
 * the later steps check against it, and CallSection gathers the bytes that LoadFile returns.
 */
using System;
using System.Collections.Generic;
using NLog;
using Melrevio.IEC103.IO.AuxClasses;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor
{
    internal static class FileLoader
    {
        private static readonly NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Per-call state shared by every step: the reusable query, the last matched reply, the
        /// declared length and the bytes gathered so far.
        /// </summary>
        private class LoadFileState
        {
            public readonly FileNumber FileId;
            public readonly ApplicationLayer Line;
            public readonly Progress Progress;
            public readonly RawAlterableAsdu Query;
            public UnknownPermanentAsdu Response;
            public readonly List<byte> FileContent = new List<byte>();
            /// <summary>
            /// Stays -1 until SelectFile stores the length the device declares.
            /// </summary>
            public int FileLength = -1;

            public LoadFileState(FileNumber fileId, ApplicationLayer line, Progress progress)
            {
                FileId = fileId;
                Line = line;
                Progress = progress;
                Query = new RawAlterableAsdu();
                Query.RawStructure = 1;
                Query.CauseOfTransmission = 113;
                Query.Address = line.Address;
                Query.Fun = 0;
                Query.Inf = 0;
                // The file number goes in as two bytes, low byte first, and ReceiveResponse
                // expects replies to echo them in that order; for example, file 0x0203 is sent as
                // 0x03, 0x02.
                Query.BinaryContent.Add((byte) fileId);
                Query.BinaryContent.Add((byte) ((ushort) fileId >> 8));
            }

            /// <summary>
            /// Removes everything after the first two bytes, so each step appends its own bytes to
            /// a query that still starts with the file number.
            /// </summary>
            public void ResetQuery()
            {
                for (var i = Query.BinaryContent.Count - 1; i >= 2; i--)
                    Query.BinaryContent.RemoveAt(i);
            }
        }

        /// <summary>
        /// Returns the whole file or throws. A failed SelectFile throws before any acknowledgment
        /// is sent, while a failure in CallFile or CallSection sends a negative acknowledgment and
        /// then rethrows the original exception.
        /// </summary>
        public static byte[] LoadFile(FileNumber fileId, ApplicationLayer line, Progress progress)
        {
            if (line == null) throw new ArgumentNullException("Аргумент line равен null.");
            var state = new LoadFileState(fileId, line, progress);
            if (state.Progress != null) state.Progress.Set("Загрузка файла...");
            SelectFile(state);
            try
            {
                CallFile(state);
                CallSection(state);
            }
            catch
            {
                // A failure to send the negative acknowledgment is only logged, so it does not
                // replace the original error.
                try
                {
                    AckFileTransmitted(state, false);
                }
                catch (Exception ex)
                {
                    Log.Info(ex.Message);
                }
                throw;
            }
            // The content is still returned if the positive acknowledgment cannot be sent.
            try
            {
                AckFileTransmitted(state, true);
            }
            catch (Exception ex)
            {
                Log.Info(ex.Message);
            }
            return state.FileContent.ToArray();
        }

        private static void ReceiveResponse(LoadFileState state, byte rawTypeA, byte rawTypeB)
        {
            // Accepts only an UnknownPermanentAsdu of one of the two raw types, in SequenceOf1
            // structure, whose first two content bytes equal the file number, low byte then high
            // byte.
            var filter = new PermanentAsduFilter(
                (asdu =>
                 asdu is UnknownPermanentAsdu &&
                 ((((UnknownPermanentAsdu) asdu).RawType == rawTypeA) ||
                  (((UnknownPermanentAsdu) asdu).RawType == rawTypeB)) &&
                 (((UnknownPermanentAsdu) asdu).Structure == StructureQualifier.SequenceOf1) &&
                 (((UnknownPermanentAsdu) asdu).BinaryContent.Count >= 2) &&
                 (((UnknownPermanentAsdu) asdu).BinaryContent[0] == (byte) state.FileId) &&
                 (((UnknownPermanentAsdu) asdu).BinaryContent[1] == (byte) ((ushort) state.FileId >> 8)))
                );

            // The cast relies on the filter admitting only UnknownPermanentAsdu; callers treat a
            // null result as a failed step.
            state.Response =
                (UnknownPermanentAsdu) state.Line.ReceiveAsdu(ApplicationLayer.Timeout.Normal, filter);
        }

        private static void ReceiveResponse(LoadFileState state, byte rawType)
        {
            ReceiveResponse(state, rawType, rawType);
        }

        /// <summary>
        /// Sends raw type 122 with trailing bytes 1, 1 and expects raw type 120 with six content
        /// bytes: the echoed file number, a three-byte length with the low byte first, and a status
        /// byte that must be 0.
        /// </summary>
        private static void SelectFile(LoadFileState state)
        {
            state.ResetQuery();
            state.Query.RawType = 122;
            state.Query.BinaryContent.Add(1);
            state.Query.BinaryContent.Add(1);
            state.Line.SendAsdu(state.Query);
            ReceiveResponse(state, 120);
            if ((state.Response == null) || (state.Response.BinaryContent.Count != 6) ||
                (state.Response.BinaryContent[5] != 0))
            {
                throw new FileException("Операция выбора файла была неуспешной.");
            }
            // Example: bytes at indexes 2 to 4 of 0x10, 0x27, 0x00 give 0x10 + 0x27*256 = 10000;
            // the largest length is 16777215.
            state.FileLength = state.Response.BinaryContent[2] +
                               (state.Response.BinaryContent[3] << 8) +
                               (state.Response.BinaryContent[4] << 16);
            // Capacity is reserved up front, and CallSection refuses content that would grow past
            // this length.
            state.FileContent.Capacity = state.FileLength;
        }

        /// <summary>
        /// Sends raw type 122 with trailing bytes 1, 2 and expects raw type 121 with seven bytes:
        /// the file number, a 1, the same three-byte length SelectFile stored, and a final 0. This
        /// step must run after SelectFile because it compares against FileLength.
        /// </summary>
        private static void CallFile(LoadFileState state)
        {
            state.ResetQuery();
            state.Query.RawType = 122;
            state.Query.BinaryContent.Add(1);
            state.Query.BinaryContent.Add(2);
            state.Line.SendAsdu(state.Query);
            ReceiveResponse(state, 121);
            if (state.Response == null || state.Response.BinaryContent.Count != 7 ||
                state.Response.BinaryContent[2] != 1 ||
                state.Response.BinaryContent[3] != (byte) state.FileLength ||
                state.Response.BinaryContent[4] != (byte) (state.FileLength >> 8) ||
                state.Response.BinaryContent[5] != (byte) (state.FileLength >> 16) ||
                state.Response.BinaryContent[6] != 0)
            {
                throw new FileException("Операция запроса файла была неуспешной.");
            }
        }

        /// <summary>
        /// Sends raw type 122 with trailing bytes 1, 6 once, then reads replies until raw type 123
        /// ends the transfer. Each raw type 125 reply holds a byte count n at index 3 followed by
        /// exactly n data bytes, which are appended in the order they arrive.
        /// </summary>
        private static void CallSection(LoadFileState state)
        {
            state.ResetQuery();
            state.Query.RawType = 122;
            state.Query.BinaryContent.Add(1);
            state.Query.BinaryContent.Add(6);
            state.Line.SendAsdu(state.Query);
            while (true)
            {
                ReceiveResponse(state, 125, 123);
                if (state.Response == null || state.Response.BinaryContent.Count < 3 ||
                    state.Response.BinaryContent[2] != 1)
                {
                    throw new FileException("Операция запроса секции файла была неуспешной.");
                }
                if (state.Response.RawType == 125)
                {
                    // Example: a segment with eight content bytes must have 4 at index 3, and it
                    // adds the bytes at indexes 4 to 7.
                    if (state.Response.BinaryContent.Count < 4 ||
                        state.Response.BinaryContent[3] != state.Response.BinaryContent.Count - 4)
                    {
                        throw new FileException("Операция запроса секции файла была неуспешной.");
                    }
                    // Rejects a segment that would push the total past the length from SelectFile.
                    if (state.FileContent.Count + state.Response.BinaryContent[3] > state.FileLength)
                    {
                        throw new FileException("Принято больше данных, чем было продекларировано длиной файла.");
                    }
                    for (var i = 4; i < state.Response.BinaryContent.Count; i++)
                        state.FileContent.Add(state.Response.BinaryContent[i]);
                    if (state.Progress != null) state.Progress.Set(state.FileContent.Count, state.FileLength);
                }
                else
                {
                    // The end reply must be exactly four bytes with 1 at index 3, and the gathered
                    // bytes must equal the declared length, so a short transfer fails here instead
                    // of returning cut-off content.
                    if (state.Response.BinaryContent.Count != 4 || state.Response.BinaryContent[3] != 1)
                    {
                        throw new FileException("Завершение передачи секции файла было неуспешным.");
                    }
                    if (state.FileContent.Count != state.FileLength)
                        throw new FileException("Часть содержимого файла при передаче была утеряна.");
                    break;
                }
            }
        }

        /// <summary>
        /// Sends raw type 124 with trailing byte 1 and then 1 on success or 2 on failure; no reply
        /// is awaited.
        /// </summary>
        private static void AckFileTransmitted(LoadFileState state, bool success)
        {
            state.ResetQuery();
            state.Query.RawType = 124;
            state.Query.BinaryContent.Add(1);
            state.Query.BinaryContent.Add(success ? (byte)1 : (byte)2);
            state.Line.SendAsdu(state.Query);
        }
    }
}
