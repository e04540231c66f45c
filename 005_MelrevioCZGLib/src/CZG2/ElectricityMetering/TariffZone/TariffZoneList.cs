/*
 * Keeps the ordered tariff zones of a day category and edits them as a whole. A new list starts
 * with two zones: today 00:00 to 12:00 at tariff 0, and 12:00 to the next midnight at tariff 1.
 * Adding and splitting cut round-minute pieces off an existing zone, and merging replaces several
 * zones with one that covers their whole span.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.ElectricityMetering.TariffZone
{
    public class TariffZoneList : CzgElementListComponent2<TariffZone>
    {
        public const int MaxTariffCount = 8;

        public override string ComponentName
        {
            get { return null; }
        }

        public TariffZoneList(CzgConfig2 owner)
            : base(owner)
        {
            DefaultTariffZones().Each(Add);
        }

        /// <summary>
        /// Carves the last ten minutes off tariffZone into a new zone placed right after it: 00:00
        /// to 12:00 becomes 00:00 to 11:50 plus 11:50 to 12:00, with the same tariff. The copy is
        /// built before the end is shortened, because it reads the old end.
        /// </summary>
        public void AddTariffZone(TariffZone tariffZone)
        {
            var newTariffZone = new TariffZone(tariffZone);
            tariffZone.TimeEnd = tariffZone.TimeEnd.AddMinutes(-TariffZone.round);
            Insert(tariffZone.Index + 1, newTariffZone);
        }

        /// <summary>
        /// Replaces the given zones with one spanning the earliest start to the latest end, using
        /// the first zone's tariff. The new zone is inserted at the first zone's Index before the
        /// originals are removed. An empty list throws from Min.
        /// </summary>
        public void MergeTariffZones(List<TariffZone> tariffZones)
        {
            var newTariffZone = new TariffZone(tariffZones.Min(tz => tz.TimeStart), tariffZones.Max(tz => tz.TimeEnd), tariffZones.First().TariffNumber);
            Insert(tariffZones.First().Index, newTariffZone);
            tariffZones.ForEach(tz => Remove(tz));
        }

        /// <summary>
        /// Splits the first ten minutes off into a new zone inserted before tariff: 12:00 to 24:00
        /// becomes 12:00 to 12:10 and 12:10 to 24:00.
        /// </summary>
        public void SplitTariffZone(TariffZone tariff)
        {
            var newTariffZone = new TariffZone(tariff.TimeStart, tariff.TimeStart.AddMinutes(TariffZone.round), tariff.TariffNumber);
            Insert(tariff.Index, newTariffZone);
            tariff.TimeStart = tariff.TimeStart.AddMinutes(TariffZone.round);
        }
        private static IEnumerable<TariffZone> DefaultTariffZones()
        {
            return new[]
            {
                new TariffZone(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0),
                    new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 12, 0,
                        0),0),
                new TariffZone(new DateTime(DateTime.Now.Year, DateTime.Now.Month,
                    DateTime.Now.Day, 12,
                    0, 0),GetDate(),1),
            };

        }
        /// <summary>
        /// Returns midnight at the start of the next day, rolling over month and year. On the last
        /// day of a 30-day month, DaysInMonth is 30, which is less than day + 1 = 31, so the first
        /// of the next month is returned; in December the year increases instead.
        /// </summary>
        public static DateTime GetDate()
        {
            var date = DateTime.Now;
            return DateTime.DaysInMonth(date.Year, date.Month) < date.Day + 1 
                ? date.Month < 12 
                    ? new DateTime(date.Year, date.Month + 1, 1) 
                    : new DateTime(date.Year + 1, 1, 1) 
                : new DateTime(date.Year, date.Month, date.Day + 1);
        }
    }

}
