/*
 * Code-behind for a terminal information panel built on Telerik property grids. When the data
 * context changes, it reads the shared terminal configuration from MainViewModel. It then locks
 * every main-grid row except the data release date, adds additional-information rows once for
 * newer configurations, and shows or collapses rows by connection state, mini mode, configuration
 * flags and version. Mouse-wheel input goes to the outer scroll viewer. A button handler lets a
 * permitted, re-authenticated user pick a new data release date from a calendar.
 */
using Arm4.Model;
using Cfg.Properties;
using Syrotec.AltFXtension;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Controls;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Data.PropertyGrid;

namespace Arm4.View
{
	/// <summary>
	/// Interaction logic for TermInfoControl.xaml
	/// </summary>
	public partial class TermInfoControl : UserControl
	{
		#region Properties

		/// <summary>
		/// Null whenever the DataContext is not a TerminalInfoViewModel.
		/// </summary>
		private TerminalInfoViewModel ViewModel
		{
			get { return DataContext as TerminalInfoViewModel; }
		}

		public DelegateCommand GroupNameOnMouseDownDlgCommand { get; }
		#endregion
		#region ctor

		public TermInfoControl()
		{
			InitializeComponent();
		}
		#endregion

		private void TermInfoControl_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var config = MainViewModel.T200Static?.Config;
			// Without a loaded configuration nothing changes, so rows keep whatever read-only
			// state and visibility they already had.
			if (config == null)
				return;

            // Every row is locked first and the data release row unlocked afterwards; reversing
            // the order would leave it read-only. That row is found by its localized display name.
            PropertyGrid.PropertyDefinitions.Each(property => property.IsReadOnly = true);

            var dataRelease = PropertyGrid.PropertyDefinitions.FirstOrDefault(prop => prop.DisplayName == Cfg.Properties.Resources.DataRelease);
            if (dataRelease != null)
                dataRelease.IsReadOnly = false;

            bool isNew = MainViewModel.T200Static.Cfg11AndNot8000;

            // Rows are added only when the grid has none in this group yet, so repeated
            // DataContext changes do not duplicate them.
            bool hasAdditionalInfo = GridAdditionalInfo.PropertyDefinitions
                .Where(pr => pr.GroupName == Cfg.Properties.Resources.AdditionalInfo).Any();
			if (!hasAdditionalInfo)
			{
				// Order indices continue after the main grid's rows: with 20 definitions there,
				// the first added row gets 20 and the next 21. Each row binds to ParameterValue of
				// its own list item.
				int idx = PropertyGrid.PropertyDefinitions.Count;
				if (isNew)
					config.AdditionalInformationList.Each(additionalInfo =>
						GridAdditionalInfo.PropertyDefinitions.Add(new Telerik.Windows.Controls.Data.PropertyGrid.PropertyDefinition
						{
							DisplayName = additionalInfo.Parameter,
							OrderIndex = idx++,
							GroupName = Cfg.Properties.Resources.AdditionalInfo,
							Binding = new Binding { Source = additionalInfo, Path = new PropertyPath("ParameterValue") }
						}));
			}
			// Visibility is recomputed in full on every DataContext change, from the connection
			// and mini-mode flags of MainViewModel.Instance and the isNew flag.
			SetVisibility(Build, MainViewModel.Instance.HasConnection && !MainViewModel.Instance.IsMini && !isNew);

