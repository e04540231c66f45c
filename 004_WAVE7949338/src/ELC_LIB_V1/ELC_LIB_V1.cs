/*
 * Plain data layouts with no behaviour, for module blocks, channels, a slot rack and an event
 * list. Each *_BLOCK_INFO struct holds two IDs, four 32-bit address words and unmanaged pointers
 * to a PARAM struct and a DATA struct of its own kind. Channel structs hold values with a QUALITY,
 * and config structs hold per-channel enable flags. Fixed-length arrays are built as
 * explicit-layout structs: only element 0 is named, and a byte Size plus LowerBound0/UpperBound0
 * constants reserve room for the rest.
 */
using  System; 
using System.Runtime.InteropServices;
using Pilot.Iec61131;

namespace WAVE_7949_3_3_8.ELC_LIB_V1
{

// <summary>
///Analogue 4/4-channel inputs ~220V/~5A
/// </summary>
[Serializable()]
[HIDDEN]
[DESC("Analogue 4/4-channel inputs ~220V/~5A")]
public struct AIxxx_BLOCK_INFO {
	public uint ID;
	public uint TYPID;
	public UInt32 ADDR;
	public UInt32 ADDR2;
	public UInt32 ADDR3;
	public UInt32 ADDR4;
	/// <summary>
	/// These are raw unmanaged pointers. Copying the struct copies only the addresses, not the
	/// PARAM or DATA blocks, and reading through them needs an unsafe context and memory that stays
	/// valid at that address.
	/// </summary>
	public unsafe AIxxx_BLOCK_PARAM *PARAM;
	public unsafe AIxxx_BLOCK_DATA *DATA;
}

[Serializable()]
[HIDDEN]
public struct AIxxx_BLOCK_PARAM {
	/// <summary>
	/// Eight channel configs are laid out as separate named fields, CH1 to CH8, not as an array.
	/// </summary>
	public AIxxx_CHANNEL_CONFIG CH1;
	public AIxxx_CHANNEL_CONFIG CH2;
	public AIxxx_CHANNEL_CONFIG CH3;
	public AIxxx_CHANNEL_CONFIG CH4;
	public AIxxx_CHANNEL_CONFIG CH5;
	public AIxxx_CHANNEL_CONFIG CH6;
	public AIxxx_CHANNEL_CONFIG CH7;
	public AIxxx_CHANNEL_CONFIG CH8;
}

[Serializable()]
public struct AIxxx_CHANNEL {
	[DESC("Channel value")]
	public float VAL;
	[DESC("Value quality")]
	public QUALITY Q;
	[DESC("Sample count")]
	[HIDDEN]
	public System.UInt16 SMPCNT;
}

[Serializable()]
[HIDDEN]
public struct AIxxx_CHANNEL_CONFIG {
	/// <summary>
	/// Gain and offset each have their own enable flag, and EN is a third, separate flag for the
	/// whole channel.
	/// </summary>
	public float GAIN;
	public float OFFSET;
	public bool GAIN_EN;
	public bool OFFSET_EN;
	[DESC("Enable channel")]
	public bool EN;
}

[Serializable()]
[HIDDEN]
public struct AOxxx_BLOCK_DATA {
	/// <summary>
	/// There is one float per channel, with the same CH1..CH8 names as the eight bools in
	/// AOxxx_BLOCK_PARAM.
	/// </summary>
	public float CH1;
	public float CH2;
	public float CH3;
	public float CH4;
	public float CH5;
	public float CH6;
	public float CH7;
	public float CH8;
}

// <summary>
///Analogue 8-channel outputs
/// </summary>
[Serializable()]
[HIDDEN]
[DESC("Analogue 8-channel outputs")]
public struct AOxxx_BLOCK_INFO {
	public uint ID;
	public uint TYPID;
	public UInt32 ADDR;
	public UInt32 ADDR2;
	public UInt32 ADDR3;
	public UInt32 ADDR4;
	public unsafe AOxxx_BLOCK_PARAM *PARAM;
	public unsafe AOxxx_BLOCK_DATA *DATA;
}

[Serializable()]
[HIDDEN]
public struct AOxxx_BLOCK_PARAM {
	public bool CH1;
	public bool CH2;
	public bool CH3;
	public bool CH4;
	public bool CH5;
	public bool CH6;
	public bool CH7;
	public bool CH8;
}

[Serializable()]
[HIDDEN]
public struct BLOCK_BASE_INFO {
	/// <summary>
	/// The field order and types match each of the AIxxx, AOxxx, DIxxx and DOxxx INFO structs, so
	/// the ID, TYPID and ADDR fields fall at the same offsets in all of them.
	/// </summary>
	public uint ID;
	public uint TYPID;
	public UInt32 ADDR;
	public UInt32 ADDR2;
	public UInt32 ADDR3;
	public UInt32 ADDR4;
	public unsafe BLOCK_BASE_PARAM * PARAM;
	public unsafe BLOCK_BASE_DATA * DATA;
}

[Serializable()]
public struct COMPLEX {
	public float RE;
	public float IM;
}

[Serializable()]
[HIDDEN]
public struct DIxxx_BLOCK_DATA {
	/// <summary>
	/// All 32 channels are named fields, CH1 to CH32, each holding a bool value and a QUALITY.
	/// </summary>
	[DESC("Discrete input =220V")]
	[NAME("Channel1")]
	public DIxxx_CHANNEL CH1;
	[NAME("Channel2")]
	[DESC("Discrete input =220V")]
	public DIxxx_CHANNEL CH2;
	public DIxxx_CHANNEL CH3;
	public DIxxx_CHANNEL CH4;
	public DIxxx_CHANNEL CH5;
	public DIxxx_CHANNEL CH6;
	public DIxxx_CHANNEL CH7;
	public DIxxx_CHANNEL CH8;
	public DIxxx_CHANNEL CH9;
	public DIxxx_CHANNEL CH10;
	public DIxxx_CHANNEL CH11;
	public DIxxx_CHANNEL CH12;
	public DIxxx_CHANNEL CH13;
	public DIxxx_CHANNEL CH14;
	public DIxxx_CHANNEL CH15;
	public DIxxx_CHANNEL CH16;
	public DIxxx_CHANNEL CH17;
	public DIxxx_CHANNEL CH18;
	public DIxxx_CHANNEL CH19;
	public DIxxx_CHANNEL CH20;
	public DIxxx_CHANNEL CH21;
	public DIxxx_CHANNEL CH22;
	public DIxxx_CHANNEL CH23;
	public DIxxx_CHANNEL CH24;
	public DIxxx_CHANNEL CH25;
	public DIxxx_CHANNEL CH26;
	public DIxxx_CHANNEL CH27;
	public DIxxx_CHANNEL CH28;
	public DIxxx_CHANNEL CH29;
	public DIxxx_CHANNEL CH30;
	public DIxxx_CHANNEL CH31;
	public DIxxx_CHANNEL CH32;
}

// <summary>
///Discrete 32-channel inputs =220V
/// </summary>
[Serializable()]
[HIDDEN]
[DESC("Discrete 32-channel inputs =220V")]
public struct DIxxx_BLOCK_INFO {
	public uint ID;
	public uint TYPID;
	public UInt32 ADDR;
	public UInt32 ADDR2;
	public UInt32 ADDR3;
	public UInt32 ADDR4;
	public unsafe DIxxx_BLOCK_PARAM *PARAM;
	public unsafe DIxxx_BLOCK_DATA *DATA;
}

[Serializable()]
[HIDDEN]
public struct DIxxx_BLOCK_PARAM {
	public DIxxx_CHANNEL_CONFIG CH1;
	public DIxxx_CHANNEL_CONFIG CH2;
	public DIxxx_CHANNEL_CONFIG CH3;
	public DIxxx_CHANNEL_CONFIG CH4;
	public DIxxx_CHANNEL_CONFIG CH5;
	public DIxxx_CHANNEL_CONFIG CH6;
	public DIxxx_CHANNEL_CONFIG CH7;
	public DIxxx_CHANNEL_CONFIG CH8;
	public DIxxx_CHANNEL_CONFIG CH9;
	public DIxxx_CHANNEL_CONFIG CH10;
	public DIxxx_CHANNEL_CONFIG CH11;
	public DIxxx_CHANNEL_CONFIG CH12;
	public DIxxx_CHANNEL_CONFIG CH13;
	public DIxxx_CHANNEL_CONFIG CH14;
	public DIxxx_CHANNEL_CONFIG CH15;
	public DIxxx_CHANNEL_CONFIG CH16;
	public DIxxx_CHANNEL_CONFIG CH17;
	public DIxxx_CHANNEL_CONFIG CH18;
	public DIxxx_CHANNEL_CONFIG CH19;
	public DIxxx_CHANNEL_CONFIG CH20;
	public DIxxx_CHANNEL_CONFIG CH21;
	public DIxxx_CHANNEL_CONFIG CH22;
	public DIxxx_CHANNEL_CONFIG CH23;
	public DIxxx_CHANNEL_CONFIG CH24;
	public DIxxx_CHANNEL_CONFIG CH25;
	public DIxxx_CHANNEL_CONFIG CH26;
	public DIxxx_CHANNEL_CONFIG CH27;
	public DIxxx_CHANNEL_CONFIG CH28;
	public DIxxx_CHANNEL_CONFIG CH29;
	public DIxxx_CHANNEL_CONFIG CH30;
	public DIxxx_CHANNEL_CONFIG CH31;
	public DIxxx_CHANNEL_CONFIG CH32;
}

[Serializable()]
public struct DIxxx_CHANNEL {
	[DESC("Channel value")]
	public bool VAL;
	[DESC("Value quality")]
	public QUALITY Q;
}

[Serializable()]
[HIDDEN]
public struct DIxxx_CHANNEL_CONFIG {
	[DESC("Enable channel")]
	public bool EN;
}

/// <summary>
/// Size 32 over indices 0..31 gives one byte per channel. Only Item at offset 0 is named, so
/// channel i lies i bytes after it.
/// </summary>
[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 32)]
[HIDDEN]
public struct DOxxx_BLOCK_DATA{
    [FieldOffset(0)]
    public DOxxx_CHANNEL Item;
    /// <summary>
    /// The bounds are plain constants, and the layout itself does nothing to enforce them.
    /// </summary>
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 31;
}

