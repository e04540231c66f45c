using System;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
   /// <summary>
   /// Преобразовывает типы без потерь в context-dependet code environment 
   /// </summary>
   internal static class Convert
   {
      #region  Методы

      /// <summary>
      /// Конвертирует тип объекта в ulong.
      /// </summary>
      /// <param name="value">Объект для конвертации.</param>
      /// <returns>ссылаясь на значение объекта ulong;</returns>
      /// <exception cref="System.OverflowException">
      /// value представляет отрицательное число.
      /// </exception>
      /// <exception cref="System.ArgumentException">
      /// value имеет недопустимый тип.
      /// </exception>
      public static ulong ToUInt64(object value)
      {
         // Negative signed values are refused before any cast, because the unchecked casts below
         // would wrap them to huge numbers.
         if (value is Int16 && (Int16)value < 0 ||
             value is Int32 && (Int32)value < 0 ||
             value is Int64 && (Int64)value < 0)
         {
            throw new OverflowException(
               "Невозможно преобразовать отрицательное число.");
         }

         if (value is Int16)
            return (ulong)(Int16)value;
         if (value is Int32)
            return (ulong)(Int32)value;
         if (value is Int64)
            return (ulong)(Int64)value;
         // sbyte, floating point, bool and other types fall through to the exception below; only
         // integer types are accepted.
         if (value is byte)
            return (byte)value;
         if (value is UInt16)
            return (UInt16)value;
         if (value is UInt32)
            return (UInt32)value;
         if (value is UInt64)
            return (UInt64)value;

         throw new ArgumentException(
            "Преобразование невозможно: тип объекта не поддерживается.");
      }

      /// <summary>
      /// Конвертирует тип объекта в long (Int64).
      /// </summary>
      /// <param name="value">Объект для конвертации.</param>
      /// <returns>ссылаясь на значение объекта long;</returns>
      /// <exception cref="System.OverflowException">
      /// Диапазон типа long (Int64) не охватывает значения value.
      /// </exception>
      /// <exception cref="System.ArgumentException">
      /// value имеет недопустимый тип.
      /// </exception>
      public static long ToInt64(object value)
      {
         // Only ulong can exceed the long range, so it is checked before the cast below, which
         // would otherwise wrap to a negative number.
         if (value is UInt64 && (UInt64)value > Int64.MaxValue)
            throw new OverflowException(
               "Диапазон типа Int64 не охватывает переданное значение.");

         if (value is Int16)
            return (Int16)value;
         if (value is Int32)
            return (Int32)value;
         if (value is Int64)
            return (Int64)value;
         if (value is byte)
            return (byte)value;
         if (value is UInt16)
            return (UInt16)value;
         if (value is UInt32)
            return (UInt32)value;
         // Cannot overflow, because values above Int64.MaxValue were rejected at the top.
         if (value is UInt64)
            return (Int64)(UInt64)value;

         throw new ArgumentException(
            "Преобразование невозможно: тип объекта не поддерживается.");
      }
      #endregion
   }
}
