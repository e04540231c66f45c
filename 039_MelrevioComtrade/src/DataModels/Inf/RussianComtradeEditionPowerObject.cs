/*
 * Describes one power object, using station-level names from the configuration's client record,
 * with a single recording device numbered 1 under it. A null config2 or cfgLayout throws
 * ArgumentNullException before anything is built. ToString writes a header numbered with the
 * object number, then the names and the device count; the device section itself is not included.
 */
using Comtrade;
using Melrevio.CZGLib.CZG2;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Melrevio.Comtrade.DataModels.Inf
{
    public class RussianComtradeEditionPowerObject
    {
        private readonly int _powerObjectNumber;

        public RussianComtradeEditionPowerObject(CzgConfig2 config2, CfgLayout cfgLayout, int powerObjectNumber)
        {
            if (config2 == null)
                throw new ArgumentNullException("config2");
            if (cfgLayout == null)
                throw new ArgumentNullException("cfgLayout");
            
            _powerObjectNumber = powerObjectNumber;
            Territory = config2.Client.TerEnSystem;
            CompanyName = config2.Client.SubElEnIndustry;
            StationName = config2.Client.DeliveryName;
            // The power object number is passed down so that the device, equipment and status
            // headers all carry the same object number.
            RecordingDevices = new List<RussianComtradeEditionRecordingDevice> { new RussianComtradeEditionRecordingDevice(config2, cfgLayout, powerObjectNumber, 1) };
            // Counted once from the list built on the line above, so it is 1.
            RecordingDeviceCount = RecordingDevices.Count;
        }

        public string Territory { get; private set; }
        public string CompanyName { get; private set; }
        public string StationName { get; private set; }
        public int RecordingDeviceCount { get; private set; }
        public ICollection<RussianComtradeEditionRecordingDevice> RecordingDevices { get; private set; }

        public override string ToString()
        {
            var result = new StringBuilder();
            result.AppendLine(string.Format(InfConstants.RussianComtradeEditionPowerObjectHeader, _powerObjectNumber, CultureInfo.InvariantCulture));
            result.AppendLine(string.Format("{0}={1}", "Territory", Territory));
            result.AppendLine(string.Format("{0}={1}", "Company_Name", CompanyName));
            result.AppendLine(string.Format("{0}={1}", "Station_Name", StationName));
            result.AppendLine(string.Format("{0}={1}", "RecordingDeviceCount", RecordingDeviceCount));
            return result.ToString();
        }
    }
}
