/*
 * Declares the global state of one control resource for an IEC 61131-style runtime. Most values
 * are static fields held directly in the class: flags, counters, byte-array strings and
 * function-block instances. Sample vectors and I/O points are instead raw pointers, bound by AT
 * attributes to byte offsets in the input (I), output (Q) and memory (M) areas. Three program
 * instances are created alongside this state. Exec and RInit do no work and return 0, while
 * Destroy releases the byte-array strings. The other namespaces add fixed-layout helper structs, a
 * context struct of byte arrays, the eleven-step TWFL_STATE enumeration and an eight-channel
 * analogue input record.
 */
using System;
using System.Runtime.InteropServices;
using Pilot.Iec61131;
using PILOT_RT;
using WAVE_7949_3_3_8.PILOT_FL_LIB;
using PILOT_61131;
using PILOT_ELC_LIB;
using Generic_NET_Platform;
namespace WAVE_7949_3_3_8.IED_1.RES_1
{

    /// <summary>
    /// Every member is static, so one copy of each value exists for the loaded type and persists
    /// across scan cycles; a value changes only when some code writes it.
    /// </summary>
    [Serializable]
    [RESOURCE]
    public sealed class __RES_1
    {
        public static bool PritevanMolodec;
        /// <summary>
        /// Untyped base pointers for the I, Q and M areas and for numbered sub-areas of M; as
        /// static pointer fields they start out null, and dereferencing one before it is assigned
        /// fails.
        /// </summary>
        public unsafe static void* PILOT_I_MEM;
        public unsafe static void* PILOT_Q_MEM;
        public unsafe static void* PILOT_M_MEM;
        public unsafe static void* PILOT_M10_0_MEM;
        public unsafe static void* PILOT_M10_1_MEM;
        public unsafe static void* PILOT_M10_2_MEM;
        public unsafe static void* PILOT_M20_0_MEM;
        public unsafe static void* PILOT_M20_1_MEM;
        public unsafe static void* PILOT_M20_2_MEM;
        public unsafe static void* PILOT_M1_MEM;
        public unsafe static void* PILOT_M2_MEM;
        public unsafe static void* PILOT_M3_MEM;
        public unsafe static void* PILOT_M4_MEM;
        public unsafe static void* PILOT_M5_MEM;
        public unsafe static void* PILOT_M6_MEM;
        public unsafe static void* PILOT_M7_MEM;
        public unsafe static void* PILOT_M8_MEM;
        /// <summary>
        /// TWFL_CTX is a struct, so CTX is held by value; copying it into another variable copies
        /// only its array references, and both copies then see the same byte arrays.
        /// </summary>
        public static TWFL_CTX CTX;
        public static float ZXFSE;
        public static float ZXFDE;
        public static float DTIME;
        public static short TS_DELAY;
        public static TW_CONFIG CONFIG;
        public static TW_SETTINGS SETTINGS;
        public static int HF_LENGTH;
        public static short N_TLFL;
        public static float XFSE;
        public static float XFDE;
        /// <summary>
        /// Byte arrays used as string storage for file names, masks, extensions and directories;
        /// each byte-array field of this class is handed to __FREE.__Process in Destroy, so a new
        /// one added here needs a matching call there.
        /// </summary>
        public static byte[] fname_config;
        public static byte[] fname_RCon;
        public static byte[] fname_RConDat;
        public static byte[] fname_LPar;
        public static byte[] fname_RPar;
        public static byte[] fname_LParDat;
        public static byte[] fname_RParDat;
        public static byte[] fname_LFLM;
        public static byte[] fname_RFLM;
        public static byte[] fname_TLFL;
        public static byte[] fname_TRFR;
        public static byte[] FLR_FileName;
        public static byte[] FLR2_FileName;
        /// <summary>
        /// PHASES sits at offset 4812, 12 bytes past AMPS at 4800, which leaves room for the three
        /// elements of a 0..2 vector at 4 bytes each.
        /// </summary>
        [AT("M", "VECTOR_0_2", "4812")]
        public unsafe static VECTOR_0_2* PHASES;
        /// <summary>
        /// The six DINT current vectors all declare the same offset 0 in M; one
        /// VECTOR_DINT_0_149999 holds 150000 DINTs, 150000 × 4 = 600000 bytes.
        /// </summary>
        [AT("M", "VECTOR_DINT_0_149999", "0")]
        public unsafe static VECTOR_DINT_0_149999* I_A;
        [AT("M", "VECTOR_DINT_0_149999", "0")]
        public unsafe static VECTOR_DINT_0_149999* I_A2;
        [AT("M", "VECTOR_DINT_0_149999", "0")]
        public unsafe static VECTOR_DINT_0_149999* I_B;
        [AT("M", "VECTOR_DINT_0_149999", "0")]
        public unsafe static VECTOR_DINT_0_149999* I_B2;
        [AT("M", "VECTOR_DINT_0_149999", "0")]
        public unsafe static VECTOR_DINT_0_149999* I_C;
        [AT("M", "VECTOR_DINT_0_149999", "0")]
        public unsafe static VECTOR_DINT_0_149999* I_C2;
        /// <summary>
        /// The voltage phases are packed end to end: 20000 REALs of 4 bytes take 80000 bytes, so
        /// U_B starts at 80000 and U_C at 160000.
        /// </summary>
        [AT("M", "VECTOR_REAL_0_19999", "0")]
        public unsafe static VECTOR_REAL_0_19999* U_A;
        [AT("M", "VECTOR_REAL_0_19999", "80000")]
        public unsafe static VECTOR_REAL_0_19999* U_B;
        [AT("M", "VECTOR_REAL_0_19999", "160000")]
        public unsafe static VECTOR_REAL_0_19999* U_C;
        /// <summary>
        /// Same packing with 150000 REALs per phase: 150000 × 4 = 600000, giving offsets 0, 600000
        /// and 1200000 for phases A, B and C; the DIFF and second-current families below repeat
        /// exactly these offsets.
        /// </summary>
        [AT("M", "VECTOR_REAL_0_149999", "0")]
        public unsafe static VECTOR_REAL_0_149999* I_aA;
        [AT("M", "VECTOR_REAL_0_149999", "600000")]
        public unsafe static VECTOR_REAL_0_149999* I_aB;
        [AT("M", "VECTOR_REAL_0_149999", "1200000")]
        public unsafe static VECTOR_REAL_0_149999* I_aC;
        [AT("M", "VECTOR_REAL_0_149999", "0")]
        public unsafe static VECTOR_REAL_0_149999* DIFF_aA;
        [AT("M", "VECTOR_REAL_0_149999", "600000")]
        public unsafe static VECTOR_REAL_0_149999* DIFF_aB;
        [AT("M", "VECTOR_REAL_0_149999", "1200000")]
        public unsafe static VECTOR_REAL_0_149999* DIFF_aC;
        /// <summary>
        /// The flag vectors step by 150000, one byte for each of the 150000 BOOL elements, so
        /// TWS_aB starts at 150000 and TWS_aC at 300000.
        /// </summary>
        [AT("M", "VECTOR_BOOL_0_149999", "0")]
        public unsafe static VECTOR_BOOL_0_149999* TWS_aA;
        [AT("M", "VECTOR_BOOL_0_149999", "150000")]
        public unsafe static VECTOR_BOOL_0_149999* TWS_aB;
        [AT("M", "VECTOR_BOOL_0_149999", "300000")]
        public unsafe static VECTOR_BOOL_0_149999* TWS_aC;
        [AT("M", "VECTOR_REAL_0_149999", "0")]
        public unsafe static VECTOR_REAL_0_149999* I_bA;
        [AT("M", "VECTOR_REAL_0_149999", "600000")]
        public unsafe static VECTOR_REAL_0_149999* I_bB;
        [AT("M", "VECTOR_REAL_0_149999", "1200000")]
        public unsafe static VECTOR_REAL_0_149999* I_bC;
        [AT("M", "VECTOR_REAL_0_149999", "0")]
        public unsafe static VECTOR_REAL_0_149999* DIFF_bA;
        [AT("M", "VECTOR_REAL_0_149999", "600000")]
        public unsafe static VECTOR_REAL_0_149999* DIFF_bB;
        [AT("M", "VECTOR_REAL_0_149999", "1200000")]
        public unsafe static VECTOR_REAL_0_149999* DIFF_bC;
        [AT("M", "VECTOR_BOOL_0_149999", "0")]
        public unsafe static VECTOR_BOOL_0_149999* TWS_bA;
        [AT("M", "VECTOR_BOOL_0_149999", "150000")]
        public unsafe static VECTOR_BOOL_0_149999* TWS_bB;
        [AT("M", "VECTOR_BOOL_0_149999", "300000")]
        public unsafe static VECTOR_BOOL_0_149999* TWS_bC;
        /// <summary>
        /// TLFL and TRFR are two 600-element vectors; TRFR starting at 2400 means 4 bytes per
        /// element, and AMPS at 4800 begins right where TRFR's 2400 bytes end.
        /// </summary>
        [AT("M", "VECTOR_0_599", "0")]
        public unsafe static VECTOR_0_599* TLFL;
        [AT("M", "VECTOR_0_599", "2400")]
        public unsafe static VECTOR_0_599* TRFR;
        [AT("M", "VECTOR_0_2", "4800")]
        public unsafe static VECTOR_0_2* AMPS;
        /// <summary>
        /// The 2-byte UINT timestamp takes offsets 0 and 1, and the discrete inputs start at offset
        /// 4 with one byte each: the oscillograph start at 4, then four Start/Pos pairs from 5 to
        /// 12.
        /// </summary>
        [AT("I", "UINT", "0")]
        public unsafe static ushort* DI1_Timestamp;
        [AT("I", "BOOL", "4")]
        public unsafe static bool* DI1_OscStart;
        [AT("I", "BOOL", "5")]
        public unsafe static bool* DI1_Start1;
        [AT("I", "BOOL", "6")]
        public unsafe static bool* DI1_Pos1;
        [AT("I", "BOOL", "7")]
        public unsafe static bool* DI1_Start2;
        [AT("I", "BOOL", "8")]
        public unsafe static bool* DI1_Pos2;
        [AT("I", "BOOL", "9")]
        public unsafe static bool* DI1_Start3;
        [AT("I", "BOOL", "10")]
        public unsafe static bool* DI1_Pos3;
        [AT("I", "BOOL", "11")]
        public unsafe static bool* DI1_Start4;
        [AT("I", "BOOL", "12")]
        public unsafe static bool* DI1_Pos4;
        /// <summary>
        /// Q-area bits: the sync fault flag is at 0, then fault at 1 and trip at 2; the fault and
        /// trip pointers for sets 2 to 4 declare those same offsets 1 and 2.
        /// </summary>
        [AT("Q", "BOOL", "0")]
        public unsafe static bool* DO1_SyncFault;
        [AT("Q", "BOOL", "1")]
        public unsafe static bool* DO1_Fault1;
        [AT("Q", "BOOL", "2")]
        public unsafe static bool* DO1_Trip1;
        [AT("Q", "BOOL", "1")]
        public unsafe static bool* DO1_Fault2;
        [AT("Q", "BOOL", "2")]
        public unsafe static bool* DO1_Trip2;
        [AT("Q", "BOOL", "1")]
        public unsafe static bool* DO1_Fault3;
        [AT("Q", "BOOL", "2")]
        public unsafe static bool* DO1_Trip3;
        [AT("Q", "BOOL", "1")]
        public unsafe static bool* DO1_Fault4;
        [AT("Q", "BOOL", "2")]
        public unsafe static bool* DO1_Trip4;
        /// <summary>
        /// LF_Timestamp at 20 is followed by three blocks of eight 2-byte INTs starting at 40, 60
        /// and 80; each block fills 16 bytes, e.g. 40 to 55, which leaves a 4-byte gap before the
        /// next block.
        /// </summary>
        [AT("I", "UINT", "20")]
        public unsafe static ushort* LF_Timestamp;
        [AT("I", "INT", "40")]
        public unsafe static short* LF1_U1;
        [AT("I", "INT", "42")]
        public unsafe static short* LF1_U2;
        [AT("I", "INT", "44")]
        public unsafe static short* LF1_U3;
        [AT("I", "INT", "46")]
        public unsafe static short* LF1_U4;
        [AT("I", "INT", "48")]
        public unsafe static short* LF1_U5;
        [AT("I", "INT", "50")]
        public unsafe static short* LF1_U6;
        [AT("I", "INT", "52")]
        public unsafe static short* LF1_U7;
        [AT("I", "INT", "54")]
        public unsafe static short* LF1_U8;
        [AT("I", "INT", "60")]
        public unsafe static short* LF2_I1_1;
        [AT("I", "INT", "62")]
        public unsafe static short* LF2_I1_2;
        [AT("I", "INT", "64")]
        public unsafe static short* LF2_I1_3;
        [AT("I", "INT", "66")]
        public unsafe static short* LF2_I1_4;
        [AT("I", "INT", "68")]
        public unsafe static short* LF2_I1_5;
        [AT("I", "INT", "70")]
        public unsafe static short* LF2_I1_6;
        [AT("I", "INT", "72")]
        public unsafe static short* LF2_I1_7;
        [AT("I", "INT", "74")]
        public unsafe static short* LF2_I1_8;
        [AT("I", "INT", "80")]
        public unsafe static short* LF3_I2_1;
        [AT("I", "INT", "82")]
        public unsafe static short* LF3_I2_2;
        [AT("I", "INT", "84")]
        public unsafe static short* LF3_I2_3;
        [AT("I", "INT", "86")]
        public unsafe static short* LF3_I2_4;
        [AT("I", "INT", "88")]
        public unsafe static short* LF3_I2_5;
        [AT("I", "INT", "90")]
        public unsafe static short* LF3_I2_6;
        [AT("I", "INT", "92")]
        public unsafe static short* LF3_I2_7;
        [AT("I", "INT", "94")]
        public unsafe static short* LF3_I2_8;
        /// <summary>
        /// HF_Timestamp at 100 is followed directly by eight UINT samples at 102 to 116 in 2-byte
        /// steps, so the group ends at byte 117.
        /// </summary>
        [AT("I", "UINT", "100")]
        public unsafe static ushort* HF_Timestamp;
        [AT("I", "UINT", "102")]
        public unsafe static ushort* HF_I_1;
        [AT("I", "UINT", "104")]
        public unsafe static ushort* HF_I_2;
        [AT("I", "UINT", "106")]
        public unsafe static ushort* HF_I_3;
        [AT("I", "UINT", "108")]
        public unsafe static ushort* HF_I_4;
        [AT("I", "UINT", "110")]
        public unsafe static ushort* HF_I_5;
        [AT("I", "UINT", "112")]
        public unsafe static ushort* HF_I_6;
        [AT("I", "UINT", "114")]
        public unsafe static ushort* HF_I_7;
        [AT("I", "UINT", "116")]
        public unsafe static ushort* HF_I_8;
        public static byte[] ZMethodName;
        public static byte[] ZMethodName2;
        public static byte[] WMethodName;
        public static byte[] WMethodName2;
        public static TW_CHANNELS CHANNELS;
        public static COMTR_CONFIG COMTR;
        public static COMTR_CONFIG COMTR2;
        public static TW_DATE_TIME Z_DATE;
        /// <summary>
        /// These three vectors are stored by value inside the class, each taking 150000 DINTs,
        /// rather than being reached through an AT-mapped pointer like I_A2, I_B2 and I_C2.
        /// </summary>
        public static VECTOR_DINT_0_149999 IA2;
        public static VECTOR_DINT_0_149999 IB2;
        public static VECTOR_DINT_0_149999 IC2;
        public static int PORTNAME;
        public static byte[] TOPATHFLM;
        public static byte[] TOPATHDAT;
        public static bool ImpSingle;
        public static bool TwDouble;
        public static bool TwSingle;
        public static int HF_LENGTH_MAX;
        public static bool ImpDouble;
        /// <summary>
        /// Init flags named after the TWFL_STATE steps, plus initMain and initS03_0; they are plain
        /// static booleans, false until some code sets them.
        /// </summary>
        public static bool initS03_2;
        public static bool initS04;
        public static bool initS03_1;
        public static bool initS02;
        public static bool initS05;
        public static bool initS06;
        public static bool initS07;
        public static bool initS08;
        public static bool initMain;
        public static bool initS03_0;
        public static bool initS03_3;
        public static bool READY_TWTE;
        public static bool READY_CTWFL;
        public static bool initS01;
        public static byte[] rem_dir;
        public static byte[] maskname_flc;
        public static byte[] maskname_TRFR;
        public static byte[] maskname_TLFL;
        public static byte[] maskname_LFLM;
        public static byte[] maskname_RFLM;
        public static short idxA;
        public static short idxB;
        public static short idxC;
        public static short idxA2;
        public static short idxB2;
        public static short idxC2;
        public static TW_DATE_TIME TRFR_TIME;
        public static float INOM;
        public static bool initS01_2;
        public static COMTR_CONFIG COMTR0;
        public static byte[] flr_ext;
        public static byte[] flc_ext;
        public static byte[] TRFR_add;
        public static byte[] flm_ext;
        public static byte[] dat_ext;
        public static byte[] stuf_dir;
        public static byte[] config_dir;
        public static byte[] se_add;
        public static byte[] de_add;
        public static byte[] fm_arg;
        public static byte[] pfr_arg;
        public static byte[] TLFL_add;
        public static float APV_PAUSE;
        public static byte[] res_dir;
        public static VECTOR_0_3_INT lineMethods;
        public static byte[] lineIPAddress;
        public static bool isLineKnown;
        public static bool highFreqOscDatFileNameExists;
        public static bool highFreqOscCfgFileNameExists;
        public static bool lowFreqOscDatFileNameExists;
        public static bool lowFreqOscCfgFileNameExists;
        public static byte[] fname_configLF;
        public static byte[] fname_configHF;
        public static bool RES_FLM_GLOB;
        public static short N_LINES;
        public static short CH_LINE;
        public static byte[] twflXMLFileName;
        public static TW_DATE_TIME FLR_CALC_TIME;
        public static bool IS_HF_LATER_LF;
        public static bool RES_COM;
        public static bool GOOD_FLC;
        public static bool RES_LFM;
        public static bool RES_TRFR;
        public static bool RES_TRFR_SEND;
        public static bool RES_TRFR_SEND2;
        public static bool RES_LFM_SEND;
        public static bool RES_LFM_SEND2;
        public static bool TIME_END;
        /// <summary>
        /// These function-block instances are static and created once, so they keep their state
        /// between calls: the timer keeps its elapsed time, and each edge detector keeps its
        /// previous input. Per the IEC standard, R_TRIG outputs TRUE only on the call where its
        /// input goes from FALSE to TRUE.
        /// </summary>
        [FUNCTION_BLOCK]
        public static TON TON_BIG = new TON();
        [FUNCTION_BLOCK]
        public static R_TRIG R_TRIG_S08 = new R_TRIG();
        [FUNCTION_BLOCK]
        public static R_TRIG R_TRIG_S08_2 = new R_TRIG();
        public static bool RES_TRFR_GLOB;
        public static short ATTEMPTS;
        public static short TIME_OUT;
        public static byte[] maskname_FLC;
        public static bool READY_TLFL;
        public static byte[] maskname_RCon;
        public static byte[] maskname_RConDat;
        public static byte[] lineConfigMask;
        public static byte[] lowFreqOscDatFileName;
        public static byte[] lowFreqOscDatMask;
        public static byte[] lowFreqOscCfgFileName;
        public static byte[] lowFreqOscCfgMask;
        public static byte[] velocityDeFileName4;
        public static byte[] highFreqOscCfgMask;
        public static byte[] highFreqOscCfgFileName;
        public static byte[] highFreqOscDatFileName;
        public static byte[] highFreqOscDatMask;
        public static byte[] fileResultName;
        public static byte[] fileResultMaskLF_SE;
        public static byte[] fileResultMaskLF_DE;
        public static byte[] fileResultMaskHF;
        public static byte[] fileResultMask;
        public static byte[] velocitySeFileName;
        public static byte[] velocityDeFileName1;
        public static byte[] velocitySeFileName2;
        public static byte[] velocityDeFileName2;
        public static byte[] velocitySeFileName1;
        public static byte[] velocityDeFileName3;
        public static byte[] velocitySeFileName3;
        public static byte[] velocitySeFileName4;
        public static byte[] velocityDeFileName;
        [FUNCTION_BLOCK]
        public static Generic_Resource Generic_Resource = new Generic_Resource();

