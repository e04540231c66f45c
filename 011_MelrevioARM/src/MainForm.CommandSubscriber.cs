#region using

using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using Melrevio.ARM.Properties;
using Melrevio.ARMForms;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Classes;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Archiver;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.ConvertToComtrade;
using Melrevio.CzgServices;
using Melrevio.Licensing;
using Melrevio.UUtils;
using NLog;

#endregion

namespace Melrevio.ARM
{
    public sealed partial class MainForm : Form, ISettingsSupport, ICommandSubscriber
    {
        #region ICommandSubscriber Members

        /// <summary>
        /// Dispatches on packet.Message. Each branch except ErrorReadingPacket does nothing when
        /// connection is null, and messages with no case are ignored.
        /// </summary>
        public void HandleResponse(TCPConnection connection, ARMTask task, GetModBusPacket packet)
        {
            switch (packet.Message)
            {
                case Messages.ReadSuccess:

                    if (connection != null)
                    {
                        // The salt is read as a string from the start of the reply's data. The
                        // password is hashed with the salt appended, so only the hash, never the
                        // password, goes into the request.
                        string newSalt =
                            EncodingHelper.GetStringFromZeroBasedByteArray(packet.Data, 0);
                        string hash =
                            DeviceHelper.GetMd5Hash(userPassword + newSalt);

                        // The header is two length bytes: the user name's UTF-16 byte count, and
                        // the hash's byte count taken as twice its character count, since
                        // Encoding.Unicode uses two bytes per character. For example, name "op"
                        // gives 4 and a 32-character hash gives 64.
                        var data = new byte[]
                            {
                                (byte)Encoding.Unicode.GetBytes(userName).Length,
                                (byte)(hash.Length << 1)
                            }.ToList();

                        // The name bytes come first, then the hash bytes, in the same order as the
                        // two length bytes.
                        data.AddRange(Encoding.Unicode.GetBytes(userName));
                        data.AddRange(Encoding.Unicode.GetBytes(hash));

                        connection.Send(
                            PutModBusPacket.ToArray(0, Commands.RegistrationRequest, 0, 0,
                                                    data), 0);
                    }
                    break;

                case Messages.ServicePacket:

                    if (connection != null)
                    {
                        // The version is kept on the connection because the AuthorizationAllowed
                        // branch compares it again to choose its follow-up command.
                        connection.ServVersion =
                            EncodingHelper.GetStringFromZeroBasedByteArray(packet.Data, 0);

                        // With an empty version string nothing further is done for this reply.
                        if (connection.ServVersion != string.Empty)
                        {
                            var old_version = new CZGVersion(2, 1, 3, 4);
                            GateAuthorization =
                                (CZGVersion)connection.ServVersion >= new CZGVersion(3, 0, 0, 0);

                            if (GateAuthorization)
                            {
                                // The address is added to the shared ApplicationCore list only if
                                // it is not there yet, so several lines to one address record it
                                // once.
                                if (!ApplicationCore.FindConnectAddresses(IPAddress.Parse(connection.RemoteIPAddress)))
                                {
                                    ApplicationCore.
                                        LoginedAddresses.
                                        Add(IPAddress.Parse(connection.RemoteIPAddress));
                                }

                                // The Gate authorizes each client connection (one a line), so a
                                // second line of a Gate already logged in to logs in too; the
                                // terminal list is asked once it is authorized (AuthorizationAllowed).
                                this.EnterToSystem(connection);
                            }
                            else
                            {
                                // Without a Gate, entry into the system runs only for the first
                                // connection from an address. Later lines to the same address skip
                                // it but still get the follow-up command below.
                                if (!ApplicationCore.FindConnectAddresses(IPAddress.Parse(connection.RemoteIPAddress)))
                                {
                                    ApplicationCore.LoginedAddresses.Add(IPAddress.Parse(connection.RemoteIPAddress));
                                    this.EnterToSystem(false, false);
                                }

                                if ((CZGVersion)connection.ServVersion > old_version)
                                {
                                    connection.Send(PutModBusPacket.ToArray(0, Commands.ClientIdentificatian,
                                                                            10000, 0, null), 0);
                                }
                                else
                                {
                                    connection.Send(PutModBusPacket.ToArray(0, Commands.PingHostApp,
                                                                            10000, 0, null), 0);
                                }
                            }
                        }
                    }
                    break;

                case Messages.AuthorizationAllowed:
                    if (connection != null)
                    {
                        Log.Info(Resources.MainForm_HandleResponse_Пользователь_ +
                                 userName + Resources.MainForm_HandleResponse__авторизован_ +
                                 string.Format(Resources.ConnectionInfo, connection.RemoteIPAddress,
                                               connection.TCPPort, connection.Line));

                        // The packet data is copied into a read-only stream that holds the
                        // serialized FormAllows.
                        using (var bufferMemory =
                            new MemoryStream(packet.Data.ToArray(), false))
                        {
                            try
                            {
                                // The binder makes deserialization throw SerializationException on
                                // any type it does not admit, and the catch below logs that
                                // instead of letting it escape the handler.
                                var binFormatter = new BinaryFormatter { Binder = new FormAllowsBinder() };
                                FormAllowsModes = (FormAllows)binFormatter.Deserialize(bufferMemory);

                                // A null result leaves CurrentUser and the status panel as they
                                // were, but the follow-up command below is still sent.
                                if (FormAllowsModes != null)
                                {
                                    CurrentUser = FormAllowsModes.UserRec;

                                    this.InvokeControlAction(form => form.AppendTerminalStatusPanel());
                                }

                                // This send sits inside the try, so it is skipped when
                                // deserialization or the cast throws.
                                if ((CZGVersion)connection.ServVersion > new CZGVersion(2, 1, 3, 4))
                                {
                                    connection.Send(PutModBusPacket.ToArray(0, Commands.ClientIdentificatian,
                                                                            10000, 0, null), 0);
                                }
                                else
                                {
                                    connection.Send(PutModBusPacket.ToArray(0, Commands.PingHostApp,
                                                                            10000, 0, null), 0);
                                }
                            }
                            catch (SerializationException ex)
                            {
                                DebugManager.AppendDebugMessageWithLevel(ARMLib.Properties.Resources.BaseApplication_HandleResponse_Ошибка_десериализации_объектов_БД_, ex, DebugLevel.Error);
                            }
                            catch (InvalidCastException ex)
                            {
                                DebugManager.AppendDebugMessageWithLevel(ARMLib.Properties.Resources.BaseApplication_HandleResponse_Ошибка_преобразования_объектов_БД_, ex, DebugLevel.Error);
                            }
                        }
                    }

                    // Leaving offline mode runs whether or not the rights were read. The tree is
                    // cleared before the count label is updated, so the label reflects the emptied
                    // tree, and then the terminals are removed from ApplicationCore.
                    if (connection != null && IsOffline)
                    {
                        IsOffline = false;

                        treeViewTerminalMenu.Nodes.Clear();
                        this.UpdateTerminalsCountLabel();
                        ApplicationCore.RemoveTerminals();
                    }
                    break;
                case Messages.AuthorizationDenied:
                    if (connection != null)
                    {
                        string generalMessage =
                            string.Format(Resources.GateServer, connection.RemoteIPAddress) +
                            Common.Properties.Resources.Melrevio_ARM_UserNotExists;

                        Log.Info(generalMessage);

                        // The check below counts this connection as blocked along with the others.
                        connection.Blocked = true;

                        // The user-change handler runs, as if its menu item had been clicked, only
                        // when every connection in ApplicationCore.tcpConnections is blocked. A
                        // denial on one line while another is still unblocked does nothing more.
                        if (ApplicationCore.tcpConnections.All(con => con.Blocked))
                            toolStripMenuItemUserChange_Click(toolStripMenuItemUserChange,
                                                              EventArgs.Empty);
                    }
                    break;

                case Messages.ErrorReadingPacket:
                    // A read error restarts entry into the system on that connection, and unlike
                    // the other cases it runs without a null check.
                    EnterToSystem(connection);
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Shows the core's verification errors and lets the user pick fixes. The outcome is handed
        /// back in e.VerifyResult.
        /// </summary>
        private void ApplicationCore_VerifyCoreHandler(object sender, VerifyEventHandlerArgs e)
        {
            // With no messages, VerifyResult is left unchanged.
            if (e.Messages.MessagesCount == 0)
                return;

            // VerifyResult is set to false first, so closing the dialog with anything but OK
            // reports failure.
            e.VerifyResult = false;

            Log.Info(Resources.MainForm_ApplicationCore_VerifyCoreHandler_FoundErrors);

            using (var errorsForm = new CzgWithVerificationErrorsSaveDialog(true))
            {
                //----- Вывести сообщения
                errorsForm.VerificationResult = e.Messages;

                // Разрешить ошибки
                if (errorsForm.ShowDialog() == DialogResult.OK)
                {
                    foreach (CzgConfigVerificationMessage message in errorsForm.ResolvingErrors)
                    {
                        // Each chosen resolver is applied to e.Config in the dialog's order, and
                        // VerifyResult becomes true only after all of them have run.
                        message.ErrorResolver.Resolve(e.Config);

                        Log.Info(Resources.MainForm_ApplicationCore_VerifyCoreHandler_ErrorResolved + message.Text);
                    }

                    e.VerifyResult = true;
                }
            }
        }

        /// <summary>
        /// Logs and shows a core message, then opens the bug window if the exception is of the
        /// bug-reporting kind.
        /// </summary>
        private void ApplicationCore_MessageHandler(object sender, MessageEventArgs e)
        {
            switch (e.MsgType)
            {
                case MessageType.Info:
                    Log.Info(e.Msg);
                    Common.Common.ShowInfo(e.Msg);
                    break;
                case MessageType.Error:
                    // The error text depends on which of Msg and Exc are present. The exception's
                    // stack trace is logged, but only Msg or the exception message is shown, and
                    // with neither present nothing is logged or shown.
                    if (string.IsNullOrEmpty(e.Msg) && e.Exc != null)
                    {
                        Log.Error($"{e.Exc.Message} \n {e.Exc.StackTrace}");
                        Common.Common.ShowError(e.Exc.Message);
                    }
                    else if (!string.IsNullOrEmpty(e.Msg) && e.Exc == null)
                    {
                        Log.Error($"{e.Msg}");
                        Common.Common.ShowError(e.Msg);
                    }
                    else if (!string.IsNullOrEmpty(e.Msg) && e.Exc != null)
                    {
                        Log.Error($"{e.Msg} \n {e.Exc.Message} \n {e.Exc.StackTrace}");
                        Common.Common.ShowError(string.Format("{0}", e.Msg));
                    }
                    break;
            }

            // This check runs for any message type, so an Info message carrying such an exception
            // opens the window too. Invoke runs it on the form's thread and waits until the modal
            // window is closed.
            if (e.Exc is BugWindowCallableException)
            {
                Invoke(new Action(
                           () =>
                           {
                               var window = new CZGWpfPresentation.Views.SendBugWindow(GetCurrentTeminalConfigPath());
                               window.ShowDialog();
                           }));
            }
        }

        /// <summary>
        /// Lets the user's rights from the Gate bind only to the types of FormAllows and the mscorlib
        /// generic collections of them (its Dictionary and the List of the group's rights).
        /// </summary>
        private sealed class FormAllowsBinder : SerializationBinder
        {
            /// <summary>
            /// These are the exact types admitted; arrays of them and generic collections over them
            /// are handled in IsAllowed.
            /// </summary>
            private static readonly Type[] AllowedTypes =
            {
                typeof(FormAllows), typeof(MenuRecord), typeof(UserRecord), typeof(UserGroupRecord),
                typeof(AccessRightsRecord), typeof(Belonging), typeof(FormMode), typeof(TerminalForm)
            };

            /// <summary>
            /// Resolves the name carried in the stream without throwing on failure. An unknown name
            /// or a type outside the list stops deserialization with SerializationException.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("Type is not allowed: " + typeName);
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays and other element-typed types are reduced to their element type, so
                // MenuRecord[][] is judged as MenuRecord.
                while (type.HasElementType)
                    type = type.GetElementType();
                if (!type.IsGenericType)
                    return AllowedTypes.Contains(type);
                // A generic type passes only if it comes from mscorlib's
                // System.Collections.Generic and every type argument passes in turn. For example,
                // List<AccessRightsRecord> and Dictionary<FormMode, List<MenuRecord>> are
                // admitted, while List<string> is refused because string is not listed.
                return type.Assembly == typeof(object).Assembly && type.Namespace == "System.Collections.Generic" &&
                       type.GetGenericArguments().All(IsAllowed);
            }
        }
    }
}
