/*
 * Holds the state of a function block with a reset flag, three REAL inputs (CurrA, CurrB, CurrC),
 * an INT TS_DELAY and a TW_SETTINGS record. For each of six suffixes (aA, aB, aC, bA, bB, bC) it
 * exposes a BOOL TWS_, a REAL DIFF_ and a REAL I_ output. It owns three MAF_100 blocks and, for
 * each suffix, one TimeEstimationMod paired with one Delay_21. Init, RInit and Destroy visit the
 * same fifteen children in the same order: MAF_A, MAF_B, MAF_C, then each suffix's
 * TimeEstimationMod followed by its Delay_21. Each of these methods returns 0.
 */
using System;
using Pilot.Iec61131;
using PILOT_RT;
using PILOT_61131;
using PILOT_FL_LIB;

namespace WAVE_7949_3_3_8
{
	/// <summary>
	/// Main holds one instance of this block as TW_LOGIC_POU_1 and drives its Init, RInit and
	/// Destroy.
	/// </summary>
	[Serializable]
	[FUNCTION_BLOCK]
	public sealed class TW_LOGIC_POU
	{
		/// <summary>
		/// The attribute string gives each input's IEC type, matching the field type: BOOL to bool,
		/// REAL to float, INT to short.
		/// </summary>
		[VAR_INPUT("BOOL")]
		public bool RST;
		[VAR_INPUT("REAL")]
		public float CurrA;
		[VAR_INPUT("REAL")]
		public float CurrB;
		[VAR_INPUT("REAL")]
		public float CurrC;
		[VAR_INPUT("INT")]
		public short TS_DELAY;
		/// <summary>
		/// TW_SETTINGS is a project struct from WAVE_7949_3_3_8.PILOT_FL_LIB, so it is written with
		/// its full namespace.
		/// </summary>
		[VAR_INPUT("TW_SETTINGS")]
		public WAVE_7949_3_3_8.PILOT_FL_LIB.TW_SETTINGS SETTINGS;
		/// <summary>
		/// MAF_100, TimeEstimationMod and Delay_21 are project blocks. Their lifecycle methods are
		/// plain Init, RInit and Destroy, not the double-underscore names used by the library
		/// blocks.
		/// </summary>
		[FUNCTION_BLOCK]
		public MAF_100 MAF_A;
		[FUNCTION_BLOCK]
		public MAF_100 MAF_B;
		[FUNCTION_BLOCK]
		public MAF_100 MAF_C;
		/// <summary>
		/// Every suffix has the same three outputs; for example, aB gives TWS_aB, DIFF_aB and I_aB.
		/// The declaration order differs between suffixes, but nothing in this class depends on it.
		/// </summary>
		[VAR_OUTPUT("BOOL")]
		public bool TWS_aB;
		[VAR_OUTPUT("REAL")]
		public float DIFF_aB;
		[VAR_OUTPUT("REAL")]
		public float I_aB;
		[VAR_OUTPUT("BOOL")]
		public bool TWS_aC;
		[VAR_OUTPUT("REAL")]
		public float DIFF_aC;
		[VAR_OUTPUT("REAL")]
		public float I_aC;
		[VAR_OUTPUT("REAL")]
		public float I_bA;
		[VAR_OUTPUT("BOOL")]
		public bool TWS_bA;
		[VAR_OUTPUT("REAL")]
		public float DIFF_bA;
		[VAR_OUTPUT("BOOL")]
		public bool TWS_bB;
		[VAR_OUTPUT("REAL")]
		public float DIFF_bB;
		[VAR_OUTPUT("REAL")]
		public float I_bB;
		[VAR_OUTPUT("REAL")]
		public float I_bC;
		[VAR_OUTPUT("BOOL")]
		public bool TWS_bC;
		[VAR_OUTPUT("REAL")]
		public float DIFF_bC;
		/// <summary>
		/// Each TimeEstimationMod pairs with the Delay_21 of the same suffix. In Init, RInit and
		/// Destroy, the estimator of a pair is always handled before its delay.
		/// </summary>
		[FUNCTION_BLOCK]
		public TimeEstimationMod TimeEstimationMod_aA;
		[FUNCTION_BLOCK]
		public TimeEstimationMod TimeEstimationMod_aB;
		[FUNCTION_BLOCK]
		public Delay_21 Delay_21_aA;
		[FUNCTION_BLOCK]
		public Delay_21 Delay_21_aB;
		[FUNCTION_BLOCK]
		public TimeEstimationMod TimeEstimationMod_aC;
		[FUNCTION_BLOCK]
		public Delay_21 Delay_21_aC;
		[FUNCTION_BLOCK]
		public TimeEstimationMod TimeEstimationMod_bA;
		[FUNCTION_BLOCK]
		public Delay_21 Delay_21_bA;
		[FUNCTION_BLOCK]
		public TimeEstimationMod TimeEstimationMod_bB;
		[FUNCTION_BLOCK]
		public Delay_21 Delay_21_bB;
		[FUNCTION_BLOCK]
		public Delay_21 Delay_21_bC;
		[FUNCTION_BLOCK]
		public TimeEstimationMod TimeEstimationMod_bC;
		[VAR_OUTPUT("REAL")]
		public float DIFF_aA;
		[VAR_OUTPUT("BOOL")]
		public bool TWS_aA;
		[VAR_OUTPUT("REAL")]
		public float I_aA;
		/// <summary>
		/// Allocates all fifteen children, so RInit and Destroy find no null field even if Init is
		/// never called. The constructor's order differs from the lifecycle methods', but no child
		/// is initialised here.
		/// </summary>
		public TW_LOGIC_POU()
		{
			MAF_A = new MAF_100();
			MAF_B = new MAF_100();
			MAF_C = new MAF_100();
			TimeEstimationMod_aA = new TimeEstimationMod();
			TimeEstimationMod_aB = new TimeEstimationMod();
			Delay_21_aA = new Delay_21();
			Delay_21_aB = new Delay_21();
			TimeEstimationMod_aC = new TimeEstimationMod();
			Delay_21_aC = new Delay_21();
			TimeEstimationMod_bA = new TimeEstimationMod();
			Delay_21_bA = new Delay_21();
			TimeEstimationMod_bB = new TimeEstimationMod();
			Delay_21_bB = new Delay_21();
			Delay_21_bC = new Delay_21();
			TimeEstimationMod_bC = new TimeEstimationMod();
		}

