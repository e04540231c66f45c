using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Melrevio.IEC103.IO.Serial.LeftSerialStream
{
	/// <summary>
	/// Класс-обертка для дескриптора порта, являющегося неуправляемым ресурсом.
	/// Дескриптор всегда считается действительным и при освобождении не закрывается.
	/// </summary>
	public class ChildSafeHandle : SafeHandle
	{
		public ChildSafeHandle(IntPtr invalidHandleValue, bool ownsHandle)
			: base(invalidHandleValue, ownsHandle)
		{
		}

		/// <summary>
		/// Always false, so SafeHandle treats every value as usable, including the one passed as
		/// invalidHandleValue.
		/// </summary>
		public override bool IsInvalid
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Reports success without closing anything, so the port handle stays open after Dispose or
		/// finalization.
		/// </summary>
		protected override bool ReleaseHandle()
		{
			return true;
		}
	}
}
