/*
 * Holds a program that owns six CSV_READ and six CSV_READ_BIN blocks (suffixes A, B, C and A2, B2,
 * C2), two further CSV_READ blocks, edge triggers, a TON timer and a nested TW_LOGIC_POU. The
 * constructor allocates every block. Init then replaces most of them with fresh instances,
 * initialises each, and sets index to 0 and DD to 1. RInit re-initialises the twelve suffixed CSV
 * blocks and the nested TW_LOGIC_POU, which recurses into its own children. Destroy tears down and
 * frees the triggers, those CSV blocks and the TW_LOGIC_POU, in that order. Each lifecycle method
 * returns 0.
 */
using System;
using Pilot.Iec61131;
using PILOT_RT;
using PILOT_61131;
using PILOT_FL_LIB;
using WAVE_7949_3_3_8.PILOT_FL_LIB;

namespace WAVE_7949_3_3_8.IED_1.RES_1
{
	[Serializable]
	[PROGRAM]
	public sealed class Main
	{
		/// <summary>
		/// Init resets index to 0. No method in this class resets idx0_59999.
		/// </summary>
		public int index;
		public int idx0_59999;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_READ CSV_READ_A;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_READ CSV_READ_B;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_READ CSV_READ_C;
		[FUNCTION_BLOCK]
		public TW_LOGIC_POU TW_LOGIC_POU_1;
		/// <summary>
		/// The VAR_INPUT and VAR_OUTPUT attributes expose fields as the program's IEC interface,
		/// with the string naming the IEC type (BOOL maps to bool). READY is the only input here;
		/// DONE and ERROR are the outputs.
		/// </summary>
		[VAR_OUTPUT("BOOL")]
		public bool DONE;
		[VAR_OUTPUT("BOOL")]
		public bool ERROR;
		[VAR_INPUT("BOOL")]
		public bool READY;
		/// <summary>
		/// R_TRIG and F_TRIG are the standard IEC 61131-3 rising- and falling-edge detectors, and
		/// TON_1 below is the standard on-delay timer.
		/// </summary>
		[FUNCTION_BLOCK]
		public R_TRIG R_TRIG_1;
		[FUNCTION_BLOCK]
		public F_TRIG F_TRIG_1;
		public bool READY_HF;
		public bool LOAD_DAT;
		[FUNCTION_BLOCK]
		public TON TON_1;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_READ CSV_READ_A2;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_READ CSV_READ_B2;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_READ CSV_READ_C2;
		public float CurA;
		public float CurB;
		public float CurC;
		public float CurA2;
		public float CurB2;
		public float CurC2;
		public FileType FILETYPE;
		[FUNCTION_BLOCK]
		public R_TRIG R_TRIG_3;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_READ_BIN CSV_READ_BIN_A;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_READ_BIN CSV_READ_BIN_B;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_READ_BIN CSV_READ_BIN_C;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_READ_BIN CSV_READ_BIN_A2;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_READ_BIN CSV_READ_BIN_B2;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_READ_BIN CSV_READ_BIN_C2;
		public VECTOR_0_2_INT CHANNELS_MAIN;
		/// <summary>
		/// Init sets DD to 1.
		/// </summary>
		public short DD;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_READ CSV_READ_100;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_READ CSV_READ11;
		public int ROW_1;
		public int ROW_2;
		/// <summary>
		/// Allocates every block field. This includes TON_1, R_TRIG_3, CSV_READ_100 and CSV_READ11,
		/// which Init does not replace, so those four keep the instances created here.
		/// </summary>
		public Main()
		{
			CSV_READ_A = new CSV_READ();
			CSV_READ_B = new CSV_READ();
			CSV_READ_C = new CSV_READ();
			TW_LOGIC_POU_1 = new TW_LOGIC_POU();
			R_TRIG_1 = new R_TRIG();
			F_TRIG_1 = new F_TRIG();
			TON_1 = new TON();
			CSV_READ_A2 = new CSV_READ();
			CSV_READ_B2 = new CSV_READ();
			CSV_READ_C2 = new CSV_READ();
			R_TRIG_3 = new R_TRIG();
			CSV_READ_BIN_A = new CSV_READ_BIN();
			CSV_READ_BIN_B = new CSV_READ_BIN();
			CSV_READ_BIN_C = new CSV_READ_BIN();
			CSV_READ_BIN_A2 = new CSV_READ_BIN();
			CSV_READ_BIN_B2 = new CSV_READ_BIN();
			CSV_READ_BIN_C2 = new CSV_READ_BIN();
			CSV_READ_100 = new CSV_READ();
			CSV_READ11 = new CSV_READ();
		}

