using System;
using System.Linq;
using System.Globalization;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    class LZGEckMenuItemsLoadAlgorithm_4_1_1_1 : LzgEckMenuItemsLoadAlgorithm_4_1_0_9
    {
        protected override void Load(ETAL.IETALReader lzgLoader, LzgECKMenuItems eckMenuItems)
        {
            base.Load(lzgLoader, eckMenuItems);

            string componentName = eckMenuItems.ComponentName;
            // The element count is taken from the reader, and items are addressed by list position
            // i. This assumes the base load produced one item per element, in element order.
            int count = lzgLoader.GetElementsCount(componentName);

            foreach (var i in Enumerable.Range(0, count))
            {
                eckMenuItems[i].ElementsCount = lzgLoader.ReadElementParameterAsInt(componentName, i, 3);
                // Zero marks an item that is not part of a group. Only the expanded item and its
                // inserted copies get non-zero values below.
                eckMenuItems[i].IndexInECKMenuItemGroup = 0;
                eckMenuItems[i].TerminalFunctionalityCode = lzgLoader.ReadElementParameterAsInt(componentName, i, 4);
            }

            // The null-conditional makes the test false when no item has a positive ElementsCount,
            // so nothing is expanded in that case.
            var bkp1 = eckMenuItems.FirstOrDefault(item => item.ElementsCount > 0);
            if (bkp1?.IndexInLzg == 13)
            {
                var index = bkp1.Index;
                // The trailing quotes are trimmed before the number is appended and the quote is
                // restored. For example, the text "Out" (with its quotes) becomes "Out 1" (with
                // its quotes).
                eckMenuItems[index].Name_Param.Ru = string.Format(CultureInfo.InvariantCulture, "{0} 1\"", eckMenuItems[index].Name_Param.Ru.TrimEnd('\"'));
                eckMenuItems[index].Name_Param.En = string.Format(CultureInfo.InvariantCulture, "{0} 1\"", eckMenuItems[index].Name_Param.En.TrimEnd('\"'));
                eckMenuItems[index].IndexInECKMenuItemGroup = 1;
                // The loop runs from 1 to ElementsCount − 1. With ElementsCount 3, two items
                // numbered 2 and 3 are inserted at index+1 and index+2, and ElementsCount 1
                // inserts none.
                for (int i = 1; i < eckMenuItems[index].ElementsCount; i++)
                {
                    var eckMenuItem1 = new LzgECKMenuItem();

                    eckMenuItems.Insert(index + i, eckMenuItem1);


                    // Every copy reads its fields from the same element, index, so only the number
                    // suffix and IndexInECKMenuItemGroup differ between copies.
                    eckMenuItem1.Name_Param.Ru = string.Format(CultureInfo.InvariantCulture, "{0} {1}\"", lzgLoader.ReadElementParameterAsString(componentName, index, 0, string.Empty).TrimEnd('\"'), i + 1);
                    eckMenuItem1.Name_Param.En = string.Format(CultureInfo.InvariantCulture, "{0} {1}\"", lzgLoader.ReadElementParameterAsString(componentName, index, 1, string.Empty).TrimEnd('\"'), i + 1);
                    eckMenuItem1.AllowClickCallButton = lzgLoader.ReadElementParameterAsBool(componentName, index, 2, false);
                    eckMenuItem1.ElementsCount = lzgLoader.ReadElementParameterAsInt(componentName, index, 3);
                    eckMenuItem1.TerminalFunctionalityCode = lzgLoader.ReadElementParameterAsInt(componentName, index, 4);
                    eckMenuItem1.IndexInLzg = index;
                    eckMenuItem1.IndexInECKMenuItemGroup = i + 1;
                }
            }
        }

    }
}
