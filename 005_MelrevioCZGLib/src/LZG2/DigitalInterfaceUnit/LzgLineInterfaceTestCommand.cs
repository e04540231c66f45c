/*
 * Holds one test command of a line interface: an Index and a signal name stored in a
 * three-language parameter. Both constructors create a new LZGLangStringParameter, so the command
 * never shares the caller's parameter object. The string constructor fills only the Russian part
 * and leaves the other two empty.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.DigitalInterfaceUnit
{
    [Serializable]
    public class LzgLineInterfaceTestCommand : LzgElement
    {
        /// <summary>
        /// Имя сигнала используемой команды ЧТ
        /// </summary>
        public LZGLangStringParameter SignalName_Param;

        private IList<LzgLineInterfaceTestCommand> _owner;

        public int Index;

        /// <summary>
        /// Имя сигнала используемой команды ЧТ
        /// </summary>
        public string SignalName
        {
            get
            {
                return GetLzgLangStringParameterValue(SignalName_Param);
            }
            set
            {
                SetLzgLangStringParameterValue(SignalName_Param, value);
            }
        }

        public LzgLineInterfaceTestCommand(LZGLangStringParameter param, int index)
        {
            Index = index;
            // Ru, En and Es are copied into a new object, so later changes to param do not reach
            // this command. A null param throws NullReferenceException here.
            SignalName_Param = new LZGLangStringParameter(param.Ru, param.En, param.Es);
        }

        public LzgLineInterfaceTestCommand(string ru, int index)
        {
            Index = index;
            // English and Spanish stay empty, so SignalName has only the Russian text to return.
            SignalName_Param = new LZGLangStringParameter(ru, string.Empty, string.Empty);
        }
    }
}
