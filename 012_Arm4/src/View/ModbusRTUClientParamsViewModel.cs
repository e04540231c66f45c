/*
 * Lets the user tick which Modbus servers a Modbus RTU client serial protocol polls, keeping the
 * choice as a flag set in the protocol's first additional parameter. Each
 * ClientProtocolParamViewModel in Servers is built with this object and a server index. GetValue
 * and SetValue decode the parameter's text to a bit mask and read or flip one bit; SetValue then
 * writes the text back and refreshes the page and every server entry. GetValueEnabled greys out a
 * server that another RTU client or any Modbus TCP client already holds, unless this protocol has
 * it selected, so a server is offered to only one client at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Arm4.ViewModel;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;

namespace Arm4.View
{
    class ModbusRTUClientParamsViewModel: SerialProtocolParamsViewModel, IClientProtocol
    {
        /// <summary>
        /// First additional parameter of the protocol; its Limit must be an LzgLimitFlagsSet or the
        /// casts in GetValue and SetValue throw.
        /// </summary>
        private readonly CzgSerialProtocolAdditionalParameter _additionalParameter;

        //Список серверов
        public List<ClientProtocolParamViewModel> Servers
        {
            get;
            set;
        }

        public ModbusRTUClientParamsViewModel(CzgSerialProtocol serialProtocol)
            : base(serialProtocol)
        {
            _additionalParameter = serialProtocol.AdditionalParameters[0];
            //Формируем список серверов
            Servers = MainViewModel.T200Static.Config.ModBusClients.Select(x => new ClientProtocolParamViewModel(this, x.Index, x.ServerName)).ToList();
        }

        public bool GetValue(int index)
        {
            var servervalue = _additionalParameter.Value.ToString();
            var parameter = (LzgLimitFlagsSet)_additionalParameter.Limit;
            var addProtocolsState = parameter.GetMaskByStringValue(servervalue);
            // Bit index counts from zero: if the text decodes to mask 0b101, servers 0 and 2 read
            // true and server 1 reads false.
            return (((long)addProtocolsState) & (1L << (index))) != 0;
        }

        public void SetValue(int index, bool value)
        {
            LzgLimitFlagsSet parameter = (LzgLimitFlagsSet)_additionalParameter.Limit;
            var addProtocolsState = parameter.GetMaskByStringValue(_additionalParameter.Value.ToString());
            if (value)
                addProtocolsState |= (ulong)1 << index;
            else
                addProtocolsState &= ~((ulong)1 << index);
            // The mask goes back through the flag set so Value stays in the text form that
            // GetValueEnabled decodes for the other RTU protocols.
            _additionalParameter.Value = parameter.GetStringValueByMask(addProtocolsState);
            MainViewModel.Instance.SelectedPage.Update();
            Servers.ForEach(s => s.Update());
        }

        public bool GetValueEnabled(int index)
        {
            // Union of the servers claimed by every other RTU client protocol; protocols whose
            // limit is not a flag set are skipped.
            ulong mask = 0;
            //Учтем то, что сервер выбран в других протоколах
            MainViewModel.T200Static.Config.SerialProtocols.Where(p => p.LzgProgramProtocol.IsModbusRTUClient && (!p.Equals(Protocol))).ToList().ForEach(p =>
            {
                var parameter = p.AdditionalParameters[0].Limit as LzgLimitFlagsSet;
                if (parameter == null)
                    return;
                mask |= parameter.GetMaskByStringValue(p.AdditionalParameters[0].Value.ToString());
            });

            var parameterForThisProtocol = (LzgLimitFlagsSet)Protocol.AdditionalParameters[0].Limit;
            var stateForThisProtocol = parameterForThisProtocol.GetMaskByStringValue(Protocol.AdditionalParameters[0].Value.ToString());

            //Проверка наличия сервера в протоколе TCP клиента
            var checkingServerBusyTcpClient = CheckingServerBusyTCPClient(index + 1);

            var notFreeEnabled = (parameterForThisProtocol.Values[index].AddingMask & mask) != 0 && (parameterForThisProtocol.Values[index].AddingMask & stateForThisProtocol) == 0;
            var freeEnabled = checkingServerBusyTcpClient && ((parameterForThisProtocol.Values[index].AddingMask & stateForThisProtocol) == 0);
            // A server selected here is never disabled, so it can still be unticked; otherwise it
            // is disabled when held by another RTU client or by a TCP client.
            return !(notFreeEnabled || freeEnabled);
        }


        /// <summary>
        /// Проверка наличия сервера в протоколе TCP клиента
        /// </summary>
        private bool CheckingServerBusyTCPClient(int serverId)
        {
            var tcpClients = MainViewModel.T200Static.Config.EthernetProtocols.Where(protocol =>
               protocol.LzgProgramProtocol.IsModbusTcpClient
               && protocol.AdditionalParameters.Any()).ToList();
            // TCP clients store one server number, 1-based, as decimal or "0x"-prefixed hex text;
            // an empty value names no server.
            return tcpClients.Any(tcpClient =>
            {
                var text = Convert.ToString(tcpClient.AdditionalParameters[0].Value);
                return !string.IsNullOrEmpty(text) && serverId == Convert.ToInt32(text, text.Contains("0x") ? 16 : 10);
            });
        }
    }
}
