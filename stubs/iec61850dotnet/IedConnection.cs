// Stand-in for the IEC 61850 client library (iec61850dotnet), not served: the members the Gate
// calls. Connect opens the TCP connection to the server (port 102) for real; this stand-in
// speaks no MMS, so each service request fails with an IedConnectionException, as a request to
// a server that does not answer does in the library.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using IEC61850.Common;

namespace IEC61850.Common
{
    public enum FunctionalConstraint
    {
        ST = 0, MX = 1, SP = 2, SV = 3, CF = 4, DC = 5, SG = 6, SE = 7, SR = 8, OR = 9, BL = 10,
        EX = 11, CO = 12, US = 13, MS = 14, RP = 15, BR = 16, LG = 17, GO = 18, ALL = 99, NONE = -1
    }

    public enum ACSIClass
    {
        ACSI_CLASS_DATA_OBJECT, ACSI_CLASS_DATA_SET, ACSI_CLASS_BRCB, ACSI_CLASS_URCB,
        ACSI_CLASS_LCB, ACSI_CLASS_LOG, ACSI_CLASS_SGCB, ACSI_CLASS_GoCB, ACSI_CLASS_GsCB,
        ACSI_CLASS_MSVCB, ACSI_CLASS_USVCB
    }

    public enum MmsType
    {
        MMS_ARRAY = 0, MMS_STRUCTURE = 1, MMS_BOOLEAN = 2, MMS_BIT_STRING = 3, MMS_INTEGER = 4,
        MMS_UNSIGNED = 5, MMS_FLOAT = 6, MMS_OCTET_STRING = 7, MMS_VISIBLE_STRING = 8,
        MMS_GENERALIZED_TIME = 9, MMS_BINARY_TIME = 10, MMS_BCD = 11, MMS_OBJ_ID = 12, MMS_STRING = 13,
        MMS_UTC_TIME = 14, MMS_DATA_ACCESS_ERROR = 15
    }
}

namespace IEC61850.Client
{
    public class IedConnectionException : Exception
    {
        public IedConnectionException(string message) : base(message) { }
    }

    /// <summary>An MMS value: a leaf with its text, or an array/structure of elements.</summary>
    public class MmsValue
    {
        private readonly MmsType _type;
        private readonly List<MmsValue> _elements = new List<MmsValue>();
        private readonly string _text;

        public MmsValue(MmsType type, string text, IEnumerable<MmsValue> elements = null)
        {
            _type = type;
            _text = text;
            if (elements != null) _elements.AddRange(elements);
        }

        public new MmsType GetType() { return _type; }

        public int Size() { return _elements.Count; }

        public MmsValue GetElement(int index) { return _elements[index]; }

        public override string ToString() { return _text ?? "unknown"; }
    }

    public class DataSet
    {
        private readonly MmsValue _values;

        public DataSet(MmsValue values) { _values = values; }

        public MmsValue GetValues() { return _values; }
    }

    public class IedConnection
    {
        private TcpClient _client;

        public void Connect(string hostname, int tcpPort)
        {
            try
            {
                _client = new TcpClient();
                _client.Connect(hostname, tcpPort);
            }
            catch (SocketException ex)
            {
                _client = null;
                throw new IedConnectionException("Connect to " + hostname + ":" + tcpPort + " failed: " + ex.Message);
            }
        }

        public void Close()
        {
            _client?.Close();
            _client = null;
        }

        public List<string> GetServerDirectory(bool fileDirectory) { throw Refused("GetServerDirectory"); }

        public List<string> GetLogicalDeviceDirectory(string logicalDeviceName) { throw Refused("GetLogicalDeviceDirectory"); }

        public List<string> GetLogicalNodeDirectory(string logicalNodeName, ACSIClass acsiClass) { throw Refused("GetLogicalNodeDirectory"); }

        public List<string> GetDataDirectory(string dataReference) { throw Refused("GetDataDirectory"); }

        public List<string> GetDataDirectoryFC(string dataReference) { throw Refused("GetDataDirectoryFC"); }

        public List<string> GetDataSetDirectory(string dataSetReference) { throw Refused("GetDataSetDirectory"); }

        public MmsValue ReadValue(string objectReference, FunctionalConstraint fc) { throw Refused("ReadValue"); }

        public DataSet ReadDataSetValues(string dataSetReference, DataSet dataSet) { throw Refused("ReadDataSetValues"); }

        private IedConnectionException Refused(string service)
        {
            return new IedConnectionException(_client == null
                ? service + ": not connected"
                : service + ": MMS is not spoken by this stand-in of the IEC 61850 client library");
        }
    }
}
