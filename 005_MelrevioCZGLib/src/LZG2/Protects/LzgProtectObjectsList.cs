/*
 * A list component of protection objects, reported under the component name "ProtectObject" and
 * owned by the LzgConfig2 passed to the constructor.
 */
using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Protects
{
    [Serializable]
    public class LzgProtectObjectsList : LzgElementListComponent2<LzgProtectObject>
    {
        public const string _ComponentName = "ProtectObject";

        public override string ComponentName
        {
            get
            {
                return _ComponentName;
            }
        }

        public LzgProtectObjectsList(LzgConfig2 owner)
            : base(owner)
        {
        }
    }
}
