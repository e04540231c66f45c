/*
 * Turns a device oscillogram file into COMTRADE output, either as CFG/DAT text written line by
 * line or as an in-memory Comtrade model that the caller then saves. The file holds a 128-byte
 * header, then sample records, then three sections (DZG, CZG, LZG), each starting with a
 * 32-asterisk separator. Convert and CreateModelComtrade extract those sections to temporary
 * files, load a configuration from them and rewind to the first record. They then hand the stream
 * to CreateComtrade for older configurations or CreateComtrade2 for newer ones. The static
 * callbacks carry log, progress and status output to the host and are shared by every call.
 */
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.ConvertToComtrade.Properties;
using Melrevio.Comtrade.DataModels.Hdr;
using Melrevio.Comtrade.DataModels.Inf;
using Melrevio.CzgServices.Reports;
using Melrevio.CzgServices.Utils;
using Melrevio.UUtils;
using Comtrade;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using comtrade = global::Comtrade;

namespace Melrevio.ConvertToComtrade
{
    /// <summary>
    /// Конвертер из осциллограмм в формат Comtrade
    /// </summary>
    public class OscillConverter
    {
        #region Fields

        /// <summary>
        /// Размер осциллограммного заголовка: 128 байт
        /// </summary>
        private static int HeaderSize = 128;

        /// <summary>
        /// Опознавательный массив для разделения файлов внутри осциллограммы
        /// </summary>
        private static string ConfigFileSeparator = "********************************";

        #endregion

        #region Events

        /// <summary>
        /// Событие, сообщающее о том, что необходимо вывести сообщение в лог
        /// </summary>
        public static Action<string> WriteMessageAction;

        /// <summary>
        /// Событие, сообщающее о том, что необходимо показать или скрыть progressbar
        /// </summary>
        public static Action<bool> ProgressBarSetVisibleAction;

        /// <summary>
        /// Событие, сообщающее о том, что необходимо изменить значение progressbar
        /// </summary>
        public static Action<int> ProgressBarSetProgressAction;

        /// <summary>
        /// Событие, сообщающее о том, что необходимо изменить значение status label
        /// </summary>
        public static Action<string> StatusLabelSetStatusTextAction;

        /// <summary>
        /// Событие, необходимое для принудительной обработки всех событий
        /// </summary>
        public static Action ApplicationDoEventsAction;

        /// <summary>
        /// Optional callback that CreateModelComtrade uses to turn the CFG path's base name into
        /// cfgLayout.FileName; when it is unset the name stays null. Like the other callbacks it is
        /// static, so one assignment applies to every conversion in the process.
        /// </summary>
        public static Func<string, string> GetCfgFileName;
        #endregion
        #region Вспомогательные методы

        /// <summary>
        /// Вызывает событие необходимости вывода сообщения в лог
        /// </summary>
        /// <param name="msg">Сообщение для записи в лог</param>
        public static void LogMessage(string msg, Exception exc = null)
        {
            // With no WriteMessageAction handler the message and any exception details are
            // dropped, and nothing is thrown.
            if (WriteMessageAction != null)
            {
                if (exc != null)
                {
                    // The exception message and stack trace are appended on their own lines, so
                    // the handler receives one multi-line string.
                    msg += Environment.NewLine + exc.Message;
                    msg += Environment.NewLine + exc.StackTrace;
                }
                WriteMessageAction(msg);
            }
        }

        /// <summary>
        /// Запускает событие, сообщающее об изменении видимости ProgressBar.
        /// </summary>
        /// <param name="value">Новое значение</param>
        public static void ProgressBarSetVisible(bool value)
        {
            // These wrappers skip the call when no handler is attached, so conversion runs the
            // same with or without a host UI.
            if (ProgressBarSetVisibleAction != null)
            {
                ProgressBarSetVisibleAction(value);
            }
        }

        /// <summary>
        /// Запускает событие, сообщающее об изменении значения ProgressBar.
        /// </summary>
        /// <param name="value">Новое значение</param>
        public static void ProgressBarSetProgress(int value)
        {
            // The conversion loops pass a percentage computed as sample index times 100 divided by
            // the sample count.
            if (ProgressBarSetProgressAction != null)
            {
                ProgressBarSetProgressAction(value);
            }
        }

        /// <summary>
        /// Запускает событие, сообщающее о том, что необходимо изменить текст статуса
        /// </summary>
        /// <param name="value">Новое значение</param>
        public static void StatusLabelSetStatusText(string value)
        {
            // The loops set this to the progress text plus the source path on every sample, and
            // clear it to an empty string when they finish.
            if (StatusLabelSetStatusTextAction != null)
            {
                StatusLabelSetStatusTextAction(value);
            }
        }

        /// <summary>
        /// Запускает событие, необходимое для принудительной обработки всех событий
        /// </summary>
        public static void ApplicationDoEvents()
        {
            // Invoked once per sample in the conversion and extraction loops, between record
            // reads.
            if (ApplicationDoEventsAction != null)
                ApplicationDoEventsAction();
        }

        #endregion

        #region Синхронно-асинхронный вызов из базы

        /// <summary>
        /// Конвертация осциллограмм для сервера
        /// </summary>
        /// <param name="fileName">Имя осциллограммы</param>
        /// <param name="destdirname">Каталог назначения</param>
        /// <param name="config">Конфигурация</param>
        /// <param name="progressupdatehandler">Обработчик события загрузки</param>
        /// <param name="convertcompletehandler">Обработчик события конвертации</param>
        public static void ServerConvert(string fileName, string destdirname, out CzgConfigBase config
            , ProgressUpdateEventHandler progressupdatehandler, ConvertCompleteEventHandler convertcompletehandler)
        {
            // The out value stays null unless the version probe succeeds and Convert assigns it.
            config = null;


            // Only whether this text is empty decides if conversion proceeds.
            string czgVersion;

            //конвертация из файла
            byte[] header = new byte[HeaderSize];
            // The paths are created with dirComtradeNeed false, the same value later passed to
            // Convert, so the probe and the conversion use the same directory layout.
            OscillogrammPathes comtradeOscillogrammPathes = OscillogrammPathes.CreatePathes(destdirname, fileName, false);
            using (FileStream srcFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                // The header must be read first: OHeader is built from these 128 bytes before
                // ExtractFile reuses the same array as scratch space for the separator.
                srcFileStream.Read(header, 0, HeaderSize);
                OHeader h = new OHeader(header);
                // Sections lie in the order DZG, CZG, LZG toward the end of the file. Each size is
                // the distance to the next section minus the 32-byte separator, and LZG runs to
                // the end of the file. Example: CZGOffset 5000 and LZGOffset 7000 give a CZG body
                // of 1968 bytes.
                ExtractFile(srcFileStream, comtradeOscillogrammPathes.LzgFileName, h.LZGOffset, srcFileStream.Length - h.LZGOffset - 32, header);
                // The uint difference is passed on as a size; ExtractFile caps whatever it
                // receives at the bytes remaining in the stream.
                ExtractFile(srcFileStream, comtradeOscillogrammPathes.CzgFileName, h.CZGOffset, (uint)(h.LZGOffset - h.CZGOffset - 32u), header);
                ExtractFile(srcFileStream, comtradeOscillogrammPathes.DzgFileName, h.DZGOffset, (uint)(h.CZGOffset - h.DZGOffset - 32u), header);

                // Only the CZG section is needed to read the version. The three extracted files
                // are deleted right afterwards, because Convert extracts them again.
                czgVersion = CzgConfigBase.GetConfigCzgVersion(comtradeOscillogrammPathes.CzgFileName).ToString();
                DeleteTempFiles(comtradeOscillogrammPathes);
            }
            OscillogrammPathes.DeletePathes(comtradeOscillogrammPathes);
            // A non-empty version string starts the full conversion through the Comtrade model
            // path, with useComtradeModel true and no Comtrade subdirectory.
            if (!string.IsNullOrEmpty(czgVersion))
            {
                Convert(fileName, destdirname, progressupdatehandler, convertcompletehandler, true, out config, false);
            }
            else
            {
                LogMessage(Resources.ErrorGetConfigVersion);
            }
        }

        #endregion
        #region ExtractFile

        /// <summary>
        /// Извлекает один файл из осциллограммы каждый конфигурационный файл начинается с ConfigFileSeparator
        /// </summary>
        /// <param name="srcFileStream">Исходная осциллограмма</param>
        /// <param name="extractFileName">Имя извлекаемого файла</param>
        /// <param name="offset">Положение извлекаемых данных относительно начала файла(позиция)</param>
        /// <param name="extractFileSize">Размер извлекаемых данных</param>
        /// <param name="data">Массив, буфер</param>
        /// <returns></returns>
        public static bool ExtractFile(FileStream srcFileStream, string extractFileName, uint offset, long extractFileSize, byte[] data)
        {
            // Positioning is absolute from the start of the file, so the sections can be extracted
            // in any order.
            srcFileStream.Position = offset;

            // The output file is created before the separator is checked, so a failed extraction
            // still leaves an empty file at extractFileName; callers delete these temporaries
            // afterwards.
            FileStream recstream = new FileStream(extractFileName, FileMode.Create, FileAccess.Write);
            try
            {
                // The separator is read into the front of the caller's buffer, overwriting its
                // first 32 bytes.
                srcFileStream.Read(data, 0, ConfigFileSeparator.Length);
                UTF8Encoding temp = new UTF8Encoding();
                // The 32 bytes are decoded as UTF-8 and compared with the asterisk string; any
                // other content means the offset does not point at a section.
                String checkString = temp.GetString(data, 0, ConfigFileSeparator.Length);
                if (checkString == ConfigFileSeparator)
                {
                    recstream.SetLength(0);
                    // The requested size is capped by what remains after the separator. A zero or
                    // negative size, for instance from offsets in the wrong order, falls through
                    // to the empty-section message.
                    long size = Math.Min(extractFileSize, srcFileStream.Length - srcFileStream.Position);
                    if (size > 0)
                    {
                        // The whole section is held in memory in one array sized to the capped
                        // length.
                        byte[] inputBuffer = new byte[size];

                        // Only the bytes actually read are written, and true is returned even if
                        // the stream delivered fewer than requested; the finally block still
                        // closes the output before the method returns.
                        int readSize = srcFileStream.Read(inputBuffer, 0, (int)size);
                        recstream.Write(inputBuffer, 0, readSize);
                        return true;
                    }
                    LogMessage(String.Format(Resources.OscillogramFileEmpty, extractFileName));
                }
                else
                {
                    LogMessage(String.Format(Resources.InvalidConfigurationSeparatorOscillogramFile, extractFileName));
                }
            }
            finally
            {
                recstream.Close();
                recstream.Dispose();
            }
            // False covers both a missing separator and an empty section; callers record success
            // per section in OscConfigFile flags.
            return false;
        }

        #endregion

        #region CreateComtrade


        /// <summary>
        /// Создает файл CFG по имеющимся данным
        /// </summary>
        /// <param name="filestream">Исходный ОСЦ файл</param>
        /// <param name="cfgWriter">Объект, записывающий в CFG-файл</param>
        /// <param name="datWriter">Объект, записывающий в DAT-файл</param>
        /// <param name="header">Заголовок ОСЦ</param>
        /// <param name="config">Экземпляр класса конфигурации ЦЗ</param>
        /// <param name="progressupdatehandler">Обработчик события изменения отображения хода конвертирования</param>
        internal static void CreateComtrade(FileStream filestream, TextWriter cfgWriter, TextWriter datWriter
                                            , OHeader header, CZGConfig config, ProgressUpdateEventHandler progressupdatehandler, bool noChannels)
        {
            // c is sqrt(1 + (314.159…·C·R)²), built from the LZG configuration's C and R; the
            // constant equals 2·π·50. Example: C·R = 0.001 gives 0.31416, which squared is 0.0987,
            // so c ≈ 1.048. It multiplies every analog scale factor below.
            double c = 314.1592653589793 * ((CzgConfigBase)config).LZGConfig.C * ((CzgConfigBase)config).LZGConfig.R;
            c *= c;
            c = Math.Sqrt(1 + c);
            ProgressBarSetVisible(true);

            // These are real chains that also record a calculated value; their count is used only
            // to skip the slots holding those values in each sample record.
            List<CZGChain> allAnalogChains = config.ChainList.Where(chain => chain.ChainType == CZGChainType.Real && ((CZGRealChain)chain).CalculatedValueOscillography).ToList();
            // Real oscillographed chains come first, then all other oscillographed chains. The DAT
            // loop reads values in this same order, so CFG channel numbers and DAT columns line
            // up.
            List<CZGChain> analogChains = config.ChainList.Where(chain => chain.Oscillography && chain.ChainType == CZGChainType.Real).Concat(config.ChainList.Where(chain => chain.Oscillography && chain.ChainType != CZGChainType.Real)).ToList();
            //получить число аналоговых каналов
            int countAnalog = analogChains.Count;
            //получить число рассчитанных каналов
            int countCalcAnalog = allAnalogChains.Count;

            // If the configuration has more analog channels than the header provides, the records
            // cannot hold them, so conversion stops with an exception after logging.
            if (countAnalog > header.CountAnalog)
            {
                LogMessage(Resources.CountAnalogsWrong);
                throw new ArgumentException(Resources.CountAnalogsWrong);
            }

            // Each digital word in a record carries 16 IMOS bits, so the header allows
            // CountDigital × 16 digital channels.
            int countD = config.Matrix.Count(imos => imos.OscillographyEnable);
            // When the enabled count exceeds that limit, one channel is dropped, and the method
            // throws unless the reduced count minus one is a multiple of 16. Example: CountDigital
            // 2 allows 32; 34 enabled becomes 33, and 32 % 16 == 0, so conversion continues with
            // 33.
            if (countD > header.CountDigital * 16)
            {
                countD--;

                LogMessage(Resources.CountDigitsWrong);
                if ((countD - 1) % 16 != 0)
                {
                    throw new ArgumentOutOfRangeException(Resources.CountDigitsWrong);
                }
            }

            // The second CFG line holds the total channel count, then the analog and digital
            // counts with A and D suffixes, e.g. "12,4A,8D".
            cfgWriter.WriteLine(countAnalog + countD + "," + countAnalog + "A," + countD + "D");
            int analogId = 0;
            countAnalog = 0;
            StringBuilder buf = new StringBuilder();
            // k equals 20/4096, the same ratio that CreateComtrade2 writes as 20d / 4096.
            double k = 0.0048828125;

            foreach (CZGChain czgChain in analogChains)
            {
                // Fields of each analog line, in order: index, name, empty phase and circuit
                // fields, unit, multiplier a, offset b, skew, min, max, primary, secondary and the
                // S flag.
                if (czgChain.Oscillography && analogId <= header.CountAnalog)
                {
                    // Запись параметров канала
                    //--------------------------
                    buf.Append(++countAnalog + ",");
                    // Names are decoded from the terminal encoding, and commas become underscores
                    // because commas separate CFG fields.
                    buf.Append(((CZGObject)czgChain).Name.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding).Replace(',', '_'));
                    // div is the sensor input-to-output ratio. A zero output gives 0 instead of a
                    // division by zero, which makes the channel multiplier 0.
                    double div = (czgChain.GetSensorOutputValue() == 0) ? 0 : czgChain.GetSensorInputValue() / czgChain.GetSensorOutputValue();
                    if (czgChain.GetSensorType() == SensorInputType.Voltage)
                    {
                        buf.Append(",,,B,");
                    }
                    else
                    {
                        buf.Append(",,,A,");
                    }

                    // The multiplier is a = k · div · c. Example: div 100 and c 1.048 give
                    // 0.0048828125 · 100 · 1.048 ≈ 0.5117 per raw count.
                    double ka = (double)(k * div * c);

                    // ToString uses the current culture; replacing the comma keeps a dot as
                    // decimal separator on cultures that write a decimal comma.
                    buf.Append(ka.ToString().Replace(',', '.'));
                    // Offset and skew are zero, and the raw range is the full signed 16-bit span.
                    buf.Append(",0.0,0.0,-32768,32767,");
                    // If a vector is built from this chain, its transformation ratio is written as
                    // the primary value; otherwise the chain's own ratio is used. The secondary
                    // value is fixed at 1.
                    var czgVector = config.VectorList.FirstOrDefault(v => v.GetSourceChain() == czgChain);
                    double ck = czgVector != null ? czgVector.Transformation : czgChain.Transformation;
                    buf.Append(ck.ToString().Replace(',', '.') + ",1,S");
                    cfgWriter.WriteLine(buf.ToString());

                    buf.Clear();
                    analogId++;
                }
            }

            countD = 0;
            int jj = 0;
            // This is the same limit as above written as a shift: CountDigital << 4 equals
            // CountDigital × 16.
            int maxCountDigit = header.CountDigital << 4;

            // Запись параметров канала
            //--------------------------
            foreach (CZGIMOS czgImos in config.Matrix)
            {
                if (czgImos.OscillographyEnable)
                {
                    if (jj >= maxCountDigit)
                    {
                        break;
                    }
                    buf.Append(++countD + ",");
                    buf.Append(czgImos.Name.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding)
                                   .Replace(',', '_'));
                    // The phase and circuit fields are left empty, and the normal state is 0.
                    buf.Append(",,,0");
                    cfgWriter.WriteLine(buf.ToString());
                    buf.Clear();
                }
            }

            //кол-во элементов в буфере bufferPos для совместимости с 4.4 и ниже
            int countbp = noChannels ? config.WorkingFrequency.CountSamples : header.CountAnalog + header.CountDigital + header.CountDebug;

            // countbp is the number of 16-bit words per sample record, and size_buf is that count
            // in bytes, which is what each Read requests. When the header reports no channels at
            // all, the configuration's CountSamples replaces the header counts. The array is
            // larger than size_buf, but only its first size_buf bytes are filled.
            int size_buf = countbp * 2;
            byte[] readBuffer = new byte[countbp * 3];

            // The caller has reset the stream to just after the 128-byte header, so reading starts
            // at the first sample record.
            int offset = (int)filestream.Position;
            int readCount = 1;
            int k1 = 0;
            // Samples lie between the header and the DZG section. Example: DZGOffset 40128 with 20
            // words per record gives (40128 − 128) / 40 = 1000 samples.
            int numSamples = (int)(((long)header.DZGOffset - HeaderSize) / size_buf);
            // The interval is whole microseconds: 1000 Hz gives 1000, and 1200 Hz gives 833
            // because the division truncates.
            int sampleInterval = 1000000 / config.WorkingFrequency.Frequency; //Межвыборочный период в мкс
            int currentTime = 0;

