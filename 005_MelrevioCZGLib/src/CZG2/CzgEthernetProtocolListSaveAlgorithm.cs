/*
 * Writes each Ethernet protocol entry as one element: position 0 holds the program protocol index
 * plus one, undoing the minus one applied on load, 1 to 3 the three flags, 4 to 7 a fixed "r"
 * marker, 8 the additional parameter count, and 9 onward each additional parameter. Values are
 * converted back from their in-memory form to stored text or numbers, reversing the load
 * algorithm's conversions.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using NLog;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Helpers;

namespace Melrevio.CZGLib.CZG2
{
  internal class CzgEthernetProtocolListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CzgEthernetProtocolList, CzgEthernetProtocol>
  {

    protected override void SaveElementData(IETALElementWriter elementWriter, CzgEthernetProtocol element)
    {

      var documentWriter = elementWriter.DocumentWriter;
      string sectionName = elementWriter.SectionName;
      string elementKey = elementWriter.ElementKey;

      // Индекс программного протокола.
      documentWriter.WriteElementParameter(sectionName, elementKey, 0, element.LzgProgramProtocol.Index + 1);
      // Включение протокола.
      documentWriter.WriteElementParameter(sectionName, elementKey, 1, element.Enabled);
      // Признак разрешения записи.
      documentWriter.WriteElementParameter(sectionName, elementKey, 2, element.WriteEnabled);
      // Признак синхронизации. 
      documentWriter.WriteElementParameter(sectionName, elementKey, 3, element.ProgramSyncEnabled);
      // -- Указатели на общие фиксированные таблицы ---
      foreach (var usedShortParamIndex in Enumerable.Range(4, 4))
        documentWriter.WriteElementParameter(sectionName, elementKey, usedShortParamIndex, "r");
      // -- Указатели на общие фиксированные таблицы ---

      // Количество дополнительных параметров.
      documentWriter.WriteElementParameter(sectionName, elementKey, 8, element.AdditionalParameters.Count);

      // Additional parameters follow the entry's list order, which the load algorithm reads back
      // from position 9.
      int paramIndex = 9;
      foreach (CzgEthernetProtocolAdditionalParameter additionalParam in element.AdditionalParameters)
      {
        var value = additionalParam.Value;
        if (additionalParam.Limit != null)
        {
          switch (additionalParam.Limit.LimitType)
          {
            case LzgLimitType.Flag:
              // A Flag value that is not a bool makes the cast throw; the message is logged at
              // Info level and the original value is written unchanged.
              try
              {
                value = ((bool)value) ? "1" : "0";
              }
              catch (System.Exception e)
              {
                LogManager.GetCurrentClassLogger().Info(e.Message);
              }
              break;
            case LzgLimitType.EnumWithValue:
              // Maps the displayed Name back to its stored Value; with no match the Name itself is
              // written.
              if (additionalParam.Limit is LzgLimitEnumWithValue)
              {
                foreach (var enumWithValue in
                    (additionalParam.Limit as LzgLimitEnumWithValue).Values.Where(enumWithValue => enumWithValue.Name.Equals(value)))
                {
                  value = enumWithValue.Value;
                  break;
                }
              }
              break;
            case LzgLimitType.FlagsSet:
              // The comma-joined flag names are turned back into a numeric mask; the value must be
              // non-null since ToString is called on it.
              if (additionalParam.Limit is LzgLimitFlagsSet)
              {
                var limit = additionalParam.Limit as LzgLimitFlagsSet;
                value = limit.GetMaskByStringValue(value.ToString());
              }
              break;
            case LzgLimitType.IPAdress:
              // The value must be non-null here as well.
              value = value.ToString().RemoveLeadingZerosFromIpAddress();
              break;
            // Other limit types, like parameters without a Limit, are written as held.
            default:
              break;
          }
        }
        documentWriter.WriteElementParameter(sectionName, elementKey, paramIndex++, value);
      }

    }
  }
}
