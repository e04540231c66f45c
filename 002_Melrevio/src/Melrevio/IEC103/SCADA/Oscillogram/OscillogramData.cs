/*
 * Holds a raw oscillogram file's bytes with its extension and timestamp, all fixed at
 * construction, plus a registrator ID that can be assigned afterwards.
 */
using System;

namespace Melrevio.IEC103.SCADA.Oscillogram
{
    /// <summary>
    /// Класс содержит непосредственно файл осциллограммы и его расширение
    /// </summary>
    [Serializable]
    public class OscillogramData
    {
        private readonly string _extenstion;
        private readonly byte[] _file;
        private readonly DateTime _timestamp;
        /// <summary>
        /// Zero until assigned through RegistratorID.
        /// </summary>
        private uint _registratorID;

        public OscillogramData(string extension, DateTime timestamp, byte[] file)
        {
            _extenstion = extension;
            _timestamp = timestamp;
            // Stores the caller's array reference, so later changes to that array show through
            // File.
            _file = file;
        }

        public uint RegistratorID
        {
            get { return _registratorID; }
            set { _registratorID = value; }
        }

        public string Extenstion
        {
            get { return _extenstion; }
        }

        public DateTime Timestamp
        {
            get { return _timestamp; }
        }

        public byte[] File
        {
            get { return _file; }
        }
    }
}
