/*
 * Builds primary-station FT1.2 frame descriptions. The constructor passes the function and user
 * data to the base class, then takes the frame type from the function through GetFrameType, checks
 * that type against the function and data, and last checks whether the frame may be broadcast. Any
 * conflict throws ArgumentException, so a constructed frame always has a type taken from its
 * function.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Melrevio.IEC103.IO.Iec60870Part5
{
	public class PrimaryFrameFT12 : FrameFT12<PrimaryFunction>
	{
		readonly bool _broadcast;
		/// <summary>
		/// Является ли фрейм широковещательным?
		/// </summary>
		public bool Broadcast { get { return _broadcast; } }

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="type">Тип передаваемого фрейма.</param>
		/// <param name="function">Функция передаваемого фрейма.</param>
		/// <param name="userData">Пользовательские данные (только при передаче пользовательских данных).</param>
		/// <param name="broadcast">Является ли фрейм широковещательным.</param>
		public PrimaryFrameFT12(FrameFT12Type type, PrimaryFunction function, IList<Byte> userData, bool broadcast)
			: base(type, function, userData)
		{
			// This replaces any type the base stored from the type argument. A function with no
			// mapping throws here, before the other checks run.
			this._type = GetFrameType(function);

			if (Type == FrameFT12Type.Auto &&
				((Function != PrimaryFunction.E5 && Function != PrimaryFunction.A2) ||
				(UserData != null && UserData.Count != 0)))
			{
				throw new ArgumentException("Конфликт значений аргументов.");
			}
			else if (Type != FrameFT12Type.SingleSign &&
				(Function == PrimaryFunction.E5 || Function == PrimaryFunction.A2))
			{
				throw new ArgumentException("Конфликт значений аргументов.");
			}

			// Of the functions that get past GetFrameType, only BroadcastUserData, E5 and A2 may
			// have broadcast set. For example, UserData with broadcast true throws, while
			// BroadcastUserData gives a broadcast Variable frame.
			if (broadcast &&
				(Function == PrimaryFunction.Reset ||
				Function == PrimaryFunction.QueryLineStatus ||
				Function == PrimaryFunction.UserData ||
				Function == PrimaryFunction.QueryDataClass1 ||
				Function == PrimaryFunction.QueryDataClass2))
			{
				throw new ArgumentException("Конфликт значений аргументов. Заданный фрейм не может быть передан как широковещательный.");
			}
			else
			{
				this._broadcast = broadcast;
			}
		}

		/// <summary>
		/// Each listed function maps to a frame layout, and any other function is rejected.
		/// </summary>
		protected override FrameFT12Type GetFrameType(PrimaryFunction function)
		{
			switch (function)
			{
				case PrimaryFunction.E5:
				case PrimaryFunction.A2:
					return FrameFT12Type.SingleSign;
				case PrimaryFunction.Reset:
				case PrimaryFunction.QueryLineStatus:
				case PrimaryFunction.QueryDataClass1:
				case PrimaryFunction.QueryDataClass2:
					return FrameFT12Type.Fixed;
				case PrimaryFunction.UserData:
				case PrimaryFunction.BroadcastUserData:
					return FrameFT12Type.Variable;
				default:
					throw new ArgumentException("Автоопределяемый тип кадра является некорректным для заданной функции кадра.");
			}
		}
	}
}
