/*
 * Keeps one item view model for each telesignal of an IEC-104 server, each linked to the main
 * protocol view model. Add wraps a single signal and copies the main view model's configuration.
 * ChangeSever rebuilds the whole list from a server with a given command manager. Remove drops
 * entries by signal name.
 */
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.ViewModels
{
    /// <summary>
    /// ViewModel параметров МЭК-104 (IEC-60870-5-104) - Сигналы телесигнализации
    /// </summary>
    public class ProtocolIec104SignalsServerViewModel : List<ProtocolIec104SignalServerItemViewModel>
    {
        /// <summary>
        /// Главная VM протокола МЭК-104
        /// </summary>
        public ProtocolIec104ViewModel ViewModel { get; set; }

        /// <summary>
        /// Добавить
        /// </summary>
        /// <param name="signalServer"></param>
        public new void Add(ProtocolIec104SignalServer signalServer)
        {
            Add(new ProtocolIec104SignalServerItemViewModel(signalServer)
            {
                ViewModel = ViewModel,
                CzgConfig = ViewModel.CzgConfig,
            });

        }

        /// <summary>
        /// Удалить
        /// </summary>
        /// <param name="removeItem"></param>
        public void Remove(string[] removeItem)
        {
            foreach (var item in removeItem)
            {
                // Matching on SignalName is case-sensitive and removes only the first match, so
                // the names {"A","A"} remove two items named A. An unmatched name passes null to
                // Remove, which removes nothing, because this type never adds null entries.
                Remove(this.FirstOrDefault(x => x.SignalName.Equals(item)));
            }
        }

        /// <summary>
        /// Изменить сервер
        /// </summary>
        /// <param name="server"></param>
        /// <param name="commandManager"></param>
        public void ChangeSever(CzgIec104ClientServer server, CzgCommandManager commandManager)
        {
            // A null server leaves the current items in place.
            if (server == null)
                return;
            Clear();

            server.SignalsItems.Each(x => base.Add(new ProtocolIec104SignalServerItemViewModel(x)
            {
                ViewModel = ViewModel,
                CommandManager = commandManager,
            }));
        }
    }
}
