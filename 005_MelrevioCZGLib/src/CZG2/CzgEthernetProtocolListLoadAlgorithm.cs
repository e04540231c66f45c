/*
 * Rebuilds an Ethernet protocol list from a stored section: CreateElements first creates one entry
 * per stored element, then LoadElementData fills each entry's flags and additional parameters.
 * Element parameter 0 selects the LZG program protocol, parameters 1 to 3 hold the flags, and
 * additional parameters are read from position 9 in the order the entry lists them, mirroring the
 * save algorithm.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.Helpers;

namespace Melrevio.CZGLib.CZG2
{
  internal class CzgEthernetProtocolListLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<CzgEthernetProtocolList, CzgEthernetProtocol>
  {
    protected override void CreateElements(IETALSectionReader componentReader, CzgEthernetProtocolList component)
    {
      var lzgProgramProtocols = component.Owner.LZGConfig.ProgramProtocols;
      component.Clear();
      // Parameter 0 is a 1-based program protocol number, checked to lie within 1..Count before
      // being turned into a 0-based index; Add re-sorts after each entry, so the list ends up in
      // program protocol order rather than file order.
      1.UpTo(componentReader.GetElementsCount()).Each(elementKey =>
      {
        int protocolIndex = componentReader.Element(elementKey).Parameter(0)
                                           .WithCheckingInRange(1, lzgProgramProtocols.Count, Properties.Resources.CzgEthernetProtocolListLoadAlgorithm_CreateElements_В_lzg_файле_не_найден_указанный_программный_протокол_).AsInt(0) - 1;
        var lzgProgramProtocol = lzgProgramProtocols[protocolIndex];
        var czgProtocol = new CzgEthernetProtocol(lzgProgramProtocol);
        component.Add(czgProtocol);
      });
    }

    protected override void LoadElementData(IETALElementReader elementReader, CzgEthernetProtocol element)
    {
      element.Enabled = elementReader.ParameterAsBool(1);
      // Only the write flag has an explicit fallback, false, when the parameter is absent.
      element.WriteEnabled = elementReader.ParameterAsBool(2, false);
      element.ProgramSyncEnabled = elementReader.ParameterAsBool(3);

      // Positions 4 to 8 are not read; the stored count at 8 is ignored and the number of values
      // comes from the LZG definition.
      int paramIndex = 9;
      foreach (var additionalParam in element.AdditionalParameters)
      {
        string paramValue = elementReader.ParameterAsString(paramIndex, string.Empty);
        if (additionalParam.Limit != null)
        {
          // An empty stored value falls back to the Limit's default when that default is not
          // empty.
          if (string.IsNullOrEmpty(paramValue)
              && !string.IsNullOrEmpty(additionalParam.Limit.DefaultValue))
            paramValue = additionalParam.Limit.DefaultValue;
          switch (additionalParam.Limit.LimitType)
          {
            case LzgLimitType.Flag:
              // Any value other than "0" is true, including an empty one with no default.
              additionalParam.Value = paramValue.Equals("0") == false;
              break;
            case LzgLimitType.EnumWithValue:
              if (additionalParam.Limit is LzgLimitEnumWithValue)
              {
                // The first entry whose Value matches gives its Name; with no match the
                // constructor's default stays.
                foreach (var enumWithValue in (additionalParam.Limit as LzgLimitEnumWithValue).Values.Where(enumWithValue => paramValue.Equals(enumWithValue.Value)))
                {
                  additionalParam.Value = enumWithValue.Name;
                  break;
                }
              }
              break;
            case LzgLimitType.FlagsSet:
              var limit = additionalParam.Limit as LzgLimitFlagsSet;
              // The value must be a decimal unsigned number; an empty value with no default reads
              // as no flags set.
              ulong mask = string.IsNullOrEmpty(paramValue) ? 0 : ulong.Parse(paramValue);
              string retValue = string.Empty;
              // Each flags entry whose AddingMask shares a bit with the mask adds its name, joined
              // by ", ": a mask of 5 matches entries with masks 1 and 4 but not 2. When the Limit
              // is not an LzgLimitFlagsSet the value is left unchanged.
              if (limit != null)
              {
                foreach (var flagsSet in limit.Values)
                {
                  if ((mask & flagsSet.AddingMask) != 0)
                  {
                    if (string.IsNullOrEmpty(retValue))
                      retValue = flagsSet.Name;
                    else
                      retValue = retValue + ", " + flagsSet.Name;
                  }
                }
                additionalParam.Value = retValue;
              }
              break;
            default:
              additionalParam.Value = paramValue;
              break;
          }
        }
        else
        {
          additionalParam.Value = paramValue;
        }
        paramIndex++;
      }

    }
  }
}