// <summary>
///Discrete 16-channel rele outputs =220V
/// </summary>
[Serializable()]
[HIDDEN]
[DESC("Discrete 16-channel rele outputs =220V")]
public struct DOxxx_BLOCK_INFO {
	public uint ID;
	public uint TYPID;
	public UInt32 ADDR;
	public UInt32 ADDR2;
	public UInt32 ADDR3;
	public UInt32 ADDR4;
	public unsafe DOxxx_BLOCK_PARAM *PARAM;
	public unsafe DOxxx_BLOCK_DATA *DATA;
}

/// <summary>
/// Uses the same 32-byte, 0..31 pattern as DOxxx_BLOCK_DATA, with one enable config per index.
/// </summary>
[Serializable()]
[StructLayout(LayoutKind.Explicit, Size = 32)]
[HIDDEN]
public struct DOxxx_BLOCK_PARAM{
    [FieldOffset(0)]
    public DOxxx_CHANNEL_CONFIG Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 31;
}

[Serializable()]
public struct DOxxx_CHANNEL {
	[DESC("Channel value")]
	public bool VAL;
}

[Serializable()]
[HIDDEN]
public struct DOxxx_CHANNEL_CONFIG {
	[DESC("Enable channel")]
	public bool EN;
}

// <summary>
///ELC SYS EVENTS LIST (V1)
/// </summary>
[HIDDEN]
[DESC("ELC SYS EVENTS LIST (V1)")]
public enum ELC_EVENTS_V1: System.Int16 {
	/// <summary>
	/// Stored as Int16, with members running contiguously from 0 to 9.
	/// </summary>
	HOT_START = 0,
	WARM_START = 1,
	COLD_START = 2,
	STOP = 3,
	WATCHDOG_ERROR = 4,
	CPU_OVERLOAD = 5,
	STACK_OVF = 6,
	ARRAY_BOUNDS = 7,
	DIVISION_BY_ZERO = 8,
	ADC_ON_SAMPLE = 9
}

