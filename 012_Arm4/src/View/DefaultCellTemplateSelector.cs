/*
 * Picks the cell template for incoming GOOSE data entries. Boolean entries (single, pair and
 * extended pair) get the checkbox template, integers get the textbox and enumerations get the
 * combobox. Any other entry type, and any item that is not an Iec61850InGoosePacketEntryViewModel,
 * gets null, meaning no template is chosen.
 */
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Arm4.View
{
    using System.Windows;
    using System.Windows.Controls;

    public class DefaultCellTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is Iec61850InGoosePacketEntryViewModel)
            {
                Iec61850InGoosePacketEntryViewModel entry = item as Iec61850InGoosePacketEntryViewModel;
                if (entry.Type == InGoosePacketDataEntryType.BOOLEAN || entry.Type == InGoosePacketDataEntryType.BOOLEAN_Pair || entry.Type == InGoosePacketDataEntryType.BOOLEAN_ExtPair)
                    return this.bigCheckbox;
                else if (entry.Type == InGoosePacketDataEntryType.INTEGER)
                    return this.bigTextbox;
                else if (entry.Type == InGoosePacketDataEntryType.ENUMERATED)
                    return this.bigCombobox;
                else
                    return null;
            }
            return null;
        }
        /// <summary>
        /// The three templates are plain settable properties. If one is left unset, the matching
        /// entries also get null.
        /// </summary>
        public DataTemplate bigCheckbox
        {
            get;
            set;
        }
        public DataTemplate bigTextbox
        {
            get;
            set;
        }
        public DataTemplate bigCombobox
        {
            get;
            set;
        }
    }
}
