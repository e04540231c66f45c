/*
 * Represents one integer sample setting of a protection. Its editable Value starts at the library
 * sample's value, while DefaultValue, MinValue and MaxValue keep reading the library sample.
 */
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.CZGLib.CZG.Protects
{
    [System.Serializable]
    public class CZGProtectSample : CzgChildElementBase<CZGProtect, CZGProtectSampleList>
    {
        private readonly LZGProtectSample m_LZGSample;

        #region ICzgParameter
        public ICzgParameter<int> Value_Param { get; private set; }
        #endregion

        public int Value
        {
            get { return GetCzgParameterValue(Value_Param); }
            // The setter does not check MinValue or MaxValue, so out-of-range values are stored as
            // given.
            set { SetCzgParameterValue(Value_Param, value); }
        }

        public LZGProtectSample LZGSample { get { return m_LZGSample; } }

        /// <summary>
        /// This reads the library value, so it still shows the initial value after Value is edited.
        /// </summary>
        public int DefaultValue { get { return m_LZGSample.Value; } }

        public int MinValue { get { return m_LZGSample.MinValue; } }

        public int MaxValue { get { return m_LZGSample.MaxValue; } }

        public CZGProtectSample(CZGProtectSampleList owner, LZGProtectSample lzgSample)
            : base(owner)
        {
            m_LZGSample = lzgSample;
            Value_Param = CreateCzgParameter(lzgSample.Value);
        }
    }
}
