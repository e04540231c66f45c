/*
 * Check-box column bound to the row's Display property, with DisplayChanged highlighting edits and
 * DisplayEnabled locking cells.
 */
using System.Windows;
using System.Windows.Data;

namespace Arm4.View
{
    /// <summary>
    /// Колонка дисплей.
    /// </summary>
    sealed class DisplayColumn : CustomGridViewCheckBoxColumn
    {
        public DisplayColumn()
        {
            DataMemberBinding = new Binding("Display");
            // The header is a plain string and HeaderText stays empty, so OnInitialized keeps this
            // header.
            Header = Cfg.Properties.Resources.DisplayPoint;
            ToolTip = Cfg.Properties.Resources.DisplayOfEventsInTheMenuOnTheTerminalDisplay;
            ChangedPropertyName = "DisplayChanged";
            EnabledPropertyName = "DisplayEnabled";
            // The column is shown only when Cfg04 is true and the block list reports a horizontal
            // indication display. A null anywhere in the chain hides the column.
            IsVisible = MainViewModel.T200Static?.Cfg04 == true ? MainViewModel.T200Static.Config?.BlockList?.IndicationBlock?.IsHorizontalDisplay == true : false;
        }
    }
}