// <summary>
///RACK with 10 slots for ELC
/// </summary>
[Serializable()]
[HIDDEN]
[DESC("RACK with 10 slots for ELC")]
public struct ELC_RACK10 {
	/// <summary>
	/// Ten slots are separate named fields, while ELC_RACK20 below uses the indexed explicit-layout
	/// form instead.
	/// </summary>
	public BLOCK_BASE_INFO SLOT1;
	public BLOCK_BASE_INFO SLOT2;
	public BLOCK_BASE_INFO SLOT3;
	public BLOCK_BASE_INFO SLOT4;
	public BLOCK_BASE_INFO SLOT5;
	public BLOCK_BASE_INFO SLOT6;
	public BLOCK_BASE_INFO SLOT7;
	public BLOCK_BASE_INFO SLOT8;
	public BLOCK_BASE_INFO SLOT9;
	public BLOCK_BASE_INFO SLOT10;
}

// <summary>
///RACK with 20 slots for ELC
/// </summary>
[Serializable()]
[HIDDEN]
[StructLayout(LayoutKind.Explicit, Size = 640)]
[DESC("RACK with 20 slots for ELC")]
public struct ELC_RACK20{
    /// <summary>
    /// Size 640 over bounds 1..20 gives 32 bytes per slot. Because the lower bound is 1, slot 1
    /// sits at offset 0 and slot 20 at (20 - 1) * 32 = 608. Six 4-byte fields plus two pointers
    /// fill exactly 32 bytes only when pointers are 4 bytes wide.
    /// </summary>
    [FieldOffset(0)]
    public BLOCK_BASE_INFO Item;
    public const int LowerBound0 = 1;
    public const int UpperBound0 = 20;
}

[Serializable()]
[HIDDEN]
[StructLayout(LayoutKind.Explicit, Size = 96)]
public struct SMCType_0_23{
    /// <summary>
    /// Size 96 is 24 floats of 4 bytes, for indices 0..23. SMSType_0_23 and SmpArrType_0_23 have an
    /// identical layout.
    /// </summary>
    [FieldOffset(0)]
    public float Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 23;
}

[Serializable()]
[HIDDEN]
[StructLayout(LayoutKind.Explicit, Size = 96)]
public struct SMSType_0_23{
    [FieldOffset(0)]
    public float Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 23;
}

[Serializable()]
[HIDDEN]
[StructLayout(LayoutKind.Explicit, Size = 96)]
public struct SmpArrType_0_23{
    [FieldOffset(0)]
    public float Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 23;
}

[Serializable()]
[HIDDEN]
[StructLayout(LayoutKind.Explicit, Size = 3)]
public struct stubType_0_2{
    /// <summary>
    /// Size 3 reserves one byte for each of the indices 0..2.
    /// </summary>
    [FieldOffset(0)]
    public System.Byte Item;
    public const int LowerBound0 = 0;
    public const int UpperBound0 = 2;
}
}
