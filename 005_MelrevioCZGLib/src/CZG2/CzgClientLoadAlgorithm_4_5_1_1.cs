using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using System;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Реализация алгоритма загрузки параметров клиента СЗГ версии 4.5.1.1
    /// </summary>
    internal class CzgClientLoadAlgorithm_4_5_1_1 : CzgClientLoadAlgorithm_4_5_0_9
    {
        private CzgConfig2 czg;

        protected override void LoadComponentData(IETALReader loader, string componentName, CZGClient client)
        {
            base.LoadComponentData(loader, componentName, client);

            const string factoryTermComponentName = "TerminalFactoryDate";
            const string releaseTermComponentName = "TerminalReleaseDate";

            int day     = loader.ReadElementParameterAsInt("Client", releaseTermComponentName, 0, 0);
            int month   = loader.ReadElementParameterAsInt("Client", releaseTermComponentName, 1, 0);
            int year    = loader.ReadElementParameterAsInt("Client", releaseTermComponentName, 2, 0);
            client.czgDateReleaseTerm = new CZGDataFactoryTerm(day, month, year);
            // A year of 0 means no date, and it maps to DateTime(1, 1, 1), which equals
            // DateTime.MinValue, instead of a date built from zero parts.
            client.DateReleaseTerm = year != 0 ? new DateTime(year, month, day) : new DateTime(1, 1, 1);

            month = loader.ReadElementParameterAsInt("Client", factoryTermComponentName, 0, 0);
            year = loader.ReadElementParameterAsInt("Client", factoryTermComponentName, 1, 0);
            // The factory date has no day, so the day is set to 1 when a year is present and to 0
            // otherwise. The DateTime below uses the first of the month.
            client.czgDateFactoryTerm = new CZGDataFactoryTerm(year != 0 ? 1 : 0, month, year);
            client.DateFactoryTerm = year != 0 ? new DateTime(year, month, 1) : new DateTime(1, 1, 1);
        }
    }
}
