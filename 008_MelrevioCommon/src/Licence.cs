/*
 * Checks signed licence keys and keeps an in-memory list, Maps, of the order maps they contain. A
 * key is decrypted and its RSA signature verified by ParseLicence. ParseMaps then splits the
 * signed payload into OrderMap objects. AddLicense runs those checks plus duplicate and device
 * checks before writing the raw key to isolated storage, and LoadLicences reads keys from the
 * registry and isolated storage into Maps. GetLicenseByFuncCode filters Maps by device, validity
 * and functionality code and returns the highest-ranked edition among the maps left.
 */
using Microsoft.Win32;
using NLog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Melrevio.Common.Properties;
using Melrevio.UUtils;

namespace Melrevio.Common
{
    public static class LicenseCollector
    {

        /// <summary>
        /// Cultures tried in this order when ParseMaps reads a map's last activation date; the
        /// first culture that parses the text wins.
        /// </summary>
        internal static string[] CultureNames = new[] { "ru-RU", "en-US", "en-GB", "es-ES" };
        
        internal static CultureInfo DefaultCulture = new CultureInfo("ru-RU");

        public const string PublicKey =
    "<RSAKeyValue><Modulus>" +
    "0/KfprAk5Xs81upryWvoESgv2xWgWqm7VUiJCbi" +
    "uXv3IbvW7g8EVP7SZg4BcC2R2qzHN3znr6waV9t" +
    "B9BIG2rXcUl3/A93WqH/VWQBraZWu3o7ZJNXWNp" +
    "hGDwKx1HZJGBZEzQZ5tCK3S2/lgA3HSz3ItOKU6" +
    "PEnZAETO3hfJGy0=</Modulus><Exponent>" +
    "AQAB</Exponent></RSAKeyValue>";



        #region lic

        /// <summary>
        /// Payload markers: SepTag separates the payload from its signature, MapTag separates order
        /// maps, FieldTag separates a map's fields, and ItemTag separates entries inside the code
        /// and device lists.
        /// </summary>
        private const string SepTag = "#sign#";
        private const string MapTag = "#map#";
        private const string FieldTag = "#field#";
        private const string ItemTag = "#item#";

        /// <summary>
        /// Location under HKEY_CURRENT_USER whose values each hold one raw, still encrypted licence
        /// key.
        /// </summary>
        private const string licRegKeyPath = "SOFTWARE\\Sybenor\\CZGGenerator\\Licenses";

        /// <summary>
        /// List of order maps
        /// </summary>
        public static readonly List<OrderMap> Maps = new List<OrderMap>();

        /// <summary>
        /// Returns the decrypted payload without its signature when the signature verifies, and an
        /// empty string on any failure, so callers only need an IsNullOrEmpty check.
        /// </summary>
        public static string ParseLicence(string lic)
        {
            try
            {
                lic = CryptographyHelper.Decrypt(lic);
                // RemoveEmptyEntries means a key with nothing after the signature marker yields
                // one element, so licArr[1] throws and the catch returns empty.
                string[] licArr = lic.Split(new[] { SepTag }, StringSplitOptions.RemoveEmptyEntries);
                lic = licArr[0];
                var result = false;

                using (var rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(Common.PublicRsaKey);
                    byte[] sig = Common.StringToByteArray(licArr[1]);
                    byte[] data = Encoding.UTF8.GetBytes(lic);
                    // The signature covers the UTF-8 bytes of the payload hashed with SHA-1,
                    // verified against Common.PublicRsaKey.
                    result = rsa.VerifyData(data, "SHA1", sig);
                }

                // A signature mismatch returns empty instead of throwing, the same result as a
                // decryption failure.
                if (!result) return string.Empty;
            }
            catch
            {
                return string.Empty;
            }

            return lic;
        }

        /// <summary>
        /// Keeps maps that list this device, are still valid, and either have edition "All" (any
        /// letter case), list the requested code, or were queried with None.
        /// </summary>
        private static List<OrderMap> GetMapsByFuncCode(FunctionalityCode code = FunctionalityCode.None)
        {
            string devId = DeviceHelper.GetDeviceCode();
            // A negative LicenceValidity skips the DaysLeft test, so such a map stays valid with
            // DaysLeft at 0.
            return Maps.Where(x => x.DevIdList.Contains(devId) 
                                   && (x.LicenceValidity < 0 || x.DaysLeft > 0)
                                   && (string.Compare(x.Licence, 
                                                      "All", 
                                                      true, 
                                                      CultureInfo.InvariantCulture
                                                     ) == 0
                                       || x.FuncCodeList.Contains((int) code)
                                       || code == FunctionalityCode.None
                                      )
                            )
                .ToList();

           
        }

