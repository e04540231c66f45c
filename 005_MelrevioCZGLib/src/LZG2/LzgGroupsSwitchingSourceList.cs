using System;

namespace Melrevio.CZGLib.LZG2
{
    using LZG;

    [Serializable]
    public class LzgGroupsSwitchingSourceList : LzgElementListComponent2<LzgGroupsSwitchingSource>
    {
        public const string _ComponentName = @"GroupsSwitchingSource";
        public override string ComponentName => _ComponentName;

        public LzgGroupsSwitchingSourceList(LzgConfig2 owner)
            : base(owner)
        { }
    }

    /// <summary>
    /// The element type is not marked [Serializable], unlike its list.
    /// </summary>
    public class LzgGroupsSwitchingSource : LzgElement<LzgGroupsSwitchingSourceList>
    {
    }
}
