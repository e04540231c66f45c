using System.Collections.Generic;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.CZG2.ElectricityMetering
{
    public class ComboBoxTariffItemModel
    {
        public string Txt { get; }

        public int Val { get; }

        public ComboBoxTariffItemModel(string display, int value)
        {
            Txt = display;
            Val = value;
        }
    }

    public static class ElectricityTariff
    {
        /// <summary>
        /// Every call returns this same list instance, so a change made by one caller is seen by
        /// all.
        /// </summary>
        private static readonly List<ComboBoxTariffItemModel> ElectricityTariffsFor4511AndHigher = new List<ComboBoxTariffItemModel>()
        {
                new ComboBoxTariffItemModel("1", 0),
                new ComboBoxTariffItemModel("2", 1),
                new ComboBoxTariffItemModel("3", 2),
                new ComboBoxTariffItemModel("4", 3),
                new ComboBoxTariffItemModel("5", 4),
                new ComboBoxTariffItemModel("6", 5),
                new ComboBoxTariffItemModel("7", 6),
                new ComboBoxTariffItemModel("8", 7),
        };

        public static List<ComboBoxTariffItemModel> GetElectricityTariffList(CZGVersion czgVersion)
        {
            if (czgVersion >= (CZGVersion)"4.5.1.2")
                return ElectricityTariffsFor4511AndHigher;
            return null;
        }
    }
}
