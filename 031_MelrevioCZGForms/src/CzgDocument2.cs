using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGWpfPresentation.Views;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Views;
using Melrevio.MnemoArt;
using Melrevio.MnemoArt.MnemoSchemeDrawing;
using LogicEditor;

namespace Melrevio.CZGForms
{
	/// <summary>
	/// Document for configuration types 2.0 to 2.2. Saving the display scheme covers page
	/// backgrounds, dynamic element images and user images in the project archive.
	/// </summary>
	public class CzgDocument2 : CzgDocumentBase
	{
		#region Properties

		public new CzgConfig2 CzgConfig
		{
			get { return (CzgConfig2)base.CzgConfig; }
		}

		private MnemoSchemeView _mnemoSchemeViewInstance;
		public MnemoSchemeView MnemoSchemeViewInstance
		{
			get
			{
				if (_mnemoSchemeViewInstance == null)
					_mnemoSchemeViewInstance = (MnemoSchemeView)((WpfViewHost)OpenDocumentView(CzgDocumentViewTypes2.MnemoSchemeView, true, false)).WpfView;

				return _mnemoSchemeViewInstance;
			}
		}

		#endregion

		#region Constructor

		public CzgDocument2(ICzgDocumentHostApplication czgApplication) : base(czgApplication) { }

		#endregion

		#region Views

		public override Type LogicViewTypeFP
		{
			get { return CzgDocumentViewTypes2.LogicViewTypeFP; }
		}

		public override Type LogicViewType
		{
			get { return CzgDocumentViewTypes2.LogicViewType; }
		}

		#endregion

		#region CzgLogic

		protected override void LoadLogicLibrary(LogicLibrary logicLibrary, string logicLibraryFileName)
		{
			logicLibrary.Load(logicLibraryFileName, CzgConfig.LZGConfig, true);
		}

		#endregion

		protected override void SaveMnemoScheme(string projectPath)
		{
			string tempDir;

			if (CzgConfig.CzgVersion < "4.4.0.0")
			{
				tempDir = projectPath + "_" + "lcd_disp";
				// Any leftovers from an earlier save are cleared before regenerating. The 3000 is
				// passed as a limit to the delete helper.
				Common.Common.DeleteDirectorySync(tempDir, 3000);
				if (!Directory.Exists(tempDir)) Directory.CreateDirectory(tempDir);
			}
			else
				tempDir = Common.Common.CreateTempDir("");

			// Maps an image checksum to the file already written for it. The dynamic-element step
			// and the user-image step share it, so identical images are stored once.
			var crcFiles = new Dictionary<uint, string>();

			// Backgrounds are written straight into the archive. The other images first go into
			// tempDir.
			SaveMnemoSchemeBackground(projectPath);

			SaveDynamicElementStateImages(tempDir, ref crcFiles);
			SaveUserImages(projectPath, tempDir, ref crcFiles);

			if (CzgConfig.CzgVersion >= "4.4.0.0")
			{
				using (var arhFile = new ArhFile(projectPath))
				{
					// The old "lcd_disp" folder is removed so images that are no longer used do
					// not survive.
					arhFile.RemoveFoldersFromArh("lcd_disp");

					string[] files = arhFile.GetFiles("*mnemo*").ToArray();

					// Archive entries matching "*mnemo*" are moved into the temp folder. They then
					// return to the archive under "lcd_disp".
					foreach (string s in files)
					{
						arhFile.ExtractFileTo(s, Path.Combine(tempDir, s));
						arhFile.Delete(s);
					}
				}

				ArhFile.AddFolderToArh(tempDir, "lcd_disp", projectPath);
			}

			if (CzgConfig.CzgVersion >= "4.4.0.0")
			{
				Common.Common.DeleteRecursiveFolder(tempDir, true);
			}
		}