        /// <summary>
        /// Edition ranking: a higher index is a higher edition, and GetLicenseByFuncCode keeps the
        /// highest found.
        /// </summary>
        private static readonly List<string> _editions = new List<string> { "Free", "Pro", "Full", "All" };

        /// <summary>
        /// Named logger shared by all methods of this class.
        /// </summary>
        static NLog.Logger Log { get; } = NLog.LogManager.GetLogger("Melrevio.CZGGenerator");


        /// <summary>
        /// Get Highest Licence by FunctionalityCode. if FunctionalityCode == None all licences of this machine are considered
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static CzgGeneratorLicense GetLicenseByFuncCode(FunctionalityCode code = FunctionalityCode.None)
        {
            try
            {
                // Starting at 0 means no matching map yields "Free".
                int index = 0;
                List<OrderMap> maps = GetMapsByFuncCode(code);
                // Example: matching maps with Licence "Pro" and "Full" give indexes 1 and 2, so
                // index ends at 2. An unknown edition gives IndexOf -1, which Math.Max ignores.
                maps.ForEach(x => index = Math.Max(_editions.IndexOf(x.Licence),index));
                // Maps the winning edition name to the enum member with exactly that name; if none
                // has it, FirstOrDefault returns the enum's default value.
                return Enum.GetValues(typeof (CzgGeneratorLicense)).OfType<CzgGeneratorLicense>().FirstOrDefault(x => x.ToString() == _editions[index]);
            }
            catch
            {
                // Any exception during lookup degrades to Free instead of propagating.
                Log.Trace("License error 5");
                return CzgGeneratorLicense.Free;
            }

        }

        /// <summary>
        /// Проверяет, что ключ для данной машины правильный и еще не был добавлен,
        /// сохраняет правильный ключ в хранилище, если не существует ни одного правильного ключа выдает сообщение об ошибке
        /// </summary>
        /// <param name="lic"></param>
        public static bool AddLicense(string lic)
        {
            // Order of checks: signature, duplicate, device, activation date. Each failing check
            // shows an error and returns false before anything is written.
            string licresult = ParseLicence(lic);

            if (string.IsNullOrEmpty(licresult))
            {
                Common.ShowError(Resources.LicenseCollectorIncorrectLicenseKey);
                return false;
            }

            //check the reg key for currect lic, if True don't add the sameone key
            var regKey = GetLicenseKey();
            bool skeypresent = false;

            // Registry values are compared with the raw encrypted key as passed in, not with the
            // parsed payload.
            if (regKey != null)
            {
                List<string> regLics = regKey.GetValueNames().ToList();
                skeypresent = regLics.Any(x =>
                                                 {
                                                     var licString = regKey.GetValue(x, string.Empty) as string;
                                                     return !string.IsNullOrEmpty(licString) && licString.Equals(lic);
                                                 });

            }


            using (IsolatedStorageFile isoStore = Common.GetIsolatedStorageFile())
            {
                // The non-short-circuit | reads the storage files even when the registry already
                // matched.
                skeypresent = skeypresent 
                    | isoStore.GetFileNames().Select(x => HiddenStorage.ReadText(isoStore, x)).Any(x=>x.Equals(lic));
            }

            if (skeypresent)
            {
                Common.ShowError(Resources.LicenseCollector_SameKeyActivated);
                return false;

            }



            // парсим ключ для проверки данной машины
            List<OrderMap> maps = ParseMaps(licresult);
            string devId = DeviceHelper.GetDeviceCode();

            // Rejects only when no map in the key lists this device; a key mixing devices is still
            // accepted and stored whole.
            if (!maps.Any(x => x.DevIdList.Contains(devId)))
            {
                Common.ShowError(Resources.LicenseCollector_WrongKeyForThisPC);
                return false;
            }
            // конец проверки лицензионного ключа
            
            // сравниваем периуд активации датой сегодня
            var tod = DateTime.Today;
            // Maps whose last activation date is before today only raise a warning; the key is
            // still saved.
            List<OrderMap> xdate = maps.Where(x => x.LastDateForActivate.Date < tod).ToList();
            if (xdate.Any(
                )) Common.ShowWarning(Resources.LicenseCollector_SomeKeysPerionAlreadyBegun);

            // конец сравнения периода активации 

            using (IsolatedStorageFile isoStore = Common.GetIsolatedStorageFile())
            {
                // Each accepted key gets its own file under a fresh GUID name. Maps is not updated
                // here; LoadLicences picks the key up.
                HiddenStorage.WriteText(isoStore, Guid.NewGuid().ToString(), lic);
            }

            
            return true;
        }

