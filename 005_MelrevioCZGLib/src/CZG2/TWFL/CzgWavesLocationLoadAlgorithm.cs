/*
 * Loads the wave fault location parameters of a configuration. It first reads a TWFL XML file
 * found alongside the configuration, then reads the ETAL section of the configuration itself. For
 * an .arh archive the file is taken from the unpacked archive; otherwise the configuration's
 * directory tree is searched. LoadCzgWaveFaultLocation then fills one ParametersLinesModel per
 * line element, with a layout that depends on whether the client is a wave fault client.
 */
using Melrevio.Common;
using Melrevio.Common.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.TWFL;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Melrevio.CZGLib.CZG2.TWFL
{
	internal class CzgWavesLocationLoadAlgorithm : CzgComponentLoadAlgorithm2<CzgWaveFaultLocationParameters>
	{
		protected override void LoadComponentData(IETALReader czgLoader, string componentName, CzgWaveFaultLocationParameters component)
		{
			string ownerFileName = component.Owner.FileName ?? string.Empty;
			// The extension check lower-cases with the current culture, so ".ARH" also matches.
			if (ownerFileName.ToLower(CultureInfo.CurrentCulture).EndsWith(".arh"))
			{
				string defaultTwflFileName = string.Format("{0}_{1}", Path.GetFileNameWithoutExtension(component.Owner.FileName), Features.TwflXmlFile);
				string twflFileMask = "*" + Features.TwflXmlFile;
				// The archive is opened only if it exists, holds a file matching the TWFL mask,
				// and the configuration supports OMP. Otherwise nothing is taken from it, but the
				// section below is still read.
				if (File.Exists(ownerFileName) && ArhFile.ArhContainsFiles(ownerFileName, twflFileMask) && component.Owner.VisibleOMPSupported())
				{
					using (ArhFile arhFile = new ArhFile(ownerFileName, ArhVersion.None))
					{
						// The first matching file in the archive's temporary directory is used. If
						// there is none, the name built from the configuration file name is used
						// instead.
						string twflFilePath = Path.Combine(arhFile.TempDir, arhFile.GetFiles(twflFileMask).FirstOrDefault<string>() ?? defaultTwflFileName);
						component.Owner.WaveFaultLocationParameters.Load(twflFilePath, arhFile.TempDir);
					}
				}
			}
			else
			{
				// With no owner file name, the CZG file name supplies both the directory and the
				// search pattern.
				string fileName = string.IsNullOrEmpty(ownerFileName) ? component.Owner.CzgFileName : ownerFileName;
				string directoryName = Path.GetDirectoryName(fileName);
				if (!string.IsNullOrEmpty(directoryName))
				{
					// The query orders matches by the length of their directory path, so a file
					// beside the configuration comes before one in a deeper subfolder.
					try
					{
						// Searches subfolders too for this configuration's file and takes the nearest
						// match. When there is none, the file data is left untouched.
						string nearestTwflFilePath = (from name in Directory.EnumerateFiles(directoryName, Path.GetFileNameWithoutExtension(fileName) + "_" + Features.TwflXmlFile, SearchOption.AllDirectories)
						orderby Path.GetDirectoryName(name).Length
						select name).FirstOrDefault<string>();
						if (nearestTwflFilePath != null)
						{
							component.Owner.WaveFaultLocationParameters.Load(nearestTwflFilePath, ownerFileName);
						}
					}
					catch (Exception ex)
					{
						this.LogError(string.Format("Error TWFL: {0}", ex.Message));
						// On any error during the search or load, the error is logged and the
						// method returns, which skips reading the section below.
						return;
					}
				}
			}
			this.LoadCzgWaveFaultLocation(czgLoader, componentName, component);
		}

		protected virtual void LoadCzgWaveFaultLocation(IETALReader czgLoader, string sectionName, CzgWaveFaultLocationParameters czgComponent)
		{
			if (czgComponent != null && czgComponent.HFOscillography != null)
			{
				bool isWaveFault = czgComponent.Owner.Client.IsWaveFault;
				// For a wave fault client, one element of the section is InputSignalOsill and is
				// not counted as a line, so 4 elements give 3 lines.
				int lineCount = czgLoader.GetElementsCount(sectionName) - (isWaveFault ? 1 : 0);
				int inputFunctionCount = isWaveFault ? 4 : 1;
				string defaultSelectItem = "none";
				if (isWaveFault)
				{
					czgComponent.HFOscillography.StartSignalOscillSelect = czgLoader.ReadElementParameterAsString(sectionName, "InputSignalOsill", 0, string.Empty);
				}
				for (int i = 0; i < lineCount; i++)
				{
					// Line models are created only when missing, so existing entries are reused
					// and updated in place.
					if (czgComponent.ParametersLines.Count <= i)
					{
						czgComponent.ParametersLines.Add(new ParametersLinesModel(i, czgComponent.Owner));
					}
					int paramIndex = 0;
					while (paramIndex < inputFunctionCount)
					{
						// Each line element's key is the Resources.Line text followed by the
						// 1-based line number. It holds inputFunctionCount booleans, then the
						// start selection, then the signal selection. For a wave fault client that
						// means booleans at 0 to 3 and strings at 4 and 5; otherwise a boolean at
						// 0 and strings at 1 and 2.
						czgComponent.ParametersLines[i].InputFunction[paramIndex].EditFromARMAndTerm = czgLoader.ReadElementParameterAsBool(sectionName, string.Format("{0} {1}", Resources.Line, i + 1), paramIndex, false);
						paramIndex++;
					}
					czgComponent.ParametersLines[i].StartVFLSelectItem = czgLoader.ReadElementParameterAsString(sectionName, string.Format("{0} {1}", Resources.Line, i + 1), paramIndex++, defaultSelectItem);
					czgComponent.ParametersLines[i].SignalRPVSelectItem = czgLoader.ReadElementParameterAsString(sectionName, string.Format("{0} {1}", Resources.Line, i + 1), paramIndex, defaultSelectItem);
				}
			}
		}

		protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, CzgComponentLoadAlgorithmBase<CzgWaveFaultLocationParameters, CzgConfig2>.IRequiredComponentForLoadAccepter required)
		{
			base.DefineComponentsRequiredForLoad(czgConfig, required);
			required.ComponentWithState(czgConfig.Matrix, CzgComponentLoadState.Loaded);
		}
	}
}
