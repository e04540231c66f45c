// Part of Syrotec.AltFXtension, the maker's own library, written from its callers.
using System;

namespace Syrotec.AltFXtension
{
    /// <summary>
    /// Marks a property or field that serialization leaves out (CzgImos2's *_Param wrappers of the
    /// plain values, which are saved themselves).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public sealed class SerializeIgnoreAttribute : Attribute
    {
    }
}
