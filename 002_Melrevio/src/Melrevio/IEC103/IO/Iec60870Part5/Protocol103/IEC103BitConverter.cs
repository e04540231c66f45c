using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Collections;

using Melrevio.IEC103.IO.AuxClasses;

using NLog;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
    /// <summary>
    /// Обеспечивает преобразование данных, связанных с протоколом МЭК 103, в эквивалентные типам данные .NET и наоборот.
    /// </summary>
    public static class IEC103BitConverter
    {
        #region Преобразование блоков данных прикладного уровня

        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Конвертирует последовательность байт, представленую объектом System.Collections.Generic.IList&lt;byte&gt;, 
        /// в экземпляр класса, унаследованого от Protocol103.PermanentAsdu.
        /// </summary>
        /// <param name="value">Последовательность байт System.Collections.Generic.IList&lt;byte&gt;</param>
        /// <returns>Экземпляр класса, унаследованого от Melrevio.IEC103.IO.Iec60870Part5.Protocol103.PermanentAsdu.</returns>
        public static PermanentAsdu ToAsdu(IList<byte> value)
        {
            // Only a null list is rejected here; every byte past the type identification is
            // checked by the constructor chosen below.
            if (value == null)
                throw new ArgumentNullException("Аргумент value не может быть null.");
            // An empty list has no type identification byte, so it is refused before any
            // constructor is tried.
            if (value.Count < 1)
                throw new ArgumentException("Некорректная длина (свойство Count) аргумента value.");

            // The first byte selects the ASDU class. Any value not listed below still converts, to
            // UnknownPermanentAsdu, and does not throw.
            var typeIdentifiction = (TypeIdentification)value[0];
            // Set to false only on the default branch, so that a failing UnknownPermanentAsdu
            // constructor goes straight to the final exception without a second attempt.
            var isKnowType = true;
            try
            {
                switch (typeIdentifiction)
                {
                    case TypeIdentification.TimeTaggedMessage:
                        return new AsduOfTimeTaggedMessage(value);
                    case TypeIdentification.TimeTaggedMessageWithTime:
                        return new AsduOfTimeTaggedMessageWithTime(value);
                    case TypeIdentification.Measurands1:
                        return new AsduOfMeasurands1(value);
                    case TypeIdentification.TimeTaggedMeasurandsWithTime:
                        return new AsduOfTimeTaggedMeasurandsWithTime(value);
                    case TypeIdentification.Identification:
                        return new AsduOfIdentification(value);
                    case TypeIdentification.TimeSynchronization:
                        return new AsduOfAckTimeSynchronization(value);
                    case TypeIdentification.GeneralInterrogTermination:
                        return new AsduOfGeneralInterrogTermination(value);
                    case TypeIdentification.Measurands2:
                        return new AsduOfMeasurands2(value);
                    case TypeIdentification.GenericData:
                        return new AsduOfGenericData(value);
                    case TypeIdentification.GenericIdentification:
                        return new AsduOfGenericIdentification(value);
                    case TypeIdentification.ListOfRecorderedDisturbances:
                        return new AsduOfListOfRecorderedDisturbances(value);
                    case TypeIdentification.ReadyForTransmOfDisturbData:
                        return new AsduOfReadyForTransmOfDisturbData(value);
                    case TypeIdentification.ReadyForTransmOfChannel:
                        return new AsduOfReadyForTransmOfChannel(value);
                    case TypeIdentification.ReadyForTransmissionOfTags:
                        return new AsduOfReadyForTransmissionOfTags(value);
                    case TypeIdentification.TransmissionOfTags:
                        return new AsduOfTransmissionOfTags(value);
                    case TypeIdentification.TransmissionOfDisturbValues:
                        return new AsduOfTransmissionOfDisturbValues(value);
                    case TypeIdentification.EndOfTransmission:
                        return new AsduOfEndOfTransmission(value);
                    default:
                        isKnowType = false;
                        return new UnknownPermanentAsdu(value);
                }
            }
            catch (Exception base_ex)
            {
                // The retry below uses the Ext classes, and only for types 1, 2 and 9 (time-tagged
                // message, with relative time, measurands II). Every other known type that fails
                // to parse reaches the final throw through the UnknownPermanentAsdu attempt.
                if (isKnowType)
                {
                    try
                    {
                        switch (typeIdentifiction)
                        {
                            case TypeIdentification.TimeTaggedMessage:
                                return new ExtAsduOfTimeTaggedMessage(value);
                            case TypeIdentification.TimeTaggedMessageWithTime:
                                return new ExtAsduOfTimeTaggedMessageWithTime(value);
                            case TypeIdentification.Measurands2:
                                return new ExtAsduOfMeasurands2(value);
                            default:
                                return new UnknownPermanentAsdu(value);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure of the fallback is only logged. The exception thrown to the
                        // caller carries the first error, from the standard constructor.
                        Log.Info(ex.Message);
                    }
                }
                // Reached when the standard constructor failed and either there was no fallback or
                // the fallback failed too.
                throw new ArgumentException("Конвертирование невозможно. Некорректный блок данных прикладного уровня.", base_ex);
            }
        }

        /// <summary>
        /// Конвертирует System.DateTime во временную метку CP56Time2a.
        /// </summary>
        /// <param name="value">DateTime</param>
        /// <returns>Временная метка CP56Time2a</returns>
        public static byte[] GetBytesCP56(DateTime value)
        {
            // byte[0] и byte[1] - биты для миллисекунд
            // byte[2] - биты для минут
            // byte[3] - биты для часов
            // byte[4] - биты для дней
            // byte[5] - биты для месяцев
            // byte[6] - биты для лет
            var bytes = new byte[7];
            // Bytes 0 to 3 come from the CP32 part, so the daylight saving bit set there in bit 7
            // of byte 3 also lands in CP56.
            GetBytesCP32(value).CopyTo(bytes, 0);
            // Day of month takes bits 0 to 4; the day of week is placed in bits 5 to 7 above it.
            bytes[4] = (byte)value.Day;
            var dayOfWeek = (int)value.DayOfWeek;
            // DayOfWeek counts Sunday as 0, and the stamp uses 1 to 7 with Monday as 1, so Sunday
            // becomes 7. Example: 15th on a Sunday gives 15 | (7 << 5) = 0xEF.
            bytes[4] |= (byte)((dayOfWeek > 0 ? dayOfWeek : 7) << 5); // dayOfWeek вычисляется автоматически
            bytes[5] = (byte)value.Month;
            // Only two digits of year are stored, offset from 2000, so 2024 is written as 24.
            var year = value.Year - 2000;
            // The check runs after bytes 0 to 5 are filled, but the array is discarded when it
            // throws, so nothing partial is returned.
            if (year < 0 || year > 99)
            {
                throw new ArithmeticException("Преобразование невозможно. Значение даты должно быть в пределах от 01.01.2000 до 31.12.2099.");
            }
            bytes[6] = (byte)year;
            return bytes;
        }

        /// <summary>
        /// Конвертирует System.DateTime во временную метку CP32Time2a.
        /// </summary>
        /// <param name="value">DateTime</param>
        /// <returns>Временная меtка CP32Time2a</returns>
        public static byte[] GetBytesCP32(DateTime value)
        {
            // Only the time of day is encoded; the date part of value is ignored here.
            var hetById = GetBytesCP32(value.TimeOfDay);
            // IsDaylightSavingTime judges value by the local time zone of the machine, whatever
            // its Kind.
            if (value.IsDaylightSavingTime()) // устанавливается сезонный бит (при необходимости)
                hetById[3] |= 0x80; // 1000 0000
            return hetById;
        }

        /// <summary>
        /// Конвертирует System.TimeSpan во временную метку CP32Time2a.
        /// </summary>
        /// <param name="value">TimeSpan</param>
        /// <returns>Временная метка CP32Time2a</returns>
        public static byte[] GetBytesCP32(TimeSpan value)
        {
            var bytes = new byte[4];
            // Milliseconds within the minute, little-endian, 0 to 59999. Example: 12.345 s gives
            // 12345 = 0x3039, so the bytes are 0x39, 0x30.
            BitConverter.GetBytes((ushort)(value.Seconds * 1000 + value.Milliseconds)).CopyTo(bytes, 0);
            // Minutes take bits 0 to 5. The invalid bit 7 stays 0 and is set by callers when they
            // need it.
            bytes[2] = (byte)value.Minutes;
            // Hours take bits 0 to 4, and bit 7 is left for the daylight saving flag.
            // TimeSpan.Hours is below 24 by definition, so longer spans lose their whole days.
            bytes[3] = (byte)value.Hours;
            return bytes;
        }
        
        /// <summary>
        /// Конвертирует значение с плавающей запятой во временную метку CP16{измеряемое значение, качество, переполнение, опорное значение}.
        /// </summary>
        /// <param name="value">Значение из диапазона [-1..1].</param>
        /// <returns>Временная метка CP16{измеряемое значение, качество, переполнение, опорное значение}</returns>
        public static byte[] GetBytesCP16(double value)
        {
            // NaN is sent as IV=1 with a zero value, that is, invalid data.
            if (double.IsNaN(value)) // Переполнение IV - повреждены данные
                return new byte[] { 0x02, 0x00 };
            // Values below -1 clamp to the most negative code, 0x8001 little-endian, with OV=1.
            if (double.IsNegativeInfinity(value) || value < -1) // Переполнение OV=1, опорное значение=0
                return new byte[] { 0x01, 0x80 };
            // Values of 1 or more clamp to 0x7FF9, the largest positive value with OV=1.
            // ToSingleFromCP16 reads both clamped codes back as infinities.
            if (double.IsPositiveInfinity(value) || value >= 1) // Переполнение OV=1, опорное значение=1
                return new byte[] { 0xF9, 0x7F };

            // byte[0], байт 1, разряды 0 и 1 - качественные параметры: BL, SB, NT, IV
            // byte[0], биты 0 и 1 - переполнение: OV=0
            var intValue = (int)(value * 4096); // 12 старших разрядов элемента данных под измеряемые значения - это значения, сдвинутые на три разряда влево
            // The low 5 bits of the 13-bit value go into bits 3 to 7 of byte 0, and the remaining
            // bits go into byte 1; the sign ends up in bit 15. Example: 0.5 gives 2048, so the
            // bytes are 0x00, 0x40. -0.5 gives -2048, so the bytes are 0x00, 0xC0.
            return new[] { (byte)((intValue & 0x1F) << 3), (byte)((intValue & 0x1FE0) >> 5) };
        }

        /// <summary>
        /// Конвертирует System.Collections.Generic.IList&lt;object&gt;, в последовательность байт в соответствии с заданным 
        /// типом и длиной объекта General Data Type.
        /// </summary>
        /// <param name="value">Коллекция объектов General Data Type.
        /// Для типа GenericDataType.Str, GenericDataType.BitStr, GenericDataType.Index
        /// тип узлов коллекции не проверяется и подразумевается соответствующим знчениям GenericDataType
        /// (string, byte[], UInt32). Для остальных типов GenericDataType тип узлов коллекции должен
        /// быть одним из следующих: byte, ushort, uint, ulong, sbyte, short, int, long, float, bool.
        /// В случае несоответсвующих типов или длин возбуждается исключение System.ArgumentException.
        /// </param>
        /// <param name="dataType">Один из типов General Data Type.</param>
        /// <param name="dataSize">Длина объекта General Data Type.</param>
        /// <returns>Массив байт узлов запрошеного объекта General Data Type.</returns>
        public static byte[] GetBytesOfGenericDataType(IList<object> value, GenericDataType dataType, int dataSize)
        {
            try
            {
                // The buffer size comes from GenericDataUnit for the type, the item size and the
                // item count. For a bit array the items are packed bit by bit, not byte by byte.
                var bytes = new byte[GenericDataUnit.GetNeedDataSize(dataType, dataSize, value.Count)];
                if (dataType == GenericDataType.BitArray)
                {
                    // i counts bits across all items, so items follow each other without padding
                    // to a byte. Example: three items of 3 bits fill bits 0 to 8.
                    var i = 0;
                    foreach (var v in value)
                    {
                        bool[] boolArray;
                        if (v is bool[])
                            boolArray = (bool[])v;
                        else if (v is BitArray)
                        {
                            var bitArray = (BitArray)v;
                            boolArray = new bool[bitArray.Count];
                            bitArray.CopyTo(boolArray, 0);
                        }
                        else
                        {
                            throw new ArgumentException("Для преобразования битовых массивов ожидаются данные типа " +
                              "BitArray или bool[] (аргумент value).");
                        }
                        // Every item must have exactly dataSize bits; a shorter or longer one
                        // makes the whole conversion fail.
                        if (boolArray.Length != dataSize)
                        {
                            throw new ArgumentException("Элементы значения (аргумент value) не соответствуют " +
                               "продекларированной длине (аргумент dataSize).");
                        }
                        for (var j = 0; j < dataSize; j++)
                        {
                            if (boolArray[j])
                                bytes[i / 8] |= (byte)(0x01 << (i % 8));
                            i++;
                        }
                    }
                }
                else
                {
                    for (var i = 0; i < value.Count; i++)
                    {
                        // Items are placed one after another at i * dataSize, so each converted
                        // item must be exactly dataSize bytes long.
                        GetBytesOfGenericDataItem(value[i], dataType, dataSize).CopyTo(bytes, i * dataSize);
                    }
                }
                return bytes;
            }
            catch (Exception ex)
            {
                // Every failure, including a wrong item type or null, reaches the caller as an
                // ArithmeticException with the cause kept inside.
                throw new ArithmeticException("Преобразование невозможно.", ex);
            }
        }

        /// <summary>
        /// Конвертирует System.Object, в последовательность байт, заданную параметрами dataType и DataSize.
        /// </summary>
        /// <param name="value">Объект, преобразуемый в последовательность байт.
        /// Преобразование возможно для следующих типов: byte, ushort, uint, ulong, sbyte, short, int, long, float, double, bool</param>
        /// <param name="type">Параметр, определяющий тип преобразуемого объекта в массиве байт.</param>
        /// <param name="dataSize">Параметр, определяющий длину преобразуемого объекта в массиве байт. Значения длины в зависимости от типа:
        /// GenericDataType.Str: от 0 до 255;
        /// Для GenericDataType.UnsignedInteger, GenericDataType.ExternalTextNumer, GenericDataType.GenericReplyCode, GenericDataType.Index от 1 до 8;
        /// Для GenericDataType.SignedInteger от 1 до 8;
        /// Для GenericDataType.Single - 4.
        /// Для GenericDataType.DoublePointInfo, GenericDataType.ExtendedDoublePoint - 1</param>
        /// <returns>Последовательность байт, полученная из объекта.</returns>
        private static byte[] GetBytesOfGenericDataItem(object value, GenericDataType type, int dataSize)
        {
            try
            {
                switch (type)
                {
                    case GenericDataType.String:
                        // Encoding.Default is the ANSI code page of the machine, so the same
                        // string can give different bytes on different systems.
                        // ToItemOfGenericDataType decodes with the same encoding.
                        var bytes = System.Text.Encoding.Default.GetBytes((string)value);
                        if (bytes.Length > dataSize) throw new DataException();
                        // A shorter string is padded with zero bytes up to dataSize.
                        if (bytes.Length == dataSize) return bytes;
                        var sizedBytes = new byte[dataSize];
                        bytes.CopyTo(sizedBytes, 0);
                        return sizedBytes;
                    case GenericDataType.UnsignedInteger:
                    case GenericDataType.ExternalTextNumber:
                    case GenericDataType.GenericReplyCode:
                    case GenericDataType.Index:
                        if (dataSize < 1 || dataSize > 8) throw new DataException();
                        var ulongValue = Convert.ToUInt64(value);
                        // The range check is skipped at 8 bytes because 1L << 64 does not fit;
                        // every ulong fits in 8 bytes. Example: dataSize 2 allows at most 65535.
                        if (dataSize < 8 && ulongValue > (ulong)((1L << dataSize * 8) - 1L)) throw new DataException();
                        var fullBytes = BitConverter.GetBytes(ulongValue);
                        var dataBytes = new byte[dataSize];
                        // Little-endian truncation to the low dataSize bytes, which the check
                        // above makes lossless.
                        Array.Copy(fullBytes, dataBytes, dataSize);
                        return dataBytes;
                    case GenericDataType.SignedInteger:
                        if (dataSize < 1 || dataSize > 8) throw new DataException();
                        var longValue = Convert.ToInt64(value);
                        // max is 2^(8*dataSize-1). Example: dataSize 2 gives 32768, so the range
                        // is -32768 to 32767.
                        var max = 1L << dataSize * 8 - 1;
                        if (dataSize < 8 && (longValue > max - 1 || longValue < -max)) throw new DataException();
                        var longBytes = BitConverter.GetBytes(longValue);
                        var longDataBytes = new byte[dataSize];
                        // Taking the low bytes of a two's complement long keeps the sign for any
                        // value that passed the range check.
                        Array.Copy(longBytes, longDataBytes, dataSize);
                        return longDataBytes;
                    case GenericDataType.UnsignedFixed:
                        if (dataSize < 1 || dataSize > 8) throw new DataException();
                        // Only float or double are accepted. Any other boxed type, even an
                        // integer, fails the unboxing and becomes an exception.
                        var dblUValue = value is float ? (float)value : (double)value;
                        if (double.IsNaN(dblUValue) ||
                           double.IsNegativeInfinity(dblUValue) || dblUValue < 0)
                        {
                            throw new DataException();
                        }
                        var ufixedBytes = new byte[dataSize];
                        // Values of 1 or more saturate to all 0xFF bytes, which the reader decodes
                        // as positive infinity.
                        if (double.IsPositiveInfinity(dblUValue) || dblUValue >= 1)
                        {
                            for (var i = 0; i < dataSize; ++i)
                                ufixedBytes[i] = 0xFF;
                            return ufixedBytes;
                        }
                        // Unsigned fraction scaled by 2^(8*dataSize). Example: 0.25 at one byte
                        // gives 64 = 0x40.
                        var ufixedFullBytes = BitConverter.GetBytes((ulong)(dblUValue * Math.Pow(2, dataSize * 8)));
                        for (var i = 0; i < dataSize; ++i)
                            ufixedBytes[i] = ufixedFullBytes[i];
                        return ufixedBytes;
                    case GenericDataType.SignedFixed:
                        if (dataSize < 1 || dataSize > 8) throw new DataException();
                        var dblSValue = value is float ? (float)value : (double)value;
                        if (double.IsNaN(dblSValue)) throw new DataException();
                        var sfixedBytes = new byte[dataSize];
                        if (double.IsNegativeInfinity(dblSValue) || dblSValue < -1)
                        {
                            // Values below -1 become the minimum two's complement pattern, 0x80 in
                            // the top byte, which the reader decodes as negative infinity.
                            sfixedBytes[dataSize - 1] = 0x80;
                            return sfixedBytes;
                        }
                        if (double.IsPositiveInfinity(dblSValue) || dblSValue >= 1)
                        {
                            for (var i = 0; i < dataSize - 1; ++i)
                                sfixedBytes[i] = 0xFF;
                            // Values of 1 or more become the maximum pattern, 0x7F followed by
                            // 0xFF bytes, which the reader decodes as positive infinity. Exactly
                            // -1 is not clamped and gives the same pattern as below -1.
                            sfixedBytes[dataSize - 1] = 0x7F;
                            return sfixedBytes;
                        }
                        // Signed fraction scaled by 2^(8*dataSize-1). Example: -0.5 at one byte
                        // gives -64 = 0xC0.
                        var sfixedFullBytes = BitConverter.GetBytes((long)(dblSValue * (1UL << dataSize * 8 - 1)));
                        for (var i = 0; i < dataSize; ++i)
                            sfixedBytes[i] = sfixedFullBytes[i];
                        return sfixedBytes;
                    case GenericDataType.Single:
                        if (dataSize != 4) throw new DataException();
                        if (value is float) return BitConverter.GetBytes((float)value);
                        return BitConverter.GetBytes((float)System.Convert.ToDouble(value));
                    case GenericDataType.Double:
                        if (dataSize != 8) throw new DataException();
                        // Only double or float are accepted. A float is widened to double before
                        // its bytes are taken.
                        return BitConverter.GetBytes(value is double ? System.Convert.ToDouble(value) : (float)value);
                    case GenericDataType.DoublePointInfo:
                        if (dataSize != 1) throw new DataException();
                        // Double point on is 2 and off is 1. Codes 0 and 3 cannot be produced from
                        // a bool.
                        return new[] { (byte)((bool)value ? 2 : 1) };
                    case GenericDataType.ExtendedDoublePoint:
                        if (dataSize != 1) throw new DataException();
                        return new[] { (byte)(DoublePointInfoEx)value };
                    case GenericDataType.MeasurandWithQuality:
                        if (dataSize != 2) throw new DataException();
                        return GetBytesCP16(value is float ? (float)value : (double)value);
                    case GenericDataType.BinaryTime:
                        if (dataSize == 7)
                            return GetBytesCP56((DateTime)value);
                        // Any size other than 7 or 4 is rejected. With 4 bytes a DateTime keeps
                        // only its time of day, and its daylight saving bit is not set.
                        if (dataSize == 4) // 7 - в соответствие с действующим стандартом; 4 - в соответствие с предыдущими версиями
                        {
                            // A DateTime keeps only its time of day here, and its daylight saving
                            // bit is not set, unlike GetBytesCP32(DateTime).
                            return GetBytesCP32(value is DateTime ? ((DateTime)value).TimeOfDay : (TimeSpan)value);
                        }
                        throw new DataException();
                    case GenericDataType.Gin:
                        if (dataSize != 2) throw new DataException();
                        var gin = (GIN)value;
                        return new[] { gin.Group, gin.Entry };
                    case GenericDataType.RelativeTime:
                        if (dataSize != 2) throw new DataException();
                        // A boxed byte is rejected here, although Convert.ToUInt64 could convert
                        // it.
                        if (value is byte) throw new DataException();
                        var uRelTime = Convert.ToUInt64(value);
                        if (uRelTime > 65535) throw new DataException();
                        return BitConverter.GetBytes((ushort)uRelTime);
                    case GenericDataType.FunInf:
                        if (dataSize != 2) throw new DataException();
                        if (value is ushort)
                        {
                            var funInfNumber = (ushort)value;
                            // The ushort form holds Fun in its high byte and Inf in its low byte.
                            // Example: 0xA0F3 gives the bytes A0, F3.
                            return new[] { (byte)(funInfNumber >> 8), (byte)funInfNumber };
                        }
                        if (value is FunInf)
                        {
                            var funInf = (FunInf)value;
                            return new[] { funInf.Fun, funInf.Inf };
                        }
                        throw new DataException();
                    case GenericDataType.TimeTaggedMessage:
                        if (dataSize != 6) throw new DataException();
                        var tMessage = (TimeTaggedMessage)value;
                        var bMessage = new byte[6];
                        bMessage[0] = (byte)(tMessage.Value ? 2 : 1);
                        GetBytesCP32(tMessage.Time).CopyTo(bMessage, 1);
                        // Byte 3 of the message is byte 2 of the CP32 stamp, the minutes byte, so
                        // this sets the IV (invalid time) bit.
                        if (tMessage.TimeIsInvalid) bMessage[3] |= 0x80;
                        bMessage[5] = tMessage.InfoId;
                        return bMessage;
                    case GenericDataType.TimeTaggedMessageWithTime:
                        if (dataSize != 10) throw new DataException();
                        var tMessageT = (TimeTaggedMessageWithTime)value;
                        var bMessageT = new byte[10];
                        bMessageT[0] = (byte)(tMessageT.Value ? 2 : 1);
                        // Relative time and fault number are written in BitConverter order, which
                        // is little-endian on the usual platforms.
                        BitConverter.GetBytes(tMessageT.RelativeTime).CopyTo(bMessageT, 1);
                        BitConverter.GetBytes(tMessageT.FaultNumber).CopyTo(bMessageT, 3);
                        GetBytesCP32(tMessageT.Time).CopyTo(bMessageT, 5);
                        // bMessageT[7] is the minutes byte of the stamp written at offset 5, so
                        // this sets IV.
                        if (tMessageT.TimeIsInvalid) bMessageT[7] |= 0x80;
                        bMessageT[9] = tMessageT.InfoId;
                        return bMessageT;
                    case GenericDataType.TimeTaggedMeasurandWithTime:
                        if (dataSize != 12) throw new DataException();
                        var measurandWithTime = (TimeTaggedMeasurandWithTime)value;
                        var bTaggedMessage = new byte[12];
                        // The value is written with the width of the Value property of the
                        // structure; bytes 0 to 3 are reserved for it.
                        BitConverter.GetBytes(measurandWithTime.Value).CopyTo(bTaggedMessage, 0);
                        BitConverter.GetBytes(measurandWithTime.RelativeTime).CopyTo(bTaggedMessage, 4);
                        BitConverter.GetBytes(measurandWithTime.FaultNumber).CopyTo(bTaggedMessage, 6);
                        GetBytesCP32(measurandWithTime.Time).CopyTo(bTaggedMessage, 8);
                        // Offset 10 is the minutes byte of the stamp at offset 8, so this sets IV.
                        if (measurandWithTime.TimeIsInvalid) bTaggedMessage[10] |= 0x80;
                        return bTaggedMessage;
                    // Bit arrays are packed by GetBytesOfGenericDataType and never come here item
                    // by item.
                    case GenericDataType.BitArray:
                    case GenericDataType.NoData:
                    default:
                        throw new DataException();
                }
            }
            catch (Exception ex)
            {
                throw new ArithmeticException("Конвертирование заданных данных невозможно.", ex);
            }
        }
                                                                                             
        /// <summary>
        /// Проверяет признак летнего времени во временной метке CP32Time2a.
        /// </summary>
        /// <param name="value">CP32Time2a</param>
        /// <param name="startIndex">Стартовый индекс в CP32Time2a</param>
        /// <returns>true:  установлен летний бит
        ///          false: иначе</returns>
        public static bool IsSummerTimeCP32(IList<byte> value, int startIndex)
        {
            // Daylight saving is bit 7 of the hours byte (offset 3).
            return (value[startIndex + 3] & 0x80) != 0;
        }

        /// <summary>
        /// Конвертирует временной метки CP32Time2a в структуру System.TimeSpan.
        /// </summary>
        /// <param name="value">Упорядоченная коллекция байт, содержащая временную метку CP32Time2a</param>
        /// <param name="startIndex">Стартовый индекс в упорядоченной коллекции байт</param>
        /// <param name="incorrect">true: в метке установлен бит недостоверности метки (IV=1),
        ///                         считыватель шины времени дал сбой.
        ///                         В этом случае, метка может содержать ошибочные данные
        ///                         false: иначе</param>
        /// <returns>время CP32Time2a</returns>
        public static TimeSpan ToTimeSpanFromCP32(IList<byte> value, int startIndex, out bool incorrect)
        {
            // IV is bit 7 of the minutes byte. Bit 6 is masked off below and is never read.
            incorrect = (value[startIndex + 2] & 0x80) != 0;
            var ms = value[startIndex] + (value[startIndex + 1] << 8); // двухбайтовое время с точностью до мс      
            var msD = ms % 1000;
            var sD = ms / 1000;
            var mD = value[startIndex + 2] & 0x3F;
            var hD = value[startIndex + 3] & 0x1F;
            // The fields are validated before the TimeSpan is built. Example: ms 60000 or minute
            // 60 throws, and does not carry over into the next unit.
            if (ms >= 60000 || mD >= 60 || hD >= 24) // проверка нормальности времени
                throw new ArgumentException("Обнаружены запрещенные значения времени.");
            return new TimeSpan(0, hD, mD, sD, msD);
        }

        /// <summary>
        /// Конвертирует временной метки CP32Time2a в структуру System.TimeSpan.
        /// </summary>
        /// <param name="value">Упорядоченная коллекция байт, содержащая временную метку CP32Time2a</param>
        /// <param name="startIndex">Стартовый индекс в упорядоченной коллекции байт</param>
        /// <returns>время CP32Time2a. 
        /// TimeSpan.MinValue - Время метки не корректно: считыватель шины времени дал сбой, 
        ///    либо началось новое суточное время после корректировки часов</returns>
        public static TimeSpan ToTimeSpanFromCP32(IList<byte> value, int startIndex)
        {
            bool incompatible;
            var timeSpan = ToTimeSpanFromCP32(value, startIndex, out incompatible);
            // The invalid flag and a real time are merged into one result: an invalid stamp comes
            // back as TimeSpan.MinValue, whatever time it carries.
            return incompatible ? TimeSpan.MinValue : timeSpan;
        }

        /// <summary>
        /// Конвертирует временную метку CP56Time2a в System.DateTime.
        /// </summary>
        /// <param name="value">Упорядоченная коллекция байт, содержащая временную метку CP56Time2a</param>
        /// <param name="startIndex">Стартовый индекс в упорядочной коллекции байт</param>
        /// <param name="incorrect">true: в метке установлен бит недостоверности метки (IV=1),
        ///                         считыватель шины времени дал сбой.
        ///                         В этом случае, метка может содержать ошибочные данные
        ///                         false: иначе</param>
        /// <returns>временная метка CP56Time2a</returns>
        public static DateTime ToDateTimeFromCP56(IList<byte> value, int startIndex, out bool incorrect)
        {
            var time = ToTimeSpanFromCP32(value, startIndex, out incorrect);
            // Despite the names, hD holds the day, dD the month and mD the year.
            int hD, dD, mD;
            // The day of month is bits 0 to 4; the day of week in bits 5 to 7 is dropped.
            hD = value[startIndex + 4] & 0x1F;
            dD = value[startIndex + 5] & 0x0F;
            // Years are read as 2000 plus the low 7 bits, so 0 to 127 maps to 2000 to 2127. The
            // writer only produces 0 to 99.
            mD = 2000 + (value[startIndex + 6] & 0x7F);
            try
            {
                // The daylight saving bit is ignored, and the result has DateTimeKind.Unspecified.
                return new DateTime(mD, dD, hD) + time;
            }
            catch (ArgumentOutOfRangeException)
            {
                // This clause comes before the ArgumentException clause, so an impossible date
                // (day 0, month 13, 31 February) lands here.
                throw new ArgumentException("Обнаружены запрещенные значения даты.");
            }
            catch (ArgumentException)
            {
               throw new ArgumentException("Возвращаемое значение больше чем System.DateTime.MaxValue.");
            }
        }

        /// <summary>
        /// Конвертирует временную метку CP56Time2a в System.DateTime.
        /// </summary>
        /// <param name="value">Упорядоченная коллекция байт, содержащая временную метку CP56Time2a</param>
        /// <param name="startIndex">Стартовый индекс в упорядочной коллекции байт</param>
        /// <returns>Временная метка CP56Time2a.
        ///          DateTime.MinValue: Некорректная временная метка; возникает при неисправности 
        ///          считывателя времени спутника и при переходе на сезонное время</returns>
        public static DateTime ToDateTimeFromCP56(IList<byte> value, int startIndex)
        {
            bool incorrect;
            var dateTime = ToDateTimeFromCP56(value, startIndex, out incorrect);
            // As with CP32, an invalid stamp comes back as DateTime.MinValue instead of a value
            // with a flag.
            return incorrect ? DateTime.MinValue : dateTime;
        }

        /// <summary>
        /// Конвертирует последовательность байт (старшие 12 бит - измеряемое значение) в число f из диапазона [-1..1).
        /// </summary>
        /// <param name="value">Упорядоченная коллекция байт</param>
        /// <param name="startIndex">Стартовый индекс в упорядоченной коллекции байт</param>
        /// <returns>число с плавающей запятой</returns>
        public static float ToSingleFromCP16(IList<byte> value, int startIndex)
        {
            // Masking with 0xFFFB clears bit 2 (a reserved bit) before the checks, so it cannot
            // affect the clamp codes.
            var intValue = (value[startIndex] + (value[startIndex + 1] << 8)) & 0xFFFB;
            if (intValue == 0x8001) return float.NegativeInfinity; // OV=1, переполнение:     f < -1 или значение, передаваемое другим способом      
            if (intValue == 0x7FF9) return float.PositiveInfinity; // OV=1, исходные данных 1: f >= 1 или значение, передаваемое другим способом
            // Once the two clamp codes are handled, any OV or IV bit makes the value NaN instead
            // of a number.
            if ((intValue & 0x0003) != 0) return float.NaN;        // OV=1 или IV=1, исходные данные 2: IEC60870 требует это значение. 

            // в других случаях IV всегда равен 0
            var f = (intValue >> 3) & 0xFFF; // (A) - 12 старших разрядов элемента данных под измеряемые значения - это значения, сдвинутые на три разряда влево
            if ((intValue & 0x8000) != 0) // нечетный бит знака; OF не учитывается
                f -= 0x1000; // 13-тибитный числовой формат другого способа сложения в соответствии с IEEE754, (Б)
            return f / 4096f; // принятие компонентов (A), (B) означает, что коэффициент преобразования равен 4096
        }

        /// <summary>
        /// Конвертирует последовательность байт IntValue = Value[0] + (Value[1] << 8) в число.
        /// </summary>
        /// <param name="value">Упорядоченная коллекция байт из двух элементов</param>
        /// <param name="startIndex">Стартовый индекс в упорядоченной коллекции байт</param>
        /// <returns>16-разрядное число со знаком</returns>
        public static short ToInt16(IList<byte> value, int startIndex)
        {
            return (short)(value[startIndex] + (value[startIndex + 1] << 8));
        }

        /// <summary>
        /// Конвертирует последовательность байт IntValue = Value[0] + (Value[1] << 8) в число.
        /// </summary>
        /// <param name="value">Упорядоченная коллекция байт из двух элементов</param>
        /// <param name="startIndex">Стартовый индекс в упорядоченной коллекции байт</param>
        /// <returns>16-разрядное неотрицательное число</returns>
        public static ushort ToUInt16(IList<byte> value, int startIndex)
        {
            return (ushort)(value[startIndex] + (value[startIndex + 1] << 8));
        }

        /// <summary>
        /// Конвертирует последовательность байт стандарта IEC103 в число тпа System.Single.
        /// </summary>
        /// <param name="value">Упорядоченная коллекция байт из четырёх элементов</param>
        /// <param name="startIndex">Стартовый индекс в упорядоченной коллекции байт</param>
        /// <returns>4-хбайтное число тпа System.Single</returns>
      public static float ToSingle(IList<byte> value, int startIndex)
      {
         // A byte[] is passed through unchanged, without GetSubArray, and is then read from offset
         // 0, so startIndex is not applied to arrays.
         var bytes = (value as byte[]) ?? value.GetSubArray(startIndex, 4);
         return BitConverter.ToSingle(bytes, 0);
      }

        /// <summary>
        /// Возвращает массив объектов, учитывающих тип объекта General Data Type и его длину.
        /// </summary>
        /// <param name="value">Последовательность байт</param>
        /// <param name="number">Число объектов General Data Type</param>
        /// <param name="dataType">Тип объекта</param>
        /// <param name="dataSize">Длина объекта</param>
        /// <returns>Массив объектов произвольных типов, определённых параметром dataType.
        ///          В случае ошибки возвращает null.</returns>
        public static object[] ToGenericDataType(IList<byte> value, int number, GenericDataType dataType, int dataSize)
        {
            try
            {
                // On any error the whole result is null, with no partial array and no exception.
                var values = new object[number];
                if (dataType == GenericDataType.BitArray)
                {
                    var i = 0;
                    for (var j = 0; j < number; j++)
                    {
                        var array = new bool[dataSize];
                        for (var k = 0; k < dataSize; k++)
                        {
                            // Bits are read least significant first and continuously across items,
                            // matching how GetBytesOfGenericDataType packs them.
                            array[k] = (value[i / 8] & (1 << (i % 8))) != 0;
                            i++;
                        }
                        values[j] = array;
                    }
                }
                else
                {
                    for (var i = 0; i < number; i++)
                    {
                       // Items are cut from offset 0 in slices of dataSize bytes. The item size
                       // must match the type, or the null return above applies.
                       values[i] = ToItemOfGenericDataType(value.GetSubArray(i * dataSize, dataSize), dataType);
                    }
                }
                return values;
            }
            catch
            {
               // Every parse failure, including a length mismatch or a bad time stamp in an item,
               // gives null.
               return null;
            }
        }

        /// <summary>
        /// Конвертирует последовательность байт, в соответствии с заданными типом и форматом, в объект.
        /// </summary>
        /// <param name="value">Последовательность байт</param>
        /// <param name="type">Тип объекта</param>
        /// <returns>Объект заданного типа или null, если тип не указан или число байт не соответствует формату.</returns>
        private static object ToItemOfGenericDataType(byte[] value, GenericDataType type)
        {
            try
            {
                switch (type)
                {
                    case GenericDataType.String:
                        return Encoding.Default.GetString(value);
                    case GenericDataType.UnsignedInteger:
                    case GenericDataType.ExternalTextNumber:
                    case GenericDataType.GenericReplyCode:
                    case GenericDataType.Index:
                        {
                            if (value.Length == 8) return BitConverter.ToUInt64(value, 0);
                            // Lengths 5 to 7 are zero-extended to 8 bytes and returned as ulong.
                            if (value.Length > 4 && value.Length < 8) // например, в msg103.dat длиной 28 байт
                            {                                         // RI - 53 (длина 7 байт)
                                var longBytes = new byte[8];
                                value.CopyTo(longBytes, 0);
                                return BitConverter.ToUInt64(longBytes, 0);
                            }
                            if (value.Length == 4) return BitConverter.ToUInt32(value, 0);
                            // The return type depends on the length: 3 bytes and 1 byte give a
                            // boxed int, 2 bytes give ushort, 4 bytes give uint, and 5 to 8 bytes
                            // give ulong. Callers must not unbox to one fixed type.
                            if (value.Length == 3) return value[0] + (value[1] << 8) + (value[2] << 16);
                            if (value.Length == 2) return BitConverter.ToUInt16(value, 0);
                            if (value.Length == 1) return value[0];
                            throw new DataException();
                        }
                    case GenericDataType.SignedInteger:
                        {
                            if (value.Length == 8)
                                return BitConverter.ToInt64(value, 0);
                            if (value.Length > 4 && value.Length < 8) // например, в msg103.dat длиной 28 байт
                            {                                         // RI - 53 (длина 7 байт)
                                var longBytes = new byte[8];
                                value.CopyTo(longBytes, 0);
                                // Sign extension: when the top bit of the last byte is set, the
                                // missing high bytes are filled with 0xFF so the value stays
                                // negative.
                                if ((value[value.Length - 1] & 0x80) != 0) // знак отрицательный - продолжить байты 255
                                {
                                    for (var i = value.Length; i < 8; i++)
                                        longBytes[i] = 0xFF;
                                }
                                return BitConverter.ToInt64(longBytes, 0);
                            }
                            if (value.Length == 4)
                                return BitConverter.ToInt32(value, 0);
                            if (value.Length == 3)
                            {
                                var result = (value[0] + (value[1] << 8) + (value[2] << 16));
                                // Sign extension by hand for 24 bits. Example: FF FF FF gives
                                // 0x7FFFFF - 0x800000 = -1.
                                return (result & 0x7FFFFF) + ((result & 0x800000) != 0 ? -0x800000 : 0);
                            }
                            if (value.Length == 2)
                                return BitConverter.ToInt16(value, 0);
                            if (value.Length == 1)
                                return (value[0] & 0x7F) + ((value[0] & 0x80) != 0 ? -0x80 : 0);
                            throw new DataException();
                        }
                    case GenericDataType.UnsignedFixed:
                        {
                            if (value.Length < 1 || value.Length > 8) throw new DataException();
                            ulong result = 0;
                            for (var i = 0; i < value.Length; ++i)
                                result += (ulong)value[i] << (i * 8);
                            // All bits set is read as positive infinity, matching how the writer
                            // saturates values of 1 or more.
                            if (result == ulong.MaxValue >> (64 - value.Length * 8)) return double.PositiveInfinity;
                            return result / Math.Pow(2, value.Length * 8);
                        }
                    case GenericDataType.SignedFixed:
                        if (value.Length < 1 || value.Length > 8) throw new DataException();
                        ulong uResult = 0;
                        for (var i = 0; i < value.Length; ++i)
                            uResult += (ulong)value[i] << (i * 8);
                        var expn = 1UL << (value.Length * 8 - 1);
                        // 0x7F.. and 0x80.. are the saturation codes of the writer, so they come
                        // back as infinities and not as the fractions next to ±1.
                        if (uResult == (expn - 1)) return double.PositiveInfinity;
                        if (uResult == expn) return double.NegativeInfinity;
                        var expn2 = 1UL << (value.Length * 8 - 1);
                        // Two's complement done by hand: the magnitude bits minus the sign weight,
                        // divided by the sign weight. Example: 0xC0 gives (64 - 128) / 128 = -0.5.
                        return ((double)(uResult & (expn2 - 1)) - (uResult & expn2)) / expn2;
                    case GenericDataType.Single:
                        if (value.Length != 4) throw new DataException();
                        return BitConverter.ToSingle(value, 0);
                    case GenericDataType.Double:
                        if (value.Length != 8) throw new DataException();
                        return BitConverter.ToDouble(value, 0);
                    case GenericDataType.DoublePointInfo:
                        if (value.Length != 1) throw new DataException();
                        // Only code 2 counts as on; codes 0, 1 and 3 all read as false.
                        return (value[0] & 3) == 2;
                    case GenericDataType.ExtendedDoublePoint:
                        if (value.Length != 1) throw new DataException();
                        return (DoublePointInfoEx)(value[0] & 3);
                    case GenericDataType.MeasurandWithQuality:
                        if (value.Length != 2) throw new DataException();
                        return ToSingleFromCP16(value, 0);
                    case GenericDataType.BinaryTime:
                        if (value.Length != 7) throw new DataException();
                        // Only the 7-byte form is read back, although the writer also produces the
                        // 4-byte form. An invalid stamp comes back as DateTime.MinValue.
                        return ToDateTimeFromCP56(value, 0);
                    case GenericDataType.Gin:
                        if (value.Length != 2) throw new DataException();
                        return new GIN(value[0], value[1]);
                    case GenericDataType.RelativeTime:
                        if (value.Length != 2) throw new DataException();
                        return BitConverter.ToUInt16(value, 0);
                    case GenericDataType.FunInf:
                        if (value.Length != 2) throw new DataException();
                        // The order here is Fun then Inf, the same as the FunInf branch of the
                        // writer.
                        return new FunInf(value[0], value[1]);
                    case GenericDataType.TimeTaggedMessage:
                        if (value.Length != 6) throw new DataException();
                        var tm = new TimeTaggedMessage { Value = value[0] == 2 };
                        // The first byte must be exactly 1 or 2; anything else makes the item
                        // fail.
                        if (!tm.Value && value[0] != 1) throw new DataException();
                        bool incorrect;
                        tm.Time = ToTimeSpanFromCP32(value, 1, out incorrect);
                        tm.TimeIsInvalid = incorrect;
                        tm.InfoId = value[5];
                        return tm;
                    case GenericDataType.TimeTaggedMessageWithTime:
                        if (value.Length != 10) throw new DataException();
                        var tmt = new TimeTaggedMessageWithTime { Value = value[0] == 2 };
                        if (!tmt.Value && value[0] != 1) throw new DataException();
                        tmt.RelativeTime = BitConverter.ToUInt16(value, 1);
                        tmt.FaultNumber = BitConverter.ToUInt16(value, 3);
                        bool incorrectT;
                        tmt.Time = ToTimeSpanFromCP32(value, 5, out incorrectT);
                        tmt.TimeIsInvalid = incorrectT;
                        tmt.InfoId = value[9];
                        return tmt;
                    case GenericDataType.TimeTaggedMeasurandWithTime:
                        if (value.Length != 12) throw new DataException();
                        var mt = new TimeTaggedMeasurandWithTime();
                        mt.Value = BitConverter.ToSingle(value, 0);
                        mt.RelativeTime = BitConverter.ToUInt16(value, 4);
                        mt.FaultNumber = BitConverter.ToUInt16(value, 6);
                        bool incorrectM;
                        mt.Time = ToTimeSpanFromCP32(value, 8, out incorrectM);
                        mt.TimeIsInvalid = incorrectM;
                        return mt;
                    default:
                        // Types with no case here, EmptyItem among them, return the raw bytes
                        // unchanged.
                        return value;
                }
            }
            catch (Exception ex)
            {
                throw new ArithmeticException("Конвертирование заданных данных невозможно.", ex);
            }
        }

        /// <summary>
        /// Конвертирует object в указанный тип данных General Data Type.
        /// </summary>
        /// <param name="value">Объект для конвертации</param>
        /// <param name="type">Тип General Data Type</param>
        /// <returns>Результат конвертирования</returns>
        public static object ToItemOfGenericDataType(object value, GenericDataType type)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            try
            {
                switch (type)
                {
                    case GenericDataType.String:
                        return System.Convert.ToString(value);
                    case GenericDataType.UnsignedInteger:
                    case GenericDataType.ExternalTextNumber:
                    case GenericDataType.GenericReplyCode:
                    case GenericDataType.Index:
                        return System.Convert.ToUInt64(value);
                    case GenericDataType.SignedInteger:
                        return System.Convert.ToInt64(value);
                    case GenericDataType.UnsignedFixed:
                        return System.Convert.ToSingle(value);
                    case GenericDataType.SignedFixed:
                        return System.Convert.ToSingle(value);
                    case GenericDataType.Single:
                        return System.Convert.ToSingle(value);
                    case GenericDataType.Double:
                        return System.Convert.ToDouble(value);
                    case GenericDataType.DoublePointInfo:
                        // Unlike the byte reader, this accepts any value that Convert.ToInt16
                        // takes, including strings, and keeps only the low 2 bits.
                        return ((System.Convert.ToInt16(value) & 3) == 2);
                    case GenericDataType.ExtendedDoublePoint:
                        return (DoublePointInfoEx)(System.Convert.ToInt16(value) & 3);
                    case GenericDataType.MeasurandWithQuality:
                        return System.Convert.ToSingle(value);
                    case GenericDataType.BinaryTime:
                        return System.Convert.ToDateTime(value);
                    case GenericDataType.Gin:
                    case GenericDataType.RelativeTime:
                    case GenericDataType.FunInf:
                    case GenericDataType.TimeTaggedMessage:
                    case GenericDataType.TimeTaggedMessageWithTime:
                    case GenericDataType.TimeTaggedMeasurandWithTime:
                        // These types are compound structures with no single scalar form, so no
                        // conversion from an arbitrary object is offered.
                        throw new NotSupportedException();
                    default:
                        return value;
                }
            }
            catch (Exception ex)
            {
                throw new ArithmeticException("Конвертирование заданных данных невозможно.", ex);
            }
        }

        #endregion
    }
}
