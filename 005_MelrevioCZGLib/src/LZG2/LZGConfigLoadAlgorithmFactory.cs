/*
 * Picks the configuration load algorithm for a version by reflection. On the first call it caches
 * the types in the executing assembly that implement ILZGConfigLoadAlgorithm. It then calls each
 * type's static LZGVersionSupported and creates the first match with its parameterless
 * constructor. It returns null when no type accepts the version.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melrevio.CZGLib.CZG.Version;

#endregion

namespace Melrevio.CZGLib.LZG2
{
	internal static class LZGConfigLoadAlgorithmFactory
	{
		private static IList<Type> _loadAlgorithmTypes;
		public static ILZGConfigLoadAlgorithm GetAlgorithm(CZGVersion lzgVersion)
		{
			if (_loadAlgorithmTypes == null)
			{
				_loadAlgorithmTypes = Assembly.GetExecutingAssembly().GetTypes().Where(item => item.GetInterface("ILZGConfigLoadAlgorithm") != null).ToArray();
			}
			return
				_loadAlgorithmTypes.Where(item =>
											{
												// DeclaredOnly means an inherited
												// LZGVersionSupported is not found, so each
												// algorithm type must declare its own.
												var method = item.GetMethod("LZGVersionSupported", System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Static |
																							  System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
												return method != null && (bool)method.Invoke(null, new object[] { lzgVersion });
											})
					.Select(item => (ILZGConfigLoadAlgorithm)Activator.CreateInstance(item)).FirstOrDefault();
		}
	}
}
