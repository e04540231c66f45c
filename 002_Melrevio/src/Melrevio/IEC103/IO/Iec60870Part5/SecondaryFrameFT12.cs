/*
 * Describes secondary-station FT1.2 frames in the same way as the primary side, but without a
 * broadcast option. The constructor hands the data to the base class, sets the frame type from the
 * function through GetFrameType, then checks that type against the function and the user data. On
 * any conflict it throws ArgumentException.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.IEC103.IO.Iec60870Part5
{
	public class SecondaryFrameFT12 : FrameFT12<SecondaryFunction>
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="type">Тип передаваемого фрейма.</param>
		/// <param name="function">Функция передаваемого фрейма.</param>
		/// <param name="userData">Пользовательские данные (только при передаче пользовательских данных).</param>
		/// <exception cref="ArgumentException">Конфликт значений аргументов</exception>
		public SecondaryFrameFT12(
			FrameFT12Type type,
			SecondaryFunction function,
			IList<Byte> userData)
			: base(type, function, userData)
		{
			// This overwrites the type given to the constructor. Functions with no mapping throw
			// here.
			this._type = GetFrameType(function);

			if (Type == FrameFT12Type.Auto && ((Function != SecondaryFunction.E5 && Function != SecondaryFunction.A2) ||
				(UserData != null && UserData.Count != 0)))
			{
				throw new ArgumentException("Конфликт значений аргументов.");
			}
			else if (Type != FrameFT12Type.SingleSign && (Function == SecondaryFunction.E5 || Function == SecondaryFunction.A2))
			{
				throw new ArgumentException("Конфликт значений аргументов.");
			}
		}

		/// <summary>
		/// UserData is the only function with a variable-length frame. PositiveAsk, NegativeAsk,
		/// NoDataAsk and LineStatus use fixed frames, and E5 and A2 use single-sign frames.
		/// </summary>
		protected override FrameFT12Type GetFrameType(SecondaryFunction function)
		{
			switch (function)
			{
				case SecondaryFunction.UserData:
					return Melrevio.IEC103.IO.Iec60870Part5.FrameFT12Type.Variable;
				case SecondaryFunction.PositiveAsk:
				case SecondaryFunction.NegativeAsk:
				case SecondaryFunction.NoDataAsk:
				case SecondaryFunction.LineStatus:
					return Melrevio.IEC103.IO.Iec60870Part5.FrameFT12Type.Fixed;
				case SecondaryFunction.E5:
				case SecondaryFunction.A2:
					return Melrevio.IEC103.IO.Iec60870Part5.FrameFT12Type.SingleSign;
				default:
					throw new ArgumentException("Автоопределяемый тип кадра является некорректным для заданной функции кадра.");
			}
		}
	}
}
