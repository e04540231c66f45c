/*
 * Writes a plain-text report of a configuration, for CZGConfig through GenerateReport and for
 * CzgConfig2 through GenerateReport2. Each writes a timestamp and the configuration's client
 * report. Only when ServVersion is set does it add version lines, a file list and a DSP idle time
 * table, built from properties the caller fills in beforehand. Each then hands the same writer to
 * CzgConfigUstavkaTxtReportGenerator for the settings section. The file uses the system default
 * encoding; on any failure except UnauthorizedAccessException the partial file is deleted and the
 * exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Application = System.Windows.Forms.Application;

namespace Melrevio.CzgServices.Reports
{
    public class CzgConfigSettingsTxtReportgenerator
    {
        /// <summary>
        /// File entries listed after the version lines; each row gives name, size and modification
        /// time, plus the version in GenerateReport2 when SystemInfo is set.
        /// </summary>
        public List<TermFileVersionInfo> Data { get; set; }
        /// <summary>
        /// Idle times for GenerateReport2, printed as they are, without scaling.
        /// </summary>
        public List<double> DspIdleTimes91 { get; set; }
        /// <summary>
        /// Raw idle counts for GenerateReport, multiplied by 0.03125 when printed.
        /// </summary>
        public List<UInt16> DspIdleTimes { get; set; }
        /// <summary>
        /// Gates both idle time tables; when false neither table is written.
        /// </summary>
        public bool IsLzgMemoryBlockDspIdleTimes { get; set; }
        /// <summary>
        /// Key/value pairs that GenerateReport2 looks up by fixed keys; a missing key prints an
        /// empty value.
        /// </summary>
        public List<KeyValuePair<string, string>> SystemInfo { get; set; }
        public IList<Melrevio.CZGLib.LZG2.Memory.BlockHardwareConfigurationData> BlockHardwareConfigurationDataList { get; set; }

        /// <summary>
        /// Printed by GenerateReport2 as the active setting set, and only for configurations older
        /// than 4.5.0.7.
        /// </summary>
        public object ActiveSetting;
        /// <summary>
        /// When null, every version, file and idle time line is left out of both reports.
        /// </summary>
        public object ServVersion;

        public void GenerateReport(CZGConfig config, string fileName, bool useBlocks)
        {
            try
            {
                using (TextWriter tw = new StreamWriter(fileName, false, System.Text.Encoding.Default))
                {
                    // The fixed day.month.year format with invariant culture keeps the timestamp
                    // the same whatever the current culture.
                    tw.WriteLine(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture));
                    
                    foreach (var rec in config.GetClientReport())
                        tw.WriteLine("{0}: {1}", rec.Key, rec.Value);

                    if (config.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.0.3.0")
                    {
                        tw.WriteLine(Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr57,
                            config.User.OwnerUser.AppName, config.User.OwnerUser.AppVersion,
                            config.User.OwnerUser.UserName);
                    }
                    if (ServVersion != null)
                    {
                        tw.WriteLine(Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr2 + ServVersion);
                        tw.WriteLine(Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr3 + Application.ProductVersion);
                        if (Data != null)
                        {
                            foreach (var file in Data)
                                tw.WriteLine(Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr4, file.Name,
                                    file.Size, file.ModifyTime.ToString());
                        }
                        // The table is skipped when the flag is off or the list is null or empty,
                        // so Min below never gets an empty list.
                        if (IsLzgMemoryBlockDspIdleTimes && DspIdleTimes != null && DspIdleTimes.Any())
                        {
                            tw.WriteLine(Environment.NewLine + Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr5);
                            var delimiterStr = "+";
                            // Builds "+------+-----------+". Its segments are 6 and 11 dashes
                            // wide, matching the "min-NN" cell and the 10-wide value plus its
                            // trailing space.
                            delimiterStr = delimiterStr.PadRight(7, '-') + delimiterStr.PadRight(12, '-') + "+";
                            tw.WriteLine(delimiterStr);
                            var minValue = DspIdleTimes.Min();
                            // IndexOf returns the first position of the minimum, so a tie reports
                            // the lowest index.
                            var ind = DspIdleTimes.IndexOf(minValue);
                            // Values are scaled by 0.03125, so a raw 320 prints as 10.0.
                            tw.WriteLine("|min-{0,2}|{1,10:F1} |", ind, minValue * 0.03125);
                            tw.WriteLine(delimiterStr);
                            // Rows start at element 1 and are labelled i-1, so element 0 appears
                            // only as the minimum. For example, [5, 64, 32] gives "min- 0" with
                            // 0.2, then row 0 with 2.0 and row 1 with 1.0.
                            for (int i = 1; i < DspIdleTimes.Count; i++)
                            {
                                tw.WriteLine("|{0,3}   |{1,10:F1} |", i - 1, DspIdleTimes[i] * 0.03125);
                                tw.WriteLine(delimiterStr);
                            }
                        }
                    }
                    

                    // The settings part goes onto the same writer after the header lines, with the
                    // running application's name and version.
                    var settingsReportGen = new CzgConfigUstavkaTxtReportGenerator 
                                                    {
                                                        ApplicationName = Application.ProductName,
                                                        ApplicationVersion = Application.ProductVersion
                                                    };
                    settingsReportGen.GenerateReport(tw, config, useBlocks);
                    tw.Close();
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Access errors go straight to the caller and leave the file alone; the general
                // handler below would otherwise delete it.
                throw;
            }
            catch
            {
                // Removes the half-written report. This includes a file that already had that
                // name, since the writer was opened to overwrite it.
                if (File.Exists(fileName))
                    File.Delete(fileName);
                throw;
            }
        }

        public void GenerateReport2(Melrevio.CZGLib.CZG2.CzgConfig2 config, string fileName, bool useBlocks, int groupIndex = 0)
        {
            try
            {
                using (var tw = new StreamWriter(fileName, false, System.Text.Encoding.Default))
                {
                    tw.WriteLine(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture));

                    foreach (var rec in config.GetClientReport())
                        tw.WriteLine("{0}: {1}", rec.Key, rec.Value);

                    if ((config.CzgVersion < (CZGVersion)"4.5.0.7") && (ActiveSetting != null))
                    {
                        tw.WriteLine(Properties.Resources.TerminalSettingsTxtReportGenerator_GenerateReport2_ActiveSettingSet, ActiveSetting);
                    }
                    else
                    {
                        tw.WriteLine(Properties.Resources.TerminalSettingsTxtReportGenerator_GenerateReport2_ActiveSettingSet,
                        config.SettingSuiteList.Count > 1 ? config.SettingSuiteList[config.SettingSuiteList.ActiveSettingsIndex].Name : "0");
                    }

                    if (config.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.0.3.0")
                    {
                        tw.WriteLine(Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr57, 
                            config.User.OwnerUser.AppName, config.User.OwnerUser.AppVersion,
                            config.User.OwnerUser.UserName);
                    }
                    if (ServVersion != null)
                    {
                        tw.WriteLine(Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr2 + ServVersion);
                        tw.WriteLine(Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr3 + Application.ProductVersion);
                        if (SystemInfo != null)
                        {
                            // FirstOrDefault on a missing key returns a default pair whose Value
                            // is null, and ?? turns that into an empty string.
                            tw.WriteLine(Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_StructVersion
                                + " " + (SystemInfo.FirstOrDefault(a => a.Key.Equals("StructVersion")).Value ?? string.Empty));
                            tw.WriteLine(Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_TurnOffTime
                                + " " + (SystemInfo.FirstOrDefault(a => a.Key.Equals("TurnOffTime")).Value ?? string.Empty));
                            tw.WriteLine(Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_TurnOnTime
                                + " " + (SystemInfo.FirstOrDefault(a => a.Key.Equals("TurnOnTime")).Value ?? string.Empty));
                            tw.WriteLine(Melrevio.CzgServices.Properties.Resources.TerminalSettingsTxtReportGenerator_GenerateReport2_MemSize,
                            (SystemInfo.FirstOrDefault(a => a.Key.Equals("MemSize")).Value ?? string.Empty));
                            tw.WriteLine(Melrevio.CzgServices.Properties.Resources.TerminalSettingsTxtReportGenerator_GenerateReport2_MemFree,
                            (SystemInfo.FirstOrDefault(a => a.Key.Equals("FreeMemory")).Value ?? string.Empty));
                            tw.WriteLine(Melrevio.CzgServices.Properties.Resources.TerminalSettingsTxtReportGenerator_GenerateReport2_CFSize,
                            (SystemInfo.FirstOrDefault(a => a.Key.Equals("CFSize")).Value ?? string.Empty));
                            tw.WriteLine(Melrevio.CzgServices.Properties.Resources.TerminalSettingsTxtReportGenerator_GenerateReport2_CFFree,
                            (SystemInfo.FirstOrDefault(a => a.Key.Equals("FreeCFSpace")).Value ?? string.Empty));
                            // Temperature lines appear only for sensors the configuration reports.
                            if (config.HasCPUTempSensor)
                            {
                                tw.WriteLine(Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_CPUTemperature 
                                    + " " + (SystemInfo.FirstOrDefault(a => a.Key.Equals("CPUTemperature")).Value ?? string.Empty));
                            }
                            if (config.HasBoardTempSensor)
                            {
                                tw.WriteLine(Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_BoardTemperature
                                    + " " + (SystemInfo.FirstOrDefault(a => a.Key.Equals("BoardTemperature")).Value ?? string.Empty));
                            }
                            // Joins VerCore, a dot and the Revision value; with no Revision entry
                            // the null joins as empty, which leaves a trailing dot.
                            tw.WriteLine(Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_Версия_сборки_программы__ + " " +
                                config.VerCore + "." + (SystemInfo.FirstOrDefault(a => a.Key.Equals("Revision")).Value));
                        }

                        if (Data != null)
                        {
                            foreach (var file in Data)
                            {
                                // The longer row with the file version is used only when
                                // SystemInfo is present.
                                if (SystemInfo != null)
                                    tw.WriteLine(Melrevio.CzgServices.Properties.Resources.TerminalSettingsDocXReportGenerator_GenerateReport2_FileinfoReport,
                                                            file.Name, file.Version, file.Size, file.ModifyTime.ToString());
                                else
                                    tw.WriteLine(Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr4,
                                                            file.Name, file.Size, file.ModifyTime.ToString());
                            }
                        }
                        // Unlike GenerateReport, an empty list still prints the heading, and a
                        // cannot-read line takes the place of the minimum row.
                        if (IsLzgMemoryBlockDspIdleTimes && DspIdleTimes91 != null)
                        {
                            tw.WriteLine(Environment.NewLine + Melrevio.CzgServices.Properties.Resources.Melrevio_ARM_ReportStr5);
                            var delimiterStr = "+";
                            delimiterStr = delimiterStr.PadRight(7, '-') + delimiterStr.PadRight(12, '-') + "+";
                            tw.WriteLine(delimiterStr);
                            if (DspIdleTimes91.Count > 0)
                            {
                                var minValue = DspIdleTimes91.Min();
                                var ind = DspIdleTimes91.IndexOf(minValue);

                                // Values here are printed unscaled, with one decimal.
                                tw.WriteLine("|min-{0,2}|{1,10:F1} |", ind, minValue);
                            }
                            else
                            {
                                tw.WriteLine(Melrevio.CzgServices.Properties.Resources.MainFormCantReadDspTimes);
                            }
                            
                            tw.WriteLine(delimiterStr);
                            // Every element from index 0 gets its own row, labelled with its own
                            // index.
                            for (int i = 0; i < DspIdleTimes91.Count; i++)
                            {
                                tw.WriteLine("|{0,3}   |{1,10:F1} |", i, DspIdleTimes91[i]);
                                tw.WriteLine(delimiterStr);
                            }
                        }
                    }

                    var settingsReportGen = new CzgConfigUstavkaTxtReportGenerator
                    {
                        ApplicationName = Application.ProductName,
                        ApplicationVersion = Application.ProductVersion
                    };
                    // groupIndex and the block hardware list are passed through to the settings
                    // section.
                    settingsReportGen.GenerateReport2(tw, config, BlockHardwareConfigurationDataList, useBlocks, groupIndex);
                }
            }
            catch (UnauthorizedAccessException)
            {
                throw;
            }
            catch
            {
                // Same cleanup as in GenerateReport: the partial file is removed before
                // rethrowing.
                if (File.Exists(fileName))
                    File.Delete(fileName);
                throw;
            }
        }
    }
}
