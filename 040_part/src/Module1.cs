/*
 * Helpers for native-style containers and handles, all read through raw byte offsets with 32-bit
 * addresses. The vector-like structs keep begin at +4, last (one past the final element) at +8,
 * end of capacity at +12 and an allocator at +16. The append routines (bzc, azh, azj, azl, azn)
 * follow the same path: check whether the value lives inside the container's own storage, grow
 * when last meets capacity end, construct at last, then advance last. Growth goes through a check
 * against the maximum size and a 1.5x capacity rule. The file also has range copy and fill
 * helpers, byte classifiers, teardown chains and GCHandle wrappers that let a native struct hold a
 * managed object.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// Forwards to avr, which only calls awt; awt's body is empty, so this call does nothing.
	/// </summary>
	internal unsafe static void avc(std.ia *_Alval, fh **_Pdest)
	{
		avr(_Alval, _Pdest);
	}

	/// <summary>
	/// Picks the scalar-pointer tag through awj and calls the four-argument overload, which
	/// memmoves [_First, _Last) to _Dest and returns the end of the written range.
	/// </summary>
	internal unsafe static uint* avg(uint *_First, uint *_Last, uint *_Dest)
	{
		uint* result;
		std._Scalar_ptr_iterator_tag __unnamed = awj(_First, _Dest);
		result = avg(_First, _Last, _Dest, __unnamed);
		return result;
	}

	/// <summary>
	/// Dispatches on the scalar tag to an overload with an empty body, so no per-element work is
	/// done for uint ranges.
	/// </summary>
	internal unsafe static void avh(uint *_First, uint *_Last, std.iz *_Al)
	{
		std._Scalar_ptr_iterator_tag __unnamed = awj(_First, _Last);
		avh(_First, _Last, _Al, __unnamed);
	}

	internal unsafe static uint* avi(uint *_Val)
	{
		uint* result = _Val;
		return result;
	}

	/// <summary>
	/// Uses the allocator stored 16 bytes into _This and returns whatever awk returns for copying
	/// [_First, _Last) to _Ptr.
	/// </summary>
	internal unsafe static uint* avj(std.iy *_This, uint *_First, uint *_Last, uint *_Ptr)
	{
		uint* result = awk(_First, _Last, _Ptr, (std.iz*)((sbyte*)_This + (long)16));
		return result;
	}

	internal unsafe static uint* avk(uint *_Val)
	{
		uint* result = _Val;
		return result;
	}

	/// <summary>
	/// Backward-copy entry point: _Dest is one past the end of the destination, and the tagged
	/// overload returns where the copied block starts.
	/// </summary>
	internal unsafe static uint* avm(uint *_First, uint *_Last, uint *_Dest)
	{
		uint* result;
		std._Scalar_ptr_iterator_tag __unnamed = awj(_First, _Dest);
		result = avm(_First, _Last, _Dest, __unnamed);
		return result;
	}

	/// <summary>
	/// Fills _Count slots from _First with *_Pval. awp drops the allocator, pointer and tag
	/// arguments and calls ayc.
	/// </summary>
	internal unsafe static void avo(uint *_First, uint _Count, uint *_Pval, std.iz *_Al)
	{
		std._Scalar_ptr_iterator_tag __unnamed = awj(_First, _First);
		awp(_First, _Count, _Pval, _Al, awo(_First), __unnamed);
	}

	internal unsafe static void avp(std.hw *_This, fa **_Ptr)
	{
		awq(_Ptr);
	}

	internal unsafe static void avq(std.hy *_This, ez **_Ptr)
	{
		awr(_Ptr);
	}

	/// <summary>
	/// Appends *_Val by treating the fj object as a gw and passing the pointer unchanged through
	/// aws.
	/// </summary>
	internal unsafe static void byy(std.fj *_This, double *_Val)
	{
		bzc((std.gw*)_This, aws(_Val));
	}

	internal unsafe static void avr(std.ia *_This, fh **_Ptr)
	{
		awt(_Ptr);
	}

	/// <summary>
	/// Appends one double. If _Val points into the live elements, its index is saved before aip
	/// runs, and the source is found again as begin + diff*8 afterwards. For example, with begin
	/// 0x1000 and _Val at 0x1010, diff is 2; if the storage then starts at 0x2000, the value is
	/// read from 0x2010. This keeps the value reachable even if growing moves the block.
	/// </summary>
	internal unsafe static void bzc(std.gw *_This, double *_Val)
	{
		if (aio(_This, awu(_Val)))
		{
			// Byte distance shifted right by 3 gives an index in 8-byte doubles.
			uint diff = (uint)((int)((sbyte*)awu(_Val) - (sbyte*)(*((uint*)((sbyte*)_This + (long)4)))) >> 3);
			// last equal to capacity end means no free slot, so room for one more element is
			// requested first.
			if (*((uint*)((sbyte*)_This + (long)8)) == *((uint*)((sbyte*)_This + (long)12)))
			{
				aip(_This, (uint)1);
			}
			aiq(_This, *((double**)((sbyte*)_This + (long)8)), *((double**)((sbyte*)_This + (long)8)));
			// Constructs the copy at the current last slot. The source is rebuilt from the begin
			// pointer read after growth.
			aww((std.hu*)((sbyte*)_This + (long)16), *((double**)((sbyte*)_This + (long)8)), awv((double*)(((sbyte*)(*((uint*)((sbyte*)_This + (long)4)))) + (long)diff * (long)8)));
			*((double**)((sbyte*)_This + (long)8)) = *((double**)((sbyte*)_This + (long)8)) + 1;
		}
		else
		{
			if (*((uint*)((sbyte*)_This + (long)8)) == *((uint*)((sbyte*)_This + (long)12)))
			{
				aip(_This, (uint)1);
			}
			aiq(_This, *((double**)((sbyte*)_This + (long)8)), *((double**)((sbyte*)_This + (long)8)));
			aww((std.hu*)((sbyte*)_This + (long)16), *((double**)((sbyte*)_This + (long)8)), awv(_Val));
			*((double**)((sbyte*)_This + (long)8)) = *((double**)((sbyte*)_This + (long)8)) + 1;
		}
	}

	/// <summary>
	/// Returns null whatever argument is passed. The same holds for the four helpers below.
	/// </summary>
	internal unsafe static int* avs(int *_Ptr)
	{
		int* result = null;
		return result;
	}

	internal unsafe static double* avu(double *_Ptr)
	{
		double* result = null;
		return result;
	}

	internal unsafe static fa **avw(fa **_Ptr)
	{
		fa** result = null;
		return result;
	}

	internal unsafe static ez **avy(ez **_Ptr)
	{
		ez** result = null;
		return result;
	}

	internal unsafe static fh **awa(fh **_Ptr)
	{
		fh** result = null;
		return result;
	}

	/// <summary>
	/// Empty body: the arguments are ignored.
	/// </summary>
	internal unsafe static void awd(std.ir *_This, char *_String, uint _Off)
	{
	}

	/// <summary>
	/// Calls ari on _Istr and returns _This so calls can be chained.
	/// </summary>
	internal unsafe static std.jb* awf(std.jb *_This, std.ir *_Istr)
	{
		ari(_Istr);
		std.jb* result = _This;
		return result;
	}

	/// <summary>
	/// Returns an empty tag value. The arguments only serve to pick the scalar-pointer overloads.
	/// </summary>
	internal unsafe static std._Scalar_ptr_iterator_tag awj(uint *_First, uint *_Second)
	{
		std._Scalar_ptr_iterator_tag result;
		result = default(std._Scalar_ptr_iterator_tag);
		return result;
	}

	/// <summary>
	/// Element count is the byte difference divided by 4. memmove allows _Dest to overlap the
	/// source. Example: First 0x100, Last 0x10C gives count 3, moves 12 bytes and returns _Dest+12.
	/// An empty range moves nothing and returns _Dest.
	/// </summary>
	internal unsafe static uint* avg(uint *_First, uint *_Last, uint *_Dest, std._Scalar_ptr_iterator_tag __unnamed003)
	{
		int count = (int)((sbyte*)_Last - (sbyte*)_First >> 2);
		memmove(_Dest, _First, (uint)(count * 4));
		uint* result = (uint*)((sbyte*)_Dest + (long)count * (long)4);
		return result;
	}

	internal unsafe static void avh(uint *_First, uint *_Last, std.iz *_Al, std._Scalar_ptr_iterator_tag __unnamed003)
	{
	}

	/// <summary>
	/// Passes a null pointer from awo and a scalar tag to axz and returns its result unchanged.
	/// </summary>
	internal unsafe static uint* awk(uint *_First, uint *_Last, uint *_Dest, std.iz *_Al)
	{
		uint* result;
		std._Scalar_ptr_iterator_tag __unnamed = awj(_First, _Dest);
		result = axz(_First, _Last, _Dest, _Al, awo(_First), __unnamed);
		return result;
	}

	internal unsafe static uint* awm(uint *_Src)
	{
		uint* result = _Src;
		return result;
	}

	/// <summary>
	/// Writes *_Val into every slot of [_First, _Last), stepping 4 bytes at a time. If _First
	/// equals _Last, nothing is written.
	/// </summary>
	internal unsafe static void awn(uint *_First, uint *_Last, uint *_Val)
	{
		while (_First != _Last)
		{
			*_First = *_Val;
			_First = (uint*)((sbyte*)_First + (long)4);
		}
	}

	/// <summary>
	/// Copies the block so that it ends at _Dest. Example: a 2-element source with _Dest 0x200
	/// fills 0x1F8 to 0x200 and returns 0x1F8. memmove keeps overlapping ranges intact.
	/// </summary>
	internal unsafe static uint* avm(uint *_First, uint *_Last, uint *_Dest, std._Scalar_ptr_iterator_tag __unnamed003)
	{
		int count = (int)((sbyte*)_Last - (sbyte*)_First >> 2);
		memmove((uint*)((sbyte*)_Dest - (long)count * (long)4), _First, (uint)(count * 4));
		uint* result = (uint*)((sbyte*)_Dest - (long)count * (long)4);
		return result;
	}

	internal unsafe static uint* awo(uint *_Ptr)
	{
		uint* result = null;
		return result;
	}

	/// <summary>
	/// Only _First, _Count and _Pval are used. The fill is done by ayc.
	/// </summary>
	internal unsafe static void awp(uint *_First, uint _Count, uint *_Pval, std.iz *__unnamed003, uint *__unnamed004, std._Scalar_ptr_iterator_tag __unnamed005)
	{
		ayc(_First, _Count, _Pval);
	}

	internal unsafe static void awq(fa **_Ptr)
	{
	}

	internal unsafe static void awr(ez **_Ptr)
	{
	}

	internal unsafe static double* aws(double *_Arg)
	{
		double* result = _Arg;
		return result;
	}

	internal unsafe static void awt(fh **_Ptr)
	{
	}

	internal unsafe static double* awu(double *_Val)
	{
		double* result = _Val;
		return result;
	}

	internal unsafe static double* awv(double *_Arg)
	{
		double* result = _Arg;
		return result;
	}

	/// <summary>
	/// Constructs *_Src into *_Pdest through bzh, passing the source through awv unchanged.
	/// </summary>
	internal unsafe static void aww(std.hu *_Alval, double *_Pdest, double *_Src)
	{
		bzh(_Alval, _Pdest, awv(_Src));
	}

	/// <summary>
	/// Sets or clears the bits given by art in the int that ars points to. With mask 0x4, true ORs
	/// in 0x4 and false ANDs with ~0x4. Other bits are left alone.
	/// </summary>
	internal unsafe static std.im* axh(std.im *_This, [MarshalAs(UnmanagedType.U1)] bool _Val)
	{
		if (_Val)
		{
			*((int*)ars(_This)) |= (int)art(_This);
		}
		else
		{
			*((int*)ars(_This)) &= ~(int)art(_This);
		}
		std.im* result = _This;
		return result;
	}

	/// <summary>
	/// Applies axk to the base view of _Istr and returns _This for chaining.
	/// </summary>
	internal unsafe static std.ir* axi(std.ir *_This)
	{
		axk((std.it*)_This);
		std.ir* result = _This;
		return result;
	}

	/// <summary>
	/// Inequality test: the negation of axl.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool axj(std.it *_This, std.it *_Right)
	{
		bool result = axl(_This, _Right) == false;
		return result;
	}

	internal unsafe static std.it* axk(std.it *_This)
	{
		axm(_This);
		std.it* result = _This;
		return result;
	}

	/// <summary>
	/// asn runs before any field is read. The two objects are equal only when both the +8 and +12
	/// words match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool axl(std.it *_This, std.it *_Right)
	{
		asn(_This, _Right);
		bool result;
		if (*((uint*)((sbyte*)_This + (long)8)) == *((uint*)((sbyte*)_Right + (long)8)) && *((uint*)((sbyte*)_This + (long)12)) == *((uint*)((sbyte*)_Right + (long)12)))
		{
			result = true;
			return result;
		}
		result = false;
		return result;
	}

	/// <summary>
	/// Writes _Count copies of *_Val from _Dest onward. _Count is unsigned, so 0 writes nothing and
	/// the loop cannot run negative.
	/// </summary>
	internal unsafe static void ayc(uint *_Dest, uint _Count, uint *_Val)
	{
		while (0u < _Count)
		{
			*_Dest = *_Val;
			_Count -= 1u;
			_Dest = (uint*)((sbyte*)_Dest + (long)4);
		}
	}

	internal unsafe static std._Nonscalar_ptr_iterator_tag ayn(std.ir *_First, std.ir *_Second)
	{
		std._Nonscalar_ptr_iterator_tag result;
		result = default(std._Nonscalar_ptr_iterator_tag);
		return result;
	}

	/// <summary>
	/// Uses the bool produced by arh(_Right) to set or clear the same mask.
	/// </summary>
	internal unsafe static std.im* axh(std.im *_This, std.im *_Right)
	{
		std.im* result = axh(_This, arh(_Right));
		return result;
	}

	internal unsafe static std.ir* ayp(std.ir *_This)
	{
		ayq((std.it*)_This);
		std.ir* result = _This;
		return result;
	}

	internal unsafe static std.it* ayq(std.it *_This)
	{
		ayr(_This);
		std.it* result = _This;
		return result;
	}

	/// <summary>
	/// Compares the raw bytes. The sign of the result follows the first differing byte, compared as
	/// unsigned char, and 0 means the first _Count bytes are equal.
	/// </summary>
	internal unsafe static int ays(sbyte *_First1, sbyte *_First2, uint _Count)
	{
		int result = memcmp(_First1, _First2, _Count);
		return result;
	}

	/// <summary>
	/// Counts bytes up to the first zero byte, so _First must be zero-terminated.
	/// </summary>
	internal unsafe static uint ayt(sbyte *_First)
	{
		uint result = strlen(_First);
		return result;
	}

	/// <summary>
	/// memset returns its destination, so the result is _First.
	/// </summary>
	internal unsafe static sbyte* aef(sbyte *_First, uint _Count, sbyte _Ch)
	{
		sbyte* result = (sbyte*)memset(_First, (int)_Ch, _Count);
		return result;
	}

	/// <summary>
	/// Accepts ASCII a–z (97–122), A–Z (65–90), underscore (95), and any byte from -64 to -1
	/// (unsigned 0xC0–0xFF), because the two ranges -32..-1 and -64..-33 join up. Bytes -128..-65
	/// and every other ASCII byte return false. For example, 'A' gives true, '$' (36) gives false
	/// and -70 gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLetter(sbyte ch)
	{
		bool result;
		if (ch < 97 || ch > 122)
		{
			if (ch < 65 || ch > 90)
			{
				if (ch < -32 || ch > -1)
				{
					if (ch < -64 || ch > -33)
					{
						if (ch != 95)
						{
							result = false;
							return result;
						}
					}
				}
			}
		}
		result = true;
		return result;
	}

	/// <summary>
	/// True only for ASCII digits '0' to '9' (48–57).
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNumber(sbyte ch)
	{
		bool result;
		if (ch >= 48 && ch <= 57)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Sets up the handle slot at the start of the struct through azb and returns the same pointer.
	/// </summary>
	internal unsafe static _APPCOEF* ayw(_APPCOEF *_This)
	{
		azb((er*)_This);
		return _This;
	}

	internal unsafe static _PROTAM* ayx(_PROTAM *_This)
	{
		aze((es*)_This);
		return _This;
	}

	/// <summary>
	/// Runs azu's cleanup first, then frees the memory only when bit 0 of _Flags is set. _This is
	/// returned either way and must not be dereferenced once it has been freed.
	/// </summary>
	internal unsafe static void* ayy(fi *_This, uint _Flags)
	{
		azu(_This);
		if ((_Flags & 1u) != 0u)
		{
			delete(_This);
		}
		void* result = _This;
		return result;
	}

	internal unsafe static sbyte* ayz(std.de *_This)
	{
		sbyte* result = agi(_This);
		return result;
	}

	/// <summary>
	/// Allocates a GCHandle whose target is null and stores its value in the first pointer-sized
	/// field. azd later sets the target, and azc frees it; each handle must be freed exactly once.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static er* azb(er *_This)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*((sbyte**)_This) = (sbyte*)intPtr.ToPointer();
		return _This;
	}

	/// <summary>
	/// Reads the stored handle as a 32-bit value, frees it and zeroes the slot. The slot must still
	/// hold an unfreed handle from azb, because a zero value cannot be turned back into a GCHandle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void azc(er *_This)
	{
		IntPtr intPtr = new IntPtr((void*)(*((uint*)_This)));
		GCHandle handle = (GCHandle)intPtr;
		handle.Free();
		*((uint*)_This) = (uint)((sbyte*)null);
	}

	/// <summary>
	/// Replaces the handle's target with the array. The array stays reachable from managed code for
	/// as long as the handle is allocated.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static er* azd(er *_This, Melrevio.UUtils.ApproxCoeff[] t)
	{
		IntPtr intPtr = new IntPtr((void*)(*((uint*)_This)));
		GCHandle handle = (GCHandle)intPtr;
		handle.Target = t;
		return _This;
	}

	/// <summary>
	/// Same pattern as azb for the es struct.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static es* aze(es *_This)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*((sbyte**)_This) = (sbyte*)intPtr.ToPointer();
		return _This;
	}

	/// <summary>
	/// Frees the es handle and zeroes its slot, the counterpart of aze.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void azf(es *_This)
	{
		IntPtr intPtr = new IntPtr((void*)(*((uint*)_This)));
		GCHandle handle = (GCHandle)intPtr;
		handle.Free();
		*((uint*)_This) = (uint)((sbyte*)null);
	}

	/// <summary>
	/// Stores the measure object as the target of the es handle.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static es* azg(es *_This, Melrevio.UUtils.ProtAverageMeasure t)
	{
		IntPtr intPtr = new IntPtr((void*)(*((uint*)_This)));
		GCHandle handle = (GCHandle)intPtr;
		handle.Target = t;
		return _This;
	}

	/// <summary>
	/// Appends one pointer to an et container. The index of an inside-storage source is measured in
	/// 4-byte slots and re-applied after bbe. For example, with begin 0x500 and _Val at 0x50C, diff
	/// is 3, and the source becomes begin+12 after growth.
	/// </summary>
	internal unsafe static void azh(std.et *_This, _PROTAM **_Val)
	{
		if (bbd(_This, bjm(_Val)))
		{
			uint diff = (uint)((int)((sbyte*)bjm(_Val) - (sbyte*)(*((uint*)((sbyte*)_This + (long)4)))) >> 2);
			if (*((uint*)((sbyte*)_This + (long)8)) == *((uint*)((sbyte*)_This + (long)12)))
			{
				bbe(_This, (uint)1);
			}
			bbf(_This, *((_PROTAM***)((sbyte*)_This + (long)8)), *((_PROTAM***)((sbyte*)_This + (long)8)));
			bjn((std.mk*)((sbyte*)_This + (long)16), *((_PROTAM***)((sbyte*)_This + (long)8)), (_PROTAM**)(((sbyte*)(*((uint*)((sbyte*)_This + (long)4)))) + (long)diff * (long)4));
			*((_PROTAM***)((sbyte*)_This + (long)8)) = *((_PROTAM***)((sbyte*)_This + (long)8)) + 1;
		}
		else
		{
			if (*((uint*)((sbyte*)_This + (long)8)) == *((uint*)((sbyte*)_This + (long)12)))
			{
				bbe(_This, (uint)1);
			}
			bbf(_This, *((_PROTAM***)((sbyte*)_This + (long)8)), *((_PROTAM***)((sbyte*)_This + (long)8)));
			bjo((std.mk*)((sbyte*)_This + (long)16), *((_PROTAM***)((sbyte*)_This + (long)8)), _Val);
			*((_PROTAM***)((sbyte*)_This + (long)8)) = *((_PROTAM***)((sbyte*)_This + (long)8)) + 1;
		}
	}

	/// <summary>
	/// Same append sequence for _APPCOEF pointers, using bbl, bbm, bbn and the construct helpers on
	/// the allocator at +16.
	/// </summary>
	internal unsafe static void azj(std.eu *_This, _APPCOEF **_Val)
	{
		if (bbl(_This, bjp(_Val)))
		{
			uint diff = (uint)((int)((sbyte*)bjp(_Val) - (sbyte*)(*((uint*)((sbyte*)_This + (long)4)))) >> 2);
			if (*((uint*)((sbyte*)_This + (long)8)) == *((uint*)((sbyte*)_This + (long)12)))
			{
				bbm(_This, (uint)1);
			}
			bbn(_This, *((_APPCOEF***)((sbyte*)_This + (long)8)), *((_APPCOEF***)((sbyte*)_This + (long)8)));
			bjq((std.mn*)((sbyte*)_This + (long)16), *((_APPCOEF***)((sbyte*)_This + (long)8)), (_APPCOEF**)(((sbyte*)(*((uint*)((sbyte*)_This + (long)4)))) + (long)diff * (long)4));
			*((_APPCOEF***)((sbyte*)_This + (long)8)) = *((_APPCOEF***)((sbyte*)_This + (long)8)) + 1;
		}
		else
		{
			if (*((uint*)((sbyte*)_This + (long)8)) == *((uint*)((sbyte*)_This + (long)12)))
			{
				bbm(_This, (uint)1);
			}
			bbn(_This, *((_APPCOEF***)((sbyte*)_This + (long)8)), *((_APPCOEF***)((sbyte*)_This + (long)8)));
			bjr((std.mn*)((sbyte*)_This + (long)16), *((_APPCOEF***)((sbyte*)_This + (long)8)), _Val);
			*((_APPCOEF***)((sbyte*)_This + (long)8)) = *((_APPCOEF***)((sbyte*)_This + (long)8)) + 1;
		}
	}

	/// <summary>
	/// Same append sequence for _VECTOR pointers in an ev container.
	/// </summary>
	internal unsafe static void azl(std.ev *_This, _VECTOR **_Val)
	{
		if (bbt(_This, bjs(_Val)))
		{
			uint diff = (uint)((int)((sbyte*)bjs(_Val) - (sbyte*)(*((uint*)((sbyte*)_This + (long)4)))) >> 2);
			if (*((uint*)((sbyte*)_This + (long)8)) == *((uint*)((sbyte*)_This + (long)12)))
			{
				bbu(_This, (uint)1);
			}
			bbv(_This, *((_VECTOR***)((sbyte*)_This + (long)8)), *((_VECTOR***)((sbyte*)_This + (long)8)));
			bjt((std.mq*)((sbyte*)_This + (long)16), *((_VECTOR***)((sbyte*)_This + (long)8)), (_VECTOR**)(((sbyte*)(*((uint*)((sbyte*)_This + (long)4)))) + (long)diff * (long)4));
			*((_VECTOR***)((sbyte*)_This + (long)8)) = *((_VECTOR***)((sbyte*)_This + (long)8)) + 1;
		}
		else
		{
			if (*((uint*)((sbyte*)_This + (long)8)) == *((uint*)((sbyte*)_This + (long)12)))
			{
				bbu(_This, (uint)1);
			}
			bbv(_This, *((_VECTOR***)((sbyte*)_This + (long)8)), *((_VECTOR***)((sbyte*)_This + (long)8)));
			bju((std.mq*)((sbyte*)_This + (long)16), *((_VECTOR***)((sbyte*)_This + (long)8)), _Val);
			*((_VECTOR***)((sbyte*)_This + (long)8)) = *((_VECTOR***)((sbyte*)_This + (long)8)) + 1;
		}
	}

	/// <summary>
	/// Same append sequence for _PARAM pointers in an ew container.
	/// </summary>
	internal unsafe static void azn(std.ew *_This, _PARAM **_Val)
	{
		if (bcb(_This, bjv(_Val)))
		{
			uint diff = (uint)((int)((sbyte*)bjv(_Val) - (sbyte*)(*((uint*)((sbyte*)_This + (long)4)))) >> 2);
			if (*((uint*)((sbyte*)_This + (long)8)) == *((uint*)((sbyte*)_This + (long)12)))
			{
				bcc(_This, (uint)1);
			}
			bcd(_This, *((_PARAM***)((sbyte*)_This + (long)8)), *((_PARAM***)((sbyte*)_This + (long)8)));
			bjw((std.mt*)((sbyte*)_This + (long)16), *((_PARAM***)((sbyte*)_This + (long)8)), (_PARAM**)(((sbyte*)(*((uint*)((sbyte*)_This + (long)4)))) + (long)diff * (long)4));
			*((_PARAM***)((sbyte*)_This + (long)8)) = *((_PARAM***)((sbyte*)_This + (long)8)) + 1;
		}
		else
		{
			if (*((uint*)((sbyte*)_This + (long)8)) == *((uint*)((sbyte*)_This + (long)12)))
			{
				bcc(_This, (uint)1);
			}
			bcd(_This, *((_PARAM***)((sbyte*)_This + (long)8)), *((_PARAM***)((sbyte*)_This + (long)8)));
			bjx((std.mt*)((sbyte*)_This + (long)16), *((_PARAM***)((sbyte*)_This + (long)8)), _Val);
			*((_PARAM***)((sbyte*)_This + (long)8)) = *((_PARAM***)((sbyte*)_This + (long)8)) + 1;
		}
	}

	/// <summary>
	/// Returns the element count of the mb member at offset 136 as an int.
	/// </summary>
	internal unsafe static int azv(fi *_This)
	{
		int result = (int)bct((mb*)((sbyte*)_This + (long)136));
		return result;
	}

	/// <summary>
	/// Looks up slot idx in the mb member. It returns the name text at offset 24 of the entry, or
	/// null when the slot or its stored pointer is null.
	/// </summary>
	internal unsafe static sbyte* azw(fi *_This, int idx)
	{
		mh** entry = bcu((mb*)((sbyte*)_This + (long)136), (uint)idx);
		sbyte* result;
		if (entry != null && *entry != null)
		{
			result = bcw(*entry);
			return result;
		}
		result = null;
		return result;
	}

	/// <summary>
	/// Returns -12 when the slot or its stored pointer is null. Otherwise it writes val into the
	/// double at offset 16 of the entry and returns 0.
	/// </summary>
	internal unsafe static int azx(fi *_This, int idx, double val)
	{
		mh** entry = bcu((mb*)((sbyte*)_This + (long)136), (uint)idx);
		int result;
		if (entry != null && *entry != null)
		{
			bcy((mj*)(*entry), val);
		}
		else
		{
			result = -12;
			return result;
		}
		result = 0;
		return result;
	}

	/// <summary>
	/// Teardown chains such as this one only cast _This down to a base view and forward until aej
	/// unregisters the iterator.
	/// </summary>
	internal unsafe static void azy(std.ls *_This)
	{
		baa((std.lt*)_This);
	}

	internal unsafe static void baa(std.lt *_This)
	{
		bar((std.mc*)_This);
	}

	internal unsafe static void bab(std.lu *_This)
	{
		bad((std.lv*)_This);
	}

	internal unsafe static void bad(std.lv *_This)
	{
		bat((std.md*)_This);
	}

	internal unsafe static void bae(std.lw *_This)
	{
		bag((std.lx*)_This);
	}

	internal unsafe static void bag(std.lx *_This)
	{
		bav((std.me*)_This);
	}

	internal unsafe static void bah(std.ly *_This)
	{
		baj((std.lz*)_This);
	}

	internal unsafe static void baj(std.lz *_This)
	{
		bax((std.mf*)_This);
	}

	internal unsafe static void bak(std.fj *_This)
	{
		bcm((std.gw*)_This);
	}

	internal unsafe static void bal(std.gx *_This)
	{
		bcp((std.hb*)_This);
	}

	internal unsafe static void bam(ih *_This)
	{
		azq((std.fc*)_This);
	}

	internal unsafe static void ban(ij *_This)
	{
		azs((std.fe*)_This);
	}

	internal unsafe static void bao(ma *_This)
	{
		bcr((std.mg*)_This);
	}

	internal unsafe static void bap(mb *_This)
	{
		bcv((std.mi*)_This);
	}

	/// <summary>
	/// Assignment that copies iterator registration state through aeh and returns the left operand.
	/// </summary>
	[SpecialName]
	internal unsafe static std.mc* baq(std.mc *_This, std.mc *_Right)
	{
		aeh((std._Iterator_base12*)_This, (std._Iterator_base12*)_Right);
		return _This;
	}

	internal unsafe static void bar(std.mc *_This)
	{
		aej((std._Iterator_base12*)_This);
	}

	[SpecialName]
	internal unsafe static std.md* bas(std.md *_This, std.md *_Right)
	{
		aeh((std._Iterator_base12*)_This, (std._Iterator_base12*)_Right);
		return _This;
	}

	internal unsafe static void bat(std.md *_This)
	{
		aej((std._Iterator_base12*)_This);
	}

	[SpecialName]
	internal unsafe static std.me* bau(std.me *_This, std.me *_Right)
	{
		aeh((std._Iterator_base12*)_This, (std._Iterator_base12*)_Right);
		return _This;
	}

	internal unsafe static void bav(std.me *_This)
	{
		aej((std._Iterator_base12*)_This);
	}

	[SpecialName]
	internal unsafe static std.mf* baw(std.mf *_This, std.mf *_Right)
	{
		aeh((std._Iterator_base12*)_This, (std._Iterator_base12*)_Right);
		return _This;
	}

	internal unsafe static void bax(std.mf *_This)
	{
		aej((std._Iterator_base12*)_This);
	}

	internal unsafe static std.fk* agl(std.fk *_This)
	{
		return _This;
	}

	/// <summary>
	/// True when _Ptr lies in [begin, last): inside the constructed elements, not the spare
	/// capacity. Both bounds are compared as unsigned.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bbd(std.et *_This, _PROTAM **_Ptr)
	{
		bool result = (ulong)((long)_Ptr) < (ulong)(*((uint*)((sbyte*)_This + (long)8))) && (ulong)(*((uint*)((sbyte*)_This + (long)4))) <= (ulong)((long)_Ptr);
		return result;
	}

	/// <summary>
	/// Subtracting from the maximum avoids overflowing size + _Count. If there is room, capacity is
	/// raised only when it is needed. Example: size 10, capacity 10, _Count 1 gives newsize 11, and
	/// bdt(11) returns 15.
	/// </summary>
	internal unsafe static void bbe(std.et *_This, uint _Count)
	{
		uint newsize = ags(_This);
		if (bdr(_This) - _Count < newsize)
		{
			bdv(_This);
		}
		else
		{
			newsize += _Count;
			if (newsize > bdp(_This))
			{
				bdo(_This, bdt(_This, newsize));
			}
		}
	}

	/// <summary>
	/// Same range test as bbd for eu containers.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bbl(std.eu *_This, _APPCOEF **_Ptr)
	{
		bool result = (ulong)((long)_Ptr) < (ulong)(*((uint*)((sbyte*)_This + (long)8))) && (ulong)(*((uint*)((sbyte*)_This + (long)4))) <= (ulong)((long)_Ptr);
		return result;
	}

	/// <summary>
	/// Growth check for eu, with the same steps as bbe.
	/// </summary>
	internal unsafe static void bbm(std.eu *_This, uint _Count)
	{
		uint newsize = agt(_This);
		if (bec(_This) - _Count < newsize)
		{
			beg(_This);
		}
		else
		{
			newsize += _Count;
			if (newsize > bea(_This))
			{
				bdz(_This, bee(_This, newsize));
			}
		}
	}

	/// <summary>
	/// Same range test for ev containers.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bbt(std.ev *_This, _VECTOR **_Ptr)
	{
		bool result = (ulong)((long)_Ptr) < (ulong)(*((uint*)((sbyte*)_This + (long)8))) && (ulong)(*((uint*)((sbyte*)_This + (long)4))) <= (ulong)((long)_Ptr);
		return result;
	}

	/// <summary>
	/// Growth check for ev.
	/// </summary>
	internal unsafe static void bbu(std.ev *_This, uint _Count)
	{
		uint newsize = agu(_This);
		if (ben(_This) - _Count < newsize)
		{
			ber(_This);
		}
		else
		{
			newsize += _Count;
			if (newsize > bel(_This))
			{
				bek(_This, bep(_This, newsize));
			}
		}
	}

	/// <summary>
	/// Same range test for ew containers.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool bcb(std.ew *_This, _PARAM **_Ptr)
	{
		bool result = (ulong)((long)_Ptr) < (ulong)(*((uint*)((sbyte*)_This + (long)8))) && (ulong)(*((uint*)((sbyte*)_This + (long)4))) <= (ulong)((long)_Ptr);
		return result;
	}

	/// <summary>
	/// Growth check for ew.
	/// </summary>
	internal unsafe static void bcc(std.ew *_This, uint _Count)
	{
		uint newsize = agv(_This);
		if (bey(_This) - _Count < newsize)
		{
			bfc(_This);
		}
		else
		{
			newsize += _Count;
			if (newsize > bew(_This))
			{
				bev(_This, bfa(_This, newsize));
			}
		}
	}

	/// <summary>
	/// When begin is non-zero, destroys [begin, last) and releases capacity counted in 44-byte
	/// elements, found by dividing the byte span by 44. All three pointers are then zeroed, so a
	/// second call does nothing.
	/// </summary>
	internal unsafe static void bce(std.fc *_This)
	{
		if (*((uint*)((sbyte*)_This + (long)4)) != 0u)
		{
			bwy((std._Container_base12*)_This);
			bfg(_This, *((uint*)((sbyte*)_This + (long)4)), *((uint*)((sbyte*)_This + (long)8)));
			bfh((std.gb*)((sbyte*)_This + (long)16), *((uint*)((sbyte*)_This + (long)4)), (uint)((int)(*((uint*)((sbyte*)_This + (long)12)) - *((uint*)((sbyte*)_This + (long)4))) / 44));
		}
		*((uint*)((sbyte*)_This + (long)4)) = 0u;
		*((uint*)((sbyte*)_This + (long)8)) = 0u;
		*((uint*)((sbyte*)_This + (long)12)) = 0u;
	}

	internal unsafe static std.gb* ahd(std.gb *_This)
	{
		return _This;
	}

	/// <summary>
	/// Same teardown with 16-byte elements (the shift right by 4). The zeroing makes repeat calls
	/// harmless.
	/// </summary>
	internal unsafe static void bch(std.fe *_This)
	{
		if (*((uint*)((sbyte*)_This + (long)4)) != 0u)
		{
			bwy((std._Container_base12*)_This);
			bfi(_This, *((uint*)((sbyte*)_This + (long)4)), *((uint*)((sbyte*)_This + (long)8)));
			bfj((std.gh*)((sbyte*)_This + (long)16), *((uint*)((sbyte*)_This + (long)4)), (uint)((int)(*((uint*)((sbyte*)_This + (long)12)) - *((uint*)((sbyte*)_This + (long)4))) >> 4));
		}
		*((uint*)((sbyte*)_This + (long)4)) = 0u;
		*((uint*)((sbyte*)_This + (long)8)) = 0u;
		*((uint*)((sbyte*)_This + (long)12)) = 0u;
	}

	internal unsafe static std.gh* ahf(std.gh *_This)
	{
		return _This;
	}

	/// <summary>
	/// Calls aqq until aqp reports the member at +20 empty, then ahp until ahn reports the object
	/// itself empty. Each step must move toward that state or the loop never ends. It then clears
	/// the members at 44, 112 and 136 and zeroes the byte flag at 160.
	/// </summary>
	internal unsafe static void bck(fi *_This)
	{
		while (!aqp((std.gx*)((sbyte*)_This + (long)20)))
		{
			aqq((std.gx*)((sbyte*)_This + (long)20));
		}
		while (!ahn((std.fj*)_This))
		{
			ahp((std.fj*)_This);
		}
		bfo((std.hb*)((sbyte*)_This + (long)44));
		bcq((ma*)((sbyte*)_This + (long)112));
		bcs((mb*)((sbyte*)_This + (long)136));
		*((sbyte*)_This + (long)160) = 0;
	}

	internal unsafe static std.fj* bcl(std.fj *_This)
	{
		bfk((std.gw*)_This);
		return _This;
	}

	internal unsafe static std.gx* bcn(std.gx *_This)
	{
		bco((std.hb*)_This);
		return _This;
	}

	internal unsafe static uint bct(mb *_This)
	{
		uint result = bga((std.mi*)_This);
		return result;
	}

	/// <summary>
	/// The entry's text is the de string stored 24 bytes in.
	/// </summary>
	internal unsafe static sbyte* bcw(mh *_This)
	{
		sbyte* result = ayz((std.de*)((sbyte*)_This + (long)24));
		return result;
	}

	/// <summary>
	/// Passes the int at +8 and the address of the double at +16 to agc, and always returns 1.
	/// </summary>
	internal unsafe static int bcx(mh *_This)
	{
		agc(*((int*)((sbyte*)_This + (long)8)), (double*)((sbyte*)_This + (long)16));
		int result = 1;
		return result;
	}

	/// <summary>
	/// Writes the same +16 slot that bcz hands to agc.
	/// </summary>
	internal unsafe static void bcy(mj *_This, double v)
	{
		*((double*)((sbyte*)_This + (long)16)) = v;
	}

	internal unsafe static int bcz(mj *_This)
	{
		agc(*((int*)((sbyte*)_This + (long)8)), (double*)((sbyte*)_This + (long)16));
		int result = 1;
		return result;
	}

	internal unsafe static void bda(std.mx *_This)
	{
		bdf((std.mz*)_This);
	}

	internal unsafe static std.mx* bdb(std.mx *_This, std.mx *_Right)
	{
		bdg((std.mz*)_This, (std.mz*)_Right);
		std.mx* result = _This;
		return result;
	}

	internal unsafe static void bdc(std.my *_This)
	{
		bdh((std.na*)_This);
	}

	internal unsafe static std.my* bdd(std.my *_This, std.my *_Right)
	{
		bdi((std.na*)_This, (std.na*)_Right);
		std.my* result = _This;
		return result;
	}

	/// <summary>
	/// Runs bdj, which releases the string at +24, then frees the object when bit 0 of _Flags is
	/// set.
	/// </summary>
	internal unsafe static void* bde(mh *_This, uint _Flags)
	{
		bdj(_This);
		if ((_Flags & 1u) != 0u)
		{
			delete(_This);
		}
		void* result = _This;
		return result;
	}

	internal unsafe static void bdf(std.mz *_This)
	{
		bdk((std.nb*)_This);
	}

	/// <summary>
	/// Copies the iterator base through bdl, then the int at +8.
	/// </summary>
	internal unsafe static std.mz* bdg(std.mz *_This, std.mz *_Right)
	{
		bdl((std.nb*)_This, (std.nb*)_Right);
		*((int*)((sbyte*)_This + (long)8)) = *((int*)((sbyte*)_Right + (long)8));
		std.mz* result = _This;
		return result;
	}

	internal unsafe static void bdh(std.na *_This)
	{
		bdm((std.nc*)_This);
	}

	/// <summary>
	/// Same two-part copy for na iterators.
	/// </summary>
	internal unsafe static std.na* bdi(std.na *_This, std.na *_Right)
	{
		bdn((std.nc*)_This, (std.nc*)_Right);
		*((int*)((sbyte*)_This + (long)8)) = *((int*)((sbyte*)_Right + (long)8));
		std.na* result = _This;
		return result;
	}

	internal unsafe static void bdj(mh *_This)
	{
		aff((std.de*)((sbyte*)_This + (long)24));
	}

	internal unsafe static void bdk(std.nb *_This)
	{
		aej((std._Iterator_base12*)_This);
	}

	internal unsafe static std.nb* bdl(std.nb *_This, std.nb *_Right)
	{
		aei((std._Iterator_base12*)_This, (std._Iterator_base12*)_Right);
		std.nb* result = _This;
		return result;
	}

	internal unsafe static void bdm(std.nc *_This)
	{
		aej((std._Iterator_base12*)_This);
	}

	internal unsafe static std.nc* bdn(std.nc *_This, std.nc *_Right)
	{
		aei((std._Iterator_base12*)_This, (std._Iterator_base12*)_Right);
		std.nc* result = _This;
		return result;
	}

	/// <summary>
	/// When _Count equals vr, ajn is called first. If ajm agrees to the size, it fills _Count bytes
	/// of _Ch from offset 0 and sets the length to _Count.
	/// </summary>
	internal unsafe static std.de* ajl(std.de *_This, uint _Count, sbyte _Ch)
	{
		if (_Count == vr)
		{
			ajn(_This);
		}
		if (ajm(_This, _Count, false))
		{
			bhd(_This, (uint)0, _Count, _Ch);
			aht(_This, _Count);
		}
		std.de* result = _This;
		return result;
	}

	/// <summary>
	/// Capacity in elements: (capacity end - begin) / 4. Both are 0 for an empty container.
	/// </summary>
	internal unsafe static uint bdp(std.et *_This)
	{
		uint result = (uint)((int)(*((uint*)((sbyte*)_This + (long)12)) - *((uint*)((sbyte*)_This + (long)4))) >> 2);
		return result;
	}

	/// <summary>
	/// Maximum element count, as reported by the allocator at +16.
	/// </summary>
	internal unsafe static uint bdr(std.et *_This)
	{
		uint result = bhh((std.mk*)((sbyte*)_This + (long)16));
		return result;
	}

	internal unsafe static void bds(std.et *_This, _PROTAM **_First, _PROTAM **_Last)
	{
		bkg(_First, _Last, (std.mk*)((sbyte*)_This + (long)16));
	}

	/// <summary>
	/// Grows by half. If adding old/2 would pass the maximum the base becomes 0, and the result is
	/// never below _Count. Example: old 10 gives 15; old 0 gives 0, so _Count is returned.
	/// </summary>
	internal unsafe static uint bdt(std.et *_This, uint _Count)
	{
		uint oldsize = bdp(_This);
		int num;
		if (bdr(_This) - oldsize / 2u < oldsize)
		{
			num = 0;
		}
		else
		{
			num = (int)(oldsize + oldsize / 2u);
		}
		uint size = (uint)num;
		if (size < _Count)
		{
			size = _Count;
		}
		uint result = size;
		return result;
	}

	/// <summary>
	/// Destroys and deallocates the pointer array when begin is non-zero, then zeroes begin, last
	/// and capacity end.
	/// </summary>
	internal unsafe static void bdu(std.et *_This)
	{
		if (*((uint*)((sbyte*)_This + (long)4)) != 0u)
		{
			bwy((std._Container_base12*)_This);
			bds(_This, *((_PROTAM***)((sbyte*)_This + (long)4)), *((_PROTAM***)((sbyte*)_This + (long)8)));
			bhf((std.mk*)((sbyte*)_This + (long)16), *((uint*)((sbyte*)_This + (long)4)), (uint)((int)(*((uint*)((sbyte*)_This + (long)12)) - *((uint*)((sbyte*)_This + (long)4))) >> 2));
		}
		*((uint*)((sbyte*)_This + (long)4)) = 0u;
		*((uint*)((sbyte*)_This + (long)8)) = 0u;
		*((uint*)((sbyte*)_This + (long)12)) = 0u;
	}

	internal unsafe static std.mk* bdy(std.mk *_This)
	{
		return _This;
	}

	/// <summary>
	/// Returns _This without copying anything from _Right.
	/// </summary>
	[SpecialName]
	internal unsafe static std.mk* bdy(std.mk *_This, std.mk *_Right)
	{
		return _This;
	}

	internal unsafe static uint bea(std.eu *_This)
	{
		uint result = (uint)((int)(*((uint*)((sbyte*)_This + (long)12)) - *((uint*)((sbyte*)_This + (long)4))) >> 2);
		return result;
	}

	internal unsafe static uint bec(std.eu *_This)
	{
		uint result = bhk((std.mn*)((sbyte*)_This + (long)16));
		return result;
	}

	internal unsafe static void bed(std.eu *_This, _APPCOEF **_First, _APPCOEF **_Last)
	{
		bkj(_First, _Last, (std.mn*)((sbyte*)_This + (long)16));
	}

	/// <summary>
	/// Same 1.5x growth rule as bdt, applied to the eu container.
	/// </summary>
	internal unsafe static uint bee(std.eu *_This, uint _Count)
	{
		uint oldsize = bea(_This);
		int num;
		if (bec(_This) - oldsize / 2u < oldsize)
		{
			num = 0;
		}
		else
		{
			num = (int)(oldsize + oldsize / 2u);
		}
		uint size = (uint)num;
		if (size < _Count)
		{
			size = _Count;
		}
		uint result = size;
		return result;
	}
}
