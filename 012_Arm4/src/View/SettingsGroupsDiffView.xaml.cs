/*
 * Code-behind for the SettingsGroupsDiffView markup; it only loads that markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Arm4.View
{
    public partial class SettingsGroupsDiffView
    {
        public SettingsGroupsDiffView()
        {
            InitializeComponent();
        }
    }
}
