/*
 * Holds a TON, three FILE_FIND blocks, a READ_LINE, a STRING_TO_TIME and two FLM_READ blocks.
 * Alongside them are BOOL flags, seven byte-array buffers, two TW_DATE_TIME values and the INT
 * output OUT1. The constructor allocates the eight blocks but none of the byte arrays, so those
 * start as null. RInit and Destroy touch the three FILE_FIND blocks, and Destroy also touches the
 * byte arrays; both return 0 on every path.
 */
using System;
using PILOT_61131;
using Pilot.Iec61131;
using PILOT_ELC_LIB;
using PILOT_FL_LIB;
using PILOT_RT;

namespace WAVE_7949_3_3_8.IED_1.RES_1
{
    [FUNCTION_BLOCK]
    [Serializable]
    public sealed class S05
    {
        [VAR_OUTPUT("INT")]
        public short OUT1;
        [FUNCTION_BLOCK]
        public TON TON_1;
        public bool WAIT_FLM;
        public bool WAIT_DAT;
        public bool RES_FLM;
        public bool RES_DAT;
        public bool RES_WAIT;
        public bool FLAG_TON;
        public byte[] EMPTY_STR;
        public byte[] fname_dir;
        public byte[] fname_add;
        public byte[] fname_add2;
        public byte[] fname_ext2;
        [FUNCTION_BLOCK]
        public FILE_FIND FILE_FIND_TRFR;
        [FUNCTION_BLOCK]
        public READ_LINE READ_STRING_TRFR;
        public byte[] TIME_STRING;
        [FUNCTION_BLOCK]
        public STRING_TO_TIME STRING_TO_TIME_TRFR;
        [FUNCTION_BLOCK]
        public FILE_FIND FILE_FIND_RFLM;
        public byte[] TIME_STRING2;
        public WAVE_7949_3_3_8.PILOT_FL_LIB.TW_DATE_TIME RFLM_TIME;
        [FUNCTION_BLOCK]
        public FLM_READ FLM_READ_1;
        public bool FLAG_BIG_TON;
        [FUNCTION_BLOCK]
        public FLM_READ FLM_READ_2;
        public WAVE_7949_3_3_8.PILOT_FL_LIB.TW_DATE_TIME LFLM_TIME;
        [FUNCTION_BLOCK]
        public FILE_FIND FILE_FIND_LFLM;
        public S05()
        {
            TON_1               = new TON();
            FILE_FIND_TRFR      = new FILE_FIND();
            READ_STRING_TRFR    = new READ_LINE();
            STRING_TO_TIME_TRFR = new STRING_TO_TIME();
            FILE_FIND_RFLM      = new FILE_FIND();
            FLM_READ_1          = new FLM_READ();
            FLM_READ_2          = new FLM_READ();
            FILE_FIND_LFLM      = new FILE_FIND();
        }

        /// <summary>
        /// Calls __RInit on FILE_FIND_TRFR, FILE_FIND_LFLM and FILE_FIND_RFLM in that order.
        /// Nothing is checked, so this method cannot report failure.
        /// </summary>
        public short RInit()
        {
            // Internal instances
            FILE_FIND_TRFR.__RInit();
            FILE_FIND_LFLM.__RInit();
            FILE_FIND_RFLM.__RInit();
            return 0;
        }

        /// <summary>
        /// Each FILE_FIND is torn down with __Destroy before it goes to __FREE.__Process, in the
        /// same order as RInit. The seven byte arrays follow as they stand, which is null for any
        /// array never assigned since construction.
        /// </summary>
        public short Destroy()
        {
            FILE_FIND_TRFR.__Destroy();
            __FREE.__Process(FILE_FIND_TRFR);
            FILE_FIND_LFLM.__Destroy();
            __FREE.__Process(FILE_FIND_LFLM);
            FILE_FIND_RFLM.__Destroy();
            __FREE.__Process(FILE_FIND_RFLM);
            __FREE.__Process(EMPTY_STR);
            __FREE.__Process(fname_dir);
            __FREE.__Process(fname_add);
            __FREE.__Process(fname_add2);
            __FREE.__Process(fname_ext2);
            __FREE.__Process(TIME_STRING);
            __FREE.__Process(TIME_STRING2);
            return 0;
        }
    }
}