			SetVisibility(Num, !isNew);
			SetVisibility(DataFactoryTerm, isNew);
			SetVisibility(DataReleaseTerm, isNew);
			SetVisibility(CabinetNameSerialNumber, isNew && !string.IsNullOrEmpty(config.Client.CubicleName));
			SetVisibility(LastCoreUpdateData, MainViewModel.Instance.HasConnection && !MainViewModel.Instance.IsMini && isNew);
			SetVisibility(LastConfigUpdateData, MainViewModel.Instance.HasConnection && !MainViewModel.Instance.IsMini && isNew);
			SetVisibility(TermAddrProperty, MainViewModel.Instance.HasConnection);
			SetVisibility(Func, !MainViewModel.Instance.IsMini);
			SetVisibility(TypeProperty, MainViewModel.Instance.HasConnection);
			SetVisibility(AddrProperty, MainViewModel.Instance.HasConnection);
			SetVisibility(TermAddrProperty, MainViewModel.Instance.HasConnection);
			// Version-gated rows compare the configuration's CzgVersion with fixed strings cast to
			// CZGVersion.
			SetVisibility(ProtectLevelProperty, MainViewModel.Instance.HasConnection &&
                                                MainViewModel.T200Static.Config.CzgVersion >= (CZGVersion)"4.5.0.9");
			SetVisibility(WorkState, MainViewModel.Instance.HasConnection && !MainViewModel.Instance.IsMini && MainViewModel.T200Static.Config.CzgVersion < (CZGVersion)"5.0.0.3");
			SetVisibility(Op, MainViewModel.Instance.HasConnection && !MainViewModel.Instance.IsMini);
			SetVisibility(TimeProperty, MainViewModel.Instance.HasConnection && !MainViewModel.Instance.IsMini);
			SetVisibility(WorkTimeProperty, MainViewModel.Instance.HasConnection && !MainViewModel.Instance.IsMini);
			SetVisibility(CpuTemperature, MainViewModel.Instance.HasConnection && MainViewModel.T200Static.Cfg07);
			// A null ViewModel counts as false and collapses rows that depend on its flags.
			SetVisibility(TempAmplifierBlock, MainViewModel.Instance.HasConnection && (ViewModel?.TempAmplifierBlocksVisible ?? false));
			// The second amplifier row also needs more than one PowerAmplifierBlock entry.
			SetVisibility(TempAmplifierBlockTwo, MainViewModel.Instance.HasConnection && (ViewModel?.TempAmplifierBlocksVisible ?? false) && MainViewModel.T200Static.Config.BlockList.PowerAmplifierBlock.Count > 1);
			SetVisibility(OscState, MainViewModel.Instance.HasConnection && !MainViewModel.Instance.IsMini);
			SetVisibility(DspIdleTime, MainViewModel.Instance.HasConnection && !MainViewModel.Instance.IsMini);
			SetVisibility(FreeMem, MainViewModel.Instance.HasConnection && !MainViewModel.Instance.IsMini);
			SetVisibility(FreeHdd, MainViewModel.Instance.HasConnection && !MainViewModel.Instance.IsMini);
			SetVisibility(ControlMode, MainViewModel.Instance.HasConnection && (ViewModel?.ControlModeVisible ?? false));
			SetVisibility(RecieverState, MainViewModel.Instance.HasConnection && (ViewModel?.RecieverStateVisible ?? false));
			SetVisibility(TransmitterState, MainViewModel.Instance.HasConnection && (ViewModel?.TransmitterStateVisible ?? false));
			SetVisibility(TerminalMode, MainViewModel.Instance.HasConnection && MainViewModel.T200Static.Cfg11And8003);
		}

		private void SetVisibility(Telerik.Windows.Controls.Data.PropertyGrid.PropertyDefinition propertyDefinition, bool flag)
		{
			propertyDefinition.Visibility = flag ? Visibility.Visible : Visibility.Collapsed;
		}

		private void Grid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			// Subtracting Delta moves the offset against the wheel value: Delta 120 at offset 300
			// gives 180. Marking the event handled keeps the nested grids from scrolling
			// themselves.
			ScrollViewer.ScrollToVerticalOffset(ScrollViewer.VerticalOffset - e.Delta);
			e.Handled = true;
		}

		private void SetDataRelease(object sender, RoutedEventArgs e)
		{
			var config = MainViewModel.T200Static?.Config;
			if (config == null)
				return;

			string errorInfo = string.Empty;
			// A missing login or permission shows a message. The password prompt below runs only
			// when this check passed, and a failed prompt returns silently.
			if (!MainViewModel.T200Static.HasUser || !MainViewModel.AllowUserPermission(Terminal200Permissions.E_DataRelease))
				errorInfo = Cfg.Properties.Resources.UserRightsRequired;

			if (!string.IsNullOrEmpty(errorInfo) ||
			    !MainViewModel.T200Static.RequestCheckPassword(Cfg.Properties.Resources.RequiredReAuthentication))
			{
				if (!string.IsNullOrEmpty(errorInfo))
					Message.Info(errorInfo, null);
				return;
			}

			using (var frmCalendar = new Melrevio.Common.MonthCalendarCustom())
			{
				// The factory date is the earliest selectable day, and the current release date is
				// shown as today.
				frmCalendar.monthCalendar1.MinDate = config.Client.DateFactoryTerm;
				frmCalendar.monthCalendar1.TodayDate = ViewModel.DataRelease;
				frmCalendar.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				// Cancel leaves the release date unchanged; otherwise the selection end is
				// assigned, and only when it differs.
				if (frmCalendar.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
					return;

				if (ViewModel.DataRelease != frmCalendar.monthCalendar1.SelectionEnd)
					ViewModel.DataRelease = frmCalendar.monthCalendar1.SelectionEnd;
			}
		}
	}
}
