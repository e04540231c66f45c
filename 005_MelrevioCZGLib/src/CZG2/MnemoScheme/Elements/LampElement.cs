/*
 * Switch-style element built on SwitchElementBase with a LampElementImage and false as the second
 * base argument, described by a resource string.
 */
using System;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    [Serializable]
    public class LampElement : SwitchElementBase
    {
        public LampElement()
			:base(new LampElementImage(), false )
        {
        }

        public override string Description
        {
            get { return Properties.Resources.LampElement; }
        }
    }
}
