using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Реализация алгоритма сохранения параметров клиента СЗГ версии 4.5.1.1
    /// </summary>
    internal class CzgClientSaveAlgorithm_4_5_1_1 : CzgClientSaveAlgorithm_4_5_0_9
    {
        protected override void SaveClientData(IETALWriter etalSaver, string componentName, CZGClient client)
        {
            base.SaveClientData(etalSaver, componentName, client);

            const string factoryTermComponentName = "TerminalFactoryDate";
            const string releaseTermComponentName = "TerminalReleaseDate";

            etalSaver.NewComponentPart(componentName, factoryTermComponentName);
            // Format D2 pads to two digits, so month 3 is written as "03". The year is passed
            // without formatting.
            etalSaver.WriteElementParameter(componentName, factoryTermComponentName, 0, client.czgDateFactoryTerm.Month.ToString("D2"));
            etalSaver.WriteElementParameter(componentName, factoryTermComponentName, 1, client.czgDateFactoryTerm.Year);

            etalSaver.NewComponentPart(componentName, releaseTermComponentName);
            etalSaver.WriteElementParameter(componentName, releaseTermComponentName, 0, client.czgDateReleaseTerm.Day.ToString("D2"));
            etalSaver.WriteElementParameter(componentName, releaseTermComponentName, 1, client.czgDateReleaseTerm.Month.ToString("D2"));
            etalSaver.WriteElementParameter(componentName, releaseTermComponentName, 2, client.czgDateReleaseTerm.Year);
        }
    }
}
