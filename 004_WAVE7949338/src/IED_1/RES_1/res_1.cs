/*
 * Declares the function blocks, one program and two tasks of a runtime resource, each with a
 * lifecycle of constructor, Init, RInit and Destroy, plus Exec on the tasks. Each task creates its
 * program in Init, publishes it through __RES_1, then runs it from Exec between
 * PILOT_RT.TASK.PROLOG and EPILOG: __T1 drives MAIN_SFC and __T2_DIST_SE drives CTWFL_POU.
 * MAIN_SFC owns eleven function-block members and forwards Init, RInit and Destroy to each of them
 * in one fixed order. Destroy always runs a child's own Destroy before passing that child to
 * PILOT_RT.__FREE.__Process, and every method here returns 0.
 */
namespace WAVE_7949_3_3_8.IED_1.RES_1 {
    /// <summary>
    /// Holds eight file-reading library blocks and some flags; the constructor builds all eight,
    /// but among them RInit and Destroy act only on COMTRADE_READ_HF, and Destroy also hands the
    /// three byte-array fields to __FREE.
    /// </summary>
    [System.Serializable]
    [Pilot.Iec61131.FUNCTION_BLOCK]
    public sealed class S03_1 {
        [Pilot.Iec61131.VAR_OUTPUT("INT")]
        public short OUT1;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FLC_READ FLC_READ1;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.CSV_READ CSV_READ_HF;
        /// <summary>
        /// The byte-array buffers are not allocated in the constructor, so they stay null until
        /// other code assigns them; Destroy passes them to __FREE as they stand.
        /// </summary>
        public byte[] EMPTY_STRING;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.CSV_READ_BIN CSV_READ_BIN_HF;
        public bool IS_CFG2;
        public bool IS_CFG;
        public bool RES_CFG2;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.COMTRADE_READ COMTRADE_READ_HF;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FIND_START_LINE FIND_START_LINE_1;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.TWFLXML_READ TWFLXML_READ_1;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.COLLECT_FILE_NAME COLLECT_FILE_NAME_1;
        public byte[] fname_config_twfl;
        public byte[] REAL_EMPTY_STR;
        public bool RES_ASC;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FIND_START_LINE_BIN FIND_START_LINE_BIN_1;
        public bool RES_BIN;
        public S03_1() {
            FLC_READ1 = new global::PILOT_FL_LIB.FLC_READ();
            CSV_READ_HF = new global::PILOT_FL_LIB.CSV_READ();
            CSV_READ_BIN_HF = new global::PILOT_FL_LIB.CSV_READ_BIN();
            COMTRADE_READ_HF = new global::PILOT_FL_LIB.COMTRADE_READ();
            FIND_START_LINE_1 = new global::PILOT_FL_LIB.FIND_START_LINE();
            TWFLXML_READ_1 = new global::PILOT_FL_LIB.TWFLXML_READ();
            COLLECT_FILE_NAME_1 = new global::PILOT_FL_LIB.COLLECT_FILE_NAME();
            FIND_START_LINE_BIN_1 = new global::PILOT_FL_LIB.FIND_START_LINE_BIN();
        }
        /// <summary>
        /// Only the COMTRADE reader is reinitialized here; the other seven blocks are not touched
        /// by this method.
        /// </summary>
        public short RInit() {
            COMTRADE_READ_HF.__RInit();
            return 0;
        }
        /// <summary>
        /// The block's own __Destroy runs before the object goes to __FREE, so its teardown happens
        /// while the reference is still live; byte arrays have no Destroy and go straight to
        /// __FREE.
        /// </summary>
        public short Destroy() {
            COMTRADE_READ_HF.__Destroy();
            PILOT_RT.__FREE.__Process((object)COMTRADE_READ_HF);
            PILOT_RT.__FREE.__Process((object)EMPTY_STRING);
            PILOT_RT.__FREE.__Process((object)fname_config_twfl);
            PILOT_RT.__FREE.__Process((object)REAL_EMPTY_STR);
            return 0;
        }
    }
    /// <summary>
    /// Same pattern as S03_1 with seven library blocks; RInit and Destroy cover COMTRADE_READ_LF
    /// and then FLC_READ0, and do not touch the other five.
    /// </summary>
    [System.Serializable]
    [Pilot.Iec61131.FUNCTION_BLOCK]
    public sealed class S01_2 {
        [Pilot.Iec61131.VAR_OUTPUT("INT")]
        public short OUT1;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.COMTRADE_READ COMTRADE_READ_LF;
        public bool IS_CFG;
        public bool RES_CFG;
        public byte[] EMPTY_STRING;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FIND_START_LINE FIND_START_LINE_1;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.TWFLXML_READ TWFLXML_READ_1;
        public byte[] fname_config_twfl;
        public byte[] REAL_EMPTY_STR;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.COLLECT_FILE_NAME COLLECT_FILE_NAME_1;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FIND_START_LINE_BIN FIND_START_LINE_BIN_1;
        public bool RES_COM;
        public bool RES_BIN;
        public bool RES_ASC;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FLC_READ FLC_READ0;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FILE_FIND FILE_FIND_1;
        public S01_2() {
            COMTRADE_READ_LF = new global::PILOT_FL_LIB.COMTRADE_READ();
            FIND_START_LINE_1 = new global::PILOT_FL_LIB.FIND_START_LINE();
            TWFLXML_READ_1 = new global::PILOT_FL_LIB.TWFLXML_READ();
            COLLECT_FILE_NAME_1 = new global::PILOT_FL_LIB.COLLECT_FILE_NAME();
            FIND_START_LINE_BIN_1 = new global::PILOT_FL_LIB.FIND_START_LINE_BIN();
            FLC_READ0 = new global::PILOT_FL_LIB.FLC_READ();
            FILE_FIND_1 = new global::PILOT_FL_LIB.FILE_FIND();
        }
        public short RInit() {
            COMTRADE_READ_LF.__RInit();
            FLC_READ0.__RInit();
            return 0;
        }
        /// <summary>
        /// The order is destroy then free for each block, reader first and FLC_READ0 second, before
        /// the three byte arrays are freed.
        /// </summary>
        public short Destroy() {
            COMTRADE_READ_LF.__Destroy();
            PILOT_RT.__FREE.__Process((object)COMTRADE_READ_LF);
            FLC_READ0.__Destroy();
            PILOT_RT.__FREE.__Process((object)FLC_READ0);
            PILOT_RT.__FREE.__Process((object)EMPTY_STRING);
            PILOT_RT.__FREE.__Process((object)fname_config_twfl);
            PILOT_RT.__FREE.__Process((object)REAL_EMPTY_STR);
            return 0;
        }
    }
    /// <summary>
    /// Runs the CTWFL_POU instance kept in __RES_1; Init sets EventId 319, Interval -1, Priority 0
    /// and Type 3, which differ from __T1 in EventId, Priority and Type.
    /// </summary>
    [System.Serializable]
    [Pilot.Iec61131.TASK]
    public sealed class __T2_DIST_SE {
        /// <summary>
        /// Name, Payload, the four entry pointers and the two Stub fields are not assigned by any
        /// method of this class, so they keep their default of null or zero.
        /// </summary>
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
        public __T2_DIST_SE() {
        }
        /// <summary>
        /// PROLOG and EPILOG bracket one run of the program; their results and the program's go
        /// into locals that are discarded, so Exec returns 0 regardless of those results.
        /// </summary>
        public short Exec() {
            int a = PILOT_RT.TASK.PROLOG((object)this);
            int b = __RES_1.__CTWFL_POU.Exec();
            int c = PILOT_RT.TASK.EPILOG((object)this);
            return 0;
        }
        /// <summary>
        /// The new instance is stored in __RES_1.__CTWFL_POU before its Init runs; Exec, RInit and
        /// Destroy reach the program only through that field, so this Init has to run before any of
        /// them.
        /// </summary>
        public short Init() {
            CTWFL_POU a = new CTWFL_POU();
            __RES_1.__CTWFL_POU = a;
            a.Init();
            EventId = 319;
            Interval = -1;
            Delay = 0;
            Unit = 0;
            Priority = 0;
            Type = 3u;
            WD = -1;
            Flags = 1u;
            return 0;
        }
        public short RInit() {
            __RES_1.__CTWFL_POU.RInit();
            return 0;
        }
        /// <summary>
        /// The program is destroyed first and only then handed to __FREE, matching the
        /// child-before-free order used by every Destroy here.
        /// </summary>
        public short Destroy() {
            __RES_1.__CTWFL_POU.Destroy();
            PILOT_RT.__FREE.__Process((object)__RES_1.__CTWFL_POU);
            return 0;
        }
    }
    /// <summary>
    /// Wraps a Main program and an EVENT_TASK block; Init replaces the instances built by the
    /// constructor with fresh ones, so after Init both children start from new objects that have
    /// had their own Init run.
    /// </summary>
    [System.Serializable]
    [Pilot.Iec61131.FUNCTION_BLOCK]
    public sealed class S03_2 {
        [Pilot.Iec61131.VAR_INPUT("INT")]
        public short IN1;
        [Pilot.Iec61131.VAR_INPUT("INT")]
        public short IN2;
        [Pilot.Iec61131.VAR_OUTPUT("INT")]
        public short OUT1;
        public bool done;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public PILOT_ELC_LIB.EVENT_TASK EVENT_TASK_1;
        [Pilot.Iec61131.PROGRAM]
        public Main Main_1;
        public S03_2() {
            EVENT_TASK_1 = new PILOT_ELC_LIB.EVENT_TASK();
            Main_1 = new Main();
        }
        /// <summary>
        /// Each child is assigned to its field before its Init is called, Main first and EVENT_TASK
        /// second.
        /// </summary>
        public short Init() {
            Main a = new Main();
            Main_1 = a;
            a.Init();
            PILOT_ELC_LIB.EVENT_TASK b = new PILOT_ELC_LIB.EVENT_TASK();
            EVENT_TASK_1 = b;
            b.__Init();
            return 0;
        }
        /// <summary>
        /// RInit and Destroy both visit Main before EVENT_TASK, the same order Init uses.
        /// </summary>
        public short RInit() {
            Main_1.RInit();
            EVENT_TASK_1.__RInit();
            return 0;
        }
        public short Destroy() {
            Main_1.Destroy();
            PILOT_RT.__FREE.__Process((object)Main_1);
            EVENT_TASK_1.__Destroy();
            PILOT_RT.__FREE.__Process((object)EVENT_TASK_1);
            return 0;
        }
    }
    /// <summary>
    /// Program run by __T1; it holds the state pair STATE and prevSTATE of type TWFL_STATE, a CYCLE
    /// field, and eleven function-block members.
    /// </summary>
    [System.Serializable]
    [Pilot.Iec61131.PROGRAM]
    public sealed class MAIN_SFC {
        public TWFL_STATE STATE;
        public TWFL_STATE prevSTATE;
        public short CYCLE;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public S01 S01_1;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public S01_2 S01_2_1;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public S02 S02_1;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public S03_1 S03_1_1;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public S03_2 S03_2_1;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public S03_3 S03_3_1;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public S04 S04_1;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public S05 S05_1;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public S06 S06_1;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public S07 S07_1;
        [Pilot.Iec61131.FUNCTION_BLOCK]
        public S08 S08_1;
        public MAIN_SFC() {
            S01_1 = new S01();
            S01_2_1 = new S01_2();
            S02_1 = new S02();
            S03_1_1 = new S03_1();
            S03_2_1 = new S03_2();
            S03_3_1 = new S03_3();
            S04_1 = new S04();
            S05_1 = new S05();
            S06_1 = new S06();
            S07_1 = new S07();
            S08_1 = new S08();
        }
        /// <summary>
        /// Every one of the eleven blocks is rebuilt in declaration order, each stored in its field
        /// before its Init runs, and prevSTATE is set only after all of them.
        /// </summary>
        public short Init() {
            S01 a = new S01();
            S01_1 = a;
            a.Init();
            S01_2 b = new S01_2();
            S01_2_1 = b;
            b.Init();
            S02 c = new S02();
            S02_1 = c;
            c.Init();
            S03_1 d = new S03_1();
            S03_1_1 = d;
            d.Init();
            S03_2 e = new S03_2();
            S03_2_1 = e;
            e.Init();
            S03_3 f = new S03_3();
            S03_3_1 = f;
            f.Init();
            S04 g = new S04();
            S04_1 = g;
            g.Init();
            S05 h = new S05();
            S05_1 = h;
            h.Init();
            S06 i = new S06();
            S06_1 = i;
            i.Init();
            S07 j = new S07();
            S07_1 = j;
            j.Init();
            S08 k = new S08();
            S08_1 = k;
            k.Init();
            // STATE and CYCLE keep their default of 0, while prevSTATE becomes -1; so on the first
            // cycle prevSTATE is -1 and STATE is 0, and the two hold different values.
            prevSTATE = (TWFL_STATE)(-1);
            return 0;
        }
        /// <summary>
        /// Children are reinitialized in the same order Init created them, S01_1 first and S08_1
        /// last.
        /// </summary>
        public short RInit() {
            S01_1.RInit();
            S01_2_1.RInit();
            S02_1.RInit();
            S03_1_1.RInit();
            S03_2_1.RInit();
            S03_3_1.RInit();
            S04_1.RInit();
            S05_1.RInit();
            S06_1.RInit();
            S07_1.RInit();
            S08_1.RInit();
            return 0;
        }
        /// <summary>
        /// Each block's Destroy runs before that block is passed to __FREE, walking the children in
        /// declaration order from S01_1 to S08_1.
        /// </summary>
        public short Destroy() {
            S01_1.Destroy();
            PILOT_RT.__FREE.__Process((object)S01_1);
            S01_2_1.Destroy();
            PILOT_RT.__FREE.__Process((object)S01_2_1);
            S02_1.Destroy();
            PILOT_RT.__FREE.__Process((object)S02_1);
            S03_1_1.Destroy();
            PILOT_RT.__FREE.__Process((object)S03_1_1);
            S03_2_1.Destroy();
            PILOT_RT.__FREE.__Process((object)S03_2_1);
            S03_3_1.Destroy();
            PILOT_RT.__FREE.__Process((object)S03_3_1);
            S04_1.Destroy();
            PILOT_RT.__FREE.__Process((object)S04_1);
            S05_1.Destroy();
            PILOT_RT.__FREE.__Process((object)S05_1);
            S06_1.Destroy();
            PILOT_RT.__FREE.__Process((object)S06_1);
            S07_1.Destroy();
            PILOT_RT.__FREE.__Process((object)S07_1);
            S08_1.Destroy();
            PILOT_RT.__FREE.__Process((object)S08_1);
            return 0;
        }
    }
    /// <summary>
    /// Runs the MAIN_SFC instance kept in __RES_1; Init sets EventId and Priority to -1 and Type to
    /// 1, while __T2_DIST_SE sets EventId 319, Priority 0 and Type 3.
    /// </summary>
    [System.Serializable]
    [Pilot.Iec61131.TASK]
    public sealed class __T1 {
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
        public __T1() {
        }
        /// <summary>
        /// One Exec call runs MAIN_SFC once between PROLOG and EPILOG; all three results are
        /// dropped and 0 is returned.
        /// </summary>
        public short Exec() {
            int a = PILOT_RT.TASK.PROLOG((object)this);
            int b = __RES_1.__MAIN_SFC.Exec();
            int c = PILOT_RT.TASK.EPILOG((object)this);
            return 0;
        }
        /// <summary>
        /// MAIN_SFC is published to __RES_1.__MAIN_SFC before its Init builds the eleven children,
        /// so RInit, Exec and Destroy need this Init to have run first.
        /// </summary>
        public short Init() {
            MAIN_SFC a = new MAIN_SFC();
            __RES_1.__MAIN_SFC = a;
            a.Init();
            EventId = -1;
            Interval = -1;
            Delay = 0;
            Unit = 0;
            Priority = -1;
            Type = 1u;
            WD = -1;
            Flags = 1u;
            return 0;
        }
        public short RInit() {
            __RES_1.__MAIN_SFC.RInit();
            return 0;
        }
        /// <summary>
        /// MAIN_SFC's Destroy tears down its eleven children before the program object itself is
        /// passed to __FREE.
        /// </summary>
        public short Destroy() {
            __RES_1.__MAIN_SFC.Destroy();
            PILOT_RT.__FREE.__Process((object)__RES_1.__MAIN_SFC);
            return 0;
        }
    }
}
