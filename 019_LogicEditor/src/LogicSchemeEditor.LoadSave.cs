/*
 * Loads a logic scheme from an archive and saves it back to a plain file, an archive or an image;
 * it also draws part of the scheme for printing and prunes empty protect groups. Loading finds the
 * archive entries that hold hard logic, optional flex logic and the separate scheme part, then
 * loads them together. On save, SaveScheme and SaveSchemeAs choose a target from FileName,
 * OwnerProjectType or the chosen extension. SaveSchemeToFile and SaveSchemeToArh set FileName and
 * OwnerProjectType before the part writers run, because those writers read them.
 * LogicFileModelInArh is shared by loading and saving and supplies the entry names both use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.Common;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZGFileIO;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.SlowLogic;
using WeifenLuo.WinFormsUI.Docking;
using Melrevio.UUtils;

namespace LogicEditor
{
    public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
    {
        /// <summary>
        /// FileName and LogicFileModelInArh are assigned before the archive is read, so they
        /// already point at the new archive if loading throws. LogicScheme is replaced only after
        /// Load succeeds, so a failed load leaves the displayed scheme as it was.
        /// </summary>
        public virtual void LoadFPSchemeFromArh(string arhFileName, LogicFileModel logicModel)
        {
            if (arhFileName == null) throw new ArgumentNullException("arhFileName");
            if (!File.Exists(arhFileName))
                throw new FileNotFoundException();
            this.FileName = arhFileName;
            LogicFileModelInArh = logicModel;
            var schemeLoad = new MainLogicScheme();
            using (var arhFile = new ArhFile(this.FileName, ArhVersion.None))
            {
                #region Определяем LogicFileModel

                // With no hard file name known, the first XML entry that is not a flex, scheme or
                // 61850 file becomes the hard logic. For example, entries "a.xml", "a_flex.xml"
                // and "a_scheme.xml" give HardFileName "a.xml" and FlexFileName "a_flex.xml";
                // SchemeFileName is not set here.
                if (string.IsNullOrEmpty(LogicFileModelInArh.HardFileName))
                {
                    var files = arhFile.GetFiles(Features.AllXmlFilter).ToArray();
                    if (files.Length == 0) throw new Exception(Properties.Resources.LogicSchemeEditor_LoadSchemeFromArh_В_конфигурации_не_найдена_логика_);
                    string xmlFile = files.FirstOrDefault(file => !file.EndsWith("_flex.xml") && !file.EndsWith("_scheme.xml") && !file.EndsWith(Features._61850_Xml));
                    if (xmlFile == null) throw new Exception(Properties.Resources.LogicSchemeEditor_LoadSchemeFromArh_В_конфигурации_не_найдена_логика_);
                    LogicFileModelInArh.HardFileName = xmlFile;
                    string plusfile = files.FirstOrDefault(file => file.EndsWith("_flex.xml"));
                    if (plusfile != null) LogicFileModelInArh.FlexFileName = plusfile;
                }

                // The check also covers a hard file name supplied by the caller, so a stale name
                // fails here with the name in the message.
                if (arhFile.GetFiles(LogicFileModelInArh.HardFileName).ToArray().Length == 0)
                    throw new Exception(string.Format(CultureInfo.CurrentCulture, Properties.Resources.LogicSchemeEditor_LoadSchemeFromArh_В_конфигурации_не_найдена_логика___0__, LogicFileModelInArh.HardFileName));
                var dictFilesToLoad = new Dictionary<LogicPart, string>
                                          {
                                              {LogicPart.HardLogic, arhFile.GetFullFileName(LogicFileModelInArh.HardFileName)}
                                          };
                // Flex logic is required when the config is a CzgConfig2 with UseFlexLogic, or in
                // Expert mode when a flex name is known. Once required, a missing flex file is an
                // error rather than being skipped.
                var loader2 = this.CZGConfig as CzgConfig2;
                if ((loader2 != null && loader2.UseFlexLogic) || (Commons.AppFormMode == FormRightsMode.Expert && !string.IsNullOrEmpty(LogicFileModelInArh.FlexFileName)))
                {
                    if (File.Exists(arhFile.GetFullFileName(LogicFileModelInArh.FlexFileName)))
                        dictFilesToLoad.Add(LogicPart.FlexLogic, arhFile.GetFullFileName(LogicFileModelInArh.FlexFileName));
                    else throw new LogicLoadException(Properties.Resources.FlexLogicFileNotFound);
                }

                if (loader2 != null && loader2.CzgVersion >= "4.5.0.8")
                {
                    if (File.Exists(arhFile.GetFullFileName(LogicFileModelInArh.SchemeFileName)) && arhFile.GetFiles(LogicFileModelInArh.SchemeFileName).ToArray().Length!=0)
                        dictFilesToLoad.Add(LogicPart.LogicScheme, arhFile.GetFullFileName(LogicFileModelInArh.SchemeFileName));
                    else
                        if (!schemeLoad.CheckStreamContainsLogicScheme(dictFilesToLoad[LogicPart.HardLogic]))
                            throw new LogicLoadException(Properties.Resources.The_configuration_file_did_not_contain_a_logic_schema_file);
                }
                schemeLoad.Load(dictFilesToLoad);
                // Unconnected connectors found after loading mark the scheme as changed even
                // though the user has edited nothing.
                if (HasNotConnectedConnectors(schemeLoad)) SchemeChanged = true;
                #endregion

            }
            // These steps run only after LogicScheme holds the new scheme, because they work on
            // the assigned scheme. They connect complex lines and label-linked elements, set the
            // owner to archive, apply properties, recompute element bounds and refresh the view.
            LogicScheme = schemeLoad;
            this.ConnectMixComplexLines();
            this.ConnectElementsByLabel();
            this.OwnerProjectType = LogicSchemeOwnerProjectType.Arh;
            this.SetSchemeProperties(SchemeProperties.All);
            this.SetCurrentElementEditorCanvas();
            this.RecomputeBoundsUsedByLogicSchemeElements();
            this.UpdateSchemeView();
        }
        /// <summary>
        /// Reuses the current LogicFileModelInArh, so entry names resolved by an earlier load are
        /// kept; if HardFileName is empty they are found again.
        /// </summary>
        public void LoadFPSchemeFromArh(string arhFileName)
        {
            LoadFPSchemeFromArh(arhFileName, LogicFileModelInArh);
        }

        /// <summary>
        /// Passes both the current and the previous config to the element editor so elements can be
        /// adjusted to the new config.
        /// </summary>
        public void CorrectLogic(ICzgConfig oldConfig)
        {
            Classes.LogicElementsEditor.Edit(this, CZGConfig, oldConfig);
        }

        /// <summary>
        /// With no FileName, saving goes through the Save As dialog, and a cancelled dialog or an
        /// image export returns before compiling. Otherwise the scheme is written according to
        /// OwnerProjectType. SaveAndCompileLogic then runs in both paths, and its exceptions are
        /// shown in a message box instead of being rethrown.
        /// </summary>
        public void SaveScheme()
        {
            if (string.IsNullOrEmpty(FileName))
            {
                if (!SaveSchemeAs()) return;
            }
            else
            {
                // For any owner type other than None and Arh, nothing is written here, but
                // compilation below still runs.
                switch (OwnerProjectType)
                {
                    case LogicSchemeOwnerProjectType.None:
                        SaveSchemeToFile(FileName);
                        break;
                    case LogicSchemeOwnerProjectType.Arh:
                        SaveSchemeToArh(FileName, LogicFileModelInArh);
                        break;
                }
            }
            try
            {
                SaveAndCompileLogic(true);
            }
            catch (Exception e)
            {
                MessageBox.Show(Properties.Resources.LogicSchemeEditor_Logic_File_Save_Error + Environment.NewLine + e.Message, Properties.Resources.LogicSchemeEditor_Logic_Editor_Saving_Logic, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// File.Move fails when the destination exists, so an older backup is deleted first. Moving
        /// leaves the original path free for the new file.
        /// </summary>
        public void SaveSchemeToFile(string fileName)
        {
            if (BackUpFileBeforSaving)
            {
                if (File.Exists(fileName))
                {
                    var bakFileName = fileName + Features.BakFileExtension;
                    if (File.Exists(bakFileName)) File.Delete(bakFileName);
                    File.Move(fileName, bakFileName);
                }
            }
            this.FileName = fileName;
            this.OwnerProjectType = LogicSchemeOwnerProjectType.None;

            // A fresh LogicCompileResult is passed, so the logic text and address map written are
            // those of a new result, not the output of a compile.
            SaveScheme(new LogicCompileResult());
            // SchemeChanged is cleared only when the save above completed without throwing.
            SchemeChanged = false;
        }
        /// <summary>
        /// Scheme properties are applied first so the written parts carry them.
        /// </summary>
        public virtual void SaveSchemeToArh(string arhFileName, LogicFileModel logicModel)
        {
            SetSchemeProperties(SchemeProperties.All);
            if (BackUpFileBeforSaving)
            {
                if (File.Exists(arhFileName))
                {
                    var bakFileName = arhFileName + Features.BakFileExtension;
                    if (File.Exists(bakFileName)) File.Delete(bakFileName);
                    // The archive is copied rather than moved, so it stays at its path and the
                    // parts written below go into it alongside its other entries.
                    File.Copy(arhFileName, bakFileName);
                }
            }
            this.FileName = arhFileName;
            this.LogicFileModelInArh = logicModel;
            this.OwnerProjectType = LogicSchemeOwnerProjectType.Arh;
            // For CP logic only the compiled slow logic and the scheme part are written; the hard
            // and flex entries in the archive are left untouched.
            if (LogicType == Graph.LogicElements.LogicType.CP)
            {
                //Скомпилировать и сохранить только медленную логику и схему
                CompileAndSaveSlowLogic();
                SaveSchemeOnly();
            }
            else
                SaveScheme(new LogicCompileResult());
            SchemeChanged = false;
        }
        /// <summary>
        /// Unlike SaveSchemeToArh, this keeps FileName, makes no backup and leaves SchemeChanged as
        /// it is. Each part is written with empty logic text and address map. Every part opens and
        /// disposes its own ArhFile.
        /// </summary>
        public void AutoSaveSchemeToArh(string arhFileName, LogicFileModel logicModel)
        {
            this.LogicFileModelInArh = logicModel;
            this.OwnerProjectType = LogicSchemeOwnerProjectType.Arh;
            MainLogicScheme logicScheme = LogicScheme as MainLogicScheme;
            if (logicScheme == null) throw new InvalidOperationException();
            if (string.IsNullOrEmpty(LogicFileModelInArh.HardFileName))
            {
                // Default entry names come from the archive name; for "proj.arh" they are "proj"
                // plus Features.XmlFileExtension, "proj_flex.xml" and "proj_scheme.xml". Names are
                // filled only when HardFileName is empty, so any names already set are kept.
                LogicFileModelInArh.HardFileName = Path.GetFileNameWithoutExtension(arhFileName) + Features.XmlFileExtension;
                LogicFileModelInArh.FlexFileName = Path.GetFileNameWithoutExtension(arhFileName) + "_flex.xml";
                LogicFileModelInArh.SchemeFileName = Path.GetFileNameWithoutExtension(arhFileName) + "_scheme.xml";
            }
            using (var arhFile = new ArhFile(arhFileName))
            {
                using (var stream = arhFile.OpenFile(LogicFileModelInArh.HardFileName, FileMode.Create, FileAccess.Write))
                {
                    logicScheme.Save(stream, Application.ProductVersion, String.Empty, String.Empty, LogicPart.HardLogic, "", "");

                }
            }
            var useFlexLogic = CZGConfig as CzgConfig2;
            if (useFlexLogic != null && useFlexLogic.UseFlexLogic)
            {
                using (var arhFile = new ArhFile(arhFileName))
                {
                    using (var stream = arhFile.OpenFile(LogicFileModelInArh.FlexFileName, FileMode.Create, FileAccess.Write))
                    {
                        logicScheme.Save(stream, Application.ProductVersion, String.Empty, String.Empty, LogicPart.FlexLogic, "", "");
                    }

                }
            }
            if ((useFlexLogic != null && CZGConfig.CzgVersion >= "4.5.0.8") || LogicSchemeVersion >= LogicSchemeVersion.v10_0_0)
                using (var arhFile = new ArhFile(arhFileName))
                {
                    using (var stream = arhFile.OpenFile(LogicFileModelInArh.SchemeFileName, FileMode.Create, FileAccess.Write))
                    {

                        logicScheme.Save(stream, Application.ProductVersion, String.Empty, String.Empty, LogicPart.LogicScheme, "", "");
                    }
                }
        }

        /// <summary>
        /// Только сохранить схему
        /// </summary>
        public void SaveSchemeOnly()
        {
            // Writes into the archive at FileName under SchemeFileName, so FileName and
            // LogicFileModelInArh must already be set. SaveSchemeToArh sets both before calling
            // this method.
            MainLogicScheme logicScheme = LogicScheme as MainLogicScheme;
            if (logicScheme == null) throw new InvalidOperationException();
            using (var arhFile = new ArhFile(this.FileName))
            {
                using (var stream = arhFile.OpenFile(LogicFileModelInArh.SchemeFileName, FileMode.Create, FileAccess.Write))
                {
                    logicScheme.Save(stream, Application.ProductVersion, String.Empty, String.Empty, LogicPart.LogicScheme, "", "");
                }
            }
        }
        //------------------------------------------------------------------------------------------
        /// <summary>
        /// Метод - компилирует медленную логику и сохраняет результат в арх.
        /// </summary>
        public void CompileAndSaveSlowLogic()
        {
            // Any config other than CzgConfig2 makes this method return without compiling or
            // writing anything.
            var czgConfig = CZGConfig as CzgConfig2;
            if (czgConfig==null)
                return;
            CheckSchemeForUnusedConnectors();
            MainLogicScheme logicScheme = LogicScheme as MainLogicScheme;
            if (logicScheme == null) throw new InvalidOperationException();
            var limits = czgConfig.LZGConfig.LimitsList;
            // The shaper is chosen by capability: with operational control, the 1_0_0_2 shaper
            // (which also takes the config); else with a calculation block, the 1_0_0_1 shaper;
            // else the base shaper.
            CPLogicShaper_1_0_0_0 builder = czgConfig.OperationalControlSupported()
                ? new CPLogicShaper_1_0_0_2(logicScheme, czgConfig, SlowLogicSchemeType.MainScheme, false)
                : czgConfig.SlowLogicCalcBlockSupported()
                    ? new CPLogicShaper_1_0_0_1(logicScheme, SlowLogicSchemeType.MainScheme, false) //блок вычисления
                    : new CPLogicShaper_1_0_0_0(logicScheme, SlowLogicSchemeType.MainScheme, false); //нет дополнительных блоков
            List<string> errorList;
            // On success the content is written to the fixed entry "@CpLogic.xml " together with
            // errorList. On failure nothing is written and the errors are shown joined by spaces.
            if (builder.Build(out errorList))
            {
                using (var arhFile = new ArhFile(FileName))
                {
                    using (var stream = arhFile.OpenFile("@CpLogic.xml ", FileMode.Create, FileAccess.Write))
                    {
                        logicScheme.SaveContent(stream, errorList);
                    }
                }
            }
            else
                Common.ShowInfo(string.Join(" ", errorList));
        }
        //------------------------------------------------------------------------------------------
        public void SaveScheme(LogicCompileResult compileResult)
        {
            // A null result writes nothing. The hard logic text and map and the flex logic text
            // and map are taken from the result and written into the matching parts.
            if (compileResult == null) return;
            string logicFormat = compileResult.DspFormattedLogic;
            string mangle = compileResult.TempAddressMap;
            string logicFlexFormat = compileResult.DspFormattedFlexLogic;
            string flexMangle = compileResult.TempAddressFlexMap;

            MainLogicScheme logicScheme = LogicScheme as MainLogicScheme;
            if (logicScheme == null) throw new InvalidOperationException();
            if (OwnerProjectType == LogicSchemeOwnerProjectType.None)
            {
                {
                    // Example for the flex path built below: FileName "C:\p\s.xml" and
                    // FlexFileName "sub\a_flex.xml" give "C:\p\a_flex.xml".
                    logicScheme.Save(FileName, Application.ProductVersion, logicFormat, mangle, false);
                    // The flex file goes into the same directory as the scheme file under the flex
                    // entry's file name, and is saved with the flex logic text and flex map.
                    if (EnabledFlexLogic && !String.IsNullOrEmpty(LogicFileModelInArh.FlexFileName))
                        logicScheme.Save(Path.Combine(Path.GetDirectoryName(FileName), Path.GetFileName(LogicFileModelInArh.FlexFileName)), Application.ProductVersion,
                                         logicFlexFormat,
                                         flexMangle,
                                         true);
                }
            }
            else if (OwnerProjectType == LogicSchemeOwnerProjectType.Arh)
            {
                // Names are derived from FileName only when HardFileName is empty, as in
                // AutoSaveSchemeToArh; existing flex and scheme names are not replaced.
                if (string.IsNullOrEmpty(LogicFileModelInArh.HardFileName))
                {
                    LogicFileModelInArh.HardFileName = Path.GetFileNameWithoutExtension(FileName) + Features.XmlFileExtension;
                    LogicFileModelInArh.FlexFileName = Path.GetFileNameWithoutExtension(FileName) + "_flex.xml";
                    LogicFileModelInArh.SchemeFileName = Path.GetFileNameWithoutExtension(FileName) + "_scheme.xml";
                }
                // The hard part depends on EnabledHardLogic. The flex part below depends on the
                // config's UseFlexLogic, not on EnabledFlexLogic as in the plain file branch.
                if (EnabledHardLogic)
                {
                    using (var arhFile = new ArhFile(FileName))
                    {
                        using (var stream = arhFile.OpenFile(LogicFileModelInArh.HardFileName, FileMode.Create, FileAccess.Write))
                        {
                            logicScheme.Save(stream, Application.ProductVersion, logicFormat, mangle, LogicPart.HardLogic, "", "");
                            
                        }
                    }
                }
                var useFlexLogic = CZGConfig as CzgConfig2;
                if (useFlexLogic != null && useFlexLogic.UseFlexLogic)
                {
                    using (var arhFile = new ArhFile(FileName))
                    {
                        using (var stream = arhFile.OpenFile(LogicFileModelInArh.FlexFileName, FileMode.Create, FileAccess.Write))
                        {
                            logicScheme.Save(stream, Application.ProductVersion, logicFlexFormat, flexMangle, LogicPart.FlexLogic, "", "");
                        }
                    }
                }
                if ((useFlexLogic != null && CZGConfig.CzgVersion >= "4.5.0.8") || LogicSchemeVersion >= LogicSchemeVersion.v10_0_0)
                    using (var arhFile = new ArhFile(FileName))
                    {
                        using (var stream = arhFile.OpenFile(LogicFileModelInArh.SchemeFileName, FileMode.Create, FileAccess.Write))
                        {
                            // If saving the scheme part runs out of memory, the stream is closed
                            // and the archive's CZG and XML entries are restored from a copy of
                            // BackFileName. That copy uses Features.ArhFileExtension. The
                            // exception is then rethrown so callers still see the failure.
                            try
                            {
                                logicScheme.Save(stream, Application.ProductVersion, String.Empty, String.Empty,
                                    LogicPart.LogicScheme, "", "");
                            }
                            catch (OutOfMemoryException)
                            {
                                stream.Close();
                                string noncompressedFile = Path.ChangeExtension(BackFileName, Features.ArhFileExtension);
                                File.Copy(BackFileName, noncompressedFile);
                                string[] files = arhFile.GetFiles(Features.AllCzgFilter).ToArray();
                                string[] xmls = arhFile.GetFiles(Features.AllXmlFilter).ToArray();
                                // Union drops names matched by both filters, so no entry is
                                // deleted or added twice.
                                files = files.Union(xmls).ToArray();
                                // All matching entries are removed before the backup's entries are
                                // added from its temporary directory, so the archive ends up with
                                // the backup's set of CZG and XML files.
                                foreach (string file in files) arhFile.Delete(file);
                                using (ArhFile noncompressedArh = new ArhFile(noncompressedFile))
                                {
                                    files = noncompressedArh.GetFiles(Features.AllCzgFilter).ToArray();
                                    xmls = noncompressedArh.GetFiles(Features.AllXmlFilter).ToArray();
                                    files = files.Union(xmls).ToArray();
                                    foreach (string file in files) arhFile.AddFile(Path.Combine(noncompressedArh.TempDir, file), null);
                                }
                                throw;
                            }
                        }
                    }
            }
        }

        public bool SaveSchemeAs()
        {
            // The non-Expert filter also offers .log and .8 files; both lists start with XML,
            // which FilterIndex 1 selects.
            this.saveFileDialogSaveElement.Filter = Commons.AppFormMode == FormRightsMode.Expert
                ? "Файлы схемы (*.xml)|*.xml|Файлы схемы в формате JPEG(*.jpg)|*.jpg|Файлы схемы в формате PNG(*.png)|*.png|Все файлы|*.*"
                : "Файлы схемы (*.xml)|*.xml|Файлы логики (*.log)|*.log| Файлы 8-ки(*.8)|*.8|Файлы схемы в формате JPEG(*.jpg)|*.jpg|Файлы схемы в формате PNG(*.png)|*.png|Все файлы|*.*";
            this.saveFileDialogSaveElement.FilterIndex = 1;
            if (!String.IsNullOrEmpty(FileName))
                this.saveFileDialogSaveElement.FileName = FileName;
            if (saveFileDialogSaveElement.ShowDialog() == DialogResult.OK)
            {
                string path = this.saveFileDialogSaveElement.FileName;
                string ext = Path.GetExtension(path);
                // The extension decides the target, so a typed name with the archive extension is
                // saved as an archive even though no filter lists it.
                if (String.Compare(ext, Features.ArhFileExtension, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    SaveSchemeToArh(path, LogicFileModelInArh);
                }
                else
                    if (String.Compare(ext, Features.JpgFileExtension, StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(ext, Features.PngFileExtension, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // An image export returns false, so SaveScheme skips compiling and
                        // FileName and OwnerProjectType are not changed.
                        this.SaveSchemeImage(path, String.Compare(ext, Features.JpgFileExtension, StringComparison.OrdinalIgnoreCase) == 0 ? System.Drawing.Imaging.ImageFormat.Jpeg : System.Drawing.Imaging.ImageFormat.Png);
                        return false;
                    }
                    else
                    {
                        // Every other extension, including .log and .8, is saved as a plain scheme
                        // file that becomes the new FileName.
                        SaveSchemeToFile(path);
                    }
                return true;
            }
            return false;
        }
        private void SaveSchemeImage(string path, System.Drawing.Imaging.ImageFormat format)
        {
            try
            {
                // The bitmap has the canvas panel's pixel size, and the scale transform applies
                // the current zoom. VisibleClipBounds is therefore in scheme units; a 800×600
                // panel at scale 2 paints the 400×300 scheme area.
                using (Bitmap image = new Bitmap(panelCanvas.Width, panelCanvas.Height))
                {
                    using (Graphics gr = Graphics.FromImage(image))
                    {
                        gr.ScaleTransform(this._schemeScaleFactor, this._schemeScaleFactor);
                        gr.SmoothingMode = SmoothingMode.AntiAlias;
                        gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                        this.PaintScheme(gr, Rectangle.Round(gr.VisibleClipBounds));
                    }
                    image.Save(path, format);
                }
            }
            catch
            {
                // Any failure while drawing or saving shows one generic error, and nothing is
                // rethrown.
                Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_SwitchRepControlImageError);
            }
        }
        #region Печать
        /// <summary>
        /// Draws srcRect, given in scheme coordinates, so that its top-left corner lands at
        /// dstPoint. For srcRect at (100,200) and dstPoint (10,20), the net shift is (-90,-180).
        /// The clip is limited to srcRect and moved by the same offsets.
        /// </summary>
        public void DrawSchemeOnPrinter(Graphics gr, Rectangle srcRect, Point dstPoint)
        {
            Matrix originalMatrix = gr.Transform;
            Region originalRegion = gr.Clip;
            gr.SetClip(srcRect);
            gr.TranslateTransform(-srcRect.X, -srcRect.Y);
            gr.TranslateClip(-srcRect.X, -srcRect.Y);
            gr.TranslateTransform(dstPoint.X, dstPoint.Y);
            gr.TranslateClip(dstPoint.X, dstPoint.Y);
            // The grid is turned off for printing. The finally block restores the grid flag,
            // transform and clip even if painting throws.
            var gridUsed = GridUsed;
            try
            {
                GridUsed = false;
                PaintScheme(gr, srcRect);
            }
            finally
            {
                gr.Transform = originalMatrix;
                gr.Clip = originalRegion;
                GridUsed = gridUsed;
            }
        }

       
        #endregion

        /// <summary>
        /// Deletes a protect group when it has no linked protects and no element overlaps its
        /// rectangle. Complex lines and other protect groups are not counted.
        /// </summary>
        private void DeleteEmptyProtectGroup(MainLogicScheme logicScheme)
        {
            if (logicScheme == null || logicScheme.Elements == null || logicScheme.Elements.Count == 0) return;
            var protectGroups = logicScheme.Elements.Where(el => el is ProtectLogicBlock).Cast<ProtectLogicBlock>().ToList();
            var otherElements = logicScheme.Elements.Where(el => !(el is ProtectLogicBlock) && !(el is ComplexLine)).ToList();
            var changedElements = new List<LogicSchemeElement>();
            foreach (var protectGroup in protectGroups)
            {
                List<LogicSchemeElement> protectedElements = otherElements.Where(el =>
                                                                                 {
                                                                                     var obj = (LogicSchemeObject)el;
                                                                                     // Overlap uses strict comparisons, so touching edges
                                                                                     // do not count. For a group at X=0, Width=100, an
                                                                                     // element at X=100 fails 100 < 100 and is not
                                                                                     // inside.
                                                                                     return obj.X + obj.Width > protectGroup.X &&
                                                                                            obj.X < protectGroup.X + protectGroup.Width &&
                                                                                            obj.Y + obj.Height > protectGroup.Y &&
                                                                                            obj.Y < protectGroup.Y + protectGroup.Height;
                                                                                 }).ToList();
                if ((protectGroup.LinkedProtectGroup == null || protectGroup.LinkedProtectGroup.Protects == null ||
                    protectGroup.LinkedProtectGroup.Protects.Count <= 0) && !protectedElements.Any())
                {
                    changedElements.Add(protectGroup);
                }
            }
            // Empty groups are collected first and deleted in a single DeleteElementsRange call
            // after the loop.
            if (changedElements.Count > 0) DeleteElementsRange(changedElements, true);
        }
    }
}
