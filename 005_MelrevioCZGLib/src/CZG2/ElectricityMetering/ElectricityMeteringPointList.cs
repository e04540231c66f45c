/*
 * Holds the electricity metering points of a CZG configuration, keeps them tied to the
 * configuration's protects, and reads and writes their category and calendar data as a separate
 * XML document. AddNew creates points, giving each one the first protect whose base name is the
 * electricity metering protect name. When a protect is removed from the configuration, the list
 * either reassigns the affected points or, if no such protect is left, clears itself. Save writes
 * per-point categories under Points and per-year data under Years. Load expects the points to
 * exist already and finds them by their Index attribute.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.ElectricityMetering.Calendar;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using MementoMaster;

namespace Melrevio.CZGLib.CZG2.ElectricityMetering
{
    public class ElectricityMeteringPointList: CzgElementListComponent2<ElectricityMeteringPoint>
    {
        public const int MaxCountElectricityMeteringPoints = 20;
        public const string ProjectComponentName = "ElectricityMeteringFileName";

        private readonly CzgConfig2 _config;

        public override string ComponentName { get { return "ElectricityMeter"; } }

        /// <summary>
        /// Returns the shared tariff list for the configuration's version, or null for versions
        /// below the one ElectricityTariff checks.
        /// </summary>
        public List<ComboBoxTariffItemModel> Tariffs => ElectricityTariff.GetElectricityTariffList(_config.CzgVersion);

        public ElectricityMeteringPointList(CzgConfig2 owner)
            : base(owner)
        {
            _config = owner;
            // Detaching before attaching keeps the handler from being registered twice on the same
            // protect list.
            _config.ProtectList.ProtectRemoved -= ProtectListOnProtectRemoved;
            _config.ProtectList.ProtectRemoved += ProtectListOnProtectRemoved;
        }
        
        /// <summary>
        /// Runs after a protect is removed. With no electricity metering protect left, every point
        /// is removed; otherwise only points that referenced the removed protect are moved to the
        /// first remaining one. The matching points are collected with ToList before any assignment
        /// is made.
        /// </summary>
        void ProtectListOnProtectRemoved(object sender, CzgElementEventArgs<CzgProtect2> e)
        {
            var electricityProtects = _config.ProtectList
                .Where(p => p.LzgProtect.BaseProtectName == Features.ElectricityMeteringProtectName)
                .ToArray();

            if (electricityProtects.IsEmpty())
                ClearAll();
            else
                this.Where(x => ReferenceEquals(x.Protect, e.Element)).ToList()
                    .Each(x => x.Protect = electricityProtects.First());
        }

        [field: NonSerialized]
        public event EventHandler EMPAdded;
        [field: NonSerialized]
        public event EventHandler EMPRemoved;

        void OnEmpAdded()
        {
            EMPAdded?.Invoke(this, EventArgs.Empty);
        }

        void OnEmpRemoved()
        {
            EMPRemoved?.Invoke(this, EventArgs.Empty);
        }

        public void RemoveElectricityMeteringPoint(ElectricityMeteringPoint electricityMeteringPoint)
        {
            // EMPRemoved is raised after Remove returns, with no check of whether the point was in
            // the list.
            Remove(electricityMeteringPoint);
            OnEmpRemoved();
        }

        /// <summary>
        /// Adds new electricity metering point.
        /// </summary>
        /// <param name="count">Number of points to add.</param>
        public void AddNew(int count = 1)
        {
            // Each new point gets the first electricity metering protect; if the configuration has
            // none, an ArgumentNullException is thrown and points added in earlier passes stay in
            // the list. Each point is inserted after the last one by Index: with points at Index 0
            // and 1, AddNew(2) inserts at 2 and then at 3, and into an empty list it inserts at 0.
            // EMPAdded fires once per point.
            for (var i = 0; i < count; i++)
            {
                var newElectricityMeteringPoint = new ElectricityMeteringPoint(_config)
                {
                    Protect = _config.ProtectList.FirstOrDefault(p => p.LzgProtect.BaseProtectName.Equals(Features.ElectricityMeteringProtectName)) 
                    ?? throw new ArgumentNullException()
                };
                newElectricityMeteringPoint.AcceptChanges();
                Insert(this.LastOrDefault()?.Index + 1 ?? 0, newElectricityMeteringPoint);

                OnEmpAdded();
            }
        }

        public void CopySettingsOfEMP(IEnumerable<ElectricityMeteringPoint> copyList, ElectricityMeteringPoint emp)
        {
            // Calls CopySettings(emp) on each point in copyList; an empty sequence does nothing.
            copyList.Each(x => x.CopySettings(emp));
        }

        #region Save

        /// <summary>
        /// Сохранение файла точек учета электроэнергии.
        /// </summary>
        public void Save(Stream stream)
        {
            // Создаем список календарей.
            var dictionary = new Dictionary<int, List<ElectricityMeteringPoint>>();
            // Groups points by calendar year. The keys are the distinct YearNumber values used by
            // any point, in ascending order, and each maps to the points that use that year. If
            // point 0 uses years A and B and point 1 uses only B, the map is A to [0] and B to [0,
            // 1].
            var years = this.SelectMany(x => x.EmpCalendar.UsedYears).Select(y => y.YearNumber).Distinct().OrderBy(x => x);
            foreach (var year in years)
            {
                dictionary.Add(year, new List<ElectricityMeteringPoint>());
                foreach (var emp in this)
                {
                    if (emp.EmpCalendar.UsedYears.Any(y => y.YearNumber == year))
                    dictionary[year].Add(emp);
                }
            }

            var xmlDocument = new XmlDocument();

            var xmlDeclaration = xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlDocument.InsertBefore(xmlDeclaration, xmlDocument.DocumentElement);

            var eData = xmlDocument.CreateElement(string.Empty, "Data", string.Empty);
            xmlDocument.AppendChild(eData);

            var ePoints = xmlDocument.CreateElement(string.Empty, "Points", string.Empty);
            eData.AppendChild(ePoints);

            // Точки
            foreach (var emp in this)
            {
                // Each point gets a Point element whose Index attribute Load later uses to find
                // it, and its categories are written inside that element.
                var ePoint = xmlDocument.CreateElement(string.Empty, "Point", string.Empty);
                ePoints.AppendChild(ePoint);
                AddAttr(xmlDocument, ePoint, "Index", emp.Index.ToString(CultureInfo.InvariantCulture));
                emp.SaveCategoriesInfo(xmlDocument, ePoint);
            }

            var eltMarksTariffZone = xmlDocument.CreateElement(string.Empty, "Years", string.Empty);
            eData.AppendChild(eltMarksTariffZone);

            // Each Year element lists only the points whose calendar holds that year, and each
            // point carries that year's data.
            foreach (var empTariffZone in dictionary)
            {
                var eptTariff = xmlDocument.CreateElement(string.Empty, "Year", string.Empty);
                eltMarksTariffZone.AppendChild(eptTariff);
                AddAttr(xmlDocument, eptTariff, "Date", empTariffZone.Key.ToString(CultureInfo.InvariantCulture));

                foreach (var pp in empTariffZone.Value)
                {
                    var eTariffPoint = xmlDocument.CreateElement(string.Empty, "Point", string.Empty);
                    eptTariff.AppendChild(eTariffPoint);
                    AddAttr(xmlDocument, eTariffPoint, "Index", pp.Index.ToString(CultureInfo.InvariantCulture));
                    pp.SaveSelectedYear(xmlDocument, eTariffPoint, pp.EmpCalendar.UsedYears.First(y => y.YearNumber == empTariffZone.Key));
                }
            }

            // The document is written indented into a string, then encoded as UTF-8 bytes onto the
            // caller's stream; the stream is not closed here.
            using (var tw = new StringWriter())
            using (var writer = XmlWriter.Create(tw, new XmlWriterSettings()
            {
                Indent = true
            }))
            {
                xmlDocument.WriteTo(writer);
                writer.Flush();

                var result = tw.GetStringBuilder().ToString();
                var buffer = result.GetBytes(Encoding.UTF8);

                stream.Write(buffer, 0, buffer.Length);
            }
        }

        /// <summary>
        /// Creates an empty attribute, appends it, then looks it up by name to set its value;
        /// appending a name that is already present replaces the earlier attribute.
        /// </summary>
        static void AddAttr(XmlDocument doc, XmlElement element, string name, string value)
        {
            element.Attributes.Append(doc.CreateAttribute(name));
            element.Attributes[name].Value = value;
        }

        #endregion Save

        #region Load

        /// <summary>
        /// Parses the XML written by Save, with XmlResolver set to null so no external resources
        /// are resolved. Only Points and Years are accepted under the root; any other element
        /// throws an XmlException, and a missing or non-numeric Index or Date throws too. Indexes
        /// are used directly as list positions, so the points must already exist; the load
        /// algorithm creates them first.
        /// </summary>
        public void Load(string data)
        {
            var xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(data);
            var xmlDocumentElement = xmlDocument.DocumentElement;
            if (xmlDocumentElement == null) throw new XmlException();

            // The cast to XmlElement throws if a child is a non-element node such as a comment.
            foreach (var node in xmlDocumentElement.ChildNodes.Cast<XmlElement>())
                switch (node.Name)
                {
                    case "Points":
                        foreach (var ePoint in node.ChildNodes.Cast<XmlElement>())
                        {
                            int index;
                            if (!int.TryParse(ePoint.Attributes.GetNamedItem("Index")?.Value,
                                out index)) throw new Exception();
                            var emp = this[index];
                            // Categories are read from the children of the first child element of
                            // Point; a Point with no child element throws an XmlException.
                            var l = ePoint.ChildNodes.Cast<XmlElement>().FirstOrDefault()?.ChildNodes.Cast<XmlElement>();

                            if (l == null) throw new XmlException();
                            emp.LoadCategoriesFromXml(l);
                        }
                        break;
                    case "Years":
                        // All used years are cleared first, so after loading each point has
                        // exactly the years listed for it in the file.
                        this.Each(emp => emp.EmpCalendar.UsedYears.Clear());
                        foreach (var eTariffZone in node.ChildNodes.Cast<XmlElement>())
                        {
                            int year;
                            if (!int.TryParse(eTariffZone.Attributes.GetNamedItem("Date")?.Value,
                                out year)) throw new Exception();
                            foreach (var ePoint in eTariffZone.ChildNodes.Cast<XmlElement>())
                            {
                                int index;
                                if (!int.TryParse(ePoint.Attributes.GetNamedItem("Index")?.Value,
                                    out index)) throw new Exception();
                                var emp = this[index];
                                // The year is added to the calendar before its data is filled from
                                // the first child element; the First lookup below throws unless
                                // AddFullYearDayExts added a year with this number.
                                emp.EmpCalendar.AddFullYearDayExts(year, false);
                                var e = ePoint.ChildNodes.Cast<XmlElement>().FirstOrDefault();
                                if (e == null) throw new XmlException();
                                emp.LoadMonthsData(e,
                                    emp.EmpCalendar.UsedYears.First(y => y.YearNumber.Equals(year)));
                            }
                        }
                        break;
                    default:
                        throw new XmlException();
                }
        }
        #endregion Load
    }
}
