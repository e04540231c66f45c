using System;

namespace Melrevio.CZGLib.CZG2.Matrix
{
    /// <summary>
    /// Marks a property that holds the parameter behind another property and is not itself
    /// serialized.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class SerializeIgnoreAttribute : Attribute
    {
    }
}
