using System;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Names the file revision that a load or save algorithm reads or writes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    internal sealed class RevisionAttribute : Attribute
    {
        public string Revision { get; }

        public RevisionAttribute(string revision)
        {
            Revision = revision;
        }
    }
}
