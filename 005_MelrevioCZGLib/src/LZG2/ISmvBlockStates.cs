/*
 * Describes one state entry of an SMV block by data name, group and type numbers, plus a ShowInArm
 * flag; all four are settable so a loader can fill them.
 */
using System;

namespace Melrevio.CZGLib.LZG2
{
    public interface ISmvBlockStates
    {
        string DataName
        {
            get;
            set;
        }

        int Group
        {
            get;
            set;
        }

        int Type
        {
            get;
            set;
        }

        bool ShowInArm
        {
            get;
            set;
        }
    }
}
