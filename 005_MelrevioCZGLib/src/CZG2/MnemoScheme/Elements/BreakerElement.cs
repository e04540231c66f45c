/*
 * Defines the breaker, a switch element drawn with a BreakerImage and passed to the switch base as
 * controllable, so its ControlEnabled depends only on whether a measuring is assigned.
 */
using System;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    ///Выключатель
    /// </summary>
    [Serializable]
    public class BreakerElement : SwitchElementBase
    {
        public BreakerElement() : base(new BreakerImage(), controllable: true) { }

        public override string Description
        {
            get { return Resources.BreakerElement; }
        }
    }
}
