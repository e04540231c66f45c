/*
 * Loads the station list from Stations.xml in the directory of the running assembly. Each child of
 * the root element holds an encrypted name and an encrypted code in its first two child nodes,
 * both passed through Cryptography.Decrypt. A missing file gives an empty list, and entries with
 * an empty name, an empty code or the code "0" are skipped.
 */
using Melrevio.Common;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Arm4.Model
{
    public static class Stations
    {
        public static List<Station> GetStationList()
        {
            return Load(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Stations.xml"));
        }

        public static List<Station> Load(string stationsFileName)
        {
            List<Station> stationList = new List<Station>();

            if (string.IsNullOrEmpty(stationsFileName) || !File.Exists(stationsFileName))
                return stationList;
            
            XmlDocument stationsXmlDocument = new XmlDocument();
            // A null XmlResolver stops the document from resolving external entities or DTDs while
            // loading.
            stationsXmlDocument.XmlResolver = null;
            stationsXmlDocument.Load(stationsFileName);
            XmlElement docElement = stationsXmlDocument.DocumentElement;
            foreach (XmlNode xmlNode in docElement.ChildNodes)
            {
                // Each station node must have at least two children, each with a text node;
                // otherwise the exception reaches the caller, since Load catches nothing.
                string name = Cryptography.Decrypt(xmlNode.ChildNodes[0].FirstChild.Value);
                string code = Cryptography.Decrypt(xmlNode.ChildNodes[1].FirstChild.Value);
                if (!string.IsNullOrEmpty(name)
                    && !string.IsNullOrEmpty(code)
                    && code != "0")
                    stationList.Add(new Station(name, code));
            }
            return stationList;
        }
    }

    public class Station
    {
        public string Name;
        public string Code;

        public Station(string name = "", string code = "")
        {
            Name = name;
            Code = code;
        }
    }
}
