/*
 * Saves and loads the time slots of a line interface, one element per slot holding its command,
 * telemechanics and reserve-command flags. The three per-part flag sets sit at fixed parameter
 * offsets and telemechanics sits at parameter 6. Both sides loop over the MaxPartCount parts given
 * by the configuration. Loading creates an empty slot for each element, then fills it from a
 * section named after the 1-based line-interface number.
 */
using System;
using System.Linq;
using Melrevio.Archiver;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.Common.Properties;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
    #region SaveAlgorithm

    class CzgLineInterfaceTimeSlotListSaveAlgorithm: CzgElementListComponentSaveAlgorithm<LineInterfaceTimeSlotList, LineInterfaceTimeSlot>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, LineInterfaceTimeSlot element)
        {
            var czgSaver = elementWriter.DocumentWriter;
            var elementKey = elementWriter.ElementKey;
            var componentName = elementWriter.SectionName;

            var slotsCount = element.Owner.Owner.UpaskInterfaceSettings.MaxPartCount;

            // With MaxPartCount 6, commands take parameters 0 to 5, first reserve 7 to 12 and
            // second reserve 13 to 18, which leaves parameter 6 for telemechanics.
            Enumerable.Range(0, slotsCount)
                .Each(i =>
                {
                    czgSaver.WriteElementParameter(componentName, elementKey, i, element.Commands_Param[i].Value);
                    czgSaver.WriteElementParameter(componentName, elementKey, 7 + i, element.FirstReservCommands_Param[i].Value);
                    czgSaver.WriteElementParameter(componentName, elementKey, 13 + i, element.SecondReservCommands_Param[i].Value);
                });

            czgSaver.WriteElementParameter(componentName, elementKey, 6, element.Telemehanic);

        }
    }

    #endregion SaveAlgorithm

    #region LoadAlgorithm

    class CzgLineInterfaceTimeSlotListLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<LineInterfaceTimeSlotList, LineInterfaceTimeSlot>
    {
        protected override void CreateElements(IETALSectionReader componentReader, LineInterfaceTimeSlotList component)
        {
            componentReader.GetElementsCount().Times(() => component.Add(new LineInterfaceTimeSlot()));
        }

        protected override void LoadElementData(IETALElementReader elementReader, LineInterfaceTimeSlot element)
        {
            // The section name is a format string filled with the 1-based line-interface index.
            var componentName = string.Format(elementReader.SectionName, element.Owner.LineInterfaceIndex + 1);

            var czgLoader = elementReader.DocumentReader;

            // Elements in the file are keyed from 1.
            var elementIndex = element.Index + 1;
            var slotsCount = element.Owner.Owner.UpaskInterfaceSettings.MaxPartCount;

            Enumerable.Range(0, slotsCount)
                .Each(i =>
                    {
                        // Flags missing from the file load as false.
                        element.SetCzgParameterValue(element.Commands_Param[i], czgLoader.ReadElementParameterAsBool(componentName, elementIndex, i, false));
                        element.SetCzgParameterValue(element.FirstReservCommands_Param[i], czgLoader.ReadElementParameterAsBool(componentName, elementIndex, 7 + i, false));
                        element.SetCzgParameterValue(element.SecondReservCommands_Param[i], czgLoader.ReadElementParameterAsBool(componentName, elementIndex, 13 + i, false));
                    });

            element.Telemehanic = czgLoader.ReadElementParameterAsBool(componentName, elementIndex, 6, false);

        }
    }

    #endregion LoadAlgorithm

}
