using System.Windows.Controls;

namespace Arm4.View.TerminalSignals;

/// <summary>
/// Логика взаимодействия для Iec104View.xaml
/// </summary>
public partial class Iec104View : UserControl
{
    /// <summary>
    /// Only loads the XAML markup.
    /// </summary>
    public Iec104View()
    {
        InitializeComponent();
    }
}
