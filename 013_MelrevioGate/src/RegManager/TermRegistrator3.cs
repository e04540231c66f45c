/*
 * Extends RegistratorParser so that a header whose next_pos is 0 triggers archiving. The current
 * registration file is copied into the arcreg folder under a name carrying a timestamp to the
 * second. Every .reg3 file there is then packed into a per-day zip and deleted. The oldest zip is
 * removed once all zips together exceed 10 MB. Any failure in these steps is rethrown as a
 * GateException.
 */
using System;
using System.IO;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.ARMLib.Registrator.RegParser;
using Melrevio.Common;
using Melrevio.Common.ZIP;
using Melrevio.Gate;
using Melrevio.CZGLib;
using Melrevio.Gate.Exceptions;
using Melrevio.Gate.Properties;

namespace Melrevio.Gate.RegManager
{
    class TermRegistrator3 : RegistratorParser
    {
        internal GateTerminal Owner { get; set; }

        private readonly string dir_root_;

        public TermRegistrator3(string filename, GateTerminal owner, int maxSliceSize = 0)
            : base(filename, maxSliceSize)
        {
            Owner = owner;
            // The root ends with a separator, so folder names can be appended by plain
            // concatenation.
            dir_root_ = GatePathes.GetBasePath() + Path.DirectorySeparatorChar;
        }


        public override void CheckHeader()
        {
            try
            {
                if (this.Header.next_pos == 0)
                {
                    //Архивируем данную регистрацию
                    var regfilename = Path.GetFileName(RegFileName);
                    var date = DateTime.Now;
                    var dirarkreg = dir_root_ + @"arcreg";
                    string RegArchName = dirarkreg + @"\reg_" + date.ToString("yyyy_MM_dd_HH_mm_ss_") + regfilename;
                    // File.Copy throws if a copy with the same name exists, for example when the
                    // same file is archived twice within one second; the catch below handles that.
                    File.Copy(RegFileName, RegArchName);

                    string[] arrReg3 = Directory.GetFiles(dirarkreg, "*.reg3");
                    string strZipFile = Path.Combine(dirarkreg, DateTime.Now.ToString("yyyy_MM_dd") + Features.ZipFileExtension);
                    using (var zip = new ZipPacker(strZipFile, 0))
                    {
                        zip.AddFiles(arrReg3).Zip();
                    }
                    arrReg3.Each(File.Delete);

                    var di = new DirectoryInfo(dirarkreg);
                    FileInfo[] rgFiles = di.GetFiles(Features.AllZipFilter);
                    // The limit is 10*1024*1024 = 10,485,760 bytes. Only the single oldest zip is
                    // deleted per call, so the folder can stay over the limit until later calls.
                    if (rgFiles.Sum(x => x.Length) > 10*1024*1024)
                    {
                        FileInfo oldest = rgFiles.OrderBy(x => x.CreationTime).FirstOrDefault();//oldest file
                        if (oldest != null)
                        {                            
                            File.Delete(oldest.FullName);//delete oldest file
                        }
                    }

                }
            }
            catch (Exception)
            {
                // The original exception is replaced and not attached as an inner exception, so
                // only the resource message reaches the caller.
                throw new GateException(Resources.TermRegistrator3_CheckHeader_Error);
            }

            
        }
    }
}
