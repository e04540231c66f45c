/*
 * Maps a label picked in a calculated-measurement expression back to the numbers that identify its
 * source. Each method builds labels from the configuration (mostly through InsertTemplate) and
 * compares them with the given value. On a match it yields 1-based positions as strings, or
 * "slave;signal" pairs for IEC 103. The methods are lazy iterators, so nothing runs until the
 * result is enumerated. A value that matches nothing yields an empty sequence.
 */
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.IEC61850Model;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes.IEC61850Project;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.Measurings {
   public static partial class CalcMeasServices {
      /// <summary>
      /// Yields two numbers: the switch Index plus one, then the phase's 1-based position within
      /// that switch.
      /// </summary>
      public static IEnumerable<string> GetABNumbers(CzgConfig2 config, string value) {
         CZGSwitch sw = config.SwitchList.FirstOrDefault(x => x.Phases.Any(p => String.Format(InsertTemplate, $"{x.Name} {p.Name}") == value));
         if (sw != null) {
            yield return (sw.Index + 1).ToString();
            // The phase is searched again with the same label formula, so for a found switch it
            // resolves to the phase that matched. For example, a match on the second phase yields
            // "2".
            int phase = Enumerable.Range(0, sw.Phases.Count()).FirstOrDefault(
             x => String.Format(InsertTemplate, $"{sw.Name} {sw.Phases.ToList()[x].Name}") == value) + 1;
            yield return phase.ToString();
         }
      }

      public static IEnumerable<string> GetSlaveNumbers(CzgConfig2 config, string value) {
         CZGSwitch sw = config.SwitchList.FirstOrDefault(x => String.Format(InsertTemplate, x.Name) == value);
         if (sw != null) {
            yield return (sw.Index + 1).ToString();
         }
      }

      /// <summary>
      /// The number is the position among Counter elements only, not within all of LogicElements.
      /// OfType drops nulls, so an unmatched name leaves cnt null, IndexOf returns -1, and nothing
      /// is yielded.
      /// </summary>
      public static IEnumerable<string> GetCounterNumbers(CzgConfig2 config, string value) {
         var list = config.LogicElements.OfType<Counter>().ToList();
         Counter cnt = list.FirstOrDefault(x => String.Format(InsertTemplate, x.Name) == value);
         int index = list.IndexOf(cnt);
         if (index >= 0) {
            yield return (index + 1).ToString();
         }
      }

      /// <summary>
      /// Same scheme as the counters, applied to ChRom elements.
      /// </summary>
      public static IEnumerable<string> GetChRomNumbers(CzgConfig2 config, string value) {
         var list = config.LogicElements.OfType<ChRom>().ToList();
         ChRom cnt = list.FirstOrDefault(x => String.Format(InsertTemplate, x.Name) == value);
         int index = list.IndexOf(cnt);
         if (index >= 0) {
            yield return (index + 1).ToString();
         }
      }

      /// <summary>
      /// The value is ignored; every signal the MMS client offers for calculated measurings is
      /// yielded.
      /// </summary>
      public static IEnumerable<string> GetIedNumbers(CzgConfig2 config, string value) {
         if (config.MmsClientSettings.MMSClient != null) {
            foreach (string s in config.MmsClientSettings.MMSClient.GetSignalsForCalcMeas()) {
               yield return s;
            }
         }
      }

      public static IEnumerable<string> Get61850Numbers(CzgConfig2 config, string value) {

         if (config.MmsClientSettings.MMSClient != null) {
            FolderIEC61850 container = config.MmsClientSettings.MMSClient.Container;
            var list = container.GetAllSubElements<MMS_Fcda>().Where(x => x.UseInCalcMeas).ToList();

            // The first number is the IED's 1-based position among the container's direct
            // sub-elements. The second is the FCDA's position among those flagged UseInCalcMeas.
            MMS_Fcda fcda1 = list.FirstOrDefault(x => String.Format(InsertTemplate, x.Path) == value);
            if (fcda1 != null) {
               yield return (container.SubElements.IndexOf(fcda1.GetParent<MMS_IED>()) + 1).ToString();
               int index = list.IndexOf(fcda1);
               yield return (index + 1).ToString();
            }

         }
      }


      public static IEnumerable<string> Get61850NumbersAttributes(CzgConfig2 config, string value) {

         if (config == null) {
            yield break;
         }
         value = value.Trim('"');
         // Attribute numbers continue after all IEC 103 variables and MMS variable-table entries,
         // plus one for 1-based counting. For example, slaves with 3 and 5 variables and a table
         // of 4 give shift 13, so the first attribute yields "13".
         int shift = config.Iec103Slaves.Sum(x => x.Variables.Count) + (config.MmsClientSettings?.MMSClient?.GetVarTable()?.Count ?? 0) + 1;
         var list = config.CalculatedMeasuringList.Iec61850UsedAttributes;

         var fcl = new[] { FCEnum.ST, FCEnum.MX };
         var bTypes = new[] { BType.BOOLEAN, BType.Dbpos, BType.Enum, BType.INT32, BType.Quality };
         // Without a usable stored list, the candidates are rebuilt from every IED, keeping
         // attributes with ST or MX functional constraint or one of the listed basic types. If any
         // link in the chain is null, the list is empty.
         if (!config.CalculatedMeasuringList.CanUseAttributesList) {
            list = (config.IEDContainer?.DevContainer?.IEDs
               ?.SelectMany(ied => ied.GetAllSubElements<Attribute61850>()).Where(
                     attr => fcl.Contains(attr.Fc) || bTypes.Contains(attr.bType))
               .ToList()) ?? new System.Collections.Generic.List<Attribute61850> { };
         }
         var iecValue = list?.FirstOrDefault(x => x.Path == value);
         if (iecValue != null) {

            yield return (list.IndexOf(iecValue) + shift).ToString();

         }
      }

      /// <summary>
      /// Uses the same label as Get103Numbers but yields IndexSignal rather than Index. Every
      /// matching variable is yielded, so duplicate labels give several pairs.
      /// </summary>
      public static IEnumerable<string> Get103NumbersAttributes(CzgConfig2 config, string value) {
         value = value.Trim('"');
         foreach (CzgIec103Slave slave in config.Iec103Slaves) {
            foreach (CzgVariableTableItem v in slave.Variables) {
               if (value.Trim() ==
                   String.Format(InsertTemplate, (slave.Name + " : " + v.Name.Ru + " " + v.Name.En + " " + v.Name.Es).Trim())) {
                  yield return slave.Index + ";" + v.IndexSignal;
               }
            }
         }
      }

      public static IEnumerable<string> Get103Numbers(CzgConfig2 config, string value) {
         value = value.Trim('"');
         foreach (CzgIec103Slave slave in config.Iec103Slaves) {
            foreach (CzgVariableTableItem v in slave.Variables) {
               if (value.Trim() == String.Format(InsertTemplate, (slave.Name + " : " + v.Name.Ru + " " + v.Name.En + " " + v.Name.Es).Trim())) {
                  yield return slave.Index + ";" + v.Index;
               }
            }
         }
      }
   }
}
