/*
 * Provides the registrator group count and per-group sizes for the recorder information sheet,
 * both computed once in Initialize.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class RegistratorDataSheetModel : ExcelConfigSheetModel
    {
        private IList<int> _registratorGroupSizes;

        public override string SheetName
        {
            get { return Resources.ModbusSheetName_InformationForRecorder; }
        }

        public int RegistratorGroupCount { get; private set; }

        public int GetRegistratorGroupSize(int registratorGroupIndex)
        {
            return _registratorGroupSizes[registratorGroupIndex];
        }

        public override void Initialize(CzgConfig2 czgConfig)
        {
            CzgConfig = czgConfig;
            // The count is the total number of groups.
            RegistratorGroupCount = czgConfig.LZGConfig.Registrator.Count;

            // Each group's size is its event count in 16-event words, rounded up: 33 events give 2
            // remainder 1, so 3; 32 give 2; 0 give 0. Sizes follow czgConfig.Registrator order and
            // are read by position.
            _registratorGroupSizes = (
                from item in czgConfig.Registrator
                let size = item.EventCount / 16
                let remainder = item.EventCount % 16
                select remainder == 0 ? size : size + 1).ToList();
        }
    }
}
