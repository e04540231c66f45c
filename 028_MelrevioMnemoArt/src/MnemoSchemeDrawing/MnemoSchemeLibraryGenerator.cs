/*
 * Renders mnemo scheme elements to 1-bit BMP files. GenerateLibrary writes a fixed set: two states
 * of five switch-type elements in four rotations each. GenerateLibraryForElements walks an element
 * tree, recursing into user elements first, and names every switch, dynamic-element state and
 * dialog image. When a new render's CRC32 is already in the shared crcFiles map, the element
 * reuses the existing file's name; otherwise the file is copied out and the map is extended.
 * Dynamic and oversized switch images are first rendered into a temp directory, while
 * standard-size switch images are written directly, once per name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.Common;
using Syrotec.AltFXtension;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Drawing;
using Graphics = System.Drawing.Graphics;
using Color = System.Drawing.Color;

namespace Melrevio.MnemoArt.MnemoSchemeDrawing
{
    public static class MnemoSchemeLibraryGenerator
    {
        public const string LcdDispDirectoryName = "lcd_disp";

        /// <summary>
        /// Writes 2 states × 4 rotations = 8 files per prefix, so 40 files from Sw0_0 to Lm1_3
        /// (with Features.BmpFileExtension). The directory must already exist, because FileStream
        /// cannot create missing folders.
        /// </summary>
        public static void GenerateLibrary(string directoryPath)
        {
            CreateMnemoSchemeElementStateBitmaps(new SwitchElement(), 2, directoryPath, "Sw");
            CreateMnemoSchemeElementStateBitmaps(new BreakerElement(), 2, directoryPath, "Br");
            CreateMnemoSchemeElementStateBitmaps(new Truck(), 2, directoryPath, "Tr");
            CreateMnemoSchemeElementStateBitmaps(new Lock(), 2, directoryPath, "Lk");
            CreateMnemoSchemeElementStateBitmaps(new LampElement(), 2, directoryPath, "Lm");
        }

        /// <summary>
        /// crcFiles maps a file's CRC32 to the full path it was first written to. It is both read
        /// and extended, so callers can share it across calls. Both name counters start at zero on
        /// every call, so E and D file names restart from E0_ and D0_.
        /// </summary>
        public static void GenerateLibraryForElements(string directoryPath, IEnumerable<MnemoSchemeElement> elements, ref Dictionary<UInt32, string> crcFiles)
        {
            // The enumeration is materialized once so it is not re-run. The recursive method
            // repeats this for each level it receives.
            IList<MnemoSchemeElement> elementsSourceList = elements as IList<MnemoSchemeElement> ?? elements.ToList();

            // Fresh renders land here first, so only images whose checksum is new get copied into
            // directoryPath.
            string tempDirectory = Common.Common.CreateTempDir("");

            int swElementIndex = 0, userDynamicElementIndex = 0;
            var generatedSwitchElements = new List<string>();
            GenerateLibraryForElementsRecursive(directoryPath, tempDirectory, elementsSourceList, ref crcFiles, generatedSwitchElements, ref userDynamicElementIndex, ref swElementIndex);

            Common.Common.DeleteRecursiveFolder(tempDirectory, true);
        }

        /// <summary>
        /// Handles one level of the tree in a fixed order. User elements with children (other than
        /// dialogs) are recursed first, so nested images take lower indices; then come switch-type
        /// elements, then user dynamic elements. The ref counters and generatedSwitchElements are
        /// shared across levels so that names stay unique for the whole tree.
        /// </summary>
        static void GenerateLibraryForElementsRecursive(string directoryPath, string tempDirectory, IEnumerable<MnemoSchemeElement> elements, ref Dictionary<UInt32, string> crcFiles, 
            List<string> generatedSwitchElements, ref int userDynamicElementIndex, ref int switchElementBaseIndex)
        {
            IList<MnemoSchemeElement> elementsSourceList = elements as IList<MnemoSchemeElement> ?? elements.ToList();
            // Dialog elements are excluded here. Their images are produced only through the
            // dynamic-element states that reference them.
            var predefinedElements = elementsSourceList.OfType<UserElement>().Where(x => !((x is DialogElement)) && x.Elements.Any()).ToList();
            UInt32 crc32Value=0;
            foreach (var predefinedElement in predefinedElements)
            {
                GenerateLibraryForElementsRecursive(directoryPath, tempDirectory, predefinedElement.Elements, ref crcFiles, generatedSwitchElements, ref userDynamicElementIndex, ref switchElementBaseIndex);
            }
            var switchElementBaseList = elementsSourceList.OfType<SwitchElementBase>();
            foreach (SwitchElementBase element in switchElementBaseList)
            {
                // Switches with a non-standard size get their own files E{n}_{state}. For example,
                // the third such element gets E2_0 and E2_1. The index advances even when both
                // states reuse existing files.
                if (element.SizeDifferFromOrdinary)
                {
                    foreach (var state in FixnumExtension.UpTo(0, 1))
                    {
                        string fileName = String.Format("E{0}_{1}{2}", switchElementBaseIndex, state, Features.BmpFileExtension);
                        string tempFilename = Path.Combine(tempDirectory, fileName);
                        GenerateElementStateImage(element, state, tempFilename);
                        bool result = Crc32Helper.GetFileCRC(tempFilename, out crc32Value);
                        // With a known checksum, the element points at the existing file's name
                        // and the temp render is left behind. If computing the CRC fails, the file
                        // is copied under its own name but not registered.
                        if (result && crcFiles.ContainsKey(crc32Value))
                        {
                            element.ImageNames[state] = Path.GetFileName(crcFiles[crc32Value]);
                        }
                        else
                        {
                            string path = Path.Combine(directoryPath, fileName);
                            Common.Common.CopyFileWithClearAttributes(tempFilename, path, true);
                            element.ImageNames[state] = fileName;
                            if (result)
                                crcFiles.Add(crc32Value, path);
                        }
                    }
                    switchElementBaseIndex++;
                }
                else
                {
                    // Standard-size switches share library names by type, state and quarter-turn.
                    // A RotationAngle of 270 gives angleIndex 3, so a switch in state 1 is named
                    // Sw1_3.bmp. Angles that are not multiples of 90 round down, so 45 gives index
                    // 0.
                    int angleIndex = (element.RotationAngle / 90) % 4;
                    // SwitchElementBase subtypes not listed below keep the empty prefix, giving
                    // names such as 0_0.bmp.
                    string namePrefix = string.Empty;
                    if (element is SwitchElement)
                        namePrefix = "Sw";
                    else if (element is BreakerElement)
                        namePrefix = "Br";
                    else if (element is Truck)
                        namePrefix = "Tr";
                    else if (element is Lock)
                        namePrefix = "Lk";
                    else if (element is LampElement)
                        namePrefix = "Lm";

                    foreach (var state in FixnumExtension.UpTo(0, 1))
                    {
                        string fileName = String.Format("{0}{1}_{2}.bmp", namePrefix, state, angleIndex);
                        element.ImageNames[state] = fileName;
                        // Each name is rendered once per call, directly into directoryPath. Later
                        // elements with the same type, state and angle only take the name; they
                        // are not re-rendered and the CRC map is not checked for them.
                        if (!generatedSwitchElements.Contains(fileName))
                        {
                            string path = Path.Combine(directoryPath, fileName);

                            GenerateElementStateImage(element, state, path);
                            generatedSwitchElements.Add(fileName);

                            // Unlike the temp-directory branches, the file is already in place
                            // here, so the CRC only registers it for later reuse.
                            bool result = Crc32Helper.GetFileCRC(path, out crc32Value);
                            // A checksum that is already present keeps the file it was first
                            // registered with.
                            if (result && !crcFiles.ContainsKey(crc32Value))
                                crcFiles.Add(crc32Value,path);
                        }
                    }
                }
            }

            // dialogImageIndex restarts at 1 on each recursion level, while D indices continue
            // across levels through userDynamicElementIndex.
            int dialogImageIndex = 1;
            var userDynamicElements = elementsSourceList.OfType<UserDynamicElement>();
            // Dialogs come from the same level's element list. A state's dialog is drawn only when
            // that instance is found among them by IndexOf.
            var dialogs = elements.OfType<DialogElement>().ToList();
            foreach (var userDynamicElement in userDynamicElements)
            {
                Common.Common.DoEvents();

                // A failure while handling one dynamic element is logged at debug level and the
                // loop moves on. That element's index is not advanced, so the next element reuses
                // its D number, and states already named keep their names.
                try
                {
                    // устанавливает имена для файлов изображений для пользовательских динамических элементов
                    int stateIndex = 0;
                    // State k of the n-th dynamic element becomes D{n}_{k}.bmp; for example, the
                    // second state of element 0 is D0_1.bmp.
                    string baseName = String.Format("D{0}_", userDynamicElementIndex);
                    foreach (var state in userDynamicElement.States)
                    {
                        string fileName = baseName + stateIndex + ".bmp";
                        string tempFilename = Path.Combine(tempDirectory, fileName);
                        GenerateElementStateImage(userDynamicElement, stateIndex, tempFilename);
                        bool result = Crc32Helper.GetFileCRC(tempFilename, out crc32Value);
                        if (result && crcFiles.ContainsKey(crc32Value))
                            userDynamicElement.States[stateIndex].StateImageName = Path.GetFileName(crcFiles[crc32Value]);
                        else
                        {
                            string path = Path.Combine(directoryPath, fileName);
                            Common.Common.CopyFileWithClearAttributes(tempFilename, path, true);
                            if (result)
                                crcFiles.Add(crc32Value, path);
                            userDynamicElement.States[stateIndex].StateImageName = fileName;
                        }

                        var dialog = state.Dialog;
                        if (dialog != null && dialogs.IndexOf(dialog) != -1)
                        {
                            // ReplaceTemplate and RecalculateHeader run on a clone rather than on
                            // the instance referenced by state.Dialog, and ReplaceTemplate
                            // receives this element's name.
                            var currentDialog = dialog.Clone() as DialogElement;

                            currentDialog.ReplaceTemplate(userDynamicElement.ElementName);
                            fileName = "dialog_D" + dialogImageIndex + ".bmp";
                            tempFilename = Path.Combine(tempDirectory, fileName);
                            currentDialog.RecalculateHeader();
                            // Dialogs are always drawn in state 0 and at their own RotationAngle.
                            GenerateElementStateImage(currentDialog, 0, tempFilename);
                            result = Crc32Helper.GetFileCRC(tempFilename, out crc32Value);
                            if (result && crcFiles.ContainsKey(crc32Value))
                                state.DialogImageName = Path.GetFileName(crcFiles[crc32Value]);
                            else
                            {
                                string dialogPath = Path.Combine(directoryPath, fileName);
                                Common.Common.CopyFileWithClearAttributes(tempFilename, dialogPath, true);
                                state.DialogImageName = fileName;
                                if (result)
                                    crcFiles.Add(crc32Value, dialogPath);
                            }

                            // A chained Next dialog gets a companion file, dialog_D{i}_next.bmp,
                            // under the same index i.
                            if (dialog.Next != null)
                            {
                                var nextDialog = dialog.Next.Clone() as DialogElement;
                                nextDialog.ReplaceTemplate(userDynamicElement.ElementName);
                                fileName = "dialog_D" + dialogImageIndex + "_next.bmp";
                                tempFilename = Path.Combine(tempDirectory, fileName);
                                nextDialog.RecalculateHeader();
                                GenerateElementStateImage(nextDialog, 0, tempFilename);
                                result = Crc32Helper.GetFileCRC(tempFilename, out crc32Value);
                                if (result && crcFiles.ContainsKey(crc32Value))
                                    state.DialogNextImageName = Path.GetFileName(crcFiles[crc32Value]);
                                else
                                {
                                    string nextDialogPath = Path.Combine(directoryPath, fileName);
                                    Common.Common.CopyFileWithClearAttributes(tempFilename, nextDialogPath, true);
                                    state.DialogNextImageName = fileName;
                                    if(result)
                                        crcFiles.Add(crc32Value, nextDialogPath);
                                }
                            }

                            // The index advances only for states with a drawable dialog. For
                            // example, dialogs on states 0 and 2 produce dialog_D1 and dialog_D2.
                            dialogImageIndex++;
                        }
                        stateIndex++;
                    }
                    userDynamicElementIndex++;
                }
                catch (Exception e)
                {
                    Common.LogHelper.LogDebug(e.Message);}
            }
        }

        /// <summary>
        /// Сохраняет элемент мнемосхемы в файл с расширением BMP
        /// </summary>
        /// <param name="schemeElement"></param>
        /// <param name="stateCount"></param>
        /// <param name="libraryPath"></param>
        /// <param name="fileNamePrefix"></param>
        private static void CreateMnemoSchemeElementStateBitmaps(MnemoSchemeElement schemeElement, int stateCount, string libraryPath, string fileNamePrefix)
        {
            // One source bitmap per state is rotated in place by 90° clockwise after each save, so
            // suffix r holds r quarter turns. After four turns the image is back where it started.
            foreach (int stateIndex in Enumerable.Range(0, stateCount))
            {
                using (var schemeElementImage = GetElementStateBitmap(schemeElement, stateIndex))
                {
                    foreach (int rotation in Enumerable.Range(0, 4))
                    {
                        SaveBitmapAsBlackAndWhiteBmp(
                            schemeElementImage,
                            Path.Combine(libraryPath, fileNamePrefix + stateIndex + "_" + rotation + Features.BmpFileExtension));
                        schemeElementImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    }
                }
            }
        }

        /// <summary>
        /// Packs the image into a 1-bit BMP. A pixel becomes a set (white) bit when its weighted
        /// luminosity exceeds 127, or when the grey value written back is pure white; every other
        /// pixel stays black.
        /// </summary>
        private static void SaveBitmapAsBlackAndWhiteBmp(Bitmap bitmap, string fileName)
        {
            int bmWidth = bitmap.Width;
            int bmHeight = bitmap.Height;

            var bw = new WriteableBitmap(bmWidth, bmHeight, 96, 96, PixelFormats.BlackWhite, BitmapPalettes.BlackAndWhite);
            // Rows hold 8 pixels per byte, rounded up to a whole byte. For example, width 21 gives
            // (21 + 7) / 8 = 3 bytes per row, which is also the stride passed to WritePixels.
            int byteWidth = (bmWidth * bw.Format.BitsPerPixel + 7) / 8;
            var bwData = new byte[byteWidth * bmHeight];

            int index = 0;
            for (int j = 0; j < bmHeight; j++)
            {
                for (int i = 0; i < bmWidth; i++)
                {
                    var color = bitmap.GetPixel(i, j).ToArgb();

                    // compute luminosity
                    int luminosity = (int)((color & 0xFF) * 0.3 +
                                      ((color >> 8) & 0xFF) * 0.59 +
                                      ((color >> 16) & 0xFF) * 0.11);

                    // Since this is converted to black & white, ignore colors and convert to B&W
                    bitmap.SetPixel(i, j, Color.FromArgb(luminosity, luminosity, luminosity));

                    if (bitmap.GetPixel(i, j).ToArgb() == unchecked((int)0xFFFFFFFF) || luminosity > 127)
                    {
                        // update "bit" field for pixel
                        bwData[index + i / 8] |= (byte)(0x1 << (7 - (i % 8)));
                    }
                }
                index += byteWidth;
            }

            bw.WritePixels(new System.Windows.Int32Rect(0, 0, bmWidth, bmHeight), bwData, byteWidth, 0);

            // FileMode.Create truncates any existing file of that name.
            var stream = new FileStream(fileName,FileMode.Create);
            var encoder = new BmpBitmapEncoder();

            encoder.Frames.Add(BitmapFrame.Create(bw));
            encoder.Save(stream);
            stream.Close();

            // After encoding, 8 bytes at offset 46 are zeroed. With the 14-byte file header
            // followed by a BITMAPINFOHEADER, these are the colors-used and important-colors
            // fields.
            Stream WriteStream = new FileStream(fileName ,FileMode.Open, FileAccess.Write);
            WriteStream.Seek(46, System.IO.SeekOrigin.Begin);
            WriteStream.Write(BitConverter.GetBytes( 0), 0, 4);
            WriteStream.Write(BitConverter.GetBytes( 0), 0, 4);

            WriteStream.Close();
        }

        /// <summary>
        /// Сохраняет элемент мнемосхемы в файл(одно из положений элемента) 
        /// </summary>
        /// <param name="element"></param>
        /// <param name="elementStateIndex"></param>
        /// <param name="imagePath"></param>
        private static void GenerateElementStateImage(MnemoSchemeElement element, int elementStateIndex, string imagePath)
        {
            using (Bitmap schemeElementImage = GetElementStateBitmap(element, elementStateIndex))
            {
                // rot only decides whether to rotate; the array index recomputes the same value.
                // For example, 180 gives index 2, which is Rotate180FlipNone.
                var rot = (element.RotationAngle / 90) % 4;
                if (rot != 0)
                {
                    var rotation = new[]
                                       {
                                           RotateFlipType.RotateNoneFlipNone,
                                           RotateFlipType.Rotate90FlipNone,
                                           RotateFlipType.Rotate180FlipNone,
                                           RotateFlipType.Rotate270FlipNone
                                       } [element.RotationAngle / 90 % 4];
                    schemeElementImage.RotateFlip(rotation);
                }
                SaveBitmapAsBlackAndWhiteBmp(schemeElementImage, imagePath);
            }
        }

        /// <summary>
        /// Нарисовать элемент на графической поверхности
        /// </summary>
        /// <param name="schemeElement">Элемент мнемосхемы</param>
        /// <param name="stateIndex">
        /// 	Положение переключателя
        /// </param>
        private static Bitmap GetElementStateBitmap(MnemoSchemeElement schemeElement, int stateIndex)
        {
            // The bitmap is sized from Width and Height, cleared to white, then painted for
            // stateIndex through a GDI painter. The caller owns and disposes the returned bitmap.
            var image = new Bitmap(schemeElement.Width, schemeElement.Height);
            using (var graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.White);
                schemeElement.Paint(new GDIMnemoSchemeElementPainter(graphics), stateIndex);
            }
            return image;
        }
    }
}