        /// <summary>
        /// The three program instances are built when the class is initialised and keep their
        /// internal state for the life of the resource, alongside the static fields above.
        /// </summary>
        [PROGRAM]
        public static MAIN_SFC __MAIN_SFC = new MAIN_SFC();
        [PROGRAM]
        public static CTWFL_POU __CTWFL_POU = new CTWFL_POU();
        [PROGRAM]
        public static TWTE_POU __TWTE_POU = new TWTE_POU();
        /// <summary>
        /// Returns 0 without reading or writing any field.
        /// </summary>
        public static short Exec()
        {
            return 0;
        }
        /// <summary>
        /// Also returns 0 with no work, so nothing is re-initialised here; static fields keep
        /// whatever values they last held.
        /// </summary>
        public static short RInit()
        {
            return 0;
        }
        /// <summary>
        /// Passes each byte-array static field of the class to __FREE.__Process, one call per
        /// field, then returns 0. The byte arrays inside CTX are not passed, and the fields keep
        /// their references after the call.
        /// </summary>
        public static short Destroy()
        {
            __FREE.__Process(fname_config);
            __FREE.__Process(fname_RCon);
            __FREE.__Process(fname_RConDat);
            __FREE.__Process(fname_LPar);
            __FREE.__Process(fname_RPar);
            __FREE.__Process(fname_LParDat);
            __FREE.__Process(fname_RParDat);
            __FREE.__Process(fname_LFLM);
            __FREE.__Process(fname_RFLM);
            __FREE.__Process(fname_TLFL);
            __FREE.__Process(fname_TRFR);
            __FREE.__Process(FLR_FileName);
            __FREE.__Process(FLR2_FileName);
            __FREE.__Process(ZMethodName);
            __FREE.__Process(ZMethodName2);
            __FREE.__Process(WMethodName);
            __FREE.__Process(WMethodName2);
            __FREE.__Process(TOPATHFLM);
            __FREE.__Process(TOPATHDAT);
            __FREE.__Process(rem_dir);
            __FREE.__Process(maskname_flc);
            __FREE.__Process(maskname_TRFR);
            __FREE.__Process(maskname_TLFL);
            __FREE.__Process(maskname_LFLM);
            __FREE.__Process(maskname_RFLM);
            __FREE.__Process(flr_ext);
            __FREE.__Process(flc_ext);
            __FREE.__Process(TRFR_add);
            __FREE.__Process(flm_ext);
            __FREE.__Process(dat_ext);
            __FREE.__Process(stuf_dir);
            __FREE.__Process(config_dir);
            __FREE.__Process(se_add);
            __FREE.__Process(de_add);
            __FREE.__Process(fm_arg);
            __FREE.__Process(pfr_arg);
            __FREE.__Process(TLFL_add);
            __FREE.__Process(res_dir);
            __FREE.__Process(lineIPAddress);
            __FREE.__Process(fname_configLF);
            __FREE.__Process(fname_configHF);
            __FREE.__Process(twflXMLFileName);
            __FREE.__Process(maskname_FLC);
            __FREE.__Process(maskname_RCon);
            __FREE.__Process(maskname_RConDat);
            __FREE.__Process(lineConfigMask);
            __FREE.__Process(lowFreqOscDatFileName);
            __FREE.__Process(lowFreqOscDatMask);
            __FREE.__Process(lowFreqOscCfgFileName);
            __FREE.__Process(lowFreqOscCfgMask);
            __FREE.__Process(velocityDeFileName4);
            __FREE.__Process(highFreqOscCfgMask);
            __FREE.__Process(highFreqOscCfgFileName);
            __FREE.__Process(highFreqOscDatFileName);
            __FREE.__Process(highFreqOscDatMask);
            __FREE.__Process(fileResultName);
            __FREE.__Process(fileResultMaskLF_SE);
            __FREE.__Process(fileResultMaskLF_DE);
            __FREE.__Process(fileResultMaskHF);
            __FREE.__Process(fileResultMask);
            __FREE.__Process(velocitySeFileName);
            __FREE.__Process(velocityDeFileName1);
            __FREE.__Process(velocitySeFileName2);
            __FREE.__Process(velocityDeFileName2);
            __FREE.__Process(velocitySeFileName1);
            __FREE.__Process(velocityDeFileName3);
            __FREE.__Process(velocitySeFileName3);
            __FREE.__Process(velocitySeFileName4);
            __FREE.__Process(velocityDeFileName);
            return 0;
        }
    }
}

