using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using Melrevio.CZGLib;
using Melrevio.Common;
using Melrevio.Gate.Properties;
using Melrevio.Gate.TaskManager;
using NLog;

namespace Melrevio.Gate.OscMailManager
{
    /// <summary>
    /// Описание задачи отправки осциллограммы на почту.
    /// </summary>
    class OscMailTask
    {
        /// <summary>
        /// Задача в которой была создана задача на отправку почты.
        /// </summary>
        public BaseTask Task;
        /// <summary>
        /// Прикрепленные файлы.
        /// </summary>
        public IEnumerable<String> Files;
        /// <summary>
        /// Гейтовый терминал.
        /// </summary>
        public GateTerminal Terminal;
        /// <summary>
        /// Имя осциллограммы без расширения.
        /// </summary>
        public string OscName;
        /// <summary>
        /// Состояние задачи отправки осциллограммы на почту.
        /// </summary>
        public OscMailState State = OscMailState.Idle;
        /// <summary>
        /// Дата и время осциллограммы.
        /// </summary>
        public DateTime OscDateTime;

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="OscMailTask"/>.
        /// </summary>
        /// <param name="task">Задача в которой была создана задача на отправку почты.</param>
        /// <param name="files">Прикрепленные файлы.</param>
        /// <param name="terimnal">Гейтовый терминал.</param>
        /// <param name="oscName">Имя осциллограммы без расширения.</param>
        /// <param name="oscDateTime">Дата и время осциллограммы.</param>
        public OscMailTask(BaseTask task, IEnumerable<String> files, GateTerminal terimnal, string oscName, DateTime oscDateTime)
        {
            Task = task;
            // The files are copied into a list so later zipping does not enumerate the caller's
            // sequence again, since that sequence may be lazy or changed.
            Files = files.ToList();
            Terminal = terimnal;
            OscName = oscName;
            OscDateTime = oscDateTime;
        }
    }

    /// <summary>
    /// Менеджер почтовой рассылки осциллограмм.
    /// </summary>
    class OscMailGateManager
    {
        /// <summary> 
        /// Менеджер.
        /// </summary>
        GateTaskManager Owner;

        /// <summary>
        /// This is read on every access, so edits to the line options take effect on the next send.
        /// </summary>
        OscMailSettings OscMailSettings => Owner.Owner.LineOptions.OscMailSettings;

        List<OscMailTask> Tasks = new List<OscMailTask>();

