/*
 * Defines the GroupsSwitchingSource list component, whose element type has no fields of its own
 * beyond LzgElement.
 */
using System;

namespace Melrevio.CZGLib.LZG2
{
    using LZG;

    [Serializable]
    public class LzgGroupsSwitchingSourceList : LzgElementListComponent2<LzgGroupsSwitchingSource>
    {
        /// <summary>
        /// As a public const it can be read without an instance, and ComponentName returns it.
        /// </summary>
        public const string _ComponentName = @"GroupsSwitchingSource";
        public override string ComponentName => _ComponentName;

        public LzgGroupsSwitchingSourceList(LzgConfig2 owner)
            : base(owner)
        { }
    }

    /// <summary>
    /// The element type is marked [Serializable], like its list.
    /// </summary>
    [Serializable]
    public class LzgGroupsSwitchingSource : LzgElement<LzgGroupsSwitchingSourceList>
    {
    }
}
