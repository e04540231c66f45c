/*
 * Marks a class with one or more inclusive version ranges, From to To; the single-string
 * constructor makes a range of exactly one version.
 */
using System;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.CZG
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
    internal sealed class SupportedCZGVersionsAttribute : Attribute
    {
        public string From { get; set; }
        public string To { get; set; }

        public SupportedCZGVersionsAttribute()
        {}

        public SupportedCZGVersionsAttribute(string czgVersion)
        {
            From = czgVersion;
            To = czgVersion;
        }

        /// <summary>
        /// Returns false while either bound is null; otherwise each bound goes through CZGVersion's
        /// string conversion, so a bound without four parts counts as 0.0.0.0.
        /// </summary>
        public bool CZGVersionSupported(CZGVersion czgVersion)
        {
            if(null == From || null == To)
                return false;

            return czgVersion >= (CZGVersion)From && czgVersion <= (CZGVersion)To;
        }
    }
}
