/*
 * Plain data layouts with no behaviour: configuration records, enums and fixed-length arrays. Each
 * array is an explicit-layout struct that names only element 0 at offset 0. Its Size equals
 * (UpperBound0 - LowerBound0 + 1) times the element size, and the other elements live in the
 * reserved bytes after it. Record structs such as COMTR_CONFIG, TW_CONFIG and TW_CHANNELS embed
 * these arrays inline, so a record's size includes every element. The types share no state and
 * need no order of calls.
 */
using  System; 
using System.Runtime.InteropServices;
using Pilot.Iec61131;

namespace WAVE_7949_3_3_8.PILOT_FL_LIB
{

[Serializable()]
public struct ANALOG_CHANNEL {
	/// <summary>
	/// PHASE_DATA has the same four floats in the same order, so the two layouts match.
	/// </summary>
	public float MULT;
	public float OFFSET;
	public float UNITCOEF;
	public float PSCOEF;
}

[Serializable()]
public struct COMTR_CONFIG {
	/// <summary>
	/// Embedded inline: 15 ANALOG_CHANNEL entries (indices 0..14) take 240 bytes of this struct.
	/// </summary>
	public __ANALOG_CHANNELS_7 ANALOG_CHANNELS;
	public System.Int32 OSC_LENGTH;
	/// <summary>
	/// Both timestamps use TW_DATE_TIME, so each adds six Int16 fields and one Int32.
	/// </summary>
	public TW_DATE_TIME START_TIME;
	public TW_DATE_TIME START_TIME2;
	public System.Int16 NOM_FREQ;
	public System.Int16 FILETYPE;
	public System.Int16 N_A_CH;
	public System.Int16 N_D_CH;
	public int SHIFT;
}

[Serializable()]
public struct CZG_CONFIG {
	public bool ImpSingle;
	public bool ImpDouble;
	public bool TwSingle;
	public bool TwDouble;
}

/// <summary>
/// Int16-backed enum with contiguous values 0..2.
/// </summary>
public enum FILE_CATEGORY: System.Int16 {
	All = 0,
	Dir = 1,
	File = 2
}

/// <summary>
/// Int16-backed enum with contiguous values 0..3.
/// </summary>
public enum FileType: System.Int16 {
	Ascii = 0,
	Binary = 1,
	Binary32 = 2,
	Float32 = 3
}

[Serializable()]
public struct PHASE_DATA {
	public float MULT;
	public float OFFSET;
	public float UNITCOEF;
	public float PSCOEF;
}

[Serializable()]
public struct TW_CHANNELS {
	/// <summary>
	/// Each of UC, IC, IC2 and IP is a 3-element Int16 array of 6 bytes, stored inline.
	/// </summary>
	public __UC_3 UC;
	public __IC_4 IC;
	public __IC2_5 IC2;
	public __IP_6 IP;
	public System.Int16 IS2SWITCHES;
}

[Serializable()]
public struct TW_CONFIG {
	public float ZA_LOC;
	public float ZA_REM;
	/// <summary>
	/// The same TW_SUBST record type is used for both SP_LOC and SP_REM.
	/// </summary>
	public TW_SUBST SP_LOC;
	public TW_SUBST SP_REM;
	/// <summary>
	/// The inline block holds 15 TW_SEGMENT entries (indices 0..14) in 120 bytes. N_SEG is a
	/// separate field, and nothing in the layout ties it to that count.
	/// </summary>
	public __SEGMENTS_2 SEGMENTS;
	public System.Int16 N_SEG;
	public System.Int16 EXT_LINK;
	public float LL;
	public float VB;
	public System.Int16 ZCL;
	public System.Int16 ZCR;
	public System.Int16 IsTap;
}

[Serializable()]
public struct TW_DATE_TIME {
	public System.Int16 YEAR;
	public System.Int16 MONTH;
	public System.Int16 DAY;
	public System.Int16 HOUR;
	public System.Int16 MINUTE;
	public System.Int16 SECOND;
	/// <summary>
	/// Only MICROSECOND is 32-bit, because values up to 999999 would overflow Int16's limit of
	/// 32767.
	/// </summary>
	public System.Int32 MICROSECOND;
}

public enum TW_ERR: System.Int16 {
	/// <summary>
	/// 38 members, E0 to E37, with each value equal to its number.
	/// </summary>
	E0 = 0,
	E1 = 1,
	E2 = 2,
	E3 = 3,
	E4 = 4,
	E5 = 5,
	E6 = 6,
	E7 = 7,
	E8 = 8,
	E9 = 9,
	E10 = 10,
	E11 = 11,
	E12 = 12,
	E13 = 13,
	E14 = 14,
	E15 = 15,
	E16 = 16,
	E17 = 17,
	E18 = 18,
	E19 = 19,
	E20 = 20,
	E21 = 21,
	E22 = 22,
	E23 = 23,
	E24 = 24,
	E25 = 25,
	E26 = 26,
	E27 = 27,
	E28 = 28,
	E29 = 29,
	E30 = 30,
	E31 = 31,
	E32 = 32,
	E33 = 33,
	E34 = 34,
	E35 = 35,
	E36 = 36,
	E37 = 37
}

[Serializable()]
[HIDDEN]
public struct TW_SEGMENT {
	public float LENG;
	public float VEL;
}

[Serializable()]
public struct TW_SETTINGS {
	/// <summary>
	/// Float, Int16 and int fields are mixed in a fixed order. Under the default sequential struct
	/// layout, reordering them changes the offsets and the padding.
	/// </summary>
	public float TS;
	public System.Int16 NMA;
	public float KD;
	public float KR;
	public System.Int16 Q1;
	public float IS;
	public System.Int16 TWSDO;
	public System.Int16 TWSRO;
	public System.Int16 TWFRONTL;
	public System.Int16 MAFW;
	public System.Int16 ND;
	public float ASBU;
	public float ADBU;
	public float VMINHL;
	public float VMAXHL;
	public float VMINCL;
	public float VMAXCL;
	public int TRW;
}

[Serializable()]
[HIDDEN]
public struct TW_SUBST {
	public float LEN_PB;
	public float LEN_PC;
	public float LEN_CT;
	public float VCL_CT;
	public float Z1;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 8)]
