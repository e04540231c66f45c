/*
 * Finds the correction algorithm for a CZG version by reflection. It scans this assembly for
 * concrete ICzgConfigCorrectorAlgorithm types whose names end in four numbers, keys each type by
 * that version, and returns a new instance of the type with the highest key not above the
 * requested version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CZGLib.CZG
{
    /// <summary>   CZG configuration corrector algorithm retriever. </summary>
    internal static class CZGConfigCorrectorAlgorithmRetriever
    {
        /// <summary>
        /// Matches a trailing _a_b_c_d, so a name ending _4_5_1_3 yields groups 4, 5, 1 and 3.
        /// </summary>
        static readonly Regex CorrectionAlgorithmNameRegex = new Regex(@"_(\d+)_(\d+)_(\d+)_(\d+)$");

        static Dictionary<Version.CZGVersion, Type> CorrectionAlgorithmTypes;
        static Dictionary<Version.CZGVersion, Type> LateCorrectionAlgorithmTypes;

        /// <summary>   Gets an algorithm. </summary>
        /// <param name="czgVersion">   The CZG version. </param>
        /// <param name="late">         (Optional) Whether to get a late correction algorithm. </param>
        /// <returns>   The algorithm. </returns>
        public static ICzgConfigCorrectorAlgorithm GetAlgorithm(Melrevio.CZGLib.CZG.Version.CZGVersion czgVersion, bool late = false)
        {
            // Both maps are filled on the first call and reused by later calls.
            if (CorrectionAlgorithmTypes == null)
            {
                // получим все алгоритмы загрузки
                CorrectionAlgorithmTypes = new Dictionary<Version.CZGVersion, Type>();
                LateCorrectionAlgorithmTypes = new Dictionary<Version.CZGVersion, Type>();
                foreach (var algorithmType in Assembly.GetExecutingAssembly().GetTypes().Where(item => item.GetInterface(typeof(ICzgConfigCorrectorAlgorithm).FullName) != null && !item.IsAbstract))
                {
                    var res = CorrectionAlgorithmNameRegex.Match(algorithmType.Name);
                    if (res.Success)
                    {
                        var key = (Version.CZGVersion)string.Join(".", Enumerable.Range(1, 4).Select(i => res.Groups[i].Value).ToArray());
                        
                        // Only the late class itself, or a base type of it that matches the name
                        // pattern, goes into the late map.
                        if (algorithmType.IsAssignableFrom(typeof(CzgConfigLateCorrectorAlgorithm_4_5_1_3)))
                            LateCorrectionAlgorithmTypes[key] = algorithmType;
                        else
                            CorrectionAlgorithmTypes[key] = algorithmType;
                    }
                }
            }

            var type = late ? LateCorrectionAlgorithmTypes : CorrectionAlgorithmTypes;

            // получим ключи - версии, для которых может подойти данный алгоритм
            var keys = type.Keys.Where(startVersion => startVersion <= czgVersion).OrderByDescending(
                startVersion => startVersion).ToList();
            return keys.Any() ? (ICzgConfigCorrectorAlgorithm)Activator.CreateInstance(type[keys.First()]) : null;
        }
    }
}
