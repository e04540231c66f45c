/*
 * Models one day category of electricity metering: a colour, a three-language name and its own
 * list of tariff zones. Each value is held as a CZG parameter, and the properties read and write
 * it through GetCzgParameterValue and SetCzgParameterValue. The constructors differ only in how
 * the name is made: from given texts, as a numbered default that must not clash with sibling
 * categories, or as a copy of another category. Owner has to be assigned before CreateNames runs,
 * because the numbering scans the owning list.
 */
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.ElectricityMetering.TariffZone;

namespace Melrevio.CZGLib.CZG2.ElectricityMetering.Category
{
    public class DayCategory : CZGElement<DayCategoryList>
    {
        public const int MaxNameLength = 15;

        public ICzgParameter<Color> CategoryColor_Param { get; set; }

        public Color CategoryColor
        {
            get => GetCzgParameterValue(CategoryColor_Param);
            set => SetCzgParameterValue(CategoryColor_Param, value);
        }

        public LangStringParameter Name_Param { get; set; }

        public string Name
        {
            get => GetCzgParameterValue(Name_Param);
            set => SetCzgParameterValue(Name_Param, value);
        }

        public ICzgParameter<TariffZoneList> TariffZones_Param { get; set; }

        public TariffZoneList TariffZones
        {
            get => GetCzgParameterValue(TariffZones_Param);
            set => SetCzgParameterValue(TariffZones_Param, value);
        }

        #region Constructors

        /// <summary>
        /// Constructor by input names.
        /// </summary>
        public DayCategory(DayCategoryList _owner, string _ru, string _en, string _es)
        {
            Owner = _owner;
            CategoryColor_Param = CreateCzgParameter<Color>();
            Name_Param = CreateLangStringParameter(_ru, _en, _es);
            TariffZones_Param = CreateCzgParameter<TariffZoneList>();
        }

        /// <summary>
        /// Constructor by default names.
        /// </summary>
        public DayCategory(DayCategoryList _owner)
        {
            Owner = _owner;
            CategoryColor_Param = CreateCzgParameter<Color>();
            Name_Param = CreateNames("Категория №", "Category No.", "Categoría N°");
            TariffZones_Param = CreateCzgParameter<TariffZoneList>();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public DayCategory(DayCategory fromCopy)
        {
            // Owner is not set here; the tariff zones are copied into a new list, so changes to
            // them stay with this category.
            CategoryColor_Param = CreateCzgParameter(fromCopy.CategoryColor);
            Name_Param = CreateLangStringParameter("", "", "");
            Name_Param.Ru = fromCopy.Name_Param.Ru;
            Name_Param.Es = fromCopy.Name_Param.Es;
            Name_Param.En = fromCopy.Name_Param.En;
            // The TariffZoneList constructor fills in default zones, so the list is cleared next,
            // before the source zones are copied one by one as new TariffZone objects.
            TariffZones_Param = CreateCzgParameter(new TariffZoneList(fromCopy.TariffZones.Owner));
            TariffZones.ClearAll();
            foreach (var zone in fromCopy.TariffZones)
                TariffZones.Add(new TariffZone.TariffZone(zone.TimeStart, zone.TimeEnd, zone.TariffNumber));
        }
        /// <summary>
        /// Builds a default name. The prefix is chosen by the exact UI culture name: "en", "es", or
        /// the Russian prefix for any other name, including "en-US". The number is then raised
        /// until prefix plus number matches no Name in Owner. For example, under "en" with
        /// "Category No.1" and "Category No.2" already present, the loop stops at 3, and all three
        /// language texts get suffix 3.
        /// </summary>
        private LangStringParameter CreateNames(string ru = "", string en = "", string es = "")
        {
            string name;
            switch (Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "en":
                    name = en;
                    break;
                case "es":
                    name = es;
                    break;
                default:
                    name = ru;
                    break;
            }

            var number = 1;
            var newName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", name, number);
            while (Owner.FirstOrDefault(d => d.Name == newName) != null)
                newName = string.Format(CultureInfo.InvariantCulture, "{0}{1}", name, ++number);

            // The parameter is built directly here, so its owner is set to this element and it is
            // registered as a child by hand before being returned.
            var pa = new LangStringParameter(
                string.Format("{0}{1}", ru, number),
                string.Format("{0}{1}", en, number),
                string.Format("{0}{1}", es, number))
            { Owner = this };
            RegisterChildEntity(pa);
            return pa;
        }
        #endregion
    }
}
