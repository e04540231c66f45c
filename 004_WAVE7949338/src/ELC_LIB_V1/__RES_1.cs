/*
 * Declares three value wrappers and the stored state of the function blocks S02, S04, S06, S03_3,
 * S01 and S08. QUALITY wraps a UInt16, while BLOCK_BASE_DATA and BLOCK_BASE_PARAM wrap a UInt32,
 * and each converts implicitly to and from its raw number. Blocks that own nested library blocks
 * create them in the constructor, so RInit and Destroy find them ready, and RInit forwards __RInit
 * to some of them. Where Destroy tears down a nested block, it calls __Destroy first and then
 * passes the block to __FREE.__Process. Byte-array buffers go through __FREE.__Process last. S01
 * also tears down instances held statically on __RES_1.
 */
using PILOT_RT;
using Pilot.Iec61131;
namespace WAVE_7949_3_3_8.ELC_LIB_V1
{
    /// <summary>
    /// Перечислимый тип состояния структуры (27C8CD84-82C8-43BD-812B-339D4B4B006D)
    /// </summary>
    [System.Serializable]
    public struct QUALITY
    {
        /// <summary>
        /// Raw 16-bit state code with no range check: any UInt16 from 0 to 65535 is kept as given,
        /// and a default-constructed QUALITY holds 0.
        /// </summary>
        public System.UInt16 Value;
        /// <summary>
        /// Unwraps to the stored Value, so a QUALITY can be passed where a UInt16 is expected. C#
        /// lets a standard widening follow a user-defined conversion, so it can also be read
        /// directly as an int or uint.
        /// </summary>
        public static implicit operator System.UInt16(QUALITY obj)
        {
            return obj.Value;
        }
        /// <summary>
        /// Builds a new QUALITY around the given number, so QUALITY q = (ushort)3 compiles and sets
        /// q.Value to 3. Converting q back yields 3 again, because the round trip changes nothing.
        /// </summary>
        public static implicit operator QUALITY(System.UInt16 value)
        {
            QUALITY val = new QUALITY();
            val.Value = value;
            return val;
        }
    }
    
    /// <summary>
    /// Бинарные флаги данных <ss2n5driver_block:usage interface="contract" />(6bea864f-f75d-45ea-9360-64bfb3f6bce0)
    /// </summary>
    [HIDDEN]
    [System.Serializable]
    public struct BLOCK_BASE_DATA
    {
        /// <summary>
        /// All 32 flag bits share this single word. The struct names and masks no individual bit,
        /// so flag tests are done on the converted UInt32, for example (value &amp; 1u) != 0 for
        /// the lowest bit.
        /// </summary>
        public System.UInt32 Value;
        public static implicit operator System.UInt32(BLOCK_BASE_DATA obj)
        {
            return obj.Value;
        }
        /// <summary>
        /// Copies all 32 bits as given: 0x80000001u stored here and read back through the UInt32
        /// conversion is still 0x80000001u.
        /// </summary>
        public static implicit operator BLOCK_BASE_DATA(System.UInt32 value)
        {
            BLOCK_BASE_DATA val = new BLOCK_BASE_DATA();
            val.Value = value;
            return val;
        }
    }
    
    /// <summary>
    /// Бинарные флаги параметров <ss2n5driver_block:usage interface="contract" />(fcb4b1f0-7b75-4db2-b336-31ac8fb07b12)
    /// </summary>
    [HIDDEN]
    [System.Serializable]
    public struct BLOCK_BASE_PARAM
    {
        /// <summary>
        /// Same raw layout as BLOCK_BASE_DATA, but a distinct type. C# applies at most one
        /// user-defined conversion in an implicit conversion, so a BLOCK_BASE_DATA cannot be
        /// assigned to a BLOCK_BASE_PARAM directly and needs an explicit (System.UInt32) cast in
        /// between.
        /// </summary>
        public System.UInt32 Value;
        public static implicit operator System.UInt32(BLOCK_BASE_PARAM obj)
        {
            return obj.Value;
        }
        public static implicit operator BLOCK_BASE_PARAM(System.UInt32 value)
        {
            BLOCK_BASE_PARAM val = new BLOCK_BASE_PARAM();
            val.Value = value;
            return val;
        }
    }
    
}
namespace WAVE_7949_3_3_8.IED_1.RES_1
{
  