namespace WAVE_7949_3_3_8
{

    /// <summary>
    /// Fixed 40-byte layout for a 1-based array of ten entries, matching 10 × 4 bytes; only Item at
    /// offset 0 is declared, and the bound constants give the index range 1 to 10.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    public struct ARGV_1_10
    {
        [System.Runtime.InteropServices.FieldOffset(0)]
        public byte[] Item;
        public const int LowerBound0 = 1;
        public const int UpperBound0 = 10;
    }

    /// <summary>
    /// Same 1-to-10 bounds and 40-byte declared size, but with a STR255 element at offset 0.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    public struct ARGV_1_10_255
    {
        [System.Runtime.InteropServices.FieldOffset(0)]
        public STR255 Item;
        public const int LowerBound0 = 1;
        public const int UpperBound0 = 10;
    }

    /// <summary>
    /// Wraps the 128-byte driver data block so that IO_DRV_INFO can hold a typed pointer to it.
    /// </summary>
    [Serializable]
    [HIDDEN]
    public struct IO_DRV_DATA
    {
        public __DATA_1 DATA;
    }

    /// <summary>
    /// Eleven steps numbered 0 to 10 in declaration order and stored as a 16-bit short. S01_2 and
    /// the S03 sub-steps take the values between their neighbours, so inserting a step in the
    /// middle shifts every later number.
    /// </summary>
    public enum TWFL_STATE : short
    {
        S01 = 0,
        S01_2 = 1,
        S02 = 2,
        S03_1 = 3,
        S03_2 = 4,
        S03_3 = 5,
        S04 = 6,
        S05 = 7,
        S06 = 8,
        S07 = 9,
        S08 = 10
    }

