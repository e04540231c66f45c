/*
 * Loading ignores the reader's contents. The MMS subscription is re-read from the owner's file
 * name and replaces the component's MMSClient.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protocols.MMSClient
{
    internal class CzgMmsCLientLoadAlgorithm : CzgComponentLoadAlgorithm2<MMSClientSettings>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, MMSClientSettings component)
        {
            // Актуализация данных о mms-подписке
            string MmsClientFileName = component.Owner.FileName;
            component.MMSClient = component.Owner.ReadMmsClient(MmsClientFileName);
        }
    }
}
