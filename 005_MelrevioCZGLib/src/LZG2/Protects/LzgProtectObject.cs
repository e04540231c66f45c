/*
 * One protection object in an LzgProtectObjectsList; only code in this assembly can set its Code.
 */
using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Protects
{
    [Serializable]
    public class LzgProtectObject : LzgElement<LzgProtectObjectsList>
    {
        /// <summary>
        /// Метод защиты
        /// </summary>
        public string Code { get; internal set; }
    }
}
