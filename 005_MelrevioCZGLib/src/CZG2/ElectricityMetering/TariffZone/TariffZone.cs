/*
 * Describes one tariff zone of a day: a start time, an end time and a tariff number, each stored
 * as a CZG parameter. Setting TimeStart or TimeEnd stores the value and then raises the matching
 * change event; TariffNumber raises none. The second constructor derives a zone covering the last
 * round minutes of another zone, which TariffZoneList uses when adding a zone.
 */
using System;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.ElectricityMetering.TariffZone
{
    public class TariffZone : CZGElement<TariffZoneList>
    {
        public ICzgParameter<DateTime> timeStart_Param { get; set; }

        public ICzgParameter<DateTime> timeEnd_Param { get; set; }

        public ICzgParameter<int> tariffNumber_Param { get; set; }

        public const string Midnight = "24:00";
        /// <summary>
        /// Step in minutes for splitting and adding zones; round = 10 gives ten-minute pieces.
        /// </summary>
        public const int round = 10;

        public DateTime TimeStart
        {
            get => GetCzgParameterValue(timeStart_Param);
            set
            {
                SetCzgParameterValue(timeStart_Param, value);
                OnTimeStartChanged();
            }
        }

        public DateTime TimeEnd
        {
            get => GetCzgParameterValue(timeEnd_Param);
            set
            {
                SetCzgParameterValue(timeEnd_Param, value);
                OnTimeEndChanged();
            }
        }

        public int TariffNumber
        {
            get => GetCzgParameterValue(tariffNumber_Param);
            set => SetCzgParameterValue(tariffNumber_Param, value);
        }

        public event EventHandler TimeStart_changed;

        void OnTimeStartChanged()
        {
            TimeStart_changed?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler TimeEnd_changed;

        void OnTimeEndChanged()
        {
            TimeEnd_changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Length in whole minutes, truncated: 00:00 to 12:00 gives 720. A zone ending at the next
        /// day's midnight is measured across the date change, so 12:00 to the next 00:00 also gives
        /// 720.
        /// </summary>
        public int Period => (int) (TimeEnd - TimeStart).TotalMinutes;

        #region Constructors

        public TariffZone(DateTime _start, DateTime _end, int tariffNumber)
        {
            timeStart_Param = CreateCzgParameter(_start);
            timeEnd_Param = CreateCzgParameter(_end);
            tariffNumber_Param = CreateCzgParameter(tariffNumber);
        }
        public TariffZone(TariffZone _tariffZone)
        {
            // The new zone ends where the source ends and starts round minutes earlier, so a
            // source ending at 12:00 gives 11:50 to 12:00. The source itself is not changed here.
            timeStart_Param = CreateCzgParameter(_tariffZone.TimeEnd.AddMinutes(-round));
            timeEnd_Param = CreateCzgParameter(_tariffZone.TimeEnd);
            tariffNumber_Param = CreateCzgParameter(_tariffZone.TariffNumber);
        }

        #endregion
    }
}
