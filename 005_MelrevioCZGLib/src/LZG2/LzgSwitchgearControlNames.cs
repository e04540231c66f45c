/*
 * A list component for the Module_SwitchgearControl_auto_name section. It has its own Load, which
 * builds one LzgSwitchgearControlName per element. Each of the five suffixes is a pair of columns:
 * the Ru text is at parameter k (0 to 4) and the En text at k + 5. After setting both texts, the
 * loader reads a named resource for parameter k into the same suffix. Entries are appended to the
 * list in element order.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2
{
    /// <summary>
    /// Имена управления выключателем
    /// </summary>
    [Serializable]
    public class LzgSwitchgearControlNames : LzgElementListComponent2<LzgSwitchgearControlName>
    {
        /// <summary>
        /// Имя секции в *.lzg файле
        /// </summary>
        public override string ComponentName
        {
            get
            {
                // This name is used for every reader call in Load.
                return "Module_SwitchgearControl_auto_name";
            }
        }


        public LzgSwitchgearControlNames(LzgConfig2 owner)
            : base(owner)
        {
        }

        /// <summary>
        /// This is a member of the list itself rather than an ILZGComponentLoadAlgorithm, and it
        /// appends to whatever the list already holds.
        /// </summary>
        internal void Load(IETALReader lzgReader)
        {
            int numRecords = lzgReader.GetElementsCount(this.ComponentName);
            // Elements are numbered from 1, and a count of zero gives an empty range and adds
            // nothing.
            foreach (int intRecordNumber in Enumerable.Range(1, numRecords))
            {
                var switchgearControlName = new LzgSwitchgearControlName();

                //RU
                switchgearControlName.StateOutRelaySuffix_Param.Ru = lzgReader.ReadElementParameterAsString(this.ComponentName, intRecordNumber, 0);
                //EN
                switchgearControlName.StateOutRelaySuffix_Param.En = lzgReader.ReadElementParameterAsString(this.ComponentName, intRecordNumber, 5);

                // The resource read uses the Ru column index, here 0, and runs after both plain
                // texts are set.
                lzgReader.ReadElementNamedParameterFromResource(
                    this.ComponentName, 
                    intRecordNumber, 
                    0, 
                    string.Empty, 
                    switchgearControlName.StateOutRelaySuffix_Param);

                switchgearControlName.DelaysOutRelaySuffix_Param.Ru = lzgReader.ReadElementParameterAsString(this.ComponentName, intRecordNumber, 1);
                switchgearControlName.DelaysOutRelaySuffix_Param.En = lzgReader.ReadElementParameterAsString(this.ComponentName, intRecordNumber, 6);

                lzgReader.ReadElementNamedParameterFromResource(
                   this.ComponentName,
                   intRecordNumber,
                   1,
                   string.Empty,
                   switchgearControlName.DelaysOutRelaySuffix_Param);

                switchgearControlName.StateDiscreteInputSuffix_Param.Ru = lzgReader.ReadElementParameterAsString(this.ComponentName, intRecordNumber, 2);
                switchgearControlName.StateDiscreteInputSuffix_Param.En = lzgReader.ReadElementParameterAsString(this.ComponentName, intRecordNumber, 7);

                lzgReader.ReadElementNamedParameterFromResource(
                   this.ComponentName,
                   intRecordNumber,
                   2,
                   string.Empty,
                   switchgearControlName.StateDiscreteInputSuffix_Param);

                switchgearControlName.ModuleErrorsSuffix_Param.Ru = lzgReader.ReadElementParameterAsString(this.ComponentName, intRecordNumber, 3);
                switchgearControlName.ModuleErrorsSuffix_Param.En = lzgReader.ReadElementParameterAsString(this.ComponentName, intRecordNumber, 8);

                lzgReader.ReadElementNamedParameterFromResource(
                   this.ComponentName,
                   intRecordNumber,
                   3,
                   string.Empty,
                   switchgearControlName.ModuleErrorsSuffix_Param);

                // Last pair: the Ru text is at 4 and the En text at 4 + 5 = 9.
                switchgearControlName.DelaysDiscreteInputSuffix_Param.Ru = lzgReader.ReadElementParameterAsString(this.ComponentName, intRecordNumber, 4);
                switchgearControlName.DelaysDiscreteInputSuffix_Param.En = lzgReader.ReadElementParameterAsString(this.ComponentName, intRecordNumber, 9);

                lzgReader.ReadElementNamedParameterFromResource(
                   this.ComponentName,
                   intRecordNumber,
                   4,
                   string.Empty,
                   switchgearControlName.DelaysDiscreteInputSuffix_Param);

                // The entry is added only once all five suffixes are filled.
                this.Add(switchgearControlName);
            }
        }
    }
}
