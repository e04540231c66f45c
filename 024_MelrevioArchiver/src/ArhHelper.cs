/*
 * Runs an external archive tool's commands through the native ExecuteCommand entry point and
 * unpacks archives with it. SendCommandLine rejects command lines with disallowed characters, then
 * SendCommandLineWindows switches the process working directory, XORs the ASCII characters of the
 * line with Crypt, calls the native code under a lock and restores the directory. The native
 * return code is mapped to a resource message. UnPack and UnPackOscillogramm build extraction
 * commands, extract into a folder next to the archive, copy or move the results and delete any
 * temporary folder before reporting failures as ArhException.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using NLog;

namespace Melrevio.Archiver
{
    public static class ArhHelper
    {
        /// <summary>
        /// Folder name under the application base directory that ToolsDir points to; it is a public
        /// mutable field, so changing it changes ToolsDir.
        /// </summary>
        public static string ToolsDirName = "Tools";
        static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Native cdecl entry point; its int result is the code that GetArhReturnCodeDescription
        /// turns into text.
        /// </summary>
        [DllImport("ArhLib64.dll", EntryPoint = "ExecuteCommand", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ExecuteCommand(int len, string wideString);

        // The same line as the bytes the string above is marshalled to (ANSI code page), but whole:
        // Mono's marshalling ends a string at a character that Crypt has turned into 0.
        [DllImport("ArhLib64.dll", EntryPoint = "ExecuteCommand", CallingConvention = CallingConvention.Cdecl)]
        private static extern int ExecuteCommand(int len, byte[] line);

        /// <summary>
        /// Serialises the native calls and the change of Environment.CurrentDirectory, which is
        /// shared by the whole process, so concurrent callers cannot see each other's working
        /// directory.
        /// </summary>
        static readonly object LockObj = new object();

        /// <summary>
        /// Lets the catch in the callee see AccessViolationException from native code on .NET
        /// Framework. Validation happens before any native call, so a bad character throws
        /// ArhException and leaves errorMessage unset.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int SendCommandLine(string comLine, out string errorMessage, string workDirectory = "")
        {
            string incorrect;
            if (!CheckFilePathCorrectSymbols(comLine, out incorrect))
                throw new ArhException(string.Format(Properties.Resources.IncorrectSymbolsInFilePath, incorrect));

            int code = -1;
            code = SendCommandLineWindows(comLine, workDirectory);
            // errorMessage is always filled from the code, including -1 when the native call
            // threw.
            errorMessage = GetArhReturnCodeDescription(code);

            return code;
        }

        [HandleProcessCorruptedStateExceptions]
        private static int SendCommandLineWindows(string comLine, string workDirectory = "")
        {
            int code = -1;
            // The directory change, the native call and the restore all run inside one lock so the
            // tool resolves relative names in the command against workDirectory.
            lock (LockObj)
            {
                // Saved before any change so finally can put it back; with an empty workDirectory
                // nothing is changed or restored.
                var tempDirectory = Environment.CurrentDirectory;
                try
                {
                    if (!string.IsNullOrEmpty(workDirectory))
                        Environment.CurrentDirectory = workDirectory;

                    string a = Crypt(comLine);
                    // The length passed is the character count of the XORed string, not the byte
                    // count.
                    code = ExecuteCommand(a.Length, System.Text.Encoding.Default.GetBytes(a + "\0"));
                }
                catch (AccessViolationException x)
                {
                    code = 0;  // Просто более вложенный код возвращал и всё
                    Log.Info(x.Message);
                }
                catch (Exception exc)
                {
                    // Any other exception leaves code at -1, which GetArhReturnCodeDescription
                    // reports as undefined.
                    Log.Info(exc.Message);
                }
                finally
                {
                    if (!string.IsNullOrEmpty(workDirectory))
                        Environment.CurrentDirectory = tempDirectory;
                }
            }
            return code;
        }

        /// <summary>
        /// Returns false with the first rejected character, true with an empty string when every
        /// character passes.
        /// </summary>
        public static bool CheckFilePathCorrectSymbols(string path, out string incorrect)
        {
            int[] badIndexes = { 1037, 1104, 1117 };
            int[] specialIndexes = {152, 160, 164, 166, 167, 169, 171, 172, 173, 174, 176, 177, 181, 182, 183, 187, 1168, 1169, 8211, 8212, 8216, 8217, 8218, 8220, 8221, 8222, 8224, 8225, 8226, 8230, 8240, 8249, 8250, 8364, 8470, 8482 }; 

            foreach (var c in path)
            {
                // Rejects characters 128–1024 and 1120 and above unless listed in specialIndexes,
                // plus the three in badIndexes. Below 128 everything passes, and 1025–1119 passes
                // except 1037, 1104 and 1117. Example: 'A' (65) passes, 200 fails, 160 passes as
                // it is listed, 1037 fails.
                if (((c >= 128 && c <= 1024) && (!specialIndexes.Contains(c))) || (c >= 1120 && (!specialIndexes.Contains(c))) || badIndexes.Contains(c))
                {
                    incorrect = c.ToString();
                    return false;
                }
            }

            incorrect = string.Empty;
            return true;
        }

        /// <summary>
        /// XORs each character below 128 with the pattern character at the same index modulo the
        /// pattern length; other characters are copied unchanged. The result length always equals
        /// the input length.
        /// </summary>
        private static string Crypt(string msg)
        {
            const string pattern = "b6RZtyGP7VU6bKbUPhxpKwqyZcpFilcJgeFyYd1ODVBAAHScIXyEtMchQDGt8OaouzOYE7fldDE3ASj2vRTczVxinieoqbX1u4WBFqPAwP5GatOX3uxzsgYAwlEpREkxA5GsX7Ln0tAA99H2Fpgvws3KRCJSkwNkLBNK8kOv31eVBSpGnfsupMheispTjLFPBkpAn07ZL9WP6OXkl56z4gthjeQFkQamD1ne5zR8LVjv5cHq05qP0IlugTLRSZ6wZDyxSD8Jh9VtiScxCgtH09BtEAdn5LC0zn7rcYDhrt4gVKgUaolHf8wYG0VEEpEoxqbCjnJVL620gXvrZkPlPflb0UOaO6oxk6HkQR2HJ4w9ZnhZ4e38oUr5kEIIN5eBAkKLE13P2gzqT4s8P0jmLyEDj0iMRQGUli5uZhv9jt7QiYqd0Ofrl10ppJx03rsI4LdVxW3ORaAksflaHNLGIdv9eKTMqcAv8mSERuRlgiveqAF";
            var r = msg;
            string s = string.Empty;
            for (int i = 0; i < r.Length; i++)
                s += ((short)r[i] < 128) ? (char)(r[i] ^ pattern[i % pattern.Length]) : r[i];
            return s;
        }

        public static string ToolsDir
        {
            get
            {
                // The trailing separator makes the result a directory path ending in a separator.
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                                    ToolsDirName + Path.DirectorySeparatorChar);
            }
        }

        /// <summary>
        /// Index 34 holds the undefined message, so codes 0–33 get their own text while -1, 34 and
        /// anything above get UndefinedCodeErrorMsg. Example: 5 gives ArhMsgCode5, 40 gives the
        /// undefined text.
        /// </summary>
        public static string GetArhReturnCodeDescription(int code)
        {
            string[] descriptions = {Properties.Resources.ArhMsgCode0, Properties.Resources.ArhMsgCode1, Properties.Resources.ArhMsgCode2,
                                    Properties.Resources.ArhMsgCode3, Properties.Resources.ArhMsgCode4, Properties.Resources.ArhMsgCode5,
                                    Properties.Resources.ArhMsgCode6, Properties.Resources.ArhMsgCode7, Properties.Resources.ArhMsgCode8,
                                    Properties.Resources.ArhMsgCode9, Properties.Resources.ArhMsgCode10, Properties.Resources.ArhMsgCode11,
                                    Properties.Resources.ArhMsgCode12, Properties.Resources.ArhMsgCode13, Properties.Resources.ArhMsgCode14,
                                    Properties.Resources.ArhMsgCode15, Properties.Resources.ArhMsgCode16, Properties.Resources.ArhMsgCode17,
                                    Properties.Resources.ArhMsgCode18, Properties.Resources.ArhMsgCode19, Properties.Resources.ArhMsgCode20,
                                    Properties.Resources.ArhMsgCode21, Properties.Resources.ArhMsgCode22, Properties.Resources.ArhMsgCode23,
                                    Properties.Resources.ArhMsgCode24, Properties.Resources.ArhMsgCode25, Properties.Resources.ArhMsgCode26,
                                    Properties.Resources.ArhMsgCode27, Properties.Resources.ArhMsgCode28, Properties.Resources.ArhMsgCode29,
                                    Properties.Resources.ArhMsgCode30, Properties.Resources.ArhMsgCode31, Properties.Resources.ArhMsgCode32,
                                    Properties.Resources.ArhMsgCode33, Properties.Resources.UndefinedCodeErrorMsg
                                   };

            return code == -1 || code >= descriptions.Length ? Properties.Resources.UndefinedCodeErrorMsg : descriptions[code];
        }

        public static void UnPack(string archiveFile, string folder, string password)
        {
            var noTempDir = string.IsNullOrEmpty(folder);
            var errMsg = string.Empty;
            // Without a given folder the archive name without extension is used as a temporary
            // folder, created in the archive's folder, where extraction and search also take place.
            var tempDir = noTempDir ? Path.GetFileNameWithoutExtension(archiveFile) : folder;
            // Both the folder and the command use names relative to the archive's folder, which
            // SendCommandLine makes the working directory.
            var tempDirPath = Path.Combine(Path.GetDirectoryName(archiveFile), tempDir);
            if (!Directory.Exists(tempDirPath))
                Directory.CreateDirectory(tempDirPath);
            // -n, -xt and -p as described in UnPackOscillogramm; the password is appended
            // unquoted.
            var com = string.Format("-n \"{0}\" -xt \"{1}\" -p {2} ", Path.GetFileName(archiveFile), tempDir,
                                    password);
            try
            {
                string err;
                int code = SendCommandLine(com, out err, Path.GetDirectoryName(archiveFile));
                if (code == 0)
                {
                    //ищем файлы
                    var files = Directory.GetFiles(Path.Combine(Path.GetDirectoryName(archiveFile), tempDir), "*.*");
                    // Only in the temporary-folder case are the extracted top-level files copied
                    // beside the archive, overwriting existing ones; with a given folder they stay
                    // there.
                    if (noTempDir)
                        foreach (string fileName in files)
                            if (File.Exists(fileName))
                                File.Copy(fileName, Path.Combine(Path.GetDirectoryName(archiveFile), Path.GetFileName(fileName)), true);
                }
                else
                    errMsg = err;

            }
            catch (Exception ex)
            {
                // Failures are collected rather than thrown here, so the finally block can delete
                // the temporary folder first and then raise one ArhException.
                errMsg = string.Format(Properties.Resources.UnPackErrorMessage, ex.Message);
            }
            finally
            {
                // A caller-supplied folder is never deleted, only the temporary one.
                if (noTempDir && Directory.Exists(tempDirPath))
                    Directory.Delete(tempDirPath, true);
                if (errMsg != string.Empty)
                    throw new ArhException(errMsg);
            }
        }

        /// <summary>
        /// Распаковывает амплитудный файл и возвращает путь к нему
        /// </summary>
        /// <param name="archiveFile">Путь к файлу осциллограммы (*.о4 или *.О4)</param>
        /// <param name="folder"></param>
        /// <returns>Путь к распакованному файлу осциллограммы (*.О4)</returns>
        public static string UnPackOscillogramm(string archiveFile, string folder = null)
        {
            // Lower-cases the extension and replaces ".a" with ".o", e.g. "rec.A4" becomes
            // "rec.o4"; an extension without ".a" is only lower-cased.
            var oscillFile = Path.ChangeExtension(archiveFile, Path.GetExtension(archiveFile).ToLower().Replace(".a", ".o"));
            var noTempDir = string.IsNullOrEmpty(folder);
            var errMsg = string.Empty;
            var arhFogderName = Path.GetDirectoryName(archiveFile);
            // A new Guid is added so each call gets its own temporary folder and deleting it
            // cannot remove another call's files.
            var tempDirName = noTempDir ? Path.GetFileNameWithoutExtension(archiveFile) + Guid.NewGuid() : folder;
            var tempDirPath = Path.Combine(arhFogderName, tempDirName);
            var oscillFileName = Path.GetFileName(oscillFile);
            var candidate4OscillFile = Path.Combine(tempDirPath, oscillFileName);

            // When the paths are too long, nothing is extracted and the expected oscillogram path
            // is returned after logging.
            if (candidate4OscillFile.Length > MaxPathLength || tempDirPath.Length > MaxDirectoryLength)
            {
                Log.Info(Properties.Resources.ExplorerDirPathTooLong, candidate4OscillFile);
                return oscillFile;
            }

            try
            {
                if (!Directory.Exists(tempDirPath))
                    Directory.CreateDirectory(tempDirPath);
                //-n - не выводить подтверждений на консоль
                //-xt - извлечение в определенный каталог
                //-p - пароль
                var com = string.Format("-n \"{0}\" -xt \"{1}\" -p ", Path.GetFileName(archiveFile), tempDirName);
                string err;
                int code = SendCommandLine(com, out err, arhFogderName);
                if (code == 0)
                {
                    // Only files whose extension starts with ".o" count; exactly one is required.
                    var files = Directory.GetFiles(tempDirPath, "*.o*");
                    //проверяем кол-во файлов осциллограмм в папке
                    if (files.Length == 1)
                    {
                        if(noTempDir)
                        {
                            string oscill = Path.Combine(arhFogderName, oscillFileName);
                            foreach (string fileName in files)
                            {
                                // Moves the file beside the archive only when no file of that name
                                // exists there or its last write time differs, so an identical
                                // earlier extraction is kept.
                                if (File.Exists(fileName) 
                                    && (!File.Exists(oscill)
                                        || File.GetLastWriteTime(oscill).Ticks != File.GetLastWriteTime(fileName).Ticks
                                       ))
                                {
                                    MoveFile(fileName, oscill);
                                }
                            }
                        }
                        else
                        {
                            // With a caller folder the single file is copied within that folder
                            // under the expected name when its name differs, keeping the original
                            // too.
                            foreach (string fileName in files)
                                if (!string.Equals(Path.GetFileName(fileName), oscillFileName, StringComparison.OrdinalIgnoreCase))
                                    File.Copy(fileName, Path.Combine(Path.GetDirectoryName(fileName), oscillFileName), true);
                        }
                    }
                    else
                    {
                        // These ArhExceptions are caught below and rewrapped with
                        // UnPackErrorMessage.
                        if (files.Length == 0)
                            throw new ArhException(Properties.Resources.NoOscillInArh);
                        throw new ArhException(Properties.Resources.TooManyFilesInOscillArh);
                    }
                }
                else
                    errMsg = string.Format("{0}: {1}", Properties.Resources.Melrevio_ARM_ArhExtractError, err);
            }
            catch (Exception ex)
            {
                errMsg = string.Format(Properties.Resources.UnPackErrorMessage, ex.Message);
            }
            finally
            {
                if (noTempDir && Directory.Exists(tempDirPath))
                    Directory.Delete(tempDirPath, true);
                if (errMsg != string.Empty)
                    throw new ArhException(errMsg);
            }
            // On success the returned path is the expected name beside the archive, even when the
            // file was placed in a caller-given folder.
            return oscillFile;
        }


        public static int MaxPathLength = 259; // 260 chars for file path totally, the last is zero
        public static int MaxDirectoryLength = 247;  // 8.3 = 8(name) + 1(dot) + 3(ext)  Also the directory must be less than MAX_PATH-14

        /// <summary>
        /// Deletes an existing destination first because File.Move does not overwrite. Any failure
        /// is only logged, so callers get no exception and the source may remain.
        /// </summary>
        public static void MoveFile(string sourceFileName, string destFileName)
        {
            try
            {
                if (File.Exists(destFileName))
                    File.Delete(destFileName);
                File.Move(sourceFileName, destFileName);
            }
            catch
            {
                Log.Error(string.Format(CultureInfo.CurrentCulture, Properties.Resources.ErrorMovingFile, destFileName));
            }
        }

    }

    /// <summary>
    /// Keeps its own message and inner exception instead of passing them to the base class, so base
    /// InnerException stays null and only Message shows them.
    /// </summary>
    [Serializable]
    public class ArhException : Exception
    {
        private readonly string _message = String.Empty;
        private readonly Exception _innerexception;

        public ArhException()
        {
        }

        protected ArhException(System.Runtime.Serialization.SerializationInfo info,
                               System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
        public ArhException(string msg)
            : base()
        {
            _innerexception = null;
            _message = msg;
        }

        public ArhException(string msg, Exception innerexc)
            : base()
        {
            _innerexception = innerexc;
            _message = msg;
        }

        public override string Message
        {
            get
            {
                string originalMessage = String.Empty;
                if (_innerexception != null)
                    originalMessage = _innerexception.Message + Environment.NewLine + _innerexception.StackTrace;
                // Example: message "A" with inner message "B" gives "A (B" + newline + inner stack
                // trace + ")"; without an inner exception it is just "A".
                return originalMessage != String.Empty ? _message + " (" + originalMessage + ")" : _message;
            }
        }
    }
}
