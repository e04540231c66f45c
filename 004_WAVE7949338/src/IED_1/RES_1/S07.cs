/*
 * Declares the S07 function block. It owns an event-task block, a file-name builder, a line
 * reader, a string-to-time converter and a CSV real reader, plus six byte-array string buffers and
 * an INT output. The constructor creates the five child blocks, and RInit re-initialises them
 * through their __RInit hooks. Destroy tears down each child before freeing it, then frees the
 * buffers.
 */
using System;
using Pilot.Iec61131;
using PILOT_61131;
using PILOT_FL_LIB;
using PILOT_ELC_LIB;
using PILOT_RT;
using WAVE_7949_3_3_8;
using WAVE_7949_3_3_8.PILOT_FL_LIB;
using WAVE_7949_3_3_8.IED_1;
using WAVE_7949_3_3_8.IED_1.RES_1;

namespace WAVE_7949_3_3_8.IED_1.RES_1 {

    [Serializable]
    [FUNCTION_BLOCK]
    public sealed class S07 {

        [VAR_OUTPUT("INT")]
        public short OUT1;

        [FUNCTION_BLOCK]
        public EVENT_TASK EVENT_TASK_1;

        public bool RES_TLFL;

        [FUNCTION_BLOCK]
        public COLLECT_FILE_NAME CREATE_FILENAME_RES;

        public byte[] REAL_EMPTY_STR;

        public byte[] fname_dir;

        public byte[] fname_ext;

        public byte[] TIME_STRING;

        [FUNCTION_BLOCK]
        public READ_LINE READ_STRING_TLFL;

        [FUNCTION_BLOCK]
        public STRING_TO_TIME STRING_TO_TIME_TLFL;

        [FUNCTION_BLOCK]
        public CSV_READ_REAL CSV_READ_REAL_TLFL;

        public byte[] highFreqOscCfgFileName;

        public byte[] EMPTY_STR;

        /// <summary>
        /// Only the five block instances are created here. OUT1 stays 0, RES_TLFL stays false and
        /// the byte[] buffers stay null until other code sets them.
        /// </summary>
        public S07() {
            this.EVENT_TASK_1 = new EVENT_TASK();
            this.CREATE_FILENAME_RES = new COLLECT_FILE_NAME();
            this.READ_STRING_TLFL = new READ_LINE();
            this.STRING_TO_TIME_TLFL = new STRING_TO_TIME();
            this.CSV_READ_REAL_TLFL = new CSV_READ_REAL();
        }

        /// <summary>
        /// Order: the event task first, then the line reader, string-to-time converter and CSV
        /// reader, with the file-name builder last. Always returns 0.
        /// </summary>
        public short RInit() {
            EVENT_TASK_1.__RInit();
            int __tmp1 = 0;
            READ_STRING_TLFL.__RInit();
            int __tmp1_1 = 0;
            STRING_TO_TIME_TLFL.__RInit();
            int __tmp1_2 = 0;
            CSV_READ_REAL_TLFL.__RInit();
            int __tmp1_3 = 0;
            CREATE_FILENAME_RES.__RInit();
            int __tmp1_4 = 0;
            return 0;
        }

        /// <summary>
        /// Each child gets __Destroy and then __FREE.__Process, in the same order RInit uses. The
        /// six string buffers, including highFreqOscCfgFileName and both empty-string buffers, are
        /// freed after all blocks. Always returns 0.
        /// </summary>
        public short Destroy() {
            EVENT_TASK_1.__Destroy();
            int __tmp1 = 0;
            __FREE.__Process(EVENT_TASK_1);
            int __tmp2 = 0;
            READ_STRING_TLFL.__Destroy();
            int __tmp1_1 = 0;
            __FREE.__Process(READ_STRING_TLFL);
            int __tmp2_1 = 0;
            STRING_TO_TIME_TLFL.__Destroy();
            int __tmp1_2 = 0;
            __FREE.__Process(STRING_TO_TIME_TLFL);
            int __tmp2_2 = 0;
            CSV_READ_REAL_TLFL.__Destroy();
            int __tmp1_3 = 0;
            __FREE.__Process(CSV_READ_REAL_TLFL);
            int __tmp2_3 = 0;
            CREATE_FILENAME_RES.__Destroy();
            int __tmp1_4 = 0;
            __FREE.__Process(CREATE_FILENAME_RES);
            int __tmp2_4 = 0;
            __FREE.__Process(REAL_EMPTY_STR);
            int __tmp1_5 = 0;
            __FREE.__Process(fname_dir);
            int __tmp1_6 = 0;
            __FREE.__Process(fname_ext);
            int __tmp1_7 = 0;
            __FREE.__Process(TIME_STRING);
            int __tmp1_8 = 0;
            __FREE.__Process(highFreqOscCfgFileName);
            int __tmp1_9 = 0;
            __FREE.__Process(EMPTY_STR);
            int __tmp1_10 = 0;
            return 0;
        }
    }
}
