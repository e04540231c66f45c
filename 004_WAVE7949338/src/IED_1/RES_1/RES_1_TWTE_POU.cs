/*
 * Declares a program that owns six TWTE function blocks, along with CSV and line writers, a
 * time-to-string converter, five array joiners, a file-name builder, a rising-edge trigger, and
 * the string and vector fields they share. It also declares the task descriptor that drives the
 * program. The task's Init builds one TWTE_POU, publishes it through __RES_1.__TWTE_POU and then
 * calls its Init. Exec, RInit and Destroy reach the program only through that shared reference, so
 * Init has to run first. Exec wraps the program's own Exec between the runtime's TASK.PROLOG and
 * TASK.EPILOG calls. Destroy tears down the child blocks, then the string buffers, and finally the
 * program object.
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

    /// <summary>
    /// Each field is either a function block instance or a value shared between blocks. The
    /// constructor creates every block instance, so none of those fields is null when RInit or
    /// Destroy walk them.
    /// </summary>
    [Serializable]
    [PROGRAM]
    public sealed class TWTE_POU {

        /// <summary>
        /// fname_IAB, fname_TWS, fname_IBC and fname_ICA are byte-array string buffers. Like
        /// TIME_STRING, fname1 and fname2, they are released through __FREE.__Process at the end of
        /// Destroy.
        /// </summary>
        public byte[] fname_IAB;

        public byte[] fname_TWS;

        [FUNCTION_BLOCK]
        public CSV_WRITE CSV_WRITE_10;

        public byte[] fname_IBC;

        public byte[] fname_ICA;

        public bool RES1;

        public bool RES2;

        public bool RES3;

        public bool RES_ARR;

        [FUNCTION_BLOCK]
        public TWTE TWTE_3;

        [FUNCTION_BLOCK]
        public TWTE TWTE_2;

        [FUNCTION_BLOCK]
        public TWTE TWTE_1;

        /// <summary>
        /// The six VECTOR_0_99 fields, the four VECTOR_0_299 fields and TLFL_4 are not touched by
        /// the constructor, RInit or Destroy.
        /// </summary>
        public VECTOR_0_99 TLFL_bC;

        public VECTOR_0_99 TLFL_bB;

        public VECTOR_0_99 TLFL_bA;

        public VECTOR_0_99 TLFL_aC;

        public VECTOR_0_99 TLFL_aB;

        public VECTOR_0_99 TLFL_aA;

        [FUNCTION_BLOCK]
        public TWTE TWTE_4;

        [FUNCTION_BLOCK]
        public TWTE TWTE_5;

        [FUNCTION_BLOCK]
        public TWTE TWTE_6;

        public bool RES4;

        public bool RES5;

        public bool RES6;

        [FUNCTION_BLOCK]
        public CSV_WRITE_BOOL CSV_WRITE_BOOL_1;

        [FUNCTION_BLOCK]
        public WRITE_LINE WRITE_LINE_1;

        [FUNCTION_BLOCK]
        public CSV_WRITE CSV_WRITE_1;

        [FUNCTION_BLOCK]
        public TIME_TO_STRING TIME_TO_STRING_1;

        public byte[] TIME_STRING;

        public VECTOR_0_299 TLFL_aAaB;

        public VECTOR_0_299 TLFL_aABC;

        public VECTOR_0_299 TLFL_aCbA;

        public VECTOR_0_299 TLFL_bBbC;

        [FUNCTION_BLOCK]
        public ARRAY_JOINER ARRAY_JOINER_1;

        [FUNCTION_BLOCK]
        public ARRAY_JOINER ARRAY_JOINER_2;

        [FUNCTION_BLOCK]
        public ARRAY_JOINER ARRAY_JOINER_3;

        [FUNCTION_BLOCK]
        public ARRAY_JOINER ARRAY_JOINER_4;

        public VECTOR_0_599 TLFL_4;

        [FUNCTION_BLOCK]
        public ARRAY_JOINER ARRAY_JOINER_5;

        [FUNCTION_BLOCK]
        public COLLECT_FILE_NAME CREATE_FILENAME_TLFL;

        /// <summary>
        /// R_TRIG is the IEC 61131-3 rising-edge detector. Its output is true for one call after
        /// its input changes from false to true.
        /// </summary>
        [FUNCTION_BLOCK]
        public R_TRIG R_TRIG_1;

        public byte[] fname1;

        [FUNCTION_BLOCK]
        public CSV_WRITE CSV_WRITE_20;

        public byte[] fname2;

        [FUNCTION_BLOCK]
        public CSV_WRITE_BOOL CSV_WRITE_BOOL_10;

        /// <summary>
        /// Creates every function block instance up front. The byte[] and vector fields are left
        /// unassigned.
        /// </summary>
        public TWTE_POU() {
            this.CSV_WRITE_10 = new CSV_WRITE();
            this.TWTE_3 = new TWTE();
            this.TWTE_2 = new TWTE();
            this.TWTE_1 = new TWTE();
            this.TWTE_4 = new TWTE();
            this.TWTE_5 = new TWTE();
            this.TWTE_6 = new TWTE();
            this.CSV_WRITE_BOOL_1 = new CSV_WRITE_BOOL();
            this.WRITE_LINE_1 = new WRITE_LINE();
            this.CSV_WRITE_1 = new CSV_WRITE();
            this.TIME_TO_STRING_1 = new TIME_TO_STRING();
            this.ARRAY_JOINER_1 = new ARRAY_JOINER();
            this.ARRAY_JOINER_2 = new ARRAY_JOINER();
            this.ARRAY_JOINER_3 = new ARRAY_JOINER();
            this.ARRAY_JOINER_4 = new ARRAY_JOINER();
            this.ARRAY_JOINER_5 = new ARRAY_JOINER();
            this.CREATE_FILENAME_TLFL = new COLLECT_FILE_NAME();
            this.R_TRIG_1 = new R_TRIG();
            this.CSV_WRITE_20 = new CSV_WRITE();
            this.CSV_WRITE_BOOL_10 = new CSV_WRITE_BOOL();
        }

        /// <summary>
        /// Re-initialises, through each block's __RInit hook: the file-name builder, the six TWTE
        /// blocks in order 1 to 6, the five joiners, then the converter, the line writer and
        /// CSV_WRITE_1. CSV_WRITE_10, CSV_WRITE_20, both CSV_WRITE_BOOL blocks and R_TRIG_1 get no
        /// call here. Always returns 0.
        /// </summary>
        public short RInit() {
            CREATE_FILENAME_TLFL.__RInit();
            int __tmp1 = 0;
            TWTE_1.__RInit();
            int __tmp1_1 = 0;
            TWTE_2.__RInit();
            int __tmp1_2 = 0;
            TWTE_3.__RInit();
            int __tmp1_3 = 0;
            TWTE_4.__RInit();
            int __tmp1_4 = 0;
            TWTE_5.__RInit();
            int __tmp1_5 = 0;
            TWTE_6.__RInit();
            int __tmp1_6 = 0;
            ARRAY_JOINER_1.__RInit();
            int __tmp1_7 = 0;
            ARRAY_JOINER_2.__RInit();
            int __tmp1_8 = 0;
            ARRAY_JOINER_3.__RInit();
            int __tmp1_9 = 0;
            ARRAY_JOINER_4.__RInit();
            int __tmp1_10 = 0;
            ARRAY_JOINER_5.__RInit();
            int __tmp1_11 = 0;
            TIME_TO_STRING_1.__RInit();
            int __tmp1_12 = 0;
            WRITE_LINE_1.__RInit();
            int __tmp1_13 = 0;
            CSV_WRITE_1.__RInit();
            int __tmp1_14 = 0;
            return 0;
        }

        /// <summary>
        /// Each listed block gets its __Destroy call before the instance itself goes to
        /// __FREE.__Process. The seven string buffers are freed only after all listed blocks are
        /// done. Always returns 0.
        /// </summary>
        public short Destroy() {
            CREATE_FILENAME_TLFL.__Destroy();
            int __tmp1 = 0;
            __FREE.__Process(CREATE_FILENAME_TLFL);
            int __tmp2 = 0;
            TWTE_1.__Destroy();
            int __tmp1_1 = 0;
            __FREE.__Process(TWTE_1);
            int __tmp2_1 = 0;
            TWTE_2.__Destroy();
            int __tmp1_2 = 0;
            __FREE.__Process(TWTE_2);
            int __tmp2_2 = 0;
            TWTE_3.__Destroy();
            int __tmp1_3 = 0;
            __FREE.__Process(TWTE_3);
            int __tmp2_3 = 0;
            TWTE_4.__Destroy();
            int __tmp1_4 = 0;
            __FREE.__Process(TWTE_4);
            int __tmp2_4 = 0;
            TWTE_5.__Destroy();
            int __tmp1_5 = 0;
            __FREE.__Process(TWTE_5);
            int __tmp2_5 = 0;
            TWTE_6.__Destroy();
            int __tmp1_6 = 0;
            __FREE.__Process(TWTE_6);
            int __tmp2_6 = 0;
            ARRAY_JOINER_1.__Destroy();
            int __tmp1_7 = 0;
            __FREE.__Process(ARRAY_JOINER_1);
            int __tmp2_7 = 0;
            ARRAY_JOINER_2.__Destroy();
            int __tmp1_8 = 0;
            __FREE.__Process(ARRAY_JOINER_2);
            int __tmp2_8 = 0;
            ARRAY_JOINER_3.__Destroy();
            int __tmp1_9 = 0;
            __FREE.__Process(ARRAY_JOINER_3);
            int __tmp2_9 = 0;
            ARRAY_JOINER_4.__Destroy();
            int __tmp1_10 = 0;
            __FREE.__Process(ARRAY_JOINER_4);
            int __tmp2_10 = 0;
            ARRAY_JOINER_5.__Destroy();
            int __tmp1_11 = 0;
            __FREE.__Process(ARRAY_JOINER_5);
            int __tmp2_11 = 0;
            TIME_TO_STRING_1.__Destroy();
            int __tmp1_12 = 0;
            __FREE.__Process(TIME_TO_STRING_1);
            int __tmp2_12 = 0;
            WRITE_LINE_1.__Destroy();
            int __tmp1_13 = 0;
            __FREE.__Process(WRITE_LINE_1);
            int __tmp2_13 = 0;
            CSV_WRITE_1.__Destroy();
            int __tmp1_14 = 0;
            __FREE.__Process(CSV_WRITE_1);
            int __tmp2_14 = 0;
            __FREE.__Process(fname_IAB);
            int __tmp1_15 = 0;
            __FREE.__Process(fname_TWS);
            int __tmp1_16 = 0;
            __FREE.__Process(fname_IBC);
            int __tmp1_17 = 0;
            __FREE.__Process(fname_ICA);
            int __tmp1_18 = 0;
            __FREE.__Process(TIME_STRING);
            int __tmp1_19 = 0;
            __FREE.__Process(fname1);
            int __tmp1_20 = 0;
            __FREE.__Process(fname2);
            int __tmp1_21 = 0;
            return 0;
        }
    }

    /// <summary>
    /// Task descriptor for the runtime. The pointer fields, Payload, Stub_14 and Stub_15 are not
    /// assigned anywhere in this class.
    /// </summary>
    [Pilot.Iec61131.TASK]
    [Serializable]
    public sealed class __T3_TWTE {

        public unsafe void* Name;

        public int EventId;

        public int Interval;

        public int Delay;

        public int Payload;

        public int Unit;

        public int Priority;

        public uint Type;

        public int WD;

        public uint Flags;

        public unsafe void* ExecEntry;

        public unsafe void* InitEntry;

        public unsafe void* RInitEntry;

        public unsafe void* DestroyEntry;

        public uint Stub_14;

        public uint Stub_15;

        public __T3_TWTE() {}

        /// <summary>
        /// Each run wraps the program's Exec between PILOT_RT.TASK.PROLOG and TASK.EPILOG, both
        /// given this descriptor. The results of all three calls are ignored and 0 is returned.
        /// </summary>
        public short Exec() {
            int __tmp1 = PILOT_RT.TASK.PROLOG(this);
            int __tmp1_1 = __RES_1.__TWTE_POU.Exec();
            int __tmp2 = PILOT_RT.TASK.EPILOG(this);
            return 0;
        }

        /// <summary>
        /// Builds the TWTE_POU instance and stores it in __RES_1.__TWTE_POU, which Exec, RInit and
        /// Destroy all dereference. Only then does it call the instance's Init, and it fills in the
        /// descriptor values after that returns.
        /// </summary>
        public short Init() {
            TWTE_POU po_1001 = new TWTE_POU();
            __RES_1.__TWTE_POU = po_1001;
            int __tmp1 = po_1001.Init();
            // EventId 0x13E is 318 in decimal. Delay, Unit and Priority are 0, Type is 3 and Flags
            // is 1.
            this.EventId = 0x13E;
            // The unchecked cast turns 0xFFFFFFFF into -1 for the int fields Interval and WD.
            this.Interval = unchecked((int)0xFFFFFFFF);
            this.Delay = 0x0;
            this.Unit = 0x0;
            this.Priority = 0x0;
            this.Type = 0x3;
            this.WD = unchecked((int)0xFFFFFFFF);
            this.Flags = 0x1;
            return 0;
        }

        /// <summary>
        /// Delegates to the program instance that Init stored in __RES_1.__TWTE_POU.
        /// </summary>
        public short RInit() {
            int __tmp1 = __RES_1.__TWTE_POU.RInit();
            return 0;
        }

        /// <summary>
        /// Runs the program's own Destroy first, so its children and buffers are released before
        /// the program object itself is passed to __FREE.__Process.
        /// </summary>
        public short Destroy() {
            int __tmp1 = __RES_1.__TWTE_POU.Destroy();
            __FREE.__Process(__RES_1.__TWTE_POU);
            int __tmp2 = 0;
            return 0;
        }
    }
}
