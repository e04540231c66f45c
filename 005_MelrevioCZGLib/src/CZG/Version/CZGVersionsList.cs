using System;
using System.Collections.Generic;
using System.Text;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Version
{
    [Serializable]
    public partial class CZGVersionsList : CZGComponent
    {
        public const string _ComponentName = "Version";
        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        private readonly Dictionary<CZGVersionType, CZGParameter<CZGVersion>> m_Versions;

        public ICzgParameter<int> LzgBuildNumber_Param { get; private set; }

        public CZGVersion this[CZGVersionType verType]
        {
            get { return GetVersion(verType); }
            set { SetVersion(verType, value); }
        }

        public int LzgBuildNumber
        {
            get { return this.GetCzgParameterValue(LzgBuildNumber_Param); }
            set { this.SetCzgParameterValue(LzgBuildNumber_Param, value); }
        }

        /// <summary>
        /// Starts as ETALFormatInfo.Encoding and is kept in a plain field, not among the registered
        /// child parameters.
        /// </summary>
        private Encoding _czgEncoding = ETALFormatInfo.Encoding;
        public Encoding CzgEncoding
        {
            get { return _czgEncoding; }
            set { _czgEncoding = value; }
        }

        public CZGVersionsList(CzgConfigBase owner) : base(owner)
        {
            m_Versions = new Dictionary<CZGVersionType, CZGParameter<CZGVersion>>();
            // Enumerating the enum's values gives every version type an entry, so any defined
            // CZGVersionType finds one; a value outside the enum makes the dictionary throw
            // KeyNotFoundException.
            var types = Enum.GetValues(typeof(CZGVersionType));
            for (int index = 0; index < types.Length; index++)
            {
                var verType = (CZGVersionType)types.GetValue(index);
                m_Versions.Add(verType, new CZGParameter<CZGVersion>((CZGVersion)CZGVersion.Null));
                RegisterChildEntities(m_Versions[verType]);
            }

            // Lzg
            LzgBuildNumber_Param = this.CreateCzgParameter<int>();
        }

        public CZGVersion GetVersion(CZGVersionType verType)
        {
            return m_Versions[verType].Value;
        }

        public void SetVersion(CZGVersionType verType, CZGVersion vers)
        {
            m_Versions[verType].Value = vers;
        }

        /// <summary>
        /// Returns the parameter object itself rather than its value.
        /// </summary>
        public ICzgParameter<CZGVersion> GetVersionParam(CZGVersionType verType)
        {
            return m_Versions[verType];
        }
    }
}
