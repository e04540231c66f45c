/*
 * Adds to the partial ChainsView2 class a static lookup that pairs each of five chain types with a
 * fixed drawing colour, for example Fault with red and Control with blue.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;
using MementoMaster;

using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.Common;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.CZGForms.Views
{
    /// <summary>
    /// Class for Chains tab
    /// </summary>
    public partial class ChainsView2 : CzgDocumentView2, IChainsView2
    {
        /// <summary>
        /// One map shared by every ChainsView2 instance. Reading it with the indexer throws
        /// KeyNotFoundException for any CzgChainType2 value not listed here, while TryGetValue
        /// returns false instead. The readonly keyword fixes only the reference, so the entries
        /// themselves can still be changed at runtime.
        /// </summary>
        private static readonly Dictionary<CzgChainType2, Color> ChainColors = new Dictionary<CzgChainType2, Color>
                                                                                     {
                                                                                         { CzgChainType2.Vrcs , Color.Black },
                                                                                         { CzgChainType2.Fault , Color.Red },
                                                                                         { CzgChainType2.Dos , Color.Green },
                                                                                         { CzgChainType2.Control , Color.Blue },
                                                                                         { CzgChainType2.Oscilloscope , Color.DarkRed }
                                                                                     };
    }
}
