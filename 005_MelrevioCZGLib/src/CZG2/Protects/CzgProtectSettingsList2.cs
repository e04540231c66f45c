/*
 * Creates one CzgProtectSetting2 for each template setting, in template order.
 */
using System;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.CZG2.Protects
{
    [Serializable]
    public class CzgProtectSettingsList2 : CzgProtectChildElementsContainer<CzgProtectSetting2>
    {
        private CzgProtect2 czgProtect2;
        public CzgProtectSettingsList2(CzgProtect2 owner, LzgProtect2 lzgProtect) : base(owner)
        {
            czgProtect2 = owner;
            foreach (var setting in lzgProtect.Settings)
                Add(new CzgProtectSetting2(this, setting));
        }

        public override string GetPath()
        {
            // The path is the owner's path, the separator and the protect's Name.
            string p3 = Owner.GetPath() + Features.PathSeparationSymbol + (czgProtect2).Name;
            return p3;
        }
    }
}
