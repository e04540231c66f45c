/*
 * Holds the functional blocks of a CzgConfig2 as a named list component. The name is given at
 * construction and reported as ComponentName. Add, Clear and Remove only forward to the base, and
 * they are redeclared with new so callers reach them through this type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.FuncBlocks
{
    [Serializable]
    public class CzgFunctionalBlockList : CzgElementListComponent2<CzgFunctionalBlock>
    {
        string _componentName;

        public CzgFunctionalBlockList(CzgConfig2 owner, string componentName)
            : base(owner)
        {
            _componentName = componentName;
        }

        #region ListComponentBase members
        public override string ComponentName
        {
            get { return _componentName; }
        }

        public new void Add(CzgFunctionalBlock element)
        {
            base.Add(element);
        }

        public new void Clear()
        {
            base.Clear();
        }

        public new bool Remove(CzgFunctionalBlock element)
        {
            return base.Remove(element);
        }
        #endregion

        /// <summary>
        /// Adds up SettingCount over every logic element of every block, e.g. two blocks whose
        /// elements have 2 and 1 settings give 3.
        /// </summary>
        public int GetTotalSettingsNumber()
        {
            return this.SelectMany(fb => fb.LogicElements?.Select(le => le.LogicElement.SettingCount)).Sum();
        }
    }
}
