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
    public enum FunctionalConstraint { ST = 0 }

    public enum ACSIClass { ACSI_CLASS_DATA_OBJECT, ACSI_CLASS_DATA_SET, ACSI_CLASS_BRCB, ACSI_CLASS_URCB }

    public enum MmsType { MMS_ARRAY = 0, MMS_STRUCTURE = 1 }
}

namespace IEC61850.Client
{
    public class IedConnectionException : Exception
    {
        public IedConnectionException(string message) : base(message) { }
    }

    /// <summary>An MMS value: a leaf, or an array/structure of elements. Every read of the stand-in
    /// fails, so no value is ever made.</summary>
    public class MmsValue
    {
        private MmsValue() { }

        public new MmsType GetType() { return MmsType.MMS_ARRAY; }

        public int Size() { return 0; }

        public MmsValue GetElement(int index) { throw new ArgumentOutOfRangeException(nameof(index)); }

        public override string ToString() { return "unknown"; }
    }

    /// <summary>A data set's values; every read of the stand-in fails, so none is ever made.</summary>
    public class DataSet
    {
        private DataSet() { }

        public MmsValue GetValues() { return null; }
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
