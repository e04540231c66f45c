/*
 * Defines the Truck switch element, drawn with a TruckImage and left at the switch base's default
 * controllable flag of true.
 */
using System;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Разъединитель
    /// </summary>
    [Serializable]
    public class Truck : SwitchElementBase
    {
        public Truck()
            : base(new TruckImage())
        {
        }

        public override string Description
        {
            get { return Resources.Truck; }
        }
    }
}
