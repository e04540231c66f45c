using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melrevio.CZGLib.CZG.Version
{
    [Serializable]
    public class ConfigVersionsSet
    {
        private readonly Dictionary<CZGVersionType, CZGVersion> _versionSet;

        public CZGVersion this[CZGVersionType versionType]
        {
            get { return _versionSet.ContainsKey(versionType) ? _versionSet[versionType] : (CZGVersion)"0.0.0.0"; }
            set { _versionSet[versionType] = value; }
        }

        public ReadOnlyCollection<CZGVersion> CzgVersions { get; private set; }

        private readonly List<CZGVersion> _czgVersionList = new List<CZGVersion>();

        public ConfigVersionsSet(IEnumerable<CZGVersion> czgVersions, IDictionary<CZGVersionType, CZGVersion> versionSet)
        {
            // Distinct drops repeated versions by CZGVersion equality and keeps the first-seen
            // order. CzgVersions wraps this same list rather than a copy.
            _czgVersionList.AddRange(czgVersions.Distinct());
            CzgVersions = _czgVersionList.AsReadOnly();
            _versionSet = new Dictionary<CZGVersionType, CZGVersion>(versionSet);
        }

        public bool ContainsCZGVersion(CZGVersion czgVersion)
        {
            return _czgVersionList.Contains(czgVersion);
        }
    }
}
