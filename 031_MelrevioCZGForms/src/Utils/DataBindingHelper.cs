/*
 * Adds Windows Forms data bindings from typed lambda expressions rather than string names. Both
 * overloads turn the control-side and source-side expressions into member-name strings with
 * StaticReflection.GetMemberName and pass them to the control's DataBindings collection. The first
 * overload leaves formatting and update mode at the defaults of ControlBindingsCollection.Add; the
 * second forwards them.
 */
using Syrotec.AltFXtension;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace Melrevio.CZGForms.Utils
{
    /// <summary>
    /// Биндинги
    /// </summary>
    public static class DataBindingHelper
    {
        /// <summary>
        /// Добавить биндинг
        /// </summary>
        /// <param name="control"></param>
        /// <param name="controlProperty"></param>
        /// <param name="dataSource"></param>
        /// <param name="dataSourceProperty"></param>
        public static void AddDataBinding<TControl, TDataSource>(
            this TControl control,
            Expression<System.Func<TControl, object>> controlProperty,
            TDataSource dataSource,
            Expression<System.Func<TDataSource, object>> dataSourceProperty)
            where TControl : Control
        {
            // The control expression's name becomes the bound property and the source expression's
            // name becomes the data member, so whatever string GetMemberName yields for each is
            // used as-is.
            control.DataBindings.Add(
                StaticReflection.GetMemberName(control, controlProperty),
                dataSource,
                StaticReflection.GetMemberName(dataSource, dataSourceProperty));
        }


        /// <summary>
        /// Добавить биндинг
        /// </summary>
        /// <param name="control"></param>
        /// <param name="controlProperty"></param>
        /// <param name="dataSource"></param>
        /// <param name="dataSourceProperty"></param>
        /// <param name="formattingEnabled"></param>
        /// <param name="updateMode"></param>
        public static void AddDataBinding<TControl, TDataSource>(
            this TControl control,
            Expression<System.Func<TControl, object>> controlProperty,
            TDataSource dataSource,
            Expression<System.Func<TDataSource, object>> dataSourceProperty,
            bool formattingEnabled, 
            System.Windows.Forms.DataSourceUpdateMode updateMode)
            where TControl : Control
        {
            // formattingEnabled turns on Format/Parse conversion of the value, and updateMode sets
            // when control edits reach the source: for example, OnPropertyChanged writes on every
            // change instead of on validation.
            control.DataBindings.Add(
                StaticReflection.GetMemberName(control, controlProperty),
                dataSource,
                StaticReflection.GetMemberName(dataSource, dataSourceProperty),
                formattingEnabled,
                updateMode);
        }
    }
}