		/// <summary>
		/// Each child is created, stored in its field and then initialised through its own Init.
		/// Whatever the previous instance held is dropped, so a repeat call resets every child.
		/// </summary>
		public short Init()
		{
			MAF_100 __MAF_A = new MAF_100();
			this.MAF_A = __MAF_A;

			__MAF_A.Init();

			MAF_100 __MAF_B = new MAF_100();
			this.MAF_B = __MAF_B;

			__MAF_B.Init();

			MAF_100 __MAF_C = new MAF_100();
			this.MAF_C = __MAF_C;

			__MAF_C.Init();

			TimeEstimationMod __TimeEstimationMod_aA = new TimeEstimationMod();
			this.TimeEstimationMod_aA = __TimeEstimationMod_aA;

			__TimeEstimationMod_aA.Init();

			Delay_21 __Delay_21_aA = new Delay_21();
			this.Delay_21_aA = __Delay_21_aA;

			__Delay_21_aA.Init();

			TimeEstimationMod __TimeEstimationMod_aB = new TimeEstimationMod();
			this.TimeEstimationMod_aB = __TimeEstimationMod_aB;

			__TimeEstimationMod_aB.Init();

			Delay_21 __Delay_21_aB = new Delay_21();
			this.Delay_21_aB = __Delay_21_aB;

			__Delay_21_aB.Init();

			TimeEstimationMod __TimeEstimationMod_aC = new TimeEstimationMod();
			this.TimeEstimationMod_aC = __TimeEstimationMod_aC;

			__TimeEstimationMod_aC.Init();

			Delay_21 __Delay_21_aC = new Delay_21();
			this.Delay_21_aC = __Delay_21_aC;

			__Delay_21_aC.Init();

			TimeEstimationMod __TimeEstimationMod_bA = new TimeEstimationMod();
			this.TimeEstimationMod_bA = __TimeEstimationMod_bA;

			__TimeEstimationMod_bA.Init();

			Delay_21 __Delay_21_bA = new Delay_21();
			this.Delay_21_bA = __Delay_21_bA;

			__Delay_21_bA.Init();

			TimeEstimationMod __TimeEstimationMod_bB = new TimeEstimationMod();
			this.TimeEstimationMod_bB = __TimeEstimationMod_bB;

			__TimeEstimationMod_bB.Init();

			Delay_21 __Delay_21_bB = new Delay_21();
			this.Delay_21_bB = __Delay_21_bB;

			__Delay_21_bB.Init();

			TimeEstimationMod __TimeEstimationMod_bC = new TimeEstimationMod();
			this.TimeEstimationMod_bC = __TimeEstimationMod_bC;

			__TimeEstimationMod_bC.Init();

			Delay_21 __Delay_21_bC = new Delay_21();
			this.Delay_21_bC = __Delay_21_bC;

			__Delay_21_bC.Init();

			return 0;
		}

