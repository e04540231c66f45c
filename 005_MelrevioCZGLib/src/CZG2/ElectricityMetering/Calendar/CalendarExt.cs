/*
 * Builds and keeps a metering point's calendar as a tree of years, months and days, where each day
 * holds a day category taken from the point's category list. One constructor fills in the whole
 * year of a given date and picks each day's category from a fixed month/day holiday list, then
 * from the weekday. The other constructor deep-copies another calendar and matches categories by
 * name in the new point's list. Both constructors subscribe to CategoryRemoved, so days whose
 * category has gone are moved to the first remaining category. The lookups return a year's days, a
 * month's days, chosen dates or one day's category, falling back to an empty sequence or the first
 * category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.ElectricityMetering.Category;

namespace Melrevio.CZGLib.CZG2.ElectricityMetering.Calendar
{
    public sealed class CalendarExt : CZGObject
    {
        /// <summary>
        /// The property is expression-bodied, so each read builds a new list. GetCategory compares
        /// only Month and Day, so the year written in each entry does not limit it: every entry
        /// matches that month and day in any year.
        /// </summary>
        public List< DateTime > HolidayDays => new List< DateTime >
            {
                new DateTime( 2023, 1, 1 ),new DateTime( 2023, 1, 2 ),new DateTime( 2023, 1, 3 ),new DateTime( 2023, 1, 4 ),new DateTime( 2023, 1, 5 ),
                new DateTime( 2023, 1, 6 ),new DateTime( 2023, 1, 7 ),new DateTime( 2023, 1, 8 ), new DateTime(2023, 2, 23),
                new DateTime( 2023, 3, 8 ),new DateTime( 2023, 5, 1 ),new DateTime( 2023, 5, 9 ), new DateTime(2023, 6, 12),
            };


        #region Constructor

        /// <summary>
        /// Fills in every day of the year of date. ctorFlag is true here, so the year list's
        /// changes are accepted at once.
        /// </summary>
        public CalendarExt( DateTime date, ElectricityMeteringPoint emp )
        {
            _emp = emp;
            UsedYears = new CzgList< YearExt >( this );
            RegisterChildEntity( UsedYears );
            AddFullYearDayExts( date.Year, true );

            // Removing the handler before adding it keeps this instance's handler attached only
            // once.
            emp.CategoryList.CategoryRemoved -= CategoryListOnCategoryRemoved;
            emp.CategoryList.CategoryRemoved += CategoryListOnCategoryRemoved;
        }

        /// <summary>
        /// Deep copy that keeps the source's years, months and days. Each day's category is found
        /// by name in emp's list, so a name with no match there leaves that day's category null.
        /// </summary>
        public CalendarExt( CalendarExt fromCopyCalendar, ElectricityMeteringPoint emp )
        {
            _emp = emp;
            UsedYears = new CzgList< YearExt >( this );
            RegisterChildEntity( UsedYears );

            //копирование всего календаря
            foreach ( var usedYear in fromCopyCalendar.UsedYears )
            {
                var yearExt = new YearExt( usedYear.YearNumber );

                foreach ( var monthExt in usedYear.MonthExts )
                {
                    var usedMonth = new MonthExt( monthExt.MonthNumber );

                    foreach ( var usedDay in monthExt.DayExts )
                    {
                        // The date is rebuilt from the container year and month numbers and the
                        // source day, which drops any time part of the source date.
                        var date = new DateTime( usedYear.YearNumber, monthExt.MonthNumber, usedDay.Date.Day );
                        var usedDayExt = new DayExt( date, emp.CategoryList.FirstOrDefault( c => c.Name == usedDay.Category.Name ) );
                        RegisterChildEntity( usedDayExt );
                        usedMonth.DayExts.Add( usedDayExt );
                        usedMonth.AcceptChanges();
                    }
                    yearExt.MonthExts.Add( usedMonth );
                    yearExt.AcceptChanges();
                }
                UsedYears.Add( yearExt );
            }

            emp.CategoryList.CategoryRemoved -= CategoryListOnCategoryRemoved;
            emp.CategoryList.CategoryRemoved += CategoryListOnCategoryRemoved;
        }
        
        #endregion
        
        private readonly ElectricityMeteringPoint _emp;

        public readonly CzgList< YearExt > UsedYears;

        /// <summary>
        /// Acts only when the sender is a DayCategoryList. Every day whose category that list no
        /// longer contains is given the list's first category. First throws if the list is empty.
        /// </summary>
        private void CategoryListOnCategoryRemoved( object sender, EventArgs e )
        {
            if ( !( sender is DayCategoryList dcl ) ) return;

            UsedYears.SelectMany( x => x.MonthExts ).SelectMany( xx => xx.DayExts ).Where( d => !dcl.Contains( d.Category ) )
                     .Each( day => day.Category = dcl.First() );
        }

        /// <summary>
        /// The holiday check comes first, so a listed holiday that falls on a Sunday gets the
        /// holiday category, not the Sunday one. If the chosen name is not in the point's list, for
        /// example because it was renamed, the point's first category is used.
        /// </summary>
        private DayCategory GetCategory( DateTime date )
        {
            var dayWeek = date.DayOfWeek;

            return ( HolidayDays.Any( d => d.Month == date.Month && d.Day == date.Day )
                       ? _emp.CategoryList.FirstOrDefault( c => c.Name == DayCategoryList.HolidayCategoryName )
                       : dayWeek switch
                       {
                           DayOfWeek.Saturday => _emp.CategoryList.FirstOrDefault( c => c.Name == DayCategoryList.SaturdayCategoryName ),
                           DayOfWeek.Sunday   => _emp.CategoryList.FirstOrDefault( c => c.Name == DayCategoryList.SundayCategoryName ),
                           _                  => _emp.CategoryList.FirstOrDefault( c => c.Name == DayCategoryList.WorkCategoryName ),
                       } ) ?? _emp.CategoryList.First();
        }

        /// <summary>
        /// Only date.Year is used. The days come out in month order, then in the order they were
        /// added, and a year that was never added gives an empty sequence.
        /// </summary>
        public IEnumerable< DayExt > GetYearDays( DateTime date )
        {
            return UsedYears.FirstOrDefault( y => y.YearNumber == date.Year )?.MonthExts.SelectMany( d => d.DayExts ) ??
                   Enumerable.Empty< DayExt >();
        }

        /// <summary>
        /// Looks up by year and month only. A missing year or month gives an empty sequence rather
        /// than null.
        /// </summary>
        public IEnumerable< DayExt > GetMonthDays( DateTime date )
        {
            return UsedYears.FirstOrDefault( y => y.YearNumber == date.Year )?.MonthExts
                            .FirstOrDefault( m => m.MonthNumber == date.Month )?.DayExts
                   ?? Enumerable.Empty< DayExt >();
        }

        /// <summary>
        /// days is enumerated several times, so a lazy sequence is re-evaluated each time.
        /// </summary>
        public IEnumerable< DayExt > GetSelectedDays( IEnumerable< DateTime > days, bool onlyMonth = true )
        {
            if ( days.IsEmpty() ) return Enumerable.Empty< DayExt >();

            // ReSharper disable once JoinDeclarationAndInitializer
            DayExt[] usedDays;

            if ( onlyMonth )
            {
                // The month is taken from the first date only, and the rest are matched by exact
                // DateTime equality. Dates in other months, or dates with a time of day, find no
                // day here.
                usedDays = GetMonthDays( days.First() ).Where( de => days.Contains( de.Date ) ).ToArray();
            }
            else
            {
                // Searches every stored year and filters each day's Date with the In extension
                // against days.
                usedDays = UsedYears.SelectMany( usedYear => usedYear.MonthExts, ( usedYear, monthExt ) => new { usedYear, monthExt } )
                                    .SelectMany( a => a.monthExt.DayExts, ( a, d ) => new { a, d } )
                                    .Where( a => a.d.Date.In( days ) ).Select( a => a.d ).ToArray();
            }

            return usedDays;
        }

        public bool YearExist( int yearNumber ) => UsedYears.Any( y => y.YearNumber == yearNumber );

        /// <summary>
        /// Does nothing if the year already exists. Otherwise it adds 12 months with
        /// DateTime.DaysInMonth days each, for example 29 days in February of a leap year. Each day
        /// is registered as a child of the calendar itself.
        /// </summary>
        public void AddFullYearDayExts( int yearNumber, bool ctorFlag = false )
        {
            if ( YearExist( yearNumber ) ) return;

            var yearExt = new YearExt( yearNumber );

            for ( var monthNumber = 1; monthNumber <= 12; monthNumber++ )
            {
                var monthExt = new MonthExt( monthNumber );

                for ( var day = 1; day <= DateTime.DaysInMonth( yearNumber, monthNumber ); day++ )
                {
                    var date = new DateTime( yearNumber, monthNumber, day );
                    var dayExt = new DayExt( date, GetCategory( date ) );
                    RegisterChildEntity( dayExt );
                    monthExt.DayExts.Add( dayExt );
                    monthExt.AcceptChanges();
                }
                yearExt.MonthExts.Add( monthExt );
            }

            yearExt.AcceptChanges();
            UsedYears.Add( yearExt );
            // Outside the constructor the year list's change is left unaccepted.
            if ( ctorFlag ) UsedYears.AcceptChanges();
        }

        /// <summary>
        /// The day is matched by exact Date, so a date with a non-zero time, or a year or month not
        /// present, falls back to the point's first category.
        /// </summary>
        public DayCategory GetDayCategory( DateTime date )
        {
            return UsedYears.FirstOrDefault( x => x.YearNumber == date.Year )?
                            .MonthExts.FirstOrDefault( x => x.MonthNumber == date.Month )?.DayExts.FirstOrDefault( x => x.Date == date )
                            ?.Category ?? _emp.CategoryList.First();
        }
    }

    /// <summary>
    /// A year node whose month list is registered as a child entity.
    /// </summary>
    public class YearExt : CZGObject
    {
        public int YearNumber { get; }

        public CzgList< MonthExt > MonthExts { get; }

        public YearExt( int _number )
        {
            YearNumber = _number;
            MonthExts = new CzgList< MonthExt >( this );
            RegisterChildEntity( MonthExts );
        }
    }

    /// <summary>
    /// A month node whose day list is registered as a child entity.
    /// </summary>
    public class MonthExt : CZGObject
    {
        public int MonthNumber { get; }

        public CzgList< DayExt > DayExts { get; }

        public MonthExt( int _month )
        {
            MonthNumber = _month;
            DayExts = new CzgList< DayExt >( this );
            RegisterChildEntity( DayExts );
        }
    }

    public class DayExt : CZGObject
    {
        public DateTime Date { get; }
        
        /// <summary>
        /// The category is held in a parameter object, and Category reads and writes its value
        /// through it.
        /// </summary>
        public ICzgParameter< DayCategory > Category_Param { get; set; }
        
        public DayCategory Category
        {
            get => this.GetCzgParameterValue( Category_Param );
            set => this.SetCzgParameterValue( Category_Param, value );
        }
        
        public DayExt( DateTime date, DayCategory category )
        {
            Date = date;
            
            Category_Param = this.CreateCzgParameter( category );
        }
    }
}
