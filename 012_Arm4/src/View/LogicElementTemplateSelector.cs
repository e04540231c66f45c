/*
 * Chooses one of three data templates, each set through a property, according to the runtime type
 * of the logic scheme item.
 */
using System.Windows;
using System.Windows.Controls;

namespace Arm4.View
{
    public class LogicElementTemplateSelector : DataTemplateSelector
    {
        #region Properties

        public DataTemplate PrimitiveTemplate { get; set; }

        public DataTemplate ActiveTemplate { get; set; }

        public DataTemplate UserElementTemplate { get; set; }

        #endregion // Properties

        #region Methods

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // This test runs first, so an item that is both an IActiveElement and a
            // UserElementViewModel gets ActiveTemplate. Null and every other type fall through to
            // PrimitiveTemplate.
            if (item is IActiveElement)
                return ActiveTemplate;

            return item is UserElementViewModel 
                ? UserElementTemplate : 
                PrimitiveTemplate;
        }

        #endregion // Methods
    }
}