		/// <summary>
		/// Keeps the existing child objects and calls RInit on each in turn. It therefore relies on
		/// the constructor or Init having filled every field.
		/// </summary>
		public short RInit()
		{
			this.MAF_A.RInit();
			this.MAF_B.RInit();
			this.MAF_C.RInit();
			this.TimeEstimationMod_aA.RInit();
			this.Delay_21_aA.RInit();
			this.TimeEstimationMod_aB.RInit();
			this.Delay_21_aB.RInit();
			this.TimeEstimationMod_aC.RInit();
			this.Delay_21_aC.RInit();
			this.TimeEstimationMod_bA.RInit();
			this.Delay_21_bA.RInit();
			this.TimeEstimationMod_bB.RInit();
			this.Delay_21_bB.RInit();
			this.TimeEstimationMod_bC.RInit();
			this.Delay_21_bC.RInit();

			return 0;
		}

		/// <summary>
		/// Each child's Destroy runs before __FREE.__Process receives it, so anything the child
		/// owns is torn down first.
		/// </summary>
		public short Destroy()
		{
			this.MAF_A.Destroy();

			__FREE.__Process(MAF_A);

			this.MAF_B.Destroy();

			__FREE.__Process(MAF_B);

			this.MAF_C.Destroy();

			__FREE.__Process(MAF_C);

			this.TimeEstimationMod_aA.Destroy();

			__FREE.__Process(TimeEstimationMod_aA);

			this.Delay_21_aA.Destroy();

			__FREE.__Process(Delay_21_aA);

			this.TimeEstimationMod_aB.Destroy();

			__FREE.__Process(TimeEstimationMod_aB);

			this.Delay_21_aB.Destroy();

			__FREE.__Process(Delay_21_aB);

			this.TimeEstimationMod_aC.Destroy();

			__FREE.__Process(TimeEstimationMod_aC);

			this.Delay_21_aC.Destroy();

			__FREE.__Process(Delay_21_aC);

			this.TimeEstimationMod_bA.Destroy();

			__FREE.__Process(TimeEstimationMod_bA);

			this.Delay_21_bA.Destroy();

			__FREE.__Process(Delay_21_bA);

			this.TimeEstimationMod_bB.Destroy();

			__FREE.__Process(TimeEstimationMod_bB);

			this.Delay_21_bB.Destroy();

			__FREE.__Process(Delay_21_bB);

			this.TimeEstimationMod_bC.Destroy();

			__FREE.__Process(TimeEstimationMod_bC);

			this.Delay_21_bC.Destroy();

			// Delay_21_bC is the last child released. This method does not free its own instance;
			// Main does that after calling it.
			__FREE.__Process(Delay_21_bC);

			return 0;
		}
	}
}
