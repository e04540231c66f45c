/*
 * User control that shows resource data for one switch in a grid bound through the Switch
 * dependency property. Whenever that property changes, a static callback resizes the phase-A
 * column to match the switch's phase count. Two write-only setters let the host rename column
 * headers. The grid gets clipboard support at construction.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Melrevio.CZGLib.CZG.Switch;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для SwitchResourceControl.xaml
    /// </summary>
    public partial class SwitchResourceControl : UserControl
    {
        public static readonly DependencyProperty SwitchProperty = DependencyProperty.Register(
            "Switch", typeof (CZGSwitch), typeof (SwitchResourceControl), new UIPropertyMetadata(SwitchChanged));

        /// <summary>
        /// These setters write the headers directly rather than through a binding, so they cannot
        /// be read back.
        /// </summary>
        public string StartCountColumnGroupName { set { StartCountColumnGroup.Header = value; } }
        public string SwitchesCountColumnName { set { SwitchesCountColumn.Header = value; } }
        public Melrevio.CZGLib.CZG.Switch.CZGSwitch Switch { get { return (CZGSwitch)GetValue(SwitchProperty); } set { SetValue(SwitchProperty, value); } }

        private static void SwitchChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = ((SwitchResourceControl)d).Switch;
            // A three-phase switch gets an 80-wide phase-A column, and any other phase count gets
            // 240. A null switch leaves the width unchanged.
            if (obj != null)
                ((SwitchResourceControl)d).PhaseAColumn.Width = obj.Phases.Count() == 3 ? 80 : 240;
        }

        public SwitchResourceControl()
        {
            InitializeComponent();
            ClipboardRadGridViewSettings.Attach(GridView);
        }
    }
}
