/*
 * Turns editor scheme elements into configuration logic objects and gives placed elements unique
 * names. AssignLogicalElementsNames numbers each element's name within the frame or protect block
 * that contains it. When the element is copied, it strips the trailing digits instead.
 * AddDynamicLogicElementsToConfig goes through each kind of setting-bearing element in turn. For
 * each one it builds a fresh Czg object from the element's settings, carries over the Ru/En/Es
 * descriptions from the element's previous Czg object, adds the object to LogicElements and links
 * it back through CzgLogicalElement. User logical elements are handled by recursing into their
 * subschemes, with the user element's name as a prefix.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG2;
using Melrevio.Common;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using WeifenLuo.WinFormsUI.Docking;
using Melrevio.Licensing;
using Syrotec.AltFXtension;
using Czg = Melrevio.CZGLib.CZG2.Logic;
using MonostableConstant = LogicEditor.Graph.LogicElements.MonostableConstant;
using ProgramLining = LogicEditor.Graph.LogicElements.ProgramLining;
using PulseGenerator = LogicEditor.Graph.LogicElements.PulseGenerator;
using ChRom = LogicEditor.Graph.LogicElements.ChRom;

namespace LogicEditor {
    public partial class LogicSchemeEditor {
        /// <summary>
        /// Renames each given element in place, except user logical elements. With isCopy false,
        /// the trimmed name gets the lowest free number in its scope. With isCopy true, trailing
        /// digits may be stripped.
        /// </summary>
        private void AssignLogicalElementsNames(IEnumerable<LogicalElement> elements, bool isCopy = false) {
            // Vls schemes keep their names unchanged.
            if (LogicType == LogicType.Vls)
                return;

            // Frames and protect blocks are gathered once from Elements and serve as naming scopes
            // for every element below.
            var framesAndProtectBlock = Elements.Where(
                    x => x is Frame || x is ProtectLogicBlock).OfType<RealLogicSchemeElement>()
                .ToList();
            var logicalElements = elements as LogicalElement[] ?? elements.ToArray();
            // User logical elements keep their names; only ordinary elements are numbered or
            // trimmed.
            foreach (var element in logicalElements.Where(x => !(x is UserLogicalElement))) {
                // The scope is every element of the parent scheme, or of this scheme when there is
                // no parent, including subsystem elements, whose first containing frame is the
                // same as this element's first containing frame. Elements outside every frame
                // compare null to null, so they all share one scope. The query is lazy and is
                // re-run each time it is used below.
                var elementsInFrame = (ParentSchemeEditor?.LogicScheme.GetElementsWithSubsystemElements() ??
                                       LogicScheme.GetElementsWithSubsystemElements()).Where(x => framesAndProtectBlock.FirstOrDefault(y => ElementInFrame(y, x)) ==
                            framesAndProtectBlock.FirstOrDefault(y => ElementInFrame(y, element)));

                // If another element of the same type is in the scope and numbering on copy is
                // checked, the trailing digits are removed, e.g. "AND12" becomes "AND". Otherwise
                // the name stays as it was.
                if (isCopy) {
                    element.Name =
                        (!elementsInFrame.All(x => element.GetType() != x.GetType()) && tsbNumeringWhenCopy.Checked)
                            ? element.Name.TrimEnd("0123456789".ToCharArray())
                            : element.Name;
                }
                else {
                    // Finds the smallest i from 1 for which no element in the scope has a
                    // CzgLogicalElement name equal to the trimmed name plus i. Scope elements
                    // without a Czg object never block a number. Example: base "DT" with DT1 and
                    // DT2 taken gives 3. The range is enumerated lazily, so only the numbers up to
                    // the first free one are tested.
                    var number =
                        Enumerable.Range(1, int.MaxValue).First(
                            i => !elementsInFrame.Any(
                                x =>
                                    (x as LogicalElement)?.CzgLogicalElement?.Name ==
                                    string.Format(CultureInfo.InvariantCulture, "{0}{1}", element.Name.Trim(), i)));
                    // The number is appended to the trimmed name with invariant-culture
                    // formatting, e.g. "DT " with number 3 becomes "DT3".
                    element.Name = String.Format(CultureInfo.InvariantCulture, "{0}{1}", element.Name.Trim(),
                        number);
                }
            }
        }

        /// <summary>
        /// Creates and registers a configuration object for each delay, monostable constant,
        /// program lining, counter, pulse generator, ChRom and analog constant. prefixName is
        /// prepended to the scheme element's own Name before the object is built, so the element
        /// and its Czg object end up with the same name.
        /// </summary>
        protected virtual void AddDynamicLogicElementsToConfig(IEnumerable<LogicSchemeElement> elements, string prefixName = "") {
            // Materialized once because the sequence is filtered by OfType several times below.
            var logicSchemeElements = elements as LogicSchemeElement[] ?? elements.ToArray();
            var delayElements = logicSchemeElements.OfType<DTElement>();
            foreach (var dtElement in delayElements) {
                // DTType.Work maps to a work delay; any other DTType maps to a return delay.
                var delayType = dtElement.DTType == DTType.Work ? DelayType.Work : DelayType.Return;
                dtElement.Name = prefixName + dtElement.Name;
                var czgDelay = new Delay(delayType) {
                    Name = dtElement.Name,
                    SettingValue = dtElement.Ustavka,
                    IsUseInFlexLogic = dtElement.IsFlex,
                    SettingChangeable = dtElement.SettingChangeable,
                    SettingVisible = dtElement.SettingVisible
                };
                // Copying the descriptions from the element's previous Czg object keeps its texts
                // when the element is registered again. An element with no previous object gets
                // none.
                if (dtElement.CzgLogicalElement != null)
                {
                    czgDelay.Descriprion_Param.En = dtElement.CzgLogicalElement.Descriprion_Param.En;
                    czgDelay.Descriprion_Param.Es = dtElement.CzgLogicalElement.Descriprion_Param.Es;
                    czgDelay.Descriprion_Param.Ru = dtElement.CzgLogicalElement.Descriprion_Param.Ru;
                }
                // UpdateMinMaxSettingValue runs only after the delay is in LogicElements and
                // linked to its element; the monostable and counter loops below keep the same
                // order.
                LogicElements.Add(czgDelay);
                dtElement.CzgLogicalElement = czgDelay;
                czgDelay.UpdateMinMaxSettingValue();
            }

            var monstConstantElements = logicSchemeElements.OfType<MonostableConstant>();
            foreach (var mConst in monstConstantElements) {
                mConst.Name = prefixName + mConst.Name;
                // Plain monostable constants map to the not-interrupted type. The Interrupted
                // variant below uses the same Czg class with the other type.
                var czgMConst = new Czg.MonostableConstant(MonostableConstantType.NotInterrupted) {
                                                                                            Name = mConst.Name,
                                                                                            SettingValue = mConst.SettingValue,
                                                                                            IsUseInFlexLogic = mConst.IsFlex,
                                                                                            SettingChangeable = mConst.SettingChangeable,
                                                                                            SettingVisible = mConst.SettingVisible
                                                                                        };
                if (mConst.CzgLogicalElement != null) {
                    czgMConst.Descriprion_Param.Ru = mConst.CzgLogicalElement.Descriprion_Param.Ru;
                    czgMConst.Descriprion_Param.En = mConst.CzgLogicalElement.Descriprion_Param.En;
                    czgMConst.Descriprion_Param.Es = mConst.CzgLogicalElement.Descriprion_Param.Es;
                }
                mConst.CzgLogicalElement = czgMConst;
                LogicElements.Add(czgMConst);
                czgMConst.UpdateMinMaxSettingValue();
            }
            var monstConstantInterruptedElements = logicSchemeElements.OfType<MonostableConstantInterrupted>();
            foreach (var mConst in monstConstantInterruptedElements) {
                mConst.Name = prefixName + mConst.Name;
                var czgMConst = new Czg.MonostableConstant(MonostableConstantType.Interrupted) {
                                                                                            Name = mConst.Name,
                                                                                            SettingValue = mConst.SettingValue,
                                                                                            IsUseInFlexLogic = mConst.IsFlex,
                                                                                            SettingChangeable = mConst.SettingChangeable,
                                                                                            SettingVisible = mConst.SettingVisible
                                                                                        };
                if (mConst.CzgLogicalElement != null) {
                    czgMConst.Descriprion_Param.Ru = mConst.CzgLogicalElement.Descriprion_Param.Ru;
                    czgMConst.Descriprion_Param.En = mConst.CzgLogicalElement.Descriprion_Param.En;
                    czgMConst.Descriprion_Param.Es = mConst.CzgLogicalElement.Descriprion_Param.Es;
                }
                mConst.CzgLogicalElement = czgMConst;
                LogicElements.Add(czgMConst);
                czgMConst.UpdateMinMaxSettingValue();
            }

            // The lining state enum value is stored as the setting value through a double cast. No
            // min/max update is made for linings.
            var programLiningElements = logicSchemeElements.OfType<ProgramLining>();
            foreach (var programLining in programLiningElements) {
                programLining.Name = prefixName + programLining.Name;
                var czgProgramLining = new Czg.ProgramLining {
                    Name = programLining.Name,
                    SettingValue = (double)programLining.LiningState,
                    IsUseInFlexLogic = programLining.IsFlex,
                    SettingChangeable = programLining.SettingChangeable,
                    SettingVisible = programLining.SettingVisible
                };
                if (programLining.CzgLogicalElement != null) {
                    czgProgramLining.Descriprion_Param.Ru = programLining.CzgLogicalElement.Descriprion_Param.Ru;
                    czgProgramLining.Descriprion_Param.En = programLining.CzgLogicalElement.Descriprion_Param.En;
                    czgProgramLining.Descriprion_Param.Es = programLining.CzgLogicalElement.Descriprion_Param.Es;
                }
                programLining.CzgLogicalElement = czgProgramLining;
                LogicElements.Add(czgProgramLining);
            }

            var counterElements = logicSchemeElements.OfType<CounterElement>();
            foreach (var counter in counterElements) {
                counter.Name = prefixName + counter.Name;
                // The counter's count value becomes its setting value.
                var czgCounter = new Counter {
                    Name = counter.Name,
                    SettingValue = counter.CountValue,
                    IsUseInFlexLogic = counter.IsFlex,
                    SettingChangeable = counter.SettingChangeable,
                    SettingVisible = counter.SettingVisible
                };
                if (counter.CzgLogicalElement != null) {
                    czgCounter.Descriprion_Param.Ru = counter.CzgLogicalElement.Descriprion_Param.Ru;
                    czgCounter.Descriprion_Param.En = counter.CzgLogicalElement.Descriprion_Param.En;
                    czgCounter.Descriprion_Param.Es = counter.CzgLogicalElement.Descriprion_Param.Es;
                }
                counter.CzgLogicalElement = czgCounter;
                LogicElements.Add(czgCounter);
                czgCounter.UpdateMinMaxSettingValue();
            }

            // The owner of LogicElements gives access to the LZG limit list used for pulse
            // generator defaults.
            var czgConfigOwner = LogicElements.Owner;

            var pulseGeneratorElements = logicSchemeElements.OfType<PulseGenerator>();
            foreach (var pulseGenerator in pulseGeneratorElements) {
                pulseGenerator.Name = prefixName + pulseGenerator.Name;
                // A new pulse generator takes its period and pulse width from the defaults of the
                // "LE_GEN_period" and "LE_GEN_length" limits, as whole seconds. For example, a
                // default of 10 becomes a 10-second TimeSpan. IsNewElement is cleared only when
                // both limits are found. Otherwise the element keeps its current timings and stays
                // new, so the defaults are tried again on the next call.
                if (pulseGenerator.IsNewElement) {
                    var lzgLimitRangePeriod =
                        czgConfigOwner.LZGConfig.LimitsList["LE_GEN_period"] as LzgLimitRange;
                    var lzgLimitRangeLength =
                        czgConfigOwner.LZGConfig.LimitsList["LE_GEN_length"] as LzgLimitRange;
                    if (lzgLimitRangePeriod != null && lzgLimitRangeLength != null) {
                        // ReSharper disable once PossibleNullReferenceException
                        // ReSharper disable once PossibleInvalidOperationException
                        pulseGenerator.Period =
                            new TimeSpan(0, 0, 0, Convert.ToInt32(lzgLimitRangePeriod.DefaultValue));
                        // ReSharper disable once PossibleNullReferenceException
                        // ReSharper disable once PossibleInvalidOperationException
                        pulseGenerator.PulseWidth =
                            new TimeSpan(0, 0, 0, Convert.ToInt32(lzgLimitRangeLength.DefaultValue));
                        pulseGenerator.IsNewElement = false;
                    }
                }
                // Period and pulse width are passed to the configuration object as total seconds.
                var czgPulseGenerator = new Czg.PulseGenerator {
                                                               Name = pulseGenerator.Name,
                                                               PeriodInSeconds = pulseGenerator.Period.TotalSeconds,
                                                               PulseWidthInSeconds = pulseGenerator.PulseWidth.TotalSeconds,
                                                               IsUseInFlexLogic = pulseGenerator.IsFlex,
                                                               SettingChangeable = pulseGenerator.SettingChangeable,
                                                               SettingVisible = pulseGenerator.SettingVisible
                                                           };
                if (pulseGenerator.CzgLogicalElement != null) {
                    czgPulseGenerator.Descriprion_Param.Ru = pulseGenerator.CzgLogicalElement.Descriprion_Param.Ru;
                    czgPulseGenerator.Descriprion_Param.En = pulseGenerator.CzgLogicalElement.Descriprion_Param.En;
                    czgPulseGenerator.Descriprion_Param.Es = pulseGenerator.CzgLogicalElement.Descriprion_Param.Es;
                }
                pulseGenerator.CzgLogicalElement = czgPulseGenerator;
                LogicElements.Add(czgPulseGenerator);
            }

            // ChRom copies its N range, start value and dead levels. As with linings, no min/max
            // update follows.
            var chRomElements = logicSchemeElements.OfType<ChRom>();
            foreach (var chRom in chRomElements) {
                chRom.Name = prefixName + chRom.Name;
                var czgChRom = new Czg.ChRom {
                                             Name = chRom.Name,
                                             NMax = chRom.NMax,
                                             NMin = chRom.NMin,
                                             NStart = chRom.NStart,
                                             DeadLevels = chRom.DeadLevels,
                                             IsUseInFlexLogic = chRom.IsFlex,
                                             SettingChangeable = chRom.SettingChangeable,
                                             SettingVisible = chRom.SettingVisible
                                         };
                if (chRom.CzgLogicalElement != null) {
                    czgChRom.Descriprion_Param.Ru = chRom.CzgLogicalElement.Descriprion_Param.Ru;
                    czgChRom.Descriprion_Param.En = chRom.CzgLogicalElement.Descriprion_Param.En;
                    czgChRom.Descriprion_Param.Es = chRom.CzgLogicalElement.Descriprion_Param.Es;
                }
                chRom.CzgLogicalElement = czgChRom;
                LogicElements.Add(czgChRom);
            }

            var analogConstElements = logicSchemeElements.OfType<AnalogConstElement>();
            foreach (var analConst in analogConstElements) {
                analConst.Name = prefixName + analConst.Name;
                // The analog constant takes its value through the constructor, and its name is set
                // after the descriptions are copied.
                var czgAnalogConst = new AnalogConstant(analConst.Value);
                if (analConst.CzgLogicalElement != null) {
                    czgAnalogConst.Descriprion_Param.Ru = analConst.CzgLogicalElement.Descriprion_Param.Ru;
                    czgAnalogConst.Descriprion_Param.En = analConst.CzgLogicalElement.Descriprion_Param.En;
                    czgAnalogConst.Descriprion_Param.Es = analConst.CzgLogicalElement.Descriprion_Param.Es;
                }
                czgAnalogConst.Name = analConst.Name;
                analConst.CzgLogicalElement = czgAnalogConst;
                LogicElements.Add(czgAnalogConst);
            }

            // Each user logical element has its subscheme's elements registered by a recursive
            // call with the prefix "<user element name> ", e.g. a DT1 inside user element U1
            // becomes "U1 DT1". The user element's own name is never prefixed here, so a user
            // element nested inside another passes only its own name as the prefix. The cast
            // requires Subscheme to be a LogicScheme.
            var userLogicalElements = elements.OfType<UserLogicalElement>().ToList();
            if (userLogicalElements.Any())
                userLogicalElements.Each(x => AddDynamicLogicElementsToConfig
                    (((LogicScheme)x.Subscheme).Elements, $"{x.Name} "));
        }
    }
}
