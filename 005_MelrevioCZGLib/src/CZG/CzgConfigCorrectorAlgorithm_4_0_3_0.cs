/*
 * Extends the base corrector for this configuration version by running the inherited corrections
 * and then two further steps: counter correction and switch-phase list resizing. Counters are
 * first raised to at least three, then the first three are either copied from settings of the
 * first FZ protection or zeroed when no such protection exists. For every switch phase, the off
 * and on start-state lists are cut or zero-padded to the lengths of the owning switch's off and on
 * tables. Counter changes are logged one by one, while list resizing is not logged.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.Properties;


namespace Melrevio.CZGLib.CZG
{
    /// <summary>
    /// Коректировщик КЗГ 4.0.3.0.
    /// </summary>
    internal class CzgConfigCorrectorAlgorithm_4_0_3_0 : CzgConfigCorrectorAlgorithm
    {
        /// <summary>
        /// Собственно корректировщик, работающий с наследниками ConfigBase
        /// </summary>
        /// <param name="czgConfig">Конфигурация КЗГ.</param>
        protected override void Correct(CZGConfig czgConfig)
        {
            // The inherited corrections run first, so both steps below act on the configuration as
            // the base class left it.
            base.Correct(czgConfig);

            CorrectCounters(czgConfig);
            CorrectSwitchPhases(czgConfig);
        }
        /// <summary>
        /// Корректировка счётчиков
        /// </summary>
        /// <param name="czgConfig">Конфигурация КЗГ.</param>
        public virtual void CorrectCounters(CZGConfig czgConfig)
        {
            CZGCounterList counterList = czgConfig.CounterList;

            // обеспечить наличие как минимум трёх счётчиков
            if (counterList.Count < 3)
            {
                // Count is only ever raised here, never lowered: a list with more than three
                // counters keeps all of them, and only indexes 0 to 2 are touched below.
                counterList.Count = 3;
                LogInfo(Resources.CzgConfigCorrectorAlgorithm_4_0_3_0_CorrectCounters_Коррекция__Количество_счётчиков_увеличено_до_трёх);
            }

            // synchronize registers with protect.FZ
            CZGProtect fzProtect = czgConfig.ProtectList.FirstOrDefault(protect => protect.ProtectType == CZGProtectType.Protect && protect.LZGProtect.IsFz);

            // The protection used is the first one of type Protect whose LZGProtect is FZ; with
            // none found, the else branch zeroes the counters instead.
            if (fzProtect != null)
            {
                // Counter i reads the setting at uValueIndexes[i], so counter 0 takes setting 9,
                // counter 1 takes setting 10 and counter 2 takes setting 12, while setting 11 is
                // skipped. The protection's setting list must therefore hold at least 13 entries.
                int[] uValueIndexes = new int[] { 9, 10, 12 };

                for (int i = 0; i < 3; i++)
                {
                    CZGCounter counter = counterList[i];
                    CZGProtectUstavka fzUstavka = fzProtect.UstavkaList[uValueIndexes[i]];

                    // Values are compared after the cast to int, and a counter is written and
                    // logged only when it differs.
                    if (counter.Value != (int)fzUstavka.Value)
                    {
                        counter.Value = (int)fzUstavka.Value;
                        LogInfo(string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigCorrectorAlgorithm_4_0_3_0_CorrectCounters_Коррекция__скорректировано_значение_счётчика__0_, i));
                    }
                }
            }
            else
            {
                // Without an FZ protection the first three counters are zeroed, and only those
                // that were not already zero are logged.
                for (int i = 0; i < 3; i++)
                {
                    if (counterList[i].Value != 0)
                    {
                        counterList[i].Value = 0;
                        LogInfo(string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigCorrectorAlgorithm_4_0_3_0_CorrectCounters_Коррекция__обнулено_значение_счётчика__0_, i));
                    }
                }
            }
        }

        /// <summary>
        /// Корректирует схемы выключения
        /// При добавлении выключателя в схему, список состояний добавляется к switchPhase.SwitchStartSwitchesOff и switchPhase.SwitchStartSwitchesOn
        /// без какой либо коррекции размера.
        /// </summary>
        /// <param name="czgConfig">Конфигурация КЗГ.</param>
        public virtual void CorrectSwitchPhases(CZGConfig czgConfig)
        {
            foreach (CZGSwitchPhase switchPhase in czgConfig.SwitchPhaseList)
            {
                #region SwitchStartSwitchesOff
                // Example: with an off table of 5 entries, a list of 7 keeps its first 5 values,
                // and a list of 3 keeps its 3 values and gains 2 zeros. The list is cleared and
                // refilled rather than replaced, so the collection object held by the phase stays
                // the same.
                if (switchPhase.SwitchStartSwitchesOff.Count != switchPhase.OwningSwitch.SwitchTableOff.Count)
                {
                    List<int> newStartSwitchesOff = Enumerable.Take(switchPhase.SwitchStartSwitchesOff,
                        switchPhase.OwningSwitch.SwitchTableOff.Count).ToList();
                    newStartSwitchesOff.AddRange(Enumerable.Repeat(0, switchPhase.OwningSwitch.SwitchTableOff.Count - newStartSwitchesOff.Count));
                    switchPhase.SwitchStartSwitchesOff.Clear();

                    foreach (int buffer in newStartSwitchesOff)
                    {
                        switchPhase.SwitchStartSwitchesOff.Add(buffer);
                    }
                }
                #endregion

                #region SwitchStartSwitchesOn
                // Same cut-or-pad rule as above, applied to the on list against the owning
                // switch's on table.
                if (switchPhase.SwitchStartSwitchesOn.Count != switchPhase.OwningSwitch.SwitchTableOn.Count)
                {
                    List<int> newStartSwitchesOn = Enumerable.Take(switchPhase.SwitchStartSwitchesOn,
                        switchPhase.OwningSwitch.SwitchTableOn.Count).ToList();
                    newStartSwitchesOn.AddRange(Enumerable.Repeat(0, switchPhase.OwningSwitch.SwitchTableOn.Count - newStartSwitchesOn.Count));
                    switchPhase.SwitchStartSwitchesOn.Clear();

                    foreach (int buffer in newStartSwitchesOn)
                    {
                        switchPhase.SwitchStartSwitchesOn.Add(buffer);
                    }
                }
                #endregion
            }
        }
    }
}
