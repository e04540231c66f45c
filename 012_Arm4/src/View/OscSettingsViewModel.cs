/*
 * Builds the editable oscillography settings list from a configuration and warns which
 * oscillograms stored on the terminal would be lost when the allowed count drops. OnUpdate creates
 * three time parameters that share one total recording window, plus read-only total-time and
 * maximum-count rows and a count range. Editing a time or the count runs BeforeChangeCountOscill,
 * which reads the terminal's file list and protection data and lists the files beyond the new
 * limit. After a time edit, CorrectionOscillogramsCount then clamps the stored count. _oscSettings
 * is shared by all these callbacks and is cleared on Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Arm4.Model;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using PropertiesOscill = Cfg.Properties.Resources;
using Cfg.Modbus;
using FileInfo = Cfg.Modbus.FileInfo;
using Message = Arm4.View.Message;


namespace Arm4.View
{
    class OscSettingsViewModel : ParametersViewModelBase
    {
        public OscSettingsViewModel() { }

        /// <summary>
        /// Settings object of the current configuration; null before the first OnUpdate and after
        /// Dispose.
        /// </summary>
        CzgOscillographySettings _oscSettings;
        /// <summary>
        /// Last maximum for which the deletion check ran; -1 means none yet, so the first
        /// qualifying change always runs.
        /// </summary>
        private int _prevMaxOscillCount = -1;

        protected override void OnUpdate(CzgConfig2 config)
        {
            _oscSettings = config.Soft.OscillographySettings;
            // The S_Osc permission decides whether any row is editable; it is applied to every row
            // at the end.
            var settingsEnabled = MainViewModel.AllowUserPermission(Terminal200Permissions.S_Osc);
            Settings = new List<ParameterViewModelBase>();

            int maxOscillographyTime = _oscSettings.GetMaxOscillographyTime();
            var oscillMaxCount=GetOscillMaxCount();

            // The value after 0.2 is the window left by the other two times, rounded to 3 decimals
            // away from zero; e.g. a 10 s total with 3 s crash and 2 s after-crash leaves 5 s.
            Settings.Add(new TimeSpanParamViewModel(
                           _oscSettings.TimeBeforeCrash_Param, 
                           TimeSpanParamViewModel.Component.Seconds, 0.2,
                           Math.Round(maxOscillographyTime - _oscSettings.MaximumCrashTime.TotalSeconds - _oscSettings.TimeAfterCrash.TotalSeconds, 3, MidpointRounding.AwayFromZero),
                           "", PropertiesOscill.TimeBeforeCrash, PropertiesOscill.UnitSec)
            {
                UpdatePage = true,
                AfterChange = span =>
                {
                    // Order matters: the check compares the new maximum with the count's old value
                    // before CorrectionOscillogramsCount lowers the count to that maximum.
                    this.BeforeChangeCountOscill(this.GetOscillMaxCount());
                    this.CorrectionOscillogramsCount();
                }
            });

            Settings.Add(new TimeSpanParamViewModel(
                            _oscSettings.MaximumCrashTime_Param,
                            TimeSpanParamViewModel.Component.Seconds, 0.5,
                            Math.Round(maxOscillographyTime - _oscSettings.TimeBeforeCrash.TotalSeconds - _oscSettings.TimeAfterCrash.TotalSeconds, 3,  MidpointRounding.AwayFromZero),
                            "", PropertiesOscill.MaximumCrashTime, PropertiesOscill.UnitSec)
            {
                UpdatePage = true,
                AfterChange = span =>
                {
                    this.BeforeChangeCountOscill(this.GetOscillMaxCount());
                    this.CorrectionOscillogramsCount();
                }
            });

            Settings.Add(new TimeSpanParamViewModel(
                            _oscSettings.TimeAfterCrash_Param,
                            TimeSpanParamViewModel.Component.Seconds, 0.2,
                            Math.Round(maxOscillographyTime - _oscSettings.TimeBeforeCrash.TotalSeconds - _oscSettings.MaximumCrashTime.TotalSeconds, 3, MidpointRounding.AwayFromZero),
                            "", PropertiesOscill.TimeAfterCrash, PropertiesOscill.UnitSec)
            {
                UpdatePage = true,
                AfterChange = span =>
                {
                    this.BeforeChangeCountOscill(this.GetOscillMaxCount());
                    this.CorrectionOscillogramsCount();
                }
            });

            Settings.Add(new ParameterViewModel("", PropertiesOscill.MaxOscillographyTime, maxOscillographyTime.ToString(),
                                                PropertiesOscill.UnitSec, PropertiesOscill.PrerecordTimeMaxAccidentTimeTimeAfterAnAccidentShouldNotExceedThisParameter) { Enabled = false });

            // Math.Min(1, max) gives a lower bound of 1, or of max itself when max is below 1;
            // BeforeChange runs the same deletion check with the count passed to it.
            Settings.Add(new ParameterRangeViewModel<int>(_oscSettings.OscillogramsCount_Param, Math.Min(1, oscillMaxCount), 
                                                          oscillMaxCount, "", PropertiesOscill.OscillogrammsCount)
            {
                BeforeChange = this.BeforeChangeCountOscill
            });

            Settings.Add(new ParameterViewModel("", PropertiesOscill.MaximumOscillogrammsCount, oscillMaxCount.ToString()) {Enabled = false});

            // A row stays enabled only if it already was and the user has permission, so the two
            // read-only rows stay disabled either way.
            Settings.ForEach(x => x.Enabled = x.Enabled & settingsEnabled);
            OnPropertyChanged("Settings");
        }

        private void BeforeChangeCountOscill(int maxOscillCount)
        {
            // Runs only when the new maximum is at most the count's old value, differs from the
            // current count and was not just checked; e.g. old count 8 and new maximum 5 checks
            // once for 5.
            if (this._oscSettings != null &&
                maxOscillCount <= this._oscSettings.OscillogramsCount_Param.OldValue &&
                this._oscSettings.OscillogramsCount_Param.Value != maxOscillCount &&
                 maxOscillCount != this._prevMaxOscillCount)
            {
                // Filled inside the progress action and read after Execute returns.
                var oscForDel = string.Empty;
                this._prevMaxOscillCount = maxOscillCount;
                ProgressView.Execute(PropertiesOscill.Wait, (() =>
                {
                    List<KeyValuePair<string, FileInfo>> filesList = new List<KeyValuePair<string, FileInfo>>();
                    // Nothing is listed when the folder is empty; names without ".a" and files
                    // whose info cannot be read are skipped.
                    var list = MainViewModel.T200Static.Connection.Client.GetFilesList(@"C:\Oscill\");
                    if (list == null || list.Count == 0) return;
                    foreach (var file in list.Where(f => f.Contains(".a")))
                    {
                        var s = MainViewModel.T200Static.Connection.Client.GetFileInfo(@"C:\Oscill\" + file);
                        if (s == null)
                            continue;

                        filesList.Add(new KeyValuePair<string, FileInfo>(file, s));
                    }

                    var mem = MainViewModel.T200Static.MemoryMap.OscState;
                    var protectIndexs = new List<int>();

                    var protectionEnabled = MainViewModel.T200Static.Config.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)@"4.5.0.2";
                    if (protectionEnabled && MainViewModel.T200Static.Connection.ReadMemoryIntoBlock(mem))
                    {
                        //индекс: 0 индекс последней записанной осциллограммы, индекс: 1..N номер защиты , вызвавшей осциллографирование
                        var count = BitConverter.ToUInt16(mem.Data, 0);
                        for (var i = 1; i <= count; i++)
                            protectIndexs.Add(BitConverter.ToUInt16(mem.Data, i << 1));

                    }

                    // Newer versions order files newest first by date; older ones order them by
                    // extension text.
                    filesList = protectionEnabled
                                    ? filesList.OrderByDescending(f => f.Value.Date).ToList()
                                    : filesList.OrderBy(f => Path.GetExtension(f.Key)).ToList();

                    var enableOscills = filesList.Where(f =>
                    {
                        if (!protectionEnabled)
                        {
                            // Older versions keep files named like name.aN or name.oN with N at or
                            // above the new maximum; e.g. "x.a7" is kept for maximum 5.
                            var match = Regex.Match(f.Key, @"^(?<fileName>\w+).(a|A|o|O)(?<num>\d+)$", RegexOptions.IgnoreCase);
                            return match.Success && int.Parse(match.Groups["num"].Value, CultureInfo.InvariantCulture) >= maxOscillCount;
                        }

                        int index;
                        // Substring(2) drops ".a", so ".a12" gives 12; an unparsable extension
                        // (-1) or an index found in protectIndexs excludes the file.
                        if (!Int32.TryParse(Path.GetExtension(f.Value.Path).Substring(2), out index))
                            index = -1;
                        var checkResult = index == -1 || protectIndexs.Contains(index);
                        return !checkResult;

                    }).ToList();

                    // Excluded files use up part of the limit: 10 files, 8 candidates and maximum
                    // 5 leave 3, so candidates from position 3 on are listed.
                    maxOscillCount -= filesList.Count - enableOscills.Count;

                    enableOscills.Where(osc => enableOscills.IndexOf(osc) >= maxOscillCount).Each(suffix =>
                    {
                        oscForDel = oscForDel + @" " + suffix.Key + @",";
                    });

                }), false);

                if (oscForDel.Length > 0)
                {
                    // Removes the trailing comma left by the " name," pieces.
                    oscForDel = oscForDel.Substring(0, oscForDel.Length - 1);
                    Message.Info(string.Format(PropertiesOscill.AfterRecordingTheSettingsInTheTerminalTheFollowingWaveformsWillBeDeleted0, oscForDel));
                }

            }
        }

        private int GetOscillMaxCount()
        {
            // A positive CfgAndHdrFileSize selects the size-aware overload of the maximum-count
            // calculation.
            var cfgFileSize = ((TerminalInfoViewModel)MainViewModel.Instance.TerminalInfo).SystemInfo.CfgAndHdrFileSize;
            var maxOscillCount = cfgFileSize > 0 ? _oscSettings.GetMaximumOscillogrammsCount(cfgFileSize) :
            _oscSettings.GetMaximumOscillogrammsCount();//макс. возможное кл-во осцилл-грамм
            return maxOscillCount;
        }

        private void CorrectionOscillogramsCount()
        {
            var oscillogramsMaxCount = this.GetOscillMaxCount();
            // Only lowers the count, never raises it.
            if (this._oscSettings.OscillogramsCount > oscillogramsMaxCount)
                this._oscSettings.OscillogramsCount = oscillogramsMaxCount;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Cleared after base disposal so the null check in BeforeChangeCountOscill stops later
            // callbacks.
            _oscSettings = null;
        }
    }
}
