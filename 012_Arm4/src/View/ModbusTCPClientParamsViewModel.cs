/*
 * Lets the user pick the single Modbus server a Modbus TCP client Ethernet protocol talks to. The
 * choice is stored as a 1-based server number in the protocol's first additional parameter, with 0
 * meaning none. GetValue parses that text, and SetValue overwrites it and then refreshes the page
 * and every entry in Servers. GetValueEnabled disables a server already held by another TCP client
 * or by any Modbus RTU client's flag set, but keeps this protocol's own selection clickable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Arm4.ViewModel;

namespace Arm4.View
{
    class ModbusTCPClientParamsViewModel: EthernetProtocolParamsViewModel, IClientProtocol
    {
        private readonly CzgEthernetProtocolAdditionalParameter _additionalParameter;

        //Список серверов
        public List<ClientProtocolParamViewModel> Servers
        {
            get;
            set;
        }

        public ModbusTCPClientParamsViewModel(CzgEthernetProtocol protocol)
            : base(protocol)
        {
            // An empty value would fail to parse in GetValue, so it is normalized to "0", which
            // matches no server.
            if (protocol.AdditionalParameters[0].Value.Equals(string.Empty))
                protocol.AdditionalParameters[0].Value = "0";
            _additionalParameter = protocol.AdditionalParameters[0];
            //Формируем список серверов
            Servers = MainViewModel.T200Static.Config.ModBusClients.Select(x => new ClientProtocolParamViewModel(this, x.Index, x.ServerName)).ToList();
        }

        public bool GetValue(int index)
        {
            var st = (_additionalParameter.Value).ToString();
            var hexPostion = st.IndexOf("0x");
            var hex = hexPostion >= 0;
            if (hex)
                st = st.Replace("0x", "");
            var value = Convert.ToUInt64(st, hex ? 16 : 10);
            // Example: "0x0A" loses its prefix, parses in base 16 to 10, and matches index 9.
            return (long)value == index + 1;
        }

        public void SetValue(int index, bool value)
        {
            // Unticking writes "0" whichever server was ticked, and ticking replaces any earlier
            // choice, so at most one server stays selected; the number is written as decimal text.
            ulong v = (ulong)(value ? (index + 1):0);
            _additionalParameter.Value = v.ToString();
            MainViewModel.Instance.SelectedPage.Update();
            Servers.ForEach(s => s.Update());
        }

        public bool GetValueEnabled(int index)
        {
            var tcpClients = MainViewModel.T200Static.Config.EthernetProtocols.Where(protocol => 
                protocol.LzgProgramProtocol.IsModbusTcpClient 
                && protocol.AdditionalParameters.Any()).ToList();
            //Показываем неактивными серверы добавленные в других протоколах 
            var checkingServerBusy = CheckingServerBusyRtuClient(index + 1);
            bool isSelectedHere = Protocol.AdditionalParameters[0].Value.ToString() == (index + 1).ToString();
            bool bBuzyAdding = (tcpClients).Any(clients => clients != Protocol && 
                clients.AdditionalParameters[0].Value.ToString() == (index + 1).ToString()) || checkingServerBusy;
                
            bool bBuzyRemoving = ((tcpClients).Any(clients => clients != Protocol && 
                clients.AdditionalParameters[0].Value.ToString() == Protocol.AdditionalParameters[0].Value.ToString()) || checkingServerBusy) && isSelectedHere;

            // Enabled when no other client holds the server, or when this protocol has it selected
            // so it can be cleared.
            return !(bBuzyAdding) || bBuzyRemoving;
        }

        /// <summary>
        /// Проверка наличия сервера в других протоколах
        /// </summary>
        private bool CheckingServerBusyRtuClient(int serverId)
        {
            var rtuClients = MainViewModel.T200Static.Config.SerialProtocols.Where(protocol =>
                protocol.LzgProgramProtocol.IsModbusRTUClient
                && protocol.AdditionalParameters.Any()).ToList();
            foreach (var client in rtuClients)
            {
                var valueStringIsServer = client.AdditionalParameters[0].Value.ToString();
                var parameter = (Melrevio.CZGLib.LZG2.LzgLimitFlagsSet)client.AdditionalParameters[0].Limit;
                var curMask = parameter.GetMaskByStringValue(valueStringIsServer);
                // A flag's position in Values is the 0-based server index, so serverId 3 matches
                // the third entry.
                if (parameter.Values.Where((t, i) => (t.AddingMask & curMask) != 0 && serverId == (i + 1)).Any())
                    return true;
            }
            return false;
        }
    }
}
