using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;

namespace Melrevio.MnemoArt.ViewModels
{
    /// <summary>
    /// Страница мнемосхемы в редакторе: страница модели и её элементы.
    /// </summary>
    public class MnemoSchemePageVm
    {
        public MnemoSchemePageVm(MnemoSchemePage page)
        {
            Page = page;
            Elements = new List<MnemoSchemeElement>();
        }

        public MnemoSchemePage Page { get; private set; }

        public List<MnemoSchemeElement> Elements { get; set; }
    }

    /// <summary>
    /// Строка списка страниц: страница и её номер (с 1).
    /// </summary>
    public class MnemoSchemePageListItemVm
    {
        public MnemoSchemePageListItemVm(MnemoSchemePageVm pageVm, int number)
        {
            PageVm = pageVm;
            Number = number;
        }

        public MnemoSchemePageVm PageVm { get; private set; }

        public int Number { get; private set; }

        public override string ToString() => Number.ToString(System.Globalization.CultureInfo.CurrentCulture);
    }
}
