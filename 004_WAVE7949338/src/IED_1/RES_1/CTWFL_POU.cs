/*
 * Holds the state of one IEC 61131-3 program: seventeen PILOT_FL_LIB function block instances,
 * plus flags, floats, vectors and byte arrays kept as program variables. The constructor allocates
 * every block. RInit calls __RInit on fifteen of them. Destroy walks those same fifteen blocks in
 * the same order, calling __Destroy on each and then passing it to __FREE.__Process, and
 * afterwards releases the six byte-array fields. Both lifecycle methods return 0 on every path.
 */
using System;
using Pilot.Iec61131;
using PILOT_RT;
using PILOT_61131;
using PILOT_FL_LIB;
using WAVE_7949_3_3_8.PILOT_FL_LIB;

namespace WAVE_7949_3_3_8.IED_1.RES_1
{
	/// <summary>
	/// [PROGRAM] marks the class as a program unit for the PILOT runtime. [Serializable] allows the
	/// whole field graph, block instances included, to go through .NET serialization.
	/// </summary>
	[Serializable]
	[PROGRAM]
	public sealed class CTWFL_POU
	{
		/// <summary>
		/// Inside namespace WAVE_7949_3_3_8.IED_1.RES_1, a bare PILOT_FL_LIB would resolve to
		/// WAVE_7949_3_3_8.PILOT_FL_LIB first. The global:: prefix forces the top-level library
		/// namespace instead.
		/// </summary>
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_READ CSV_READ_1;
		public COMTR_CONFIG COMTR2;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.FLR_WRITE FLR_WRITE_1;
		public bool READY_FLR;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.SETWFL SETWFL_1;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.DETWFL DETWFL_1;
		public bool FLR2_EXIST;
		public bool FLR_EXIST;
		public bool READY_FLR2;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.FLR_WRITE FLR_WRITE_2;
		public float XFSSE;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_WRITE CSV_WRITE_1;
		/// <summary>
		/// DTW_RES and STW_RES use the VECTOR_0_2 type from the project's own
		/// WAVE_7949_3_3_8.PILOT_FL_LIB namespace, not from the global library.
		/// </summary>
		public WAVE_7949_3_3_8.PILOT_FL_LIB.VECTOR_0_2 DTW_RES;
		public WAVE_7949_3_3_8.PILOT_FL_LIB.VECTOR_0_2 STW_RES;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_WRITE CSV_WRITE_2;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.VELWAVE_READ VELWAVE_READ_1;
		public float VACT;
		public float VACTR;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.VELWAVE_READ VELWAVE_READ_2;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.FLR_READ FLR_READ_1;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.FLR_READ FLR_READ_2;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.FLR_READ2 FLR_READ2_1;
		/// <summary>
		/// The constructor does not allocate the byte-array fields, so they start as null. Destroy
		/// still passes each of them to __FREE.__Process.
		/// </summary>
		public byte[] EMPTY_STR;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_READ CSV_READ_2;
		public float Frequency;
		public bool READY_FLR_TW;
		public bool READY_FLR3;
		public bool RES_TLFL;
		public bool TRFR_EXIST;
		public bool RES_VR;
		public bool RES_VS;
		public bool RES_SE;
		public bool RES_FLRW;
		public bool RES_TRFR;
		public bool RES_DE;
		public bool FLRTW_EXIST;
		public bool RES_FLRWD;
		public short FAULT_TYPE;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.READ_LINE READ_LINE_1;
		public byte[] TIME_STRING;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.STRING_TO_TIME STRING_TO_TIME_1;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.CSV_READ_REAL CSV_READ_REAL_TRFR;
		public byte[] Solution;
		public byte[] Method;
		public byte[] TWSingleS;
		public byte[] REAL_EMPTY_STR;
		public WAVE_7949_3_3_8.PILOT_FL_LIB.TW_DATE_TIME Z_DATE_2;
		[FUNCTION_BLOCK]
		public global::PILOT_FL_LIB.FLM_READ FLM_READ_1;
		/// <summary>
		/// RInit and Destroy dereference the block fields directly, so every block must exist
		/// before either is called. Here the constructor creates all seventeen, and the plain
		/// fields keep their defaults of false, 0 or null.
		/// </summary>
		public CTWFL_POU()
		{
			CSV_READ_1 = new CSV_READ();
			FLR_WRITE_1 = new FLR_WRITE();
			SETWFL_1 = new SETWFL();
			DETWFL_1 = new DETWFL();
			FLR_WRITE_2 = new FLR_WRITE();
			CSV_WRITE_1 = new CSV_WRITE();
			CSV_WRITE_2 = new CSV_WRITE();
			VELWAVE_READ_1 = new VELWAVE_READ();
			VELWAVE_READ_2 = new VELWAVE_READ();
			FLR_READ_1 = new FLR_READ();
			FLR_READ_2 = new FLR_READ();
			FLR_READ2_1 = new FLR_READ2();
			CSV_READ_2 = new CSV_READ();
			READ_LINE_1 = new READ_LINE();
			STRING_TO_TIME_1 = new STRING_TO_TIME();
			CSV_READ_REAL_TRFR = new CSV_READ_REAL();
			FLM_READ_1 = new FLM_READ();
		}

