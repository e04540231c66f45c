using System;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;

namespace Melrevio.MnemoArt.ViewModels
{
    /// <summary>
    /// The scheme element that MnemoSchemeViewModel added, moved or removed.
    /// </summary>
    public class SchemeElementEventArgs : EventArgs
    {
        public SchemeElementEventArgs(MnemoSchemeElement schemeElement)
        {
            SchemeElement = schemeElement;
        }

        public MnemoSchemeElement SchemeElement { get; }
    }
}
