/*
 * Builds a client report for the CZG2 configuration and rebuilds its manufacture entries from the
 * LZG configuration. GetClientReport maps localized labels to client values and chooses rows by
 * comparing CzgVersion with fixed version thresholds. UpdateManufacture replaces
 * ManufacterInformationList with converted copies of LZGConfig's manufacture entries.
 */
using System;
using System.Collections.Generic;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.CZG2
{
    public partial class CzgConfig2 : CzgConfigBase
    {
        public override Dictionary<string, string> GetClientReport()
        {
            // Keys are localized label strings, so every label added on one path must differ;
            // Dictionary.Add throws on a duplicate key.
            Dictionary<string, string> tableData = new Dictionary<string, string>();
            tableData.Add(Properties.Resources.CzgConfig2_GetClientReport_Delivery_name, Client.DeliveryName);            
            tableData.Add(Properties.Resources.CzgConfig2_GetClientReport_Protected_object, Client.ProtectObject);
            if (CzgVersion >= (CZGVersion)"4.5.0.7")
            {
                tableData.Add(Properties.Resources.CzgConfig2_GetClientReport_Cabinet, Client.CubicleName);
                tableData.Add(Properties.Resources.CzgConfig2_GetClientReport_Cabinet_serial_number, Client.UniqueNum.ToString());
                tableData.Add(Properties.Resources.CzgConfig2_GetClientReport_Terminal, Client.Name);
                tableData.Add(Properties.Resources.CzgConfig2_GetClientReport_Terminal_serial_number, Client.Num.ToString());
            }
            else
            {
                tableData.Add(Properties.Resources.CzgConfig2_GetClientReport_Cabinet, Client.Name);
                tableData.Add(Properties.Resources.CzgConfig2_GetClientReport_Unique_cabinet_number, Client.UniqueNum.ToString());
                tableData.Add(Properties.Resources.CzgConfig2_GetClientReport_Cabinet_number, Client.Num.ToString());
            }
            // A Half of 0 shows the "single" label; any other value is padded to two digits, e.g.
            // 3 becomes "03".
            tableData.Add(Properties.Resources.CzgConfig2_GetClientReport_Half_set, (int)Client.Half == 0 ? 
                Properties.Resources.CzgConfig2_GetClientReport_single : ((int)Client.Half).ToString("00"));
            // Functional scheme and user configuration rows are reported only from version
            // 4.3.0.0.
            if (CzgVersion >= (CZGVersion)"4.3.0.0")
            {
                tableData.Add(Properties.Resources.CzgConfig2_GetClientReport_Functional_scheme_version, Client.VerFs.ToString());
                tableData.Add(Properties.Resources.CzgConfig2_GetClientReport_Commentary_to_version_FS_on_RU, Client.VerFsDescriptionRu);
                tableData.Add(Properties.Resources.CzgConfig2_GetClientReport_Commentary_to_version_FS_on_EN, Client.VerFsDescriptionEn);
                tableData.Add(Properties.Resources.CzgConfig2_GetClientReport_User_configuration_version, Client.VerConfGlobal.ToString());
            }
            // The hardware configuration row is reported only from version 4.5.0.3.
            if (CzgVersion >= (CZGVersion)"4.5.0.3")
            {
                tableData.Add(Properties.Resources.CzgConfig2_GetClientReport_Hardware_configuration, Client.HwRev);
            }
            return tableData;
        }

        public void UpdateManufacture()
        {
            // Clearing first makes repeated calls rebuild the list instead of appending
            // duplicates.
            ManufacterInformationList.Clear();
            LZGConfig.ManufactureInformationList.Each(manufacter =>
            {
                var czgManufacter = new CzgManufacterInformation();
                // Each LZG parameter block is loaded into a new CzgManufacterInformation, so the
                // CZG list holds separate objects.
                czgManufacter.Data_Param.LoadFromLzgParameter(manufacter.Data_Param);
                ManufacterInformationList.Add(czgManufacter);
            });
        }
    }

}
