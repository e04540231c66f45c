/*
 * Collects the logic elements that belong to one protection group and serves filtered views of
 * them by element kind. The constructor gathers the configuration's top-level elements plus those
 * nested in its functional blocks. It optionally keeps only elements with changeable settings,
 * then keeps those whose linked group equals the given one. Each list property filters the stored
 * list again on every read and returns a new list.
 */
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Protects;

namespace Melrevio.CzgServices.Reports_v6
{
    public class LogicElementsOfProtectGroup
    {
        /// <summary>
        /// Group compared in the constructor's final filter.
        /// </summary>
        CzgProtectGroup _protectGroup;

        public List<CzgLogicElement2> LogicElements { get; private set; }

        public LogicElementsOfProtectGroup(
            CzgConfig2 czgConfig2, 
            CzgProtectGroup protectGroup, 
            bool settingChangeable)
        {
            _protectGroup = protectGroup;

            LogicElements = czgConfig2.LogicElements.ToList();

            // Functional-block elements are appended after the top-level ones, block by block, and
            // duplicates are not removed.
            LogicElements.AddRange(
                czgConfig2.FunctionalBlocks.SelectMany(
                fb => fb.LogicElements.Select(le => le.LogicElement)).ToList());
            
            // Both filters only narrow the list, so their order does not change the result.
            if (settingChangeable) LogicElements = LogicElements.Where(le => le.SettingChangeable).ToList();
            LogicElements = LogicElements.Where(le => le.LinkedProtectGroup == _protectGroup).ToList();
        }

        public List<CzgLogicElement2> WorkDtList
        {
            // Delays are split by DelayType; a delay whose type is neither Work nor Return appears
            // in neither list.
            get { return LogicElements.Where(logicElement => logicElement is Delay && ((Delay)logicElement).DelayType == DelayType.Work).ToList(); }
        }

        public List<CzgLogicElement2> ReturnDtList
        {
            get { return LogicElements.Where(logicElement => logicElement is Delay && ((Delay)logicElement).DelayType == DelayType.Return).ToList(); }
        }

        public List<CzgLogicElement2> ProgramLiningList
        {
            get { return LogicElements.Where(logicElement => logicElement is ProgramLining).ToList(); }
        }

        public List<CzgLogicElement2> CounterList
        {
            get { return LogicElements.Where(logicElement => logicElement is Counter).ToList(); }
        }

        public List<CzgLogicElement2> MonostableConstantTypeList
        {
            get { return LogicElements.Where(logicElement => logicElement is MonostableConstant).ToList(); }
        }

        public List<CzgLogicElement2> MonostableConstantTypeNotInterruptedList
        {
            // Narrows the monostable list by MonostableConstantType; the cast always succeeds
            // because that list holds only MonostableConstant instances.
            get { return MonostableConstantTypeList.Where(m => ((MonostableConstant)m).MonostableConstantType == MonostableConstantType.NotInterrupted).ToList(); }
        }

        public List<CzgLogicElement2> MonostableConstantTypeInterruptedList
        {
            get { return MonostableConstantTypeList.Where(m => ((MonostableConstant)m).MonostableConstantType == MonostableConstantType.Interrupted).ToList(); }
        }

        public List<CzgLogicElement2> PulseGeneratorList
        {
            get { return LogicElements.Where(logicElement => logicElement is PulseGenerator).ToList(); }
        }

        public List<CzgLogicElement2> ChRomList
        {
            get { return LogicElements.Where(logicElement => logicElement is ChRom).ToList(); }
        }

        /// <summary>
        /// True when at least one element remained after the constructor's filters.
        /// </summary>
        public bool Any()
        {
            return LogicElements.Any();
        }
    }
}