            //Записываем данные из файла-осциллограммы в формат HDR
            //n, timestamp, a1, a2, , am, d1, d2, , dm
            for (int i = 0; i < numSamples && readCount > 0; i++, k1++)
            {
                // Each DAT row starts with the 1-based sample number and the timestamp in
                // microseconds, both right-aligned to width 10. The loop also ends as soon as a
                // read falls short, because readCount is then set to 0.
                buf.Append((i + 1).ToString().PadLeft(10, ' ') + ",");
                string sa = currentTime.ToString();
                currentTime += sampleInterval;
                buf.Append(sa.PadLeft(10, ' '));

                // This reads one full record; anything shorter than size_buf, such as the tail of
                // a truncated file, ends the conversion after logging.
                readCount = filestream.Read(readBuffer, 0, size_buf);

                offset += readCount;
                if (readCount == size_buf)
                {
                    int j = 0;

                    // Запись аналоговых значений
                    foreach (CZGChain czgChain in config.ChainList)
                    {
                        // Real oscillographed chains occupy consecutive words from the start of
                        // the record, with word j at byte j · 2.
                        if (czgChain.ChainType == CZGChainType.Real && czgChain.Oscillography && j < header.CountAnalog)
                        {
                            sa = Utils.ByteArrayToShort(readBuffer, j * 2).ToString();
                            buf.Append("," + sa.PadLeft(10, ' '));
                            j++;
                        }
                    }

                    // The words after the real chains hold the calculated values of real chains,
                    // which get no CFG channel here, so the word index jumps past them before the
                    // non-real chains are read.
                    j += countCalcAnalog;
                    foreach (CZGChain czgChain in config.ChainList)
                    {
                        // Reading stops once j reaches the header's analog count, so a record
                        // never yields more analog words than it holds.
                        if (czgChain.ChainType != CZGChainType.Real && czgChain.Oscillography && j < header.CountAnalog)
                        {
                            sa = Utils.ByteArrayToShort(readBuffer, j * 2).ToString();
                            buf.Append("," + sa.PadLeft(10, ' '));
                            j++;
                        }
                    }

                    int j1 = 0;
                    // Digital bits are located by the IMOS position i1 in the matrix, not by the
                    // count of enabled ones: word i1 / 16 after the analog words, bit i1 % 16.
                    // Example: i1 = 21 reads bit 5 of the word at byte (CountAnalog + 1) · 2.
                    for (int i1 = 0; i1 < config.Matrix.ImosCount; i1++)
                    {
                        if (config.Matrix[i1].OscillographyEnable)
                        {
                            if (j1 > header.CountDigital * 16)
                            {
                                break;
                            }

                            int index = i1 / 16;
                            int y = i1 - (index * 16);
                            ushort buffValue = Utils.ByteArrayToUShort(readBuffer, (header.CountAnalog + index) * 2);
                            // Each digital value is written as ", 1" or ", 0".
                            sa = (buffValue & (1 << y)) != 0 ? ", 1" : ", 0";

                            buf.Append(sa);
                            j1++;
                        }
                    }

                    datWriter.WriteLine(buf.ToString());
                    buf.Clear();
                }
                else
                {
                    // k1 is incremented after every pass, including this one, and becomes the
                    // end-sample number written to the CFG.
                    LogMessage(Resources.OscillogramFileSamplingIsIncorrectOrEmpty);
                    readCount = 0;
                }

                ApplicationDoEvents();

                if (progressupdatehandler != null)
                {
                    progressupdatehandler(null, new ProgressUpdateEventArgs((i / numSamples), Path.GetFileName(filestream.Name)));
                }

                // The percentage is the sample index times 100 over the sample count: i = 50 of
                // 200 gives 25.
                ProgressBarSetProgress((i * 100) / numSamples);

                StatusLabelSetStatusText(Resources.CtrdConvertProgress + filestream.Name);
            }

            // After the channel lines come the line frequency (fixed at 50 here), the number of
            // sampling rates (one), and that rate with its last sample number k1.
            cfgWriter.WriteLine("50");              // Базовая частота
            cfgWriter.WriteLine("1");               // Количество частот дискретизации
            cfgWriter.WriteLine("{0:D},{1:D}", config.WorkingFrequency.Frequency, k1);

            float dtms = config.Versions.GetVersion(CZGVersionType.CZG) >= "3.0.0.0" ? 0 : 5;
            DateTime dt;

            // The first-sample time is the trigger sample minus the pre-trigger record count; the
            // trigger time itself is written on the next line.
            dt = DspHelper.SamplesDsp2Time(header.OscillStartTime - header.CountPredRecord, dtms, config.WorkingFrequency.Frequency);
            int dtmsl = (int)dt.Millisecond;
            string dtmsls = dtmsl.ToString();
            // The slashes are escaped so they stay literal instead of becoming the culture's date
            // separator.
            buf.Append(dt.ToString(@"dd\/MM\/yyyy,HH:mm:ss."));
            // Milliseconds are zero-padded to three digits and then right-padded to six, so the
            // last three digits of the microsecond field are always zero: 7 ms becomes "007000".
            dtmsls = dtmsls.PadLeft(3, '0');
            buf.Append(dtmsls.PadRight(6, '0'));
            cfgWriter.WriteLine(buf.ToString());
            buf.Clear();

            //дата время пуска
            dt = DspHelper.SamplesDsp2Time(header.OscillStartTime, dtms, config.WorkingFrequency.Frequency);
            dtmsl = (int)dt.Millisecond;
            buf.Append(dt.ToString(@"dd\/MM\/yyyy,HH:mm:ss."));
            dtmsls = dtmsl.ToString();
            dtmsls = dtmsls.PadLeft(3, '0');
            buf.Append(dtmsls.PadRight(6, '0'));
            cfgWriter.WriteLine(buf.ToString());
            // File type ASCII and time multiplier 1 close the CFG.
            cfgWriter.WriteLine("ASCII");
            cfgWriter.WriteLine("1");
            buf.Clear();

