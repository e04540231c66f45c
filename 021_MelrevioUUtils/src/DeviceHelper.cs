/*
 * Builds a hardware identifier from WMI readings and checks for signs of a virtual machine.
 * GetDeviceSN runs one WMI query per device kind and turns the rows into a string. GetDeviceID
 * joins the motherboard and CPU readings once and caches them in a static field, and GetDeviceCode
 * hashes that ID with MD5 into a hex string. DetectVirtualMachine reuses the motherboard reading
 * and then queries Win32_ComputerSystem.
 */
using System;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace Melrevio.UUtils
{
    public class DeviceHelper
    {
        public enum DeviceType
        {
            MotherBoard,HDD,CPU
        }

        public static string GetMd5Hash(string value)
        {
            // ASCII encoding turns each non-ASCII character into '?', so strings that differ only
            // in such characters hash alike.
            byte[] inputBytes = ASCIIEncoding.ASCII.GetBytes(value);
            return GetMd5Hash(inputBytes);
        }

        public static string GetMd5Hash(byte[] inputBytes)
        {
            MD5 md5 = MD5.Create();
            byte[] hash = md5.ComputeHash(inputBytes);
            md5.Dispose();
            StringBuilder sb = new StringBuilder();
            // Each hash byte becomes two uppercase hex digits, giving 32 characters for the
            // 16-byte digest.
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }

        public static string GetDeviceSN(DeviceType dev)
        {
            string strQuery = string.Empty;
            switch (dev)
            {
                case DeviceType.MotherBoard:
                    strQuery = "SELECT Manufacturer,Product FROM Win32_BaseBoard";
                    break;
                case DeviceType.CPU:
                    strQuery = "SELECT * FROM Win32_Processor";
                    break;
                case DeviceType.HDD:
                    strQuery = "SELECT * FROM Win32_PhysicalMedia";
                    break;
            }
            ManagementObjectCollection moc;
            // Without WMI (Mono has none) the reading is empty, as for a CPU without ProcessorId.
            try { moc = new ManagementObjectSearcher(strQuery).Get(); } catch (NotImplementedException) { return string.Empty; }
            string strDevSN = string.Empty;
            // For the CPU, only the first processor's ProcessorId is returned. If ProcessorId is
            // missing, ToString throws and an empty string comes back. With no processor rows, the
            // loop below finds nothing and the result is also empty.
            if (dev == DeviceType.CPU && moc.Count > 0)
            {
                var list = moc.Cast<ManagementBaseObject>().ToList();
                if (list.Any())
                {
                    try
                    {
                        var strId = list.FirstOrDefault()["ProcessorId"].ToString();
                        return strId;
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
            }
            // For the motherboard, the values of all rows are trimmed and joined with no
            // separator. For HDD, the first non-null property value found is returned at once.
            foreach (ManagementBaseObject mbo in moc)
            {
                foreach (PropertyData propData in mbo.Properties)
                {
                    if (propData.Value != null)
                    {
                        strDevSN += propData.Value.ToString().Trim();
                        if (dev == DeviceType.HDD)
                        {
                            return strDevSN;
                        }
                    }
                }
            }
            return strDevSN;
        }

        public static string GetDeviceCode()
        {
            var mdCode = GetMd5Hash(GetDeviceID());
            return mdCode;
        }

        /// <summary>
        /// Cached ID, where null means not yet read. An empty reading is cached as well and is
        /// never retried.
        /// </summary>
        private static string strDevId = null;

        public static string GetDeviceID()
        {
            if (strDevId == null)
            {
                strDevId = GetDeviceSN(DeviceType.MotherBoard) + GetDeviceSN(DeviceType.CPU);
            }
            return strDevId;
        }

        public static bool DetectVirtualMachine()
        {
            try
            {
                string strMBManufacturer = DeviceHelper.GetDeviceSN(DeviceHelper.DeviceType.MotherBoard);
                // Checked before the second query: a board reading that contains "virtual", in any
                // letter case, counts as a VM.
                if (strMBManufacturer.ToLower().Contains("virtual")) return true;
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_ComputerSystem"))
                using (ManagementObjectCollection information = searcher.Get())
                    foreach (ManagementObject obj in information)
                    {
                        // A null Manufacturer throws here, which ends in the catch below and so
                        // reports a VM.
                        var manuf = obj["Manufacturer"].ToString().ToLower();
                        var model = obj["Model"];
                        if (manuf.Contains("microsoft corporation") || manuf.Contains("vmware"))
                        {
                            return true;
                        }
                        if (model != null)
                        {
                            string sModel = model.ToString().ToLower();
                            if (sModel.Contains("microsoft corporation") || sModel.Contains("vmware"))
                            {
                                return true;
                            }
                        }
                    }

                return false;
            }
            catch
            {
                // Any failure, including a WMI error, is treated as a virtual machine.
                return true;
            }

        }
    }
}
