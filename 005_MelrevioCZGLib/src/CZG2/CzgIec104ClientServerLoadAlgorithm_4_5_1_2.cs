using System.Linq;
using System.Net;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
  /// <summary>
  /// Реализует алгоритм десериализации компонента Iec104Сервер. Формат версии 4.5.1.2
  /// </summary>
  internal class CzgIec104ClientServerLoadAlgorithm_4_5_1_2: CzgComponentLoadAlgorithm2<CzgIec104ClientServerList>
  {
    /// <summary>
    /// Выполняет загрузку параметров компонента из секции загрузчика
    /// </summary>
    /// <param name="czgLoader">Загрузчик</param>
    /// <param name="sectionName">Секция загрузчика</param>
    /// <param name="czgComponent">Iec104Сервер</param>
    protected override void LoadComponentData(IETALReader czgLoader, string sectionName, CzgIec104ClientServerList czgComponent)
    {
      // Each element is one server, so a zero count leaves the list empty.
      int countServer = czgLoader.GetElementsCount(sectionName);
      // Reader elements are numbered from 1 while the list index i starts at 0, so element k fills
      // czgComponent[k - 1].
      int indexServer = 1;
      // A list that already holds servers is left untouched; the loop addresses servers by
      // position i, which matches the element number only when the list starts empty.
      if(czgComponent.Any())
        return;
        for (int i = 0; i < countServer; i++)
      {
        // Parameter positions within an element: 0 name, 1 alias, 2 IP address, 3 port, 4 ASDU
        // address, 5 survey flag, 6 survey period, 7 to 15 the additional parameters, 16 the
        // invalidity flag; each read passes its own fallback value.
        int index = 0;
          var name =  czgLoader.ReadElementParameterAsString(sectionName, indexServer, index++, string.Empty);
          var alias =  czgLoader.ReadElementParameterAsString(sectionName, indexServer, index++, string.Empty);

          // The alias fills both text slots of the name parameter, and Owner links the new server
          // back to this list.
          czgComponent.Add(new CzgIec104ClientServer(new LangStringParameter(name, alias, alias, null)) {Owner = czgComponent});
          czgComponent[i].ServerProperties.IpAddressServer = czgLoader.ReadElementParameterAsIpAddress(sectionName, indexServer, index++, new IPAddress(new byte[] { 127, 0, 0, 1 }));
          // The int read is narrowed to ushort here and to byte below, so in an unchecked context
          // a stored port of 65537 becomes 1 and an ASDU address of 256 becomes 0.
          czgComponent[i].ServerProperties.PortServer = (ushort)czgLoader.ReadElementParameterAsInt(sectionName, indexServer, index++, 2404);
          czgComponent[i].ServerProperties.ASDUAddress = (byte)czgLoader.ReadElementParameterAsInt(sectionName, indexServer, index++, 1);

          czgComponent[i].SurveyParameters.SurveyParameters = czgLoader.ReadElementParameterAsBool(sectionName, indexServer, index++, false);
          czgComponent[i].SurveyParameters.SurveyPeriod =  (short)czgLoader.ReadElementParameterAsInt(sectionName, indexServer, index++, 120);

          // The fallbacks 2, 2, 3, 12, 8, 30, 15, 10 and 20 repeat the defaults of the
          // ProtocolIec104AdditionalParameters constructor.
          czgComponent[i].AdditionalParameters.AddrsASDUSize =  (short)czgLoader.ReadElementParameterAsInt(sectionName, indexServer, index++, 2);
          czgComponent[i].AdditionalParameters.FieldSize = (short)czgLoader.ReadElementParameterAsInt(sectionName, indexServer, index++, 2);
          czgComponent[i].AdditionalParameters.AddrObjectInfoSize = (short)czgLoader.ReadElementParameterAsInt(sectionName, indexServer, index++, 3);
          czgComponent[i].AdditionalParameters.APDUNoAcceptMaxCount = (short)czgLoader.ReadElementParameterAsInt(sectionName, indexServer, index++, 12);
          czgComponent[i].AdditionalParameters.DispatchACKUponReceiptAPDU = (short)czgLoader.ReadElementParameterAsInt(sectionName, indexServer, index++, 8);
          czgComponent[i].AdditionalParameters.TimeOutEstablishedConnected  = (short)czgLoader.ReadElementParameterAsInt(sectionName, indexServer, index++, 30);
          czgComponent[i].AdditionalParameters.TimeOutOnSenderOrTestingAPDU = (short)czgLoader.ReadElementParameterAsInt(sectionName, indexServer, index++, 15);
          czgComponent[i].AdditionalParameters.TimeoutOnAcknowledgementIfNoDataMessagePresent = (short)czgLoader.ReadElementParameterAsInt(sectionName, indexServer, index++, 10);
          czgComponent[i].AdditionalParameters.TimeoutForSendingTestBlocksInCaseOfLongIdleTime = (short)czgLoader.ReadElementParameterAsInt(sectionName, indexServer, index++,20);
          // Last parameter, position 16, so index is not advanced.
          czgComponent[i].AdditionalParameters.FlagOfInvalidity = czgLoader.ReadElementParameterAsBool(sectionName, indexServer, index, false);


          // Post-increment passes the current element number to the signal loader, then moves to
          // the next element.
          LoadSignalItems(czgLoader, czgComponent[i], indexServer++);
      }
    }

    /// <summary>
    /// Выполняет загрузку параметров сигнала
    /// </summary>
    /// <param name="czgLoader">Загрузчик</param>
    /// <param name="server">Сервер</param>
    /// <param name="indexServer">Порядковый номер настроек выходных тегов в секции</param>
    private void LoadSignalItems(IETALReader czgLoader, CzgIec104ClientServer server, int indexServer)
    {
      // For example, the second server's signals are read from Iec104SignalServer_2.
      var nameSection = string.Format("Iec104SignalServer_{0}", indexServer);
      var signalItemParameters = czgLoader.GetElements(nameSection);
      // Each element is one signal, and its Key addresses the positional reads below: 0 name, 1
      // ioa, 2 type, 3 num.
      foreach (var item in signalItemParameters)
      {
        var name = czgLoader.ReadElementParameterAsString(nameSection, item.Key, 0, string.Empty);
        var ioa =  czgLoader.ReadElementParameterAsInt(nameSection, item.Key, 1, 0);
        // The stored int is cast directly to the SignalType enum; the fallback 0 gives its zero
        // value.
        var type = (SignalType)czgLoader.ReadElementParameterAsInt(nameSection, item.Key, 2, 0);
        var num = czgLoader.ReadElementParameterAsInt(nameSection, item.Key, 3, 0);
        // The constructor takes type before ioa, unlike the read order; the signal's Owner is the
        // server list, while the server itself is passed separately.
        server.SignalsItems.Add(new ProtocolIec104SignalServer(name, type , ioa, num, server) { Owner = server.Owner});
      }
    }
  }
}
