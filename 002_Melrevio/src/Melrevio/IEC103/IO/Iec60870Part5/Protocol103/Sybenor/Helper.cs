/*
 * Public static entry points that pass each call unchanged to FileLoader, OscillogramLoader or
 * OscillogramConverter, so callers need no access to those internal types.
 */
using System.Collections.ObjectModel;
using Melrevio.IEC103.IO.AuxClasses;
using Pelvivik.Oscill.Parser.Comtrade;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103.Sybenor
{
    public static class Helper
    {
        public static byte[] LoadFile(FileNumber fileId, ApplicationLayer line, Progress progress)
        {
            return FileLoader.LoadFile(fileId, line, progress);
        }

        public static ReadOnlyCollection<DisturbanceInfo> Get8LastOscillograms(ApplicationLayer line)
        {
            return OscillogramLoader.Get8LastOscillograms(line);
        }

        public static Oscillogram LoadLastOscillogram(
            ApplicationLayer line, float timeoutRate, Progress progress)
        {
            // Passes -1 in the place where LoadOscillogram passes the caller's record number.
            return OscillogramLoader.LoadOscillogram(line, timeoutRate, progress, -1);
        }

        public static Oscillogram LoadOscillogram(
            ApplicationLayer line, float timeoutRate, Progress progress, ushort number)
        {
            return OscillogramLoader.LoadOscillogram(line, timeoutRate, progress, number);
        }

        public static void DeleteOscillogram(ApplicationLayer line, ushort number)
        {
            OscillogramLoader.DeleteOscillogram(line, number);
        }

        public static void DeleteOscillogram(ApplicationLayer line, Oscillogram oscillogram)
        {
            // Deletes by the number stored in the oscillogram; a null oscillogram throws
            // NullReferenceException before anything is sent.
            OscillogramLoader.DeleteOscillogram(line, oscillogram.Number);
        }

        /// <summary>
        /// Passes the oscillogram to OscillogramConverter unchanged, together with the naming,
        /// channel-description and prefault-time arguments.
        /// </summary>
        public static Comtrade99Oscillogram ConvertToComtradeOscillogram(
            Oscillogram oscillogram, string stationName, uint registratorID,
            AnalogChannelInfo[] analogChannelsInfo, DiscreteChannelInfo[] discreteChannelsInfo,
            float prefaultTime)
        {
            return OscillogramConverter.ConvertToComtradeOscillogram(
                oscillogram, stationName, registratorID,
                analogChannelsInfo, discreteChannelsInfo, prefaultTime);
        }
    }
}
