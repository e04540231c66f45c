using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using NLog;

namespace Melrevio.IEC103.IO.Iec60870Part5
{
	/// <summary>
	/// Кадр формата FT1.2.
	/// </summary>
	public abstract class FrameFT12<FunctionType>
	{
		readonly FunctionType _function;
		/// <summary>
		/// Операция кадра.
		/// </summary>
		public FunctionType Function { get { return _function; } }

		/// <summary>
		/// Тип передаваемого кадра.
		/// </summary>
		protected FrameFT12Type _type;
		/// <summary>
		/// Тип передаваемого кадра.
		/// </summary>
		public FrameFT12Type Type { get { return _type; } }

		readonly ReadOnlyCollection<byte> _userData;
		/// <summary>
		/// Передаваемые пользовательские данные.
		/// </summary>
		public ReadOnlyCollection<byte> UserData { get { return _userData; } }

		/// <summary>
		/// An Auto type leaves _type at its default; both derived constructors then overwrite _type
		/// from GetFrameType.
		/// </summary>
		protected FrameFT12(FrameFT12Type type, FunctionType function, IList<byte> userData)
		{
			if (type != FrameFT12Type.Auto)
				_type = type;

			_function = function;

			// A null userData becomes an empty collection, so UserData is never null.
			if (userData == null)
				_userData = new ReadOnlyCollection<byte>(new byte[0]);
			else
			{
				// The frame keeps its own copy, so later changes to the caller's list do not reach
				// it.
				var userDataCopy = new byte[userData.Count];
				userData.CopyTo(userDataCopy, 0);
				_userData = new ReadOnlyCollection<byte>(userDataCopy);
			}
		}

		/// <summary>
		/// Возвращает тип фрейма, соответствующий указанной функции.
		/// </summary>
		protected virtual FrameFT12Type GetFrameType(FunctionType function) { return Melrevio.IEC103.IO.Iec60870Part5.FrameFT12Type.Auto; }
	}

	public class InvalidFrameException : Exception
	{
		public InvalidFrameException(string message)
			: base(message)
		{
		}
	}

	public class LongBusyException : Exception
	{
		public LongBusyException() : base("Вторичная (ведомая) станция занята.") { }
	}
}
