/*
 * Observable server list. Its ToString joins the entries as ip:port:lines separated by ';', or
 * returns an empty string when the list is empty.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace Melrevio.ARMLib
{
    public class ListOfServers : ObservableCollection<ServerInfo>
    {

        public override string ToString()
        {
            return (Count > 0) ? this.Select(i => i.GetStringWithPort()).Aggregate((c, n) => (c + ";" + n)) : string.Empty;

        }
    }

}
