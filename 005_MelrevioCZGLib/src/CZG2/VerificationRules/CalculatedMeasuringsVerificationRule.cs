using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.CodeDom.Compiler;
using Microsoft.CSharp;

using Melrevio.CZGLib.IEC61850Model;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.CalcMeasuring;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CzgVerification;

using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
  internal class CalculatedMeasuringsVerificationRule : CzgConfigVerificationRule
  {
    public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
    {
      CzgConfig2 config = (CzgConfig2)czgConfig;

      // Only attributes with the CO or ST functional constraint can be matched to formula path
      // references.
      IEnumerable<FCEnum> fcl =
        new FCEnum[]
        {
          FCEnum.CO,
          FCEnum.ST
        };
      // If any container in the chain is missing, attrList is null; the later Any() == true test
      // treats that the same as an empty list.
      List<Attribute61850> attrList =
        config?.IEDContainer?.DevContainer?.IEDs
          ?.SelectMany(ied => ied.GetAllSubElements<Attribute61850>())
          .Where(attr => fcl.Contains(attr.Fc))
          .ToList();

      if (config.CzgVersion >= (CZGVersion)"4.5.0.3" && config.CalculatedMeasuringList.Count > 0)
      {
        // The used-attribute list is emptied here and refilled from the first pass before the flag
        // is set true for the second pass.
        List<Attribute61850> usedAttrList = config.CalculatedMeasuringList.Iec61850UsedAttributes;
        config.CalculatedMeasuringList.CanUseAttributesList = false;
        usedAttrList.Clear();

        // Each GetDetailedFormula call receives this list and gathers (function type, argument)
        // pairs from all formulas.
        List<KeyValuePair<CalcMeasFuncTypes, string>> detailedFormulaFuncs = new List<KeyValuePair<CalcMeasFuncTypes, string>>();
        foreach (var calcMeasParam in config.CalculatedMeasuringList)
        {
          string sss;
          // In this pass the return value and the expanded text in sss are ignored; only the
          // gathered functions matter.
          CalcMeasServices.GetDetailedFormula(config, calcMeasParam.SmartFormula, out sss, detailedFormulaFuncs, calcMeasParam.Index + 1);

          // DoEvents lets the Windows Forms message loop run between formulas during a long check.
          System.Windows.Forms.Application.DoEvents();
        }
        // KeyValuePair equality compares both key and value, so two formulas referencing the same
        // path leave one entry.
        detailedFormulaFuncs = detailedFormulaFuncs.Distinct().ToList();

        if (attrList?.Any() == true)
        {
          // Every CO/ST attribute whose Path equals a referenced path is added, so one path can
          // add several attributes.
          detailedFormulaFuncs
            .Where(x => x.Key == CalcMeasFuncTypes.IEC61850PathForVarTable)
            .ToList()
            .ForEach(x =>
              usedAttrList.AddRange(attrList.Where(att => att.Path == x.Value)));
        }
        // The list is emptied so that the second pass gathers its functions afresh.
        detailedFormulaFuncs.Clear();
        config.CalculatedMeasuringList.CanUseAttributesList = true;

        foreach (var calcMeasParam in config.CalculatedMeasuringList)
        {
          var f = calcMeasParam.SmartFormula;
          string s;

          // On success, the expanded text s is converted and stored as DisplayFormula; on failure,
          // the measuring's name goes into an error.
          if (CalcMeasServices.GetDetailedFormula(config, f, out s, detailedFormulaFuncs, calcMeasParam.Index + 1))
            calcMeasParam.DisplayFormula = config.CalculatedMeasuringList.ConvertFormulaToDisplay(s);
          else
            verificationResult.AddErrorMessage(string.Format(Properties.Resources.ErrorInCalcMeasFormula, calcMeasParam.Name));

          System.Windows.Forms.Application.DoEvents();
        }
        config.CalculatedMeasuringList.CanUseAttributesList = false;

        //Проверка импульсных входов на уникальность по имени
        var discreteInputFuncs = detailedFormulaFuncs
          .Distinct()
          .Where(x => x.Key == CalcMeasFuncTypes.DiscreteInput)
          .ToList();
        //находим все сущности Imos, к которым привязаны логические сигналы из calulated measurings
        discreteInputFuncs
          .ForEach(x =>
          {
            // An address is looked up first alone, then as address + ":" + name. For example,
            // "A:B" matches an Imos with address "A" and name "B" when no Imos has the address
            // "A:B".
            CzgImos2 imosRu1 = config.Matrix.ImosList.
              FirstOrDefault(i => i.FSAddress_Param.Ru == x.Value);
            CzgImos2 imosRu2 = imosRu1 ?? 
              config.Matrix.ImosList.
                FirstOrDefault(i => i.FSAddress_Param.Ru + ":" + i.Name_Param.Ru == x.Value);
            CzgImos2 imosEn1 = config.Matrix.ImosList.
              FirstOrDefault(i => i.FSAddress_Param.En == x.Value);
            CzgImos2 imosEn2 = imosEn1 ?? 
              config.Matrix.ImosList.
                FirstOrDefault(i => i.FSAddress_Param.En + ":" + i.Name_Param.En == x.Value);
            System.Windows.Forms.Application.DoEvents();
            // An error is raised only when both the Ru and En lookups find an entry and the
            // entries are different objects.
            if (imosRu2 == null || imosEn2 == null || imosRu2 == imosEn2)
              return;
            //если найдено больше 1-го дискретного входа, выбрасываем ошибку
            verificationResult.AddErrorMessage(
              string.Format(
                Properties.Resources.CzgConfigImosVerificationRule_ImosAddressDuplicate,
                x.Value));
          });
      }

      List<String> errMsgList = 
        config.CzgVersion >= (CZGVersion)"4.5.0.3" ? 
        new List<string>() : 
        config.CalculatedMeasuringList.VerifyFormuls();
      foreach (string errMsg in errMsgList)
      {
        verificationResult.AddErrorMessage(errMsg);
      }

      if (OscillWordsCountCheck(config))
        verificationResult.AddErrorMessage(Properties.Resources.CalculatedMeasuringsVerificationRule_Verify_OscWords);
      if (DspWordsCountCheck(config))
        verificationResult.AddErrorMessage(Properties.Resources.CalculatedMeasuringsVerificationRule_Verify_DspWords);
      if (RegWordsCountCheck(config))
        verificationResult.AddErrorMessage(Properties.Resources.CalculatedMeasuringsVerificationRule_Verify_RegWordsCount);

      // The formula must equal "BoardTemperature()" exactly; only the first such measuring is
      // named in the warning.
      CalculatedMeasuring calcBoardTemp = config.CalculatedMeasuringList.FirstOrDefault(a => a.SmartFormula.Equals("BoardTemperature()"));
      if (!config.HasBoardTempSensor && calcBoardTemp != null)
      {
          // The warning needs the CPU block's LzgName, so without a CPU block nothing is reported.
          if (config.BlockList.CpuBlock != null)
          {
              verificationResult.AddWarningMessage(
                  string.Format(Properties.Resources.CalculatedMeasuringsVerificationRule_LogicBlockDoesNotSupportFunction, config.BlockList.CpuBlock.LzgName, calcBoardTemp.SmartFormula)
              );
          }
      }

    }

    /// <summary>
    /// Used when the LZG has no CalcMeasure_OscWords limit of type LzgLimitEnum.
    /// </summary>
    private const int DefaultMaxCountOscWords = 32;

    private static bool OscillWordsCountCheck(CzgConfig2 config)
    {
      // Logic measurings pack 16 to a word; the others take one word each. For example, 20 logic
      // and 3 other measurings give 3 + ceil(20/16) = 5 words.
      int oscMeasCount = config.CalculatedMeasuringList.Count(cm => cm.Oscillography && cm.IsLogic);
      int logMeasCount = config.CalculatedMeasuringList.Count(cm => cm.Oscillography && !cm.IsLogic);
      int words = logMeasCount + (int)Math.Ceiling(oscMeasCount / 16.0);

      LzgLimitEnum lzgMaxSize = config.LZGConfig.LimitsList["CalcMeasure_OscWords"] as LzgLimitEnum;
      // int.Parse throws if the limit's DefaultValue is not an integer.
      int maxSize = lzgMaxSize != null ? int.Parse(lzgMaxSize.DefaultValue) : DefaultMaxCountOscWords;

      return words > maxSize;
    }

    private const int DefaultMaxCountDspWords = 150;
    private const int DefaultMaxCountRegWords = 150;

    private static bool DspWordsCountCheck(CzgConfig2 config)
    {
      LzgLimitEnum lzgMaxSize = config.LZGConfig.LimitsList["CalcMeasure_DspWords"] as LzgLimitEnum;
      // The LZG value is shifted left by 4, so a limit of 10 allows 160 measurings; the default of
      // 150 is not shifted.
      int maxSize = lzgMaxSize != null ? int.Parse(lzgMaxSize.DefaultValue) << 4 : DefaultMaxCountDspWords;

      // One measuring counts for each that has PushToFP set.
      int actualSize = config.CalculatedMeasuringList.Count(x => x.PushToFP);

      return actualSize > maxSize;
    }

    private static bool RegWordsCountCheck(CzgConfig2 config)
    {
      LzgLimitEnum lzgMaxSize = config.LZGConfig.LimitsList["CalcMeasure_RegWords"] as LzgLimitEnum;
      int maxSize = lzgMaxSize != null ? int.Parse(lzgMaxSize.DefaultValue) << 4 : DefaultMaxCountRegWords;

      // Counts logic measurings that have a registrator event and a registration state for which
      // GetRegistration() returns true; the null checks skip the rest.
      int actualSize = config.CalculatedMeasuringList.Count(x =>
        x.IsLogic && x.RegistratratorEvent != null && x.RegistratratorEvent.RegistrationState != null && x.RegistratratorEvent.RegistrationState.GetRegistration());

      return actualSize > maxSize;
    }
  }
}
