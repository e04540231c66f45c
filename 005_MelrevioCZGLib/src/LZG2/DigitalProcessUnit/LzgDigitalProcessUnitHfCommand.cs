/*
 * Describes one HF command of a digital process unit. The constructor copies the signal name into
 * a new language-string parameter and decodes the role flags from bits of mask. It also stores the
 * mask, the command count and the three-end-line flag.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.DigitalProcessUnit
{
    [Serializable]
    public class LzgDigitalProcessUnitHfCommand : LzgElement
    {
        public LZGLangStringParameter SignalName_Param;

        public string SignalName
        {
            get { return GetLzgLangStringParameterValue(SignalName_Param); }
            set { SetLzgLangStringParameterValue(SignalName_Param, value); }
        }

        /// <summary>
        /// Признак команды ВЧТК
        /// </summary>
        public bool IsHFTKCommand;
        /// <summary>
        /// Признак команды ВЧТ
        /// </summary>
        public bool IsHFTCommand;
        /// <summary>
        /// Признак команды приема
        /// </summary>
        public bool IsReceiverCommand;
        /// <summary>
        /// Признак команды передачи
        /// </summary>
        public bool IsTransmitterCommand;

        public bool IsHFTKThreeEndLine;

        public int Mask;

        public int CmdCount;

        public int Index;

        public LzgDigitalProcessUnitHfCommand(IList<LzgDigitalProcessUnitHfCommand> owner, LZGLangStringParameter param, int mask = 0, int cmdCount = 0, bool isHftkThreeEndLine = false)
        {
            SignalName_Param = new LZGLangStringParameter(param.Ru, param.En, param.Es);

            // A mask of 0 returns early. All flags stay false and Mask and CmdCount stay 0, and
            // IsHFTKThreeEndLine stays false even if true was passed in.
            if (mask == 0) return;

            // Bit 0x10 means HFT and bit 0x8 means HFTK. Receiver is set by bit 0x1 or 0x4, and
            // transmitter by bit 0x2 or 0x4, so bit 0x4 sets both. Example: mask 0x11 gives HFT
            // true, receiver true, transmitter false. Mask 0x0C gives HFTK, receiver and
            // transmitter all true.
            IsHFTCommand = (mask & 0x10) != 0;
            IsHFTKCommand = (mask & 0x8) != 0;
            IsReceiverCommand = (mask & 0x5) != 0;
            IsTransmitterCommand = (mask & 0x6) != 0;
            IsHFTKThreeEndLine = isHftkThreeEndLine;

            Mask = mask;
            CmdCount = cmdCount;
        }
    }
}