public struct VECTOR_0_1{
    /// <summary>
    /// Two floats of 4 bytes give Size 8 for indices 0..1. The same rule sizes every VECTOR type
    /// below.
    /// </summary>
    [FieldOffset(0)]
    public float Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 1;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 404)]
public struct VECTOR_0_100{
    /// <summary>
    /// The upper bound is inclusive: 0..100 is 101 floats, so Size is 404, while VECTOR_0_99 is 100
    /// floats and 400 bytes.
    /// </summary>
    [FieldOffset(0)]
    public float Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 100;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 408)]
public struct VECTOR_0_101{
    [FieldOffset(0)]
    public float Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 101;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 12)]
public struct VECTOR_0_2{
    [FieldOffset(0)]
    public float Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 2;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 84)]
public struct VECTOR_0_20{
    [FieldOffset(0)]
    public float Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 20;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 21)]
public struct VECTOR_0_20b{
    /// <summary>
    /// The bool vectors reserve one byte per index, here 21 bytes for 0..20.
    /// </summary>
    [FieldOffset(0)]
    public System.Boolean Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 20;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 1200)]
public struct VECTOR_0_299{
    [FieldOffset(0)]
    public float Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 299;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 1200)]
public struct VECTOR_0_299_DINT{
    /// <summary>
    /// 300 ints of 4 bytes give 1200 bytes, the same size as the float VECTOR_0_299. The short
    /// version below is half that, 600 bytes.
    /// </summary>
    [FieldOffset(0)]
    public int Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 299;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 600)]
public struct VECTOR_0_299_INT{
    [FieldOffset(0)]
    public short Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 299;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 6)]
public struct VECTOR_0_2_INT{
    [FieldOffset(0)]
    public System.Int16 Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 2;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 4)]
public struct VECTOR_0_3_BOOL{
    [FieldOffset(0)]
    public System.Boolean Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 3;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 8)]
public struct VECTOR_0_3_INT{
    [FieldOffset(0)]
    public System.Int16 Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 3;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 24)]
public struct VECTOR_0_5{
    [FieldOffset(0)]
    public float Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 5;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 2400)]
public struct VECTOR_0_599{
    [FieldOffset(0)]
    public float Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 599;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 12)]
public struct VECTOR_0_5_INT{
    [FieldOffset(0)]
    public System.Int16 Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 5;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 28)]
public struct VECTOR_0_6{
    [FieldOffset(0)]
    public float Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 6;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 400)]
public struct VECTOR_0_99{
    [FieldOffset(0)]
    public float Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 99;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 100)]
public struct VECTOR_0_99b{
    [FieldOffset(0)]
    public System.Boolean Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 99;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 150000)]
public struct VECTOR_BOOL_0_149999{
    /// <summary>
    /// Assigning or passing this struct by value copies all 150000 bytes. The DINT and REAL
    /// 0..149999 vectors copy 600000 bytes each.
    /// </summary>
    [FieldOffset(0)]
    public System.Boolean Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 149999;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 20000)]
public struct VECTOR_BOOL_0_19999{
    [FieldOffset(0)]
    public System.Boolean Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 19999;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 60000)]
public struct VECTOR_BOOL_0_59999{
    [FieldOffset(0)]
    public System.Boolean Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 59999;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 600000)]
public struct VECTOR_DINT_0_149999{
    [FieldOffset(0)]
    public int Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 149999;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 300000)]
public struct VECTOR_INT_0_149999{
    [FieldOffset(0)]
    public System.Int16 Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 149999;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 600000)]
public struct VECTOR_REAL_0_149999{
    [FieldOffset(0)]
    public float Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 149999;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 80000)]
public struct VECTOR_REAL_0_19999{
    [FieldOffset(0)]
    public float Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 19999;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 240000)]
public struct VECTOR_REAL_0_59999{
    [FieldOffset(0)]
    public float Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 59999;
}

[Serializable()]
public struct WINDOW_7 {
	/// <summary>
	/// A one-field wrapper around a 7-float vector (indices 0..6, 28 bytes).
	/// </summary>
	public VECTOR_0_6 W;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 240)]
public struct __ANALOG_CHANNELS_7{
    /// <summary>
    /// 240 / 15 = 16 bytes per entry, which is the four floats of ANALOG_CHANNEL.
    /// </summary>
    [FieldOffset(0)]
    public ANALOG_CHANNEL Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 14;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 6)]
public struct __IC2_5{
    /// <summary>
    /// __IC2_5, __IC_4, __IP_6 and __UC_3 share one layout: three Int16 values in 6 bytes.
    /// </summary>
    [FieldOffset(0)]
    public System.Int16 Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 2;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 6)]
public struct __IC_4{
    [FieldOffset(0)]
    public System.Int16 Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 2;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 6)]
public struct __IP_6{
    [FieldOffset(0)]
    public System.Int16 Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 2;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 120)]
public struct __SEGMENTS_2{
    /// <summary>
    /// 120 / 15 = 8 bytes per entry, which is TW_SEGMENT's two floats.
    /// </summary>
    [FieldOffset(0)]
    public TW_SEGMENT Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 14;
}

[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 6)]
public struct __UC_3{
    [FieldOffset(0)]
    public System.Int16 Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 2;
}
}
