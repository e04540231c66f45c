/*
 * Coordinates oscillogram transfer through events. Callers raise requests for a list update or for
 * loads by index, and subscribers do the work. Subscribers report back through
 * UpdateOscillogramInfoListBy, which replaces the stored list, and through
 * NotifyOscillogramDelivered. That method splits the received bytes into configuration and data
 * files, then raises OscillogramLoaded. Load requests use positions in the current list, so they
 * only match the list as last replaced.
 */
using System.Globalization;
using Melrevio.CZGLib;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;
using System;
using System.Collections.Generic;
using System.IO;


namespace Melrevio.ARMLib.OscillFS
{
	public class OscillogramManagerE1
	{
		private readonly List<DisturbanceInfo> _oscillogramInfoList;

		public OscillogramManagerE1(TerminalE1 terminal)
		{
		    if (terminal == null) throw new ArgumentNullException("terminal");
		    Terminal = terminal;
			_oscillogramInfoList = new List<DisturbanceInfo>();
			// The read-only wrapper views the same list, so later Clear and AddRange calls show
			// through it.
			OscillogramInfoList = _oscillogramInfoList.AsReadOnly();
		}

		public TerminalE1 Terminal { get; private set; }

		/// <summary>
		/// True whenever any handler is attached to OscillogramLoaded.
		/// </summary>
		public bool Busy { get { return OscillogramLoaded != null; } }

		#region OscillogramInfoList

		/// <summary>
		/// An empty default delegate lets the raisers invoke the event without a null check;
		/// OscillogramLoaded has no default and is checked instead.
		/// </summary>
		public event EventHandler OscillogramInfoListUpdated = delegate { };

        public IList<DisturbanceInfo> OscillogramInfoList { get; private set; }

	    public void UpdateOscillogramInfoListBy(IEnumerable<DisturbanceInfo> oscillogramInfoList)
		{
		    if (oscillogramInfoList == null)
		        throw new ArgumentNullException("oscillogramInfoList");
			
            // Replaces rather than merges, so indices into the list refer to the new contents from
            // here on.
            _oscillogramInfoList.Clear();
            _oscillogramInfoList.AddRange(oscillogramInfoList);
			OnOscillogramInfoListUpdated();
		}

		#endregion


		#region UpdateOscillogramInfoListRequested

		public event EventHandler UpdateOscillogramInfoListRequested = delegate { };

		public void RequestUpdateOscillogramInfoList()
		{
			OnUpdateOscillogramInfoListRequested();
		}

		#endregion


		#region LoadOscillogramRequested

		public event EventHandler<LoadOscillogramRequestedEventArgs> LoadOscillogramRequested = delegate { };

		public void RequestLoadOscillograms(IEnumerable<DisturbanceInfo> oscillograms)
		{
            if (oscillograms == null)
                throw new ArgumentNullException("oscillograms");
			foreach (var oscillogam in oscillograms)
			{
				// IndexOf relies on the items' equality; items not in the current list are skipped
				// without a request.
				int oscillogramIndex = _oscillogramInfoList.IndexOf(oscillogam);
				if (oscillogramIndex == -1)
					continue;
			    OnLoadOscillogramRequested(oscillogramIndex);
			}
		}

	    /// <summary>
	    /// The index is passed on to subscribers without a range check.
	    /// </summary>
	    public void RequestLoadOscillogram(int oscillogramIndex)
		{
			OnLoadOscillogramRequested(oscillogramIndex);
		}

		#endregion


		#region OscillogramLoaded

		public event EventHandler<OscillogramLoadedEventArgs> OscillogramLoaded;

		public void NotifyOscillogramDelivered(int oscillogramIndex, byte[] oscillogramData)
		{
		    if (oscillogramData == null)
		        throw new ArgumentNullException("oscillogramData");
			// With no save directory the path is null, and OscillogramLoaded is still raised with
			// it.
			string path = SaveOscillogram(oscillogramIndex, oscillogramData);
			OnOscillogramLoaded(oscillogramIndex, path);
		}

		#endregion


		#region EventRaisers

		private void OnOscillogramInfoListUpdated()
		{
			OscillogramInfoListUpdated(this, EventArgs.Empty);
		}

		private void OnUpdateOscillogramInfoListRequested()
		{
			UpdateOscillogramInfoListRequested(this, EventArgs.Empty);
		}

		private void OnLoadOscillogramRequested(int oscillogramIndex)
		{
			LoadOscillogramRequested(this, new LoadOscillogramRequestedEventArgs(oscillogramIndex));
		}

		private void OnOscillogramLoaded(int oscillogramIndex, string path)
		{
		    if (OscillogramLoaded != null)
			    OscillogramLoaded(this, new OscillogramLoadedEventArgs(oscillogramIndex, path));
		}

		#endregion

	    public string OscillogramsSaveDirectory { get; set; }

	    private string SaveOscillogram(int oscillogramIndex, byte[] oscllogramData)
		{
            if (string.IsNullOrEmpty(OscillogramsSaveDirectory))
		        return null;
	        if (!Directory.Exists(OscillogramsSaveDirectory))
                Directory.CreateDirectory(OscillogramsSaveDirectory);
            // Both files are named after the index: index 3 gives 3 plus the cfg extension and 3
            // plus the dat extension. FileMode.Create overwrites existing files.
            string path = Path.Combine(OscillogramsSaveDirectory, oscillogramIndex.ToString(CultureInfo.InvariantCulture) + Features.CfgFileExtension);
            if (oscllogramData.Length < 4)
                throw new InvalidDataException("Oscillogram data is too short.");
		    // Layout is a 4-byte length in BitConverter's byte order, then that many configuration
		    // bytes, then the rest as data. Example: 10 bytes with length 4 put bytes 4–7 in the
		    // cfg file and bytes 8–9 in the dat file.
		    int confSize = BitConverter.ToInt32(oscllogramData, 0);
            // Keeps both writes inside the array; a length of 0 writes an empty cfg file and
            // everything after the prefix to the dat file.
            if (confSize < 0 || confSize > oscllogramData.Length - 4)
                throw new InvalidDataException("Oscillogram configuration size is out of range.");
            using (var fileStream = new FileStream(path, FileMode.Create))
                fileStream.Write(oscllogramData, 4, confSize);
            string datPath = Path.Combine(OscillogramsSaveDirectory, oscillogramIndex.ToString(CultureInfo.InvariantCulture) + Features.DatFileExtension);
            using (var fileStream = new FileStream(datPath, FileMode.Create))
                fileStream.Write(oscllogramData, 4 + confSize, oscllogramData.Length - 4 - confSize);
			return path;
		}
	}

	public class LoadOscillogramRequestedEventArgs : EventArgs
	{
        /// <summary>
        /// Position in the manager's current list, as passed to RequestLoadOscillogram or found by
        /// RequestLoadOscillograms.
        /// </summary>
        public int OscillogramIndex { get; private set; }

        public LoadOscillogramRequestedEventArgs(int oscillogramIndex)
        {
            OscillogramIndex = oscillogramIndex;
        }
    }
}
