/*
 * Holds the day categories of a configuration, with colors drawn from a stack of eight. Each new
 * category pops a color, and removing a category pushes its color back and raises CategoryRemoved.
 * A new list creates four default categories that take four of the colors. A copy takes the
 * source's categories and the colors still free in the source. Every added category's tariff zone
 * list is registered as a child entity, and the color stack is registered as well.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.ElectricityMetering.TariffZone;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.ElectricityMetering.Category
{
    public class DayCategoryList : CzgElementListComponent2<DayCategory>
    {
        #region Constructor

        public DayCategoryList( CzgConfig2 owner ) : base( owner )
        {
            _stack = new CzgStack< Color >( this );
            // _freeColors is a field initializer, so it is already set when this runs. The last
            // color pushed is the first popped.
            _freeColors.Each( _stack.Push );
            RegisterChildEntity( _stack );

            // The four defaults pop the last four colors of the array, leaving four for
            // AddCategory.
            DefaultCategories( owner ).Each( AddCategory );
        }

        public DayCategoryList( DayCategoryList fromCopy ) : base( fromCopy.Owner )
        {
            _stack = new CzgStack< Color >( this );
            // Only colors still free in the source are pushed, in array order rather than in the
            // source stack's order.
            _freeColors.Where( c => c.In( fromCopy._stack ) ).Each( _stack.Push );
            RegisterChildEntity( _stack );
            
            fromCopy.Each( c => AddCategory( new DayCategory( c ) ) );
        }

        #endregion

        public const int MaxCategoryCount = 8;

        public event EventHandler CategoryRemoved;

        public override string ComponentName => null;

        private readonly Color[] _freeColors =
        {
            Color.BlueViolet, Color.GreenYellow, Color.Cyan, Color.DodgerBlue, Color.PaleVioletRed,
            Color.Gold, Color.Orange, Color.DarkCyan
        };
        private readonly CzgStack< Color > _stack;
        
        public static readonly string WorkCategoryName = Resources.EM_Working;
        public static readonly string SaturdayCategoryName = Resources.EM_Saturday;
        public static readonly string SundayCategoryName = Resources.EM_Sunday;
        public static readonly string HolidayCategoryName = Resources.EM_Holiday;

        private void OnCategoryRemoved()
        {
            CategoryRemoved?.Invoke( this, EventArgs.Empty );
        }

        /// <summary>
        /// Returns null once the color stack is empty.
        /// </summary>
        public DayCategory AddCategory()
        {
            if ( _stack.IsEmpty() ) return null;

            var category = new DayCategory( this ) { CategoryColor = _stack.Pop(), TariffZones = new TariffZoneList( Owner ) };
            AddCategory( category );

            return category;
        }

        public void RemoveCategory( DayCategory category )
        {
            // The color is read before removal, and it is returned to the stack only if Remove
            // succeeds, so a failed removal neither duplicates a color nor raises the event.
            var color = category.CategoryColor;

            if ( !Remove( category ) ) return;

            _stack.Push( color );
            OnCategoryRemoved();
        }

        /// <summary>
        /// Resets the color pool to all eight colors before the base clears the categories.
        /// CategoryRemoved is not raised here.
        /// </summary>
        public override void ClearAll()
        {
            _stack.Clear();
            _stack.AddRange( _freeColors );

            base.ClearAll();
        }

        public bool CheckNameForDuplicate( string name )
        {
            // Only the stored names are lower-cased, so the caller must pass name already
            // lower-cased for a case-insensitive match.
            return this.FirstOrDefault( d => d.Name.ToLower( CultureInfo.CurrentCulture ) == name ) != null;
        }
        
        private void AddCategory( DayCategory category )
        {
            Add( category );
            RegisterChildEntity( category.TariffZones );
        }
        
        private IEnumerable< DayCategory > DefaultCategories( CzgConfig2 conf )
        {
            // The array is built eagerly, so the four pops happen in this order during the call.
            return new[] 
            {
                new DayCategory ( this, "Рабочие", "Working", "Días de trabajo" ) { CategoryColor = _stack.Pop(), TariffZones = new TariffZoneList( conf ) },
                new DayCategory ( this, "Суббота", "Saturday", "Sábado" ) { CategoryColor = _stack.Pop(), TariffZones = new TariffZoneList( conf ) },
                new DayCategory ( this, "Воскресенье", "Sunday", "Domingo" ) { CategoryColor = _stack.Pop(), TariffZones = new TariffZoneList( conf ) },
                new DayCategory ( this, "Праздники", "Holidays", "Fiesta" ) { CategoryColor = _stack.Pop(), TariffZones = new TariffZoneList( conf ) }
            };
        }
    }
}