    /// <summary>
    /// assignFirstLog / назначение первого лога (1603359f-72f6-4e9c-bf25-17bc1f49a41f)
    /// </summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class S02
    {
        /// <summary>
        /// Выход OUT1 (C4310CDD-0446-4F70-BAE9-5C72E511CF9A)
        /// </summary>
        [VAR_OUTPUT(("INT"))]
        public short OUT1;
        /// <summary>
        /// EMPTY_STR, arguments and REAL_EMPTY_STR are byte-array buffers. The constructor leaves
        /// them null, and the only code here that touches them is Destroy, which passes each one to
        /// __FREE.__Process.
        /// </summary>
        public System.Byte[] EMPTY_STR;
        /// <summary>
        /// These bool fields have no initialiser, so they start false on a new instance and keep
        /// their values from one call to the next.
        /// </summary>
        public bool IS_PAR;
        public System.Byte[] arguments;
        public bool RES_FLM;
        public bool RES_CFG;
        public bool NO_FILES;
        public bool FLAG;
        /// <summary>
        /// Переменная CREATE_FILENAME_FLR (4C585E83-8833-4017-9D8F-A22F36ED9E89)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.COLLECT_FILE_NAME CREATE_FILENAME_FLR;
        /// <summary>
        /// Переменная CREATE_FILENAME_ARGS (7B5D13C6-8B22-405C-A830-83A7C6013374)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.COLLECT_FILE_NAME CREATE_FILENAME_ARGS;
        /// <summary>
        /// Переменная CREATE_FILENAME_FLM (4711dbae-f02f-47ed-a630-61a693e8b9d0)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.COLLECT_FILE_NAME CREATE_FILENAME_FLM;
        /// <summary>
        /// Переменная STR_CONCAT_1 (69f6369e-d2dc-45c7-8e36-940ac3dff421)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.STR_CONCAT STR_CONCAT_1;
        public System.Byte[] REAL_EMPTY_STR;
        /// <summary>
        /// Переменная LOCATOR2_FLM (0fe23815-3247-4d03-a525-b822eb3a170a)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.LOCATOR2 LOCATOR2_FLM;
        /// <summary>
        /// Переменная LOCATOR2_CFG (bd5604a8-ff07-44e0-b3a1-04349999521f)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.LOCATOR2 LOCATOR2_CFG;
        /// <summary>
        /// Creates all six nested blocks at construction, so RInit and Destroy can call into them
        /// without null checks; the byte-array buffers are not allocated here.
        /// </summary>
        public S02()
        {
            this.CREATE_FILENAME_FLR = new global::PILOT_FL_LIB.COLLECT_FILE_NAME();
            this.CREATE_FILENAME_ARGS = new global::PILOT_FL_LIB.COLLECT_FILE_NAME();
            this.CREATE_FILENAME_FLM = new global::PILOT_FL_LIB.COLLECT_FILE_NAME();
            this.STR_CONCAT_1 = new global::PILOT_FL_LIB.STR_CONCAT();
            this.LOCATOR2_FLM = new global::PILOT_FL_LIB.LOCATOR2();
            this.LOCATOR2_CFG = new global::PILOT_FL_LIB.LOCATOR2();
        }
        /// <summary>
        /// Forwards __RInit to CREATE_FILENAME_FLR, CREATE_FILENAME_ARGS and both LOCATOR2 blocks
        /// in that order, then reports 0 without inspecting what they did.
        /// </summary>
        public short RInit()
        {
            CREATE_FILENAME_FLR.__RInit();
            CREATE_FILENAME_ARGS.__RInit();
            LOCATOR2_FLM.__RInit();
            LOCATOR2_CFG.__RInit();
            return (short)(0);
        }
        /// <summary>
        /// Pairs each nested block's __Destroy with a following __FREE.__Process on the same
        /// object, so the block can release its own resources before the instance itself is handed
        /// over. The string buffers are released only after the nested blocks. Keep that pairing
        /// and order when adding nested blocks.
        /// </summary>
        public short Destroy()
        {
            CREATE_FILENAME_FLR.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)CREATE_FILENAME_FLR);
            CREATE_FILENAME_ARGS.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)CREATE_FILENAME_ARGS);
            LOCATOR2_FLM.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)LOCATOR2_FLM);
            LOCATOR2_CFG.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)LOCATOR2_CFG);
            PILOT_RT.__FREE.__Process((System.Object)EMPTY_STR);
            PILOT_RT.__FREE.__Process((System.Object)arguments);
            PILOT_RT.__FREE.__Process((System.Object)REAL_EMPTY_STR);
            return (short)(0);
        }
    }
    
    /// <summary>
    /// ControlFilesS4 / передача файлов HF PsMeasureWin на станцию (B6F9622F-E04F-4EAD-80AA-57BAE99CFACB)
    /// </summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class S04
    {
        /// <summary>
        /// Выход OUT1 (47A5C648-ABEE-4D1A-8A90-BE8A40CCF2CD)
        /// </summary>
        [VAR_OUTPUT(("INT"))]
        public short OUT1;
        /// <summary>
        /// IS_FLM, IS_TLFL and GOOD_SEND are plain bool fields that start false on a new instance.
        /// </summary>
        public bool IS_FLM;
        public bool IS_TLFL;
        /// <summary>
        /// Переменная COLLECT_FILE_NAME_LF (C665773E-DF61-4906-A437-6C676DF33D16)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.COLLECT_FILE_NAME COLLECT_FILE_NAME_LF;
        /// <summary>
        /// File-name parts held as byte arrays: fname_add, fname_dir and fname_ext, plus
        /// fname_addHF and fname_extHF further down. They start null, and Destroy releases all of
        /// them together with EMPTY_STR.
        /// </summary>
        public System.Byte[] fname_add;
        public System.Byte[] fname_dir;
        public System.Byte[] fname_ext;
        /// <summary>
        /// Переменная COLLECT_FILE_NAME_HF (52324099-2BE0-429e-8234-641FDC52E6B5)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.COLLECT_FILE_NAME COLLECT_FILE_NAME_HF;
        public System.Byte[] fname_addHF;
        public System.Byte[] fname_extHF;
        public System.Byte[] EMPTY_STR;
        /// <summary>
        /// Переменная FILE_SEND2_1 (65C56FAC-0125-4D18-9C0F-30B3E36A9764)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FILE_SEND2 FILE_SEND2_1;
        /// <summary>
        /// Переменная FILE_SEND2_2 (7C6204C2-9B2E-40F6-8C3D-5A3EF25BD436)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FILE_SEND2 FILE_SEND2_2;
        public bool GOOD_SEND;
        /// <summary>
        /// Creates the two COLLECT_FILE_NAME collectors and the two FILE_SEND2 senders up front;
        /// the byte-array name parts stay null until assigned.
        /// </summary>
        public S04()
        {
            this.COLLECT_FILE_NAME_LF = new global::PILOT_FL_LIB.COLLECT_FILE_NAME();
            this.COLLECT_FILE_NAME_HF = new global::PILOT_FL_LIB.COLLECT_FILE_NAME();
            this.FILE_SEND2_1 = new global::PILOT_FL_LIB.FILE_SEND2();
            this.FILE_SEND2_2 = new global::PILOT_FL_LIB.FILE_SEND2();
        }
        /// <summary>
        /// Returns 0 and calls no __RInit on the nested blocks.
        /// </summary>
        public short RInit()
        {
            return (short)(0);
        }
        /// <summary>
        /// Passes the six byte-array buffers to __FREE.__Process and returns 0.
        /// </summary>
        public short Destroy()
        {
            PILOT_RT.__FREE.__Process((System.Object)fname_add);
            PILOT_RT.__FREE.__Process((System.Object)fname_dir);
            PILOT_RT.__FREE.__Process((System.Object)fname_ext);
            PILOT_RT.__FREE.__Process((System.Object)fname_addHF);
            PILOT_RT.__FREE.__Process((System.Object)fname_extHF);
            PILOT_RT.__FREE.__Process((System.Object)EMPTY_STR);
            return (short)(0);
        }
    }
    
    /// <summary>
    /// ControlFilesS6 / передача файлов LF PsMeasureWin на станцию (F9B4EAC5-4598-43B9-A3E0-1FB629F1EAD4)
    /// </summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class S06
    {
        /// <summary>
        /// Выход OUT1 (8E8E916E-DE28-4DE2-97D7-52024AA3E963)
        /// </summary>
        [VAR_OUTPUT(("INT"))]
        public short OUT1;
        /// <summary>
        /// EMPTY_STR, arguments and REAL_EMPTY_STR start null and are passed to __FREE.__Process at
        /// the end of Destroy.
        /// </summary>
        public System.Byte[] EMPTY_STR;
        /// <summary>
        /// The ten bool fields from IS_FLM to FLAG have no initialiser, so they start false and
        /// keep their values from one call to the next.
        /// </summary>
        public bool IS_FLM;
        public bool IS_CFG;
        public bool IS_PAR;
        public System.Byte[] arguments;
        public bool IS_FLM2;
        public bool IS_CFG2;
        public bool IS_PAR_R;
        public bool NO_FILES;
        public bool RES;
        public bool FLR_EXIST;
        public bool FLAG;
        /// <summary>
        /// Переменная CREATE_FILENAME_FLR (32349ca6-8999-4710-b424-9d25fccf8d3c)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.COLLECT_FILE_NAME CREATE_FILENAME_FLR;
        /// <summary>
        /// Переменная CREATE_FILENAME_2 (40353E99-8AAC-441B-A7CC-CF59F77C1B33)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.COLLECT_FILE_NAME CREATE_FILENAME_2;
        /// <summary>
        /// Переменная CREATE_FILENAME_ARG (566EC7B3-76E7-447F-8975-1BE0258653A5)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.COLLECT_FILE_NAME CREATE_FILENAME_ARG;
        public System.Byte[] REAL_EMPTY_STR;
        /// <summary>
        /// Переменная LOCATOR2_FLM (206cf6d9-5ecd-4084-8fcf-ce5430262829)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.LOCATOR2 LOCATOR2_FLM;
        /// <summary>
        /// Переменная LOCATOR2_FLM2 (f3fcd860-de74-40aa-869f-3a2c453f76ea)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.LOCATOR2 LOCATOR2_FLM2;
        /// <summary>
        /// Переменная LOCATOR2_CFG (c6cf9dc8-a35d-4e71-9242-f3383e93561f)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.LOCATOR2 LOCATOR2_CFG;
        /// <summary>
        /// Переменная LOCATOR2_CFG2 (b17e2185-d11b-49b5-9c66-28b3624726d1)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.LOCATOR2 LOCATOR2_CFG2;
        /// <summary>
        /// Creates the three COLLECT_FILE_NAME collectors and the four LOCATOR2 blocks at
        /// construction, so the lifecycle methods can reach them without null checks.
        /// </summary>
        public S06()
        {
            this.CREATE_FILENAME_FLR = new global::PILOT_FL_LIB.COLLECT_FILE_NAME();
            this.CREATE_FILENAME_2 = new global::PILOT_FL_LIB.COLLECT_FILE_NAME();
            this.CREATE_FILENAME_ARG = new global::PILOT_FL_LIB.COLLECT_FILE_NAME();
            this.LOCATOR2_FLM = new global::PILOT_FL_LIB.LOCATOR2();
            this.LOCATOR2_FLM2 = new global::PILOT_FL_LIB.LOCATOR2();
            this.LOCATOR2_CFG = new global::PILOT_FL_LIB.LOCATOR2();
            this.LOCATOR2_CFG2 = new global::PILOT_FL_LIB.LOCATOR2();
        }
        /// <summary>
        /// Forwards __RInit to CREATE_FILENAME_FLR, CREATE_FILENAME_ARG and the four LOCATOR2
        /// blocks in field order, then returns 0 whatever they did.
        /// </summary>
        public short RInit()
        {
            CREATE_FILENAME_FLR.__RInit();
            CREATE_FILENAME_ARG.__RInit();
            LOCATOR2_FLM.__RInit();
            LOCATOR2_FLM2.__RInit();
            LOCATOR2_CFG.__RInit();
            LOCATOR2_CFG2.__RInit();
            return (short)(0);
        }
        /// <summary>
        /// Follows the same order as S02: each nested block is destroyed and then freed, and only
        /// after all of them are the three byte-array buffers freed.
        /// </summary>
        public short Destroy()
        {
            CREATE_FILENAME_FLR.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)CREATE_FILENAME_FLR);
            CREATE_FILENAME_ARG.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)CREATE_FILENAME_ARG);
            LOCATOR2_FLM.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)LOCATOR2_FLM);
            LOCATOR2_FLM2.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)LOCATOR2_FLM2);
            LOCATOR2_CFG.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)LOCATOR2_CFG);
            LOCATOR2_CFG2.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)LOCATOR2_CFG2);
            PILOT_RT.__FREE.__Process((System.Object)EMPTY_STR);
            PILOT_RT.__FREE.__Process((System.Object)arguments);
            PILOT_RT.__FREE.__Process((System.Object)REAL_EMPTY_STR);
            return (short)(0);
        }
    }
    
    /// <summary>
    /// ControlFilesS3_3 / проверка наличия тестового каталога (ACD5214E-AEA2-4F29-95E4-F0962FAEBC9F)
    /// </summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class S03_3
    {
        /// <summary>
        /// Выход OUT1 (347995EF-E528-4886-A96E-D6D966D367EF)
        /// </summary>
        [VAR_OUTPUT(("INT"))]
        public short OUT1;
        public S03_3()
        {
        }
        /// <summary>
        /// Init, RInit and Destroy all just return 0. The block owns no nested blocks or buffers,
        /// only OUT1, so there is nothing to set up or release.
        /// </summary>
        public short Init()
        {
            return (short)(0);
        }
        public short RInit()
        {
            return (short)(0);
        }
        public short Destroy()
        {
            return (short)(0);
        }
    }
    
    /// <summary>
    /// ControlFilesS1 (1F61D5DF-7F36-4D6B-AF2B-77C9B1CEC490)
    /// </summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class S01
    {
        /// <summary>
        /// Переменная COMPARE_LAST_WRITE_TIMES_1 (58faca7c-ac25-43c7-b076-126174c26967)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.COMPARE_CREATION_TIMES COMPARE_LAST_WRITE_TIMES_1;
        /// <summary>
        /// Переменная FIND_FILE_LF (137edf36-f48b-4a27-8a39-1ef64fd43534)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FILE_FIND FIND_FILE_LF;
        /// <summary>
        /// Переменная FIND_FILE_LF_DAT (1de05e09-85e2-4a29-9194-b8c912c11c4b)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FILE_FIND FIND_FILE_LF_DAT;
        /// <summary>
        /// Выход OUT1 (413CF5AD-0AC7-4051-8386-A5A63A9FA666)
        /// </summary>
        [VAR_OUTPUT(("INT"))]
        public short OUT1;
        /// <summary>
        /// Переменная FIND_FILE_RES (5e082079-a0b4-42c7-8ddf-5cb84a4c153c)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FILE_FIND FIND_FILE_RES;
        /// <summary>
        /// Переменная FIND_FILE_HF_DAT (76a6f4ff-3f30-4f69-8fd5-de34bd5c8a9a)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FILE_FIND FIND_FILE_HF_DAT;
        /// <summary>
        /// resultFileExists, s and FLAG_TON2 are bool fields that start false; FLAG_TON and count
        /// are INT (short) fields that start at 0.
        /// </summary>
        public bool resultFileExists;
        /// <summary>
        /// Переменная FIND_FILE_HF (9A444452-1A72-4B18-B8A9-BD14355F79BD)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FILE_FIND FIND_FILE_HF;
        public System.Byte[] EMPTY_STR;
        /// <summary>
        /// Переменная TON_1 (10fd656b-2a4a-4f13-ab72-9120e84b7477)
        /// </summary>
        [FUNCTION_BLOCK]
        public PILOT_61131.TON TON_1;
        public bool s;
        public short FLAG_TON;
        /// <summary>
        /// Переменная TON_2 (92e10e68-6bf3-495b-b476-e62c14bc6d11)
        /// </summary>
        [FUNCTION_BLOCK]
        public PILOT_61131.TON TON_2;
        public bool FLAG_TON2;
        public short count;
        /// <summary>
        /// Переменная TWFLXML_READ_1 (44ec4106-1e9f-4789-b78d-e6acbd811451)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.TWFLXML_READ TWFLXML_READ_1;
        /// <summary>
        /// Byte-array name buffer; like EMPTY_STR, it starts null and is released at the end of
        /// Destroy.
        /// </summary>
        public System.Byte[] twflXMLFileName;
        /// <summary>
        /// Переменная COMPARE_LAST_WRITE_TIMES_2 (1a5ab73b-e4c7-403f-8861-b2e942291d99)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.COMPARE_CREATION_TIMES COMPARE_LAST_WRITE_TIMES_2;
        /// <summary>
        /// Переменная COMPARE_LAST_WRITE_TIMES_3 (ec15c81a-477d-4d4a-a26d-4bef500be7ec)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.COMPARE_CREATION_TIMES COMPARE_LAST_WRITE_TIMES_3;
        /// <summary>
        /// Переменная COMPARE_LAST_WRITE_TIMES_4 (f1d786c0-e1a7-450b-aaf9-7488258e1ebc)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.COMPARE_CREATION_TIMES COMPARE_LAST_WRITE_TIMES_4;
        /// <summary>
        /// Переменная COMPARE_LAST_WRITE_TIMES_5 (010e5073-0dc6-43c0-8ceb-c45b2fd414ce)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.COMPARE_CREATION_TIMES COMPARE_LAST_WRITE_TIMES_5;
        /// <summary>
        /// Переменная FILE_FIND_1 (67546384-9e82-4411-b96f-32374a2c58e2)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FILE_FIND FILE_FIND_1;
        /// <summary>
        /// Переменная FIND_FILE_LF_LFM (3aa2ed38-cc5c-4a8c-bcfa-c0521c50d08a)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FILE_FIND FIND_FILE_LF_LFM;
        /// <summary>
        /// Переменная FIND_FILE_HF_DAT2 (091ffdf2-3b89-42c2-93cc-61182aec1831)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FILE_FIND FIND_FILE_HF_DAT2;
        /// <summary>
        /// Переменная FIND_FILE_HF_DAT_RD (553EB99A-C21A-49FC-B9AE-81C442B44003)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FILE_FIND FIND_FILE_HF_DAT_RD;
        /// <summary>
        /// Переменная FIND_FILE_HF_DAT_RD2 (ED9D04E9-A216-4563-BE5F-98F69BA4AF56)
        /// </summary>
        [FUNCTION_BLOCK]
        public global::PILOT_FL_LIB.FILE_FIND FIND_FILE_HF_DAT_RD2;
        /// <summary>
        /// Constructs all eighteen nested blocks up front: the file finders, the compare blocks,
        /// two timers and the XML reader.
        /// </summary>
        public S01()
        {
            this.COMPARE_LAST_WRITE_TIMES_1 = new global::PILOT_FL_LIB.COMPARE_CREATION_TIMES();
            this.FIND_FILE_LF = new global::PILOT_FL_LIB.FILE_FIND();
            this.FIND_FILE_LF_DAT = new global::PILOT_FL_LIB.FILE_FIND();
            this.FIND_FILE_RES = new global::PILOT_FL_LIB.FILE_FIND();
            this.FIND_FILE_HF_DAT = new global::PILOT_FL_LIB.FILE_FIND();
            this.FIND_FILE_HF = new global::PILOT_FL_LIB.FILE_FIND();
            // TON_1 and TON_2 are IEC 61131-3 on-delay timers from PILOT_61131.
            this.TON_1 = new PILOT_61131.TON();
            this.TON_2 = new PILOT_61131.TON();
            this.TWFLXML_READ_1 = new global::PILOT_FL_LIB.TWFLXML_READ();
            this.COMPARE_LAST_WRITE_TIMES_2 = new global::PILOT_FL_LIB.COMPARE_CREATION_TIMES();
            this.COMPARE_LAST_WRITE_TIMES_3 = new global::PILOT_FL_LIB.COMPARE_CREATION_TIMES();
            this.COMPARE_LAST_WRITE_TIMES_4 = new global::PILOT_FL_LIB.COMPARE_CREATION_TIMES();
            this.COMPARE_LAST_WRITE_TIMES_5 = new global::PILOT_FL_LIB.COMPARE_CREATION_TIMES();
            this.FILE_FIND_1 = new global::PILOT_FL_LIB.FILE_FIND();
            this.FIND_FILE_LF_LFM = new global::PILOT_FL_LIB.FILE_FIND();
            this.FIND_FILE_HF_DAT2 = new global::PILOT_FL_LIB.FILE_FIND();
            this.FIND_FILE_HF_DAT_RD = new global::PILOT_FL_LIB.FILE_FIND();
            this.FIND_FILE_HF_DAT_RD2 = new global::PILOT_FL_LIB.FILE_FIND();
        }
        /// <summary>
        /// Forwards __RInit to nine FILE_FIND blocks in a fixed order: the FIND_FILE_LF ones first,
        /// then the FIND_FILE_HF ones, then FILE_FIND_1. Returns 0 regardless of their results.
        /// </summary>
        public short RInit()
        {
            FIND_FILE_LF.__RInit();
            FIND_FILE_LF_DAT.__RInit();
            FIND_FILE_LF_LFM.__RInit();
            FIND_FILE_HF.__RInit();
            FIND_FILE_HF_DAT.__RInit();
            FIND_FILE_HF_DAT2.__RInit();
            FIND_FILE_HF_DAT_RD.__RInit();
            FIND_FILE_HF_DAT_RD2.__RInit();
            FILE_FIND_1.__RInit();
            return (short)(0);
        }
        /// <summary>
        /// Starts with TON_BIG, R_TRIG_S08 and R_TRIG_S08_2, which are reached through the __RES_1
        /// type and are therefore static members rather than fields of this block; each is
        /// destroyed and then freed. TON_2 and the nine file finders follow in RInit order, and the
        /// two byte-array buffers come last.
        /// </summary>
        public short Destroy()
        {
            __RES_1.TON_BIG.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)__RES_1.TON_BIG);
            __RES_1.R_TRIG_S08.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)__RES_1.R_TRIG_S08);
            __RES_1.R_TRIG_S08_2.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)__RES_1.R_TRIG_S08_2);
            TON_2.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)TON_2);
            FIND_FILE_LF.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)FIND_FILE_LF);
            FIND_FILE_LF_DAT.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)FIND_FILE_LF_DAT);
            FIND_FILE_LF_LFM.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)FIND_FILE_LF_LFM);
            FIND_FILE_HF.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)FIND_FILE_HF);
            FIND_FILE_HF_DAT.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)FIND_FILE_HF_DAT);
            FIND_FILE_HF_DAT2.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)FIND_FILE_HF_DAT2);
            FIND_FILE_HF_DAT_RD.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)FIND_FILE_HF_DAT_RD);
            FIND_FILE_HF_DAT_RD2.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)FIND_FILE_HF_DAT_RD2);
            FILE_FIND_1.__Destroy();
            PILOT_RT.__FREE.__Process((System.Object)FILE_FIND_1);
            PILOT_RT.__FREE.__Process((System.Object)EMPTY_STR);
            PILOT_RT.__FREE.__Process((System.Object)twflXMLFileName);
            return (short)(0);
        }
    }
    
    /// <summary>
    /// каждый операционный цикл переносит из каталога TEST в каталог SOBST на контроллере все файлы LFl* и, если есть, HFl* (DF8B1ADB-0B04-46D5-8449-1C47C7F17B68)
    /// </summary>
    [FUNCTION_BLOCK]
    [System.Serializable]
    public sealed class S08
    {
        /// <summary>
        /// Выход OUT1 (12CA0049-2EFC-4ED1-A371-46E0D8AD0BEC)
        /// </summary>
        [VAR_OUTPUT(("INT"))]
        public short OUT1;
        /// <summary>
        /// dirName starts null and is released in Destroy; count and VV are INT fields that start
        /// at 0.
        /// </summary>
        public System.Byte[] dirName;
        public short count;
        public short VV;
        public S08()
        {
        }
        public short RInit()
        {
            return (short)(0);
        }
        /// <summary>
        /// Frees the single byte-array buffer dirName and returns 0.
        /// </summary>
        public short Destroy()
        {
            PILOT_RT.__FREE.__Process((System.Object)dirName);
            return (short)(0);
        }
    }
    
}