		private void SaveMnemoSchemeBackground(string projectPath)
		{
			// Only ".arh" projects (case-insensitive) receive backgrounds; other project types
			// only log.
			bool res = (String.Compare(Features.ArhFileExtension, Path.GetExtension(projectPath), true) == 0);
			if (res)
			{
				using (ArhFile arhFile = new ArhFile(projectPath))
				{
					// All existing bitmaps are deleted first, so pages that were removed leave no
					// stale backgrounds.
					string[] filesToDel = arhFile.GetFiles(Features.AllBmpFilter).ToArray();

					if (filesToDel.Any())
					{
						foreach (string f in filesToDel)
						{
							arhFile.Delete(f);
						}
					}

					// Without an indication block, fixed defaults are used: offset (0, 40) and
					// size derived from 240 and 320. For example, this gives 240 x 280.
					bool isUndImg = CzgConfig.BlockList.IndicationBlock == null;
					LzgIndicationBlock indication = isUndImg ? null : CzgConfig.BlockList.IndicationBlock.LzgBlock;
					foreach (var page in CzgConfig.MnemoSchemeElements.Pages)
					{
						int idx = page.Index;
						// Page 0 is stored as "Mnemo.bmp" and page n as "Mnemo" + n plus the
						// bitmap extension.
						string srcFileName = idx == 0 ? "Mnemo.bmp" : "Mnemo" + idx + Features.BmpFileExtension;
						int offsetX = isUndImg ? 0 : indication.SchemeOffsetX;
						int offsetY = isUndImg ? 40 : indication.SchemeOffsetY;
						int imgHeight = isUndImg ? (240 - offsetX) : indication.SchemeWidth;
						int imgWidth = isUndImg ? (320 - offsetY) : indication.SchemeHeight;

						// Pages without static elements get a one-byte placeholder file instead of
						// a bitmap.
						if (page.ContainsStaticElements() || imgHeight > imgWidth)
						{
							// A zero dimension is raised to 1x1 so the rendered bitmap is never
							// empty.
							if (imgWidth == 0 || imgHeight == 0) imgWidth = imgHeight = 1;
							using (Stream fileStream = arhFile.OpenFile(srcFileName, FileMode.Create, FileAccess.Write))
							{
								MnemoSchemeViewInstance.SaveMnemoSchemeBackgroundAsBmp(fileStream, offsetX, offsetY, imgHeight,
									imgWidth, idx);
							}
							// The file is reopened to overwrite the eight bytes at offset 46 with
							// zeros. In a BITMAPINFOHEADER these are the colours-used and
							// important-colours fields.
							using (Stream fileStream = arhFile.OpenFile(srcFileName, FileMode.Open, FileAccess.Write))
							{
								fileStream.Seek(46, SeekOrigin.Begin);
								fileStream.Write(BitConverter.GetBytes((int)0), 0, 4);
								fileStream.Write(BitConverter.GetBytes((int)0), 0, 4);				
							}
						}
						else
						{
							using (Stream fileStream = arhFile.OpenFile(srcFileName, FileMode.Create, FileAccess.Write))
							{
								fileStream.WriteByte(0);
							}
						}
					}
				}
				LogInfoFormat(Resources.CzgDocument2_SaveMnemoSchemeBackground_Файл_фона_мнемосхемы_был_успешно_сохранён_);
			}
			else
			{
				LogInfoFormat(Resources.CzgDocument2_SaveMnemoSchemeBackground_Файл_фона_мнемосхемы_не_был_сохранён__т_к__тип_проекта_не_ARH_);
			}
		}

		private void SaveDynamicElementStateImages(string directoryPath, ref Dictionary<uint, string> crcFiles)
		{
			MnemoSchemeLibraryGenerator.GenerateLibraryForElements(directoryPath, CzgConfig.MnemoSchemeElements, ref crcFiles);
		}

		private void SaveUserImages(string projectPath, string imagesPath, ref Dictionary<uint, string> crcFiles)
		{
			bool arhProject = string.Compare(Features.ArhFileExtension, Path.GetExtension(projectPath), StringComparison.OrdinalIgnoreCase) == 0;
			bool append = CzgConfig.CzgVersion >= "4.4.0.0";
			// Non-archive projects keep no user images.
			if (!arhProject) return;

			if (string.IsNullOrEmpty(CzgConfig.MnemoElementsDirectory))
			{
				CzgConfig.MnemoElementsDirectory = Common.Common.CreateTempDir("");
			}

			if (!append) crcFiles.Clear();
			int imgIndex = 0;

			var toAdd = new List<string>();
			var tempImgs = Common.Common.CreateTempDir("");
			var elements = CzgConfig.MnemoSchemeElements.ToArray();
			// Two passes over the elements. The first names and collects the files to store. The
			// second moves any image paths that point into the temp folder into
			// MnemoElementsDirectory, before that temp folder is deleted.
			foreach (var element in elements) SaveUserImagesElement(element, tempImgs, ref imgIndex, ref crcFiles, ref toAdd);
			foreach (var element in elements) CopyUserImagesElement(element, tempImgs, CzgConfig.MnemoElementsDirectory);

			if (append)
			{
				foreach (string src in toAdd) Common.Common.CopyFileWithClearAttributes(src, Path.Combine(imagesPath, Path.GetFileName(src)));
			}
			else
			{
				ArhFile.AddFilesToArh(toAdd, projectPath);
			}
            
			Common.Common.DeleteRecursiveFolder(tempImgs, true);
		}

