/*
 * Parses a vector table from XML: the element must contain Regions and Items children; each region
 * becomes a TabRegion and each item a VectorItem. A VectorItem pairs a magnitude and an angle,
 * each given by a type string, a region index and an offset read from its mag and ang children. If
 * a required child is missing, First throws; if an index or offset is not numeric, int.Parse
 * throws.
 */
using System.Collections.Generic;
using System.Xml;
using System.Linq;

namespace Arm4.Model
{
    internal class Vectors : System.IDisposable
    {
        public List<TabRegion> Regions = new List<TabRegion>();
        public List<VectorItem> Items = new List<VectorItem>();

        public Vectors(XmlElement element)
        {
            var regions = element.ChildNodes.OfType<XmlElement>().First(e => e.Name == "Regions");
            var items = element.ChildNodes.OfType<XmlElement>().First(e => e.Name == "Items");
            foreach (var regionsElement in regions.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Region"))
                Regions.Add(new TabRegion(regionsElement));
            foreach (var itemsElement in items.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Item"))
                Items.Add(new VectorItem(itemsElement));
        }

        /// <summary>
        /// Both lists are nulled after clearing, so any later use of the instance, including a
        /// second Dispose, throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            Regions.Clear();
            Regions = null;
            Items.Clear();
            Items = null;
        }
    }

    internal class VectorItem
    {
        public string Name;
        public string TypeMag;
        public string TypeAng;

        public int RegionIdxMag;
        public int OffsetMag;
        public int RegionIdxAng;
        public int OffsetAng;

        public VectorItem(XmlElement element)
        {
            Name = element.Attributes["name"].Value;
            var mag = element.ChildNodes.OfType<XmlElement>().First(e => e.Name == "mag");
            TypeMag = mag.Attributes["type"].Value;
            RegionIdxMag = int.Parse(mag.Attributes["regionIdx"].Value);
            OffsetMag = int.Parse(mag.Attributes["offset"].Value);

            var ang = element.ChildNodes.OfType<XmlElement>().First(e => e.Name == "ang");
            TypeAng = ang.Attributes["type"].Value;
            RegionIdxAng = int.Parse(ang.Attributes["regionIdx"].Value);
            OffsetAng = int.Parse(ang.Attributes["offset"].Value);
        }
    }
}
