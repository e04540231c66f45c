/*
 * Converts an oscillogram file into output folders through OscillConverter and reports the result.
 * Init points OscillConverter's static hooks at the debug log, the shared progress bar, the status
 * label and Application.DoEvents. ConvertThreadMethod converts into a fresh temp folder, recreates
 * its folder tree under the destination and moves the files across with a free-space check,
 * keeping only the Comtrade files of the chosen format. It then calls the completion handler. Any
 * exception is shown to the user and raises ErrorConvertOscillHandler with null sender and
 * arguments, and the temp folder is deleted in every case.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARMLib.Debug;
using Melrevio.Common;
using Melrevio.ConvertToComtrade;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib;
using Melrevio.UUtils;


namespace Melrevio.ARMLib.OscConv
{
	public class ARMLibOscillConverter
	{
		public static event EventHandler ErrorConvertOscillHandler = null;

		public static void Init()
		{
			OscillConverter.WriteMessageAction = msg => DebugManager.AppendDebugMessageWithLevel(msg, DebugLevel.OscillMessage);
			OscillConverter.ProgressBarSetVisibleAction = Common.ProgressBar.SetVisible;
			OscillConverter.ProgressBarSetProgressAction = Common.ProgressBar.SetProgress;
			OscillConverter.StatusLabelSetStatusTextAction = StatusLabel.SetStatusText;
			OscillConverter.ApplicationDoEventsAction = Application.DoEvents;
		}

		/// <summary>
		/// The object parameter matches ParameterizedThreadStart and must be an OscillConvertInfo.
		/// A null argument is reported through the catch block like any other failure.
		/// </summary>
		public static void ConvertThreadMethod(object oscillconvertinfo)
		{
			string tempFolder = Utils.CreateTempFolder();
			string cfgFileName = string.Empty;
			string datFileName = string.Empty;
			try
			{
				if (oscillconvertinfo == null) throw new ArgumentNullException("oscillconvertinfo");
				OscillConvertInfo oscillConvertInfo = (OscillConvertInfo)oscillconvertinfo;
				CzgConfigBase temp = null;
				var destDirName = oscillConvertInfo.DestDirName;

				OscillConverter.Convert(oscillConvertInfo.OscillFileName, tempFolder,
					oscillConvertInfo.ProgressUpdateHandler, null, true, out temp, true, oscillConvertInfo.RsxXmlFileName);

				if (!Directory.Exists(destDirName)) Directory.CreateDirectory(destDirName);

				//
				// Создадим структуру папок
				//
				foreach (string dirName in Directory.GetDirectories(tempFolder, "*", SearchOption.AllDirectories)) {
					// Strips the temp folder prefix and its separator to get the relative path, so
					// tempFolder\Comtrade\sub maps to destDirName\Comtrade\sub.
					string dirName1 = dirName.Substring(tempFolder.Length + 1)
					                         .TrimStart(Path.DirectorySeparatorChar);
					string newDirName = Path.Combine(destDirName, dirName1);

					if (!Directory.Exists(newDirName)) Directory.CreateDirectory(newDirName);
				}

				//
				// Перенесем файлы в папку назначения
				//
				var comtradeFolderName = "Comtrade";
				string[] files = Directory.GetFiles(tempFolder, "*", SearchOption.AllDirectories);
				foreach (string fileName in files)
				{
					string fileName1 = fileName.Replace(tempFolder, "").TrimStart(Path.DirectorySeparatorChar);
					string newFileName = Path.Combine(destDirName, fileName1);

					string ffn = fileName1;
					// Inside the Comtrade subfolder, .txt files always stay. The .cfg, .dat, .hdr
					// and .inf files stay only for the CfgDatHdrInf format and .cff only for Cff;
					// anything else is deleted instead of moved. Files outside that folder are
					// always moved.
					if (ffn.StartsWith(comtradeFolderName + Path.DirectorySeparatorChar))
					{
						var ext = Path.GetExtension(fileName);
						if (ext == Features.TxtFileExtension) { }
						else if (oscillConvertInfo.OscFormat == ConvertToComtrade.OscFileFormat.CfgDatHdrInf && 
							new[] { Features.CfgFileExtension, Features.DatFileExtension, Features.HdrFileExtension, Features.InfFileExtension }.Contains(ext))
						{
							if (ext == Features.CfgFileExtension) cfgFileName = Path.GetFileName(fileName);
							if (ext == Features.DatFileExtension) datFileName = Path.GetFileName(fileName);
						}
						else if (oscillConvertInfo.OscFormat == ConvertToComtrade.OscFileFormat.Cff && ext == Features.CffFileExtension)
						{
						}
						else
						{
							Utils.DeleteFile(fileName);
							continue;
						}
					}

					Utils.MoveTempFileWithCheckFreeSpace(fileName, newFileName);
				}

				// The completion event fires only for the CfgDatHdrInf format and uses the .cfg
				// and .dat names found during the move; a name stays empty if no such file was
				// produced.
				if(oscillConvertInfo.OscFormat == ConvertToComtrade.OscFileFormat.CfgDatHdrInf)
					oscillConvertInfo.ConvertCompleteHandler?.Invoke(new ConvertCompleteEventArgs(
						oscillConvertInfo.OscillFileName, Path.Combine(oscillConvertInfo.DestDirName, comtradeFolderName, cfgFileName),
						Path.Combine(oscillConvertInfo.DestDirName, comtradeFolderName, datFileName), temp.CzgVersion));

				ExtendedCzgConfigBase.DisposeEvenIfNull(temp);
			}
			catch (Exception ex)
			{
				Common.Common.ShowError(ex.Message);
				ErrorConvertOscillHandler?.Invoke(null, null);
			}
			finally
			{
				if (Directory.Exists(tempFolder)) Common.Common.DeleteRecursiveFolder(tempFolder, true);
			}
		}
	}
}