            ProgressBarSetVisible(false);
            StatusLabelSetStatusText(string.Empty);
        }


        /// <summary>
        /// Builds the same channels as the text overload for older configurations, but fills
        /// cfgLayout instead of writing lines. It stores per-sample timestamps in seconds, analog
        /// values scaled to physical units, and digital values as booleans. The stream must already
        /// be positioned at the first sample record.
        /// </summary>
        internal static void CreateComtrade(FileStream filestream, OHeader Header,
            CZGConfig config, comtrade.CfgLayout cfgLayout, ProgressUpdateEventHandler progressupdatehandler, bool noChannels)
        {
            // This is the same RC factor c as in the text overload: sqrt(1 + (2·π·50·C·R)²).
            double c = 314.1592653589793 * ((CzgConfigBase)config).LZGConfig.C * ((CzgConfigBase)config).LZGConfig.R;
            c *= c;
            c = Math.Sqrt(1 + c);
            ProgressBarSetVisible(true);

            List<CZGChain> allAnalogChains = config.ChainList.Where(chain => chain.ChainType == CZGChainType.Real && ((CZGRealChain)chain).CalculatedValueOscillography).ToList();
            List<CZGChain> analogChains = config.ChainList.Where(chain => chain.Oscillography && chain.ChainType == CZGChainType.Real).Concat(config.ChainList.Where(chain => chain.Oscillography && chain.ChainType != CZGChainType.Real)).ToList();
            //получить число аналоговых каналов
            int countAnalog = analogChains.Count;
            //получить число рассчитанных каналов
            int countCalcAnalog = allAnalogChains.Count;

            // These are the same capacity checks as in the text overload; the resulting counts go
            // into TotalChannels.
            if (countAnalog > Header.CountAnalog)
            {
                LogMessage(Resources.CountAnalogsWrong);
                throw new ArgumentException(Resources.CountAnalogsWrong);
            }

            int nDigitChains = config.Matrix.Count(imos => imos.OscillographyEnable);
            if (nDigitChains > Header.CountDigital * 16)
            {
                nDigitChains--;

                LogMessage(Resources.CountDigitsWrong);
                if ((nDigitChains - 1) % 16 != 0)
                {
                    throw new ArgumentOutOfRangeException(Resources.CountDigitsWrong);
                }
            }

            cfgLayout.TotalChannels.Tt = countAnalog + nDigitChains;
            cfgLayout.TotalChannels.CountA = countAnalog;
            cfgLayout.TotalChannels.CountD = nDigitChains;
            countAnalog = 0;
            double k = 0.0048828125;


            List<AnalogChannel> analogChannels = new List<AnalogChannel>();
            // Запись аналоговых параметров

            foreach (CZGChain czgChain in analogChains)
            {
                // Channels are added only while the running count does not exceed the header's
                // analog count.
                if (!czgChain.Oscillography || countAnalog > Header.CountAnalog) continue;

                double div = (czgChain.GetSensorOutputValue() == 0) ? 0 : czgChain.GetSensorInputValue() / czgChain.GetSensorOutputValue();
                var czgVector = config.VectorList.FirstOrDefault(v => v.GetSourceChain() == czgChain);
                double ck = czgVector != null ? czgVector.Transformation : czgChain.Transformation;
                // A is rounded to 17 decimal places through decimal, and the unit is "B" for
                // voltage sensors and "A" otherwise. Each channel constructor takes
                // GeneralInfo.RevYear, so the caller must set it before this method runs.
                analogChannels.Add(new AnalogChannel(cfgLayout.GeneralInfo.RevYear)
                {
                    An = ++countAnalog,
                    ChId = ((CZGObject)czgChain).Name.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding)
                                   .Replace(',', '_'),
                    Ph = String.Empty,
                    Ccbm = String.Empty,
                    Uu = czgChain.GetSensorType() == SensorInputType.Voltage ? "B" : "A",
                    A = (double)decimal.Round((decimal)(k * div * c), 17),
                    B = 0,
                    Skew = 0,
                    Min = -32768,
                    Max = 32767,
                    Primary = ck,
                    Secondary = 1.0,
                    Ps = 'S'
                });
            }
            cfgLayout.AnalogChannels = analogChannels.ToArray();

            var digitalChannels = new List<DigitalChannel>();
            countAnalog = 0;
            int jj = 0;
            // Запись дискретных параметров
            if (Header.CountDigital * 16 > jj)
            {
                // Every enabled IMOS becomes a digital channel numbered from 1 in matrix order,
                // provided the header has at least one digital word. Unlike the text overload, no
                // upper limit is applied to the list here.
                digitalChannels.AddRange(config.Matrix.Where(x => x.OscillographyEnable).Select(x =>
                {
                    var di = new DigitalChannel(cfgLayout.GeneralInfo.RevYear);
                    countAnalog++;
                    di.Dn = countAnalog;
                    di.ChId =
                        x.Name.ConvertTerminalEncodingToUnicode(
                            config.Versions.CzgEncoding)
                      .Replace(',', '_');
                    di.Ph = String.Empty;
                    di.Ccbm = String.Empty;
                    di.Y = false;
                    return di;
                }));
            }
            cfgLayout.DigitalChannels = digitalChannels.ToArray();

            //кол-во элементов в буфере bufferPos для совместимости с 4.4 и ниже
            int countbp = noChannels ? config.WorkingFrequency.CountSamples : Header.CountAnalog + Header.CountDigital + Header.CountDebug;
            // The record size in bytes follows the text overload: two bytes per word, with only
            // size_buf bytes read each time.
            int size_buf = countbp * 2;
            byte[] readBuffer = new byte[countbp * 3];

            int offset = (int)filestream.Position;
            int readCount = 1;
            int k1 = 0;
            int numSamples = (int)(((long)Header.DZGOffset - HeaderSize) / size_buf);
            // Time is kept in decimal seconds, so the fractional step survives: 1200 Hz gives
            // 0.000833… s rather than a truncated microsecond count.
            decimal sampleInterval = 1.0m / config.WorkingFrequency.Frequency; //Межвыборочный период в секундах
            decimal currentTime = 0;
            // Timestamps are rounded to 9 places when StartPoint's unit is Nanoseconds and to 6
            // otherwise. StartPoint is assigned only after the loop, so this reads the value the
            // layout held on entry.
            bool isMicrosec = cfgLayout.StartPoint.BasicTimeUnit == BasicTimeUnit.Nanoseconds;
            //Записываем данные из файла-осциллограммы в формат HDR
            //n, timestamp, a1, a2, , am, d1, d2, , dm
            cfgLayout.Timestamps = new List<decimal?>();
            for (int i = 0; i < numSamples && readCount > 0; i++, k1++)
            {
                cfgLayout.Timestamps.Add(Math.Round(currentTime, isMicrosec ? 9 : 6));
                currentTime += sampleInterval;

                readCount = filestream.Read(readBuffer, 0, size_buf);

                offset += readCount;
                if (readCount == size_buf)
                {
                    int j = 0;
                    // Запись аналоговых значений
                    foreach (CZGChain czgChain in config.ChainList)
                    {
                        if (czgChain.ChainType != CZGChainType.Real || !czgChain.Oscillography) continue;
                        if (j >= Header.CountAnalog) break;
                        // Each raw 16-bit value is stored as (raw + B) · A, the multiplier
                        // computed for the channel above. AnalogChannels must follow the record
                        // order, which the real-then-non-real ordering of analogChains provides.
                        double value = Utils.ByteArrayToShort(readBuffer, j * 2);
                        value += cfgLayout.AnalogChannels[j].B;
                        value *= cfgLayout.AnalogChannels[j].A;
                        cfgLayout.AnalogChannels[j].AValues.Add(value);
                        j++;
                    }
                    // j serves both as the word index in the record and as the AnalogChannels
                    // index; here it jumps past the words holding real chains' calculated values.
                    j += countCalcAnalog;
                    foreach (CZGChain czgChain in config.ChainList)
                    {
                        if (czgChain.ChainType == CZGChainType.Real || !czgChain.Oscillography) continue;
                        if (j >= Header.CountAnalog) break;
                        double value = Utils.ByteArrayToShort(readBuffer, j * 2);
                        value += cfgLayout.AnalogChannels[j].B;
                        value *= cfgLayout.AnalogChannels[j].A;
                        cfgLayout.AnalogChannels[j].AValues.Add(value);
                        j++;
                    }
                    int j1 = 0;

                    // Bits are addressed as in the text overload: word CountAnalog + i1 / 16, bit
                    // i1 % 16. j1 counts the enabled IMOS and selects the DigitalChannels entry.
                    for (int i1 = 0; i1 < config.Matrix.ImosCount; i1++)
                    {
                        if (!config.Matrix[i1].OscillographyEnable)
                            continue;
                        if (j1 > Header.CountDigital * 16)
                            break;
                        int index = i1 / 16;
                        int y = i1 - (index * 16);
                        ushort buffValue = Utils.ByteArrayToUShort(readBuffer, (Header.CountAnalog + index) * 2);
                        cfgLayout.DigitalChannels[j1].DValues.Add(System.Convert.ToBoolean((buffValue & (1 << y)) != 0 ? 1 : 0));
                        j1++;
                    }
                }
                else
                {
                    LogMessage(Resources.OscillogramFileSamplingIsIncorrectOrEmpty);
                    readCount = 0;
                }

                ApplicationDoEvents();

                if (progressupdatehandler != null)
                {
                    progressupdatehandler(null, new ProgressUpdateEventArgs((i / numSamples), Path.GetFileName(filestream.Name)));
                }

                ProgressBarSetProgress((i * 100) / numSamples);

                StatusLabelSetStatusText(Resources.CtrdConvertProgress + filestream.Name);
            }
            // The trailer values are line frequency fixed at 50 and a single sampling rate whose
            // end sample is the pass count k1.
            cfgLayout.LineFrequency.Lf = 50;              // Базовая частота
            cfgLayout.SamplingFrequency.NRates = 1;
            cfgLayout.SamplingFrequency.Samplings = new List<comtrade.SampleRate>(cfgLayout.SamplingFrequency.NRates);
            cfgLayout.SamplingFrequency.Samplings.Add(new comtrade.SampleRate());
            cfgLayout.SamplingFrequency.Samplings[0].Samp = config.WorkingFrequency.Frequency;
            cfgLayout.SamplingFrequency.Samplings[0].EndSamp = k1;

            // The same version rule for dtms as in the text overload feeds
            // DspHelper.SamplesDsp2Time.
            float dtms = config.Versions.GetVersion(CZGVersionType.CZG) >= "3.0.0.0" ? 0 : 5;
            DateTime dt;

            dt = DspHelper.SamplesDsp2Time(Header.OscillStartTime - Header.CountPredRecord, dtms, config.WorkingFrequency.Frequency);
            // Start and trigger points are stored with microsecond units. The trigger is
            // OscillStartTime itself, and the start point is CountPredRecord samples earlier.
            cfgLayout.StartPoint = new comtrade.Timestamp(dt, 0, BasicTimeUnit.Microseconds);

            //дата время пуска
            dt = DspHelper.SamplesDsp2Time(Header.OscillStartTime, dtms, config.WorkingFrequency.Frequency);
            cfgLayout.TriggerPoint = new comtrade.Timestamp(dt, 0, BasicTimeUnit.Microseconds);
            // Data type ASCII and multiplier 1 complete the layout.
            cfgLayout.DataFileType.Ft = comtrade.FileType.Ascii;
            cfgLayout.TimestampMultiplicationFactor.Timemult = 1;

            ProgressBarSetVisible(false);
            StatusLabelSetStatusText(string.Empty);
        }

        /// <summary>
        /// Конвертирует указанную осциллограмму в формат COMTRADE и сохраняет результат в файлы
        /// </summary>
        /// <param name="fileName">Имя осциллограммы</param>
        /// <param name="destdirname">Каталог назначения</param>
        /// <param name="progressupdatehandler">Обработчик события изменения хода конвертирования</param>
        /// <param name="convertCompleteHandler">Обработчик события завершения конвертации</param>
        /// <param name="useComtradeModel">Использовать объектную модель Комтрейда</param>
        /// <param name="config">Загруженная конфигурация</param>
        /// <param name="dirComtradeNeed">Нужно ли создавать каталог Comtrade</param>
        /// <param name="rsxXmlFileName">Имя файла rsx.xml</param>
        public static void Convert(string fileName, string destdirname, ProgressUpdateEventHandler progressupdatehandler
            , ConvertCompleteEventHandler convertCompleteHandler, bool useComtradeModel, out CzgConfigBase config
            , bool dirComtradeNeed = true, string rsxXmlFileName = null)
        {
            // config stays null on the empty-name return and whenever an exception escapes.
            config = null;
            if (string.IsNullOrEmpty(fileName))
            {
                LogMessage(Resources.OscillConverter_Convert_Error);
                return;
            }

            // When dirComtradeNeed is true, outputs and completion paths get a "Comtrade"
            // subfolder; otherwise Path.Combine skips the empty segment.
            string comtradeDirName = dirComtradeNeed ? "Comtrade" : string.Empty;
            if (useComtradeModel)
            {
                OscillogrammPathes modelPathes;
                // The model path does all reading and temporary-file handling inside
                // CreateModelComtrade. It then saves the separate files and a CFF file under the
                // CFG base name in the destination folder.
                comtrade.Comtrade comtradeModel = CreateModelComtrade(fileName, destdirname, progressupdatehandler, convertCompleteHandler
                    , out config, out modelPathes, dirComtradeNeed, rsxXmlFileName);
                comtradeModel.SaveFiles(Path.Combine(modelPathes.DestDirname, comtradeDirName, Path.GetFileNameWithoutExtension(modelPathes.CfgFileName)), true, true, true);
                comtradeModel.SaveCffFile(Path.Combine(modelPathes.DestDirname, comtradeDirName, Path.GetFileNameWithoutExtension(modelPathes.CffFileName)), true, true, true);
                if (convertCompleteHandler != null)
                {
                    // The completion event reports the source, the CFG and DAT paths inside the
                    // destination folder, and the configuration's CZG version.
                    convertCompleteHandler(new ConvertCompleteEventArgs(fileName,
                        Path.Combine(modelPathes.DestDirname, comtradeDirName, Path.GetFileName(modelPathes.CfgFileName)),
                        Path.Combine(modelPathes.DestDirname, comtradeDirName, Path.GetFileName(modelPathes.DatFileName)),
                        config.CzgVersion));
                }
                return;
            }

            // In the text path the header is parsed, the sections are extracted, and the CFG and
            // DAT files are written directly by this method.
            byte[] header = new byte[HeaderSize];
            bool copyConfFiles = false;
            OscillogrammPathes oscillogrammPathes = OscillogrammPathes.CreatePathes(destdirname, fileName, dirComtradeNeed);

            using (FileStream srcFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                CZGVersion czgVersion;
                try
                {
                    try
                    {
                        // The flags record which sections were extracted; CZG and LZG are
                        // required, while DZG is optional.
                        OscConfigFile exportedConfFiles = OscConfigFile.None;
                        srcFileStream.Read(header, 0, HeaderSize);
                        OHeader h = new OHeader(header);
                        // cfgStartPos is just after the header, where sample records begin.
                        // ExtractFile moves the stream elsewhere, so this position is restored
                        // before samples are read.
                        long cfgStartPos = srcFileStream.Position;

                        if (ExtractFile(srcFileStream, oscillogrammPathes.LzgFileName, h.LZGOffset, srcFileStream.Length - h.LZGOffset - 32, header))
                        {
                            exportedConfFiles |= OscConfigFile.Lzg;
                        }
                        if (ExtractFile(srcFileStream, oscillogrammPathes.CzgFileName, h.CZGOffset, h.LZGOffset - h.CZGOffset - 32u, header))
                        {
                            exportedConfFiles |= OscConfigFile.Czg;
                        }
                        if (ExtractFile(srcFileStream, oscillogrammPathes.DzgFileName, h.DZGOffset, h.CZGOffset - h.DZGOffset - 32u, header))
                        {
                            exportedConfFiles |= OscConfigFile.Dzg;
                        }

                        czgVersion = CzgConfigBase.GetConfigCzgVersion(oscillogrammPathes.CzgFileName);
                        if (czgVersion >= "4.5.0.9" && czgVersion != "5.0.0.0" && czgVersion != "5.0.0.1" && rsxXmlFileName != null)
                        {
                            string shlibXmlFileName = Path.Combine(Path.GetDirectoryName(rsxXmlFileName), "shlib.xml");
                            string confFilesDirName = oscillogrammPathes.ConfFilesDirName;
                            if (File.Exists(rsxXmlFileName) && File.Exists(shlibXmlFileName))
                            {
                                File.Copy(rsxXmlFileName, Path.Combine(confFilesDirName, Path.GetFileNameWithoutExtension(oscillogrammPathes.CzgFileName) + Features.Rsx_Xml));
                                File.Copy(shlibXmlFileName, Path.Combine(confFilesDirName, Path.GetFileName(shlibXmlFileName)));
                                copyConfFiles = true;
                            }
                        }

                        bool oldConfigVersions = czgVersion < "4.1.0.0";
                        // A missing CZG or LZG section raises FileNotFoundException. The outer
                        // catch logs it, deletes partial outputs and rethrows.
                        if ((exportedConfFiles & OscConfigFile.Czg) != OscConfigFile.Czg)
                        {
                            throw new FileNotFoundException(Resources.CfgFileNull);
                        }
                        if ((exportedConfFiles & OscConfigFile.Lzg) != OscConfigFile.Lzg)
                        {
                            throw new FileNotFoundException(Resources.CfgFileNull + Features.AllLzgFilter);
                        }

                        // The stream is rewound to the first sample record before any sample
                        // reading, since the extractions left it inside the trailing sections.
                        srcFileStream.Position = cfgStartPos;

                        if (oldConfigVersions)
                        {
                            config = new CZGConfig();
                        }
                        else
                        {
                            config = new CzgConfig2();
                        }

                        TextWriter cfgWriter = null;
                        TextWriter datWriter = null;
                        try
                        {
                            config.Load(oscillogrammPathes.LzgFileName, oscillogrammPathes.CzgFileName, copyConfFiles);

                            // The CFG, DAT and HDR text use code page 1251.
                            var encoding = Encoding.GetEncoding(1251);
                            cfgWriter = new StreamWriter(oscillogrammPathes.CfgFileName, false, encoding);
                            datWriter = new StreamWriter(oscillogrammPathes.DatFileName, false, encoding);

                            if (oldConfigVersions)
                            {
                                // Older configurations load their DZG data only when that section
                                // was extracted, and always write an HDR report; a report failure
                                // is logged and aborts the conversion.
                                if ((exportedConfFiles & OscConfigFile.Dzg) == OscConfigFile.Dzg)
                                {
                                    ((CZGConfig)((object)config)).LoadDZG(oscillogrammPathes.DzgFileName);
                                }

                                try
                                {
                                    var reportGenerator = new CzgConfigUstavkaTxtReportGenerator();
                                    reportGenerator.GenerateReport((CZGConfig)((object)config), oscillogrammPathes.HdrFileName, encoding);
                                }
                                catch (Exception exc)
                                {
                                    LogMessage(Resources.ErrorCreateHdrFile, exc);
                                    throw;
                                }
                            }

                            // If the header's channel counts add up to zero or less, the writers
                            // fall back to CountSamples for the record size.
                            int totalChannelCount = h.CountAnalog + h.CountDigital
                                                    + h.CountCalculatedAnalog
                                                    + h.CountCalculatedDigital;
                            cfgWriter.WriteLine("{0},{1},{2}", config.Client.DeliveryName.Replace(',', ' '),
                                config.Client.Name.Replace(',', ' '), h.CfgVersion >= "2.0.0.4" ? 2013 : 1999);

                            if (oldConfigVersions)
                                CreateComtrade(srcFileStream, cfgWriter, datWriter, h, (CZGConfig)((object)config), progressupdatehandler,
                                    totalChannelCount <= 0);
                            else
                                CreateComtrade2(srcFileStream, cfgWriter, datWriter, h, (CzgConfig2)((object)config), progressupdatehandler,
                                    totalChannelCount <= 0);
                        }
                        finally
                        {
                            // The writers are closed here, before MoveOscill runs and before the
                            // catch block can delete the files.
                            if (cfgWriter != null)
                            {
                                cfgWriter.Close();
                                cfgWriter.Dispose();
                            }
                            if (datWriter != null)
                            {
                                datWriter.Close();
                                datWriter.Dispose();
                            }
                        }

                        // Moving happens only on success; any earlier exception skips it and goes
                        // to the cleanup below.
                        OscillogrammPathes.MoveOscill(oscillogrammPathes, dirComtradeNeed);
                    }
                    catch (Exception exc)
                    {
                        LogMessage(Resources.ErrorConvertingOscillogramToComtrade, exc);
                        // Partially written CFG and DAT files are deleted so a failed conversion
                        // leaves no output, and the exception then propagates to the caller.
                        if (File.Exists(oscillogrammPathes.CfgFileName))
                        {
                            File.Delete(oscillogrammPathes.CfgFileName);
                        }
                        if (File.Exists(oscillogrammPathes.DatFileName))
                        {
                            File.Delete(oscillogrammPathes.DatFileName);
                        }
                        throw;
                    }
                }
                finally
                {
                    // Temporary section files and the path folders are removed whether or not
                    // conversion succeeded.
                    DeleteTempFilesAndFolders(oscillogrammPathes);
                }

                // The completion event fires only when no exception escaped, and by then
                // czgVersion has always been assigned.
                if (convertCompleteHandler != null)
                {
                    convertCompleteHandler(new ConvertCompleteEventArgs(fileName,
                        Path.Combine(oscillogrammPathes.DestDirname, comtradeDirName, Path.GetFileName(oscillogrammPathes.CfgFileName)),
                        Path.Combine(oscillogrammPathes.DestDirname, comtradeDirName, Path.GetFileName(oscillogrammPathes.DatFileName)),
                        czgVersion));
                }
            }
        }

        /// <summary>
        /// Конвертирует указанную осциллограмму в формат COMTRADE, и создает объект Комтрейда, который можно выводить в файл
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="destdirname"></param>
        /// <param name="progressupdatehandler"></param>
        /// <param name="convertcompletehandler"></param>
        /// <param name="config"></param>
        /// <param name="oscillogrammPathes"></param>
        /// <returns></returns>
        public static comtrade.Comtrade CreateModelComtrade(string fileName, string destdirname
            , ProgressUpdateEventHandler progressupdatehandler, ConvertCompleteEventHandler convertcompletehandler
            , out CzgConfigBase config, out OscillogrammPathes oscillogrammPathes, bool dirComtradeNeed = true, string rsxXmlFileName = null)
        {
            // This mirrors the text path of Convert but fills a CfgLayout and wraps it with DAT,
            // HDR and INF layouts in a Comtrade object; the caller saves it. oscillogrammPathes is
            // returned so the caller can build output names from it.
            comtrade.CfgLayout cfgLayout = new comtrade.CfgLayout();
            config = null;
            oscillogrammPathes = null;
            if (string.IsNullOrEmpty(fileName))
            {
                LogMessage(Resources.OscillConverter_Convert_Error);
                // For an empty name the method logs and returns null, with both out values null.
                return null;
            }
            comtrade.DatLayout datLayout;
            comtrade.Comtrade comtradeModel;

            byte[] header = new byte[HeaderSize];
            bool copyConfFiles = false;
            oscillogrammPathes = OscillogrammPathes.CreatePathes(destdirname, fileName, dirComtradeNeed);

            using (FileStream srcFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                try
                {
                    OscConfigFile exportedConfFiles = OscConfigFile.None;
                    srcFileStream.Read(header, 0, HeaderSize);
                    OHeader h = new OHeader(header);
                    long cfgStartPos = srcFileStream.Position;

                    if (ExtractFile(srcFileStream, oscillogrammPathes.LzgFileName, h.LZGOffset, srcFileStream.Length - h.LZGOffset - 32, header))
                    {
                        exportedConfFiles |= OscConfigFile.Lzg;
                    }
                    if (ExtractFile(srcFileStream, oscillogrammPathes.CzgFileName, h.CZGOffset, (h.LZGOffset - h.CZGOffset - 32u), header))
                    {
                        exportedConfFiles |= OscConfigFile.Czg;
                    }
                    if (ExtractFile(srcFileStream, oscillogrammPathes.DzgFileName, h.DZGOffset, (uint)(h.CZGOffset - h.DZGOffset - 32u), header))
                    {
                        exportedConfFiles |= OscConfigFile.Dzg;
                    }

                    CZGVersion czgVersion = CzgConfigBase.GetConfigCzgVersion(oscillogrammPathes.CzgFileName);
                    if (czgVersion >= "4.5.0.9" && czgVersion != "5.0.0.0" && czgVersion != "5.0.0.1" && rsxXmlFileName != null)
                    {
                        string shlibXmlFileName = Path.Combine(Path.GetDirectoryName(rsxXmlFileName), "shlib.xml");
                        string confFilesDirName = oscillogrammPathes.ConfFilesDirName;
                        if (File.Exists(rsxXmlFileName) && File.Exists(shlibXmlFileName))
                        {
                            File.Copy(rsxXmlFileName, Path.Combine(confFilesDirName, Path.GetFileNameWithoutExtension(oscillogrammPathes.CzgFileName) + Features.Rsx_Xml));
                            File.Copy(shlibXmlFileName, Path.Combine(confFilesDirName, Path.GetFileName(shlibXmlFileName)));
                            copyConfFiles = true;
                        }
                    }

                    bool oldConfigVersions = czgVersion < "4.1.0.0";
                    if ((exportedConfFiles & OscConfigFile.Czg) != OscConfigFile.Czg)
                    {
                        throw new FileNotFoundException(Resources.CfgFileNull);
                    }
                    if ((exportedConfFiles & OscConfigFile.Lzg) != OscConfigFile.Lzg)
                    {
                        throw new FileNotFoundException(Resources.CfgFileNull + Features.AllLzgFilter);
                    }

                    srcFileStream.Position = cfgStartPos;

                    if (oldConfigVersions)
                    {
                        config = new CZGConfig();
                    }
                    else
                    {
                        // For newer configurations IsPreloadCalcMeasuring is switched off before
                        // Load; the text path in Convert does not set it.
                        config = new CzgConfig2();
                        ((CzgConfig2)config).IsPreloadCalcMeasuring = false;
                    }
                    config.Load(oscillogrammPathes.LzgFileName, oscillogrammPathes.CzgFileName, copyConfFiles);

                    var encoding = Encoding.GetEncoding(1251);
                    if (oldConfigVersions)
                    {
                        if ((exportedConfFiles & OscConfigFile.Dzg) == OscConfigFile.Dzg)
                        {
                            ((CZGConfig)((object)config)).LoadDZG(oscillogrammPathes.DzgFileName);
                        }

                        try
                        {
                            var reportGenerator = new CzgConfigUstavkaTxtReportGenerator();
                            reportGenerator.GenerateReport((CZGConfig)((object)config), oscillogrammPathes.HdrFileName, encoding);
                        }
                        catch (Exception exc)
                        {
                            LogMessage(Resources.ErrorCreateHdrFile, exc);
                            throw;
                        }
                    }

                    // The channel total here also counts the HFPP discrete words and one extra
                    // word when UseHFrtx is set. A total of zero or less makes the builders use
                    // CountSamples for the record size.
                    int totalChannelCount = h.CountAnalog + h.CountDigital
                                            + h.CountDiscHFPPWords
                                            + (h.UseHFrtx ? 1 : 0)
                                            + h.CountCalculatedAnalog
                                            + h.CountCalculatedDigital;
                    //заполнить настройки выходим
                    cfgLayout.FileName = GetCfgFileName?.Invoke(Path.GetFileNameWithoutExtension(oscillogrammPathes.CfgFileName));
                    // Station and device names have commas replaced by spaces. RevYear must be set
                    // before the builders run, since every channel constructor takes it, and
                    // Version gets the same year.
                    cfgLayout.GeneralInfo.StationName = config.Client.DeliveryName.Replace(',', ' ');
                    cfgLayout.GeneralInfo.RecDevId = config.Client.Name.Replace(',', ' ');
                    cfgLayout.GeneralInfo.RevYear = cfgLayout.Version = h.CfgVersion >= "2.0.0.4" ? 2013 : 1999;

                    if (oldConfigVersions)
                        CreateComtrade(srcFileStream, h, (CZGConfig)((object)config), cfgLayout, progressupdatehandler,
                            totalChannelCount <= 0);
                    else
                        CreateComtrade2(srcFileStream, h, (CzgConfig2)((object)config), cfgLayout, progressupdatehandler,
                            totalChannelCount <= 0);


                    // The DAT layout is built from the filled cfgLayout with the 1251 encoding.
                    datLayout = new comtrade.DatLayout(cfgLayout, encoding);
                    Melrevio.Comtrade.DataModels.Hdr.HdrDataSource hdrDs = null;
                    comtrade.HdrLayout hdrLayout = null;
                    // HDR and INF content exist only for CzgConfig2. Each is built in its own try,
                    // so a failure is logged and leaves that layout null while the model is still
                    // created.
                    if (config is CzgConfig2)
                    {
                        try
                        {
                            hdrDs = new HdrDataSource((CzgConfig2)config, cfgLayout);
                            hdrLayout = new comtrade.HdrLayout { Encoding = encoding, Content = hdrDs.ToString(), TxtContent = hdrDs.GetTxtString() };
                        }
                        catch (Exception exc)
                        {
                            LogMessage(Resources.ErrorConvertingOscillogramToComtrade, exc);
                            // не надо бросать, если srcConfig не содержит каких-то элементов - просто не пишем их при конвертации
                        }
                        InfDataSource infDs = null;
                        comtrade.InfLayout infLayout = null;
                        try
                        {
                            infDs = new InfDataSource((CzgConfig2)config, cfgLayout);
                            infLayout = new comtrade.InfLayout { Encoding = encoding, Content = infDs.ToString() };
                        }
                        catch (Exception exc)
                        {
                            LogMessage(Resources.ErrorConvertingOscillogramToComtrade, exc);
                        }
                        comtradeModel = new comtrade.Comtrade(cfgLayout, datLayout, hdrLayout, infLayout, encoding);
                    }
                    else comtradeModel = new comtrade.Comtrade(cfgLayout, datLayout, encoding);

                    // MoveOscill runs only on success. On failure the catch deletes any CFG or DAT
                    // at the target paths and rethrows, and the finally block removes temporary
                    // files either way.
                    OscillogrammPathes.MoveOscill(oscillogrammPathes, dirComtradeNeed);
                }
                catch (Exception exc)
                {
                    LogMessage(Resources.ErrorConvertingOscillogramToComtrade, exc);
                    if (File.Exists(oscillogrammPathes.CfgFileName))
                    {
                        File.Delete(oscillogrammPathes.CfgFileName);
                    }
                    if (File.Exists(oscillogrammPathes.DatFileName))
                    {
                        File.Delete(oscillogrammPathes.DatFileName);
                    }
                    throw;
                }
                finally
                {
                    DeleteTempFilesAndFolders(oscillogrammPathes);
                }
            }
            return comtradeModel;
        }

        /// <summary>
        /// Deletes the extracted LZG, CZG and DZG files and then the path folders; a null argument
        /// is ignored.
        /// </summary>
        private static void DeleteTempFilesAndFolders(OscillogrammPathes oscillogrammPathes)
        {
            if (oscillogrammPathes == null)
                return;

            DeleteTempFiles(oscillogrammPathes);
            OscillogrammPathes.DeletePathes(oscillogrammPathes);
        }

        /// <summary>
        /// Removes only those of the three extracted section files that exist and leaves the
        /// folders. ServerConvert calls this and then DeletePathes itself.
        /// </summary>
        private static void DeleteTempFiles(OscillogrammPathes oscillogrammPathes)
        {
            if (oscillogrammPathes == null) 
                return;

            if (File.Exists(oscillogrammPathes.LzgFileName))
            {
                File.Delete(oscillogrammPathes.LzgFileName);
            }
            if (File.Exists(oscillogrammPathes.CzgFileName))
            {
                File.Delete(oscillogrammPathes.CzgFileName);
            }
            if (File.Exists(oscillogrammPathes.DzgFileName))
            {
                File.Delete(oscillogrammPathes.DzgFileName);
            }
        }

        /// <summary>
        /// Fills cfgLayout for newer configurations. It defines channels for oscillographed chains,
        /// calculated measurings, protection internal circuits, called functions and HFPP signals.
        /// It then decodes each sample record of 16- or 32-bit words into scaled analog values and
        /// digital bits. A record can yield two samples when DoubleFrequencyFlag is set, or several
        /// sub-samples under UseHFrtx, and header.CountHFPPSignals is set on the way.
        /// </summary>
        internal static void CreateComtrade2(FileStream filestream, OHeader header, CzgConfig2 config, comtrade.CfgLayout cfgLayout, ProgressUpdateEventHandler progressUpdateHandler, bool noChannels)
        {
            int workingFrequency = config.CzgVersion >= "4.5.0.7" ? int.Parse(config.Soft.BaseFrequency) : 50;
            string dn = config.Client.DeliveryName.Trim();

            ProgressBarSetVisible(true);
            bool oscDataHasBeenNormalized = config.CzgVersion >= "5.0.0.0";
            string min, max;
            double maxValue;
            int analogSize;
            // IsBinary32 selects 4-byte words with the int range; otherwise 2-byte words with the
            // short range are used. min and max are kept as strings and parsed back for every
            // channel.
            if (header.IsBinary32)
            {
                min = int.MinValue.ToString();
                max = int.MaxValue.ToString();
                maxValue = int.MaxValue;
                analogSize = 4;
            }
            else
            {
                min = ((short)-32768).ToString();
                max = ((short)32767).ToString();
                maxValue = short.MaxValue;
                analogSize = 2;
            }
            // This is the number of bits per digital word: 16 for 2-byte words and 32 for 4-byte
            // words.
            int bitsInAnalog = analogSize << 3;

            List<CzgChain2> allAnalogChains = config.ChainList.Where(chain => chain.ChainGroup.ChainType == CzgChainType2.Real && ((CzgRealChain2)chain).CalculatedValueOscillography).ToList();
            // All oscillographed chains, real or not, in configuration order.
            List<CzgChain2> analogChains = config.ChainList.Where(chain => chain.Oscillography).ToList();
            //получить число аналоговых каналов
            int countAnalog = analogChains.Count;
            //получить число рассчитанных каналов
            int countCalcAnalog = allAnalogChains.Count;

            if (countAnalog > header.CountAnalog)
            {
                LogMessage(Resources.CountAnalogsWrong);
                throw new ArgumentException(Resources.CountAnalogsWrong);
            }

            int countD = config.Matrix.Count(czgMatrixRow => czgMatrixRow.Imos.Oscillography);
            // This is the same capacity check as in the older builders but with bitsInAnalog bits
            // per word. Example with 32-bit words: CountDigital 1 allows 32 channels.
            if (countD > header.CountDigital * bitsInAnalog)
            {
                countD--;

                LogMessage(Resources.CountDigitsWrong);
                if ((countD - 1) % bitsInAnalog != 0)
                {
                    throw new ArgumentException(Resources.CountDigitsWrong);
                }
            }
            // Called functions marked for oscillography become analog channels and must fit in the
            // header's CountDebug.
            int digitalCalcChainsCount = config.ProtectList
                .SelectMany(czgProtect2 => czgProtect2.CalledFunctions)
                .Count(calledFunction => calledFunction.Oscillography);
            if (digitalCalcChainsCount > header.CountDebug)
            {
                LogMessage(Resources.CountAnalogsWrong);
                throw new ArgumentException(Resources.CountAnalogsWrong);
            }
            // Calculated measurings are split into non-logic (analog) and logic (digital) lists.
            // The logic ones are packed bitsInAnalog per word within CountCalculatedDigital words.
            List<CalculatedMeasuring> analogCalcChains =
                config.CalculatedMeasuringList.Where(cm => cm.Oscillography && !cm.IsLogic).ToList();
            int analogCalcChainCount = analogCalcChains.Count;
            if (analogCalcChainCount > header.CountCalculatedAnalog)
            {
                LogMessage(Resources.CountAnalogsWrong);
                throw new ArgumentException(Resources.CountAnalogsWrong);
            }

            List<CalculatedMeasuring> digitalCalcChains =
                config.CalculatedMeasuringList.Where(cm => cm.IsLogic && cm.Oscillography).ToList();
            int digitalCalcChainsTotalSize = digitalCalcChains.Count;
            if (digitalCalcChainsTotalSize > header.CountCalculatedDigital * bitsInAnalog)
            {
                LogMessage(Resources.CountDigitsWrong);
                throw new ArgumentException(Resources.CountDigitsWrong);
            }


            // Counts the oscillographed internal circuits of protections whose runtime type is
            // exactly CzgProtect2; the GetType comparison skips subclasses. The same filter is
            // used when channels are created and when samples are read.
            int internalCircuitCnt = 0;
            var protects = config.GetComponent<ICzgProtectList>();
            if (protects != null)
                foreach (ICzgProtect item in protects.ProtectEnumeration)
                {
                    if (item.GetType() != typeof(CzgProtect2))
                        continue;
                    var protect = (CzgProtect2)item;
                    foreach (var ic in protect.InternalCircuits)
                    {
                        if (ic.Oscillography)
                            internalCircuitCnt++;
                    }
                }
            // This writes back into the header. With UseHFrtx it stores the number of service
            // signals in logic buffer 48 whose names differ from the reserve resource name;
            // otherwise it stores 0.
            header.CountHFPPSignals = header.UseHFrtx
                ? config.LZGConfig.DigitalProcessBlock.ProtectServiceSignals.Count(
                    x => x.LogicBufferNumber == 48 && !x.SignalName.Equals(Melrevio.CZGLib.Properties.Resources.Reserv))
                : 0;

            // In the totals, called functions, calculated analogs, internal circuits and HFPP
            // analog words count as analog channels. Matrix IMOS, logic calculated measurings and
            // HFPP signals count as digital channels.
            cfgLayout.TotalChannels.Tt = countAnalog + countD + analogCalcChainCount + digitalCalcChainsCount + digitalCalcChainsTotalSize + internalCircuitCnt + header.CountAnalogHFPPWords + header.CountHFPPSignals;
            cfgLayout.TotalChannels.CountA = countAnalog + digitalCalcChainsCount + analogCalcChainCount + internalCircuitCnt + header.CountAnalogHFPPWords;
            cfgLayout.TotalChannels.CountD = countD + digitalCalcChainsTotalSize + header.CountHFPPSignals;

            int analogId = 0;
            countAnalog = 0;

            // r = R·C and _2Пп_f_nrc = 2·π·f·R·C. The per-channel factor is sqrt(x² + 1), with x
            // scaled by the chain's harmonic. Example: f 50, R·C 0.001 and harmonic 1 give x ≈
            // 0.314 and a factor ≈ 1.048; harmonic 3 gives x ≈ 0.942 and a factor ≈ 1.374.
            double r = config.LZGConfig.R * config.LZGConfig.C;
            double _2Пп_f_n = 2 * Math.PI * workingFrequency;
            double _2Пп_f_nrc = _2Пп_f_n * r;

            List<AnalogChannel> analogChannels = new List<AnalogChannel>();
            // Запись параметров канала
            //--------------------------
            foreach (var czgChain in analogChains)
            {
                int harmonicKoeff = czgChain.HarmonicForCreatingVector;
                double _2Пп_f_n_nrc_for_input;
                // A harmonic below 1 is treated as 1, so the base frequency term is used
                // unchanged.
                if (harmonicKoeff < 1)
                {
                    harmonicKoeff = 1;
                    _2Пп_f_n_nrc_for_input = _2Пп_f_nrc;
                }
                else
                {
                    _2Пп_f_n_nrc_for_input = _2Пп_f_nrc * harmonicKoeff;
                }

                // DC inputs get factor 1, and AC inputs get the RC factor.
                var sensorInputMode = czgChain.SensorInputMode == InputSensorMode.DC
                    ? 1
                    : Math.Sqrt(_2Пп_f_n_nrc_for_input * _2Пп_f_n_nrc_for_input + 1);
                double koeffA;
                if (!oscDataHasBeenNormalized)
                {
                    // The overrides apply in priority order. Telemetry chains use their analog
                    // input's Max / 160 and its CoeffSi. Chains whose sensor output has its own RC
                    // value recompute the factor with it. Calculated chains fed by a telemetry
                    // chain take that source's CoeffSi.
                    var div = czgChain.SensorOutputValue == 0 ? 0 : czgChain.SensorInputValue / czgChain.SensorOutputValue;
                    var velue = (czgChain as CzgTelemetryChain)?.VAnalogInput;
                    var sensorOutputValue =
                        czgChain.SensorOutput?.LzgSensorOutput.RCValue != null
                            ? czgChain.SensorOutput.LzgSensorOutput
                            : null;
                    if (velue != null)
                    {
                        div = velue.Max / 160d;
                        sensorInputMode = velue.CoeffSi;
                    }
                    else if (sensorOutputValue != null)
                    {
                        var _2Пп_f_n_nrc_for_output = _2Пп_f_n * sensorOutputValue.RCValue.RCValue * harmonicKoeff;
                        sensorInputMode = czgChain.SensorInputMode == InputSensorMode.DC
                            ? 1
                            : Math.Sqrt(_2Пп_f_n_nrc_for_output * _2Пп_f_n_nrc_for_output + 1);
                    }
                    else if (czgChain is CzgCalculatedChain2 calcChain
                             && calcChain.SourceChain is CzgTelemetryChain telemetry)
                    {
                        sensorInputMode = telemetry.VAnalogInput.CoeffSi;
                    }
                    // koeffA = 20 · div / 4096 · factor. Example: div 100 with factor 1.048 gives
                    // ≈ 0.5117.
                    koeffA = 20d * div / 4096 * sensorInputMode;
                }
                else
                {
                    koeffA = czgChain.SensorInputType == SensorInputType.Voltage ? 0.01 : 0.001;
                }
                // ChId is the control signal name when set, without comma filtering; otherwise it
                // is the full name with commas as spaces. Ph carries the chain name, Ccbm the
                // chain group name, the unit is "V" or "A", and A is rounded to 16 decimals.
                analogChannels.Add(new AnalogChannel(cfgLayout.GeneralInfo.RevYear)
                {
                    An = ++countAnalog,
                    ChId = string.IsNullOrEmpty(czgChain.ControlSignalName) ? czgChain.FullName
                        .ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding).Replace(',', ' ')
                        : czgChain.ControlSignalName.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding),
                    Ph = ((CZGObject)czgChain).Name.Replace(',', '_'),
                    Ccbm = czgChain.ChainGroup.Name.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding)
                        .Replace(',', '_'),
                    Uu = czgChain.SensorInputType == SensorInputType.Voltage ? "V" : "A",
                    A = (double)decimal.Round((decimal)koeffA, 16),
                    B = 0,
                    Skew = 0,
                    Min = Double.Parse(@min.Trim(), CultureInfo.InvariantCulture),
                    Max = Double.Parse(max.Trim(), CultureInfo.InvariantCulture),
                    Primary = czgChain.Transformation,
                    Secondary = 1,
                    Ps = 'S'
                });
                analogId += czgChain is CzgRealChain2 ? 1 : 0;
            }

            // The suffix ":" plus the delivery name is appended to calculated channel names only
            // when a delivery name is set.
            string anySymbol = string.IsNullOrEmpty(dn) ? string.Empty : ":" + dn;
            foreach (var cm in analogCalcChains)
            {
                // Calculated measuring names start with a space and gain the oscill channel name
                // and suffix when present; commas and dots are then turned into spaces.
                string name = String.Concat(" ", cm.Name);
                if (!String.IsNullOrWhiteSpace(cm.OscillChannelName))
                {
                    name = String.Concat(name, " ", cm.OscillChannelName, anySymbol);
                }
                name = name.Replace(',', ' ').Replace('.', ' ');

                // A = MaxValue / maxValue maps full-scale raw counts to the measuring's MaxValue:
                // 1000 over 16-bit words gives 1000 / 32767 ≈ 0.0305. Ps 'P' marks these as
                // primary values.
                analogChannels.Add(new AnalogChannel(cfgLayout.GeneralInfo.RevYear)
                {
                    An = ++countAnalog,
                    ChId = name.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding).Replace(',', '_'),
                    Ph = String.Empty,
                    Ccbm = String.Empty,
                    Uu = cm.MeasuringUnit.LCDName,
                    A = cm.MaxValue / maxValue,
                    B = 0,
                    Skew = 0,
                    Min = Double.Parse(@min.Trim(), CultureInfo.InvariantCulture),
                    Max = Double.Parse(max.Trim(), CultureInfo.InvariantCulture),
                    Primary = 1,
                    Secondary = 1,
                    Ps = 'P'
                });
            }
            int internalCount = 0;
            // _2pf_nrc holds R·C from the LZG configuration and is the fallback RC passed to
            // getKoeffA.
            var _2pf_nrc = ((LZGConfig)config.LZGConfig).R * ((LZGConfig)config.LZGConfig).C;
            // The ETAL document is opened from the LZG configuration's file name and supplies one
            // section per protection, looked up by BaseProtectName.
            ETALDocument doc = new ETALDocument(((LZGConfig)config.LZGConfig).FileName);

            if (protects != null)
                foreach (ICzgProtect item in protects.ProtectEnumeration)
                {
                    if (item.GetType() != typeof(CzgProtect2))
                        continue;
                    var protect = (CzgProtect2)item;
                    int ii = 0;
                    // vars caches evaluated expressions across the circuits of one protection, and
                    // ExecuteExpression adds entries to it.
                    var vars = new Dictionary<string, double>();
                    foreach (var ic in protect.InternalCircuits)
                    {
                        if (!ic.Oscillography)
                            continue;

                        var varName = ic.Name;
                        string analogSign = String.Empty;
                        double koeffA;


                        try
                        {
                            var protectName = protect.LzgProtect.BaseProtectName;
                            var sectionH = doc.GetSection(protectName);
                            // A protection without a section stops processing of its remaining
                            // circuits.
                            if (sectionH == null)
                                break;
                            // "H" + (Index + 1) resolves to a 1-based input number, which becomes
                            // the zero-based index ii. Example: Index 0 evaluates "H1".
                            ii = (int)ExecuteExpression("H" + (ic.Index + 1), protect, sectionH, vars, null) - 1;
                            // ka is that input's sensor input-to-output ratio, or 0 when the
                            // output value is 0.
                            double ka = protect.Inputs[ii].SensorOutputValue != 0 ? protect.Inputs[ii].SensorInputValue / protect.Inputs[ii].SensorOutputValue : 0;
                            if (oscDataHasBeenNormalized)
                            {
                                koeffA = ic.Protect?.Inputs[ii].SensorInputType == SensorInputType.Voltage ? 0.01 : 0.001;
                            }
                            else
                            {
                                // Without normalization the multiplier comes from getKoeffA, using
                                // the input's own RC value when its sensor output has one and the
                                // configuration's R·C otherwise.
                                var lzgSensorOutput = protect.Inputs[ii].Binding.SensorOutput.LzgSensorOutput;
                                if (lzgSensorOutput?.RCValue != null)
                                    koeffA = getKoeffA(lzgSensorOutput.RCValue.RCValue, ka);
                                else
                                    koeffA = getKoeffA(_2pf_nrc, ka);
                            }
                            switch (ic.Protect?.Inputs[ii].SensorInputType)
                            {
                                case SensorInputType.Voltage:
                                    analogSign = "V";
                                    break;
                                case SensorInputType.Current:
                                    analogSign = "A";
                                    break;
                            }
                        }
                        catch
                        {
                            // Any failure while resolving the input, such as a missing H record or
                            // an index out of range, leaves the multiplier 0 and the unit empty;
                            // the channel is still added.
                            koeffA = 0;
                        }
                        analogChannels.Add(new AnalogChannel(cfgLayout.GeneralInfo.RevYear)
                        {
                            An = ++countAnalog,
                            ChId = varName.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding).Replace(',', '_'),
                            Ph = String.Empty,
                            Ccbm = String.Empty,
                            Uu = analogSign,
                            A = koeffA,
                            B = 0,
                            Skew = 0,
                            Min = Double.Parse(@min.Trim(), CultureInfo.InvariantCulture),
                            Max = Double.Parse(max.Trim(), CultureInfo.InvariantCulture),
                            Primary = 1,
                            Secondary = 1,
                            Ps = 'P'
                        });
                        internalCount++;
                    }
                }
            // Each oscillographed called function becomes an analog channel named "<protection>
            // <result name>". A is 1 for normalized data and Max / maxValue otherwise, and B keeps
            // its default.
            foreach (var czgProtect in config.ProtectList)
            {

                foreach (var funct in czgProtect.CalledFunctions)
                {
                    if (!funct.Oscillography)
                        continue;

                    analogChannels.Add(new AnalogChannel(cfgLayout.GeneralInfo.RevYear)
                    {
                        An = ++countAnalog,
                        ChId =
                            string.Format("{0} {1}", czgProtect.Name, funct.ResultName)
                            .ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding).Replace(',', '_'),
                        Ph = String.Empty,
                        Ccbm = String.Empty,
                        Uu = funct.OscillographyUnit != null && funct.OscillographyUnit.LCDName != null ? funct.OscillographyUnit.LCDName.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding) : String.Empty,

                        A = oscDataHasBeenNormalized ? 1 : funct.Max / maxValue,
                        Skew = 0,
                        Min = Double.Parse(@min.Trim(), CultureInfo.InvariantCulture),
                        Max = Double.Parse(max.Trim(), CultureInfo.InvariantCulture),
                        Primary = 1,
                        Secondary = 1,
                        Ps = 'P'
                    });
                }
            }

            // When HFPP analog words are present, one dB channel is added. It is named after the
            // first IMOS flagged IsHFPPAnalogSignal and takes its range from
            // SignStockWarningLevelLimit.
            if (header.CountAnalogHFPPWords > 0)
            {
                var czgConfigNumber = config.Matrix.ImosList.FirstOrDefault(x => x.IsHFPPAnalogSignal);
                analogChannels.Add(new AnalogChannel(cfgLayout.GeneralInfo.RevYear)
                {
                    An = ++countAnalog,
                    ChId = ((CZGObject)czgConfigNumber).Name.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding).Replace(',', '_'),
                    Ph = String.Empty,
                    Ccbm = String.Empty,
                    Uu = "dB",
                    A = 1,
                    B = 0,
                    Skew = 0,
                    Min = DigitalProcessingData.SignStockWarningLevelLimit.Min,
                    Max = DigitalProcessingData.SignStockWarningLevelLimit.Max,
                    Primary = 1,
                    Secondary = 1,
                    Ps = 'S'
                });
            }

            // AnalogChannels is now ordered as oscillographed chains, calculated analogs, internal
            // circuits, called functions and the HFPP analog; the sample loop fills them by index
            // j in that sequence.
            cfgLayout.AnalogChannels = analogChannels.ToArray();

            var digitalChannels = new List<DigitalChannel>();

            countD = 0;
            // Запись параметров канала
            //--------------------------
            foreach (var czgMatrixRow in config.Matrix)
            {
                // аналоговые дискреты и дискреты АЦП в комтрейд не выводятся
                if (!czgMatrixRow.Imos.Oscillography || czgMatrixRow.Imos.IsHFPPAnalogSignal || czgMatrixRow.Imos.IsDigitalProtectSignal)
                    continue;
                // Matrix IMOS flagged as HFPP analog or digital-protect signals are left out. The
                // name is the oscillography control signal name when it is not blank and the IMOS
                // name otherwise, with a leading space and commas as spaces.
                string name = String.Concat(" ", czgMatrixRow.Imos.OscillographyControlSignalName.Trim() != string.Empty ? czgMatrixRow.Imos.OscillographyControlSignalName : ((CZGObject)czgMatrixRow.Imos).Name);
                name = name.Replace(',', ' ');

                digitalChannels.Add(new DigitalChannel(cfgLayout.GeneralInfo.RevYear)
                {
                    Dn = ++countD,
                    ChId = name.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding).Replace(',', '_'),
                    Ccbm = string.Empty,
                    Ph = string.Empty,
                    Y = false
                });
            }

            // The HFPP signal names are the service signals from logic buffer 48, excluding those
            // carrying the reserve resource name, in list order. The same filter set
            // header.CountHFPPSignals.
            var names = config.LZGConfig.DigitalProcessBlock.ProtectServiceSignals.Where(x => x.LogicBufferNumber == 48 && !x.SignalName.Equals(Melrevio.CZGLib.Properties.Resources.Reserv)).Select(x => x.SignalName).ToList();
            #region HFPP Signals
            if (header.UseHFrtx)
            {
                foreach (string name in names)
                {
                    // Names are cut to at most 30 characters before the leading space is added.
                    string str = String.Concat(" ", name.Substring(0, Math.Min(name.Length, 30)));
                    str = str.Replace(',', ' ');

                    digitalChannels.Add(new DigitalChannel(cfgLayout.GeneralInfo.RevYear)
                    {
                        Dn = ++countD,
                        ChId = str.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding).Replace(',', '_'),
                        Ccbm = String.Empty,
                        Ph = String.Empty,
                        Y = false
                    });
                }
            }
            #endregion
            // Logic calculated measurings are named as the analog ones are and follow the HFPP
            // signals in the digital list.
            foreach (var cm in digitalCalcChains)
            {
                string name = String.Concat(" ", cm.Name);
                if (cm.OscillChannelName.Trim() != string.Empty)
                {
                    name = String.Concat(name, " ", cm.OscillChannelName, string.IsNullOrEmpty(dn) ? string.Empty : ":" + dn);
                }
                name = name.Replace(',', ' ').Replace('.', ' ');

                digitalChannels.Add(new DigitalChannel(cfgLayout.GeneralInfo.RevYear)
                {
                    Dn = ++countD,
                    ChId = name.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding).Replace(',', '_'),
                    Ph = String.Empty,
                    Ccbm = String.Empty,
                    Y = false
                });
            }

            cfgLayout.DigitalChannels = digitalChannels.ToArray();

            // This counts analog words per record; calculated analogs and internal circuits take
            // two slots each when DoubleFrequencyFlag is set. Example: CountAnalog 10, 2
            // calculated, 1 internal circuit and the flag set give 3 · 2 + 7 = 13.
            int actualBuffSize = (analogCalcChainCount +
                                 internalCircuitCnt) * (header.DoubleFrequencyFlag > 0 ? 2 : 1) +
                                 (header.CountAnalog - analogCalcChainCount - internalCircuitCnt);
            // The header's own frequency becomes the CFG sampling rate when it is positive;
            // otherwise the configuration's working frequency is used.
            int samplingFrequency = header.Frequency > 0
                ? header.Frequency
                : config.Soft.WorkingFrequency.Frequency;

            // Words per record are the analog slots plus the digital, debug, RxTx, calculated
            // analog and calculated digital words. With no header channels the configuration's
            // CountSamples is used instead.
            int countbp = noChannels ? config.Soft.WorkingFrequency.CountSamples : actualBuffSize + header.CountDigital + header.CountDebug + header.CountRxTxData + header.CountCalculatedAnalog + header.CountCalculatedDigital;
            int bufferSize = countbp * analogSize;
            byte[] readBuffer = new byte[bufferSize];

            int offset = (int)filestream.Position;
            int readCount = 1;
            int k1 = 0;
            // Records lie between the header and the DZG section. With DoubleFrequencyFlag each
            // record yields two samples, so the count doubles.
            int numSamples = (int)(((long)header.DZGOffset - HeaderSize) / bufferSize);
            if (header.DoubleFrequencyFlag > 0)
            {
                numSamples *= 2;
            }
            // The time step is one working-frequency period in seconds; sub-samples use
            // UpaskDigitalSettings.Frequency further down.
            decimal sampleInterval = (decimal)1 / config.Soft.WorkingFrequency.Frequency; //Межвыборочный период в секундах
            decimal currentTime = 0;
            // calcAnalogOffset = analogCalcChainCount · 2 is a byte offset at which real-chain
            // values start on the second sample of a doubled record.
            int calcAnalogOffset = analogCalcChainCount << 1;

            cfgLayout.Timestamps = new List<decimal?>();
            bool isMicrosec = cfgLayout.StartPoint.BasicTimeUnit == BasicTimeUnit.Nanoseconds;
            // Under UseHFrtx, analogMultiplicity is the number of output samples per record:
            // UpaskDigitalSettings.Frequency divided by the working frequency with integer
            // division, e.g. 4800 / 1200 = 4. Otherwise it is 1.
            int analogMultiplicity = header.UseHFrtx ? (int)config.UpaskDigitalSettings.Frequency / config.Soft.WorkingFrequency.Frequency : 1;

            //Записываем данные из файла-осциллограммы в формат HDR
            //n, timestamp, a1, a2, , am, d1, d2, , dm
            for (int i = 0; i < numSamples && readCount > 0; i++, k1++)
            {
                cfgLayout.Timestamps.Add(Math.Round(currentTime, isMicrosec ? 9 : 6));

                // In doubled mode odd samples reuse the record read on the previous pass instead
                // of reading a new one.
                bool sampleState = header.DoubleFrequencyFlag > 0 && i % 2 > 0;
                if (!sampleState)
                {
                    readCount = filestream.Read(readBuffer, 0, bufferSize);

                    offset += readCount;
                }
                if (readCount == bufferSize)
                {
                    int j = 0;
                    // Real chains are read from consecutive words starting at byte 0, or at
                    // calcAnalogOffset on the second half of a doubled record.
                    int startIndex = sampleState ? calcAnalogOffset : 0;

                    // Запись аналоговых значений
                    foreach (CzgChain2 czgChain in config.ChainList)
                    {
                        if (czgChain.ChainGroup.ChainType != CzgChainType2.Real || !czgChain.Oscillography)
                            continue;
                        if (j >= header.CountAnalog)
                        {
                            break;
                        }
                        // Words are decoded with Utils.ByteArrayToInt or ByteArrayToShort
                        // according to IsBinary32 and stored as (raw + B) · A.
                        double value = (header.IsBinary32
                            ? Utils.ByteArrayToInt(readBuffer, startIndex)
                            : Utils.ByteArrayToShort(readBuffer, startIndex));
                        value += cfgLayout.AnalogChannels[j].B;
                        value *= cfgLayout.AnalogChannels[j].A;
                        cfgLayout.AnalogChannels[j].AValues.Add(value);
                        j++;
                        startIndex += analogSize;
                    }

                    // j jumps past the real chains that also record a calculated value; it indexes
                    // both the channel array and the read order.
                    j += countCalcAnalog;
                    // Non-real chains start at calcAnalogOffset only in single-rate mode; in
                    // doubled mode they start at 0 on both halves.
                    startIndex = !sampleState && header.DoubleFrequencyFlag <= 0 ? calcAnalogOffset : 0;
                    foreach (CzgChain2 czgChain in config.ChainList)
                    {
                        if (czgChain.ChainGroup.ChainType == CzgChainType2.Real || !czgChain.Oscillography)
                            continue;

                        if (j >= header.CountAnalog)
                        {
                            break;
                        }
                        double value = (header.IsBinary32
                            ? Utils.ByteArrayToInt(readBuffer, startIndex)
                            : Utils.ByteArrayToShort(readBuffer, startIndex));
                        value += cfgLayout.AnalogChannels[j].B;
                        value *= cfgLayout.AnalogChannels[j].A;
                        cfgLayout.AnalogChannels[j].AValues.Add(value);
                        j++;
                        startIndex += analogSize;
                    }

                    // Calculated analog measurings are read starting at the word given by the sum
                    // of the header's digital, analog, debug, calculated-analog and RxTx counts.
                    startIndex = (header.CountDigital + header.CountAnalog + header.CountDebug +
                                 header.CountCalculatedAnalog + header.CountRxTxData)
                                 * analogSize;

                    foreach (var czgChannel in analogCalcChains)
                    {
                        double value = (header.IsBinary32
                            ? Utils.ByteArrayToInt(readBuffer, startIndex)
                            : Utils.ByteArrayToShort(readBuffer, startIndex));
                        value += cfgLayout.AnalogChannels[j].B;
                        value *= cfgLayout.AnalogChannels[j].A;
                        cfgLayout.AnalogChannels[j].AValues.Add(value);

                        startIndex += analogSize;
                        j++;
                    }

                    // When the analog words outnumber the calculated analogs plus the circuits
                    // added above, t advances once per protection, so all of its circuits read the
                    // same word; otherwise t advances per circuit.
                    bool withoutRCCalc = header.CountAnalog - analogCalcChainCount > internalCount;
                    // RCTime is the byte offset past the calculated analog words, doubled in
                    // doubled mode. Circuit t is read with BitConverter at RCTime + analogSize ·
                    // t.
                    int RCTime = header.DoubleFrequencyFlag > 0 ? 2 * analogSize * analogCalcChainCount : analogSize * analogCalcChainCount;
                    int t = 0;
                    if (protects != null)
                        foreach (ICzgProtect item in protects.ProtectEnumeration)
                        {
                            if (item.GetType() != typeof(CzgProtect2))
                                continue;
                            var protect = (CzgProtect2)item;
                            foreach (var ic in protect.InternalCircuits)
                            {
                                if (!ic.Oscillography)
                                    continue;
                                double value = header.IsBinary32 ? BitConverter.ToInt32(readBuffer, RCTime + analogSize * t) : BitConverter.ToInt16(readBuffer, RCTime + analogSize * t);
                                value += cfgLayout.AnalogChannels[j].B;
                                value *= cfgLayout.AnalogChannels[j].A;
                                cfgLayout.AnalogChannels[j].AValues.Add(value);

                                startIndex += analogSize;
                                j++;
                                if (!withoutRCCalc)
                                    t++;
                            }
                            if (withoutRCCalc)
                                t++;
                        }
                    int index = 0;
                    // Called-function results start after CountDigital plus countD words.
                    // DSPFuncCalculator.Calculate decodes each by its TypeIndex and coefficient,
                    // and the next result starts FunctionResultSize words later.
                    startIndex = (header.CountDigital + countD) * analogSize;
                    foreach (CzgProtect2 czgProtect2 in config.ProtectList)
                    {
                        foreach (CzgProtectCalledFunction czgProtectCalledFunction in czgProtect2.CalledFunctions)
                        {
                            if (!czgProtectCalledFunction.Oscillography)
                                continue;

                            // At most CountDebug functions are decoded per record; the break
                            // leaves only the inner loop.
                            if (index >= header.CountDebug)
                                break;

                            var koeff = oscDataHasBeenNormalized ? 1 : czgProtectCalledFunction.Max / maxValue;
                            var val = DSPFuncCalculator.Calculate(czgProtectCalledFunction.TypeIndex, startIndex, readBuffer, koeff);

                            val += cfgLayout.AnalogChannels[j].B;
                            // The decoded value is cast to int before it is multiplied by A.
                            cfgLayout.AnalogChannels[j].AValues.Add((int)val * cfgLayout.AnalogChannels[j].A);
                            startIndex += (czgProtectCalledFunction.FunctionResultSize) * analogSize;
                            index++;
                            j++;

                        }
                    }

                    // The HFPP analog channel is the one right after the called functions.
                    int HFPPAnalogIndex = j;
                    int binSize = header.IsBinary32 ? 32 : 16;
                    int count = header.CountDigital * binSize;
                    int cnt = 0;

                    j = 0;
                    // For matrix bits, the IMOS position i1 selects word CountDigital + i1 /
                    // binSize and bit i1 % binSize. Example with 16-bit words: i1 = 37 gives word
                    // CountDigital + 2, bit 5. j numbers the digital channels in order.
                    for (int i1 = 0; i1 < config.Matrix.Count; i1++)
                    {
                        var imosItem = config.Matrix[i1].Imos;
                        if (!imosItem.Oscillography || imosItem.IsDigitalProtectSignal)
                            continue;
                        int iz = i1 / binSize;
                        // The loop stops when the enabled count passes its limit or the word index
                        // would reach past the buffer.
                        if (cnt++ >= count * analogSize || !(iz * analogSize < bufferSize)) break;
                        int iy = i1 - iz * binSize;
                        int cnt2 = (header.CountDigital + iz) * analogSize;
                        int digitalWord = header.IsBinary32 ? Utils.ByteArrayToInt(readBuffer, cnt2) : Utils.ByteArrayToShort(readBuffer, cnt2);
                        cfgLayout.DigitalChannels[j].DValues.Add(System.Convert.ToBoolean((digitalWord & (1 << iy)) != 0 ? 1 : 0));
                        j++;
                    }

                    int digitalIndex = j;
                    // Each UseHFrtx sub-sample pass restarts j at the first HFPP channel, so every
                    // pass appends one more value to the same HFPP and logic channels.
                    for (int multiplicity_i = 0; multiplicity_i < analogMultiplicity; multiplicity_i++)
                    {
                        j = digitalIndex;
                        if (header.UseHFrtx)
                        {
                            // HFPP bits start at word CountDigital + CountDebug (at least 1) +
                            // CountRxTxData, and pass m shifts the bit position by m ·
                            // names.Count. Example: 10 names, pass 2 and i1 = 3 give position 23,
                            // which is word +1, bit 7 with 16-bit words.
                            int cnt2 = header.CountDigital + (header.CountDebug > 0 ? header.CountDebug : 1) + header.CountRxTxData;
                            for (int i1 = 0; i1 < names.Count; i1++)
                            {
                                if (cnt++ >= cnt2 * binSize)
                                    break;
                                int z0 = i1 + multiplicity_i * names.Count;
                                int j1 = z0 / binSize;
                                int y = z0 - j1 * binSize;
                                int cnt3 = (cnt2 + j1) * analogSize;

                                int digitalWord = header.IsBinary32 ? Utils.ByteArrayToInt(readBuffer, cnt3) : Utils.ByteArrayToShort(readBuffer, cnt3);
                                cfgLayout.DigitalChannels[j].DValues.Add(System.Convert.ToBoolean((digitalWord & (1 << y)) != 0 ? 1 : 0));
                                j++;
                            }
                            // The HFPP analog value is the signed byte at the start of the word
                            // after the HFPP discrete words, stored without scaling.
                            int jj = (cnt2 + header.CountDiscHFPPWords) * analogSize;
                            sbyte val = (sbyte)readBuffer[jj];
                            cfgLayout.AnalogChannels[HFPPAnalogIndex].AValues.Add((double)val);
                        }
                        // Logic calculated measurings are packed bitsInAnalog per word after the
                        // digital, debug, RxTx and calculated analog words, and the list is capped
                        // at CountCalculatedDigital words.
                        cnt = header.CountDigital + header.CountDebug + header.CountRxTxData + header.CountCalculatedAnalog;
                        int count2 = header.CountCalculatedDigital * bitsInAnalog;
                        for (int i1 = 0; i1 < digitalCalcChains.Count; i1++)
                        {
                            if (i1 >= count2)
                                break;
                            int z0 = i1 / bitsInAnalog;
                            if (z0 * analogSize >= bufferSize)
                                break;
                            int y = i1 - z0 * bitsInAnalog;
                            int cnt2 = (cnt + z0) * analogSize;
                            int digitalWord = header.IsBinary32 ? Utils.ByteArrayToInt(readBuffer, cnt2) : Utils.ByteArrayToShort(readBuffer, cnt2);
                            cfgLayout.DigitalChannels[j].DValues.Add(System.Convert.ToBoolean((digitalWord & (1 << y)) != 0 ? 1 : 0));
                            j++;
                        }
                    }
                }
                else
                {
                    LogMessage(Resources.OscillogramFileSamplingIsIncorrectOrEmpty);
                    readCount = 0;
                }

                // Sub-samples after the first get timestamps 1 / UpaskDigitalSettings.Frequency
                // apart, and any channel with no value for this index repeats its previous one.
                // Example with multiplicity 4: record i = 2 fills indices 8 to 11, and analog
                // channels holding only index 8 copy that value to 9, 10 and 11.
                for (int oscIndex = 0; oscIndex < analogMultiplicity; oscIndex++)
                {
                    int sampleIndex = i * analogMultiplicity + oscIndex;
                    if (oscIndex > 0)
                    {
                        decimal sample = (decimal)1 / config.UpaskDigitalSettings.Frequency;
                        cfgLayout.Timestamps.Add(Math.Round(currentTime + oscIndex * sample, isMicrosec ? 9 : 6));
                        foreach (var analogChannel in cfgLayout.AnalogChannels.Where(x => x.AValues.Count <= sampleIndex))
                            analogChannel.AValues.Add(analogChannel.AValues[sampleIndex - 1]);
                        foreach (var digitalChannel in cfgLayout.DigitalChannels.ToList().Where(x => x.DValues.Count <= sampleIndex))
                            digitalChannel.DValues.Add(digitalChannel.DValues[sampleIndex - 1]);
                    }

                    ApplicationDoEvents();

                    if (progressUpdateHandler != null)
                    {
                        progressUpdateHandler(null, new ProgressUpdateEventArgs(((i + oscIndex) / numSamples) / analogMultiplicity, Path.GetFileName(filestream.Name)));
                    }

                    // The percentage is spread over records and sub-samples as ((i + oscIndex) ·
                    // 100) / numSamples / analogMultiplicity.
                    ProgressBarSetProgress(((i + oscIndex) * 100) / numSamples / analogMultiplicity);

                    StatusLabelSetStatusText(Resources.CtrdConvertProgress + filestream.Name);
                }

                // Time advances by one working-frequency period per record, whatever the number of
                // sub-samples.
                currentTime += sampleInterval;
            }

            // The line frequency follows the same version rule as workingFrequency above.
            cfgLayout.LineFrequency.Lf = config.CzgVersion
                >= "4.5.0.7"
                    ? Int32.Parse(config.Soft.BaseFrequency)
                    : 50;              // Базовая частота
            cfgLayout.SamplingFrequency.NRates = 1;
            cfgLayout.SamplingFrequency.Samplings = new List<comtrade.SampleRate>(cfgLayout.SamplingFrequency.NRates);
            cfgLayout.SamplingFrequency.Samplings.Add(new comtrade.SampleRate());
            // Under UseHFrtx the sampling rate is UpaskDigitalSettings.Frequency and the end
            // sample is records × multiplicity; at least 1 is stored.
            cfgLayout.SamplingFrequency.Samplings[0].Samp = header.UseHFrtx
                ? config.UpaskDigitalSettings.Frequency
                : samplingFrequency;
            cfgLayout.SamplingFrequency.Samplings[0].EndSamp = Math.Max(k1 * analogMultiplicity, 1);

            DateTime dt;
            // The start point is the trigger time minus CountPredRecord working-frequency periods,
            // converted to 100 ns ticks. Example: 600 records at 1200 Hz are 0.5 s, or 5,000,000
            // ticks.
            dt = GetOscillTime(header.OscillStartTime, header.Version).Subtract(new TimeSpan((long)(header.CountPredRecord * 1d / config.Soft.WorkingFrequency.Frequency * 10000000)));
            cfgLayout.StartPoint = new comtrade.Timestamp(dt, 0, BasicTimeUnit.Microseconds);

            //дата время пуска
            dt = GetOscillTime(header.OscillStartTime, header.Version);
            cfgLayout.TriggerPoint = new comtrade.Timestamp(dt, 0, BasicTimeUnit.Microseconds);
            cfgLayout.DataFileType.Ft = comtrade.FileType.Ascii;
            cfgLayout.TimestampMultiplicationFactor.Timemult = 1M;
            if (header.CfgVersion >= "2.0.0.4")
            {
                cfgLayout.TimeOffset.TimeHours = cfgLayout.TimeOffset.LocalHours = config.Soft.SoftTimeSyncSettings.TimeCorrection.Hours;
                cfgLayout.TimeOffset.TimeMinutes = cfgLayout.TimeOffset.LocalMinutes = config.Soft.SoftTimeSyncSettings.TimeCorrection.Minutes;

                cfgLayout.TimeQualityMark.TmqCode = (TimeQualityRecordingDevice)Enum.Parse(typeof(TimeQualityRecordingDevice), ((byte)header.QualityTime).ToString());
                cfgLayout.TimeQualityMark.LeapSec = LeapSecondIndicator.NoLeapSecondProcessing;
            }
            ProgressBarSetVisible(false);
            StatusLabelSetStatusText(string.Empty);
        }

        /// <summary>
        /// Text counterpart of the model CreateComtrade2 for newer configurations. It keeps the
        /// same capacity checks and coefficient rules but writes channel definitions and sample
        /// rows straight to the CFG and DAT writers, with raw integers in the DAT.
        /// </summary>
        internal static void CreateComtrade2(FileStream filestream, TextWriter cfgWriter, TextWriter datWriter,
            OHeader header, CzgConfig2 config, ProgressUpdateEventHandler progressupdatehandler, bool noChannels)
        {
            //Расчет коэффициентов аналоговых каналов
            var _2pf_nrc = ((LZGConfig)config.LZGConfig).R * ((LZGConfig)config.LZGConfig).C;
            int workingFrequency = config.CzgVersion >= "4.5.0.7" ? Int32.Parse(config.Soft.BaseFrequency) : 50;
            string dn = config.Client.DeliveryName.Trim();

            ProgressBarSetVisible(true);
            bool oscDataHasBeenNormalized = config.CzgVersion >= "5.0.0.0";
            string min, max;
            double maxValue;
            int analogSize;
            if (header.IsBinary32)
            {
                min = int.MinValue.ToString();
                max = int.MaxValue.ToString();
                maxValue = int.MaxValue;
                analogSize = 4;
            }
            else
            {
                min = ((short)-32768).ToString();
                max = ((short)32767).ToString();
                maxValue = short.MaxValue;
                analogSize = 2;
            }
            int bitsInAnalog = analogSize << 3;

            List<CzgChain2> allAnalogChains = config.ChainList.Where(chain => chain.ChainGroup.ChainType == CzgChainType2.Real && ((CzgRealChain2)chain).CalculatedValueOscillography).ToList();
            List<CzgChain2> analogChains = config.ChainList.Where(chain => chain.Oscillography).ToList();
            //получить число аналоговых каналов
            int countAnalog = analogChains.Count;
            //получить число рассчитанных каналов
            int countCalcAnalog = allAnalogChains.Count;

            if (countAnalog > header.CountAnalog)
            {
                LogMessage(Resources.CountAnalogsWrong);
                throw new ArgumentException(Resources.CountAnalogsWrong);
            }

            int countD = config.Matrix.Count(czgMatrixRow => czgMatrixRow.Imos.Oscillography);
            if (countD > header.CountDigital * bitsInAnalog)
            {
                countD--;

                LogMessage(Resources.CountDigitsWrong);
                if ((countD - 1) % bitsInAnalog != 0)
                {
                    throw new ArgumentException(Resources.CountDigitsWrong);
                }
            }
            int digitalCalcChainsCount = config.ProtectList
                .SelectMany(czgProtect2 => czgProtect2.CalledFunctions)
                .Count(calledFunction => calledFunction.Oscillography);
            if (digitalCalcChainsCount > header.CountDebug)
            {
                LogMessage(Resources.CountAnalogsWrong);
                throw new ArgumentException(Resources.CountAnalogsWrong);
            }
            List<CalculatedMeasuring> analogCalcChains =
                config.CalculatedMeasuringList.Where(cm => cm.Oscillography && !cm.IsLogic).ToList();
            int analogCalcChainCount = analogCalcChains.Count;
            if (analogCalcChainCount > header.CountCalculatedAnalog)
            {
                LogMessage(Resources.CountAnalogsWrong);
                throw new ArgumentException(Resources.CountAnalogsWrong);
            }

            List<CalculatedMeasuring> digitalCalcChains =
                config.CalculatedMeasuringList.Where(cm => cm.IsLogic && cm.Oscillography).ToList();
            int digitalCalcChainsTotalSize = digitalCalcChains.Count;
            if (digitalCalcChainsTotalSize > header.CountCalculatedDigital * bitsInAnalog)
            {
                LogMessage(Resources.CountDigitsWrong);
                throw new ArgumentException(Resources.CountDigitsWrong);
            }


            int internalCircuitCnt = 0;
            var protects = config.GetComponent<ICzgProtectList>();
            if (protects != null)
                foreach (ICzgProtect item in protects.ProtectEnumeration)
                {
                    if (item.GetType() != typeof(CzgProtect2))
                        continue;
                    var protect = (CzgProtect2)item;
                    foreach (var ic in protect.InternalCircuits)
                    {
                        if (ic.Oscillography)
                            internalCircuitCnt++;
                    }
                }

            header.CountHFPPSignals = header.UseHFrtx
                ? config.LZGConfig.DigitalProcessBlock.ProtectServiceSignals.Count(x => x.LogicBufferNumber == 48 && !x.SignalName.Equals(Melrevio.CZGLib.Properties.Resources.Reserv))
                : 0;

            // This is the second CFG line, with HFPP signals counted as digital; HFPP analog words
            // are not part of these totals.
            cfgWriter.WriteLine((countAnalog + countD + analogCalcChainCount + digitalCalcChainsCount + digitalCalcChainsTotalSize + internalCircuitCnt + header.CountHFPPSignals) + ","
                + (countAnalog + digitalCalcChainsCount + analogCalcChainCount + internalCircuitCnt) + "A," + (countD + digitalCalcChainsTotalSize + header.CountHFPPSignals) + "D");
            int analogId = 0, realChannelIndiksatorAddCount = 0;
            countAnalog = 0;
            StringBuilder buf = new StringBuilder();

            double r = config.LZGConfig.R * config.LZGConfig.C;
            double _2Пп_f_n = 2 * Math.PI * workingFrequency;
            double _2Пп_f_nrc = _2Пп_f_n * r;

            // Запись параметров канала
            //--------------------------
            foreach (var czgChain in analogChains)
            {
                int harmonicKoeff = czgChain.HarmonicForCreatingVector;
                double _2Пп_f_n_nrc_for_input;
                if (harmonicKoeff < 1)
                {
                    harmonicKoeff = 1;
                    _2Пп_f_n_nrc_for_input = _2Пп_f_nrc;
                }
                else
                {
                    _2Пп_f_n_nrc_for_input = _2Пп_f_nrc * harmonicKoeff;
                }

                // The RC factor applies to every chain here, DC inputs included, and the overrides
                // below can still replace it.
                var sensorInputMode = Math.Sqrt(_2Пп_f_n_nrc_for_input * _2Пп_f_n_nrc_for_input + 1);
                if (analogId <= header.CountAnalog)
                {
                    // Запись параметров канала
                    //--------------------------
                    buf.Append(++countAnalog + ",");
                    // Without a control signal name, the line gets the full name followed by the
                    // first two characters of the chain name as the phase field, e.g. "UA_1" gives
                    // "UA". With a control signal name, that name is written and the phase field
                    // is left empty.
                    string controlSignalName = czgChain.ControlSignalName;
                    string identifierName = ((CZGObject)czgChain).Name.Replace(',', '_').Trim();
                    buf.Append(string.IsNullOrEmpty(controlSignalName)
                        ? czgChain.FullName
                              .ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding).Replace(',', ' ')
                          + "," + (identifierName.Length > 2 ? identifierName.Substring(0, 2) : identifierName)
                        : controlSignalName.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding) + ",");
                    // The circuit field is the chain group name, and the unit is V or A.
                    buf.Append("," +
                               czgChain.ChainGroup.Name.Replace(',', '_') +
                               ((czgChain.SensorInputType == SensorInputType.Voltage) ? ",V" : ",A"));
                    double ka;
                    if (!oscDataHasBeenNormalized)
                    {
                        var div = czgChain.SensorOutputValue == 0
                            ? 0
                            : czgChain.SensorInputValue / czgChain.SensorOutputValue;
                        var velue = (czgChain as CzgTelemetryChain)?.VAnalogInput;
                        var sensorOutputValue =
                            czgChain.SensorOutput?.LzgSensorOutput.RCValue != null
                                ? czgChain.SensorOutput.LzgSensorOutput
                                : null;
                        if (velue != null)
                        {
                            div = velue.Max / 160d;
                            sensorInputMode = velue.CoeffSi;
                        }
                        else if (sensorOutputValue != null)
                        {
                            var _2Пп_f_n_nrc_for_output = _2Пп_f_n * sensorOutputValue.RCValue.RCValue * harmonicKoeff;
                            sensorInputMode = Math.Sqrt(_2Пп_f_n_nrc_for_output * _2Пп_f_n_nrc_for_output + 1);
                        }
                        else if (czgChain is CzgCalculatedChain2 calcChain
                            && calcChain.SourceChain is CzgTelemetryChain telemetry)
                        {
                            sensorInputMode = telemetry.VAnalogInput.CoeffSi;
                        }
                        // The formula matches the model builder: 20 · div / 4096 · factor, e.g.
                        // div 100 with factor 1.048 gives ≈ 0.5117.
                        ka = 20d * div / 4096 * sensorInputMode; //a1
                    }
                    else
                    {
                        ka = czgChain.SensorInputType == SensorInputType.Voltage ? 0.01 : 0.001;
                    }

                    // F16 fixes 16 decimals, and the comma replacement keeps a dot on
                    // decimal-comma cultures. The primary value uses F6, the secondary is 1 and
                    // the flag is S.
                    buf.Append("," + ka.ToString("F16").Replace(',', '.'));
                    buf.Append($",0.0,0.0,{min},{max},{czgChain.Transformation.ToString("F6").Replace(',', '.')},1,S");
                    cfgWriter.WriteLine(buf.ToString());

                    buf.Clear();
                    analogId++;
                }
                //End of Расчет коэффициентов аналоговых каналов
                realChannelIndiksatorAddCount += czgChain is CzgRealChain2 ? 1 : 0;
            }
            //End of Запись аналоговых параметров

            //Расчет вычисляемых аналоговых
            string anySymbol = string.IsNullOrEmpty(dn) ? string.Empty : ":" + dn;
            // Calculated analog lines use A = MaxValue / maxValue, primary and secondary 1, and
            // the P flag.
            foreach (var cm in analogCalcChains)
            {
                string name = String.Concat(" ", cm.Name);
                if (!String.IsNullOrWhiteSpace(cm.OscillChannelName))
                {
                    name = String.Concat(name, " ", cm.OscillChannelName, anySymbol);
                }
                name = name.Replace(',', ' ').Replace('.', ' ');
                buf.Append((++countAnalog).ToString() + ",");
                buf.Append(name.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding).Replace(',', '_'));
                buf.Append(",,,");
                buf.Append(cm.MeasuringUnit.LCDName.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding));
                buf.Append("," + (cm.MaxValue / maxValue).ToString().Replace(',', '.'));
                buf.Append($",0.0,0.0,{min},{max},1.0,1,P");
                cfgWriter.WriteLine(buf.ToString());
                buf.Clear();
            }
            //End of  Расчет вычисляемых аналоговых


            //Запись логических параметров

            //Расчет ВАРХ
            foreach (var czgProtect in config.ProtectList)
            {
                // Called-function lines are written here, before the internal circuit lines.
                foreach (var funct in czgProtect.CalledFunctions)
                {
                    if (funct.Oscillography)
                    {
                        buf.Append((++countAnalog).ToString() + ",");
                        buf.Append((string.Format("{0} {1}", czgProtect.Name, funct.ResultName))
                                       .ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding).Replace(',', '_'));
                        buf.Append(",,,");
                        if (funct.OscillographyUnit != null && funct.OscillographyUnit.LCDName != null)
                        {
                            buf.Append(funct.OscillographyUnit.LCDName.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding));
                        }
                        buf.Append("," + (oscDataHasBeenNormalized ? 1 : funct.Max / maxValue)
                            .ToString().Replace(',', '.'));
                        buf.Append($",0.0,0.0,{min},{max},1.0,1,P");

                        cfgWriter.WriteLine(buf.ToString());
                        buf.Clear();
                    }
                }
            }

            // Internal circuits use the same input lookup as the model builder, but the ETAL
            // document is reopened for each circuit and there is no catch, so a failed lookup
            // aborts the conversion.
            int internalCount = 0;
            if (protects != null)
                foreach (ICzgProtect item in protects.ProtectEnumeration)
                {
                    if (item.GetType() != typeof(CzgProtect2))
                        continue;
                    var protect = (CzgProtect2)item;
                    int ii = 0;
                    var vars = new Dictionary<string, double>();
                    foreach (var ic in protect.InternalCircuits)
                    {
                        if (!ic.Oscillography)
                            continue;

                        var varName = ic.Name;
                        string analogSign = String.Empty;
                        double ck = 1;

                        var protectName = protect.LzgProtect.BaseProtectName;
                        var doc = new ETALDocument(((LZGConfig)config.LZGConfig).FileName);
                        var sectionH = doc.GetSection(protectName);
                        if (sectionH == null)
                            break;
                        ii = (int)ExecuteExpression("H" + (ic.Index + 1), protect, sectionH, vars, null) - 1;
                        double ka = protect.Inputs[ii].SensorOutputValue != 0 ? protect.Inputs[ii].SensorInputValue / protect.Inputs[ii].SensorOutputValue : 0;
                        if (oscDataHasBeenNormalized)
                        {
                            ck = ic.Protect?.Inputs[ii].SensorInputType == SensorInputType.Voltage ? 0.01 : 0.001;
                        }
                        else
                        {
                            var lzgSensorOutput = protect.Inputs[ii].Binding.SensorOutput.LzgSensorOutput;
                            if (lzgSensorOutput?.RCValue != null)
                                ck = getKoeffA(lzgSensorOutput.RCValue.RCValue, ka);
                            else
                                ck = getKoeffA(_2pf_nrc, ka);
                        }
                        switch (ic.Protect?.Inputs[ii].SensorInputType)
                        {
                            case SensorInputType.Voltage:
                                analogSign = "V";
                                break;
                            case SensorInputType.Current:
                                analogSign = "A";
                                break;
                        }

                        buf.Append((++countAnalog).ToString() + ",");
                        buf.Append(varName.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding).Replace(',', '_'));
                        buf.Append(",,,");
                        buf.Append(analogSign);
                        buf.Append("," + ck.ToString().Replace(',', '.'));
                        buf.Append($",0.0,0.0,{min},{max},1.0,1,P");
                        cfgWriter.WriteLine(buf.ToString());
                        buf.Clear();
                        internalCount++;
                    }
                }

            //End of Запись параметров канала (Analog)

            countD = 0;
            // Запись параметров канала
            //--------------------------
            foreach (var czgMatrixRow in config.Matrix)
            {
                // дискреты АЦП в комтрейд не выводятся
                if (!czgMatrixRow.Imos.Oscillography || czgMatrixRow.Imos.IsDigitalProtectSignal)
                    continue;
                // The leading character is a comma when analog channels exist and a space
                // otherwise. The following Replace turns a comma into a space as well, so every
                // name starts with a space.
                string name = ((countAnalog > 0) ? "," : " ") + (czgMatrixRow.Imos.OscillographyControlSignalName.Trim() != string.Empty ? czgMatrixRow.Imos.OscillographyControlSignalName : ((CZGObject)czgMatrixRow.Imos).Name);
                name = name.Replace(',', ' ').Replace('.', ' ');
                buf.Append((++countD).ToString() + ",");
                buf.Append(name.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding).Replace(',', '_'));
                buf.Append(",,,0");
                cfgWriter.WriteLine(buf.ToString());
                buf.Clear();
            }
            //End of Запись параметов каналов (Digital)

            var names = config.LZGConfig.DigitalProcessBlock.ProtectServiceSignals.Where(x => x.LogicBufferNumber == 48 && !x.SignalName.Equals(Melrevio.CZGLib.Properties.Resources.Reserv)).Select(x => x.SignalName).ToList();

            if (header.UseHFrtx)
            {
                foreach (var name in names)
                {
                    // HFPP signal lines end in ",,," and leave the state field empty.
                    string str = string.Concat(" ", name.Substring(0, Math.Min(name.Length, 30)));
                    str = str.Replace(',', ' ');
                    buf.Append(string.Concat((++countD), ","));
                    buf.Append(str.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding).Replace(',', '_'));
                    buf.Append(",,,");
                    cfgWriter.WriteLine(buf.ToString());

                    buf.Clear();

                }
            }

            foreach (var cm in digitalCalcChains)
            {
                string name = String.Concat(" ", cm.Name);
                if (cm.OscillChannelName.Trim() != string.Empty)
                {
                    name = String.Concat(name, " ", cm.OscillChannelName, string.IsNullOrEmpty(dn) ? string.Empty : ":" + dn);
                }
                name = name.Replace(',', ' ').Replace('.', ' ');
                buf.Append((++countD).ToString() + ",");
                buf.Append(name.ConvertTerminalEncodingToUnicode(config.Versions.CzgEncoding).Replace(',', '_'));
                buf.Append(",,,0");
                cfgWriter.WriteLine(buf.ToString());
                buf.Clear();
            }
            //End of Запись логических параметров

            //Запись данных из файла-осциллограммы
            int realCalcAnalogSize = ((analogCalcChainCount +
                    internalCircuitCnt) * (header.DoubleFrequencyFlag > 0 ? 2 : 1) +
                    (header.CountAnalog - analogCalcChainCount - internalCircuitCnt)) * analogSize;
            // The header's frequency, when positive, becomes the written sampling rate unless
            // UseHFrtx overrides it at the end.
            int samplingFrequency = header.Frequency > 0
                ? header.Frequency
                : config.Soft.WorkingFrequency.Frequency;

            //кол-во элементов в буфере bufferPos для совместимости с 4.4 и ниже
            int countbp = noChannels ? config.Soft.WorkingFrequency.CountSamples : realCalcAnalogSize / analogSize + header.CountDigital + header.CountDebug + header.CountRxTxData + header.CountCalculatedAnalog + header.CountCalculatedDigital;

            // realCalcAnalogSize is in bytes, so it was divided back by analogSize when counting
            // words; sizeToRead is the record length read each time.
            int sizeToRead = countbp * analogSize;
            byte[] readBuffer = new byte[sizeToRead];

            int offset = (int)filestream.Position;
            int readCount = 1;
            int k1 = 0;
            // Each record becomes two rows when DoubleFrequencyFlag is set.
            int numSamples = (int)(((long)header.DZGOffset - HeaderSize) / sizeToRead);
            if (header.DoubleFrequencyFlag > 0)
            {
                numSamples *= 2;
            }
            // Microseconds per sample come from integer division before conversion to double: 1200
            // Hz gives 833, and each row's timestamp is the rounded running total.
            double sampleInterval = 1000000 / config.Soft.WorkingFrequency.Frequency; //Межвыборочный период в мкс
            double currentTime = 0;
            int calcAnalogOffset = analogCalcChainCount << 1;

            //Записываем данные из файла-осциллограммы в формат HDR
            //n, timestamp, a1, a2, , am, d1, d2, , dm
            for (int i = 0; i < numSamples && readCount > 0; i++, ++k1)
            {
                // Each row starts with the 1-based sample number and the timestamp, padded to
                // width 10.
                buf.Append((i + 1).ToString().PadLeft(10, ' ') + ",");
                string sa = ((int)Math.Round(currentTime)).ToString();
                currentTime += sampleInterval;
                buf.Append(sa.PadLeft(10, ' '));
                bool sampleState = header.DoubleFrequencyFlag > 0 && i % 2 > 0;
                if (!sampleState)
                {
                    readCount = filestream.Read(readBuffer, 0, sizeToRead);

                    offset += readCount;
                }
                if (readCount == sizeToRead)
                {
                    int j = 0;
                    int startIndex = sampleState ? calcAnalogOffset : 0;
                    // Запись аналоговых значений
                    foreach (CzgChain2 czgChain in config.ChainList)
                    {
                        if (czgChain.ChainGroup.ChainType != CzgChainType2.Real || !czgChain.Oscillography)
                            continue;
                        if (j >= header.CountAnalog)
                        {
                            break;
                        }
                        sa = (header.IsBinary32
                            ? Utils.ByteArrayToInt(readBuffer, startIndex)
                            : Utils.ByteArrayToShort(readBuffer, startIndex)).ToString();

                        buf.Append("," + sa.PadLeft(10, ' '));
                        j++;
                        startIndex += analogSize;
                    }

                    // j advances by the number of CzgRealChain2 instances among the oscillographed
                    // chains before the non-real chains are read.
                    j += realChannelIndiksatorAddCount;
                    startIndex = !sampleState && header.DoubleFrequencyFlag <= 0 ? calcAnalogOffset : 0;
                    foreach (CzgChain2 czgChain in config.ChainList)
                    {
                        if (czgChain.ChainGroup.ChainType == CzgChainType2.Real || !czgChain.Oscillography)
                            continue;
                        if (j >= header.CountAnalog)
                        {
                            break;
                        }
                        sa = (header.IsBinary32
                            ? Utils.ByteArrayToInt(readBuffer, startIndex)
                            : Utils.ByteArrayToShort(readBuffer, startIndex)).ToString();

                        buf.Append("," + sa.PadLeft(10, ' '));
                        j++;
                        startIndex += analogSize;
                    }
                    startIndex = (header.CountDigital + header.CountAnalog + header.CountDebug +
                                 header.CountCalculatedAnalog + header.CountRxTxData)
                                 * analogSize;

                    // Calculated analog values are written raw, in the same word positions the
                    // model builder uses.
                    foreach (var czgChannel in analogCalcChains)
                    {
                        sa = (header.IsBinary32
                            ? Utils.ByteArrayToInt(readBuffer, startIndex)
                            : Utils.ByteArrayToShort(readBuffer, startIndex)).ToString();

                        buf.Append("," + sa.PadLeft(10, ' '));
                        startIndex += analogSize;
                    }


                    // The rule for sharing words between internal circuits is the same as in the
                    // model builder.
                    bool withoutRCCalc = header.CountAnalog - analogCalcChainCount > internalCount;
                    int RCTime = header.DoubleFrequencyFlag > 0 ? 2 * analogSize * analogCalcChainCount : analogSize * analogCalcChainCount;
                    int t = 0;
                    if (protects != null)
                        foreach (ICzgProtect item in protects.ProtectEnumeration)
                        {
                            if (item.GetType() != typeof(CzgProtect2))
                                continue;
                            var protect = (CzgProtect2)item;
                            foreach (var ic in protect.InternalCircuits)
                            {
                                if (!ic.Oscillography)
                                    continue;

                                sa = (header.IsBinary32 ? BitConverter.ToInt32(readBuffer, RCTime + t * analogSize) : BitConverter.ToInt16(readBuffer, RCTime + t * analogSize)).ToString();

                                buf.Append("," + sa.PadLeft(10, ' '));
                                startIndex += analogSize;


                                if (!withoutRCCalc)
                                    t++;
                            }
                            if (withoutRCCalc)
                                t++;
                        }

                    // Called-function results are decoded with DSPFuncCalculator and written as
                    // padded integers.
                    int index = 0;
                    startIndex = (header.CountDigital + countD) * analogSize;
                    foreach (CzgProtect2 czgProtect2 in config.ProtectList)
                    {
                        foreach (CzgProtectCalledFunction czgProtectCalledFunction in czgProtect2.CalledFunctions)
                        {
                            if (!czgProtectCalledFunction.Oscillography)
                                continue;

                            if (index >= header.CountDebug)
                                break;

                            var koeff = oscDataHasBeenNormalized ? 1 : czgProtectCalledFunction.Max / maxValue;
                            var val = DSPFuncCalculator.Calculate(czgProtectCalledFunction.TypeIndex, startIndex, readBuffer, koeff);

                            buf.Append("," + ((int)val).ToString().PadLeft(10, ' '));
                            startIndex += (czgProtectCalledFunction.FunctionResultSize) * analogSize;
                            index++;
                        }
                    }

                    // Here the matrix bits are limited to CountDigital · binSize enabled entries.
                    int binSize = header.IsBinary32 ? 32 : 16;
                    int count = header.CountDigital * binSize;
                    int cnt = 0;

                    for (int i1 = 0; i1 < config.Matrix.Count; i1++)
                    {
                        var czgMatrixRow = config.Matrix[i1].Imos;
                        if (!czgMatrixRow.Oscillography || czgMatrixRow.IsDigitalProtectSignal)
                            continue;
                        if (cnt++ >= count)
                            break;
                        int z = i1 / binSize;
                        int y = i1 - z * binSize;
                        int cnt2 = (header.IsBinary32 ? Utils.ByteArrayToInt(readBuffer, (header.CountDigital + z) * analogSize) :
                            Utils.ByteArrayToShort(readBuffer, (header.CountDigital + z) * analogSize));
                        sa = (cnt2 & (1 << y)) != 0
                            ? (", 1")
                            : (", 0");
                        buf.Append(sa);
                    }

                    // Within one DAT row, the HFPP bits, the HFPP byte and the logic calculated
                    // bits are written once per sub-sample pass, so the row carries
                    // analogMultiplicity copies of those columns.
                    int analogMultiplicity = header.UseHFrtx ? (int)config.UpaskDigitalSettings.Frequency / config.Soft.WorkingFrequency.Frequency : 1;
                    for (int multiplicity_i = 0; multiplicity_i < analogMultiplicity; multiplicity_i++)
                    {
                        if (header.UseHFrtx)
                        {
                            int cnt2 = header.CountDigital + (header.CountDebug > 0 ? header.CountDebug : 1) + header.CountRxTxData;
                            for (int i1 = 0; i1 < names.Count; i1++)
                            {
                                if (cnt++ >= cnt2 * binSize)
                                    break;
                                int z0 = i1 + multiplicity_i * names.Count;
                                int z = z0 / binSize;
                                int y = z0 - z * binSize;

                                int cnt3 = (cnt2 + z) * analogSize;
                                int cnt4 = header.IsBinary32 ? Utils.ByteArrayToInt(readBuffer, cnt3) :
                                Utils.ByteArrayToShort(readBuffer, cnt3);
                                sa = (cnt4 & (1 << y)) != 0
                                    ? (", 1")
                                    : (", 0");
                                buf.Append(sa);
                            }
                            int jj = (cnt2 + header.CountDiscHFPPWords) * analogSize;
                            sbyte val = (sbyte)(readBuffer[jj]);
                            buf.Append(", " + ((int)val).ToString().PadLeft(10, ' '));//здесь int для того чтобы сбросить старший бит
                        }
                        cnt = header.CountDigital + header.CountDebug + header.CountRxTxData + header.CountCalculatedAnalog;
                        int cnt2_ = header.CountCalculatedDigital * bitsInAnalog;


                        for (int i1 = 0; i1 < digitalCalcChains.Count; i1++)
                        {
                            if (i1 >= cnt2_)
                                break;
                            int z0 = i1 / bitsInAnalog;
                            int y = i1 - z0 * bitsInAnalog;

                            int cnt3 = (cnt + z0) * analogSize;
                            int cnt4 = header.IsBinary32 ? Utils.ByteArrayToInt(readBuffer, cnt3) :
                                       Utils.ByteArrayToShort(readBuffer, cnt3);
                            sa = (cnt4 & (1 << y)) != 0
                                ? (", 1")
                                : (", 0");
                            buf.Append(sa);
                        }
                    }

                    // The finished row goes to the DAT, and the buffer is cleared for the next
                    // sample.
                    datWriter.WriteLine(buf.ToString());
                    buf.Clear();
                }
                else
                {
                    LogMessage(Resources.OscillogramFileSamplingIsIncorrectOrEmpty);
                    readCount = 0;
                }

                ApplicationDoEvents();

                if (progressupdatehandler != null)
                {
                    progressupdatehandler(null, new ProgressUpdateEventArgs((i / numSamples), Path.GetFileName(filestream.Name)));
                }

                ProgressBarSetProgress((i * 100) / numSamples);

                StatusLabelSetStatusText(Resources.CtrdConvertProgress + filestream.Name);
            }

            var language = config.CzgVersion >= "4.5.0.7" ? config.Soft.BaseFrequency : "50";
            cfgWriter.WriteLine(language);              // Базовая частота
            cfgWriter.WriteLine("1");                   // Количество частот дискретизации
            cfgWriter.WriteLine("{0:D},{1:D}", header.UseHFrtx ? config.UpaskDigitalSettings.Frequency : samplingFrequency, Math.Max(k1, 1));

            DateTime dt;
            // The start time is the trigger time minus the pre-trigger records converted to 100 ns
            // ticks, and the millisecond digits are padded as in CreateComtrade.
            dt = GetOscillTime(header.OscillStartTime, header.Version)
                .Subtract(new TimeSpan((long)(header.CountPredRecord * 1.0 / config.Soft.WorkingFrequency.Frequency * 1e7)));
            int dtmsl = dt.Millisecond;
            string dtmsls = dtmsl.ToString();
            buf.Append(dt.ToString(@"dd\/MM\/yyyy,HH:mm:ss."));
            dtmsls = dtmsls.PadLeft(3, '0');
            buf.Append(dtmsls.PadRight(6, '0'));
            cfgWriter.WriteLine(buf.ToString());
            buf.Clear();

            //дата время пуска
            dt = GetOscillTime(header.OscillStartTime, header.Version);
            dtmsl = dt.Millisecond;
            buf.Append(dt.ToString(@"dd\/MM\/yyyy,HH:mm:ss."));
            dtmsls = dtmsl.ToString();
            dtmsls = dtmsls.PadLeft(3, '0');
            buf.Append(dtmsls.PadRight(6, '0'));
            cfgWriter.WriteLine(buf.ToString());
            cfgWriter.WriteLine("ASCII");
            cfgWriter.WriteLine("1");
            buf.Clear();
            // The offset is written as sign, two-digit hours, "h" and two-digit minutes, listed
            // for both recording and local time: 3 h 0 min gives "+03h00" and −2 h gives "-02h00".
            // The quality code follows in hexadecimal, with a leap-second field of 0.
            if (header.CfgVersion >= "2.0.0.4")
            {
                var timeOffsetHours = config.Soft.SoftTimeSyncSettings.TimeCorrection.Hours;
                int timeOffsetMinutes = config.Soft.SoftTimeSyncSettings.TimeCorrection.Minutes;
                string sign = timeOffsetHours >= 0 ? "+" : "";
                var s = $"{sign}{timeOffsetHours:00}h{timeOffsetMinutes:00}";
                cfgWriter.WriteLine("{0}, {1}", s, s);
                cfgWriter.WriteLine("{0:X}, {1}", header.QualityTime, 0);
            }
            ProgressBarSetVisible(false);
            StatusLabelSetStatusText(string.Empty);
        }

        private static DateTime GetOscillTime(long timedata, string version)
        {
            if ((CZGVersion)version.Trim() >= new CZGVersion(2, 0, 0, 1))
            {
                return new DateTime(timedata);
            }
            return DspHelper.SamplesDsp2Time(timedata, 0, 1200);
        }

        /// <summary>
        /// Рассчитывает смещение нуля (нулевую девиацию) каждого из аналоговых каналов.
        /// </summary>
        /// <param name="fileName">Имя файла.</param>
        /// <param name="samplesCount">Количество отсчетов (которые следует взять из файла). Если samplesCount = -1, то берется весь файл.</param>
        /// <param name="zeroOffsets">Результат вычислений.</param>
        /// <returns>True в случае успешного выполнения, false - не успешного.</returns>
        public static bool CalcZeroOffset(string fileName, int samplesCount, ref List<int> zeroOffsets)
        {
            List<int> channelIndexes = new List<int>();
            List<int> channelIsFreq = new List<int>();
            List<List<int>> signalSamples;
            // Any exception during extraction, including a missing section, yields false and
            // leaves zeroOffsets untouched.
            try
            {
                //Получаем все отсчеты
                signalSamples = ExtractAnalogueSamples(fileName, ref channelIndexes, ref channelIsFreq, samplesCount);
            }
            catch (Exception)
            {
                return false;
            }

            //Считаем среднее арифметическое и округляем его
            if (signalSamples.Count > 0)
            {
                zeroOffsets.Clear();
                // Each non-empty channel's mean is rounded with Math.Round's default to-even rule:
                // 3, 4, 4, 5 gives 4, and a mean of 2.5 gives 2. Empty lists are skipped, so
                // positions can shift relative to channels.
                zeroOffsets.AddRange(from list in signalSamples
                                     where list.Count > 0
                                     select new { list, sum = list.Sum() }
                                     into c
                                     select (int)Math.Round(1.0 * c.sum / (1.0 * c.list.Count)));
            }

            // True is also returned when no samples were found, in which case zeroOffsets is
            // unchanged.
            return true;
        }

        /// <summary>
        /// Расчитывает коэффициент аналогового канала по осциллограмме
        /// </summary>
        /// <param name="fileName">Имя файла-осциллограммы</param>
        /// <param name="indexOfChain">Индекс аналоговой цепи</param>
        /// <param name="workingFrequency">Рабочая частота</param>
        /// <param name="rcValue"></param>
        /// <returns></returns>
        public static double CalcCoeffByOscill(string fileName, int indexOfChain, int workingFrequency, LzgSensorOutputRCValue rcValue)
        {
            List<int> channelIndexes = new List<int>();
            List<int> channelIsFreq = new List<int>();
            List<List<int>> signalSamples = ExtractAnalogueSamples(fileName, ref channelIndexes, ref channelIsFreq, -1);
            if (signalSamples.Count > 0)
            {
                // channelIndexes maps a chain Index to the position of its sample list. A chain
                // missing from the list, or one with zero filter frequency, returns 0; exceptions
                // from extraction propagate.
                int channelIndex = channelIndexes.IndexOf(indexOfChain);
                if (channelIndex >= 0 && signalSamples.Count > channelIndex && channelIsFreq[channelIndex] != 0)
                {
                    // Furie is fed every sample of that channel along with its filter frequency
                    // and the working frequency; 0.00033 is used as the RC value when none is
                    // given.
                    Furie furie = new Furie(channelIsFreq[channelIndex], workingFrequency);
                    foreach (int sample in signalSamples[channelIndex])
                    {
                        furie.AddSample(sample);
                    }
                    return furie.CalculateAmp(rcValue != null ? rcValue.RCValue : 0.00033);
                }
            }
            return 0;
        }

        /// <summary>
        /// Рассчитывает напряжение на указанных каналах осциллограммы
        /// </summary>
        /// <param name="fileName">Имя файла</param>
        /// <param name="indexesOfChains">Индексы каналов</param>
        /// <returns>Напряжения</returns>
        public static List<double> CalcDCCoeffsByOscill(string fileName, List<int> indexesOfChains)
        {
            // Uses the same extraction as CalcCoeffByOscill and works on every sample of each
            // requested channel.
            List<int> channelIndexes = new List<int>();
            List<int> channelIsFreq = new List<int>();
            List<List<int>> signalsSamples = ExtractAnalogueSamples(fileName, ref channelIndexes, ref channelIsFreq, -1);
            List<double> dcVoltages = new List<double>();
            if (signalsSamples.Count > 0)
            {
                foreach (var indexOfChain in indexesOfChains)
                {
                    int channelIndex = channelIndexes.IndexOf(indexOfChain);
                    //Если индекс существует и не превышает необходимое значение
                    if (channelIndex >= 0 && signalsSamples.Count > channelIndex)
                    {
                        //Берем среднее арифметическое всех значений
                        double qVsMaxValue = 1.0 * signalsSamples[channelIndex].Sum() / signalsSamples[channelIndex].Count;
                        //Вычисляем количество вольт
                        double qVsVoltage = 0.0048828125 * qVsMaxValue;

                        // Each value is the mean times 20/4096, so a mean of 2048 counts gives
                        // 10.0. Unknown indices are skipped, so the result can be shorter than
                        // indexesOfChains.
                        dcVoltages.Add(qVsVoltage);
                    }
                }
            }
            return dcVoltages;
        }

        /// <summary>
        /// Вытаскивает все аналоговые составляющие
        /// </summary>
        /// <param name="fileName">Имя файла-осциллограммы</param>
        /// <param name="channelIndexes">Отсылочный индекс канала</param>
        /// <param name="channelIsFreq">Флаг на аналоговость сигнала</param>
        /// <param name="samplesCount">Число значений для загрузки</param>
        /// <returns></returns>
        public static List<List<int>> ExtractAnalogueSamples(string fileName, ref List<int> channelIndexes, ref List<int> channelIsFreq, int samplesCount)
        {
            List<List<int>> analogueSamples = new List<List<int>>();
            byte[] header = new byte[HeaderSize];
            string directoryName = Path.GetDirectoryName(fileName);
            // Sections are extracted into a ConfFiles folder beside the oscillogram, created if
            // missing. The finally block deletes the temporary files but keeps the folder.
            string confFilesDirName = Path.Combine(directoryName, "ConfFiles");
            if (!Directory.Exists(confFilesDirName))
            {
                Directory.CreateDirectory(confFilesDirName);
            }
            string oscillogramConvertFilename = Path.Combine(confFilesDirName, Path.GetFileNameWithoutExtension(fileName));
            string dzgOscillogrammConvertFileName = oscillogramConvertFilename + Features.DzgFileExtension;
            string czgOscillogrammConvertFileName = oscillogramConvertFilename + Features.CzgFileExtension;
            string lzgOscillogrammConvertFileName = oscillogramConvertFilename + ".lzg";
            
            OscConfigFile exportedConfFiles;
            OHeader oscHeader;
            long cfgStartPos;
            using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                exportedConfFiles = OscConfigFile.None;
                fileStream.Read(header, 0, HeaderSize);
                oscHeader = new OHeader(header);
                cfgStartPos = fileStream.Position;

                if (ExtractFile(fileStream, lzgOscillogrammConvertFileName, oscHeader.LZGOffset,
                    fileStream.Length - oscHeader.LZGOffset - 32, header))
                {
                    exportedConfFiles |= OscConfigFile.Lzg;
                }
                if (ExtractFile(fileStream, czgOscillogrammConvertFileName, oscHeader.CZGOffset,
                    oscHeader.LZGOffset - oscHeader.CZGOffset - 32u, header))
                {
                    exportedConfFiles |= OscConfigFile.Czg;
                }
                if (ExtractFile(fileStream, dzgOscillogrammConvertFileName, oscHeader.DZGOffset,
                    oscHeader.CZGOffset - oscHeader.DZGOffset - 32u, header))
                {
                    exportedConfFiles |= OscConfigFile.Dzg;
                }
                if ((exportedConfFiles & OscConfigFile.Czg) != OscConfigFile.Czg)
                {
                    throw new FileNotFoundException(Resources.CfgFileNull + Features.AllCzgFilter);
                }
                if ((exportedConfFiles & OscConfigFile.Lzg) != OscConfigFile.Lzg)
                {
                    throw new FileNotFoundException(Resources.CfgFileNull + Features.AllLzgFilter);
                }

                fileStream.Position = cfgStartPos;
                // CzgConfig2 is used for every version, and Load receives true for its last
                // argument.
                var config = new CzgConfig2();
                try
                {
                    ((CzgConfigBase)config).Load(lzgOscillogrammConvertFileName, czgOscillogrammConvertFileName, true);
                    // With no analog or digital channels in the header, empty lists are returned.
                    int totalChannels = oscHeader.CountAnalog + oscHeader.CountDigital;

                    if (totalChannels > 0)
                    {
                        int cnttemp = 1;
                        analogueSamples.Clear();
                        channelIndexes.Clear();
                        channelIsFreq.Clear();
                        //Определяем количество аналоговых каналов
                        int j = 0;
                        // j counts the oscillographed real chains. For each CzgRealChain2 its
                        // filter frequency is recorded, and each chain's Index goes into
                        // channelIndexes in the same order as the sample lists.
                        foreach (var czgChain2 in config.ChainList.Where(c => c.Oscillography && c.ChainGroup.ChainType == CzgChainType2.Real))
                        {
                            CzgRealChain2 czgRealChain2 = czgChain2 as CzgRealChain2;
                            if (czgRealChain2 != null)
                            {
                                //Определяем скорость работы
                                channelIsFreq.Add(czgRealChain2.SensorOutput.LzgSensorOutput.Parameters.FilterFrequency);
                            }
                            //Добавляем индекс канала
                            channelIndexes.Add(czgChain2.Index);
                            j++;
                        }
                        // Example: 4 real chains, CountAnalog 6 and the flag set give 4 · 2 + 2 =
                        // 10 analog slots.
                        int countAllAnalogs = j * (oscHeader.DoubleFrequencyFlag > 0 ? 2 : 1) + (oscHeader.CountAnalog - j); //Количество всех аналоговых каналов: рассчитаных + ЦЗ, рассчитаных должно быть в два раза больше
                        int allSize = countAllAnalogs + oscHeader.CountDigital + oscHeader.CountDebug + oscHeader.CountCalculatedAnalog + oscHeader.CountCalculatedDigital;
                        // Words are always two bytes here, because this reader does not consult
                        // IsBinary32.
                        int size_buf = allSize << 1;

                        //Memory buffer
                        byte[] readBuffer = new byte[size_buf];

                        //Считаем количество секторов
                        uint numSample = (uint)(((long)oscHeader.DZGOffset - HeaderSize) / size_buf);
                        //Если у нас 2.5.2
                        if (oscHeader.DoubleFrequencyFlag > 0)
                        {
                            numSample = numSample * 2;
                        }
                        //Если количество порций мы хочет ограничить
                        if (samplesCount > 0)
                        {
                            // A samplesCount above zero caps the number of samples; −1 or 0 reads
                            // them all.
                            numSample = (uint)Math.Min(samplesCount, numSample);
                        }

                        uint n = 0;
                        for (; n < numSample && cnttemp > 0; n++)
                        {
                            //Если это 2.5.2, то каждую нечетную порцию не читаем
                            bool haveToSkip = oscHeader.DoubleFrequencyFlag > 0 && n % 2 > 0;
                            //Загружаем порцию
                            if (!haveToSkip)
                            {
                                cnttemp = fileStream.Read(readBuffer, 0, size_buf);
                            }
                            if (cnttemp == size_buf)
                            {
                                int k = 0;
                                int realChannelsSize = j << 1;
                                // On the second half of a doubled record, real-chain values are
                                // read j · 2 bytes further in.
                                int shift = haveToSkip ? realChannelsSize : 0;
                                foreach (var czgChain in config.ChainList)
                                {
                                    if (czgChain.ChainGroup.ChainType != CzgChainType2.Real || !czgChain.Oscillography)
                                        continue;
                                    if (k >= oscHeader.CountAnalog)
                                    {
                                        break;
                                    }
                                    if (!(analogueSamples.Count > k))
                                    {
                                        analogueSamples.Add(new List<int>());
                                    }
                                    // Sample lists are created on demand, one per position k, and
                                    // each pass appends one value to each.
                                    analogueSamples[k].Add(Utils.ByteArrayToShort(readBuffer, (k << 1) + shift));
                                    k++;
                                }
                                // Real chains with calculated-value oscillography follow the real
                                // chains in the record and get their own sample lists.
                                foreach (var czgChain in config.ChainList)
                                {
                                    if (czgChain.ChainGroup.ChainType != CzgChainType2.Real || !((CzgRealChain2)czgChain).CalculatedValueOscillography)
                                        continue;
                                    if (k >= oscHeader.CountAnalog)
                                    {
                                        break;
                                    }
                                    if (!(analogueSamples.Count > k))
                                    {
                                        analogueSamples.Add(new List<int>());
                                    }
                                    analogueSamples[k].Add(BitConverter.ToInt16(readBuffer, (k << 1) + shift));
                                    k++;
                                }
                                // Non-real chains are shifted by j · 2 bytes in doubled mode, on
                                // both halves of the record.
                                shift = haveToSkip || oscHeader.DoubleFrequencyFlag > 0 ? realChannelsSize : 0;
                                foreach (var czgChain in config.ChainList)
                                {
                                    if (czgChain.ChainGroup.ChainType == CzgChainType2.Real || !czgChain.Oscillography)
                                        continue;
                                    if (k >= oscHeader.CountAnalog)
                                    {
                                        break;
                                    }
                                    if (!(analogueSamples.Count > k))
                                    {
                                        analogueSamples.Add(new List<int>());
                                    }
                                    analogueSamples[k].Add(BitConverter.ToInt16(readBuffer, (k << 1) + shift));
                                    k++;
                                }
                            }
                            else
                            {
                                LogMessage(Resources.OscillogramFileSamplingIsIncorrectOrEmpty);
                                cnttemp = 0;
                            }

                            ApplicationDoEvents();
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Failures are logged and rethrown; the finally block still deletes the
                    // extracted files and disposes the configuration.
                    OscillConverter.LogMessage(Resources.ErrorCalculatingCoefficientsByOscillogram, exc);
                    throw;
                }
                finally
                {
                    if (File.Exists(lzgOscillogrammConvertFileName))
                    {
                        File.Delete(lzgOscillogrammConvertFileName);
                    }
                    if (File.Exists(czgOscillogrammConvertFileName))
                    {
                        File.Delete(czgOscillogrammConvertFileName);
                    }
                    if (File.Exists(dzgOscillogrammConvertFileName))
                    {
                        File.Delete(dzgOscillogrammConvertFileName);
                    }
                    ((CzgConfigBase)config).Dispose();
                }
            }
            return analogueSamples;
        }
        #endregion

        /// <summary>
        /// Resolves an ETAL expression to a number for a protection. Numeric text parses directly;
        /// otherwise the last letter-digit token decides: vU&lt;n&gt; reads setting n, C&lt;n&gt;
        /// is n itself, and H&lt;n&gt; follows record H&lt;n&gt; in the section. Results are cached
        /// in vars, and usedSubSections keeps an expression from being evaluated twice in one chain
        /// of calls.
        /// </summary>
        public static double ExecuteExpression(string expression, CzgProtect2 protect, ETALSection section,
            Dictionary<string, double> vars,
            SortedSet<string> usedSubSections = null)
        {
            var regex = new Regex(
                @"(?<prefix>.*)?(?<subSection>[UCHBSDGOIV])(?<number>\d+).*");
            double result = -1;
            if (Utils.TryParseDouble(expression, out result))
                return result;
            Match match = regex.Match(expression);
            if (match.Success)
            {
                string subSection = match.Groups["subSection"].Value;
                int value = int.Parse(match.Groups["number"].Value);
                // Cached values are returned before the recursion guard is consulted.
                if (vars.ContainsKey(expression))
                    return vars[expression];
                if (usedSubSections == null)
                    usedSubSections = new SortedSet<string>();
                // An expression already on the current evaluation path returns −1, which ends a
                // cycle such as H1 referring back to H1.
                if (usedSubSections.Contains(expression))
                    return -1;
                usedSubSections.Add(expression);
                switch (subSection)
                {
                    case "U":
                        switch (match.Groups["prefix"].Value)
                        {
                            // Only the "v" prefix is handled for U. The setting value is cached in
                            // full but returned truncated to int.
                            case "v":
                                if (!vars.ContainsKey(expression))
                                    vars.Add(expression, protect.Settings[value].Value);
                                return (int)protect.Settings[value].Value;
                            default:
                                break;
                        }
                        break;
                    // C<n> evaluates to n, so "C5" gives 5.
                    case "C":
                        result = value;
                        if (!vars.ContainsKey(expression))
                            vars.Add(expression, result);
                        break;
                    case "H":
                        var record = section.GetRecord(subSection + value);
                        // A missing H record throws; the model CreateComtrade2 catches this and
                        // sets the multiplier to 0.
                        if (record == null)
                            throw new NullReferenceException("record");
                        // Parameter 3 selects how the record resolves: type 2 picks an input,
                        // types 1, 3 and 4 evaluate parameter 9, and any other type leaves result
                        // unchanged.
                        switch (int.Parse(record.Parameters[3]))
                        {
                            case 2:
                                var countRelayErr = int.Parse(record.Parameters[9]);
                                // With parameter 9 below 4 or at least 9, the answer is parameter
                                // 10 evaluated. Otherwise every second parameter from 12 up to 12
                                // + listCount is a candidate input number.
                                if (countRelayErr < 4 || countRelayErr >= 9)
                                {
                                    result = ExecuteExpression(record.Parameters[10], protect, section, vars, usedSubSections);
                                    if (!vars.ContainsKey(record.Parameters[10]))
                                        vars.Add(record.Parameters[10], result);
                                }
                                else
                                {
                                    double k = int.Parse(record.Parameters[10]);
                                    var listCount = (int)ExecuteExpression(record.Parameters[11], protect, section, vars, usedSubSections);
                                    if (!vars.ContainsKey(record.Parameters[11]))
                                        vars.Add(record.Parameters[11], listCount);
                                    int result2 = 0;
                                    // result2 starts at input 0 and is replaced by each candidate
                                    // whose output-to-input ratio is smaller, so the input with
                                    // the largest input-to-output ratio wins. Example: ratios 0.01
                                    // for input 0 and 0.005 for input 2 select input 2.
                                    for (int i = 12; i < listCount + 12; i += 2)
                                    {
                                        var next = (int)ExecuteExpression(record.Parameters[i], protect, section, vars, usedSubSections);
                                        if (next != result2)
                                        {
                                            var a = protect.Inputs[next].SensorOutputValue / protect.Inputs[next].SensorInputValue * Math.Sqrt(2);
                                            var b = protect.Inputs[result2].SensorOutputValue / protect.Inputs[result2].SensorInputValue * Math.Sqrt(2);
                                            if (a < b)
                                                result2 = next;
                                        }
                                    }
                                    if (!vars.ContainsKey(expression))
                                        vars.Add(expression, result2);
                                    result = result2;
                                }
                                break;
                            case 1://sub 
                            case 3://sum
                            case 4:
                                result = ExecuteExpression(record.Parameters[9], protect, section, vars, usedSubSections);
                                break;
                            default: break;

                        }
                        break;
                    default: break;
                }
            }
            // Unmatched text, U without the "v" prefix and the other letters return result as it
            // stood after Utils.TryParseDouble.
            return result;
        }

        /// <summary>
        /// This is the same formula as koeffA in CreateComtrade2 with harmonic 1 and a default
        /// frequency of 50: sqrt((2·π·freq·rc)² + 1) · 20 · w / 4096. Example: rc 0.001 and w 100
        /// give ≈ 1.048 · 0.4883 ≈ 0.5117.
        /// </summary>
        private static double getKoeffA(double rc, double w, double freq = 50)
        {
            double maxU = 2.0 * Math.PI * rc * freq;
            return Math.Sqrt(maxU * maxU + 1) * 20.0 * w / 4096;
        }
    }
}
