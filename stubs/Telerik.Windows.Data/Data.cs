// Stand-in for Telerik.Windows.Data (not served here): filtering/sorting enums, aggregate functions, group descriptors, enum items.
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Data")]

namespace Telerik.Windows.Data
{
    public enum FilteringMode { FilterRow }

    public enum SortingState { }

    /// <summary>A column footer's aggregate (the stand-in grid shows no footers).</summary>
    public abstract class AggregateFunction
    {
        public string ResultFormatString { get; set; }
    }

    public class MaxFunction : AggregateFunction { }

    public class AggregateFunctionCollection : Collection<AggregateFunction> { }

    public interface IGroupDescriptor { }

    public abstract class GroupDescriptorBase : IGroupDescriptor
    {
        public System.ComponentModel.ListSortDirection? SortDirection { get; set; }
    }

    /// <summary>Groups the grid's rows by the value of the property named by Member.</summary>
    public class GroupDescriptor : GroupDescriptorBase
    {
        public string Member { get; set; }
    }

    public class GroupDescriptorCollection : ObservableCollection<IGroupDescriptor> { }

    public interface ISortDescriptor { }

    public class SortDescriptorCollection : ObservableCollection<ISortDescriptor> { }
}

namespace Telerik.Windows.Data
{
    /// <summary>One member of an enum as a list item: its value and the text shown for it
    /// (the DescriptionAttribute where the member has one, else the name).</summary>
    public class EnumMemberViewModel
    {
        public EnumMemberViewModel(object value, string displayName)
        {
            Value = value;
            DisplayName = displayName;
        }

        public object Value { get; }
        public string DisplayName { get; }

        public override string ToString() => DisplayName;
    }

    public static class EnumDataSource
    {
        /// <summary>The members of TEnum in declaration order, skipping those marked [Browsable(false)].</summary>
        public static System.Collections.Generic.IEnumerable<EnumMemberViewModel> FromType<TEnum>()
        {
            return typeof(TEnum).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
                .Where(f => (f.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), false)
                                .FirstOrDefault() as System.ComponentModel.BrowsableAttribute)?.Browsable != false)
                .Select(f => new EnumMemberViewModel(f.GetValue(null),
                    (f.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false)
                        .FirstOrDefault() as System.ComponentModel.DescriptionAttribute)?.Description ?? f.Name))
                .ToList();
        }
    }
}

namespace Telerik.Windows.Data
{
    /// <summary>Groups the rows by a key taken from each element; the groups are ordered by a key taken from the group.</summary>
    public class GroupDescriptor<TElement, TKey, TSortingKey> : GroupDescriptorBase
    {
        public System.Linq.Expressions.Expression<System.Func<TElement, TKey>> GroupingExpression { get; set; }
        public System.Linq.Expressions.Expression<System.Func<IGrouping<TKey, TElement>, TSortingKey>> GroupSortingExpression { get; set; }
    }
}
