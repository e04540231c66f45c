/*
 * Display helpers for list items. One maps each analog measuring component to a localized resource
 * name. The other turns a phase index into a letter after a localized prefix. The name table is
 * shared static data that the indication measurings' change handler also reads.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    public class AnlogMeasuringComponentListItem
    {
        /// <summary>
        /// Exactly five components have names here; ToString and the handler in IndicationMeasuring
        /// throw KeyNotFoundException for any value missing from this table.
        /// </summary>
        public static readonly Dictionary<AnalogMeasuringComponent, string> AnlogMeasuringComponentNames = new Dictionary<AnalogMeasuringComponent, string>
                                                                                                            {
                                                                                                                { AnalogMeasuringComponent.MagnitudeInAbsolute, Resources.AnlogMeasuringComponentListItem_AnlogMeasuringComponentNames_Модуль__абс__ },
                                                                                                                { AnalogMeasuringComponent.MagnitudeInNominals, Resources.AnlogMeasuringComponentListItem_AnlogMeasuringComponentNames_Модуль__ном__ },
                                                                                                                { AnalogMeasuringComponent.MagnitudeInPrimary, Resources.AnlogMeasuringComponentListItem_AnlogMeasuringComponentNames_Модуль__первич__ },
                                                                                                                { AnalogMeasuringComponent.Angle, Resources.AnlogMeasuringComponentListItem_AnlogMeasuringComponentNames_Угол },
                                                                                                                { AnalogMeasuringComponent.Frequency, Resources.AnlogMeasuringComponentListItem_AnlogMeasuringComponentNames_Частота },
                                                                                                            };

        public AnalogMeasuringComponent Value { get; set; }

        public AnlogMeasuringComponentListItem(AnalogMeasuringComponent analogMeasuringComponent)
        {
            Value = analogMeasuringComponent;
        }

        public override string ToString()
        {
            return AnlogMeasuringComponentNames[Value];
        }
    }

    public class ProtectInputPhaseItem
    {
        public int PhaseIndex { get; set; }

        public ProtectInputPhaseItem(int phaseIndex)
        {
            PhaseIndex = phaseIndex;
        }

        public override string ToString()
        {
            // Adds the index to the character code of 'A': 0 gives A, 1 gives B and 2 gives C. No
            // range check is made, so 3 gives D.
            return Resources.ProtectInputPhaseItem_ToString_ф__ + ((char)((int)'A' + PhaseIndex)).ToString();
        }
    }
}
