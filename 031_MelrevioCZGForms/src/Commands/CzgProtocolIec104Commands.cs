/*
 * Builds commands that edit IEC 104 client settings: the server list, each server's connection,
 * survey and additional protocol parameters, and each server's signal list. Every method checks
 * its main argument, captures the new values in a closure and hands it to the inherited
 * CreateCommand together with a localized description. Most descriptions combine a setting label
 * with the server name read when the command is built. Both removal commands attach an AfterUndo
 * handler that renews data set subscriptions to IEC 104 client components. The move commands shift
 * a signal in the model list and its row model in the view model list, so both keep the same
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Syrotec.AltFXtension;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2;
using System.Windows.Forms;

namespace Melrevio.CZGForms.Commands
{
    /// <summary>
    /// Each public method returns an ICzgCommand and does not change the configuration itself; the
    /// change is in the closure passed to CreateCommand.
    /// </summary>
    public class CzgProtocolIec104Commands : CzgCommandSuiteBase
    {
        #region Команды редактирования свойств

        #region Создание команды редактирования основных параметров для IEC104

        /// <summary>
        /// The new server gets the list as its Owner, which DublicateServer_CreateCommand later
        /// relies on when it calls server.Owner.CopyServer.
        /// </summary>
        public ICzgCommand AddServer_CreateCommand(CzgIec104ClientServerList iec104ClientSettings, string name)
        {
            if(iec104ClientSettings == null) throw new ArgumentNullException("iec104ClientSettings");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_AddServer, name), () =>
            {
                iec104ClientSettings.Add(new CzgIec104ClientServer(name) { Owner = iec104ClientSettings });
            });
        }

        public ICzgCommand RemoveServer_CreateCommand(CzgIec104ClientServerList iec104ClientSettings, string name)
        {
            if (iec104ClientSettings == null) throw new ArgumentNullException("iec104ClientSettings");

            // The lookup runs when the command is built, not inside the closure, so the command
            // always removes this same instance. Names are compared with string.Equals, which is
            // exact and case-sensitive, and the first match wins when names repeat.
            var findElement = iec104ClientSettings.FirstOrDefault(x => x.Name.Equals(name));
            // An unknown name throws here, so no command is created for it.
            if (findElement == null) throw new ArgumentNullException("findElement");

            var commandElement = CreateCommand(string.Format(Resources.CzgProtocolIec104Command_RemoveServer, name), () =>
            {
                iec104ClientSettings.Remove(findElement);
            });

            ((CzgCommand)commandElement).AfterUndo += (sender, args) =>
            {
                // After the removed server is restored, this re-runs the IEC 104 subscription of
                // the IEC 61850 data sets. The null-conditional chain makes the call a no-op when
                // the configuration, its IEC 61850 settings or its data sets are missing.
                CzgConfig?.Iec61850Settings?.DataSets?.SubscribeIec104ClientAllComponents();
            };

            return commandElement;
        }

        /// <summary>
        /// The copy is delegated to the owning list, so the server must have its Owner set, as
        /// servers built by AddServer_CreateCommand do.
        /// </summary>
        public ICzgCommand DublicateServer_CreateCommand(CzgIec104ClientServer server)
        {
            if (server == null) throw new ArgumentNullException("server");

            return CreateCommand(string.Format(Resources.CreateDublicate, server.Name),
                    () => server.Owner.CopyServer(server));
        }

        public ICzgCommand ChangeManySignalNames_CreateCommand(CzgIec104ClientServer server, int startIndex, int count, IList<string> names)
        {
            if (server == null) throw new ArgumentNullException("server");

            return CreateCommand(Resources.ImosView2_actPasteNames_Execute_Вставка_наименований, () =>
            {
                // The signals whose Index lies in the half-open range [startIndex, startIndex +
                // count) are paired with names by position in SignalsItems order. For example,
                // startIndex 3 and count 2 select indices 3 and 4, which get names[0] and
                // names[1]. Each name goes through GetActualSignalName before it is assigned.
                var items = server.SignalsItems.Where(s => s.Index >= startIndex && s.Index < startIndex + count).ToArray();
                for (int i = 0; i < items.Length; i++)
                    items[i].SignalName = server.GetActualSignalName(names[i]);
            });

        }

        public ICzgCommand ChangeManySignalAddresses_CreateCommand(CzgIec104ClientServer server, int startIndex, int count, IList<int> addresses)
        {
            if (server == null) throw new ArgumentNullException("server");

            return CreateCommand(Resources.Iec104Client_AddressesAdded, () =>
            {
                // The signals are chosen by the same Index range as in the name command and are
                // paired with addresses by position.
                var items = server.SignalsItems.Where(s => s.Index >= startIndex && s.Index < startIndex + count).ToArray();
                for (int i = 0; i < items.Length; i++)
                {
                    // An address is written only when no signal of the server already uses it;
                    // otherwise this item keeps its old address. The check sees the addresses
                    // assigned earlier in this loop, so with addresses {10, 10} the first item
                    // gets 10 and the second keeps its address.
                    if (!server.SignalsItems.All(s => s.AddressSignal != addresses[i]))
                        continue;


                    items[i].AddressSignal = addresses[i];

                }

            });
        }

        /// <summary>
        /// The description is built with the current server name, so a rename command shows the
        /// name the server had before the change.
        /// </summary>
        public ICzgCommand ChangeServerName_CreateCommand(ProtocolIec104ServerProperties iec104ServerProperties, string val)
        {
            if (iec104ServerProperties == null) throw new ArgumentNullException("iec104ServerProperties");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, Resources.ClientIEC104_ParamServer_ParamName, (iec104ServerProperties.ClientServer).Name), () =>
            {
                iec104ServerProperties.ClientServer.Name = val;
            });
        }

        /// <summary>
        /// The remaining server-level commands follow the same pattern and differ only in the label
        /// resource and the property they set.
        /// </summary>
        public ICzgCommand ChangeIpAddress_CreateCommand(ProtocolIec104ServerProperties iec104ServerProperties, IPAddress val)
        {
            if (iec104ServerProperties == null) throw new ArgumentNullException("iec104ServerProperties");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, Resources.ClientIEC104_ParamServer_IPServer, (iec104ServerProperties.ClientServer).Name), () =>
            {
                iec104ServerProperties.IpAddressServer = val;
            });
        }

        public ICzgCommand ChangePortServer_CreateCommand(ProtocolIec104ServerProperties iec104ServerProperties, ushort val)
        {
            if (iec104ServerProperties == null) throw new ArgumentNullException("iec104ServerProperties");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, Resources.ClientIEC104_ParamServer_Port, (iec104ServerProperties.ClientServer).Name), () =>
            {
                iec104ServerProperties.PortServer = val;
            });
        }

        public ICzgCommand ChangeASDUAddress_CreateCommand(ProtocolIec104ServerProperties iec104ServerProperties, byte val)
        {
            if (iec104ServerProperties == null) throw new ArgumentNullException("iec104ServerProperties");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, Resources.ClientIEC104_ParamServer_AddrASDU, (iec104ServerProperties.ClientServer).Name), () =>
            {
                iec104ServerProperties.ASDUAddress = val;
            });
        }

        /// <summary>
        /// The survey commands take the survey parameter object and use its ClientServer name in
        /// the description.
        /// </summary>
        public ICzgCommand ChangeSurveyParameters_CreateCommand(Melrevio.CZGLib.CZG2.Protocols.Iec104Client.ProtocolIec104SurveyParameters parametersSurvey, bool val)
        {
            if (parametersSurvey == null) throw new ArgumentNullException("parametersSurvey");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, Resources.ClientIEC104_ParamSurvey_General, (parametersSurvey.ClientServer).Name), () =>
            {
                parametersSurvey.SurveyParameters = val;
            });
        }

        public ICzgCommand ChangeSurveyPeriod_CreateCommand(Melrevio.CZGLib.CZG2.Protocols.Iec104Client.ProtocolIec104SurveyParameters parametersSurvey, short val)
        {
            if (parametersSurvey == null) throw new ArgumentNullException("parametersSurvey");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, Resources.ClientIEC104_ParamSurvey_IntervalGeneralSec, (parametersSurvey.ClientServer).Name), () =>
            {
                parametersSurvey.SurveyPeriod = val;
            });
        }

        /// <summary>
        /// The additional-parameter commands below each set one short value on the shared
        /// ProtocolIec104AdditionalParameters object; values are not checked against a range here.
        /// </summary>
        public ICzgCommand ChangeAddrsASDUSize_CreateCommand(ProtocolIec104AdditionalParameters additionalParameters, short val)
        {
            if (additionalParameters == null) throw new ArgumentNullException("additionalParameters");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, Resources.ClientIEC104_AdditionalOptions_ASDUAdrLenth, (additionalParameters.ClientServer).Name), () =>
            {
                additionalParameters.AddrsASDUSize = val;
            });
        }

        public ICzgCommand ChangeFieldSize_CreateCommand(ProtocolIec104AdditionalParameters additionalParameters, short val)
        {
            if (additionalParameters == null) throw new ArgumentNullException("additionalParameters");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, Resources.ClientIEC104_AdditionalOptions_FieldSize, (additionalParameters.ClientServer).Name), () =>
            {
                additionalParameters.FieldSize = val;
            });
        }

        public ICzgCommand ChangeAddrObjectInfoSize_CreateCommand(ProtocolIec104AdditionalParameters additionalParameters, short val)
        {
            if (additionalParameters == null) throw new ArgumentNullException("additionalParameters");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, Resources.ClientIEC104_AdditionalOptions_AddrObjectInfoSize, (additionalParameters.ClientServer).Name), () =>
            {
                additionalParameters.AddrObjectInfoSize = val;
            });
        }

        public ICzgCommand ChangeAPDUNoAcceptMaxCount_CreateCommand(ProtocolIec104AdditionalParameters additionalParameters, short val)
        {
            if (additionalParameters == null) throw new ArgumentNullException("additionalParameters");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, Resources.ClientIEC104_AdditionalOptions_APDUNoAcceptMaxCount, (additionalParameters.ClientServer).Name), () =>
            {
                additionalParameters.APDUNoAcceptMaxCount = val;
            });
        }

        public ICzgCommand ChangeDispatchACKUponReceiptAPDU_CreateCommand(ProtocolIec104AdditionalParameters additionalParameters, short val)
        {
            if (additionalParameters == null) throw new ArgumentNullException("additionalParameters");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, Resources.ClientIEC104_AdditionalOptions_DispatchACKUponReceiptAPDU, (additionalParameters.ClientServer).Name), () =>
            {
                additionalParameters.DispatchACKUponReceiptAPDU = val;
            });
        }

        public ICzgCommand ChangeTimeOutEstablishedConnected_CreateCommand(ProtocolIec104AdditionalParameters additionalParameters, short val)
        {
            if (additionalParameters == null) throw new ArgumentNullException("additionalParameters");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, Resources.ClientIEC104_AdditionalOptions_TimeOutEstablishedConnected, (additionalParameters.ClientServer).Name), () =>
            {
                additionalParameters.TimeOutEstablishedConnected = val;
            });
        }

        public ICzgCommand ChangeTimeOutOnSenderOrTestingAPDU_CreateCommand(ProtocolIec104AdditionalParameters additionalParameters, short val)
        {
            if (additionalParameters == null) throw new ArgumentNullException("additionalParameters");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, Resources.ClientIEC104_AdditionalOptions_TimeOutOnSenderOrTestingAPDU, (additionalParameters.ClientServer).Name), () =>
            {
                additionalParameters.TimeOutOnSenderOrTestingAPDU = val;
            });
        }

        public ICzgCommand ChangeTimeoutOnAcknowledgementIfNoDataMessagePresent_CreateCommand(ProtocolIec104AdditionalParameters additionalParameters, short val)
        {
            if (additionalParameters == null) throw new ArgumentNullException("additionalParameters");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, Resources.ClientIEC104_AdditionalOptions_TimeoutOnAcknowledgementIfNoDataMessagePresent, (additionalParameters.ClientServer).Name), () =>
            {
                additionalParameters.TimeoutOnAcknowledgementIfNoDataMessagePresent = val;
            });
        }

        public ICzgCommand ChangeTimeoutForSendingTestBlocksInCaseOfLongIdleTime_CreateCommand(ProtocolIec104AdditionalParameters additionalParameters, short val)
        {
            if (additionalParameters == null) throw new ArgumentNullException("additionalParameters");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, Resources.ClientIEC104_AdditionalOptions_TimeoutForSendingTestBlocksInCaseOfLongIdleTime, (additionalParameters.ClientServer).Name), () =>
            {
                additionalParameters.TimeoutForSendingTestBlocksInCaseOfLongIdleTime = val;
            });
        }

        /// <summary>
        /// Unlike the other parameter commands, this description is a fixed resource string without
        /// the server name.
        /// </summary>
        public ICzgCommand ChangeFlagOnInvalidity(ProtocolIec104AdditionalParameters additionalParametersModel, bool value)
        {
            if (additionalParametersModel == null) throw new ArgumentNullException("additionalParametersModel");

            return CreateCommand(Resources.ChangeFlagOfInvalidity, () =>
            {
                additionalParametersModel.FlagOfInvalidity = value;
            });
        }
        #endregion
        #region Создание команд редактирования сигналов для IEC104

        public ICzgCommand AddSignalServer_CreateCommand(CzgIec104ClientServer clientServer, int count)
        {
            if (clientServer == null) throw new ArgumentNullException("clientServer");

            // The closure adds count signals in one command; a count of zero or below runs the
            // loop zero times.
            return CreateCommand(string.Format(Resources.Iec104AddSignalServer, clientServer.Name), () =>
            {
                for (var iCtr = 0; iCtr < count; iCtr++)
                {
                    // The lowest n in 1..32767 is chosen such that no signal is already named
                    // "<prefix> n". This is searched again on each pass, so every new signal sees
                    // those added before it. With "<prefix> 1" and "<prefix> 3" present, the first
                    // new signal gets 2 and the next gets 4. If every number is taken,
                    // FirstOrDefault yields 0.
                    var name = Enumerable.Range(1, 32767)
                        .FirstOrDefault(x => !clientServer.SignalsItems.Any(item => item.SignalName.Equals(string.Format("{0} {1}", Resources.SlowLogicInputsFormSignal, x))));

                    // The address is the lowest unused integer in 1..32767 and is chosen
                    // separately from the name number. It also falls back to 0 when all are taken.
                    var address = Enumerable.Range(1, 32767)
                        .FirstOrDefault(x => !clientServer.SignalsItems.Any(item => item.AddressSignal.Equals(x)));

                    // The server is passed to the constructor, while Owner is set to the
                    // configuration's IEC 104 client settings rather than to clientServer.
                    var proto = new ProtocolIec104SignalServer(string.Format("{0} {1}", Resources.SlowLogicInputsFormSignal, name),
                        address, clientServer)
                    {
                        Owner = CzgConfig.CzgIec104ClientSettings
                    };

                    clientServer.SignalsItems.Add(proto);
                }
            });
        }

        public ICzgCommand RemoveSignalServer_CreateCommand(CzgIec104ClientServer clientServer, ProtocolIec104SignalServer[] items)
        {
            // A null server, a null array and an empty array all throw, and each reports the
            // "clientServer" parameter name.
            if (clientServer == null || items == null || items.IsEmpty())
                throw new ArgumentNullException("clientServer");

            var command = CreateCommand(Resources.Iec104Client_RemoveSignal, () =>
            {
                // The signals are removed by reference from the server's list in array order.
                foreach (ProtocolIec104SignalServer item in items)
                {
                    clientServer.SignalsItems.Remove(item);
                }
            });

            ((CzgCommand)command).AfterUndo += (sender, args) =>
            {
                // The same resubscription as after undoing a server removal runs when the removed
                // signals come back.
                CzgConfig?.Iec61850Settings?.DataSets?.SubscribeIec104ClientAllComponents();
            };

            return command;
        }

        public ICzgCommand ChangeFlagSignalServer_CreateCommand(ProtocolIec104SignalServer signal, List<bool> flags, string commandName)
        {
            if (signal == null)
                throw new ArgumentNullException("signal");

            // The caller supplies the label, so one method serves every flag column.
            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, commandName, signal.ClientServer.Name), () =>
            {
                // The flags are matched to signal.Flags by position, so flags must not be longer
                // than signal.Flags. Only flags whose value differs are written.
                for (var i = 0; i < flags.Count; ++i)
                {
                    if (signal.Flags[i].Flag == flags[i])
                        continue;

                    signal.Flags[i].Flag = flags[i];
                }
            });
        }

        /// <summary>
        /// The type, name and address commands below set one signal property each. Their
        /// description uses the owning server's name through signal.ClientServer.
        /// </summary>
        public ICzgCommand ChangeTypeSignalServer_CreateCommand(ProtocolIec104SignalServer signal, SignalType val, string commandName)
        {
            if (signal == null)
                throw new ArgumentNullException("signal");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, commandName, signal.ClientServer.Name), () =>
            {
                signal.TypeSignal = val;
            });
        }

        public ICzgCommand ChangeNameSignalServer_CreateCommand(ProtocolIec104SignalServer signal, string val, string commandName)
        {
            if (signal == null)
                throw new ArgumentNullException("signal");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, commandName, signal.ClientServer.Name), () =>
            {
                signal.SignalName = val;
            });
        }

        /// <summary>
        /// No uniqueness check is made here, unlike the batch address command.
        /// </summary>
        public ICzgCommand ChangeAddressSignalServer_CreateCommand(ProtocolIec104SignalServer signal, int val, string commandName)
        {
            if (signal == null)
                throw new ArgumentNullException("signal");

            return CreateCommand(string.Format(Resources.CzgProtocolIec104Command_ChangeParams, commandName, signal.ClientServer.Name), () =>
            {
                signal.AddressSignal = val;
            });
        }

        public ICzgCommand MoveDownSignal_CreateCommand(CzgIec104ClientServer selectServer, ProtocolIec104SignalsServerViewModel signalsServer, IEnumerable<DataGridViewRow> dataItem)
        {
            if (selectServer == null)
                throw new ArgumentNullException("selectServer");

            // The description lists the "clmnName" cell values of the selected rows in grid order.
            // It assumes each grid row's Index matches the position of its signal in SignalsItems
            // and in the view model.
            return CreateCommand(Resources.Iec104ClientMoveSignal + string.Join(", ", dataItem.OrderBy(x => x.Index).Select(x => x.Cells["clmnName"].Value.ToString())), () =>
            {
                // Rows are handled from the bottom up so that a selected block keeps its order.
                // With rows 2 and 3 selected, 3 moves to 4 first, then 2 moves to 3.
                foreach (var row in dataItem.OrderByDescending(x => x.Index))
                {
                    var sig = selectServer.SignalsItems[row.Index];
                    var sigModel = signalsServer[row.Index];

                    // A row already at the last position cannot move down and is skipped, while
                    // the other selected rows still move.
                    if (row.Index + 1 >= selectServer.SignalsItems.Count)
                        continue;

                    // The model list is moved with MoveTo, and the view model entry is removed and
                    // inserted at the same target index. This keeps both lists aligned for the
                    // next row.
                    selectServer.SignalsItems.MoveTo(row.Index + 1, sig);
                    signalsServer.Remove(sigModel);
                    signalsServer.Insert(row.Index + 1, sigModel);
                }

            });
        }

        public ICzgCommand MoveUpSignal_CreateCommand(CzgIec104ClientServer selectServer, ProtocolIec104SignalsServerViewModel signalsServer, IEnumerable<DataGridViewRow> dataItem)
        {
            if (selectServer == null)
                throw new ArgumentNullException("selectServer");

            return CreateCommand(Resources.Iec104ClientMoveSignal + string.Join(", ", dataItem.OrderBy(x => x.Index).Select(x => x.Cells["clmnName"].Value.ToString())), () =>
            {
                // Rows are handled from the top down, the mirror of the move-down case. With rows
                // 2 and 3 selected, 2 moves to 1, then 3 moves to 2.
                foreach (var row in dataItem.OrderBy(x => x.Index))
                {
                    var sig = selectServer.SignalsItems[row.Index];
                    var sigModel = signalsServer[row.Index];

                    // A row at index 0 cannot move up and is skipped.
                    if (row.Index - 1 < 0)
                        continue;

                    // The same paired update keeps the model list and the view model in the same
                    // order.
                    selectServer.SignalsItems.MoveTo(row.Index - 1, sig);
                    signalsServer.Remove(sigModel);
                    signalsServer.Insert(row.Index - 1, sigModel);
                }

            });
        }

        #endregion
        #endregion

    }
}
