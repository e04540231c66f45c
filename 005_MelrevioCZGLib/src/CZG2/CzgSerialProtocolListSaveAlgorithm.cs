/*
 * Serializes each serial protocol as a flat row of parameters. The row holds the one-based index
 * of its LZG protocol, three flags, four placeholder "r" slots, the count of additional
 * parameters, and then one slot per additional parameter. Each additional value is converted
 * according to its LZG limit type before it is written: a flag becomes "1" or "0", an enum name
 * becomes its stored value, and a flag-set string becomes a mask.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using NLog;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSerialProtocolListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CzgSerialProtocolList,CzgSerialProtocol>
    {
        private readonly Logger _log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Saves Serial protocol section element data.
        /// </summary>
        /// <param name="elementWriter">Fabric, that provides access to the output ETAL document of CZG DataBase. Fabric also contains sction name and element key for writing to.</param>
        /// <param name="element">CZG object, which binary data will be serialized.</param>
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgSerialProtocol element)
        {
            IETALWriter etalWriter = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;

            // One-based, so a protocol whose Index is 0 is written as 1.
            etalWriter.WriteElementParameter(sectionName, elementKey, 0, element.LzgProgramProtocol.Index+1);
            etalWriter.WriteElementParameter(sectionName, elementKey, 1, element.Enabled);
            etalWriter.WriteElementParameter(sectionName, elementKey, 2, element.WriteEnabled);

            etalWriter.WriteElementParameter(sectionName, elementKey, 3, element.ProgramSyncEnabled);
            
            
            // Enumerable.Range(4, 4) yields slots 4, 5, 6 and 7, and each gets the literal "r".
            foreach (int i in Enumerable.Range(4,4))
            {
                etalWriter.WriteElementParameter(sectionName, elementKey, i, "r");
            }

            // The count at slot 8 tells a reader how many value slots follow. With three
            // parameters, the values occupy slots 9, 10 and 11.
            etalWriter.WriteElementParameter(sectionName, elementKey, 8, element.AdditionalParameters.Count);
            int j = 9;
            foreach (CzgSerialProtocolAdditionalParameter additionalParameter in element.AdditionalParameters)
            {
                object val = additionalParameter.Value;

                // A parameter with no limit, or with a limit type not listed below, is written
                // unchanged.
                if (additionalParameter.Limit != null) 
                {
                    switch (additionalParameter.Limit.LimitType)
                    {
                        case LzgLimitType.Flag:
                            try
                            {
                                // If the value is not a bool, the cast throws. The message is
                                // logged at Info level, and the original value is written as is.
                                if ((bool) val) val = "1"; else val = "0";
                            } catch (System.Exception x)
                            {
                                _log.Info(x.Message);
                            }
                            break;
                        case LzgLimitType.EnumWithValue:
                            LzgLimitEnumWithValue desiredLimit = additionalParameter.Limit as LzgLimitEnumWithValue;
                            if (desiredLimit != null)
                            {
                                // The first enum entry whose Name equals the value replaces it. If
                                // no entry matches, the name itself is written.
                                foreach (EnumWithValue enumWithValue in desiredLimit.Values.Where(enumWithValue => enumWithValue.Name.Equals(val)))
                                {
                                    val = enumWithValue.Value;
                                    break;
                                }
                            }
                            break;
                        case LzgLimitType.FlagsSet:
                            LzgLimitFlagsSet desiredLimit1 = additionalParameter.Limit as LzgLimitFlagsSet;
                            if (desiredLimit1 != null)
                            {
                                // The value's string form is replaced by the mask returned by
                                // GetMaskByStringValue. A limit that fails the cast leaves the
                                // value unchanged.
                                val = desiredLimit1.GetMaskByStringValue(val.ToString());
                            }
                            break;

                    }
                    
                }
                // j starts at 9 and increases by one per parameter, in list order.
                etalWriter.WriteElementParameter(sectionName, elementKey, j++, val);
            }

        }
    }
}
