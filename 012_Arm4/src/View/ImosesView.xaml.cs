/*
 * Code-behind for a grid page (ImosList) whose columns are set up in two stages. The constructor
 * works from the static device configuration: it relabels the oscillograph-start column when a
 * config flag is off, adds the register interface and journal columns, and attaches multiple-edit
 * support. The Loaded handler works from the DataContext: it attaches clipboard support when the
 * view model offers it, then shows or hides columns from view-model flags. So the DataContext has
 * to be set by the time Loaded fires.
 */
using System.Windows;
using System.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Page for setting of ArrayT200
    /// </summary>
    public partial class ImosesView : UserControl
    {
        /// <summary>
        /// ViewModel for this form
        /// </summary>
        private ImosesPageViewModel ViewModel
        {
            // A hard cast, so a DataContext of another type throws here, while a null DataContext
            // simply yields null.
            get { return (ImosesPageViewModel)DataContext; }
        }

        /// <summary>
        /// Constructor for ImosesView
        /// </summary>
        public ImosesView()
        {
            InitializeComponent();

            if(!MainViewModel.T200Static.Cfg06)
                OscillFrontStartColumnName.HeaderText = OscillFrontStartColumnName.HeaderToolTip = Cfg.Properties.Resources.StartRecorder;

            RegColumn.AddRegInterfaceColumnToDataGrid(ImosList,MainViewModel.T200Static.Config);
            RegColumn.AddRegJournalsColumnToDataGrid(ImosList,MainViewModel.T200Static.Config);
            MultipleEdit.Attach(ImosList);
        }
        private void ImosesView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Uses a soft cast so it runs even before the null check below.
            if((DataContext as PageViewModelBase)?.HasClipboard == true)
                ClipboardRadGridViewSettings.Attach(ImosList);

            // Nothing below can run without a view model, so the column visibility stays as it was
            // in markup.
            if(ViewModel is null)
                return;

            
            clmnExternalPointSignalizPoint.IsVisible = ViewModel.IsNotOnlyOscillAndReg;
            
            clmnNameByIec61850.IsVisible = ViewModel.ClmnIec61850NameVisible;
            clmnDispatcherSignalName.IsVisible = ViewModel.ClmnControlSignalNameVisible;
            clmnOscStartFall.IsVisible = ViewModel.StartOscOnFallVisible;
            clmnFixingPointInAsu1.IsVisible = ViewModel.ClmnFixingInAsuVisible;
            clmnFixingPointInAsu2.IsVisible = ViewModel.ClmnSignalSeriousnessVisible;
            clmnWarPointSignalizPoint.IsVisible = ViewModel.IsNotOnlyOscillAndReg;
            clmnExternalPointSignalizPoint.IsVisible = ViewModel.IsNotOnlyOscillAndReg;
        }
    }
}
