using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Server
{
    /// <summary>
    /// Represents the <see cref="CzgIec104CommandList" /> save algorithm for format 4.5.1.3.
    /// </summary>
    internal class CzgIec104CommandListSaveAlgorithm_4_5_1_3
        : CzgElementListComponentSaveAlgorithm<CzgIec104CommandList, CzgIec104Command>
    {
        /// <summary>
        /// Saves the <paramref name="element" /> data in the specified <see cref="IETALElementWriter" />.
        /// </summary>
        /// <param name="elementWriter">The element writer.</param>
        /// <param name="element">The element.</param>
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgIec104Command element)
        {
            // Only the Russian name is written; the other language texts are not stored in this
            // format.
            elementWriter
                .WriteParameter(0, (int)element.Group)
                .WriteParameter(1, element.Name_Param.Ru)
                .WriteParameter(2, element.Address)
                .WriteParameter(3, element.CtlModel.Index - 1)
                .WriteParameter(4, element.SwitchControl?.Index + 1 ?? 0);
        }
    }
}
