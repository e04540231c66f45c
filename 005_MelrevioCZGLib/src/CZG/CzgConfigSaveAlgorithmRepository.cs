/*
 * Finds the save algorithm class for a CZG version by scanning this assembly for types that
 * implement ICzgConfigSaveAlgorithm, then creates an instance of the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.CZG
{
	static class CzgConfigSaveAlgorithmRepository
	{
		static IList<Type> m_SaveAlgorithmTypes;

		static IEnumerable<Type> SaveAlgorithmTypes
		{
			// The type scan runs once and is cached in the static field; later calls reuse that
			// array.
			get { return m_SaveAlgorithmTypes ?? (m_SaveAlgorithmTypes = Assembly.GetExecutingAssembly().GetTypes().Where(item => item.GetInterface(typeof (ICzgConfigSaveAlgorithm).Name) != null).ToArray()); }
		}

		/// <summary>
		/// Types whose SupportedCZGVersions attribute accepts the version come before types whose
		/// name suffix equals it; Union drops duplicates, the first candidate wins, and null is
		/// returned when nothing matches.
		/// </summary>
		public static ICzgConfigSaveAlgorithm GetAlgorithm(CZGVersion czgVersion)
		{
			//В начале ищем алгоритмы сохранения, в
			//аттрибуте которых указан search-алгоритм
			var searchType = Enumerable.Empty<Type>().
								Union(
										(
											from item in SaveAlgorithmTypes
											select new {item, versionsAttributes = item.GetCustomAttributes(typeof (SupportedCZGVersionsAttribute), false)}
										).Where(a => (from attr in a.versionsAttributes.Cast<SupportedCZGVersionsAttribute>() where attr.CZGVersionSupported(czgVersion) select attr).Any())
										.Select(a => a.item)
									).
								Union(
										from a in
											(
												from item in SaveAlgorithmTypes
												select new {item, saveAlgorithmVersion = GetCzgVersionFromSaveAlgorithmName(item)}
											)
										where a.saveAlgorithmVersion != "0.0.0.0"
										where a.saveAlgorithmVersion == czgVersion
										select a.item
									).FirstOrDefault();

			return searchType != null ? (ICzgConfigSaveAlgorithm)Activator.CreateInstance(searchType) : null;
		}

		private static CZGVersion GetCzgVersionFromSaveAlgorithmName( Type saveAlgorithType)
		{
			var match = Regex.Match(saveAlgorithType.Name, @"_(\d+)_(\d+)_(\d+)_(\d+)$");
			return match.Success ? string.Join(".", Enumerable.Range(1, 4).Select((item) => match.Groups[item].Value).ToArray()) : "0.0.0.0";
		}
	}
}
