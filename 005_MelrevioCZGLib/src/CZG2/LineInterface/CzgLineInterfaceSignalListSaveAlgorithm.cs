/*
 * Saves and loads the signals of a line-interface signal list as five parameters per signal under
 * a 1-based element key. Loading first creates one empty LineInterfaceSignal for each element in
 * the section, then fills each signal from the document.
 */
using System;
using Melrevio.Archiver;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.Common.Properties;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    #region SaveAlgorithm

    class CzgLineInterfaceSignalListSaveAlgorithm: CzgElementListComponentSaveAlgorithm<LineInterfaceSignalList, LineInterfaceSignal>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, LineInterfaceSignal element)
        {
            var czgSaver = elementWriter.DocumentWriter;
            var elementKey = elementWriter.ElementKey;
            var componentName = elementWriter.SectionName;

            // These five parameters are written in the order the load algorithm reads them back,
            // indexes 0 to 4.
            czgSaver.WriteElementParameter(componentName, elementKey, 0, element.RecInOut);
            czgSaver.WriteElementParameter(componentName, elementKey, 1, element.TransferInOut);
            czgSaver.WriteElementParameter(componentName, elementKey, 2, element.TransferMode);
            czgSaver.WriteElementParameter(componentName, elementKey, 3, element.TransferDuration);
            czgSaver.WriteElementParameter(componentName, elementKey, 4, element.IsInputBinding);
        }
    }

    #endregion SaveAlgorithm

    #region LoadAlgorithm

    class CzgLineInterfaceSignalListLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<LineInterfaceSignalList, LineInterfaceSignal>
    {
        protected override void CreateElements(IETALSectionReader componentReader, LineInterfaceSignalList component)
        {
            componentReader.GetElementsCount().Times(() => component.Add(new LineInterfaceSignal()));
        }

        protected override void LoadElementData(IETALElementReader elementReader, LineInterfaceSignal element)
        {
            // The section name is a format string filled with the 1-based line-interface number,
            // so each line interface reads its own section.
            var componentName = string.Format(elementReader.SectionName, element.Owner.LineInterface + 1);

            var czgLoader = elementReader.DocumentReader;

            // Element keys in the file are 1-based, hence Index + 1.
            var elementIndex = element.Index + 1;

            // Values missing from the file default, in order, to true, true, 1, 3 and false.
            element.RecInOut = czgLoader.ReadElementParameterAsBool(componentName, elementIndex, 0, true);
            element.TransferInOut = czgLoader.ReadElementParameterAsBool(componentName, elementIndex, 1, true);
            element.TransferMode = czgLoader.ReadElementParameterAsInt(componentName, elementIndex, 2, 1);
            element.TransferDuration = czgLoader.ReadElementParameterAsInt(componentName, elementIndex, 3, 3);
            element.IsInputBinding = czgLoader.ReadElementParameterAsBool(componentName, elementIndex, 4, false);

        }
    }

    #endregion LoadAlgorithm

}
