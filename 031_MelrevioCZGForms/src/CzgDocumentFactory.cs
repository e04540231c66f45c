/*
 * Opens or creates configuration documents and picks the document class from the config type. The
 * config type is read from the file when opening and taken as an argument when creating. Whatever
 * handlers are attached to the factory's progress event at call time are attached to the new
 * document for the duration of the operation and detached in finally, even if the operation
 * throws.
 */
using System;
using System.IO;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGForms
{
	public sealed class CzgDocumentFactory
	{
		#region Fields

		private readonly ICzgDocumentHostApplication _czgApplication;

		#endregion

		#region Constructors

		public CzgDocumentFactory(ICzgDocumentHostApplication czgApplication)
		{
			if (czgApplication == null)
				throw new ArgumentNullException("czgApplication");
            
			_czgApplication = czgApplication;
		}

		#endregion

		/// <summary>
		/// The document class follows the file's current config type, not dstConfigType. A null
		/// path throws ArgumentNullException and a missing file throws FileNotFoundException.
		/// </summary>
		public CzgDocumentBase OpenWithUpgrading(string czgFileName, CzgConfigLanguage configLanguage, CzgConfigType dstConfigType, CZGLib.CZG.Version.CZGVersion dstAdvVersion, bool loadDzg, string lzgPath = "", string mnemoDirectory = "")
		{
			if (czgFileName == null)
				throw new ArgumentNullException("czgFileName");

			if (!File.Exists(czgFileName))
				throw new FileNotFoundException();

			CzgConfigType configType = CzgConfigBase.GetCzgFileConfigType(czgFileName);

			CzgDocumentBase instance = CreateCzgDocumentInstance(configType);

			// The factory event's current delegate is attached, so handlers added to the factory
			// later are not forwarded.
			instance.OperationProgressChanged += OperationProgressChanged;

			try
			{
				instance.OpenWithUpgrading(czgFileName, configLanguage, dstConfigType, dstAdvVersion, loadDzg, lzgPath, mnemoDirectory);
			}
			finally
			{
				instance.OperationProgressChanged -= OperationProgressChanged;
			}

			return instance;
		}

		public CzgDocumentBase Open(string czgFileName, CzgConfigLanguage configLanguage, bool loadDzg, string lzgFilePath, string mnemoDirectory = "", bool isLibrary = false)
		{
			if (czgFileName == null)
				throw new ArgumentNullException("czgFileName");

			if (!File.Exists(czgFileName))
				throw new FileNotFoundException();

			CzgConfigType configType = CzgConfigBase.GetCzgFileConfigType(czgFileName);

			CzgDocumentBase instance = CreateCzgDocumentInstance(configType);

			instance.OperationProgressChanged += OperationProgressChanged;

			try
			{
				instance.Open(czgFileName, configLanguage, loadDzg, lzgFilePath, mnemoDirectory, isLibrary);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				instance.OperationProgressChanged -= OperationProgressChanged;
			}

			return instance;
		}

		/// <summary>
		/// Unlike the open methods, nothing is checked on disk here; the document class comes
		/// straight from configType.
		/// </summary>
		public CzgDocumentBase Create(CzgConfigType configType, CZGLib.CZG.Version.CZGVersion advVersion, CzgConfigLanguage configLang, string lzgFilePath)
		{
			CzgDocumentBase instance = CreateCzgDocumentInstance(configType);

			instance.OperationProgressChanged += OperationProgressChanged;

			try
			{
				instance.New(configType, advVersion, configLang, lzgFilePath);
			}
			finally
			{
				instance.OperationProgressChanged -= OperationProgressChanged;
			}

			return instance;
		}

		public event EventHandler<CzgDocumentOperationProgressChangedEventArgs> OperationProgressChanged;
	
		#region Helpers

		/// <summary>
		/// Types v01 to v05 map to CzgDocument and v06 to v08 map to CzgDocument2. Any other value
		/// throws ArgumentException, so each new config type needs a case here.
		/// </summary>
		private CzgDocumentBase CreateCzgDocumentInstance(CzgConfigType configType)
		{
			switch (configType)
			{
				case CzgConfigType.v01_Cf_mb_DOS:
				case CzgConfigType.v02_Cf_Target_Old_50Hz:
				case CzgConfigType.v03_Cf_Target_FreqIndependent:
				case CzgConfigType.v04_Cf_Target_FreqIndependent:
				case CzgConfigType.v05_Cf_Target_FreqIndependent:
					return new CzgDocument(_czgApplication);
				case CzgConfigType.v06_Cf_Target_FreqIndependent:
				case CzgConfigType.v07_Cf_Target_FreqIndependent:
				case CzgConfigType.v08_M300_Platform:
					return new CzgDocument2(_czgApplication);
				default:
					throw new ArgumentException("Unknown config type.");
			}
		}

		#endregion
	}
}
