/*
 * Serializable containers for data read from an IED. IedData holds the device name, the IP, lists
 * of data sets, data items and buffered and unbuffered reports, plus a message and an exception
 * flag. Each IedDataItem forms a tree through Nodes and ValueNodes.
 */
using System;
using System.Collections.Generic;
namespace Melrevio.Common
{
    [Serializable]
    public class IedDataItem
    {
        public string Name { get; set; }

        public string FullName { get; set; }

        public List<IedDataItem> Nodes { get; set; }

        public string Value { get; set; }

        public string FC { get; set; }

        public string Structure { get; set; }

        public List<IedDataItem> ValueNodes { get; set; }

        /// <summary>
        /// Both child lists start empty, so items can be added without null checks.
        /// </summary>
        public IedDataItem()
        {
            Nodes = new List<IedDataItem>();
            ValueNodes = new List<IedDataItem>();
        }
    }

    [Serializable]
    public class IedData
    {
		public string DeviceName { get; set; }

		public string IP { get; set; }

		public List<IedDataItem> DataSets { get; set; }

		public List<IedDataItem> DataItems { get; set; }

        public List<IedDataItem> BufferedReports { get; set; }

        public List<IedDataItem> UnbufferedReports { get; set; }
       

		public string Message { get; set; }

		public bool Exception { get; set; }

		/// <summary>
		/// All four lists start empty.
		/// </summary>
		public IedData()
		{
			DataSets = new List<IedDataItem>();
            DataItems = new List<IedDataItem>();

            BufferedReports = new List<IedDataItem>();
            UnbufferedReports = new List<IedDataItem>();
        }
    }
}
