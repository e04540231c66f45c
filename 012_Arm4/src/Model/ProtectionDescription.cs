/*
 * Describes a protection as read from a device description buffer. ProtectDescr holds header sizes
 * and counts, and it owns lists of analogue input, calculated measure and vector descriptions,
 * each entry giving bilingual names, indices and display settings. Every Name property picks the
 * Russian or English text from the current thread culture on each read, so no name is cached.
 */
namespace Arm4.Model
{
    internal class ProtectVectorDescr
    {
        public string NameRu;
        public string NameEn;
        public float Transformation;
        public float Nominal;

        public string Name {
            get
            {
                // Only a culture named exactly "en" selects NameEn; any other name, including
                // "en-US", returns NameRu.
                return System.Threading.Thread.CurrentThread.CurrentCulture.Name != "en" ? NameRu : NameEn;
            }
        }
        public int Unit;
        public int Visibility;
        public int DataIndex;
    }
    public class ProtectCalcMeasuresInfoDescr
    {
        public bool IsNominal;
        public short MeasureType;

        public string RuName;
        public string EnName;

        public string Name {
            get
            {
                return System.Threading.Thread.CurrentThread.CurrentCulture.Name != "en" ? RuName : EnName;
            }
        }
   
        public short NameLen;
        public short ValueIndex;
        public bool Visible;
        public short DiapasonUsingMode;
        public float MaximumValue;
        public float MinimumValue;
    }
    public class ProtectAnalogueInputDescr
    {
        public short Number;
        public bool Visible;
    }
    internal class ProtectDescr
    {
        public string RuName;
        public string EnName;
       
        public string Name {
            get
            {
                return System.Threading.Thread.CurrentThread.CurrentCulture.Name != "en" ? RuName : EnName;
            }
        }
        public short ProtectAnInputDescSize;
        public short ProtectCalcMeasuresCount;
        public short ProtectDescSize;
        public int Size
        {
            // Doubles the stored size, so 12 gives 24. This is the same doubling T200Buffer
            // applies to block sizes when it checks read data.
            get { return ProtectDescSize << 1; }
        }
        public short ProtectHeaderSize;
        public short ProtectInputCount;
        public short ProtectOutputDescSize;
        public short ProtectVectorsCount;
        public short ProtectVectorsDescSize;
        /// <summary>
        /// These two lists can be replaced by assignment, while ProtectVectors is readonly and can
        /// only be filled or cleared in place.
        /// </summary>
        public System.Collections.Generic.List<ProtectAnalogueInputDescr> AnalogueInputs = new System.Collections.Generic.List<ProtectAnalogueInputDescr>();
        public System.Collections.Generic.List<ProtectCalcMeasuresInfoDescr> CalcMeasures = new System.Collections.Generic.List<ProtectCalcMeasuresInfoDescr>();
        public readonly System.Collections.Generic.List<ProtectVectorDescr> ProtectVectors = new System.Collections.Generic.List<ProtectVectorDescr>();
    }
}
namespace Arm4.Model
{
    /// <summary>
    /// Единица вектора защиты (ProtectVectorDescr.Unit, слово из буфера описания). Амперы - всё, что не
    /// В и не Ом (AnalogInputsPage); номера не видны нигде, поэтому по порядку.
    /// </summary>
    internal static class ProtectVectorUnit
    {
        public const int A = 0;
        public const int V = 1;
        public const int Om = 2;
        public const int DEG = 3;
        public const int RAD = 4;
    }
}
