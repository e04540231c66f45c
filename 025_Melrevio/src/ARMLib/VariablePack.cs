/*
 * Groups an integer id, a NewASDU callback and the configuration element it concerns into one
 * value.
 */
using static Melrevio.ARMLib.GinDataManager.VariableInfo;
using System;


using Melrevio.DcfParser;

namespace Melrevio.ARMLib
{
    /// <summary>
    /// All three values are set once in the constructor; the private setters keep them from
    /// changing afterwards.
    /// </summary>
    class VariablePack
    {

        public VariablePack(int id,NewASDU delegat,ConfigElem item)
        {
            this.Id = id;
            this.Delegate = delegat;
            this.Item = item;

        }

        public NewASDU Delegate
        {
            get;
            private set;
        }

        public int Id
        {
            get;
            private set;
        }

        public ConfigElem Item
        {
            get;
            private set;
        }
    }
}
