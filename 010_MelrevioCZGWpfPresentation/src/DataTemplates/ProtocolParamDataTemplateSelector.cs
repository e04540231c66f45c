/*
 * Picks the data template for each protocol parameter row from the parameter's limit type.
 * Enumerations with values, plain enumerations and flag sets each get their own template, and any
 * other limit type gets the default one unless the special case below applies.
 */
using System.Windows;
using System.Windows.Controls;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGWpfPresentation.ViewModels.Protocols;

namespace Melrevio.CZGWpfPresentation.DataTemplates
{
    public class ProtocolParamDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultTemplate { get; set; }
        public DataTemplate EnumWithValueTemplate { get; set; }
        public DataTemplate EnumTemplate { get; set; }
        public DataTemplate FlagTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var pvm = item as ParamViewModel;

            if (pvm != null)
            {
                switch (pvm.Limit.LimitType)
                {
                    case LzgLimitType.EnumWithValue:
                        return EnumWithValueTemplate;
                    case LzgLimitType.Enum:
                        return EnumTemplate;
                    case LzgLimitType.FlagsSet:
                        return FlagTemplate;
                    default:
                        // A parameter with any other limit type still gets the enum-with-value
                        // template when it has at least one value and its Index is 3 or 4. For
                        // example, Index 3 with an empty Values list falls through to
                        // DefaultTemplate.
                        if (pvm.Values != null && (pvm.Values.Count > 0 && (pvm.Index == 3 || pvm.Index == 4)))
                            return EnumWithValueTemplate;
                        return DefaultTemplate;
                }
            }

            // Items that are not ParamViewModel go to the base selector, which returns null.
            return base.SelectTemplate(item, container);
        }
    }
}
