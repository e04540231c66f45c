/*
 * Gathers static helpers and small types: alphanumeric text checks, splitting numbers into decimal
 * places or mantissa and exponent, decoding packed-BCD timestamps and IP text, and reading
 * primitive values to or from their in-memory bytes. It also fits natural cubic splines, looks up
 * piecewise ApproxCoeff entries, parses numbers written with either separator, and moves temp
 * files after a free-space check. MoveTempFileWithCheckFreeSpace runs CheckFreeSpaceForMoveFile,
 * then DeleteFile on the target, then the move, and finally deletes the temporary file.
 * CircularBuffer overwrites its oldest items once full, and Furie accumulates samples that
 * CalculateAmp later truncates and analyses at one frequency.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using Melrevio.UUtils.Properties;

namespace Melrevio.UUtils
{
    public class Utils
    {
        /// <summary>
        /// Upper-cases the input and returns false as soon as any character falls outside A–Z and
        /// 0–9, so "ab12" is true and "ab-1" false; an empty string is true because Any finds
        /// nothing, and a null input throws.
        /// </summary>
        public static bool StringContainsOnlyDigitAndEngSymbols(string input)
        {
            const string avalableSimbols = @"ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890";
            return !input.ToUpper().ToCharArray().Any(ch => avalableSimbols.Contains(ch.ToString()) == false);
        }

        /// <summary>
        /// A character fails only when it is outside A–Z/0–9 and also missing from exclusionChar,
        /// so "ab-1" with {'-'} is true; a null exclusionChar allows nothing extra, and excluded
        /// characters are compared after upper-casing.
        /// </summary>
        public static bool StringContainsOnlyDigitAndEngSymbolsExclusion(string input, char[] exclusionChar)
        {
            const string avalableSimbols = @"ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890";
            return
                !input.ToUpper().ToCharArray().Any(
                    ch =>
                    avalableSimbols.Contains(ch.ToString()) == false && (exclusionChar == null ||
                    exclusionChar.Contains(ch) == false));
        }

        /// <summary>
        /// Returns how many decimal places reach the first significant digit: 0.0042 gives log10
        /// −2.37, floor −3, result 3; 0.5 gives 1; any value of 1 or more, and any value of 0 or
        /// below, gives 0.
        /// </summary>
        public static int GetDoublePrecision(double val)
        {
            if (val > 0)
            {
                var prec = (int)Math.Floor(Math.Log10(val));
                if (prec > 0)
                    prec = 0;
                else prec = -prec;
                return prec;
            }
            return 0;
        }

        /// <summary>
        /// Each of bytes 0–5 holds packed BCD, high nibble tens and low nibble units (0x59 → 59),
        /// read as seconds, minutes, hours, day, month and years after 2000; bytes 6–7 are
        /// milliseconds in machine byte order. Needs at least 8 bytes, and out-of-range fields make
        /// the DateTime constructor throw.
        /// </summary>
        public static DateTime BCDByteArrayToDateTime(byte[] data)
        {
            return new DateTime(2000 + ((data[5] >> 4) * 10) + (data[5] & 0x0F),
                                ((data[4] >> 4) * 10) + (data[4] & 0x0F),
                                ((data[3] >> 4) * 10) + (data[3] & 0x0F),
                                ((data[2] >> 4) * 10) + (data[2] & 0x0F),
                                ((data[1] >> 4) * 10) + (data[1] & 0x0F),
                                ((data[0] >> 4) * 10) + (data[0] & 0x0F),
                                BitConverter.ToInt16(data, 6));
        }

        public static IPAddress TextToIPAddress(string text)
        {
            // Dashes are removed before splitting, so "192-168.1.1" reads as 192168 in the first
            // part, which is then clamped to 255.
            text = text.Replace("-", "");
            // Counter captured by the Where lambda: it passes only the first four dot-separated
            // parts, relying on the query being enumerated once, in order, by string.Join.
            var i = 0;
            return
                IPAddress.Parse(
                    string.Join(".",
                                text.Split('.').Where(str =>
                                                              {
                                                                  var iTemp = i;
                                                                  ++i;
                                                                  return iTemp < 4;
                                                              }).Select(
                                                                  strOctet =>
                                                                  {
                                                                      int temp;
                                                                      if (false == Int32.TryParse(strOctet, out temp))
                                                                      {
                                                                          temp = 0;
                                                                      }
                                                                      if (temp > 255) temp = 255;
                                                                      return temp;
                                                                  })));
        }

        /// <summary>
        /// Copies the four bytes of the int as they lie in memory, so the order is the machine's:
        /// on a little-endian CPU 0x01020304 gives {04, 03, 02, 01}.
        /// </summary>
        public static unsafe byte[] ToByteArray(int value)
        {
            var buffer = new byte[4];
            var p = &value;
            var t = (byte *)p;
            buffer[0] = *t;
            buffer[1] = *(t + 1);
            buffer[2] = *(t + 2);
            buffer[3] = *(t + 3);
            return buffer;
        }

        /// <summary>
        /// Same byte copy for a float, exposing its IEEE 754 bits; 1.0f gives {00, 00, 80, 3F} on a
        /// little-endian CPU.
        /// </summary>
        public static unsafe byte[] ToByteArray(float value)
        {
            var buffer = new byte[4];
            var p = &value;
            var t = (byte*)p;
            buffer[0] = *t;
            buffer[1] = *(t + 1);
            buffer[2] = *(t + 2);
            buffer[3] = *(t + 3);
            return buffer;
        }

        /// <summary>
        /// Copies all eight bytes of the long in memory order through the byte pointer.
        /// </summary>
        public static unsafe byte[] ToByteArray(long value)
        {
            var buffer = new byte[8];
            var p = &value;
            var t = (byte *)p;
            for (var i = 0; i < 8; ++i)
                buffer[i] = t[i];
            return buffer;
        }

        /// <summary>
        /// Copies the two bytes of the ushort in memory order.
        /// </summary>
        public static unsafe byte[] ToByteArray(ushort value)
        {
            var buffer = new byte[2];
            var valuep = &value;
            var bp = (byte *)valuep;
            buffer[0] = *bp;
            buffer[1] = *(bp + 1);
            return buffer;
        }

        /// <summary>
        /// Reads the first two bytes of the array as a ushort in machine byte order; extra bytes
        /// are ignored.
        /// </summary>
        public static unsafe ushort ByteArrayToUShort(byte[] value)
        {
            var retVal = (ushort)0;
            fixed (byte* p = value)
            {
                retVal = *(ushort*)p;
            }
            return retVal;
        }

        /// <summary>
        /// Reads four bytes starting at index; List.CopyTo throws ArgumentException when fewer than
        /// four remain. Copying into a fresh buffer first gives a pinned array start for the
        /// pointer read.
        /// </summary>
        public static unsafe int ByteArrayToInt(List<byte> data, int index)
        {
            var retVal = 0;
            var buffer = new byte[4];
            data.CopyTo(index, buffer, 0, 4);
            fixed (byte* p = buffer)
            {
                retVal = *(int*)p;
            }
            return retVal;
        }

        /// <summary>
        /// Same read for an array; an index too close to the end throws IndexOutOfRangeException in
        /// the copy loop.
        /// </summary>
        public static unsafe int ByteArrayToInt(byte[] data, int index)
        {
            var retVal = 0;
            var buffer = new byte[4];
            for (var i = index; i < index + 4; ++i)
                buffer[i - index] = data[i];
            fixed (byte* p = buffer)
            {
                retVal = *(int*)p;
            }
            return retVal;
        }

        /// <summary>
        /// Reads eight bytes from index as a long in machine byte order; CopyTo throws when fewer
        /// remain.
        /// </summary>
        public static unsafe long ByteArrayToInt64(List<byte> data, int index)
        {
            var retVal = 0L;
            var buffer = new byte[8];
            data.CopyTo(index, buffer, 0, 8);
            fixed (byte* p = buffer)
            {
                retVal = *(long*) p;
            }
            return retVal;
        }

        public static unsafe long ByteArrayToInt64(byte[] data, int index)
        {
            var retVal = 0L;
            var buffer = new byte[8];
            for (var i = index; i < index + 8; ++i)
                buffer[i - index] = data[i];
            fixed (byte* p = buffer)
            {
                retVal = *(long*)p;
            }
            return retVal;
        }

        /// <summary>
        /// Reads four bytes from index as a uint; CopyTo throws when fewer remain.
        /// </summary>
        public static unsafe uint ByteArrayToUInt(List<byte> data, int index)
        {
            var retVal = 0U;
            var buffer = new byte[4];
            data.CopyTo(index, buffer, 0, 4);
            fixed (byte* p = buffer)
            {
                retVal = *(uint*)p;
            }
            return retVal;
        }

        public static unsafe uint ByteArrayToUInt(byte[] data, int index)
        {
            var retVal = 0U;
            var buffer = new byte[4];
            for (var i = index; i < index + 4; ++i)
                buffer[i - index] = data[i];
            fixed (byte* p = buffer)
            {
                retVal = *(uint*)p;
            }
            return retVal;
        }

        /// <summary>
        /// The long is cast to ulong with its bit pattern kept in the default unchecked context, so
        /// all bytes 0xFF give 0xFFFFFFFFFFFFFFFF.
        /// </summary>
        public static unsafe ulong ByteArrayToULong(List<byte> data, int index)
        {
            var retVal = 0UL;
            var buffer = new byte[8];
            data.CopyTo(index, buffer, 0, 8);
            fixed (byte* p = buffer)
            {
                retVal = (ulong) *(long*) p;
            }
            return retVal;
        }

        public static unsafe ulong ByteArrayToULong(byte[] data, int index)
        {
            var retVal = 0UL;
            var buffer = new byte[8];
            for (var i = index; i < index + 8; ++i)
                buffer[i - index] = data[i];
            fixed (byte* p = buffer)
            {
                retVal = (ulong)*(long*)p;
            }
            return retVal;
        }

        /// <summary>
        /// Unlike the other List overloads, this one returns 0 instead of throwing when fewer than
        /// two bytes remain after index.
        /// </summary>
        public static unsafe ushort ByteArrayToUShort(List<byte> data, int index)
        {
            var retVal = (ushort)0;
            if (data.Count < index + 2) return retVal;

            var buffer = new byte[2];
            data.CopyTo(index, buffer, 0, 2);
            fixed (byte* p = buffer)
            {
                retVal = *(ushort*)p;
            }
            return retVal;
        }

        /// <summary>
        /// Reads data[index] and data[index + 1] as a ushort in machine byte order.
        /// </summary>
        public static unsafe ushort ByteArrayToUShort(byte[] data, int index)
        {
            var retVal = (ushort)0;
            var buffer = new byte[2];
            buffer[0] = data[index];
            buffer[1] = data[index + 1];
            fixed (byte* p = buffer)
            {
                retVal = *(ushort*)p;
            }
            return retVal;
        }

        /// <summary>
        /// Reads two bytes from index as a signed short; 0xFF 0xFF gives −1.
        /// </summary>
        public static unsafe short ByteArrayToShort(List<byte> data, int index)
        {
            var retVal = (short)0;
            var buffer = new byte[2];
            data.CopyTo(index, buffer, 0, 2);
            fixed (byte* p = buffer)
            {
                retVal = *(short*)p;
            }
            return retVal;
        }

        public static unsafe short ByteArrayToShort(byte[] data, int index)
        {
            var retVal = (short) 0;
            var buffer = new byte[2];
            buffer[0] = data[index];
            buffer[1] = data[index+1];
            fixed (byte* p = buffer)
            {
                retVal = *(short*) p;
            }
            return retVal;
        }

        /// <summary>
        /// Reads eight bytes from index as an IEEE 754 double in machine byte order.
        /// </summary>
        public static unsafe double ByteArrayToDouble(List<byte> data, int index)
        {
            var retVal = (double)0;
            var buffer = new byte[8];
            data.CopyTo(index, buffer, 0, 8);
            fixed(byte* p = buffer)
            {
                retVal = *(double*)p;
            }
            return retVal;
        }

        public static unsafe double ByteArrayToDouble(byte[] value)
        {
            // Throws UUtilsException for fewer than 8 bytes; otherwise only the first 8 are used.
            if (value.Length < 8) throw new UUtilsException("Not enought data at ByteArrayToDouble(byte[] value) function");
            var retVal = (double)0;
            fixed (byte* p = value)
            {
                retVal = *(double*)p;
            }
            return retVal;
        }

        //------------------------------------------------------------------------------
        // Расчет коэффициентов аппроксимации на основе матрицы критериальных моментов.
        // Кубическими сплайнами на основе переменного шага.
        // aa,bb,cc,dd ==> (ax^3+bx^2+cx+d);
        // M - расчетные точки; T - критериальные моменты; countPoint - количество отделов.
        //------------------------------------------------------------------------------
        public static void calcKoefApprox(ref double[] aa, ref double[] bb, ref double[] cc, ref double[] dd, double[] M, double[] T, uint countPoint)
        {
            // This fits a natural cubic spline: d1..d4 form a tridiagonal system for the second
            // derivatives c, solved by a forward sweep (p, q) and back substitution. Segment i,
            // covering M[i] to M[i+1], gets its coefficients in aa[i]..dd[i], so those arrays need
            // countPoint − 1 slots. M must strictly increase; equal neighbours give h = 0 and
            // infinite or NaN values.
            if (countPoint == 0) return;
            var x = countPoint;
            var h = new double[x];
            var d1 = new double[x];
            var d2 = new double[x];
            var d3 = new double[x];
            var d4 = new double[x];
            var p = new double[x];
            var q = new double[x];
            var c = new double[x];
            var cxb = new double[x];
            var bx = new double[x];
            var sx = new double[x];
            for (uint k = 1; k < countPoint; k++)
            {
                // h[k] is the width of interval k; h[0] stays 0 and is never read.
                h[k] = M[k] - M[k - 1];
            }
            for (uint i = 1; i < countPoint - 1; i++)
            {
                d1[i] = h[i];
                d2[i] = 2 * (h[i] + h[i + 1]);
                d3[i] = h[i + 1];
                // Right-hand side is six times the change in slope across point i; with M =
                // {0,1,2} and T = {0,1,0} it is 6·(−1 − 1) = −12.
                d4[i] = 6 * ((T[i + 1] - T[i]) / h[i + 1] - (T[i] - T[i - 1]) / h[i]);
            }
            // The end rows read 1·c = 0, fixing zero second derivative at both ends, which makes
            // the spline natural.
            d1[0] = 0; d2[0] = 1; d3[0] = 0; d4[0] = 0; d1[countPoint - 1] = 0; d2[countPoint - 1] = 1; d3[countPoint - 1] = 0; d4[countPoint - 1] = 0;
            for (uint i = 0; i < countPoint - 1; i++)
            {
                p[i + 1] = -d3[i] / (p[i] * d1[i] + d2[i]);
                // Sweep coefficients start from p[0] = q[0] = 0 and give c[i] = p[i+1]·c[i+1] +
                // q[i+1]; in the example p[2] = −0.25 and q[2] = −3.
                q[i + 1] = (d4[i] - d1[i] * q[i]) / (p[i] * d1[i] + d2[i]);
            }
            uint ix = countPoint - 1;
            c[ix] = (d4[ix] - d1[ix] * q[ix]) / (p[ix] * d1[ix] + d2[ix]);
            for (int i = (int)countPoint - 2; i > -1; i--)
            {
                // Back substitution: in the example c[2] = 0, c[1] = −3 and c[0] = 0.
                c[i] = p[i + 1] * c[i + 1] + q[i + 1];
            }
            for (uint i = 1; i < countPoint; i++)
            {
                cxb[i] = (c[i] - c[i - 1]) / h[i];
                // cxb[i] is the third derivative on interval i, bx[i] the slope at its right end
                // M[i] (h·(2c[i] + c[i−1])/6 plus the chord slope), and sx[i] the value there; the
                // example gives cxb[1] = −3, bx[1] = 0 and sx[1] = 1.
                bx[i] = h[i] * c[i] / 2 - cxb[i] * h[i] * h[i] / 6 + (T[i] - T[i - 1]) / h[i];
                sx[i] = T[i];
            }
            for (uint i = 0; i < countPoint - 1; i++)
            {
                // Expands sx + bx·(x−M) + c/2·(x−M)² + cxb/6·(x−M)³ about M = M[i+1] into powers
                // of x; the example segment 0 becomes −0.5x³ + 1.5x, which passes through (0,0)
                // and (1,1).
                aa[i] = cxb[i + 1] / 6;
                bb[i] = (c[i + 1] - cxb[i + 1] * M[i + 1]) / 2;
                cc[i] = cxb[i + 1] * M[i + 1] * M[i + 1] / 2 - c[i + 1] * M[i + 1] + bx[i + 1];
                dd[i] = -cxb[i + 1] * M[i + 1] * M[i + 1] * M[i + 1] / 6 + c[i + 1] * M[i + 1] * M[i + 1] / 2 - bx[i + 1] * M[i + 1] + sx[i + 1];
            }

        }

        public static double frexp(double x, ref int expptr)
        {
            // Splits x into a mantissa and a power of two so that x = result · 2^expptr; 12
            // becomes 0.75 with expptr 4, and 0 returns 0 with expptr 0.
            expptr = 0;
            if (x == 0) return x;
            // x of magnitude 1 or more is halved, and of magnitude under 0.5 doubled, until its
            // magnitude lies in [0.5, 1); the sign is kept.
            if (System.Math.Abs(x) >= 1)
            {
                while (System.Math.Abs(x) >= 1.0)
                {
                    x /= 2.0;
                    expptr = expptr + 1;
                }
                return x;
            }
            else if (System.Math.Abs(x) < 0.5)
            {
                while (System.Math.Abs(x) < 0.5)
                {
                    x *= 2.0;
                    expptr = expptr - 1;
                }
                return x;
            }
            return x;
        }

        public static double ApproxPoint(ApproxCoeff[] approxCoeff, double x)
        {
            // A null or empty table yields 0.
            if (approxCoeff == null || approxCoeff.Length == 0)
                return 0;

            var y = approxCoeff[approxCoeff.Length - 1].F;

            // Outside the table's range x is clamped to the first or last entry's F; inside it,
            // the segment with X[i] <= x < X[i+1] is evaluated, which assumes entries sorted by
            // ascending X.
            if (x <= approxCoeff[0].X)
            {
                y = approxCoeff[0].F;
            }
            else if (x >= approxCoeff[approxCoeff.Length - 1].X)
            {
                y = approxCoeff[approxCoeff.Length - 1].F;
            }
            else
            {
                // The loop does not break, so if segments overlapped the last match would win.
                for (int i = 0; i < approxCoeff.Length - 1; ++i)
                {
                    if (x >= approxCoeff[i].X && x < approxCoeff[i + 1].X)
                    {
                        y = approxCoeff[i].CalcPoint(x);
                    }
                }
            }

            // Returns the reciprocal of the looked-up value, for example y = 4 gives 0.25, with 0
            // kept as 0 to avoid division by zero.
            return y == 0 ? 0 : 1 / y;
        }

        public static double Average(ProtAverageMeasure protAverageMeasure, double newValue, double part)
        {
            return protAverageMeasure.CalcAverage(newValue, part);
        }

        public static bool TryParseDouble(string strVal, out double val)
        {
            // Both '.' and ',' are turned into the current culture's decimal separator, so "1.5"
            // and "1,5" parse alike; a number written with thousands separators gains extra
            // decimal separators instead.
            var strNew = strVal.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            strNew = strNew.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            return Double.TryParse(strNew, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign |
                    NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, CultureInfo.CurrentCulture, out val);
        }

        public static bool TryParseFloat(string strVal, out float val)
        {
            var strNew = strVal.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            strNew = strNew.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            // Single-precision version of the same separator swap and parse.
            return Single.TryParse(strNew, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign |
                    NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, CultureInfo.CurrentCulture, out val);
        }

        public static double ParseDouble(string strVal)
        {
            var strNew = strVal.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            strNew = strNew.Replace(",", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            // Same swap as TryParseDouble, but Double.Parse throws FormatException on bad text
            // instead of returning false.
            return Double.Parse(strNew, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign |
                    NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Writes two bytes per item in BitConverter's machine order; {0x0102} gives {02, 01} on a
        /// little-endian CPU.
        /// </summary>
        public static byte[] UShortArrayToByteArray(ushort[] data)
        {
            var lst = new List<byte>();
            foreach (var item in data)
                lst.AddRange(BitConverter.GetBytes(item));
            return lst.ToArray();
        }

        public static void Transfer(IList source, IList target)
        {
            // A null list on either side makes this do nothing.
            if (source == null || target == null)
                return;
            // The target is cleared before the source is read, so passing the same list as both
            // leaves it empty.
            target.Clear();
            foreach (var itemBlock in source)
            {
                target.Add(itemBlock);
            }
        }

        // returns full path of a new uniquely named folder inside the temp directory
        public static string CreateTempFolder()
        {
            var tempPath = Path.GetTempPath();
            var tempFolderName = String.Empty;
            // Path.Combine with an empty name is the temp directory itself, which exists, so the
            // loop always draws at least one GUID and draws again while a folder with that name
            // exists.
            while (Directory.Exists(Path.Combine(tempPath, tempFolderName)))
                tempFolderName = Guid.NewGuid().ToString();
            tempFolderName = Path.Combine(tempPath, tempFolderName);
            Directory.CreateDirectory(tempFolderName);
            return tempFolderName;
        }

        public static bool CheckFreeSpaceForMoveFile(string srcFileName, string dstFileName)
        {
            var targetFolder = Path.GetDirectoryName(dstFileName);
            // A target with no directory part, such as a bare "a.txt", yields an empty folder and
            // throws InvalidOperationException.
            if (string.IsNullOrEmpty(targetFolder))
                throw new InvalidOperationException();
            var freeSpace = new DriveInfo(targetFolder).AvailableFreeSpace;
            var fileLen = new FileInfo(srcFileName).Length;

            // Equal sizes count as enough space.
            return freeSpace >= fileLen;
        }
        public static void DeleteFile(string filename)
        {
            if (File.Exists(filename))
                File.Delete(filename);
        }
        public static void MoveTempFileWithCheckFreeSpace(string tmpFileName, string dstFileName)
        {
            try
            {
                if (!CheckFreeSpaceForMoveFile(tmpFileName, dstFileName))
                    throw new UUtilsException(string.Format(Resources.NoFreeSpace, Path.GetPathRoot(dstFileName)));
                // The existing target is removed first because File.Move fails when the
                // destination exists.
                DeleteFile(dstFileName);
                File.Move(tmpFileName, dstFileName);
            }
            finally
            {
                // Runs on success and failure alike: after a successful move the temp file is
                // already gone, while on any exception it is deleted without being moved.
                DeleteFile(tmpFileName);
            }
        }
    }

    [Serializable]
    public class UUtilsException : Exception
    {
        /// <summary>
        /// Message and inner exception are kept in these fields and combined by the Message
        /// override.
        /// </summary>
        private string message = string.Empty;
        private Exception innerexception = null;

        public UUtilsException()
            : base()
        { }

        // This constructor is needed for serialization.
        protected UUtilsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// The inner exception lives only in the private field and reaches callers through Message;
        /// the base class's InnerException is not given it.
        /// </summary>
        public UUtilsException(string msg)
        {
            message = msg;
        }

        public UUtilsException(string msg, Exception innerexc)
        {
            message = msg;
            innerexception = innerexc;
        }

        public override string Message
        {
            get
            {
                // With message "Read failed" and an inner exception "Timeout", this yields "Read
                // failed (Timeout" plus a newline, the inner stack trace and ")"; without an inner
                // exception it is the message alone.
                string instr = string.Empty;

                if (innerexception != null)
                    instr = innerexception.Message + Environment.NewLine + innerexception.StackTrace;

                if (instr != string.Empty)
                    return this.message + " (" + instr + ")";
                else
                    return this.message;
            }
        }
    }

    public class ArrayConverter<T>
    {
        private T[] ArrayData = null;

        public ArrayConverter(T[] array)
        {
            ArrayData = array;
        }

        public string ConvertToString(int limit = 0)
        {
            string instr = string.Empty;

            if (ArrayData == null)
                return string.Empty;

            // Each element is followed by a space; i++ compares the old count, so for limit 2 the
            // array {1,2,3,4,5} gives "1 2 3 4  etc...", that is limit + 2 elements, and a limit
            // of 0 or below prints every element.
            var i = 0;
            foreach (var o in ArrayData)
            {
                instr = instr + o.ToString() + " ";
                if (limit > 0 && i++ > limit)
                {
                    instr += " etc...";
                    break;
                }
            }

            return instr;
        }
    }

    public class CircularBuffer<T> : IEnumerable<T>
    {
        /// <summary>
        /// Put takes this lock, but GetEnumerator does not; it is public so callers can hold the
        /// same lock while enumerating.
        /// </summary>
        public readonly object syncRoot = new object();
        readonly int capacity;
        T[] buffer = null;

        /// <summary>
        /// size counts stored items, head indexes the oldest, and tail is the next write slot until
        /// the first overwrite, after which it indexes the newest.
        /// </summary>
        int size;
        int head;
        int tail;

        public CircularBuffer(int capacity)
        {
            if (capacity < 0)
                throw new ArgumentException(
                    "capacity must be greater than or equal to zero.",
                    "capacity");

            this.capacity = capacity;
            this.size = 0;
            this.head = 0;
            this.tail = 0;
            this.buffer = new T[capacity];
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Put(T item)
        {
            // если буфер полностью заполнен, перезаписываем самые старые элементы, отсчитывая заново
            lock (syncRoot)
            {
                // Before the first overwrite tail equals capacity, so it wraps to 0 and head moves
                // to 1; later overwrites advance both modulo capacity. With capacity 3, putting a,
                // b, c, d leaves [d, b, c] with head 1, enumerated as b, c, d.
                if (this.size == this.capacity)
                {
                        if (this.tail == capacity)
                        {
                            this.tail = 0;
                            this.head = 1;
                        }
                        else
                        {
                            this.tail = (this.tail + 1) % this.capacity;
                            this.head = (this.head + 1) % this.capacity;
                        }
                        this.buffer[this.tail] = item;
                }
                else
                {
                    this.buffer[this.tail++] = item;
                    this.size++;
                }
            }
        }

        public IEnumerator<T> GetEnumerator() {
            // Yields size items from head onward, wrapping with the modulo, so items come out
            // oldest first.
            for (int bufferIndex = this.head, i = 0; i < this.size; i++, bufferIndex++) {
                bufferIndex %= this.capacity;
                yield return this.buffer[bufferIndex];
            }
        }
    }

    public class Furie
    {
        private readonly int DiscreteFreq = 1200;
        private readonly List<int> _samples = new List<int>();
        private readonly int _freq = 50;

        public Furie(int freq, int discreteFreq)
        {
            _freq = freq;
            DiscreteFreq = discreteFreq;
        }

        public void AddSample(int sample)
        {
            _samples.Add(sample);

        }

        public double CalculateAmp(double rcValue)
        {
            double fX = 0, fY = 0;
            var i = 0;
            // Integer samples per period of _freq: 1200 / 50 = 24. discreteFreq must be at least
            // _freq, otherwise this is 0 and the next line divides by zero.
            var discreteFreq = DiscreteFreq / _freq;
            // Keeps only whole periods, reusing the variable as that count: 100 samples become
            // 4·24 = 96, and the extra 4 are removed from the list for good. Samples are never
            // cleared, so later calls also include earlier ones.
            discreteFreq = _samples.Count / discreteFreq * discreteFreq; 
            _samples.RemoveRange(discreteFreq, _samples.Count - discreteFreq);
            
            foreach (var s in _samples)
            {
                // Correlates the samples with a cosine and a sine at _freq to get the in-phase and
                // quadrature parts of that single DFT bin.
                fX += s * Math.Cos(2.0 * Math.PI * _freq * i / DiscreteFreq * 1.0);
                fY += s * Math.Sin(2.0 * Math.PI * _freq * i / DiscreteFreq * 1.0);
                i++;
            }
            // Scaling by 2/N turns the sums into amplitude components; with less than one period N
            // is 0 and the result becomes NaN.
            fX = 2.0 / discreteFreq * fX;
            fY = 2.0 / discreteFreq * fY;

            var RC = rcValue;
            // This is 1/√(1 + (2π·f·RC)²), the gain magnitude of a first-order RC low-pass at
            // _freq, which the next line divides out.
            var fRCcalc = 1.0 / Math.Sqrt(RC * 2.0 * Math.PI * _freq * 1.0 / 1.0 * (RC * 2.0 * Math.PI * _freq * 1.0 / 1.0) + 1.0);
            // The magnitude √(fX² + fY²) is divided by the RC gain and by √2, which turns a sine's
            // peak into its RMS value, then multiplied by 5.0/1024.0.
            var result = 5.0 / 1024.0 / (fRCcalc * Math.Sqrt(2)) * (Math.Sqrt((fX * fX) + (fY * fY)));
            return result;
        }
    }

    public interface IBasePort
    {
        List<byte> ReadData { get; set; }
        List<byte> WriteData { get; set; }
        int TimeOut { get; set; }
        int Repeat { get; set; }
        bool MayLogMessage { get; set; }

        int Read(int count);
        int Read();
        void Write(List<byte> data);
        bool IsOpen { get; }
    }
}