        public OscMailGateManager(GateTaskManager owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// Выполнить работу.
        /// </summary>
        public void DoWork()
        {
            // While sending is disabled, tasks stay queued and are not dropped.
            if ((bool)OscMailSettings.OscMailEnable == false) return;

            var quits = new List<OscMailTask>();

            // The loop runs over a snapshot, so the queue can change during sends without breaking
            // enumeration. Finished tasks are removed only after the loop.
            var tasks = Tasks.ToArray();
            foreach (var task in tasks)
            {
                SendMail(task);

                // A task that ends in any other state stays queued and is tried again on the next
                // DoWork call. This includes a send error or a failed zip.
                if (task.State == OscMailState.Quit)
                {
                    quits.Add(task);
                    Owner.Owner.AppendToLog(LogLevel.Trace, string.Format(Resources.OscMailGateManager_DoWork_TaskOfOscSendingMailComplete, task.OscName));
                }
            }
            // The Contains check covers tasks that TryStopTask already removed during this pass.
            foreach (var quit in quits) if (Tasks.Contains(quit)) Tasks.Remove(quit);
        }

        /// <summary>
        /// Отправить почту.
        /// </summary>
        /// <param name="task">Описание задачи отправки осциллограммы на почту.</param>
        private void SendMail(OscMailTask task)
        {
            task.State = OscMailState.Work;
            Owner.Owner.AppendToLog(LogLevel.Debug, string.Format(Resources.OscMailGateManager_SendMail__OscillAutoSendMail__TaskOfOscSendingMailStarted, task.OscName));

            string zippedFile = string.Empty;

            try
            {
                // An empty result means zipping failed and was already logged. Nothing is sent,
                // and the state stays Work.
                zippedFile = ZipAttachedOscFiles(task);

                if (!string.IsNullOrEmpty(zippedFile))
                {
                    using (SmtpClient smtpClient = new SmtpClient())
                    {
                        smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                        smtpClient.Host = OscMailSettings.OscMailServer.Value;
                        smtpClient.Port = OscMailSettings.OscMailPort.Value;
                        smtpClient.UseDefaultCredentials = false;
                        if ((bool)OscMailSettings.OscMailEnableAuthentication) smtpClient.Credentials = new NetworkCredential(OscMailSettings.OscMailLogin.Value, string.IsNullOrEmpty(OscMailSettings.OscMailPassword.Value) ? string.Empty : Melrevio.Common.Cryptography.Decrypt(OscMailSettings.OscMailPassword.Value, ""));
                        smtpClient.EnableSsl = OscMailSettings.OscMailEnableSsl.Value;
                        using (MailMessage mailMessage = new MailMessage())
                        {
                            mailMessage.IsBodyHtml = false;
                            mailMessage.Subject = FillTags(OscMailSettings.OscMailSubject.Value, task);
                            mailMessage.Body = FillTags(OscMailSettings.OscMailBody.Value, task);
                            mailMessage.From = new MailAddress(OscMailSettings.OscMailSender.Value);
                            // The recipient setting is passed as one string, so it may hold
                            // several addresses separated by commas.
                            mailMessage.To.Add(OscMailSettings.OscMailTo.Value);
                            mailMessage.Attachments.Add(new Attachment(zippedFile));
                            smtpClient.Send(mailMessage);
                        }
                    }

                    task.State = OscMailState.Quit;
                    Owner.Owner.AppendToLog(LogLevel.Trace, string.Format(Resources.OscMailGateManager_SendMail__OscillAutoSendMail__OscFileHasBeenSent, task.OscName));
                }
            }
            catch (Exception ex)
            {
                // The inner exception text is added because SMTP failures often keep the useful
                // reason there.
                task.State = OscMailState.SendError;
                string message = ex.Message;
                if (ex.InnerException != null) message += " " + ex.InnerException.Message;
                Owner.Owner.AppendToLog(LogLevel.Error, string.Format(Resources.OscMailGateManager_SendMail__OscillAutoSendMail__OscSendingMailError, task.OscName, message));
            }
            finally
            {
                // Cleanup runs whether or not the send succeeded, so the next attempt zips again
                // into a new folder without leaving the earlier one behind.
                if (!string.IsNullOrEmpty(zippedFile))
                {
                    try
                    {
                        if (File.Exists(zippedFile)) File.Delete(zippedFile);
                        string dir = Path.GetDirectoryName(zippedFile);
                        // This is a non-recursive delete, so it succeeds only because the zip was the
                        // only file in this per-task folder.
                        if (Directory.Exists(dir)) Directory.Delete(dir);
                    }
                    catch (Exception cleanupError)
                    {
                        Owner.Owner.AppendToLog(LogLevel.Warn, cleanupError.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Заменить текст тегов на соответствующие значения.
        /// </summary>
        /// <param name="str">Строка с тегами.</param>
        /// <param name="task">Информация об осциллограмме.</param>
        /// <returns>Заполненная строка.</returns>
        private static string FillTags(string str, OscMailTask task)
        {
            // Replacements run in this order on the template text. A value inserted by one tag
            // could itself be matched by a later tag.
            str = str.Replace(Resources.OscMailTags_ObjectNameTag__ObjectName_, task.Terminal.TerminalInfo.CAPTION_);
            str = str.Replace(Resources.OscMailTags_SetupLocation__SetupLocation_, task.Terminal.TerminalInfo.PROTECT_OBJ_);
            str = str.Replace(Resources.OscMailTags_DeviceName__DeviceName_, task.Terminal.TerminalInfo.NAME_);
            // For example, 5 March 2021 at 14:07:09 gives a date of 05.03.2021 and a time of
            // 14:07:09.
            str = str.Replace(Resources.OscMailTags_Date__Date_, task.OscDateTime.ToString("dd.MM.yyyy"));
            str = str.Replace(Resources.OscMailTags_Time__Time_, task.OscDateTime.ToString("HH:mm:ss"));
            str = str.Replace(Resources.OscMailTags_OscName__OscName_, task.OscName);
            return str;
        }

        private string ZipAttachedOscFiles(OscMailTask task)
        {
            try
            {
                // Each attempt gets its own random temp folder, so zips named after the same
                // recording cannot collide.
                string directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                if (Directory.Exists(directory)) Directory.Delete(directory, true);
                Directory.CreateDirectory(directory);
                // The archive is named after the recording, so the attachment carries the
                // recording name.
                string zipFileName = Path.Combine(directory, task.OscName + Features.ZipFileExtension);
                using (var zipper = new Melrevio.Common.ZIP.ZipPacker(zipFileName, 0))
                {
                    zipper.AddFiles(task.Files).Zip();
                }
                return zipFileName;
            }
            catch (Exception error)
            {
                Owner.Owner.AppendToLog(LogLevel.Error, string.Format(Resources.OscMailGateManager_ZipAttachedOscFiles__OscillAutoSendMail__OscArchivingError, task.OscName, error.Message));
                return String.Empty;
            }
        }

        /// <summary>
        /// Добавить задачу на отправку почты.
        /// </summary>
        /// <param name="task">Задача в которой создается задание на отправку почты.</param>
        /// <param name="files">Прикрепляемые файлы.</param>
        /// <param name="terminal">Терминал.</param>
        /// <param name="dateTime">Дата и время осциллограммы.</param>
        public void AddTask(BaseTask task, IEnumerable<String> files, GateTerminal terminal, DateTime dateTime)
        {
            // A task is queued only when at least one file is given. Its name comes from the first
            // file without its extension.
            if (files != null && files.Any())
            {
                string file = Path.GetFileNameWithoutExtension(files.First());

                // The same BaseTask can be queued more than once. Exists only reports whether any
                // entry for it is present.
                Tasks.Add(new OscMailTask(task, files, terminal, file, dateTime));
                Owner.Owner.AppendToLog(LogLevel.Trace, string.Format(Resources.OscMailGateManager_AddTask_TaskOfOscSendMailQueuedForExecution, file));
            }
            else
            {
                Owner.Owner.AppendToLog(LogLevel.Error, Resources.OscMailGateManager_AddTask__OscillAutoSendMail__OscComtradeFilesNotFound);
            }
        }

        /// <summary>
        /// Проверить существует ли задание отправки почты для данной задачи.
        /// </summary>
        /// <param name="task">Задача для проверки.</param>
        /// <returns><value>True</value> задача существует, <value>False</value> задача не существует.</returns>
        public bool Exists(BaseTask task)
        {
            return Tasks.Find(t => t.Task == task) != null;
        }

        /// <summary>
        /// Остановить задачу.
        /// </summary>
        /// <param name="task">Задача.</param>
        public void TryStopTask(BaseTask task)
        {
            // Every queued entry for the task is removed, including one that is being retried
            // after an error.
            var targets = Tasks.Where(t => t.Task == task).ToList();
            foreach (var item in targets) Tasks.Remove(item);
        }
    }
}
