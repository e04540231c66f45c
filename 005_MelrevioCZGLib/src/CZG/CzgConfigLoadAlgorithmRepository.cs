using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>   CZG configuration load algorithm repository. </summary>
    internal static class CzgConfigLoadAlgorithmRepository
    {
        static IList<Type> m_LoadAlgorithmTypes;
        static IEnumerable<Type> LoadAlgorithmTypes
        {
            get
            {
                // Matches interfaces by short name, and abstract types are not filtered out.
                return m_LoadAlgorithmTypes ??
                       (m_LoadAlgorithmTypes = Assembly.GetExecutingAssembly().GetTypes().Where(
                           item => item.GetInterface(typeof(ICzgConfigLoadAlgorithm).Name) != null)
                                                       .ToArray());
            }
        }

        /// <summary>   Gets an algorithm. </summary>
        /// <param name="czgVersion">   The CZG version. </param>
        /// <returns>   The algorithm. </returns>
        public static ICzgConfigLoadAlgorithm GetAlgorithm(Version.CZGVersion czgVersion)
        {
            // Types whose attribute accepts the version come before types whose name suffix
            // exactly matches it. Union removes duplicates, and the first match wins.
            Type loadAlgorithmType = Enumerable.Empty<Type>().Union(
                LoadAlgorithmTypes.Where(item => item.GetCustomAttributes(typeof (SupportedCZGVersionsAttribute), false)
                                                        .Cast<SupportedCZGVersionsAttribute>()
                                                        .Any(attr => attr.CZGVersionSupported(czgVersion))))
                .Union(
                    LoadAlgorithmTypes.Select(item => new {loadAlgorithmVersion = GetCzgVersionFromLoadAlgorithmName(item), item})
                    .Where(a => a.loadAlgorithmVersion != (Version.CZGVersion)"0.0.0.0")
                    .Where(a=>a.loadAlgorithmVersion == czgVersion)
                    .Select(a => a.item))
                    .FirstOrDefault();

            // Returns null when no algorithm supports the version.
            return loadAlgorithmType != null ? (ICzgConfigLoadAlgorithm)Activator.CreateInstance(loadAlgorithmType) : null;
        }

        /// <summary>   Gets the czg version from load algorithm name. </summary>
        /// <param name="loadAlgorithType"> Type of the load algoritm. </param>
        /// <returns>   The czg version from load algorithm name. </returns>
        private static Version.CZGVersion GetCzgVersionFromLoadAlgorithmName(Type loadAlgorithType)
        {
            Match match = Regex.Match(loadAlgorithType.Name, @"_(\d+)_(\d+)_(\d+)_(\d+)$");
            return (Version.CZGVersion)(match.Success ? string.Join(".", Enumerable.Range(1, 4).Select(item => match.Groups[item].Value).ToArray()) : "0.0.0.0");
        }
    }
}
