/*
 * Describes one recording device: identity strings from the configuration's client record, the CFG
 * file name, and one equipment section per configured equipment. Equipment sections are numbered
 * Index + 1 and receive the power object and device numbers, so their headers and status channels
 * line up with this device. ToString writes a numbered header and key=value lines only; equipment
 * sections are written separately.
 */
using Comtrade;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Melrevio.Comtrade.DataModels.Inf
{
    public class RussianComtradeEditionRecordingDevice
    {
        private readonly int _powerObjectNumber;
        private readonly int _recordingDeviceNumber;

        public RussianComtradeEditionRecordingDevice(CzgConfig2 config2, CfgLayout cfgLayout, int powerObjectNumber, int recordingDeviceNumber)
        {
            if (config2 == null)
                throw new ArgumentNullException("config2");
            if (cfgLayout == null)
                throw new ArgumentNullException("cfgLayout");

            _powerObjectNumber = powerObjectNumber;
            _recordingDeviceNumber = recordingDeviceNumber;
            // A missing client record gives empty strings for the ID, model, serial number and
            // hardware revision instead of an exception. The ID and Model both come from the
            // client name.
            RecordingDeviceId = config2.Client?.Name ?? string.Empty;
            Vendor = InfConstants.SybenorCompanyName;
            Model = config2.Client?.Name ?? string.Empty;
            // The serial number is the client's Num formatted with invariant culture.
            SerialNumber = config2.Client?.Num.ToString(CultureInfo.InvariantCulture) ?? string.Empty;
            HardwareRevision = config2.Client?.HwRev ?? string.Empty;
            // SoftwareRevision comes from VerCore rather than the client record, so it is filled
            // even without a client.
            SoftwareRevision = config2.VerCore.ToString();
            ComtradeFileName = cfgLayout.FileName;
            AnalogChannelEquipments = new List<RussianComtradeEditionAnalogChannelEquipment>();
            // A null EquipmentList gives null here and leaves the list empty. Each equipment gets
            // number Index + 1, so Index 0 is written as equipment 1.
            var equipments = config2.EquipmentList?.Select(eq => new RussianComtradeEditionAnalogChannelEquipment(eq, config2, cfgLayout, powerObjectNumber, recordingDeviceNumber, eq.Index + 1)).ToList();
            if (equipments != null && equipments.Any())
                AnalogChannelEquipments.AddRange(equipments);
            // Both counts are fixed here. EquipmentCount comes from the list as built now, and
            // StatusChannelCount comes from the CFG digital channel total rather than from the
            // equipment status channels.
            EquipmentCount = AnalogChannelEquipments.Count;
            StatusChannelCount = cfgLayout.TotalChannels.CountD;
        }
        
        public string RecordingDeviceId { get; private set; }
        public string Vendor { get; private set; }
        public string Model { get; private set; }
        public string SerialNumber { get; private set; }
        public string HardwareRevision { get; private set; }
        public string SoftwareRevision { get; private set; }
        public string ComtradeFileName { get; private set; }
        public int EquipmentCount { get; private set; }
        public List<RussianComtradeEditionAnalogChannelEquipment> AnalogChannelEquipments { get; set; }
        public int StatusChannelCount { get; private set; }

        public override string ToString()
        {
            var result = new StringBuilder();
            result.AppendLine(string.Format(InfConstants.RussianComtradeEditionRecordingDeviceHeader, _powerObjectNumber, _recordingDeviceNumber, CultureInfo.InvariantCulture));
            result.AppendLine(string.Format("{0}={1}", "Recording_Device_ID", RecordingDeviceId));
            result.AppendLine(string.Format("{0}={1}", "Vendor", Vendor));
            result.AppendLine(string.Format("{0}={1}", "Model", Model));
            result.AppendLine(string.Format("{0}={1}", "Serial_Number", SerialNumber));
            result.AppendLine(string.Format("{0}={1}", "Hardware_Revision", HardwareRevision));
            result.AppendLine(string.Format("{0}={1}", "Software_Revision", SoftwareRevision));
            result.AppendLine(string.Format("{0}={1}", "Comtrade_File_Name", ComtradeFileName));
            result.AppendLine(string.Format("{0}={1}", "EquipmentCount", EquipmentCount));
            result.AppendLine(string.Format("{0}={1}", "StatusChannelCount", StatusChannelCount));
            return result.ToString();
        }
    }
}
