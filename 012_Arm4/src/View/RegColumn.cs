using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

#nullable disable
namespace Arm4.View
{
  internal class RegColumn : CustomGridViewCheckBoxColumn
  {
    /// <summary>
    /// The column reads "Reg" from each row, and uses "RegChanged" and "RegEnabled" for its changed
    /// and enabled state.
    /// </summary>
    public RegColumn()
    {
      this.DataMemberBinding = new Binding("Reg");
      this.Header = (object) Cfg.Properties.Resources.RegPoint;
      this.ToolTip = (object) Cfg.Properties.Resources.Registration;
      this.ChangedPropertyName = "RegChanged";
      this.EnabledPropertyName = "RegEnabled";
    }

    public static void AddRegInterfaceColumnToDataGrid(
      RadGridView radGridView,
      CzgConfig2 config2)
    {
      // Newer configs keep the single RegColumn unchanged.
      if (config2.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion) "4.5.0.2")
        return;
      RegColumn regColumn = Enumerable.OfType<RegColumn>((IEnumerable) radGridView.Columns).FirstOrDefault<RegColumn>();
      if (regColumn == null)
        return;
      // The new columns take the removed column's place. Example: a RegColumn at index 5 with two
      // enabled interfaces gives interface columns at 5 and 6 and the "All" column at 7.
      int columnIndex = radGridView.Columns.IndexOf((GridViewColumn) regColumn);
      radGridView.Columns.Remove((GridViewColumn) regColumn);
      GridViewColumnGroup viewColumnGroup = new GridViewColumnGroup()
      {
        Name = "RegInterface",
        Header = (object) new System.Windows.Controls.TextBlock()
        {
          Text = Cfg.Properties.Resources.Registration,
          HorizontalAlignment = System.Windows.HorizontalAlignment.Center
        }
      };
      radGridView.ColumnGroups.Add(viewColumnGroup);
      CZGInterfaceList componentList = config2.InterfaceList;
      // If InterfaceList is null, count is null and no interface columns are added, but the group
      // and the "All" column are still created.
      int? count = componentList?.EnabledInterfaces.Count;
      for (int index = 0; count.HasValue && index < count.GetValueOrDefault(); ++index)
      {
        string CzgInterfaceName = componentList.EnabledInterfaces[index].Name;
        radGridView.Columns.Insert(columnIndex++, (GridViewColumn) new CustomGridViewCheckBoxColumn()
        {
          // The index here is the position in EnabledInterfaces, so the row's RegInterfValue list
          // must follow that same order.
          DataMemberBinding = new Binding(string.Format("{0}[{1}]", (object) "RegInterfValue", (object) index)),
          HeaderText = CzgInterfaceName,
          HeaderToolTip = CzgInterfaceName,
          ChangedPropertyName = string.Format("{0}[{1}]", (object) "RegInterfChanged", (object) index),
          EnabledPropertyName = "RegEnabled",
          ColumnGroupName = viewColumnGroup.Name
        });
      }
      // Reuses RegColumn with its "Reg" binding as a master column, shown with the "All" header.
      radGridView.Columns.Insert(columnIndex, (GridViewColumn) new RegColumn()
      {
        Header = (object) Cfg.Properties.Resources.All,
        ColumnGroupName = viewColumnGroup.Name
      });
    }

    public static void AddRegJournalsColumnToDataGrid(
      RadGridView radGridView,
      CzgConfig2 config2)
    {
      // Unlike the interface method, this one fails with an exception if the grid has no
      // DisplayColumn, and it does not put a RegColumn back after removing it.
      if (!config2.IsRegJournalEnabled())
        return;
      RegColumn regColumn = Enumerable.OfType<RegColumn>((IEnumerable) radGridView.Columns).FirstOrDefault<RegColumn>();
      DisplayColumn displayColumn = Enumerable.OfType<DisplayColumn>((IEnumerable) radGridView.Columns).FirstOrDefault<DisplayColumn>();
      if (displayColumn == null)
        throw new Exception("DisplayColumn");
      if (regColumn != null)
        radGridView.Columns.Remove((GridViewColumn) regColumn);
      GridViewColumnGroup viewColumnGroup = new GridViewColumnGroup()
      {
        Name = "Registration",
        Header = (object) new System.Windows.Controls.TextBlock()
        {
          Text = Cfg.Properties.Resources.Registration,
          HorizontalAlignment = System.Windows.HorizontalAlignment.Center
        }
      };
      radGridView.ColumnGroups.Add(viewColumnGroup);
      // The index counts disabled journals too, so binding paths follow the JournalItems position;
      // enabled journals are placed in list order right after DisplayColumn.
      int inserted = 0;
      // Example: journals A (enabled), B (disabled) and C (enabled) with DisplayColumn at 3 give A
      // at 4 bound to RegJournalValue[0] and C at 5 bound to RegJournalValue[2].
      for (int index = 0; index < config2.RegistratorParameters.JournalItems.Count; ++index)
      {
        if (config2.RegistratorParameters.JournalItems[index].EnabledJournal)
        {
          string CzgJournalName = config2.RegistratorParameters.JournalItems[index].Name;
          // The insert position is recomputed each pass from DisplayColumn plus the journal
          // columns already inserted.
          radGridView.Columns.Insert(radGridView.Columns.IndexOf((GridViewColumn) displayColumn) + 1 + inserted++, (GridViewColumn) new CustomGridViewCheckBoxColumn()
          {
            DataMemberBinding = new Binding(string.Format("{0}[{1}]", (object) "RegJournalValue", (object) index)),
            HeaderText = CzgJournalName,
            HeaderToolTip = CzgJournalName,
            ChangedPropertyName = string.Format("{0}[{1}]", (object) "RegJournalChanged", (object) index),
            EnabledPropertyName = "RegEnabled",
            ColumnGroupName = "Registration"
          });
        }
      }
    }
  }
}
