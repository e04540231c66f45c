/*
 * Binds the flexible elements of a logic scheme to unused flex elements in the config's
 * LogicElements, copying names, settings and descriptions across. For each kind of element
 * (delays, monostables, program linings, counters, pulse generators and ChRom elements), a list of
 * free config elements is taken once and paired with the scheme elements by position. Analog
 * constants are not drawn from the free pool; a new AnalogConstant is created and added for each.
 * User elements are handled by recursing into their subschemes, using the user element's name as
 * the name prefix.
 */
namespace LogicEditor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Logic;
    using Melrevio.CZGLib.LZG2;
    using Graph;
    using Graph.LogicElements;
    using Syrotec.AltFXtension;
    using Melrevio.UUtils;
    using CLE = Melrevio.CZGLib.CZG2.Logic.CzgLogicElement2;
    using Czg = Melrevio.CZGLib.CZG2.Logic;
    using Scheme = LogicEditor.Graph.LogicElements;

    public partial class LogicSchemeEditor : Melrevio.Common.BaseForm, ILogicSchemeEditor
    {
        /// <summary>
        /// Every matched scheme element gets the prefix on its name whether or not a free config
        /// element is left for it. If there are more scheme elements of a kind than free config
        /// elements, the extra ones are only renamed and their CzgLogicalElement is left as it was.
        /// </summary>
        protected virtual void AddDynamicFlexLogicElementsToConfig(IEnumerable<LogicSchemeElement> elements, string prefixName = "")
        {
            // The input is materialized once so that each OfType pass below scans the same array.
            var schemeElements = elements as LogicSchemeElement[] ?? elements.ToArray();

            // The free list is a snapshot taken before the loop, so the i-th DTElement always
            // pairs with the i-th free Delay.
            var delays = GetFreeFlexElements<Delay>();
            var index = 0;
            foreach (var dtElement in schemeElements.OfType<DTElement>())
            {
                // Only DTType.Work maps to DelayType.Work; any other DTType becomes
                // DelayType.Return.
                var delayType = dtElement.DTType == DTType.Work ? DelayType.Work : DelayType.Return;
                dtElement.Name = prefixName + dtElement.Name;
                if (delays.Count > index)
                {
                    var delay = delays[index];
                    BindFlexElement(dtElement, delay);
                    delay.DelayType = delayType;
                    delay.Name = dtElement.Name;
                    delay.SettingValue = dtElement.Ustavka;
                    delay.SettingChangeable = dtElement.SettingChangeable;
                    delay.SettingVisible = dtElement.SettingVisible;
                    delay.UpdateMinMaxSettingValue();
                }
                index++;
            }

            var monostables = GetFreeFlexElements<Czg.MonostableConstant>();
            index = 0;
            foreach (var monostable in schemeElements.OfType<Scheme.MonostableConstant>())
            {
                monostable.Name = prefixName + monostable.Name;
                if (monostables.Count > index)
                {
                    var czgMonostable = monostables[index];
                    BindFlexElement(monostable, czgMonostable);
                    czgMonostable.MonostableConstantType = MonostableConstantType.NotInterrupted;
                    czgMonostable.Name = monostable.Name;
                    czgMonostable.SettingValue = monostable.SettingValue;
                    czgMonostable.SettingChangeable = monostable.SettingChangeable;
                    czgMonostable.SettingVisible = monostable.SettingVisible;
                    czgMonostable.UpdateMinMaxSettingValue();
                }
                index++;
            }

            // Freshly bound monostables drop out of the new query only when their scheme element
            // IsFlex, because BindFlexElement sets IsUseInFlexLogic from that flag. Except with
            // Take(index) removes them in every case. Example: with 3 free monostables and 2
            // non-interrupted scheme monostables, index is 2, so the first two are excluded and
            // only the third is left for interrupted ones.
            var interruptedMonostables = GetFreeFlexElements<Czg.MonostableConstant>().Except(monostables.Take(index)).ToList();
            index = 0;
            foreach (var monostable in schemeElements.OfType<MonostableConstantInterrupted>())
            {
                monostable.Name = prefixName + monostable.Name;
                if (interruptedMonostables.Count > index)
                {
                    var czgMonostable = interruptedMonostables[index];
                    BindFlexElement(monostable, czgMonostable);
                    czgMonostable.MonostableConstantType = MonostableConstantType.Interrupted;
                    czgMonostable.Name = monostable.Name;
                    czgMonostable.SettingValue = monostable.SettingValue;
                    czgMonostable.SettingChangeable = monostable.SettingChangeable;
                    czgMonostable.SettingVisible = monostable.SettingVisible;
                    czgMonostable.UpdateMinMaxSettingValue();
                }
                index++;
            }

            var linings = GetFreeFlexElements<Czg.ProgramLining>();
            index = 0;
            foreach (var lining in schemeElements.OfType<Scheme.ProgramLining>())
            {
                lining.Name = prefixName + lining.Name;
                if (linings.Count > index)
                {
                    var czgLining = linings[index];
                    BindFlexElement(lining, czgLining);
                    czgLining.Name = lining.Name;
                    // The lining state enum is stored as its numeric value in the setting.
                    czgLining.SettingValue = (double)lining.LiningState;
                    czgLining.SettingChangeable = lining.SettingChangeable;
                    czgLining.SettingVisible = lining.SettingVisible;
                }
                index++;
            }

            var counters = GetFreeFlexElements<Counter>();
            index = 0;
            foreach (var counter in schemeElements.OfType<CounterElement>())
            {
                counter.Name = prefixName + counter.Name;
                if (counters.Count > index)
                {
                    var czgCounter = counters[index];
                    BindFlexElement(counter, czgCounter);
                    czgCounter.Name = counter.Name;
                    czgCounter.SettingValue = (double)counter.CountValue;
                    czgCounter.SettingChangeable = counter.SettingChangeable;
                    czgCounter.SettingVisible = counter.SettingVisible;
                    czgCounter.UpdateMinMaxSettingValue();
                }
                index++;
            }

            var generators = GetFreeFlexElements<Czg.PulseGenerator>();
            index = 0;
            // The owning config supplies the limits list used for the defaults of new generators.
            CzgConfig2 config = LogicElements.Owner;
            foreach (var generator in schemeElements.OfType<Scheme.PulseGenerator>())
            {
                // A new generator takes its period and pulse width, in seconds, from the default
                // values of the two limit ranges. IsNewElement is cleared only when both limits
                // are found as LzgLimitRange. Otherwise the flag stays set and the defaults are
                // tried again on the next call.
                if (generator.IsNewElement)
                {
                    var periodLimit = config.LZGConfig.LimitsList["LE_GEN_period"] as LzgLimitRange;
                    var lengthLimit = config.LZGConfig.LimitsList["LE_GEN_length"] as LzgLimitRange;
                    if (periodLimit != null && lengthLimit != null)
                    {
                        generator.Period = TimeSpan.FromSeconds(Utils.ParseDouble(periodLimit.DefaultValue));
                        generator.PulseWidth = TimeSpan.FromSeconds(Utils.ParseDouble(lengthLimit.DefaultValue));
                        generator.IsNewElement = false;
                    }
                }
                generator.Name = prefixName + generator.Name;
                if (generators.Count > index)
                {
                    var czgGenerator = generators[index];
                    BindFlexElement(generator, czgGenerator);
                    czgGenerator.Name = generator.Name;
                    // The config element stores durations as seconds, so the TimeSpan values are
                    // converted with TotalSeconds.
                    czgGenerator.PeriodInSeconds = generator.Period.TotalSeconds;
                    czgGenerator.PulseWidthInSeconds = generator.PulseWidth.TotalSeconds;
                    czgGenerator.SettingChangeable = generator.SettingChangeable;
                    czgGenerator.SettingVisible = generator.SettingVisible;
                }
                index++;
            }

            var chRoms = GetFreeFlexElements<Czg.ChRom>();
            index = 0;
            foreach (var chRom in schemeElements.OfType<Scheme.ChRom>())
            {
                chRom.Name = prefixName + chRom.Name;
                if (chRoms.Count > index)
                {
                    var czgChRom = chRoms[index];
                    BindFlexElement(chRom, czgChRom);
                    czgChRom.Name = chRom.Name;
                    czgChRom.NMax = chRom.NMax;
                    czgChRom.NMin = chRom.NMin;
                    czgChRom.NStart = chRom.NStart;
                    czgChRom.DeadLevels = chRom.DeadLevels;
                    czgChRom.SettingChangeable = chRom.SettingChangeable;
                    czgChRom.SettingVisible = chRom.SettingVisible;
                }
                index++;
            }

            foreach (var analogConst in schemeElements.OfType<AnalogConstElement>())
            {
                analogConst.Name = prefixName + analogConst.Name;
                // CopyDescription runs before CzgLogicalElement is replaced, so the description
                // comes from the element this constant was bound to before, if any.
                var analogConstant = new AnalogConstant(analogConst.Value);
                CopyDescription(analogConst, analogConstant);
                analogConstant.Name = analogConst.Name;
                analogConst.CzgLogicalElement = analogConstant;
                LogicElements.Add(analogConstant);
            }

            // The free lists are queried again inside each recursive call, so subscheme elements
            // receive whatever config elements the outer scheme left unbound. User element names
            // are never prefixed here, so an element D1 in user element B, nested in A, becomes "B
            // D1".
            var userElements = elements.OfType<UserLogicalElement>().ToList();
            if (userElements.Any())
                userElements.Each(x => AddDynamicFlexLogicElementsToConfig(((LogicScheme)x.Subscheme).Elements, x.Name + " "));
        }

        /// <summary>
        /// A config element counts as free when it is flex and not yet marked as used by flex
        /// logic. The result keeps the order of LogicElements, which sets the positional pairing.
        /// </summary>
        private List<T> GetFreeFlexElements<T>() where T : CLE
        {
            return LogicElements.Where(le => le.IsFlex && !le.IsUseInFlexLogic).OfType<T>().ToList();
        }

        /// <summary>
        /// The description is copied before CzgLogicalElement is reassigned, because
        /// CopyDescription reads from the element's previous config element. The config element is
        /// marked as used only when the scheme element IsFlex.
        /// </summary>
        private static void BindFlexElement(LogicalElement element, CLE czgElement)
        {
            CopyDescription(element, czgElement);
            element.CzgLogicalElement = czgElement;
            czgElement.IsUseInFlexLogic = element.IsFlex;
        }

        private static void CopyDescription(LogicalElement element, CLE czgElement)
        {
            // An element with no previous config element has no description to carry over, so the
            // target keeps its own.
            if (element.CzgLogicalElement == null)
                return;
            // All three language variants (Ru, En, Es) are copied field by field into the target's
            // existing Descriprion_Param.
            czgElement.Descriprion_Param.Ru = element.CzgLogicalElement.Descriprion_Param.Ru;
            czgElement.Descriprion_Param.En = element.CzgLogicalElement.Descriprion_Param.En;
            czgElement.Descriprion_Param.Es = element.CzgLogicalElement.Descriprion_Param.Es;
        }
    }
}
