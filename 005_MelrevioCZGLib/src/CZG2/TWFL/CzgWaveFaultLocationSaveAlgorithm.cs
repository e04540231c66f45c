/*
 * Writes the wave fault location component into an ETAL document. SaveComponentData takes the
 * document writer and section name from the section writer and hands them to
 * SaveWaveFaultLocation. That method writes an InputSignalOsill part only for wave fault clients.
 * It then writes a LineParameters part holding one entry per line model, named by the Line
 * resource text and a 1-based number.
 */
namespace Melrevio.CZGLib.CZG2.TWFL
{
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.ETAL;
    using Melrevio.Common.Properties;

    internal class CzgWaveFaultLocationSaveAlgorithm : CzgComponentSaveAlgorithm<CzgWaveFaultLocationParameters>
    {
        #region properties

        #endregion properties

        #region methods

        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgWaveFaultLocationParameters czgComponent)
        {
            IETALWriter writer = componentWriter.DocumentWriter;
            string componentName = componentWriter.SectionName;

            this.SaveWaveFaultLocation(writer, componentName, czgComponent);
        }

        protected virtual void SaveWaveFaultLocation(IETALWriter componentWriter, string componentName, CzgWaveFaultLocationParameters czgComponent)
        {
            int index = 1;
            // Four input-function flags per line for wave fault clients, one otherwise; each line
            // model creates four rows, so index 3 is the highest read.
            int occupiedInputs = czgComponent.Owner.Client.IsWaveFault ? 4 : 1;
            if (czgComponent.Owner.Client.IsWaveFault)
            {
                //Сохраняем сигнал запуска осцилл
                componentWriter.NewComponentPart(componentName, "InputSignalOsill");
                componentWriter.WriteElementParameter(componentName, "InputSignalOsill", 0,
                    czgComponent.HFOscillography.StartSignalOscillSelect);

            }
            componentWriter.NewComponentPart(componentName, "LineParameters");
            foreach (ParametersLinesModel item in czgComponent.ParametersLines)
            {
                // Positions 0 to occupiedInputs-1 hold 1/0 edit flags, then the start selection
                // and the signal follow: with four inputs that is positions 0-3, 4 and 5, with one
                // input 0, 1 and 2. A null selection is written as Features.None.
                int numberOfInput = 0;
                //Параметры линии
                for (numberOfInput = 0; numberOfInput < occupiedInputs; ++numberOfInput)
                    componentWriter.WriteElementParameter(componentName, string.Format("{0} {1}", Resources.Line, index),
                        numberOfInput, item.InputFunction[numberOfInput].EditFromARMAndTerm ? 1 : 0);
                //Уставка РПВ Линии
                componentWriter.WriteElementParameter(componentName, string.Format("{0} {1}", Resources.Line, index),
                    numberOfInput++, item.StartVFLSelectItemImos?.ToString() ?? Features.None);
                //Сигнал РПВ Линии
                componentWriter.WriteElementParameter(componentName, string.Format("{0} {1}", Resources.Line, index),
                    numberOfInput, item.SignalRPVSelectItemImos?.ToString() ?? Features.None);

                ++index;
            }
        }

        #endregion methods
    }
}
