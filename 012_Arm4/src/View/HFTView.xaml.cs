/*
 * Hosts a Windows Forms terminal control inside the WPF view's WinHost and picks the control class
 * from the type of the current DataContext view model. If a view model is already present, the
 * control is created in the constructor; otherwise it is created when the content grid loads.
 * Loading also subscribes to the view model's UpdateEvent and pushes one immediate refresh, and
 * each later UpdateEvent redraws the hosted control on its own thread. Clearing the DataContext
 * removes the subscription and disposes the host and the control, so a later load builds a fresh
 * control.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using HFTUIClasses.Controls;
using HFTTerminal = HFTransceiverClasses.HFTTerminal;
using HFTUpdatableCtrl = HFTUIClasses.Classes.IUpdatable;

namespace Arm4.View
{
    public partial class HFTView
    {
        private UserControl contentControl;
        private HFTCtrlViewModel ViewModel => (HFTCtrlViewModel)DataContext;

        public HFTView()
        {
            InitializeComponent();
            // With no DataContext yet, no type pattern in the switch matches null, so this yields
            // null and ContentGrid_Loaded builds the control later.
            contentControl = GetContentControl(ViewModel);
            DataContextChanged += OnDataContextChanged;
            WinHost.FontSize = FontSize;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null && contentControl != null)
                if (e.OldValue is HFTCtrlViewModel viewModel)
                {
                    UnRegisterEvent(viewModel);
                    WinHost.Dispose();
                    WinHost.Child = null;
                    contentControl.Dispose();
                    contentControl = null;
                }
        }

        /// <summary>
        /// Maps each view model type to its matching terminal control, and every control is built
        /// on the view model's terminal. An unrecognised type yields null and leaves the host
        /// empty.
        /// </summary>
        private static UserControl GetContentControl(HFTCtrlViewModel vm)
        {
            switch (vm)
            {
                case HFTEventsViewModel eventsViewModel:
                    return new TermEventsCtrl(vm.Terminal);
                case HFTInfoViewModel terminalInfoViewModel:
                    return new TermInfoCtrl(vm.Terminal);
                case HFTManageViewModel terminalManageViewModel:
                    return new TermManageCtrl(vm.Terminal);
                case HFTOscillViewModel oscillViewModel:
                    return new TermOscillCtrl(vm.Terminal) { OscViewer = Arm4UserSettings.Inst.OscViewer };
                case HFTParamsViewModel paramsViewModel:
                    return new TermParamsCtrl(vm.Terminal);
                case HFTStateViewModel stateViewModel:
                    return new TermStateCtrl(vm.Terminal);
                case HFTSysParamsViewModel sysParamsViewModel:
                    return new TermSysParamsCtrl(vm.Terminal);
                case HFTWorkModeViewModel workModeViewModel:
                    return new TermWorkModeCtrl(vm.Terminal);
                default: return null;
            }
        }

        protected virtual void ViewModelOnUpdateEvent()
        {
            // Only controls that implement the updatable interface are refreshed. Invoke runs each
            // update on the thread that owns the control.
            if (contentControl is HFTUpdatableCtrl ctrl)
            {
                if (contentControl is TermWorkModeCtrl wm)
                    wm.Invoke(new Action(() => wm.UpdateReceiveGrid()));
                contentControl.Invoke(new Action(() => ctrl.UpdateView()));
            }
        }

        private void ContentGrid_Loaded(object sender, RoutedEventArgs e)
        {
            WinHost.Child = contentControl ?? (contentControl = GetContentControl(ViewModel));
            RegisterEvent(ViewModel);
            ViewModelOnUpdateEvent();
        }

        private void RegisterEvent(HFTCtrlViewModel viewModel)
        {
            if (viewModel != null)
            {
                // Removing the handler before adding it keeps a single handler even if Loaded
                // fires more than once.
                viewModel.UpdateEvent -= ViewModelOnUpdateEvent;
                viewModel.UpdateEvent += ViewModelOnUpdateEvent;
            }
        }

        private void UnRegisterEvent(HFTCtrlViewModel viewModel)
        {
            if (viewModel != null)
            {
                viewModel.UpdateEvent -= ViewModelOnUpdateEvent;
            }
        }
    }
}
