using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Melrevio.CZGForms;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;
using IEC61850TreeModel.Classes;
using Melrevio.CZGGenerator;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// 031 Melrevio.CZGForms and 022 configurator (Melrevio.CZGGenerator), through the code the
    /// editors and the main window run without showing a window.
    /// </summary>
    public class CzgFormsTests
    {
        [Fact]
        public void EditorCellValuesReadWithEitherDecimalSeparator()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("ru-RU");
                // the grids of the editors take "1.5" and "1,5" alike, and an exponent
                Assert.True(DataParser.TryParseDouble("1.5", out var dot));
                Assert.True(DataParser.TryParseDouble("1,5", out var comma));
                Assert.Equal(1.5, dot);
                Assert.Equal(dot, comma);
                Assert.Equal(2000.0, DataParser.ParseDouble("2e3"));
                // a thousands separator becomes a second decimal separator: rejected
                Assert.False(DataParser.TryParseDouble("1,234.5", out _));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PerFileOptionsSurviveTheSettingsString()
        {
            // the main window keeps the per-file options in Settings.CzgFilesSettings as this string
            var manager = new CzgFileSettingsManager();
            manager.LoadFromString("<CzgFileSettingsList>" +
                                   "<CzgFileSettings FilePath=\"bay1.arh\" SuppressAssigningSamplesToProtects=\"True\" />" +
                                   "<CzgFileSettings FilePath=\"bay2.arh\" />" +
                                   "</CzgFileSettingsList>");

            var again = new CzgFileSettingsManager();
            again.LoadFromString(manager.GetAsString());

            Assert.Equal(manager.GetAsString(), again.GetAsString());
            Assert.Contains("FilePath=\"bay1.arh\" SuppressAssigningSamplesToProtects=\"True\"", again.GetAsString());
            Assert.Contains("FilePath=\"bay2.arh\" SuppressAssigningSamplesToProtects=\"False\"", again.GetAsString());

            // two entries for one file are refused, and nothing half-loaded is kept
            Assert.Throws<ArgumentException>(() => again.LoadFromString(
                "<CzgFileSettingsList><CzgFileSettings FilePath=\"a.arh\" /><CzgFileSettings FilePath=\"a.arh\" /></CzgFileSettingsList>"));
            again.LoadFromString(null);
            Assert.Equal("<CzgFileSettingsList />", again.GetAsString());
        }

        [Fact]
        public void TariffCalendarAsksForDaysOfAYearItHasNotColouredYet()
        {
            // the electricity metering editor adds a year's calendar days when SelectedUnusedYear comes,
            // and recolours the shown month through SetDayColor
            var calendar = new MonthCalendarExtension();
            int unusedYears = 0, recolours = 0;
            calendar.SelectedUnusedYear += (s, e) => unusedYears++;
            calendar.SetDayColor += () => recolours++;
            calendar.SetColorToDate(new DateTime(2024, 3, 1), System.Drawing.Color.Red);

            calendar.SelectedDate = new DateTime(2024, 3, 25);
            calendar.SelectedDate = new DateTime(2025, 1, 10);
            calendar.SelectedDate = new DateTime(2025, 1, 11);

            Assert.Equal(1, unusedYears);
            Assert.Equal(2, recolours); // two month changes, none within January
            Assert.Equal(new[] { new DateTime(2025, 1, 11) }, calendar.SelectedDates);
        }

        [Fact]
        public void IecPropertyGridReportsOnlyValuesTheModelTook()
        {
            // the SCL model editor takes a snapshot (undo step) on PropertyValueChanged
            int stored = 5, changes = 0;
            var prop = new PropParameter(null, "Value", v => { if ((int)v < 0) return false; stored = (int)v; return true; },
                () => stored, typeof(int));
            var grid = new PropGrid { Properties = new System.Collections.Generic.List<PropParameter> { prop } };
            grid.PropertyValueChanged += (s, e) => changes++;
            var cells = (System.Windows.Forms.DataGridView)grid.Controls[0];

            cells[1, 0].Value = "7";
            cells[1, 0].Value = "-1";

            Assert.Equal(7, stored);
            Assert.Equal(1, changes);
            Assert.Equal(7, cells[1, 0].Value);
        }

        [Fact]
        public void OcsMoveUpOfASelectionEndingAtTheLastVariableMovesIt()
        {
            var variables = new VariableOcsItemList(null);
            var first = variables.Add();
            var second = variables.Add();
            var last = variables.Add();

            new OcsSettingsCommands().MoveItems_CreateCommand<VariableOcsItemList, VariableOcsItem>(variables, new List<int> { 1, 2 }, true, "move").Execute();

            Assert.Equal(new[] { second, last, first }, variables.ToArray());
        }

        [Fact]
        public void OutputFormatDialogReturnsTheGivenPresetWhenOkIsPressedStraightAway()
        {
            // The forms need an X display under Mono; LogicEditorTests starts a private Xvfb if none is set.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LogicEditorTests).TypeHandle);
            // as CalculatedMeasuringsView_4_5_0_3 does: a preset format is given and OK pressed with no click;
            // the dialog is shown first, as Mono's grid makes its first cell current when it is shown
            using (var dialog = new Melrevio.CZGForms.Views.OutputFormatDialog(false))
            {
                dialog.Show();
                dialog.OutputFormat = "3.0";
                typeof(Melrevio.CZGForms.Views.OutputFormatDialog)
                    .GetMethod("btnOk_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(dialog, new object[] { null, EventArgs.Empty });

                Assert.Equal("3.0", dialog.OutputFormat);
            }
        }

        /// <summary>
        /// A refresh of the user data view while a name cell is still being edited stores the
        /// typed name in the item before the rows are read back from the model.
        /// </summary>
        [Fact]
        public void UserDataViewRefreshedDuringANameEditKeepsTheTypedName()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LogicEditorTests).TypeHandle);
            var config = ReportsTests.CreateConfig();
            config.UserData.CreateUserDataItem().Name = "Old";
            using (var view = new UserDataForm())
            {
                view.Initialize(config);
                view.Show();
                var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                var grid = (System.Windows.Forms.DataGridView)typeof(UserDataForm).GetField("dataGrid", flags).GetValue(view);
                var name = (System.Windows.Forms.DataGridViewColumn)typeof(UserDataForm).GetField("clmnName", flags).GetValue(view);
                grid.CurrentCell = grid[name.Index, 0];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "New";

                view.UpdateView();

                Assert.Equal("New", config.UserData.DataItems[0].Name);
                Assert.Equal("New", grid[name.Index, 0].Value);
            }
        }
    }
}