		/// <summary>
		/// Re-initialises the blocks in a fixed order, starting with the two FLR_READ instances and
		/// ending with CSV_WRITE_2. If a block field were null, this would throw
		/// NullReferenceException.
		/// </summary>
		public short RInit()
		{
			this.FLR_READ_2.__RInit();
			this.FLR_READ_1.__RInit();
			this.FLR_READ2_1.__RInit();
			this.FLM_READ_1.__RInit();
			this.VELWAVE_READ_1.__RInit();
			this.SETWFL_1.__RInit();
			this.FLR_WRITE_1.__RInit();
			this.CSV_WRITE_1.__RInit();
			this.READ_LINE_1.__RInit();
			this.STRING_TO_TIME_1.__RInit();
			this.CSV_READ_REAL_TRFR.__RInit();
			this.VELWAVE_READ_2.__RInit();
			this.DETWFL_1.__RInit();
			this.FLR_WRITE_2.__RInit();
			this.CSV_WRITE_2.__RInit();

			return 0;
		}

		/// <summary>
		/// Each block's __Destroy runs before the same reference is handed to __FREE.__Process, so
		/// the block's own teardown happens while the instance is still intact.
		/// </summary>
		public short Destroy()
		{
			this.FLR_READ_2.__Destroy();

			__FREE.__Process(FLR_READ_2);

			this.FLR_READ_1.__Destroy();

			__FREE.__Process(FLR_READ_1);

			this.FLR_READ2_1.__Destroy();

			__FREE.__Process(FLR_READ2_1);

			this.FLM_READ_1.__Destroy();

			__FREE.__Process(FLM_READ_1);

			this.VELWAVE_READ_1.__Destroy();

			__FREE.__Process(VELWAVE_READ_1);

			this.SETWFL_1.__Destroy();

			__FREE.__Process(SETWFL_1);

			this.FLR_WRITE_1.__Destroy();

			__FREE.__Process(FLR_WRITE_1);

			this.CSV_WRITE_1.__Destroy();

			__FREE.__Process(CSV_WRITE_1);

			this.READ_LINE_1.__Destroy();

			__FREE.__Process(READ_LINE_1);

			this.STRING_TO_TIME_1.__Destroy();

			__FREE.__Process(STRING_TO_TIME_1);

			this.CSV_READ_REAL_TRFR.__Destroy();

			__FREE.__Process(CSV_READ_REAL_TRFR);

			this.VELWAVE_READ_2.__Destroy();

			__FREE.__Process(VELWAVE_READ_2);

			this.DETWFL_1.__Destroy();

			__FREE.__Process(DETWFL_1);

			this.FLR_WRITE_2.__Destroy();

			__FREE.__Process(FLR_WRITE_2);

			this.CSV_WRITE_2.__Destroy();

			__FREE.__Process(CSV_WRITE_2);

			// The byte arrays are released only after every block teardown has finished.
			__FREE.__Process(EMPTY_STR);
			__FREE.__Process(TIME_STRING);
			__FREE.__Process(Solution);
			__FREE.__Process(Method);
			__FREE.__Process(TWSingleS);
			__FREE.__Process(REAL_EMPTY_STR);

			return 0;
		}
	}
}