    /// <summary>
    /// Driver descriptor with an identifier, a type word, four address words and raw pointers to
    /// the parameter and data blocks; both pointers are null until assigned.
    /// </summary>
    [Serializable]
    [HIDDEN]
    public struct IO_DRV_INFO
    {
        [HIDDEN]
        public uint ID;
        public uint TYPID;
        public uint ADDR;
        public uint ADDR2;
        public uint ADDR3;
        public uint ADDR4;
        public unsafe IO_DRV_PARAM* PARAM;
        public unsafe IO_DRV_DATA* DATA;
    }

    [Serializable]
    [HIDDEN]
    public struct IO_DRV_PARAM
    {
        public __PARAM_0 PARAM;
    }

    /// <summary>
    /// Groups byte-array strings and an unsigned 32-bit port into one value that can be passed or
    /// copied as a unit; copies share the same arrays.
    /// </summary>
    [Serializable]
    public struct TWFL_CTX
    {
        public byte[] HF;
        public byte[] LF;
        public byte[] FLR;
        public byte[] FLM;
        public byte[] FLR2;
        public byte[] DAT;
        public byte[] REMOTE_FLM;
        public byte[] REMOTE_DAT;
        public byte[] REMOTE_IP;
        public uint REMOTE_PORT;
    }

    /// <summary>
    /// 128 bytes hold 32 unsigned 32-bit items indexed 0 to 31 (32 × 4 = 128); only the first is
    /// declared as a field, at offset 0.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Explicit, Size = 128)]
    public struct __DATA_1
    {
        [System.Runtime.InteropServices.FieldOffset(0)]
        public uint Item;
        public const int LowerBound0 = 0;
        public const int UpperBound0 = 31;
    }

