/*
 * Holds the protections of a configuration under the component name "LibProtection". Load chooses
 * a loader class from the owner's LZGVersion and hands the reader and this list to it.
 */
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using System;

namespace Melrevio.CZGLib.LZG2.Protects
{
    [Serializable]
    public class LzgProtectsList2 : LzgElementListComponent2<LzgProtect2>
    {
        public const string _ComponentName = "LibProtection";

        #region Свойства

        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        #endregion

        public LzgProtectsList2(LzgConfig2 owner)
            : base(owner)
        {
        }

        internal void Load(IETALReader lzgReader)
        {
            var algorithm = this.Owner.LZGVersion >= (CZGVersion)"4.1.1.2" && this.Owner.LZGVersion < (CZGVersion)"5.0.0.0"
                                ? new LzgProtectListLoadAlgorithm_4_1_1_2()
                                : this.Owner.LZGVersion >= (CZGVersion)"4.1.1.0"
                                ? new LzgProtectListLoadAlgorithm_4_1_1_0()
                                : this.Owner.LZGVersion >= (CZGVersion)"4.0.1.0"
                                ? (LzgProtectListLoadAlgorithm_4_0_0_0)new LzgProtectListLoadAlgorithm_4_0_1_0()
                                : new LzgProtectListLoadAlgorithm_4_0_0_0();
            algorithm.Load(lzgReader, this);
        }
    }
}
