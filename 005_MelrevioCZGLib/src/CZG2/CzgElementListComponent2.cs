/*
 * Base for element list components owned by a CzgConfig2. It exposes the owner already typed as
 * CzgConfig2.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    [Serializable]
    public abstract class CzgElementListComponent2<TElement> : CZGElementListComponent<TElement>
        where TElement : CZGObject, ICzgElement
    {
        protected CzgElementListComponent2(CzgConfig2 owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Ссылка на конфигурацию.
        /// </summary>
        public new CzgConfig2 Owner
        {
            // The constructor accepts only a CzgConfig2 owner, which is what this cast expects.
            get { return (CzgConfig2)base.Owner; }
        }
    }
}