    /// <summary>
    /// Parameter block with the same 32-item, 128-byte shape as __DATA_1.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Explicit, Size = 128)]
    public struct __PARAM_0
    {
        [System.Runtime.InteropServices.FieldOffset(0)]
        public uint Item;
        public const int LowerBound0 = 0;
        public const int UpperBound0 = 31;
    }
}

namespace WAVE_7949_3_3_8.ELC_LIB_V1
{

    /// <summary>
    /// Eight channels of the same type; only CH1 and CH5 carry NAME and DESC attributes, which
    /// describe a ~220 V voltage input and a ~5 A current input.
    /// </summary>
    [Serializable]
    [HIDDEN]
    public struct AIxxx_BLOCK_DATA
    {
        [NAME("Channel1")]
        [DESC("Analogue voltage input ~220V")]
        public AIxxx_CHANNEL CH1;
        public AIxxx_CHANNEL CH2;
        public AIxxx_CHANNEL CH3;
        public AIxxx_CHANNEL CH4;
        [NAME("Channel5")]
        [DESC("Analogue current input ~5A")]
        public AIxxx_CHANNEL CH5;
        public AIxxx_CHANNEL CH6;
        public AIxxx_CHANNEL CH7;
        public AIxxx_CHANNEL CH8;
    }
}
