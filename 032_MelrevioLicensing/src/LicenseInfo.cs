/*
 * Builds a LicenseInfo from a license file by passing the file through Cryptography.DecryptData,
 * decoding the bytes as UTF-16 text and splitting it on "!###!" into positional fields. These
 * fields are, in order: program flags, rights, interface flags, explorer flag, date switch, date,
 * default term count, then term records, an optional version and a station list. If the file is
 * missing, Parse returns an object holding only the constructor defaults. The flag enums give the
 * bit values read from the first and third fields.
 */
using System;
using ST = System.Text;
using IO = System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Melrevio.Common;


namespace Melrevio.Licensing
{
    [Serializable]
    public class LicenseInfo
    {
        public string LicenseFile { get; set; }

        public bool LicenseFileExist { get; set; }

        public List<LicenseTermInfo> LicenseTerms = new List<LicenseTermInfo>();

        public bool AllowLogicEditor { get; set; }
        
        public AllowInterface AllowInterface { get; set; }

        public DateTime ActionTime { get; set; }

        public bool ActionTimeEnabled { get; set; }

        public bool AllowExplorer { get; set; }

        public int CountDefaultTerms { get; set; }

        public int LicenseVersion { get; set; }

        public List<string> StationCodes { get; set; }

        public DalbezaProgram Programs { get; set; }

        public int ProgrammRights { get; set; }

        public LicenseInfo()
        {
            // These defaults survive when the file is absent or too short to reach a field; COM1 |
            // USB equals 5.
            AllowInterface = Licensing.AllowInterface.COM1 | Licensing.AllowInterface.USB;
            CountDefaultTerms = 1;
            LicenseVersion = 1;
        }

        public static LicenseInfo Parse(string fileName)
        {
            LicenseInfo licInfo = new LicenseInfo();
            licInfo.LicenseFile = fileName;
            if (IO.File.Exists(fileName))
            {
                licInfo.LicenseFileExist = true;
                using (Melrevio.Common.Cryptography cr = new Melrevio.Common.Cryptography())
                {
                    byte[] data = cr.DecryptData(fileName);
                    string sData = ST.Encoding.Unicode.GetString(data);
                    // Empty pieces are dropped, so an empty field shifts every later field one
                    // position earlier.
                    string[] array = sData.Split(new string[] { "!###!" }, StringSplitOptions.RemoveEmptyEntries);

                    DalbezaProgram prg = DalbezaProgram.None;
                    if (array.Length != 0)
                        prg = (DalbezaProgram)Convert.ToInt32(array[0]);

                    licInfo.Programs = prg;

                    // For example, a program value of 33 is ARM (1) plus LogicEditor (32), so this
                    // yields true.
                    licInfo.AllowLogicEditor = (prg & DalbezaProgram.LogicEditor) == DalbezaProgram.LogicEditor;

                    if (array.Length > 1)
                        licInfo.ProgrammRights = Convert.ToInt32(array[1]);

                    if (array.Length > 2)
                        licInfo.AllowInterface = (AllowInterface)Convert.ToInt32(array[2]);
                    if (array.Length > 3)
                        licInfo.AllowExplorer = Convert.ToBoolean(array[3]);
                    if (array.Length > 4)
                        licInfo.ActionTimeEnabled = Convert.ToBoolean(array[4]);
                    if (array.Length > 5)
                        licInfo.ActionTime = DateTime.ParseExact(array[5], "dd.MM.yyyy", new CultureInfo("ru"));
                    if (array.Length > 6)
                        licInfo.CountDefaultTerms = Convert.ToInt32(array[6]);

                    int i = 7;
                    string[] splineSplitter = { "!##!" };
                    // Term records run from index 7 up to, but not including, the last entry. For
                    // example, with 10 entries only indices 7 and 8 are examined. The loop stops
                    // at the first entry that has fewer than three "!##!" parts.
                    for (int iMax = array.Length - 1; i < iMax; i++)
                    {
                        string[] lineSplit = array[i].Split(splineSplitter, StringSplitOptions.RemoveEmptyEntries);
                        if (lineSplit.Length > 2)
                            licInfo.LicenseTerms.Add(new LicenseTermInfo(lineSplit[0], lineSplit[1], lineSplit[2]));
                        else
                        {
                            break;
                        }
                    }

                    //версия лицензии равно 1, если параметр не задан
                    if (i < array.Length - 1)
                    {
                        // An entry here is read as the version only when it is not the last one,
                        // because the last entry is left for the station list. With 10 entries and
                        // terms at 7 and 8, i ends at 9 and the version stays 1.
                        licInfo.LicenseVersion = Convert.ToInt32(array[i]);
                        i++;
                    }
                    else
                        licInfo.LicenseVersion = 1;

                    if (licInfo.LicenseVersion == 2)
                    {
                        // The "#Stations#" marker is removed and the rest is split on commas.
                        // Outside version 2, StationCodes stays null.
                        string stationCodes = array[i].Replace("#Stations#", "");
                        licInfo.StationCodes = stationCodes.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).ToList<string>();
                    }
                }
            }
            return licInfo;
        }

        public bool CheckDate(DateTime date)
        {
            // Compares only the calendar day, ignoring the time of day, and does not consult
            // ActionTimeEnabled.
            return ActionTime.Day == date.Day && ActionTime.Month == date.Month && ActionTime.Year == date.Year;
        }
    }

    [Serializable]
    public class LicenseTermInfo
    {
        public string Name = string.Empty;
        public string Num = string.Empty;
        public string Half = string.Empty;

        public LicenseTermInfo(string name, string num, string half)
        {
            Name = name;
            Num = num;
            Half = half;
        }
    }

    [Flags]
    public enum AllowInterface
    {
        None = 0,
        COM1 = 1,
        COM2 = 2,
        USB = 4,
        Ethernet = 8,
        /// <summary>
        /// All combines the four bits into 15.
        /// </summary>
        All = COM1 | COM2 | USB | Ethernet
    }

    [Flags]
    public enum DalbezaProgram
    {
        None = 0,
        ARM = 1,
        Server = 2,
        CZGGen = 4,
        RecViewer = 8,
        OpcServer = 16,
        LogicEditor = 32,
        ArmLapnu = 64,
        ArmUpask = 128,
        /// <summary>
        /// All sets all eight bits, which is 255.
        /// </summary>
        All = ARM | Server | CZGGen | RecViewer | OpcServer | LogicEditor | ArmLapnu | ArmUpask,
    }

    [Flags]
    public enum CzgGeneratorRights
    {
        None = 0,
        Limited = 1,
        Unlimited = 2,
    }

    public enum LogicEditorRight
    {
        None = 0,

        LimitRights = 1,

        UnlimitRights = 2,

        LogicSim = 3,
    }
}
