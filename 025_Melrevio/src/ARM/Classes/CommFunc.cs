/*
 * Static helpers for the ARM side. They compute scaling coefficients from a device configuration,
 * map the UI culture to a configuration language, and work out the byte layout of vector and chain
 * readouts, split into read blocks of at most 250 bytes. They also convert dates to and from BCD,
 * read version strings from a configuration file, compute protection output bit offsets, classify
 * phase vectors, and build approximation coefficients from protection characteristic points.
 * GetVectorModBusReadSizes and GetVectorModBusReadSizes2 call GetVectorBufSize and
 * GetVectorBufSize2 repeatedly to build a list of block sizes, and GetPacketIndex turns a position
 * in that list into a byte offset. A nested TermEncoding wraps another Encoding and patches a few
 * extended characters in both directions.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Melrevio.ARM;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.Common;
using Melrevio.ARMLib.Debug;
using Melrevio.Common.Properties;
using Melrevio.UUtils;

#endregion

namespace Melrevio.ARM.Classes
{
    /// <summary>
    /// Holds only static methods and the nested TermEncoding; there is no instance state, so call
    /// order does not matter.
    /// </summary>
    public class CommFunc
    {
        /// <summary>
        /// The result depends only on WorkingFrequency.CountSamples, divided by a fixed constant,
        /// 32768 and √2. With 32 samples the sample part of the denominator is 16 × 32768 × √2 ≈
        /// 741455 before the constant is applied, and doubling the sample count halves the result.
        /// </summary>
        public static double Ka(CzgConfigBase config)
        {
            return 1D / (0.005837500000000001 * config.WorkingFrequency.CountSamples / 2D * (Int16.MaxValue + 1) * Math.Sqrt(2));
        }

        /// <summary>
        /// Multiplies a sample-count scale like Ka's, with its own constant, by √(1 + (2π·f·R·C)²)
        /// from LZGConfig. At freq = 0 that factor is exactly 1, and it grows with frequency.
        /// </summary>
        public static double GetKaf(CzgConfigBase config, double freq)
        {
            double w = 2 * Math.PI * freq * config.LZGConfig.C * config.LZGConfig.R;
            w *= w;
            w = Math.Sqrt(1 + w);
            return w / (0.00625 * config.WorkingFrequency.CountSamples / 2D * (Int16.MaxValue + 1) * Math.Sqrt(2));
        }

        public static CzgConfigLanguage GetCurrentLanguage()
        {
            // CultureInfo.Name includes the region for specific cultures, so "en-US" or "es-ES"
            // does not match these cases and falls through to Russian; only the neutral names "en"
            // and "es" select English or Spanish.
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "en":
                    return CzgConfigLanguage.English;
                case "es":
                    return CzgConfigLanguage.Spanish;
                default:
                    return CzgConfigLanguage.Russian;
            }
        }

        /// <summary>
        /// Returns the byte offset of curvector inside a readout that starts at minvector. It sums
        /// the sizes of the vectors before it: 4 bytes for real, calculated and protect vectors, 12
        /// for average vectors, 0 for virtual ones. For example, [real, average, cur] gives 4 + 12
        /// = 16. If curvector lies outside the range, the total size of the range is returned.
        /// </summary>
        public static int CalcXYIndex(CZGConfig config, int minvector, int maxvector, int curvector)
        {
            int result = 0;

            for (int i = minvector; i <= maxvector; i++)
            {
                // Stops before adding the current vector's own size, so the result is its start
                // offset rather than its end.
                if (i == curvector) break;
                if (config.VectorList[i] is CZGRealVector) result += sizeof(Single);
                else if (config.VectorList[i] is CZGCalculatedVector) result += sizeof(Single);
                else if (config.VectorList[i] is CZGProtectVector) result += sizeof(Single);
                else if (config.VectorList[i] is CZGVirtualVector) result = result;
                else if (config.VectorList[i] is CZGAverageVector) result += sizeof(Single) * 3;
            }
            return result;
        }

        /// <summary>
        /// Follows source links recursively until it reaches a Real vector. It returns null for
        /// null input, for a calculated vector with no vector-typed operand, and for any type not
        /// listed.
        /// </summary>
        public static CZGVector GetRealVector(CZGVector czgVector)
        {
            if (czgVector == null) return null;
            switch (czgVector.VectorType)
            {
                case CZGVectorType.Real:
                    return czgVector;
                case CZGVectorType.Calculated:
                    {
                        var calcVector = czgVector as CZGCalculatedVector;
                        // Only the first operand of type Vector is followed; operands of other
                        // types are skipped and any later vector operands are ignored.
                        if (calcVector != null)
                            foreach (CZGVectorFunctionOperand operand in calcVector.Function.Operands)
                                if (operand.OperandType == VectorFunctionOperandType.Vector)
                                    return GetRealVector(operand.Value as CZGVector);
                    }
                    break;
                case CZGVectorType.Virtual:
                    var czgVirtualVector = (CZGVirtualVector)czgVector;
                    return GetRealVector(czgVirtualVector.SourceVector);
                case CZGVectorType.Protect:
                    return GetRealVector(czgVector.GetSourceVector());
                case CZGVectorType.Average:
                    var czgAverageVector = (CZGAverageVector)czgVector;
                    return GetRealVector(czgAverageVector.SourceVector);
            }
            return null;
        }

        /// <summary>
        /// Returns the first average vector whose SourceVector compares equal (==) to the given
        /// real vector, or null if there is none.
        /// </summary>
        public static CZGAverageVector AverageForReal(CZGConfig czgConfig, CZGRealVector czgRealVector)
        {
            return czgConfig.VectorList.Where(t => t is CZGAverageVector && ((CZGAverageVector)t).SourceVector == czgRealVector).Select(t => t as CZGAverageVector).FirstOrDefault();
        }

        /// <summary>
        /// Greedily packs vectors from startindex into one block of at most maxsize bytes, using
        /// the same per-type sizes as CalcXYIndex. For example, with maxsize 250 and only 4-byte
        /// vectors, the loop runs until 63 vectors give 252 bytes. The 63rd is then backed out: the
        /// method returns 248 with lastindex = startindex + 62, so the next call starts at the
        /// vector that did not fit.
        /// </summary>
        public static int GetVectorBufSize(CZGVectorList vectors, int startindex, int maxsize, int addonsize, out int lastindex)
        {
            int index = startindex;
            int size = 0;
            int curSize = 0;
            while (index < vectors.Count && size <= maxsize)
            {
                curSize = 0;
                if (vectors[index].VectorType == CZGVectorType.Average) curSize = sizeof(Single) * 3;
                else
                    if (vectors[index].VectorType != CZGVectorType.Virtual) curSize = sizeof(Single);
                size += curSize;
                index++;
            }

            // The last vector pushed the total past maxsize, so its size is subtracted and
            // lastindex is left pointing at it.
            if (size > maxsize)
            {
                lastindex = index - 1;
                return size - curSize;
            }
            lastindex = index;
            // Every remaining vector fit. addonsize is appended only if it still fits in the same
            // block; otherwise the caller must place it in its own block.
            return size + addonsize <= maxsize ? size + addonsize : size;
        }
        /// <summary>
        /// Same packing as GetVectorBufSize, but every chain costs 8 bytes. With maxsize 250, 31
        /// chains give 248 bytes, the 32nd overflows and is backed out, so 248 is returned.
        /// </summary>
        public static int GetVectorBufSize2(CzgChainsList2 chains, int startindex, int maxsize, int addonsize, out int lastindex)
        {
            int index = startindex;
            int size = 0;
            int curSize = 0;
            while (index < chains.Count && size <= maxsize)
            {
                curSize = sizeof(Single) * 2;
                size += curSize;
                index++;
            }

            if (size > maxsize)
            {
                lastindex = index - 1;
                return size - curSize;
            }
            lastindex = index;
            return size + addonsize <= maxsize ? size + addonsize : size;
        }

        public static List<int> GetVectorModBusReadSizes(CZGConfig config)
        {
            var sizes = new List<int>();
            var summVectorsLen = 0;
            foreach (CZGVector t in config.VectorList)
                if (t.VectorType == CZGVectorType.Average) summVectorsLen += sizeof(Single) * 3;
                else
                    if (t.VectorType != CZGVectorType.Virtual) summVectorsLen += sizeof(Single);

            int xyLen = 0;
            // The shift by 2 multiplies by 4, one 4-byte value per group plus one more.
            if (config.Versions.GetVersion(CZGVersionType.CZG) >= (CZGVersion)"4.0.2.0") xyLen = (config.FrequecyGroupList.Count + 1) << 2;

            int summLen = summVectorsLen + xyLen;
            if (summLen <= 250) sizes.Add(summLen);
            else
            {
                int offset = 0;
                int index = 0;
                // offset can end above summVectorsLen, because the last block may already include
                // the xyLen trailer.
                while (offset < summVectorsLen)
                {
                    int curVectorlen = GetVectorBufSize(config.VectorList, index, 250, xyLen, out index);
                    // Empty blocks are not recorded.
                    if (curVectorlen != 0) sizes.Add(curVectorlen);
                    offset += curVectorlen;
                }
                // The trailer did not fit into the last vector block, so it becomes its own block.
                // A shortfall when there is no trailer means the block sizes do not add up, which
                // is reported as an ARMException.
                if (offset < (summVectorsLen + xyLen))
                {
                    if (xyLen == 0) throw new ARMException(Resources.Melrevio_ARM_VectorsBufferCalcError);
                    sizes.Add(xyLen);
                }
            }

            return sizes;
        }
        /// <summary>
        /// Chain variant with 8 bytes per chain and no trailer. For example, 40 chains = 320 bytes
        /// split into [248, 72].
        /// </summary>
        public static List<int> GetVectorModBusReadSizes2(CzgConfig2 config)
        {
            var sizes = new List<int>();

            var summVectorsLen = config.ChainList.Count * (sizeof(Single) * 2);

            int summLen = summVectorsLen;
            if (summLen <= 250) sizes.Add(summLen);
            else
            {
                int offset = 0;
                int index = 0;
                while (offset < summVectorsLen)
                {
                    int curVectorlen = GetVectorBufSize2(config.ChainList, index, 250, 0, out index);
                    if (curVectorlen != 0) sizes.Add(curVectorlen);
                    offset += curVectorlen;
                }
                // Without a trailer the blocks must cover every chain byte exactly, so any
                // shortfall is an error.
                if (offset < (summVectorsLen))
                {
                    throw new ARMException(Resources.Melrevio_ARM_VectorsBufferCalcError);
                }
            }

            return sizes;
        }

        /// <summary>
        /// Sums the sizes of all blocks before index, giving that block's start offset. For [248,
        /// 48], index 0 gives 0 and index 1 gives 248.
        /// </summary>
        public static int GetPacketIndex(List<int> sizes, int index)
        {
            var sum = 0;
            for (int i = 0; i < index; i++) sum += sizes[i];
            return sum;
        }


        /// <summary>
        /// Reads six BCD bytes in the order second, minute, hour, day, month, year offset from
        /// 2000, then a 2-byte millisecond count via BitConverter in machine byte order. For
        /// example, the byte 0x59 becomes 5 × 10 + 9 = 59. If startindex is past the end of data,
        /// the current local time is returned instead.
        /// </summary>
        public static DateTime ParseBCDDateTime(byte[] data, int startindex)
        {
            var dt = DateTime.Now;
            if (startindex < data.Length)
            {
                int s = ((data[startindex] & 0xF0) >> 4) * 10 + (data[startindex] & 0x0F);
                int m = ((data[startindex + 1] & 0xF0) >> 4) * 10 + (data[startindex + 1] & 0x0F);
                int h = ((data[startindex + 2] & 0xF0) >> 4) * 10 + (data[startindex + 2] & 0x0F);
                int d = ((data[startindex + 3] & 0xF0) >> 4) * 10 + (data[startindex + 3] & 0x0F);
                int mo = ((data[startindex + 4] & 0xF0) >> 4) * 10 + (data[startindex + 4] & 0x0F);
                int y = ((data[startindex + 5] & 0xF0) >> 4) * 10 + (data[startindex + 5] & 0x0F);
                int ms = BitConverter.ToInt16(data, startindex + 6);
                dt = new DateTime(2000 + y, mo, d, h, m, s, ms);
            }
            return dt;
        }

        /// <summary>
        /// Inverse of ParseBCDDateTime, producing the same 8-byte layout. Each value is written as
        /// two BCD digits (second 37 becomes 0x37), and the year is stored as its offset from 2000,
        /// which the parser adds back.
        /// </summary>
        public static byte[] ParseDateTimeToBCD(DateTime datetime)
        {
            var dt = new byte[8];
            dt[0] = (byte)((datetime.Second % 10) | ((datetime.Second / 10) << 4));
            dt[1] = (byte)((datetime.Minute % 10) | ((datetime.Minute / 10) << 4));
            dt[2] = (byte)((datetime.Hour % 10) | ((datetime.Hour / 10) << 4));
            dt[3] = (byte)((datetime.Day % 10) | ((datetime.Day / 10) << 4));
            dt[4] = (byte)((datetime.Month % 10) | ((datetime.Month / 10) << 4));
            dt[5] = (byte)(((datetime.Year - 2000) % 10) | (((datetime.Year - 2000) / 10) << 4));
            // Millisecond is 0–999, so the low two bytes of the int hold it fully.
            byte[] bms = BitConverter.GetBytes(datetime.Millisecond);
            dt[6] = bms[0];
            dt[7] = bms[1];
            return dt;
        }

        public static CzgConfigBase GetCZGConfig(string fileName)
        {
            var reader = new XmlINIReader(Path.ChangeExtension(fileName, Features.CzgFileExtension), true);
            var currentLZGVersion = (CZGVersion)reader.ReadString("Version", "Ver", "4.0.2.0");
            return currentLZGVersion >= (CZGVersion)"4.1.0.0" ? (CzgConfigBase)new CzgConfig2() : new CZGConfig();
        }

        public static CZGVersion GetLZGVersion(string fileName)
        {
            var reader = new XmlINIReader(Path.ChangeExtension(fileName, Features.CzgFileExtension), true);
            var currentLZGVersion = (CZGVersion)(reader.ReadSubString("Version", "VerLzg", 0, "0.0.0.0"));
            return currentLZGVersion;
        }

        public static CZGVersion GetCZGVersion(string fileName)
        {
            var reader = new XmlINIReader(Path.ChangeExtension(fileName, Features.CzgFileExtension), true);
            var currentCZGVersion = (reader.ReadSubString("Version", "Ver", 0, "0.0.0.0"));
            return (CZGVersion)currentCZGVersion;
        }

        /// <summary>
        /// Sums OutputCount of every protection listed before protect in ProtectList, giving the
        /// index of its first output bit. For example, predecessors with 2 and 3 outputs give 5. An
        /// empty list gives 0.
        /// </summary>
        public static int GetOutputFirstBit(CzgConfig2 config, CzgProtect2 protect)
        {
            CzgProtect2 p = config.ProtectList.Count > 0 ? config.ProtectList[0] : null;
            int bit = 0;
            int index = 1;
            while (p != protect && p != null)
            {
                bit += p.OutputCount;
                p = config.ProtectList[index++];
            }
            return bit;
        }

        /// <summary>
        /// Decides whether a vector counts as a phase vector, with true as the default. Calculated
        /// vectors count when their function index is non-zero. Real current and voltage vectors
        /// are decided by their source chain type.
        /// </summary>
        public static bool IsPhaseVector(CZGVector vector)
        {
            if (vector == null) return false;
            if (vector.VectorType == CZGVectorType.Calculated)
            {
                var calcVector = vector as CZGCalculatedVector;
                if (calcVector != null) return calcVector.Function.LZGFunction.Index != 0;
            }
            if (vector.VectorType == CZGVectorType.Real)
            {
                var realVector = vector as CZGRealVector;
                if (realVector != null)
                {
                    switch (realVector.MeasurandType)
                    {
                        case VectorMeasurandType.Current:
                            CZGChain chain = realVector.SourceChain;
                            switch (chain.ChainType)
                            {
                                case CZGChainType.Real:
                                    return true;
                                case CZGChainType.Calculated:
                                    // For a current measured through a calculated chain, only
                                    // function index 0 counts as a phase quantity.
                                    return ((CZGCalculatedChain) chain).Function.LZGFunction.Index == 0;
                            }
                            break;
                        case VectorMeasurandType.Voltage:
                            CZGChain chain1 = realVector.SourceChain;
                            switch (chain1.ChainType)
                            {
                                case CZGChainType.Real:
                                    string sensorName = ((CZGRealChain)chain1).SensorInput.Name.Trim();
                                    // The name is trimmed and compared without regard to case
                                    // against the pairs AB, BC and CA. Each pair is listed in both
                                    // Latin and Cyrillic letters, because they look alike but
                                    // compare unequal. Any match gives false.
                                    return !sensorName.Equals("AB", StringComparison.InvariantCultureIgnoreCase) && !sensorName.Equals("BC", StringComparison.InvariantCultureIgnoreCase) && !sensorName.Equals("CA", StringComparison.InvariantCultureIgnoreCase) && !sensorName.Equals("АВ", StringComparison.InvariantCultureIgnoreCase) && !sensorName.Equals("ВС", StringComparison.InvariantCultureIgnoreCase) && !sensorName.Equals("СА", StringComparison.InvariantCultureIgnoreCase);
                                case CZGChainType.Calculated:
                                    return ((CZGCalculatedChain)chain1).Function.LZGFunction.Index == 0;
                            }
                            break;
                    }
                }
            }
            // Reached for other measurand types, other chain types and other vector types, all of
            // which are treated as phase vectors.
            return true;
        }

        /// <summary>
        /// Same offset rule as GetOutputFirstBit, but walks the protection's own Owner collection.
        /// A null protect gives 0. A protect not found in its owner gives the total of all outputs.
        /// </summary>
        public static int GetProtectFirstOperBit(CzgProtect2 protect)
        {
            if (protect == null) return 0;
            int offset = 0;
            foreach (CzgProtect2 t in protect.Owner)
            {
                if (t == protect) return offset;
                offset += t.OutputCount;
            }
            return offset;
        }

        /// <summary>
        /// For some protection kinds, the settings list holds a point count N at nStartIndex
        /// followed by N (phase, amplitude) pairs starting at bStart. The method returns null for
        /// reacting bodies, for kinds without a characteristic, and for an N that is too large or
        /// too long for the list. Otherwise it returns N coefficient sets from
        /// Utils.calcKoefApprox.
        /// </summary>
        public static ApproxCoeff[] CalcApproxCoeffs(CZGProtect czgProtect)
        {
            ApproxCoeff[] approximationCoeffs = null;
            if (czgProtect.ProtectType == CZGProtectType.ReactingBody)
                return null;

            bool hasCharacteristic = false;
            uint nStartIndex = 0;
            uint bStart = 0;
            // The case labels use the 1-based protection number, hence the + 1 on the zero-based
            // Index.
            switch (czgProtect.LZGProtect.Index + 1)
            {
                case 21:
                case 22:
                    if (((CZGConfig)czgProtect.Owner.Owner).LzgVersion >= (CZGVersion)"3.8.4.2")
                    {
                        nStartIndex = 7;
                        bStart = 8;
                    }
                    else
                    {
                        nStartIndex = 9;
                        bStart = 10;
                    }
                    hasCharacteristic = true;
                    break;
                case 9:
                case 11:
                case 25:
                case 33:
                case 46:
                    nStartIndex = 6;
                    bStart = 7;
                    hasCharacteristic = true;
                    break;
                case 8:
                case 28:
                    nStartIndex = 5;
                    bStart = 6;
                    hasCharacteristic = true;
                    break;
                case 41:
                case 42:
                    nStartIndex = 5;
                    bStart = 8;
                    hasCharacteristic = true;
                    break;
            }

            if (hasCharacteristic && nStartIndex < czgProtect.UstavkaList.Count)
            {
                var N = Convert.ToUInt16(czgProtect.UstavkaList[(int)nStartIndex].Value);
                // At most 9 points are accepted, and the pairs must fit. For example, kind 9 with
                // N = 3 needs settings 7–12, so 3 × 2 + 7 = 13 must not exceed Count.
                if (N > 9 || (N * 2) + bStart > czgProtect.UstavkaList.Count)
                {
                    DebugManager.AppendDebugMessageWithLevel(String.Format(Resources.Melrevio_ARM_ProtectNPointsError, czgProtect.Name, N, czgProtect.UstavkaList.Count), DebugLevel.ConfigMessage);
                    return approximationCoeffs;
                }
                var F = new Double[N];
                var P = new Double[N];

                for (ushort i = 0; i < N; i++)
                {
                    var curPos = i << 1;
                    double phase = czgProtect.UstavkaList[(int)bStart + curPos].Value;
                    var amplitude = czgProtect.UstavkaList[(int)bStart + 1 + curPos].Value;
                    // Values within ±3e-12 of zero are replaced with 0.0001. This keeps the
                    // reciprocal below finite and avoids zero points.
                    if (phase < 0.000000000003 && phase > -0.000000000003)
                        phase = 0.0001;
                    if (amplitude < 0.000000000003 && amplitude > -0.000000000003)
                        amplitude = 0.0001;

                    // Except for kinds 25 and 33, the amplitude is stored as its reciprocal.
                    if (czgProtect.LZGProtect.Index + 1 != 33 &&
                        czgProtect.LZGProtect.Index + 1 != 25)
                        amplitude = 1 / amplitude;

                    P[i] = phase;
                    F[i] = amplitude;
                }

                var A = new double[N];
                var B = new double[N];
                var a1 = new double[N];
                var C = new double[N];

                // Each array is sorted ascending on its own. After this, P[i] and F[i] are the
                // i-th smallest values of each array, not necessarily values from the same point.
                Array.Sort(P);
                Array.Sort(F);

                // Fills A, B, a1 and C (each of length N) from the sorted points. Every element is
                // then copied into the result together with P[i] and F[i].
                Utils.calcKoefApprox(ref A, ref B, ref a1, ref C, P, F, N);

                approximationCoeffs = new ApproxCoeff[N];
                for (uint i = 0; i < N; i++)
                {
                    var phase = A[i];
                    var phaseBackdrop = B[i];
                    var phaseBackdrope = a1[i];
                    var phaseBackdropa = C[i];
                    var phasePoint = P[i];
                    var valueBackdrop = F[i];
                    approximationCoeffs[i].SetCoeffs(phase, phaseBackdrop, phaseBackdrope, phaseBackdropa, phasePoint, valueBackdrop);
                }
            }
            return approximationCoeffs;
        }

        /// <summary>
        /// Same procedure as CalcApproxCoeffs for the second configuration model, reading Settings
        /// instead of UstavkaList. Kinds 6 and 7 keep N at setting 9 with pairs from 10; kind 8
        /// keeps N at 10 with pairs from 11. There is no reacting-body check here.
        /// </summary>
        public static ApproxCoeff[] CalcApproxCoeffs2(CzgProtect2 czgProtect)
        {
            ApproxCoeff[] approximationCoeffs = null;

            bool hasCharacteristic = false;
            int nStartIndex = 0;
            int bStart = 0;
            switch (czgProtect.LzgProtect.Index + 1)
            {
                case 6:
                case 7:
                    nStartIndex = 9;
                    bStart = 10;
                    hasCharacteristic = true;
                    break;
                case 8:
                    nStartIndex = 10;
                    bStart = 11;
                    hasCharacteristic = true;
                    break;
            }

            if (hasCharacteristic && nStartIndex < czgProtect.Settings.Count)
            {
                var N = Convert.ToUInt16(czgProtect.Settings[nStartIndex].Value);
                // Same limits as in CalcApproxCoeffs: at most 9 points, and all pairs must lie
                // inside Settings; failures are logged and return null.
                if (N > 9 || (N * 2) + bStart > czgProtect.Settings.Count)
                {
                    DebugManager.AppendDebugMessageWithLevel(String.Format(Resources.Melrevio_ARM_ProtectNPointsError, czgProtect.Name, N, czgProtect.Settings.Count), DebugLevel.ConfigMessage);
                    return approximationCoeffs;
                }
                var F = new Double[N];
                var P = new Double[N];

                for (ushort i = 0; i < N; i++)
                {
                    var curPos = i << 1;
                    double phase = czgProtect.Settings[bStart + curPos].Value;
                    var amplitude = czgProtect.Settings[bStart + 1 + curPos].Value;
                    if (phase < 0.000000000003 && phase > -0.000000000003)
                        phase = 0.0001;
                    if (amplitude < 0.000000000003 && amplitude > -0.000000000003)
                        amplitude = 0.0001;

                    if (czgProtect.LzgProtect.Index + 1 != 33 &&
                        czgProtect.LzgProtect.Index + 1 != 25)
                        amplitude = 1 / amplitude;

                    P[i] = phase;
                    F[i] = amplitude;
                }

                var A = new double[N];
                var B = new double[N];
                var a1 = new double[N];
                var C = new double[N];

                Array.Sort(P);
                Array.Sort(F);

                Utils.calcKoefApprox(ref A, ref B, ref a1, ref C, P, F, N);

                approximationCoeffs = new ApproxCoeff[N];
                for (uint i = 0; i < N; i++)
                {
                    var phase = A[i];
                    var phaseBackdrop = B[i];
                    var phaseBackdrope = a1[i];
                    var phaseBackdropa = C[i];
                    var phasePoint = P[i];
                    var valueBackdrop = F[i];
                    approximationCoeffs[i].SetCoeffs(phase, phaseBackdrop, phaseBackdrope, phaseBackdropa, phasePoint, valueBackdrop);
                }
            }

            return approximationCoeffs;
        }
        /// <summary>
        /// Wraps another Encoding and passes counting and size queries to it. For non-UTF-8
        /// encodings it rewrites the bytes or characters of a few extended characters through two
        /// lookup tables. Its GetString overloads strip trailing NUL characters.
        /// </summary>
        internal class TermEncoding : Encoding
        {
            /// <summary>
            /// GetChars checks only bytes in the range starting at this value and spanning 0x20
            /// values for reverse mapping.
            /// </summary>
            private const byte ExtendedCharsBase = 0xb1;
            private const byte ExtendedCharsCount = 0x20;

            public Encoding Encoding { get; private set; }
            /// <summary>
            /// Code page 65001 is UTF-8, which encodes the extended characters natively, so the
            /// patching steps are skipped for it.
            /// </summary>
            public bool IsUtf8 { get { return Encoding != null && Encoding.CodePage == 65001; } }

            public override bool IsSingleByte { get { return Encoding.IsSingleByte; } }

            public TermEncoding(Encoding encoding)
            {
                Encoding = encoding;
            }

            public override int GetByteCount(char[] chars, int index, int count)
            {
                return Encoding.GetByteCount(chars, index, count);
            }

            public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
            {
                // The inner encoding runs first, and the table bytes then overwrite its output.
                // Each replacement goes at the byte whose offset equals the character's offset,
                // which matches one byte per character. Characters above 255 that are not in the
                // table keep whatever the inner encoding produced.
                var bytesCount = Encoding.GetBytes(chars, charIndex, charCount, bytes, byteIndex);

                if (IsUtf8)
                    return bytesCount;

                int maxCharIndex = charIndex + charCount;
                for (int i = charIndex; i < maxCharIndex; i++)
                {
                    if (chars[i] > 255)
                    {
                        if (_extendedCharCodes.ContainsKey(chars[i]))
                        {
                            bytes[byteIndex + i - charIndex] = _extendedCharCodes[chars[i]];
                        }
                    }
                }

                return bytesCount;
            }

            public override int GetCharCount(byte[] bytes, int index, int count)
            {
                // A negative index or count yields 0 instead of reaching the inner encoding.
                if (index < 0 || count < 0) return 0;

                var charCount = Encoding.GetCharCount(bytes, index, count);
                return charCount;
            }

            public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
            {
                if (byteIndex < 0 || byteCount < 0 || charIndex < 0) return 0;

                var charCount = Encoding.GetChars(bytes, byteIndex, byteCount, chars, charIndex);

                if (IsUtf8)
                    return charCount;

                // Maps bytes back to the table characters after normal decoding, for example 0xb1
                // back to '∑'. Bytes in range but not in the table keep the inner encoding's
                // character.
                for (int i = byteIndex; i < byteIndex + byteCount; i++)
				{
					if( bytes[i] >= ExtendedCharsBase && bytes[i] < ExtendedCharsBase + 0x20 )
	                {
						if( bytesToExtendedChars.ContainsKey(bytes[i]))
							chars[charIndex + i - byteIndex] = bytesToExtendedChars[bytes[i]];
					}	
				}
				
                return charCount;
            }

            public override int GetMaxByteCount(int charCount)
            {
                return Encoding.GetMaxByteCount(charCount);
            }

            public override int GetMaxCharCount(int byteCount)
            {
                return Encoding.GetMaxCharCount(byteCount);
            }

            public override string GetString(byte[] bytes)
            {
                // Only trailing '\0' characters are removed, so "AB\0\0" becomes "AB" while NULs
                // in the middle of the string stay.
                var str = base.GetString(bytes);

                // Remove null-terminated string
                while (str.Length > 0 && str[str.Length - 1] == '\0')
                    str = str.Remove(str.Length - 1);

                return str;
            }

            /// <summary>
            /// Same trailing-NUL trimming for a slice of the buffer.
            /// </summary>
            public override string GetString(byte[] bytes, int index, int count)
            {
                var str = base.GetString(bytes, index, count);

                // Remove null-terminated string
                while (str.Length > 0 && str[str.Length - 1] == '\0')
                    str = str.Remove(str.Length - 1);

                return str;
            }

            /// <summary>
            /// For non-UTF-8 encodings, every character found in the table is replaced with 'd'
            /// everywhere in the string. For example, "∑I" becomes "dI". Replace changes all
            /// occurrences at once, so the loop sees the already-updated string.
            /// </summary>
            public string GetString(string terminalString)
            {
                if (IsUtf8)
                    return terminalString;

                // Причина по которой выбранный символ "∑",
                // заменяется на "d", заключается в том,
                // что универсал не поддерживает данный символ
                for (int i = 0; i < terminalString.Length; i++)
                {
                    if (_extendedCharCodes.ContainsKey(terminalString[i]))
                        terminalString = terminalString.Replace(terminalString[i], 'd');
                }

                return terminalString;
            }

            /// <summary>
            /// Two different delta characters (U+2206 and U+0394) share one byte, so both encode to
            /// it but only one can decode from it.
            /// </summary>
            private static readonly IDictionary<char, byte> _extendedCharCodes = new Dictionary<char, byte>
            {
                { '∑', 0xb1 }, /* Сумма */
                { '≡', 0xb4 }, /* Тождество */
                { '∆', 0xcc },
                { 'Δ', 0xcc },
            };

            /// <summary>
            /// Must stay below _extendedCharCodes, because static initializers run in textual
            /// order. It is built from the distinct byte values, each mapped to the first table
            /// character with that byte, so 0xcc decodes as '∆' (U+2206).
            /// </summary>
            private static readonly IDictionary<byte, char> bytesToExtendedChars = _extendedCharCodes.Values.Distinct().ToDictionary(item => item, item => _extendedCharCodes.Where(item2 => item2.Value == item).Select(item2 => item2.Key).First());
        }
    }
}
