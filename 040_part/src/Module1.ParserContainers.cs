/*
 * Provides the container plumbing for the expression parser: growable arrays of 44-byte function
 * nodes, 16-byte operator nodes and 4-byte pointers, plus node initializers and lookups. Each
 * array keeps its begin pointer at offset 4, its end pointer at 8, its capacity end at 12 and its
 * allocator at offset 16. PushBack checks for room, calls ReserveAdditional, which asks GrowTo for
 * a new capacity, and then constructs the element at the end pointer and advances it.
 * FindOperator, FindFunction and MarkUnaryOperators read these arrays to resolve names and to
 * rewrite the parser's token list in place.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using std;

internal partial class Module1
{
	/// <summary>
	/// Picks the pointer-copy overload through the tag that PointerCategory returns, so the copy
	/// becomes one memmove of the whole range.
	/// </summary>
	internal static unsafe mh** CopyPointers(mh** first, mh** last, mh** dest)
	{
		_Scalar_ptr_iterator_tag tag = PointerCategory(first, dest);
		mh** result;
		result = CopyPointers(first, last, dest, tag);
		return result;
	}

	/// <summary>
	/// Chooses the overload by tag; for the mh** element type the tagged overload has an empty
	/// body, so this call releases nothing.
	/// </summary>
	internal static unsafe void DestroyRange(mh** first, mh** last, np* allocator)
	{
		_Scalar_ptr_iterator_tag tag = PointerCategory(first, last);
		DestroyRange(first, last, allocator, tag);
	}

	/// <summary>
	/// Hands the string member at offset 12 of the function node to aff, the same slot that
	/// InitFunctionNode fills through AssignString.
	/// </summary>
	internal static unsafe void DestroyFunctionNode(dv* node)
	{
		aff((de*)((byte*)node + 12));
	}

	/// <summary>
	/// These four overloads ignore the allocator argument and pass only the destination and source
	/// slots to a per-type helper.
	/// </summary>
	internal static unsafe void AllocatorConstruct(mk* allocator, _PROTAM** ptr, _PROTAM** value)
	{
		boa(ptr, value);
	}

	internal static unsafe void AllocatorConstruct(mn* allocator, _APPCOEF** ptr, _APPCOEF** value)
	{
		bob(ptr, value);
	}

	internal static unsafe void AllocatorConstruct(mq* allocator, _VECTOR** ptr, _VECTOR** value)
	{
		boc(ptr, value);
	}

	internal static unsafe void AllocatorConstruct(mt* allocator, _PARAM** ptr, _PARAM** value)
	{
		bod(ptr, value);
	}

	/// <summary>
	/// Appends one 44-byte element. Storage is reserved before construction, and the end pointer is
	/// advanced by 44 only after the element has been built.
	/// </summary>
	internal static unsafe void PushBack(fc* vector, dv* value)
	{
		// If the value lives inside this array, ReserveAdditional may move the storage and leave
		// the value's address pointing at freed memory, so the code remembers the value's index
		// and finds it again after any growth.
		if (IsInside(vector, AddressOf(value)))
		{
			// Turns the address into an element index, for example begin 0x1000 and value 0x1058
			// give (0x58)/44 = 2.
			uint index = (uint)(((int)AddressOf(value) - *(int*)((byte*)vector + 4)) / 44);
			// The array is full when the end pointer equals the capacity end, and only then is one
			// more slot reserved.
			if (*(int*)((byte*)vector + 8) == *(int*)((byte*)vector + 12))
			{
				ReserveAdditional(vector, 1u);
			}
			bly(vector, *(int*)((byte*)vector + 8), *(int*)((byte*)vector + 8));
			// Reads the source again from the current begin plus index*44, so a reallocation done
			// just above is taken into account, and then copy-constructs it at the end slot.
			ConstructCopy((gb*)((byte*)vector + 16), (dv*)*(int*)((byte*)vector + 8), (dv*)(*(int*)((byte*)vector + 4) + (int)(index * 44u)));
			*(int*)((byte*)vector + 8) = *(int*)((byte*)vector + 8) + 44;
			// Returns here so the aliased value is not also appended by the move path below.
			return;
		}
		if (*(int*)((byte*)vector + 8) == *(int*)((byte*)vector + 12))
		{
			ReserveAdditional(vector, 1u);
		}
		bly(vector, *(int*)((byte*)vector + 8), *(int*)((byte*)vector + 8));
		// A value outside the array cannot be moved by the growth step, so it is move-constructed
		// straight into the end slot.
		ConstructMove((gb*)((byte*)vector + 16), (dv*)*(int*)((byte*)vector + 8), value);
		*(int*)((byte*)vector + 8) = *(int*)((byte*)vector + 8) + 44;
	}

	/// <summary>
	/// Same append as the 44-byte overload, but for 16-byte elements, so the index uses a shift by
	/// 4 and the end pointer advances by 16.
	/// </summary>
	internal static unsafe void PushBack(fe* vector, gz* value)
	{
		if (IsInside(vector, AddressOf(value)))
		{
			// Shifting the byte distance right by 4 divides it by the 16-byte element size, for
			// example a distance of 48 gives index 3.
			uint index = (uint)(((int)AddressOf(value) - *(int*)((byte*)vector + 4)) >> 4);
			if (*(int*)((byte*)vector + 8) == *(int*)((byte*)vector + 12))
			{
				ReserveAdditional(vector, 1u);
			}
			bmb(vector, *(int*)((byte*)vector + 8), *(int*)((byte*)vector + 8));
			// Copies from the element found again by its index after possible growth, never from
			// the address captured before the reserve.
			ConstructCopy((gh*)((byte*)vector + 16), (gz*)*(int*)((byte*)vector + 8), (gz*)(*(int*)((byte*)vector + 4) + (int)(index * 16u)));
			*(int*)((byte*)vector + 8) = *(int*)((byte*)vector + 8) + 16;
			return;
		}
		if (*(int*)((byte*)vector + 8) == *(int*)((byte*)vector + 12))
		{
			ReserveAdditional(vector, 1u);
		}
		bmb(vector, *(int*)((byte*)vector + 8), *(int*)((byte*)vector + 8));
		ConstructMove((gh*)((byte*)vector + 16), (gz*)*(int*)((byte*)vector + 8), value);
		*(int*)((byte*)vector + 8) = *(int*)((byte*)vector + 8) + 16;
	}

	/// <summary>
	/// Both Count overloads reinterpret the list pointer and return what the shared helper reports.
	/// </summary>
	internal static unsafe uint Count(fj* list)
	{
		uint result;
		result = akj((gw*)list);
		return result;
	}

	internal static unsafe uint Count(gx* list)
	{
		uint result;
		result = amr((hb*)list);
		return result;
	}

	/// <summary>
	/// Forwards to the pointer-array PushBack, treating the list as that array type.
	/// </summary>
	internal static unsafe void PushBack(gx* list, fh** value)
	{
		PushBack((hb*)list, value);
	}

	/// <summary>
	/// The name goes into the string member at offset 12 and the remark into the byte at offset 5,
	/// the same remark byte that SetRemark writes for other nodes.
	/// </summary>
	internal static unsafe void InitFunctionNode(dv* node, sbyte* name, byte remark)
	{
		AssignString((de*)((byte*)node + 12), name);
		*(byte*)((byte*)node + 5) = remark;
	}

	/// <summary>
	/// Operator nodes keep a single-character name at offset 12, the byte HasName later compares.
	/// </summary>
	internal static unsafe void InitOperatorNode(gz* node, sbyte name, byte remark)
	{
		*(sbyte*)((byte*)node + 12) = name;
		*(byte*)((byte*)node + 5) = remark;
	}

	internal static unsafe de* AssignString(de* text, sbyte* value)
	{
		de* result;
		result = ajl(text, value);
		return result;
	}

	/// <summary>
	/// True only for addresses in the half-open range from begin up to, but not including, end, so
	/// an address equal to end counts as outside.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsInside(fc* vector, dv* ptr)
	{
		return (nuint)ptr < (uint)(*(int*)((byte*)vector + 8)) && (uint)(*(int*)((byte*)vector + 4)) <= (nuint)ptr;
	}

	/// <summary>
	/// Makes room for count more elements when size+count exceeds capacity. The check is written as
	/// MaxSize - count &gt;= size so the sum can never wrap around.
	/// </summary>
	internal static unsafe void ReserveAdditional(fc* vector, uint count)
	{
		uint size = Size(vector);
		// When count alone exceeds MaxSize the unsigned subtraction wraps to a large value and
		// passes this check, and size+count may then wrap as well.
		if (MaxSize(vector) - count >= size)
		{
			size += count;
			if (size > Capacity(vector))
			{
				// Reallocates to the capacity GrowTo suggests; nothing happens when the current
				// capacity is already big enough.
				bmg(vector, GrowTo(vector, size));
				return;
			}
		}
		else
		{
			// Reached when size+count would exceed MaxSize; no reallocation is attempted on this
			// path.
			bml(vector);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsInside(fe* vector, gz* ptr)
	{
		return (nuint)ptr < (uint)(*(int*)((byte*)vector + 8)) && (uint)(*(int*)((byte*)vector + 4)) <= (nuint)ptr;
	}

	/// <summary>
	/// Same reserve logic as the 44-byte array, applied to the 16-byte operator array.
	/// </summary>
	internal static unsafe void ReserveAdditional(fe* vector, uint count)
	{
		uint size = Size(vector);
		if (MaxSize(vector) - count >= size)
		{
			size += count;
			if (size > Capacity(vector))
			{
				bmm(vector, GrowTo(vector, size));
				return;
			}
		}
		else
		{
			bmr(vector);
		}
	}

	/// <summary>
	/// Appends a 4-byte pointer. It uses ako as the inside test, akp to reserve and akq before
	/// construction, and keeps the same index step for a value that points into the array itself.
	/// </summary>
	internal static unsafe void PushBack(hb* vector, fh** value)
	{
		if (ako(vector, bke(value)))
		{
			// Shifting right by 2 divides by the 4-byte slot size, for example a distance of 12
			// bytes gives index 3.
			uint index = (uint)(((int)bke(value) - *(int*)((byte*)vector + 4)) >> 2);
			if (*(int*)((byte*)vector + 8) == *(int*)((byte*)vector + 12))
			{
				akp(vector, 1u);
			}
			akq(vector, *(int*)((byte*)vector + 8), *(int*)((byte*)vector + 8));
			ConstructCopy((ia*)((byte*)vector + 16), (fh**)*(int*)((byte*)vector + 8), (fh**)(*(int*)((byte*)vector + 4) + (int)(index * 4u)));
			*(int*)((byte*)vector + 8) = *(int*)((byte*)vector + 8) + 4;
			return;
		}
		if (*(int*)((byte*)vector + 8) == *(int*)((byte*)vector + 12))
		{
			akp(vector, 1u);
		}
		akq(vector, *(int*)((byte*)vector + 8), *(int*)((byte*)vector + 8));
		ConstructMove((ia*)((byte*)vector + 16), (fh**)*(int*)((byte*)vector + 8), value);
		*(int*)((byte*)vector + 8) = *(int*)((byte*)vector + 8) + 4;
	}

	/// <summary>
	/// The allocator has no state of its own, so construction and copy construction return the
	/// object unchanged and ignore the source.
	/// </summary>
	internal static unsafe nm* InitAllocator(nm* allocator)
	{
		return allocator;
	}

	[SpecialName]
	internal static unsafe nm* InitAllocator(nm* allocator, nm* other)
	{
		return allocator;
	}

	internal static unsafe np* InitAllocator(np* allocator)
	{
		return allocator;
	}

	[SpecialName]
	internal static unsafe np* InitAllocator(np* allocator, np* other)
	{
		return allocator;
	}

	/// <summary>
	/// Counts elements as byte distance divided by the 44-byte element size: capacity uses the
	/// capacity end, size uses the end pointer.
	/// </summary>
	internal static unsafe uint Capacity(fc* vector)
	{
		return (uint)((*(int*)((byte*)vector + 12) - (*(int*)((byte*)vector + 4))) / 44);
	}

	internal static unsafe uint Size(fc* vector)
	{
		return (uint)((*(int*)((byte*)vector + 8) - (*(int*)((byte*)vector + 4))) / 44);
	}

	internal static unsafe uint MaxSize(fc* vector)
	{
		uint result;
		result = MaxSize((gb*)((byte*)vector + 16));
		return result;
	}

	/// <summary>
	/// Grows by half again, for example capacity 10 gives 15. If that would pass MaxSize it falls
	/// back to 0, and the requested count wins whenever it is larger, for example a capacity of 10
	/// and a count of 16 give 16.
	/// </summary>
	internal static unsafe uint GrowTo(fc* vector, uint count)
	{
		uint capacity = Capacity(vector);
		int grown;
		// The test is written as MaxSize - capacity/2 >= capacity so that capacity*1.5 is never
		// computed past the limit.
		if (MaxSize(vector) - (capacity >> 1) >= capacity)
		{
			grown = (int)(capacity + (capacity >> 1));
		}
		else
		{
			grown = 0;
		}
		capacity = (uint)grown;
		if (capacity < count)
		{
			capacity = count;
		}
		return capacity;
	}

	/// <summary>
	/// For 16-byte elements the byte distance is shifted right by 4 instead of divided.
	/// </summary>
	internal static unsafe uint Capacity(fe* vector)
	{
		return (uint)(*(int*)((byte*)vector + 12) - (*(int*)((byte*)vector + 4)) >> 4);
	}

	internal static unsafe uint Size(fe* vector)
	{
		return (uint)(*(int*)((byte*)vector + 8) - (*(int*)((byte*)vector + 4)) >> 4);
	}

	internal static unsafe uint MaxSize(fe* vector)
	{
		uint result;
		result = MaxSize((gh*)((byte*)vector + 16));
		return result;
	}

	internal static unsafe uint GrowTo(fe* vector, uint count)
	{
		uint capacity = Capacity(vector);
		int grown;
		if (MaxSize(vector) - (capacity >> 1) >= capacity)
		{
			grown = (int)(capacity + (capacity >> 1));
		}
		else
		{
			grown = 0;
		}
		capacity = (uint)grown;
		if (capacity < count)
		{
			capacity = count;
		}
		return capacity;
	}

	/// <summary>
	/// Takes its storage from boo; the allocator argument is ignored, and count is the number of
	/// elements, not bytes.
	/// </summary>
	internal static unsafe dv* Allocate(gb* allocator, uint count)
	{
		dv* result;
		result = boo(count, null);
		return result;
	}

	/// <summary>
	/// The constant is non-zero, so the branch always returns it; the fallback of 1 is never taken.
	/// </summary>
	internal static unsafe uint MaxSize(gb* allocator)
	{
		uint max_size = 97612893u;
		uint num;
		if (max_size > 0u)
		{
			num = max_size;
		}
		else
		{
			num = 1u;
		}
		return num;
	}

	internal static unsafe gz* Allocate(gh* allocator, uint count)
	{
		gz* result;
		result = bop(count, null);
		return result;
	}

	/// <summary>
	/// Limit for 16-byte elements; as above, the non-zero constant is always the result.
	/// </summary>
	internal static unsafe uint MaxSize(gh* allocator)
	{
		uint max_size = 268435455u;
		uint num;
		if (max_size > 0u)
		{
			num = max_size;
		}
		else
		{
			num = 1u;
		}
		return num;
	}

	/// <summary>
	/// Scans the operator array in order and returns the first element whose one-character name
	/// matches, or null if none does.
	/// </summary>
	internal static unsafe gz* FindOperator(ij* operators, sbyte name)
	{
		for (uint index = 0u; index < Size((fe*)operators); index += 1u)
		{
			// HasName tests the candidate, and the match is fetched again by index before it is
			// returned.
			gz* candidate = bou((fe*)operators, index);
			if (HasName(candidate, name))
			{
				return bou((fe*)operators, index);
			}
		}
		return null;
	}

	/// <summary>
	/// Rewrites tokens in place in the token array at offset 44 of the parser, replacing a matching
	/// token with the operator named 33 from the table at offset 88.
	/// </summary>
	internal static unsafe void MarkUnaryOperators(fi* parser)
	{
		hb* tokens = (hb*)((byte*)parser + 44);
		// The count is taken once before the loop; replacing a token does not change the array's
		// length.
		uint count = amr(tokens);
		for (uint index = 0u; index < count; index += 1u)
		{
			int token = *(int*)At(tokens, index);
			// Only tokens for which ahm gives 3 and aqm gives 2 are candidates for replacement.
			if (ahm(token) == 3 && aqm(token) == 2)
			{
				// A candidate is replaced when it is the first token, or when the token before it
				// also gives 3 from ahm but something other than 7 from aqm. Because index==0 is
				// tested first, At is never asked for position -1.
				if (index == 0u || (ahm(*(int*)At(tokens, index - 1u)) == 3 && aqm(*(int*)At(tokens, index - 1u)) != 7))
				{
					*(int*)At(tokens, index) = (int)FindOperator((ij*)((byte*)parser + 88), 33);
				}
			}
		}
	}

	/// <summary>
	/// These identity functions hand back their argument unchanged for every pointer type.
	/// </summary>
	internal static unsafe _PROTAM** Unchecked(_PROTAM** value)
	{
		return value;
	}

	internal static unsafe _PROTAM** Rechecked(_PROTAM** value)
	{
		return value;
	}

	internal static unsafe _APPCOEF** Unchecked(_APPCOEF** value)
	{
		return value;
	}

	internal static unsafe _APPCOEF** Rechecked(_APPCOEF** value)
	{
		return value;
	}

	internal static unsafe _VECTOR** Unchecked(_VECTOR** value)
	{
		return value;
	}

	internal static unsafe _VECTOR** Rechecked(_VECTOR** value)
	{
		return value;
	}

	internal static unsafe _PARAM** Unchecked(_PARAM** value)
	{
		return value;
	}

	internal static unsafe _PARAM** Rechecked(_PARAM** value)
	{
		return value;
	}

	/// <summary>
	/// Returns an empty tag; the value carries nothing, and only its type decides which copy and
	/// destroy overloads run.
	/// </summary>
	internal static unsafe _Scalar_ptr_iterator_tag PointerCategory(_PROTAM** first, _PROTAM** second)
	{
		return new _Scalar_ptr_iterator_tag();
	}

	/// <summary>
	/// Copies the pointers as raw bytes, for example 3 elements are 12 bytes, and returns dest+3.
	/// memmove keeps the result correct even when source and destination overlap.
	/// </summary>
	internal static unsafe _PROTAM** CopyPointers(_PROTAM** first, _PROTAM** last, _PROTAM** dest, _Scalar_ptr_iterator_tag tag)
	{
		int count = (int)((byte*)last - (byte*)first >> 2);
		memmove(dest, first, (uint)(count * 4));
		return (_PROTAM**)((byte*)dest + count * 4);
	}

	internal static unsafe _Scalar_ptr_iterator_tag PointerCategory(_APPCOEF** first, _APPCOEF** second)
	{
		return new _Scalar_ptr_iterator_tag();
	}

	internal static unsafe _APPCOEF** CopyPointers(_APPCOEF** first, _APPCOEF** last, _APPCOEF** dest, _Scalar_ptr_iterator_tag tag)
	{
		int count = (int)((byte*)last - (byte*)first >> 2);
		memmove(dest, first, (uint)(count * 4));
		return (_APPCOEF**)((byte*)dest + count * 4);
	}

	internal static unsafe _Scalar_ptr_iterator_tag PointerCategory(_VECTOR** first, _VECTOR** second)
	{
		return new _Scalar_ptr_iterator_tag();
	}

	internal static unsafe _VECTOR** CopyPointers(_VECTOR** first, _VECTOR** last, _VECTOR** dest, _Scalar_ptr_iterator_tag tag)
	{
		int count = (int)((byte*)last - (byte*)first >> 2);
		memmove(dest, first, (uint)(count * 4));
		return (_VECTOR**)((byte*)dest + count * 4);
	}

	internal static unsafe _Scalar_ptr_iterator_tag PointerCategory(_PARAM** first, _PARAM** second)
	{
		return new _Scalar_ptr_iterator_tag();
	}

	internal static unsafe _PARAM** CopyPointers(_PARAM** first, _PARAM** last, _PARAM** dest, _Scalar_ptr_iterator_tag tag)
	{
		int count = (int)((byte*)last - (byte*)first >> 2);
		memmove(dest, first, (uint)(count * 4));
		return (_PARAM**)((byte*)dest + count * 4);
	}

	/// <summary>
	/// Builds the tag from first and dest, then passes it to bqq along with a typed null from
	/// ValueTypeOf.
	/// </summary>
	internal static unsafe _PROTAM** UninitializedCopy(_PROTAM** first, _PROTAM** last, _PROTAM** dest, mk* allocator)
	{
		_Scalar_ptr_iterator_tag tag = PointerCategory(first, dest);
		_PROTAM** result;
		result = bqq(first, last, dest, allocator, ValueTypeOf(first), tag);
		return result;
	}

	/// <summary>
	/// Pointer elements have nothing to tear down, so the scalar-tag destroy overloads do nothing.
	/// </summary>
	internal static unsafe void DestroyRange(_PROTAM** first, _PROTAM** last, mk* allocator, _Scalar_ptr_iterator_tag tag)
	{
	}

	internal static unsafe _APPCOEF** UninitializedCopy(_APPCOEF** first, _APPCOEF** last, _APPCOEF** dest, mn* allocator)
	{
		_Scalar_ptr_iterator_tag tag = PointerCategory(first, dest);
		_APPCOEF** result;
		result = bqs(first, last, dest, allocator, ValueTypeOf(first), tag);
		return result;
	}

	internal static unsafe void DestroyRange(_APPCOEF** first, _APPCOEF** last, mn* allocator, _Scalar_ptr_iterator_tag tag)
	{
	}

	internal static unsafe _VECTOR** UninitializedCopy(_VECTOR** first, _VECTOR** last, _VECTOR** dest, mq* allocator)
	{
		_Scalar_ptr_iterator_tag tag = PointerCategory(first, dest);
		_VECTOR** result;
		result = bqu(first, last, dest, allocator, ValueTypeOf(first), tag);
		return result;
	}

	internal static unsafe void DestroyRange(_VECTOR** first, _VECTOR** last, mq* allocator, _Scalar_ptr_iterator_tag tag)
	{
	}

	internal static unsafe _PARAM** UninitializedCopy(_PARAM** first, _PARAM** last, _PARAM** dest, mt* allocator)
	{
		_Scalar_ptr_iterator_tag tag = PointerCategory(first, dest);
		_PARAM** result;
		result = bqw(first, last, dest, allocator, ValueTypeOf(first), tag);
		return result;
	}

	internal static unsafe void DestroyRange(_PARAM** first, _PARAM** last, mt* allocator, _Scalar_ptr_iterator_tag tag)
	{
	}

	/// <summary>
	/// 44-byte and 16-byte nodes get the non-scalar tag, so their ranges are destroyed one element
	/// at a time.
	/// </summary>
	internal static unsafe _Nonscalar_ptr_iterator_tag PointerCategory(dv* first, dv* second)
	{
		return new _Nonscalar_ptr_iterator_tag();
	}

	/// <summary>
	/// Destroys each element from first up to, but not including, last in steps of 44 bytes. If
	/// first equals last it does nothing, and a range that is not a multiple of 44 would never
	/// reach last.
	/// </summary>
	internal static unsafe void DestroyRange(dv* first, dv* last, gb* allocator, _Nonscalar_ptr_iterator_tag tag)
	{
		while (first != last)
		{
			Destroy(allocator, first);
			first = (dv*)((byte*)first + 44);
		}
	}

	internal static unsafe _Nonscalar_ptr_iterator_tag PointerCategory(gz* first, gz* second)
	{
		return new _Nonscalar_ptr_iterator_tag();
	}

	/// <summary>
	/// Same walk as above for 16-byte elements.
	/// </summary>
	internal static unsafe void DestroyRange(gz* first, gz* last, gh* allocator, _Nonscalar_ptr_iterator_tag tag)
	{
		while (first != last)
		{
			Destroy(allocator, first);
			first = (gz*)((byte*)first + 16);
		}
	}

	internal static unsafe fh** CopyPointers(fh** first, fh** last, fh** dest, _Scalar_ptr_iterator_tag tag)
	{
		int count = (int)((byte*)last - (byte*)first >> 2);
		memmove(dest, first, (uint)(count * 4));
		return (fh**)((byte*)dest + count * 4);
	}

	/// <summary>
	/// The value type and tag only pick this overload; the work is the plain loop in FillPointers.
	/// </summary>
	internal static unsafe void UninitializedFill(fh** first, uint count, fh** value, ia* allocator, fh** valueType, _Scalar_ptr_iterator_tag tag)
	{
		FillPointers(first, count, value);
	}

	internal static unsafe _Scalar_ptr_iterator_tag PointerCategory(mj** first, mj** second)
	{
		return new _Scalar_ptr_iterator_tag();
	}

	internal static unsafe mj** CopyPointers(mj** first, mj** last, mj** dest, _Scalar_ptr_iterator_tag tag)
	{
		int count = (int)((byte*)last - (byte*)first >> 2);
		memmove(dest, first, (uint)(count * 4));
		return (mj**)((byte*)dest + count * 4);
	}

	internal static unsafe void DestroyRange(mj** first, mj** last, nm* allocator, _Scalar_ptr_iterator_tag tag)
	{
	}

	internal static unsafe _Scalar_ptr_iterator_tag PointerCategory(mh** first, mh** second)
	{
		return new _Scalar_ptr_iterator_tag();
	}

	internal static unsafe mh** CopyPointers(mh** first, mh** last, mh** dest, _Scalar_ptr_iterator_tag tag)
	{
		int count = (int)((byte*)last - (byte*)first >> 2);
		memmove(dest, first, (uint)(count * 4));
		return (mh**)((byte*)dest + count * 4);
	}

	internal static unsafe void DestroyRange(mh** first, mh** last, np* allocator, _Scalar_ptr_iterator_tag tag)
	{
	}

	/// <summary>
	/// Returns the pointer as given; PushBack uses it for its inside test and index math.
	/// </summary>
	internal static unsafe dv* AddressOf(dv* value)
	{
		return value;
	}

	/// <summary>
	/// Copy construction gets the source through bra first, and move construction gets it through
	/// brc and then places it with AllocatorConstruct.
	/// </summary>
	internal static unsafe void ConstructCopy(gb* allocator, dv* dest, dv* source)
	{
		brb(allocator, dest, bra(source));
	}

	internal static unsafe void ConstructMove(gb* allocator, dv* dest, dv* source)
	{
		AllocatorConstruct(allocator, dest, brc(source));
	}

	internal static unsafe gz* AddressOf(gz* value)
	{
		return value;
	}

	internal static unsafe void ConstructCopy(gh* allocator, gz* dest, gz* source)
	{
		bre(allocator, dest, brd(source));
	}

	internal static unsafe void ConstructMove(gh* allocator, gz* dest, gz* source)
	{
		AllocatorConstruct(allocator, dest, brf(source));
	}

	internal static unsafe void ConstructCopy(ia* allocator, fh** dest, fh** source)
	{
		brh(allocator, dest, brg(source));
	}

	internal static unsafe void ConstructMove(ia* allocator, fh** dest, fh** source)
	{
		AllocatorConstruct(allocator, dest, bri(source));
	}

	/// <summary>
	/// Passes the range and the destination to brj with the array's own allocator at offset 16,
	/// returning whatever brj returns.
	/// </summary>
	internal static unsafe dv* MoveToUninitialized(fc* vector, dv* first, dv* last, dv* ptr)
	{
		dv* result;
		result = brj(first, last, ptr, (gb*)((byte*)vector + 16));
		return result;
	}

	internal static unsafe gz* MoveToUninitialized(fe* vector, gz* first, gz* last, gz* ptr)
	{
		gz* result;
		result = brk(first, last, ptr, (gh*)((byte*)vector + 16));
		return result;
	}

	/// <summary>
	/// Copies an iterator layer by layer: the hr base is copied through aei, then the hm level
	/// copies its extra int at offset 8, and hh adds nothing more.
	/// </summary>
	internal static unsafe hh* CopyIterator(hh* target, hh* source)
	{
		CopyIterator((hm*)target, (hm*)source);
		return target;
	}

	internal static unsafe hm* CopyIterator(hm* target, hm* source)
	{
		CopyIterator((hr*)target, (hr*)source);
		*(int*)((byte*)target + 8) = *(int*)((byte*)source + 8);
		return target;
	}

	internal static unsafe hr* CopyIterator(hr* target, hr* source)
	{
		aei((_Iterator_base12*)target, (_Iterator_base12*)source);
		return target;
	}

	internal static unsafe void AllocatorConstruct(gb* allocator, dv* ptr, dv* value)
	{
		brl(ptr, value);
	}

	internal static unsafe void AllocatorConstruct(gh* allocator, gz* ptr, gz* value)
	{
		brm(ptr, value);
	}

	/// <summary>
	/// Bounds-checked element access. When position is not below the count from amr it calls bpf,
	/// and the address begin + position*4 is still returned after that call.
	/// </summary>
	internal static unsafe fh** At(hb* vector, uint position)
	{
		if (amr(vector) <= position)
		{
			bpf(vector);
		}
		return (fh**)(*(int*)((byte*)vector + 4) + (int)(position * 4u));
	}

	internal static unsafe void AllocatorConstruct(ia* allocator, fh** ptr, fh** value)
	{
		bro(ptr, value);
	}

	/// <summary>
	/// The remark byte goes through SetRemark, and the numeric value is stored as a double at
	/// offset 16.
	/// </summary>
	internal static unsafe void InitNumberNode(mj* node, double value, byte remark)
	{
		SetRemark((fh*)node, remark);
		*(double*)((byte*)node + 16) = value;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasName(gz* node, sbyte name)
	{
		return *(sbyte*)((byte*)node + 12) == name;
	}

	/// <summary>
	/// Both iterator helpers work on the hm view of the iterator and return the same pointer so
	/// calls can be chained.
	/// </summary>
	internal static unsafe hh* InitIterator(hh* iterator)
	{
		alk((hm*)iterator);
		return iterator;
	}

	/// <summary>
	/// Pointer append for this array type, with bis called before construction. Construction uses
	/// brq when the value points into the array and brr otherwise, and the end advances by one
	/// 4-byte slot.
	/// </summary>
	internal static unsafe void PushBack(mg* vector, mj** value)
	{
		if (IsInside(vector, brp(value)))
		{
			uint index = (uint)(((int)brp(value) - *(int*)((byte*)vector + 4)) >> 2);
			if (*(int*)((byte*)vector + 8) == *(int*)((byte*)vector + 12))
			{
				ReserveAdditional(vector, 1u);
			}
			bis(vector, *(int*)((byte*)vector + 8), *(int*)((byte*)vector + 8));
			brq((nm*)((byte*)vector + 16), *(int*)((byte*)vector + 8), *(int*)((byte*)vector + 4) + (int)(index * 4u));
			*(int*)((byte*)vector + 8) = *(int*)((byte*)vector + 8) + 4;
			return;
		}
		if (*(int*)((byte*)vector + 8) == *(int*)((byte*)vector + 12))
		{
			ReserveAdditional(vector, 1u);
		}
		bis(vector, *(int*)((byte*)vector + 8), *(int*)((byte*)vector + 8));
		brr((nm*)((byte*)vector + 16), *(int*)((byte*)vector + 8), value);
		*(int*)((byte*)vector + 8) = *(int*)((byte*)vector + 8) + 4;
	}

	/// <summary>
	/// Reads the first 4-byte slot that bpm returns for the variable array and uses it as the first
	/// variable's address.
	/// </summary>
	internal static unsafe mh* GetFirstVariable(mb* variables)
	{
		mh* result;
		result = (mh*)*(int*)bpm((mi*)variables);
		return result;
	}

	/// <summary>
	/// The remark byte sits at offset 5 in every node kind here, and SetKind writes the kind byte
	/// at offset 4.
	/// </summary>
	internal static unsafe void SetRemark(fh* node, byte remark)
	{
		*(byte*)((byte*)node + 5) = remark;
	}

	internal static unsafe hh* ResetIterator(hh* iterator)
	{
		bpp((hm*)iterator);
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsInside(mg* vector, mj** ptr)
	{
		return (nuint)ptr < (uint)(*(int*)((byte*)vector + 8)) && (uint)(*(int*)((byte*)vector + 4)) <= (nuint)ptr;
	}

	/// <summary>
	/// Same overflow-safe reserve rule as the other arrays, with bpq doing the reallocation and bpv
	/// handling the over-limit case.
	/// </summary>
	internal static unsafe void ReserveAdditional(mg* vector, uint count)
	{
		uint size = Size(vector);
		if (MaxSize(vector) - count >= size)
		{
			size += count;
			if (size > Capacity(vector))
			{
				bpq(vector, GrowTo(vector, size));
				return;
			}
		}
		else
		{
			bpv(vector);
		}
	}

	/// <summary>
	/// SetKind runs first; InitNumberNode writes only the remark and the double, so the kind value
	/// 2 stays. The name string follows at offset 24, after the double at 16.
	/// </summary>
	internal static unsafe void InitVariableNode(mh* node, sbyte* name, double value, byte remark)
	{
		SetKind((fh*)node, 2);
		InitNumberNode((mj*)node, value, remark);
		AssignString((de*)((byte*)node + 24), name);
	}

	internal static unsafe uint Capacity(mg* vector)
	{
		return (uint)(*(int*)((byte*)vector + 12) - (*(int*)((byte*)vector + 4)) >> 2);
	}

	internal static unsafe uint Size(mg* vector)
	{
		return (uint)(*(int*)((byte*)vector + 8) - (*(int*)((byte*)vector + 4)) >> 2);
	}

	internal static unsafe uint MaxSize(mg* vector)
	{
		uint result;
		result = MaxSize((nm*)((byte*)vector + 16));
		return result;
	}

	/// <summary>
	/// Same 1.5x growth with fallback to the requested count, for example capacity 4 gives 6, and a
	/// count of 9 gives 9.
	/// </summary>
	internal static unsafe uint GrowTo(mg* vector, uint count)
	{
		uint capacity = Capacity(vector);
		int grown;
		if (MaxSize(vector) - (capacity >> 1) >= capacity)
		{
			grown = (int)(capacity + (capacity >> 1));
		}
		else
		{
			grown = 0;
		}
		capacity = (uint)grown;
		if (capacity < count)
		{
			capacity = count;
		}
		return capacity;
	}

	/// <summary>
	/// Pointer append for the mi array: brt gives the address for the inside test, biu is called
	/// before construction, and bru or brv builds the new slot.
	/// </summary>
	internal static unsafe void PushBack(mi* vector, mh** value)
	{
		if (IsInside(vector, brt(value)))
		{
			uint index = (uint)(((int)brt(value) - *(int*)((byte*)vector + 4)) >> 2);
			if (*(int*)((byte*)vector + 8) == *(int*)((byte*)vector + 12))
			{
				ReserveAdditional(vector, 1u);
			}
			biu(vector, *(int*)((byte*)vector + 8), *(int*)((byte*)vector + 8));
			bru((np*)((byte*)vector + 16), *(int*)((byte*)vector + 8), *(int*)((byte*)vector + 4) + (int)(index * 4u));
			*(int*)((byte*)vector + 8) = *(int*)((byte*)vector + 8) + 4;
			return;
		}
		if (*(int*)((byte*)vector + 8) == *(int*)((byte*)vector + 12))
		{
			ReserveAdditional(vector, 1u);
		}
		biu(vector, *(int*)((byte*)vector + 8), *(int*)((byte*)vector + 8));
		brv((np*)((byte*)vector + 16), *(int*)((byte*)vector + 8), value);
		*(int*)((byte*)vector + 8) = *(int*)((byte*)vector + 8) + 4;
	}

	internal static unsafe void SetKind(fh* node, byte kind)
	{
		*(byte*)((byte*)node + 4) = kind;
	}

	internal static unsafe mj** Allocate(nm* allocator, uint count)
	{
		mj** result;
		result = brw(count, null);
		return result;
	}

	/// <summary>
	/// The non-zero constant is always returned, for example as the limit checked by
	/// ReserveAdditional for the mg array.
	/// </summary>
	internal static unsafe uint MaxSize(nm* allocator)
	{
		uint max_size = 1073741823u;
		uint num;
		if (max_size > 0u)
		{
			num = max_size;
		}
		else
		{
			num = 1u;
		}
		return num;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsInside(mi* vector, mh** ptr)
	{
		return (nuint)ptr < (uint)(*(int*)((byte*)vector + 8)) && (uint)(*(int*)((byte*)vector + 4)) <= (nuint)ptr;
	}

	internal static unsafe void ReserveAdditional(mi* vector, uint count)
	{
		// This overload gets the current size from bga rather than a local Size helper; the rest
		// of the rule is unchanged.
		uint size = bga(vector);
		if (MaxSize(vector) - count >= size)
		{
			size += count;
			if (size > Capacity(vector))
			{
				bqe(vector, GrowTo(vector, size));
				return;
			}
		}
		else
		{
			bqi(vector);
		}
	}

	/// <summary>
	/// Moves the iterator backward by passing the negated offset to Advance, which changes it in
	/// place and returns the same pointer.
	/// </summary>
	internal static unsafe my* StepBack(my* iterator, int offset)
	{
		my* result;
		result = Advance(iterator, -offset);
		return result;
	}

	internal static unsafe uint Capacity(mi* vector)
	{
		return (uint)(*(int*)((byte*)vector + 12) - (*(int*)((byte*)vector + 4)) >> 2);
	}

	internal static unsafe uint MaxSize(mi* vector)
	{
		uint result;
		result = MaxSize((np*)((byte*)vector + 16));
		return result;
	}

	internal static unsafe uint GrowTo(mi* vector, uint count)
	{
		uint capacity = Capacity(vector);
		int grown;
		if (MaxSize(vector) - (capacity >> 1) >= capacity)
		{
			grown = (int)(capacity + (capacity >> 1));
		}
		else
		{
			grown = 0;
		}
		capacity = (uint)grown;
		if (capacity < count)
		{
			capacity = count;
		}
		return capacity;
	}

	/// <summary>
	/// bqm updates the iterator in place, so the returned pointer is the argument itself.
	/// </summary>
	internal static unsafe my* Advance(my* iterator, int offset)
	{
		bqm((na*)iterator, offset);
		return iterator;
	}

	internal static unsafe mh** Allocate(np* allocator, uint count)
	{
		mh** result;
		result = bry(count, null);
		return result;
	}

	internal static unsafe uint MaxSize(np* allocator)
	{
		uint max_size = 1073741823u;
		uint num;
		if (max_size > 0u)
		{
			num = max_size;
		}
		else
		{
			num = 1u;
		}
		return num;
	}

	/// <summary>
	/// Linear search by name over the function array, returning the first element bsg matches, or
	/// null.
	/// </summary>
	internal static unsafe dv* FindFunction(ih* functions, sbyte* name)
	{
		for (uint index = 0u; index < Size((fc*)functions); index += 1u)
		{
			dv* candidate = brz((fc*)functions, index);
			if (bsg(candidate, name))
			{
				return brz((fc*)functions, index);
			}
		}
		return null;
	}

	/// <summary>
	/// Copies into a fixed 32-byte buffer through strcpy_s and returns its error code, which is
	/// zero on success; a longer source is not silently truncated.
	/// </summary>
	internal static unsafe int CopyName(a.km* dest, sbyte* source)
	{
		return strcpy_s((sbyte*)dest, 32u, source);
	}

	/// <summary>
	/// Always null; only the pointer type of the result is used, to pick the overload of the helper
	/// it is passed to.
	/// </summary>
	internal static unsafe _PROTAM** ValueTypeOf(_PROTAM** value)
	{
		_PROTAM** result;
		result = null;
		return result;
	}

	internal static unsafe _APPCOEF** ValueTypeOf(_APPCOEF** value)
	{
		_APPCOEF** result;
		result = null;
		return result;
	}

	internal static unsafe _VECTOR** ValueTypeOf(_VECTOR** value)
	{
		_VECTOR** result;
		result = null;
		return result;
	}

	internal static unsafe _PARAM** ValueTypeOf(_PARAM** value)
	{
		_PARAM** result;
		result = null;
		return result;
	}

	/// <summary>
	/// Destroys one element in place through the per-type helper; DestroyRange calls this for each
	/// element.
	/// </summary>
	internal static unsafe void Destroy(gb* allocator, dv* ptr)
	{
		bsa(allocator, ptr);
	}

	internal static unsafe void Destroy(gh* allocator, gz* ptr)
	{
		bsb(allocator, ptr);
	}

	/// <summary>
	/// Writes the same 4-byte value into count consecutive slots. A count of zero writes nothing,
	/// and the value is re-read on every pass.
	/// </summary>
	internal static unsafe void FillPointers(fh** dest, uint count, fh** value)
	{
		while (count > 0u)
		{
			*(int*)dest = *(int*)value;
			count -= 1u;
			dest = (fh**)((byte*)dest + 4);
		}
	}
}
