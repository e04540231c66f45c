/*
 * Extends the previous save step: for a parameters-line discrete signal it writes 8 to parameter
 * 2, the one-based line index to parameter 3 and 0 to parameter 4. The loader reads parameters 2
 * and 3 back.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
    internal class CzgMatrixSaveAlgorithm_5_0_0_3 : CzgMatrixSaveAlgorithm_5_0_0_2
    {
        protected override void SaveImosProperties( IETALElementWriter elementWriter, CzgImos2 imos )
        {
            base.SaveImosProperties( elementWriter, imos );
            
            IETALWriter  documentWriter = elementWriter.DocumentWriter;
            string       sectionName    = elementWriter.SectionName;
            string       elementKey     = elementWriter.ElementKey;

            int  lineData, lineGroup, lineProperties;

            var df = imos.DiscreteSignal;

            // A null signal, or a signal of any other type, adds nothing.
            if ( df?.SignalType != CzgDiscreteSignalType.ParametersLineSignal ) return;

            lineData = 8;
            // Stored one-based, so LineIndex 2 is written as 3 and loaded back as 2. A signal of
            // this type that is not a CzgWaveFaultLinesSignal is written as 1.
            lineGroup = ( df as CzgWaveFaultLinesSignal )?.LineIndex + 1 ?? 1;
            lineProperties = 0;

            documentWriter.WriteElementParameter( sectionName, elementKey, 2, lineData   );
            documentWriter.WriteElementParameter( sectionName, elementKey, 3, lineGroup  );
            documentWriter.WriteElementParameter( sectionName, elementKey, 4, lineProperties );
        }
    }
}