		/// <summary>
		/// Each block is rebuilt as a new instance, stored in its field, and only then initialised.
		/// Whatever the earlier instance held is discarded, so calling Init again restarts every
		/// replaced block from its initial state. Library blocks get __Init, while the project's
		/// TW_LOGIC_POU gets its own Init.
		/// </summary>
		public short Init()
		{
			F_TRIG __F_TRIG_1 = new F_TRIG();
			this.F_TRIG_1 = __F_TRIG_1;

			__F_TRIG_1.__Init();

			R_TRIG __R_TRIG_1 = new R_TRIG();
			this.R_TRIG_1 = __R_TRIG_1;

			__R_TRIG_1.__Init();

			CSV_READ_BIN __CSV_READ_BIN_A = new CSV_READ_BIN();
			this.CSV_READ_BIN_A = __CSV_READ_BIN_A;

			__CSV_READ_BIN_A.__Init();

			CSV_READ_BIN __CSV_READ_BIN_B = new CSV_READ_BIN();
			this.CSV_READ_BIN_B = __CSV_READ_BIN_B;

			__CSV_READ_BIN_B.__Init();

			CSV_READ_BIN __CSV_READ_BIN_C = new CSV_READ_BIN();
			this.CSV_READ_BIN_C = __CSV_READ_BIN_C;

			__CSV_READ_BIN_C.__Init();

			CSV_READ_BIN __CSV_READ_BIN_A2 = new CSV_READ_BIN();
			this.CSV_READ_BIN_A2 = __CSV_READ_BIN_A2;

			__CSV_READ_BIN_A2.__Init();

			CSV_READ_BIN __CSV_READ_BIN_B2 = new CSV_READ_BIN();
			this.CSV_READ_BIN_B2 = __CSV_READ_BIN_B2;

			__CSV_READ_BIN_B2.__Init();

			CSV_READ_BIN __CSV_READ_BIN_C2 = new CSV_READ_BIN();
			this.CSV_READ_BIN_C2 = __CSV_READ_BIN_C2;

			__CSV_READ_BIN_C2.__Init();

			CSV_READ __CSV_READ_A = new CSV_READ();
			this.CSV_READ_A = __CSV_READ_A;

			__CSV_READ_A.__Init();

			CSV_READ __CSV_READ_B = new CSV_READ();
			this.CSV_READ_B = __CSV_READ_B;

			__CSV_READ_B.__Init();

			CSV_READ __CSV_READ_C = new CSV_READ();
			this.CSV_READ_C = __CSV_READ_C;

			__CSV_READ_C.__Init();

			CSV_READ __CSV_READ_A2 = new CSV_READ();
			this.CSV_READ_A2 = __CSV_READ_A2;

			__CSV_READ_A2.__Init();

			CSV_READ __CSV_READ_B2 = new CSV_READ();
			this.CSV_READ_B2 = __CSV_READ_B2;

			__CSV_READ_B2.__Init();

			CSV_READ __CSV_READ_C2 = new CSV_READ();
			this.CSV_READ_C2 = __CSV_READ_C2;

			__CSV_READ_C2.__Init();

			// TW_LOGIC_POU.Init in turn replaces and initialises its three MAF_100, six
			// TimeEstimationMod and six Delay_21 children.
			TW_LOGIC_POU __TW_LOGIC_POU_1 = new TW_LOGIC_POU();
			this.TW_LOGIC_POU_1 = __TW_LOGIC_POU_1;

			__TW_LOGIC_POU_1.Init();

			// Only index and DD receive starting values. The Cur* floats, READY_HF, LOAD_DAT and
			// the ROW_ counters keep whatever values they held before.
			index = 0;
			DD = 1;
			return 0;
		}

		/// <summary>
		/// Unlike Init, this keeps the existing objects and only re-initialises them in place. The
		/// edge triggers are not touched, and TW_LOGIC_POU_1.RInit reaches all fifteen of its
		/// children.
		/// </summary>
		public short RInit()
		{
			this.CSV_READ_BIN_A.__RInit();
			this.CSV_READ_BIN_B.__RInit();
			this.CSV_READ_BIN_C.__RInit();
			this.CSV_READ_BIN_A2.__RInit();
			this.CSV_READ_BIN_B2.__RInit();
			this.CSV_READ_BIN_C2.__RInit();
			this.CSV_READ_A.__RInit();
			this.CSV_READ_B.__RInit();
			this.CSV_READ_C.__RInit();
			this.CSV_READ_A2.__RInit();
			this.CSV_READ_B2.__RInit();
			this.CSV_READ_C2.__RInit();
			this.TW_LOGIC_POU_1.RInit();

			return 0;
		}

		/// <summary>
		/// Each block's teardown call comes before __FREE.__Process receives it. TON_1, R_TRIG_3,
		/// CSV_READ_100 and CSV_READ11 are not passed to either step in this method.
		/// </summary>
		public short Destroy()
		{
			this.F_TRIG_1.__Destroy();

			__FREE.__Process(F_TRIG_1);

			this.R_TRIG_1.__Destroy();

			__FREE.__Process(R_TRIG_1);

			this.CSV_READ_BIN_A.__Destroy();

			__FREE.__Process(CSV_READ_BIN_A);

			this.CSV_READ_BIN_B.__Destroy();

			__FREE.__Process(CSV_READ_BIN_B);

			this.CSV_READ_BIN_C.__Destroy();

			__FREE.__Process(CSV_READ_BIN_C);

			this.CSV_READ_BIN_A2.__Destroy();

			__FREE.__Process(CSV_READ_BIN_A2);

			this.CSV_READ_BIN_B2.__Destroy();

			__FREE.__Process(CSV_READ_BIN_B2);

			this.CSV_READ_BIN_C2.__Destroy();

			__FREE.__Process(CSV_READ_BIN_C2);

			this.CSV_READ_A.__Destroy();

			__FREE.__Process(CSV_READ_A);

			this.CSV_READ_B.__Destroy();

			__FREE.__Process(CSV_READ_B);

			this.CSV_READ_C.__Destroy();

			__FREE.__Process(CSV_READ_C);

			this.CSV_READ_A2.__Destroy();

			__FREE.__Process(CSV_READ_A2);

			this.CSV_READ_B2.__Destroy();

			__FREE.__Process(CSV_READ_B2);

			this.CSV_READ_C2.__Destroy();

			__FREE.__Process(CSV_READ_C2);

			// TW_LOGIC_POU.Destroy first destroys and frees its fifteen children. Only after that
			// is the container itself freed.
			this.TW_LOGIC_POU_1.Destroy();

			__FREE.__Process(TW_LOGIC_POU_1);

			return 0;
		}
	}
}