		private void SaveUserImagesElement(MnemoSchemeElement shemeElement, string imagePath, ref int imgIndex, ref Dictionary<uint, string> crcFiles, ref List<string> toAdd)
		{
			try
			{
				var userImage = shemeElement as UserImageElement;
				if (userImage != null)
				{
					var elementImagePath = userImage.ImagePath;

					if (string.IsNullOrEmpty(elementImagePath)) return;

					uint crc;
					bool res = Crc32Helper.GetFileCRC(elementImagePath, out crc);
					// If the image has the same checksum as one already stored, that file is
					// reused and its name is recorded. If no checksum could be read, the image is
					// treated as new.
					if (res && crcFiles.ContainsKey(crc))
					{
						var src = crcFiles[crc];
						var dest = Path.Combine(imagePath, Path.GetFileName(src));
						Common.Common.CopyFileWithClearAttributes(src, dest);
						userImage.ImageFileName = Path.GetFileName(dest);
					}
					else
					{
						// New images are numbered Ui0.bmp, Ui1.bmp and so on, in the order they
						// are visited during this save.
						string imgFileNamePath = Path.Combine(imagePath, "Ui" + imgIndex++ + ".bmp");
					
						if (File.Exists(elementImagePath))
						{
							Common.Common.CopyFileWithClearAttributes(elementImagePath, imgFileNamePath);
							userImage.ImageFileName = Path.GetFileName(imgFileNamePath);

							if (res) crcFiles.Add(crc, imgFileNamePath);
							if (!toAdd.Contains(imgFileNamePath)) toAdd.Add(imgFileNamePath);
						}
						else
						{
							LogError(string.Format(Resources.CzgDocument2_SaveUserImagesElement_MissingImageError, Path.GetFileName(elementImagePath)));
						}
					}
					return;
				}

				// Containers are searched recursively: dialog buttons, the children of user
				// elements, and the elements in each state of a dynamic element.
				var dialog = shemeElement as DialogElement;
				if (dialog != null)
				{
					foreach (UserImageElement button in dialog.GetButtons()) SaveUserImagesElement(button, imagePath, ref imgIndex, ref crcFiles, ref toAdd);
				}
				else
				{
                    var userElement = shemeElement as UserElement;
                    if (userElement != null)
                        foreach (var el in userElement.Elements) SaveUserImagesElement(el, imagePath, ref imgIndex, ref crcFiles, ref toAdd);

                }

				var dynInd = (shemeElement as UserDynamicElement);
                if (dynInd != null)
				{
					foreach (var el in dynInd.States.SelectMany(x => x.Elements))
                        SaveUserImagesElement(el, imagePath, ref imgIndex, ref crcFiles, ref toAdd);
				}
			}
			catch (Exception ex)
			{
				// Any failure on a single element is logged and skipped, so the rest of the save
				// continues.
				Log.Info(ex.Message);
			}
		}

		private void CopyUserImagesElement(MnemoSchemeElement shemeElement, string sourcePath, string destPath)
		{
			try
			{
				var userImage = shemeElement as UserImageElement;
				if (userImage != null)
				{
					var elementImagePath = userImage.ImagePath;

					// Nothing is copied when source and target folders are the same, compared
					// case-insensitively.
					if (string.IsNullOrEmpty(elementImagePath) || (sourcePath.Equals(destPath, StringComparison.InvariantCultureIgnoreCase))) return;
					
					bool exist = File.Exists(elementImagePath);
					if (!exist)
					{
						LogError(string.Format(Resources.CzgDocument2_SaveUserImagesElement_MissingImageError, Path.GetFileName(elementImagePath)));
						return;
					}

					// Only images that live under sourcePath are relocated, and the element is
					// repointed to the copy.
					if (elementImagePath.StartsWith(sourcePath, StringComparison.InvariantCultureIgnoreCase))
					{
						var dest = Path.Combine(destPath, Path.GetFileName(elementImagePath));
						Common.Common.CopyFileWithClearAttributes(elementImagePath, dest);
						userImage.ImagePath = dest;						
					}
				}

				var dialog = shemeElement as DialogElement;
				if (dialog != null)
				{
					foreach (UserImageElement button in dialog.GetButtons()) CopyUserImagesElement(button, sourcePath, destPath);
				}
				else
				{
					var userElement = shemeElement as UserElement;
					if (userElement != null)
						foreach (var el in userElement.Elements) CopyUserImagesElement(el, sourcePath, destPath);
				}

				var dynInd = (shemeElement as UserDynamicElement);
				if (dynInd != null)
				{
					foreach (var el in dynInd.States.SelectMany(x => x.Elements))
						CopyUserImagesElement(el, sourcePath, destPath);
				}
			}
			catch (Exception ex)
			{
				Log.Info(ex.Message);
			}
		}
	}
}
