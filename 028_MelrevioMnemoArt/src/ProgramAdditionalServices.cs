/*
 * Two batch jobs run from the command line. GenerateLibraryBmps writes the fixed element library
 * into a graphics folder under the current directory. GenerateResultMnemoScheme takes the first
 * archive matching Features.AllArhFilter there, loads its CZG document and Mnemo.bmp, and overlays
 * library images named by the Mnemopict records onto that background. It does this twice, saving
 * NewMnemeo0 and NewMnemeo1.
 */
using System;
using System.IO;
using System.Linq;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.MnemoArt.MnemoSchemeDrawing;
using DrawingImageFormat = System.Drawing.Imaging.ImageFormat;
using Bitmap = System.Drawing.Bitmap;
using NLog;

namespace Melrevio.MnemoArt
{
    static class ProgramAdditionalServices
    {
        public static void GenerateLibraryBmps()
        {
            if (Directory.Exists("graphics"))
            {
                try
                {
                    // Non-recursive Directory.Delete removes only an empty folder. Otherwise the
                    // exception is logged, and the generator then overwrites existing files of the
                    // same names.
                    Directory.Delete("graphics");
                }
                catch (Exception ex)
                {
                    Log.Info(ex.Message);
                }
            }
            if (!Directory.Exists("graphics"))
                Directory.CreateDirectory("graphics");

            MnemoSchemeLibraryGenerator.GenerateLibrary("graphics");
        }

        public static void GenerateResultMnemoScheme()
        {
            var directoryInfo = new DirectoryInfo(Environment.CurrentDirectory);
            var fileInfo = directoryInfo.GetFiles(Features.AllArhFilter).FirstOrDefault();
            if (fileInfo == null)
                return;

            // The background is copied into memory so it can be read after the archive is
            // disposed, once per pass below.
            var inputStream = (Stream) null;
            var document = new ETALDocument();
            using (var archive = new ArhFile(fileInfo.FullName))
            {
                // First throws if the archive holds no file matching the CZG filter.
                var czgFileName = archive.GetFiles(Features.AllCzgFilter).First<string>();
                using (var stream = archive.OpenFile(czgFileName, FileMode.Open, FileAccess.Read))
                {
                    inputStream = new MemoryStream();
                    using (var bmpStream = archive.OpenFile("Mnemo.bmp", FileMode.Open, FileAccess.Read))
                        bmpStream.CopyTo(inputStream);
                    document.Load(stream);
                    stream.Close();
                }
            }

            var section = document.GetSection("Mnemopict");
            if (section == null)
                return;

            // Pass dx takes each record's image name from parameter 3 on the first pass and from
            // parameter 4 on the second.
            foreach (var dx in Enumerable.Range(0, 2))
            {
                // The canvas is fixed at 240×320, and the background is drawn 40 pixels down.
                using (var resultBitmap = new Bitmap(240, 320))
                {
                    using (var graphics = System.Drawing.Graphics.FromImage(resultBitmap))
                    {
                        inputStream.Position = 0;
                        using (var backgroundBitmap = new Bitmap(inputStream))
                        {
                            graphics.DrawImage(backgroundBitmap, 0, 40);
                            // Records are read as E2, E3, and so on until the first missing name,
                            // so a gap ends the scan. Only records whose first parameter is "2"
                            // are drawn, at the x and y given in parameters 1 and 2.
                            var index = 2;
                            while (true)
                            {
                                var record = section.GetRecord("E" + index++);
                                if (record == null)
                                    break;
                                if (record.Parameters[0] == "2")
                                {
                                    var x = int.Parse(record.Parameters[1]);
                                    var y = int.Parse(record.Parameters[2]);
                                    // The path is relative to the current directory, matching the
                                    // graphics folder that GenerateLibraryBmps writes.
                                    var filename = "graphics\\" + record.Parameters[3 + dx];
                                    graphics.DrawImage(new Bitmap(filename), x, y);
                                }
                            }
                            var fileName = "NewMnemeo" + dx + Features.BmpFileExtension;
                            if (File.Exists(fileName))
                                File.Delete(fileName);
                            resultBitmap.Save(fileName, DrawingImageFormat.Bmp);
                        }
                    }
                }
            }
            inputStream.Dispose();
        }

        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
    }
}
