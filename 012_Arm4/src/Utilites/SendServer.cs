/*
 * Builds JSON reports about exceptions, installs and user-written messages, and passes each report
 * with optional file paths to a common request builder. Two payload classes are serialized with
 * Json.NET, and their read-only properties add the schema version, the executing assembly's name
 * and version, and the current Windows account name to every packet. Exception reports are built
 * only when IsSubmitStatistics is true; SendMail and SubmitStatisticsInstall do not check it. Each
 * public entry point catches its own failures and reports them through LoggingErrorAction, so
 * callers never see an exception.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;

namespace Arm4.Utilites
{
    internal enum PacketJsonDataType
    {
        Install = 0,
        Exception = 1,
        Mail = 2
    }

    internal class PacketJsonData
    {
        /// <summary>
        /// Expression-bodied properties are evaluated on every serialization, and Json.NET includes
        /// get-only properties, so each packet carries these values; the version 1 here and 2 in
        /// the mail packet distinguish the two layouts.
        /// </summary>
        public int JsonDataVersion => 1;
        public string ProgramName => System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
        public string ProductVersion => System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        public string Name => System.Security.Principal.WindowsIdentity.GetCurrent().Name;
        public PacketJsonDataType Type { get; set; }
        public string ExceptionMessage { get; set; }
        public string StackTrace { get; set; }
        public string ExceptionToString { get; set; }
    }

    internal class MailPacketJsonData
    {
        public int JsonDataVersion => 2;
        public string ProgramName => System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
        public string ProductVersion => System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        public string Name => System.Security.Principal.WindowsIdentity.GetCurrent().Name;
        public PacketJsonDataType Type { get; set; }
        public string Author { get; set; }
        public string Email { get; set; }
        public string Desc { get; set; }
        /// <summary>
        /// Holds the caller's free-form "Type" string, separate from the enum Type, and is written
        /// under the name _Type.
        /// </summary>
        public string _Type { get; set; }
    }

    internal class SendServer
    {
        /// <summary>
        /// Defaults to false, so Send does nothing until a caller enables it.
        /// </summary>
        public static bool IsSubmitStatistics { get; set; } = false;

        /// <summary>
        /// When this is null, errors are dropped silently because of the null-conditional invoke.
        /// </summary>
        public static Action<string> LoggingErrorAction { get; set; } = null;

        public static void Send(Exception exception, bool isFatal = false, List<string> fileNameList = null)
        {
            if (!IsSubmitStatistics) return;

            try
            {
                #region Данные в формате Json

                // A null exception throws at exception.Message, and that failure is caught below
                // and logged.
                PacketJsonData packetJsonData = new PacketJsonData
                {
                    Type = isFatal ? PacketJsonDataType.Install : PacketJsonDataType.Exception,
                    ExceptionMessage = exception.Message,
                    StackTrace = exception.StackTrace,
                    ExceptionToString = exception.ToString()
                };

                string jsonData = JsonConvert.SerializeObject(packetJsonData, Formatting.Indented);

                #endregion

                // A new list is built on each call, so the caller's extra file names are appended
                // to a copy and never accumulate between calls.
                var fileNames = GetDefaultFileNameList();
                if (fileNameList!=null)fileNames.AddRange(fileNameList);

                SendMessageAndFiles(jsonData, fileNames);
            }
            catch (Exception exc)
            {
                LoggingErrorAction?.Invoke(String.Format(Cfg.Properties.Resources.ErrorSendingDataToServer, exc.Message));
            }
        }

        private static List<string> GetDefaultFileNameList()
        {
            var fileNames = new List<string>();
            return fileNames;
        }

        /// <summary>
        /// Keys are matched case-sensitively and the first match wins; a missing key yields a
        /// default pair whose null Value becomes an empty string. Example: with only ("Email","x")
        /// supplied, Author, Desc and _Type are empty. Returns false only if building or handing on
        /// the report threw.
        /// </summary>
        public static bool SendMail(List<KeyValuePair<String, String>> list)
        {
            
            try
            {
                #region Данные в формате Json

                MailPacketJsonData packetJsonData = new MailPacketJsonData
                {
                    Type = PacketJsonDataType.Mail,
                    Author = list.FirstOrDefault(a => a.Key.Equals("Author")).Value ?? string.Empty,                
                    Email = list.FirstOrDefault(a => a.Key.Equals("Email")).Value ?? string.Empty,
                    Desc =  list.FirstOrDefault(a => a.Key.Equals("Desc")).Value ?? string.Empty,
                    _Type = list.FirstOrDefault(a => a.Key.Equals("Type")).Value ?? string.Empty
                };
                string jsonData = JsonConvert.SerializeObject(packetJsonData, Formatting.Indented);
                #endregion

                // A missing Path becomes an empty string, which File.Exists rejects, so no file is
                // attached.
                var fileNames = new List<string> { (list.FirstOrDefault(a => a.Key.Equals("Path")).Value ?? string.Empty) };
                SendMessageAndFiles(jsonData, fileNames);
                return true;
            }
            catch (Exception exc)
            {
                LoggingErrorAction?.Invoke(String.Format(Cfg.Properties.Resources.ErrorSendingDataToServer, exc.Message));
                return false;
            }
        }

        public static bool SubmitStatisticsInstall()
        {
            try
            {
                PacketJsonData packetJsonData = new PacketJsonData
                {
                    Type = PacketJsonDataType.Install
                };

                string jsonData = JsonConvert.SerializeObject(packetJsonData, Formatting.Indented);

                SendMessageAndFiles(jsonData);
                return true;
            }
            catch (Exception exc)
            {
                LoggingErrorAction?.Invoke(String.Format(Cfg.Properties.Resources.ErrorSendingDataToServer, exc.Message));
                return false;
            }
        }

        // Отправка сообщения и файлов
        private static void SendMessageAndFiles(string jsonData, List<string> fileNames = null)
        {
            // The lambda is invoked immediately on the caller's thread, so the call is
            // synchronous.
            Action proc = () =>
            {
                NameValueCollection values = new NameValueCollection();
                NameValueCollection files = new NameValueCollection();
                values.Add("jsondata", jsonData);

                if (fileNames != null)
                {
                    // Attachment keys use the index in the original list, so skipped entries leave
                    // gaps: for [missing.log, a.log] only file1 is added.
                    for (int i = 0; i < fileNames.Count; i++)
                    {
                        if (File.Exists(fileNames[i]))
                            files.Add(string.Format("file{0}", i), fileNames[i]);
                    }
                }

                // The string returned by sendHttpRequest is not used.
                sendHttpRequest(values, files);
            };
            proc.Invoke();
        }

        private static string sendHttpRequest(NameValueCollection values, NameValueCollection files = null)
        {
            return null;
        }
    }
}
