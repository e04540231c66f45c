/*
 * Code-behind for the protect-group measurements page, which hosts a Windows Forms panel inside
 * WPF. A right-click on a signal row makes that analog input the view model's base vector. On
 * Loaded, the view model receives the panel for its graph and an action that later tears down the
 * hosted panel and its WPF host.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using WinForms = System.Windows.Forms;

namespace Arm4.View
{
   /// <summary>
   /// View for <see cref="ProtectGroupPage"/>
   /// </summary>
   public partial class ProtectMeasuringsView
   {
      /// <summary>
      /// A hard cast, so a DataContext of another type throws when the view model is used.
      /// </summary>
      private ProtectGroupPage ViewModel => (ProtectGroupPage) DataContext;

      /// <summary>
      /// Constructor
      /// </summary>
      public ProtectMeasuringsView()
      {
         InitializeComponent();
      }

      private void SignalsList_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
      {
         // Nothing happens unless the click is reported as having selected a row.
         if (!ControlUtils.SelectOnClick(e))
            return;

         if (SignalsList.SelectedItem is AnalogInputViewModel viewModel)
            ViewModel.BaseVector = viewModel;
      }

      private void ProtectMeasuringsView_OnLoaded(object sender, RoutedEventArgs e)
      {
         // Each Loaded replaces the stored action. The action runs synchronously on the UI
         // dispatcher. It disposes the panel, removes the host from the grid, disposes the host's
         // internal container obtained through a non-public property, and finally disposes the
         // host itself.
         ViewModel.WinFormsHostDisposeAction = () =>
         {
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
               panel.Dispose();
               WindowsFormsGrid.Children.Remove(elementHost);
               var container= typeof(WindowsFormsHost).GetProperty("HostContainerInternal",
                  System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance |
                  System.Reflection.BindingFlags.GetProperty).GetValue(elementHost, null) as IDisposable;
               container.Dispose();
               elementHost.Dispose();
            }));
         };

         var vm = (ProtectGroupPage)DataContext;
         // With no graph on the view model, the panel is not handed over.
         vm.ProtectGraph?.SetPanel(panel);
      }
   }
}
