/*
 * A list of LineInterfaceSignal entries for one of two line interfaces. The constructor fixes the
 * component name from the interface number in LineInterfaceParams. The remaining members add,
 * remove and reset signals in bulk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Melrevio.CZGLib.CZG2.LineInterface
{
    [Serializable]
    public class LineInterfaceSignalList : CzgElementListComponent2<LineInterfaceSignal>
    {
        public string ComponentNameLine1
        {
            get { return "DigitalInterfaceUnit_ReceiveTransmitCommandLineIface1"; }
        }

        public string ComponentNameLine2
        {
            get { return "DigitalInterfaceUnit_ReceiveTransmitCommandLineIface2"; }
        }

        /// <summary>
        /// Returns the public _ComponentName field. Because that field is writable, the name set in
        /// the constructor can still be replaced later.
        /// </summary>
        public override string ComponentName { get { return _ComponentName; } }

        public string _ComponentName = string.Empty;

        public int LineInterface;
        public LineInterfaceSignalList(CzgConfig2 owner, LineInterfaceParams lineInterfaceParams) : base(owner)
        {
            // 0 selects the first interface name, and any other value selects the second. Example:
            // 0 gives ReceiveTransmitCommandLineIface1, while 1 or 5 gives
            // ReceiveTransmitCommandLineIface2.
            _ComponentName = lineInterfaceParams.LineInterface == 0 ? ComponentNameLine1 : ComponentNameLine2;
            this.LineInterface = lineInterfaceParams.LineInterface;
        }

        #region METHODS
        public void SetDefaultSettings(bool isNeedSync = false)
        {
            // Resets every signal in place to the defaults in
            // LineInterfaceSignal.SetDefaultSettings.
            foreach (LineInterfaceSignal signal in this)
                signal.SetDefaultSettings();
        }

        #region ADD

        public void Add(LineInterfaceSignal signal)
        {
            base.Add(signal);
        }

        public void AddRange(IList<LineInterfaceSignal> signals)
        {
            // The signals are added one at a time through Add, in the order given; the input is
            // first copied with ToList.
            signals.ToList().ForEach(s => Add(s));
        }
        #endregion
        #region REMOVE

        public void RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        public void RemoveAll()
        {
            // Removes every signal through the base Clear.
            Clear();
        }

        public void RemoveLast()
        {
            // Does nothing on an empty list.
            if (!this.Any())
                return;
            RemoveAt(Count - 1);
        }
        #endregion
        #endregion
    }
}