        /// <summary>
        /// Очищает лист лицензий машины
        /// </summary>
        public static void ClearMaps()
        {
            Maps.Clear();
        }

        /// <summary>
        /// Adds every map of each valid registry key, with no device or UniqueID filtering;
        /// GetMapsByFuncCode applies the device check later.
        /// </summary>
        private static void LoadRegLicenses()
        {
            var regKey = GetLicenseKey();

            if (regKey == null) return;
            List<string> regLics = regKey.GetValueNames().ToList();
            regLics.ForEach(x =>
                                        {
                                            var license = (string) regKey.GetValue(x, string.Empty);

                                            license = ParseLicence(license);
                                            // Values that fail decryption or signature checks are
                                            // skipped without a message.
                                            if (string.IsNullOrEmpty(license)) return;

                                            Maps.AddRange(ParseMaps(license));
                                        });
        }

        /// <summary>
        /// Loads each storage file separately, so one unreadable or malformed file is logged and
        /// the rest still load.
        /// </summary>
        private static void LoadStorageLicenses()
        {
           string devId = DeviceHelper.GetDeviceCode();

            using (IsolatedStorageFile isoStore = Common.GetIsolatedStorageFile())
            {
                isoStore.GetFileNames().Select(x => HiddenStorage.ReadText(isoStore, x)).ToList().ForEach(
                    lic =>
                    {
                        try
                        {
                            lic = ParseLicence(lic);
                            if (string.IsNullOrEmpty(lic)) return;
                            List<OrderMap> licMaps = ParseMaps(lic);
                            licMaps.ForEach(x =>
                                            {
                                                // Skips maps already in Maps by UniqueID, including
                                                // those loaded from the registry, and maps for other
                                                // devices.
                                                if (Maps.Any(m => m.UniqueID == x.UniqueID) || !x.DevIdList.Contains(devId)) return;
                                                Maps.Add(x);
                                            });
                            
                        }
                        catch (Exception e)
                        {
                            Log.Warn(Resources.LicenseCollector_LoadStorageLicenses_Не_получилось_загрузить_файл_лицензии__ + e.Message);
                        }
                    });
               
            }
        }

        /// <summary>
        /// Читает лицензии из реестра и хранилища
        /// </summary>
        public static void LoadLicences()
        {
            
            // The registry is read first, so storage maps sharing a UniqueID with a registry map
            // are dropped. Maps is not cleared here; ClearMaps does that.
            LoadRegLicenses();
            LoadStorageLicenses();
        }

        public static void ClearAllKeys()
        {


            // Removes registry values, storage files and the in-memory list, so a later
            // LoadLicences finds nothing.
            ClearRegKeys();
            ClearKeysInStorage();
            ClearMaps();

        }

        private static RegistryKey GetLicenseKey()
        {
            var regKey = Registry.CurrentUser;
            // Opened read-only; returns null when the path does not exist, which both callers
            // check.
            regKey = regKey.OpenSubKey(licRegKeyPath);
            return regKey;
        }

        private static void ClearRegKeys()
        {
          var regKey = Registry.CurrentUser;
           
            try
            {
                // CreateSubKey opens the path writable and creates it if absent, so DeleteValue
                // can run.
                regKey = regKey.CreateSubKey(licRegKeyPath);
                List<string> regLics = regKey.GetValueNames().ToList();

                regLics.ForEach(x => regKey.DeleteValue(x));
            }
            finally
            {
                // Closes the key even when a deletion throws.
                regKey.Close();
            }
        }

