/*
 * Builds the display strings for a project start page from the loaded configuration: the project
 * file path, the file's last write time with a relative age, and the client's descriptive fields.
 * UpdateProperties reads CzgConfig after the base refresh. GetHumanReadTimeSpanFrom turns the gap
 * between now and the file time into one localized phrase taken from the resources.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    class CzgProjectStartupViewModel : ViewModelBase
    {
        /// <summary>
        /// Путь к файлу проекта КЗ
        /// </summary>
        public string CzgProjectFilePath { get; private set; }

        /// <summary>
        /// Дата последнего изменения файла проекта
        /// </summary>
        public string ModificationDateTime { get; private set; }

        public string Delivery { get; private set; }
        public string ProtectObject { get; private set; }

        public string Cabinet { get; private set; }
        public string Terminal { get; private set; }
        public Visibility TerminalRowVisibility { get; private set; }

        protected override void UpdateProperties()
        {
            base.UpdateProperties();
            // With no configuration loaded, the method returns early and the properties set below
            // keep their previous values.
            if(CzgConfig == null)
                return;

            //File
            CzgProjectFilePath = CzgConfig.FileName;
            // When the path does not exist, the date text is "n/a" instead of a time.
            if (File.Exists(CzgConfig.FileName))
            {
                var fileDateTime = File.GetLastWriteTime(CzgConfig.FileName);
                var humanReadable = GetHumanReadTimeSpanFrom(fileDateTime);
                // Produces the date and time in the current culture, followed by the relative age
                // in parentheses.
                ModificationDateTime = string.Format(CultureInfo.CurrentCulture, "{0} ({1})", fileDateTime, humanReadable);
            }
            else
            {
                ModificationDateTime = "n/a";
            }

            //Descr
            Delivery = CzgConfig.Client.DeliveryName;
            ProtectObject = CzgConfig.Client.ProtectObject;
            if (CzgConfig.CzgVersion >= (CZGVersion)"4.5.0.7")
            {
                Cabinet = CzgConfig.Client.CubicleName;
                Terminal = CzgConfig.Client.Name;
                TerminalRowVisibility = Visibility.Visible;
            }
            else
            {
                Cabinet = CzgConfig.Client.Name;
                TerminalRowVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Treats the difference between now and pastTime as a tick count from 0001-01-01. On that
        /// DateTime, Year-1, Month-1 and Day-1 are the whole elapsed years, months and days, and
        /// Hour and Minute are the elapsed hours and minutes.
        /// </summary>
        private static string GetHumanReadTimeSpanFrom(DateTime pastTime)
        {
            var now = DateTime.Now;
            // A file time in the future gives a negative difference, which is clamped to zero
            // ticks so that the DateTime constructor does not throw.
            var ticks = Math.Max(now.Ticks - pastTime.Ticks, DateTime.MinValue.Ticks);
            // Example: 40 days elapsed gives ts = 0001-02-10, so Month-1 shows 1. An elapsed 3
            // days 5 hours gives 0001-01-04 05:00, so Day-1 shows 3.
            var ts = new DateTime(Math.Min(ticks, DateTime.MaxValue.Ticks));
            // The branches are tried in order and the first match wins. The order is: a calendar
            // year gap over one, a gap of exactly one, a month change together with more than 28
            // days, more than 24 hours, a day change of one, then clock hour and minute changes,
            // and otherwise under a minute. The tests compare calendar fields, but the counts come
            // from ts. For example, December 2020 to January 2022 passes the first test yet shows
            // 1 year.
            if (Convert.ToInt16(now.Year) - Convert.ToInt16(pastTime.Year) > 1)
            {
                var years = ts.Year - 1;
                string yearString = Properties.Resources.CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom_год;
                // Above four years the second resource word form replaces the first.
                if (years > 4)
                    yearString = Properties.Resources.CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom_лет;
                return string.Format(CultureInfo.CurrentCulture, Properties.Resources.CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom_прошло_больше_года, years, yearString);
            }
            else if (Convert.ToInt16(now.Year) - Convert.ToInt16(pastTime.Year) == 1)
                return Properties.Resources.CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom_год_назад;
            else if ((Convert.ToInt16(now.Month) - Convert.ToInt16(pastTime.Month) >= 1) && (now.Subtract(pastTime).Days > 28))
                return string.Format(CultureInfo.CurrentCulture, Properties.Resources.CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom__0__мес__назад, ts.Month - 1);
            else if (now.Subtract(pastTime).TotalHours > 24)
                return string.Format(CultureInfo.CurrentCulture, Properties.Resources.CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom__0__дн__назад, ts.Day - 1);
            else if ((Convert.ToInt16(now.Day) - Convert.ToInt16(pastTime.Day)) == 1)
                return Properties.Resources.CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom_вчера;
            else if ((Convert.ToInt16(now.Hour) - Convert.ToInt16(pastTime.Hour)) >= 1)
                return string.Format(CultureInfo.CurrentCulture, Properties.Resources.CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom__0__ч__назад, ts.Hour);
            else if ((Convert.ToInt16(now.Minute) - Convert.ToInt16(pastTime.Minute)) >= 1)
                return string.Format(CultureInfo.CurrentCulture, Properties.Resources.CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom__0__мин__назад, ts.Minute);
            else
                return Properties.Resources.CzgProjectStartupViewModel_GetHumanReadTimeSpanFrom_прошло_меньше_минуты;
        }
    }
}
