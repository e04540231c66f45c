// Stand-in for the Xceed WPF toolkit (not served here): DecimalUpDown as a text box (MnemoArt's
// properties panel places one and reads nothing from it).
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public class DecimalUpDown : TextBox
    {
    }
}
