/*
 * Rebuilds the serial protocol list from a stored section in two passes. CreateElements empties
 * the list, then creates one entry for each stored element. That entry uses the LZG program
 * protocol named by the element's slot 0, which holds a 1-based index checked against the protocol
 * count. LoadElementData then reads the three flags from slots 1 to 3 and the additional
 * parameters from slot 9 onward, converting each stored text according to its limit type.
 */
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZGFileIO;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSerialProtocolListLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<CzgSerialProtocolList, CzgSerialProtocol>
    {
        protected override void CreateElements(IETALSectionReader componentReader, CzgSerialProtocolList component)
        {
            var lzgProgramProtocols = component.Owner.LZGConfig.ProgramProtocols;
            // Clearing first drops any entries the list constructor seeded, so only stored entries
            // remain.
            component.Clear();
            1.UpTo(componentReader.GetElementsCount()).Each(
                elementKey =>
                    {
                        var paramFromElement = componentReader.Element(elementKey).Parameter(0);
                        // For example, a stored 3 selects protocols[2].
                        var protocolInLZGIndex = CZGLoadChecking.WithCheckingInRange(paramFromElement, 1, lzgProgramProtocols.Count, "Protocol in LZG NOT found!").AsInt(0) - 1;

                        var lzgProgramProtocol = lzgProgramProtocols[protocolInLZGIndex];
                        // Counting earlier entries of the same protocol numbers Modbus RTU clients
                        // in stored order, e.g. the third such entry gets count 2 and the suffix "
                        // 3".
                        var czgSerialProtocol = new CzgSerialProtocol(lzgProgramProtocol, component.Count(p => p.LzgProgramProtocol == lzgProgramProtocol));
                        component.Add(czgSerialProtocol);
                    }
            );
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgSerialProtocol element)
        {
            element.Enabled = elementReader.ParameterAsBool(1);
            element.WriteEnabled = elementReader.ParameterAsBool(2, false);
            element.ProgramSyncEnabled = elementReader.ParameterAsBool(3);
            // Additional parameters occupy one slot each from 9, in AdditionalParameters order,
            // e.g. the third is read from slot 11.
            int i = 9;
            foreach (var additionalParameter in element.AdditionalParameters)
            {
                var paramValue = elementReader.ParameterAsString(i, string.Empty);
                if (additionalParameter.Limit != null)
                {
                    if (string.IsNullOrEmpty(paramValue) && !string.IsNullOrEmpty(additionalParameter.Limit.DefaultValue)) paramValue = additionalParameter.Limit.DefaultValue;

                    switch (additionalParameter.Limit.LimitType)
                    {
                        case LzgLimitType.Flag:
                            // Anything but "0" is true, including an empty value whose default is
                            // also empty.
                            additionalParameter.Value = !paramValue.Equals("0");
                            break;
                        case LzgLimitType.EnumWithValue:
                            // Stores the name of the first entry whose Value equals the text; with
                            // no match, the value keeps what the constructor assigned.
                            if (additionalParameter.Limit is LzgLimitEnumWithValue)
                                foreach (var enumWithValue in ((LzgLimitEnumWithValue)additionalParameter.Limit).Values.Where(enumWithValue => paramValue.Equals(enumWithValue.Value)))
                                {
                                    additionalParameter.Value = enumWithValue.Name;
                                    break;
                                }
                            break;
                        case LzgLimitType.FlagsSet:
                            ulong mask;

                            // A non-numeric mask falls back to the default; an empty default reads as
                            // no flags set, and ulong.Parse throws if the default is not numeric.
                            if (!ulong.TryParse(paramValue, out mask)) // если текущее значение не число (не успел сохраниться проект), берем значение по default
                                mask = string.IsNullOrEmpty(additionalParameter.Limit.DefaultValue) ? 0 : ulong.Parse(additionalParameter.Limit.DefaultValue);

                            // For a limit of another class, the value is left as it was.
                            if (additionalParameter.Limit is LzgLimitFlagsSet) additionalParameter.Value = ((LzgLimitFlagsSet)additionalParameter.Limit).GetStringValueByMask(mask);
                            break;
                        default:
                            // Other limit types, and parameters without a limit, keep the text
                            // exactly as stored.
                            additionalParameter.Value = paramValue;
                            break;
                    }
                }
                else
                {
                    additionalParameter.Value = paramValue;
                }
                i++;
            }
        }
    }
}
