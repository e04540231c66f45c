using System.Windows.Controls;

namespace Arm4.View.TerminalSignals;

/// <summary>
/// Логика взаимодействия для Iec103View.xaml
/// </summary>
public partial class Iec103View : UserControl
{
    /// <summary>
    /// Only loads the XAML markup.
    /// </summary>
    public Iec103View()
    {
        InitializeComponent();
    }
}