        private static void ClearKeysInStorage()
        {
            using (IsolatedStorageFile isostore = Common.GetIsolatedStorageFile())
            {

                // Each deletion has its own try, so one locked file does not stop the others from
                // being removed.
                isostore.GetFileNames().ToList().ForEach(
                    x =>
                    {
                        try
                        {
                            isostore.DeleteFile(x);
                        }
                        catch (Exception e)
                        {

                            Log.Warn(Resources.LicenseCollector_ClearKeysInStorage_Не_получилось_очистить_файл__ + e.Message);
                        }
                    });

            }
        }
        /// <summary>
        /// Создает из исходной лицензии список лицензий в виде объектов-мапов OrderMap
        /// </summary>
        /// <param name="lic"></param>
        /// <returns></returns>
        public static List<OrderMap> ParseMaps(string lic)
        {
            // Returns only the maps that parsed, possibly an empty list; lic must not be null.
            var res = new List<OrderMap>();
            // Segments without a FieldTag are dropped before any field parsing.
            List<string> maps = (lic.Split(new[] { MapTag }, StringSplitOptions.RemoveEmptyEntries)).Where(x => x.Contains(FieldTag)).ToList();
            
            maps.ForEach(x =>
                             {
                                 // A malformed map, with too few fields or a non-integer code or
                                 // validity, is logged and skipped while the other maps are still
                                 // returned.
                                 try
                                 {
                                     List<string> fields = x.Split(new[] { FieldTag }, StringSplitOptions.None).ToList();
                                     var tmp = new OrderMap();
                                     tmp.OrgName = fields[0];
                                     tmp.Licence =   fields[1];
                                     // Example: fields "Org", "Pro", "1#item#3", "DEV1", "-1",
                                     // "U1" give FuncCodeList [1, 3], DevIdList ["DEV1"] and
                                     // validity -1.
                                     tmp.FuncCodeList =   fields[2].Split(new[] { ItemTag }, StringSplitOptions.RemoveEmptyEntries).Select(i=>int.Parse(i)).ToList(); 
                                     tmp.DevIdList =   fields[3].Split(new[] { ItemTag }, StringSplitOptions.RemoveEmptyEntries).ToList(); 
                                     tmp.LicenceValidity =    int.Parse(fields[4]);
                                     tmp.UniqueID = fields[5];
                                     DateTime dt = DateTime.Today;


                                     // TryParse sets dt to DateTime.MinValue on each failure, so
                                     // when no culture accepts field 6, dt ends as MinValue rather
                                     // than today.
                                     if (fields.Count > 6)
                                     foreach (var cultureName in CultureNames)
                                     {
                                         if (DateTime.TryParse(fields[6], new CultureInfo(cultureName),
                                                               DateTimeStyles.None, out dt))
                                         {
                                             break;
                                         }
                                     }

                                     // Without field 6 the date is 1 January 2100, which keeps the
                                     // AddLicense activation warning from firing.
                                     tmp.LastDateForActivate = fields.Count > 6 ? dt: new DateTime(2100, 1, 1);
                                   
                                     // The eighth field is optional; without it RegKey stays null.
                                     if(fields.Count > 7)
                                         tmp.RegKey = fields[7];

                                     res.Add(tmp);
                                 }
                                 catch (Exception e)
                                 {
                                     Log.Warn(Resources.LicenseCollector_ParseMaps_Ошибка_чтения_файла_лицензии__ + e.Message);
                                 }
                            
                             });
            return res;
        }

        #endregion


    }

    #region Class OrderMap
    /// <summary>
    /// Represent license data as object
    /// </summary>
    public class OrderMap
    {
        string orgName;
        public string OrgName { get { return orgName;
            }
            set { orgName = value;
            } 
        }
        
        public string Licence { get; set; }

        /// <summary>
        /// A negative value makes GetMapsByFuncCode treat the map as valid regardless of DaysLeft.
        /// </summary>
        public int LicenceValidity { get; set; }

        public string UniqueID { get; set; }

        public List<int> FuncCodeList = new List<int>();

        public List<string> DevIdList = new List<string>();

        int daysLeft = 0;

        public int DaysLeft 
        { 
            get => daysLeft;
            set 
            { 
                // Clamped so it never goes negative: setting -5 stores 0.
                daysLeft = Math.Max(0, value);  
            } 
        }

        public DateTime ActivateDateTime { get; set; }

        /// <summary>
        /// AddLicense compares only the date part with today to warn about a passed activation
        /// period.
        /// </summary>
        public DateTime LastDateForActivate { get; set; }

        public string RegKey { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public OrderMap()
        {
            OrgName = Licence = string.Empty;
            DaysLeft = LicenceValidity = 0;
            // ParseMaps always replaces this starting value with the parsed or default date.
            LastDateForActivate = DateTime.Now;
        }
    }
    #endregion

}
