// Part of Melrevio.Base, the maker's own library, written from its callers.
namespace Melrevio.Base.Extensions
{
    /// <summary>
    /// A caption and the value it stands for, as items of combo boxes.
    /// </summary>
    public class NameValuePair<TName, TValue>
    {
        public NameValuePair(TName name, TValue value)
        {
            Name = name;
            Value = value;
        }

        public TName Name { get; }

        public TValue Value { get; }

        public override string ToString()
        {
            return Name?.ToString() ?? string.Empty;
        }
    }
}
